// Replaces SqlSugar, which this project's NuGet registry does not serve: queries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace SqlSugar
{
    public interface ISugarQueryable<T>
    {
        ISugarQueryable<T> Where(Expression<Func<T, bool>> expression);

        ISugarQueryable<T> WhereIF(bool isWhere, Expression<Func<T, bool>> expression);

        ISugarQueryable<T> OrderBy(Expression<Func<T, object>> expression);

        ISugarQueryable<T> OrderByDescending(Expression<Func<T, object>> expression);

        ISugarQueryable<T> Skip(int index);

        ISugarQueryable<T> Take(int num);

        ISugarQueryable<T> Distinct();

        /// <summary>
        /// Loads a one-to-many list marked with <see cref="NavigateAttribute"/>.
        /// </summary>
        ISugarQueryable<T> Includes<TReturn>(Expression<Func<T, List<TReturn>>> include);

        /// <summary>
        /// Selects x => new TResult { Member = value, ... } from the matching rows.
        /// </summary>
        ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> expression) where TResult : class, new();

        Task<List<T>> ToListAsync();

        /// <summary>
        /// The first row, or null when none matches.
        /// </summary>
        Task<T> FirstAsync();

        Task<T> FirstAsync(Expression<Func<T, bool>> expression);

        /// <summary>
        /// One page of rows; pageIndex starts at 1.
        /// </summary>
        Task<List<T>> ToPageListAsync(int pageIndex, int pageSize);
    }

    public class QueryableProvider<T> : ISugarQueryable<T>
    {
        private readonly SqlSugarClient _client;
        private readonly string _from;
        private readonly List<SugarParameter> _parameters;
        private readonly ExpressionSql _sql;
        private readonly List<string> _where = new();
        private readonly List<string> _order = new();
        private readonly List<PropertyInfo> _includes = new();
        private string _select = "*";
        private bool _distinct;
        private int? _skip;
        private int? _take;

        internal QueryableProvider(SqlSugarClient client, string from, List<SugarParameter> parameters)
        {
            _client = client;
            _from = from;
            _parameters = parameters;
            _sql = new ExpressionSql(parameters);
        }

        public ISugarQueryable<T> Where(Expression<Func<T, bool>> expression)
        {
            _where.Add(_sql.Sql(expression));
            return this;
        }

        public ISugarQueryable<T> WhereIF(bool isWhere, Expression<Func<T, bool>> expression) => isWhere ? Where(expression) : this;

        public ISugarQueryable<T> OrderBy(Expression<Func<T, object>> expression)
        {
            _order.Add(_sql.Sql(expression));
            return this;
        }

        public ISugarQueryable<T> OrderByDescending(Expression<Func<T, object>> expression)
        {
            _order.Add(_sql.Sql(expression) + " DESC");
            return this;
        }

        public ISugarQueryable<T> Skip(int index)
        {
            _skip = index;
            return this;
        }

        public ISugarQueryable<T> Take(int num)
        {
            _take = num;
            return this;
        }

        public ISugarQueryable<T> Distinct()
        {
            _distinct = true;
            return this;
        }

        public ISugarQueryable<T> Includes<TReturn>(Expression<Func<T, List<TReturn>>> include)
        {
            _includes.Add((PropertyInfo)((MemberExpression)include.Body).Member);
            return this;
        }

        public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> expression) where TResult : class, new()
        {
            _select = string.Join(", ", _sql.Assignments(expression).Select(a => $"{a.Sql} AS {a.Column}"));
            var (sql, parameters) = ToSql();
            return new QueryableProvider<TResult>(_client, $"({sql}) s", parameters);
        }

        internal (string Sql, List<SugarParameter> Parameters) ToSql()
        {
            var parameters = new List<SugarParameter>(_parameters);
            var sql = new StringBuilder($"SELECT {(_distinct ? "DISTINCT " : "")}{_select} FROM {_from}{ExpressionSql.WhereClause(_where)}");
            if (_order.Count > 0) sql.Append(" ORDER BY ").Append(string.Join(", ", _order));
            if (_skip != null || _take != null)
            {
                // Paging is always MySQL's LIMIT offset, count here, while SqlSugar writes the
                // paging syntax of the configured database type.
                sql.Append($" LIMIT {ExpressionSql.AddParameter(parameters, _skip ?? 0)}, {ExpressionSql.AddParameter(parameters, _take ?? int.MaxValue)}");
            }
            return (sql.ToString(), parameters);
        }

        public async Task<List<T>> ToListAsync()
        {
            var (sql, parameters) = ToSql();
            var rows = (await _client.QueryAsync(typeof(T), sql, parameters)).Cast<T>().ToList();
            foreach (var include in _includes)
            {
                await LoadAsync(rows, include);
            }
            return rows;
        }

        /// <summary>
        /// Fills each row's list with the child rows whose navigate column holds the row's key.
        /// </summary>
        private async Task LoadAsync(List<T> rows, PropertyInfo include)
        {
            var key = EntityInfo.Of(typeof(T)).Key;
            var childType = include.PropertyType.GetGenericArguments()[0];
            var foreignKey = childType.GetProperty(include.GetCustomAttribute<NavigateAttribute>().Name);
            var parameters = new List<SugarParameter>();
            var where = new ExpressionSql(parameters).In(EntityInfo.Quote(foreignKey.Name), rows.Select(r => key.GetValue(r)).ToList());
            var children = await _client.QueryAsync(childType, $"SELECT * FROM {EntityInfo.Of(childType).Table} WHERE {where}", parameters);
            foreach (var row in rows)
            {
                var list = (IList)Activator.CreateInstance(include.PropertyType);
                foreach (var child in children.Where(c => Equals(foreignKey.GetValue(c), key.GetValue(row))))
                {
                    list.Add(child);
                }
                include.SetValue(row, list);
            }
        }

        public async Task<T> FirstAsync() => (await Take(1).ToListAsync()).FirstOrDefault();

        public Task<T> FirstAsync(Expression<Func<T, bool>> expression) => Where(expression).FirstAsync();

        public Task<List<T>> ToPageListAsync(int pageIndex, int pageSize) => Skip((pageIndex - 1) * pageSize).Take(pageSize).ToListAsync();
    }
}
