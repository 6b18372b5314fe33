using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SqlSugar;
using Xunit;

// The tests share the databases' tables, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Valrelio.ScheduledTaskSystem.Repository.Tests
{
    /// <summary>
    /// The client a caller builds, on the MariaDB that db/start.sh starts.
    /// </summary>
    public static class Db
    {
        /// <summary>
        /// Server and user, from VALRELIO_DB; each config adds its database.
        /// </summary>
        public static readonly string Server = Environment.GetEnvironmentVariable("VALRELIO_DB") ?? "Server=localhost;User ID=valrelio;Password=valrelio";

        /// <summary>
        /// Now, to the second that DATETIME columns keep.
        /// </summary>
        public static readonly DateTime Now = DateTime.Today.AddSeconds((int)DateTime.Now.TimeOfDay.TotalSeconds);

        public static SqlSugarClient Client() => new(new[] { "JAKMS_New", "ScheduledTask", "PublicLib_New" }
            .Select(id => new ConnectionConfig { ConfigId = id, ConnectionString = $"{Server};Database={id}" }).ToList());

        public static ISqlSugarClient Jakms(this ISqlSugarClient client) => client.AsTenant().GetConnection("JAKMS_New");

        public static ISqlSugarClient Tasks(this ISqlSugarClient client) => client.AsTenant().GetConnection("ScheduledTask");

        public static ISqlSugarClient PublicLib(this ISqlSugarClient client) => client.AsTenant().GetConnection("PublicLib_New");

        /// <summary>
        /// Empties T's table, then inserts the rows.
        /// </summary>
        public static async Task Seed<T>(this ISqlSugarClient db, params T[] rows) where T : class, new()
        {
            await db.Deleteable<T>().ExecuteCommandAsync();
            await db.Insertable(rows.ToList()).ExecuteCommandAsync();
        }

        public static Task<List<T>> All<T>(this ISqlSugarClient db) where T : class, new() => db.Queryable<T>().ToListAsync();
    }
}
