// Replaces SqlSugar, which this project's NuGet registry does not serve: the repository bases and
// SqlFunc.
namespace SqlSugar
{
    public interface ISugarRepository
    {
        ISqlSugarClient Context { get; set; }
    }

    public interface ISimpleClient<T> where T : class, new()
    {
        ISqlSugarClient Context { get; set; }
    }

    /// <summary>
    /// Marks a unit of work; it has no member of its own.
    /// </summary>
    public interface ISugarUnitOfWorkClear
    {
    }

    /// <summary>
    /// Repository of one entity; its queries go through <see cref="Context"/>.
    /// </summary>
    public class SimpleClient<T> : ISimpleClient<T>, ISugarRepository where T : class, new()
    {
        public ISqlSugarClient Context { get; set; }
    }

    public static class SqlFunc
    {
        /// <summary>
        /// In a Select it becomes SUM over the rows; called directly it is the sum of one value.
        /// </summary>
        public static T AggregateSum<T>(T thisValue)
        {
            return thisValue;
        }
    }
}
