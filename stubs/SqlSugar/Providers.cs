// Replaces SqlSugar, which this project's NuGet registry does not serve: inserts, updates,
// deletes, upserts and raw SQL. Each ExecuteCommandAsync returns the number of rows written.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace SqlSugar
{
    public class InsertableProvider<T>
    {
        private readonly SqlSugarClient _client;
        private readonly List<T> _rows;

        internal InsertableProvider(SqlSugarClient client, List<T> rows)
        {
            _client = client;
            _rows = rows;
        }

        public Task<int> ExecuteCommandAsync() => _client.ExecuteAsync(_rows.Select(r => EntityInfo.Of(typeof(T)).Insert(r)));
    }

    /// <summary>
    /// Either given rows, written by primary key or WhereColumns, or SetColumns with Where.
    /// </summary>
    public class UpdateableProvider<T>
    {
        private readonly SqlSugarClient _client;
        private readonly List<T> _rows;
        private readonly List<SugarParameter> _parameters = new();
        private readonly List<string> _set = new();
        private readonly List<string> _where = new();
        private IEnumerable<string> _updateColumns;
        private IEnumerable<string> _whereColumns;

        internal UpdateableProvider(SqlSugarClient client, List<T> rows)
        {
            _client = client;
            _rows = rows;
        }

        public UpdateableProvider<T> UpdateColumns(Expression<Func<T, object>> columns)
        {
            _updateColumns = ExpressionSql.MemberNames(columns);
            return this;
        }

        public UpdateableProvider<T> WhereColumns(Expression<Func<T, object>> columns)
        {
            _whereColumns = ExpressionSql.MemberNames(columns);
            return this;
        }

        public UpdateableProvider<T> SetColumns(Expression<Func<T, T>> columns)
        {
            _set.AddRange(new ExpressionSql(_parameters).Assignments(columns).Select(a => $"{a.Column} = {a.Sql}"));
            return this;
        }

        public UpdateableProvider<T> Where(Expression<Func<T, bool>> expression)
        {
            _where.Add(new ExpressionSql(_parameters).Sql(expression));
            return this;
        }

        public Task<int> ExecuteCommandAsync()
        {
            var info = EntityInfo.Of(typeof(T));
            if (_rows == null)
            {
                return _client.ExecuteAsync(new[] { ($"UPDATE {info.Table} SET {string.Join(", ", _set)}{ExpressionSql.WhereClause(_where)}", _parameters) });
            }
            var whereColumns = _whereColumns ?? new[] { info.Key.Name };
            var updateColumns = _updateColumns ?? info.Columns.Select(p => p.Name).Except(whereColumns).Except(new[] { info.Key?.Name });
            return _client.ExecuteAsync(_rows.Select(r => info.Update(r, updateColumns, whereColumns)));
        }
    }

    public class DeleteableProvider<T>
    {
        private readonly SqlSugarClient _client;
        private readonly List<SugarParameter> _parameters = new();
        private readonly List<string> _where = new();

        internal DeleteableProvider(SqlSugarClient client)
        {
            _client = client;
        }

        public DeleteableProvider<T> Where(Expression<Func<T, bool>> expression)
        {
            _where.Add(new ExpressionSql(_parameters).Sql(expression));
            return this;
        }

        public Task<int> ExecuteCommandAsync()
        {
            return _client.ExecuteAsync(new[] { ($"DELETE FROM {EntityInfo.Of(typeof(T)).Table}{ExpressionSql.WhereClause(_where)}", _parameters) });
        }
    }

    /// <summary>
    /// Updates the rows whose primary key is already stored and inserts the others.
    /// </summary>
    public class StorageableProvider<T>
    {
        private readonly SqlSugarClient _client;
        private readonly List<T> _rows;

        internal StorageableProvider(SqlSugarClient client, List<T> rows)
        {
            _client = client;
            _rows = rows;
        }

        public async Task<int> ExecuteCommandAsync()
        {
            var info = EntityInfo.Of(typeof(T));
            var count = 0;
            // Each row is tried as an update and inserted only when no row was affected, whereas
            // SqlSugar first queries the stored keys and then splits the list.
            foreach (var row in _rows)
            {
                var updated = await new UpdateableProvider<T>(_client, new List<T> { row }).ExecuteCommandAsync();
                count += updated > 0 ? updated : await _client.ExecuteAsync(new[] { info.Insert(row) });
            }
            return count;
        }
    }

    public class AdoProvider
    {
        private readonly SqlSugarClient _client;

        internal AdoProvider(SqlSugarClient client)
        {
            _client = client;
        }

        public Task<DataTable> GetDataTableAsync(string sql, List<SugarParameter> parameters) => _client.RunAsync(async (connection, transaction) =>
        {
            await using var command = SqlSugarClient.Command(connection, transaction, sql, parameters);
            await using var reader = await command.ExecuteReaderAsync();
            var table = new DataTable();
            table.Load(reader);
            return table;
        });
    }
}
