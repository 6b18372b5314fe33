// Replaces SqlSugar, which this project's NuGet registry does not serve: how an entity maps to its
// table and rows.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace SqlSugar
{
    /// <summary>
    /// The table is named after the class and its columns after the properties.
    /// </summary>
    internal class EntityInfo
    {
        private static readonly ConcurrentDictionary<Type, EntityInfo> Cache = new();

        private EntityInfo(Type type)
        {
            Table = Quote(type.Name);
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            Columns = properties.Where(p => p.GetCustomAttribute<NavigateAttribute>() == null).ToArray();
            Navigations = properties.Where(p => p.GetCustomAttribute<NavigateAttribute>() != null).ToArray();
            // Only the first primary-key property is kept here, so an entity with several keys is
            // updated by one column; SqlSugar uses all of them.
            Key = Columns.FirstOrDefault(p => p.GetCustomAttribute<SugarColumnAttribute>()?.IsPrimaryKey == true);
        }

        public string Table { get; }

        public PropertyInfo[] Columns { get; }

        public PropertyInfo[] Navigations { get; }

        public PropertyInfo Key { get; }

        public static EntityInfo Of(Type type) => Cache.GetOrAdd(type, t => new EntityInfo(t));

        /// <summary>
        /// Backticks are fixed here, whereas SqlSugar quotes names in the style of the configured
        /// database type.
        /// </summary>
        public static string Quote(string name) => "`" + name + "`";

        public (string, List<SugarParameter>) Insert(object row)
        {
            var columns = Columns.Where(p => p.GetCustomAttribute<SugarColumnAttribute>()?.IsIdentity != true).ToList();
            var parameters = new List<SugarParameter>();
            var values = columns.Select(p => ExpressionSql.AddParameter(parameters, p.GetValue(row)));
            return ($"INSERT INTO {Table} ({string.Join(", ", columns.Select(p => Quote(p.Name)))}) VALUES ({string.Join(", ", values)})", parameters);
        }

        public (string, List<SugarParameter>) Update(object row, IEnumerable<string> setColumns, IEnumerable<string> whereColumns)
        {
            var parameters = new List<SugarParameter>();
            string Pairs(IEnumerable<string> names, string separator) =>
                string.Join(separator, names.Select(n => Quote(n) + " = " + ExpressionSql.AddParameter(parameters, Columns.First(p => p.Name == n).GetValue(row))));
            return ($"UPDATE {Table} SET {Pairs(setColumns, ", ")} WHERE {Pairs(whereColumns, " AND ")}", parameters);
        }

        public static object Read(Type type, DbDataReader reader)
        {
            var row = Activator.CreateInstance(type);
            for (var i = 0; i < reader.FieldCount; i++)
            {
                var property = type.GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property != null && !reader.IsDBNull(i))
                {
                    var target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    var value = reader.GetValue(i);
                    property.SetValue(row, target.IsInstanceOfType(value) ? value : Convert.ChangeType(value, target));
                }
            }
            return row;
        }
    }
}
