// Replaces SqlSugar, which this project's NuGet registry does not serve: connection settings and
// query parameters.
namespace SqlSugar
{
    public class ConnectionConfig
    {
        public string ConfigId { get; set; }

        /// <summary>
        /// A MySqlConnector connection string to a MariaDB or MySQL database.
        /// </summary>
        public string ConnectionString { get; set; }
    }

    public class SugarParameter
    {
        public SugarParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; }

        public object Value { get; }
    }
}
