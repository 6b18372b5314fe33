// Replaces SqlSugar, which this project's NuGet registry does not serve: the client, on
// MySqlConnector.
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace SqlSugar
{
    /// <summary>
    /// The root client holds every config; its own calls use the first. Inside a transaction each
    /// config's connection joins it on first use and stays open until commit or rollback; outside
    /// one, each command opens and closes its own connection.
    /// </summary>
    public class SqlSugarClient : ISqlSugarClient, ITenant
    {
        private readonly SqlSugarClient _root;
        private readonly ConnectionConfig _config;
        private readonly List<ConnectionConfig> _configs;
        private readonly Dictionary<string, SqlSugarClient> _clients = new();
        private readonly Dictionary<string, (MySqlConnection Connection, MySqlTransaction Transaction)> _transactions = new();
        private bool _inTransaction;

        public SqlSugarClient(List<ConnectionConfig> configs)
        {
            _root = this;
            _configs = configs;
            _config = configs[0];
        }

        private SqlSugarClient(SqlSugarClient root, ConnectionConfig config)
        {
            _root = root;
            _config = config;
        }

        public AdoProvider Ado => new(this);

        public ITenant AsTenant() => _root;

        public ISugarQueryable<T> Queryable<T>() where T : class, new() => new QueryableProvider<T>(this, EntityInfo.Of(typeof(T)).Table, new());

        public ISugarQueryable<T> UnionAll<T>(List<ISugarQueryable<T>> queryables) where T : class, new()
        {
            var parts = queryables.Cast<QueryableProvider<T>>().Select(q => q.ToSql()).ToList();
            // No query unites to no rows, as an empty list in Contains matches nothing.
            var from = parts.Count == 0 ? $"(SELECT * FROM {EntityInfo.Of(typeof(T)).Table} WHERE 1 = 0) t"
                : "(" + string.Join(" UNION ALL ", parts.Select((p, i) => $"SELECT * FROM ({p.Sql}) u{i}")) + ") t";
            return new QueryableProvider<T>(this, from, parts.SelectMany(p => p.Parameters).ToList());
        }

        public InsertableProvider<T> Insertable<T>(T insertObj) where T : class, new() => new(this, new List<T> { insertObj });

        public InsertableProvider<T> Insertable<T>(List<T> insertObjs) where T : class, new() => new(this, insertObjs);

        public UpdateableProvider<T> Updateable<T>() where T : class, new() => new(this, null);

        public UpdateableProvider<T> Updateable<T>(T updateObj) where T : class, new() => new(this, new List<T> { updateObj });

        public UpdateableProvider<T> Updateable<T>(List<T> updateObjs) where T : class, new() => new(this, updateObjs);

        public DeleteableProvider<T> Deleteable<T>() where T : class, new() => new(this);

        public StorageableProvider<T> Storageable<T>(List<T> dataList) where T : class, new() => new(this, dataList);

        public void Close() => _root.EndTransaction(false);

        public ISqlSugarClient GetConnection(string configId)
        {
            lock (_clients)
            {
                if (!_clients.TryGetValue(configId, out var client))
                {
                    client = new SqlSugarClient(this, _configs.First(c => c.ConfigId == configId));
                    _clients[configId] = client;
                }
                return client;
            }
        }

        /// <summary>
        /// Returns the same cached client as GetConnection. SqlSugar's GetConnectionScope instead
        /// gives a scope provider meant to be shared across threads, and this stub does not build
        /// one.
        /// </summary>
        public ISqlSugarClient GetConnectionScope(string configId) => GetConnection(configId);

        public ISqlSugarClient GetConnectionScopeWithAttr<T>() => GetConnection(typeof(T).GetCustomAttribute<TenantAttribute>().ConfigId);

        public void BeginTran() => _inTransaction = true;

        public Task BeginTranAsync()
        {
            BeginTran();
            return Task.CompletedTask;
        }

        public void CommitTran() => EndTransaction(true);

        public Task CommitTranAsync() => EndTransactionAsync(true);

        public void RollbackTran() => EndTransaction(false);

        public Task RollbackTranAsync() => EndTransactionAsync(false);

        /// <summary>
        /// Ends each joined connection's transaction in turn; one that fails stays for a rollback.
        /// </summary>
        private void EndTransaction(bool commit)
        {
            foreach (var (configId, (connection, transaction)) in _transactions.ToList())
            {
                if (commit) transaction.Commit(); else transaction.Rollback();
                _transactions.Remove(configId);
                connection.Dispose();
            }
            _inTransaction = false;
        }

        private async Task EndTransactionAsync(bool commit)
        {
            foreach (var (configId, (connection, transaction)) in _transactions.ToList())
            {
                if (commit) await transaction.CommitAsync(); else await transaction.RollbackAsync();
                _transactions.Remove(configId);
                await connection.DisposeAsync();
            }
            _inTransaction = false;
        }

        /// <summary>
        /// Runs work on this config's connection: the transaction's when one is open, else a new one.
        /// </summary>
        internal async Task<T> RunAsync<T>(Func<MySqlConnection, MySqlTransaction, Task<T>> work)
        {
            var root = _root;
            if (!root._inTransaction)
            {
                await using var connection = new MySqlConnection(_config.ConnectionString);
                await connection.OpenAsync();
                return await work(connection, null);
            }
            if (!root._transactions.TryGetValue(_config.ConfigId, out var joined))
            {
                var connection = new MySqlConnection(_config.ConnectionString);
                await connection.OpenAsync();
                joined = (connection, await connection.BeginTransactionAsync());
                root._transactions[_config.ConfigId] = joined;
            }
            return await work(joined.Connection, joined.Transaction);
        }

        internal static MySqlCommand Command(MySqlConnection connection, MySqlTransaction transaction, string sql, List<SugarParameter> parameters)
        {
            var command = new MySqlCommand(sql, connection, transaction);
            foreach (var p in parameters)
            {
                command.Parameters.AddWithValue(p.ParameterName, p.Value);
            }
            return command;
        }

        internal Task<List<object>> QueryAsync(Type type, string sql, List<SugarParameter> parameters) => RunAsync(async (connection, transaction) =>
        {
            var rows = new List<object>();
            await using var command = Command(connection, transaction, sql, parameters);
            await using var reader = await command.ExecuteReaderAsync();
            while (await reader.ReadAsync())
            {
                rows.Add(EntityInfo.Read(type, reader));
            }
            return rows;
        });

        /// <summary>
        /// Runs the commands in order on one connection and adds up the rows they touched.
        /// </summary>
        internal Task<int> ExecuteAsync(IEnumerable<(string Sql, List<SugarParameter> Parameters)> commands) => RunAsync(async (connection, transaction) =>
        {
            var count = 0;
            foreach (var (sql, parameters) in commands)
            {
                await using var command = Command(connection, transaction, sql, parameters);
                count += await command.ExecuteNonQueryAsync();
            }
            return count;
        });
    }
}
