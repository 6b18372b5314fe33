// Replaces SqlSugar, which this project's NuGet registry does not serve: lambda expressions to
// parameterized SQL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

namespace SqlSugar
{
    /// <summary>
    /// Members of the row become columns; any part that does not use the row is evaluated once here
    /// and sent as a parameter, or as NULL when it is null; == or != NULL becomes IS NULL or IS NOT NULL.
    /// </summary>
    internal class ExpressionSql
    {
        private static long _parameterCount;
        private readonly List<SugarParameter> _parameters;

        public ExpressionSql(List<SugarParameter> parameters)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Names are unique across queries, so subqueries can be joined into one command.
        /// </summary>
        public static string AddParameter(List<SugarParameter> parameters, object value)
        {
            var name = "@p" + Interlocked.Increment(ref _parameterCount);
            parameters.Add(new SugarParameter(name, value));
            return name;
        }

        /// <summary>
        /// " WHERE a AND b" for the given conditions, or nothing when there are none.
        /// </summary>
        public static string WhereClause(List<string> conditions) => conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : "";

        public static IEnumerable<string> MemberNames(LambdaExpression lambda)
        {
            var body = lambda.Body is UnaryExpression u ? u.Operand : lambda.Body;
            return body is NewExpression n ? n.Arguments.Select(a => ((MemberExpression)a).Member.Name) : new[] { ((MemberExpression)body).Member.Name };
        }

        /// <summary>
        /// The column and SQL of each assignment in x => new T { Column = value, ... }.
        /// </summary>
        public IEnumerable<(string Column, string Sql)> Assignments(LambdaExpression lambda) =>
            ((MemberInitExpression)lambda.Body).Bindings.Cast<MemberAssignment>().Select(b => (EntityInfo.Quote(b.Member.Name), Sql(b.Expression))).ToList();

        public string In(string column, IEnumerable values)
        {
            var names = values.Cast<object>().Select(v => AddParameter(_parameters, v)).ToList();
            return names.Count == 0 ? "1 = 0" : $"{column} IN ({string.Join(", ", names)})";
        }

        public string Sql(Expression e)
        {
            if (e is UnaryExpression { NodeType: ExpressionType.Convert } convert && (convert.Type == typeof(object) || UsesRow(convert.Operand)))
            {
                return Sql(convert.Operand);
            }
            if (e is MethodCallExpression { Method.Name: nameof(Guid.NewGuid) } random && random.Method.DeclaringType == typeof(Guid))
            {
                return "RAND()";
            }
            if (!UsesRow(e))
            {
                var value = Evaluate(e);
                return value == null ? "NULL" : AddParameter(_parameters, value);
            }
            // A negation such as !x.IsCommited reaches the throw here, whereas SqlSugar translates
            // it.
            return e switch
            {
                LambdaExpression lambda => Sql(lambda.Body),
                MemberExpression member => EntityInfo.Quote(member.Member.Name),
                BinaryExpression binary => Binary(binary),
                MethodCallExpression call => Call(call),
                _ => throw new NotSupportedException(e.ToString())
            };
        }

        private string Binary(BinaryExpression binary)
        {
            var (left, right) = (Sql(binary.Left), Sql(binary.Right));
            return right == "NULL" && binary.NodeType is ExpressionType.Equal or ExpressionType.NotEqual
                ? $"({left} IS {(binary.NodeType == ExpressionType.Equal ? "" : "NOT ")}NULL)"
                : $"({left} {Operator(binary.NodeType)} {right})";
        }

        private string Call(MethodCallExpression call)
        {
            switch (call.Method.Name)
            {
                case "Contains" when call.Object?.Type == typeof(string):
                    return $"{Sql(call.Object)} LIKE {AddParameter(_parameters, "%" + Evaluate(call.Arguments[0]) + "%")}";
                case "EndsWith":
                    return $"{Sql(call.Object)} LIKE {AddParameter(_parameters, "%" + Evaluate(call.Arguments[0]))}";
                case "Contains":
                    return In(Sql(call.Arguments[^1]), (IEnumerable)Evaluate(call.Object ?? call.Arguments[0]));
                case "ToLower":
                    return $"LOWER({Sql(call.Object)})";
                case nameof(SqlFunc.AggregateSum):
                    return $"SUM({Sql(call.Arguments[0])})";
            }
            // StartsWith and most other methods throw here, while SqlSugar translates StartsWith
            // and many more into SQL.
            throw new NotSupportedException(call.ToString());
        }

        /// <summary>
        /// Arithmetic such as x.Qty + 1 throws here, while SqlSugar translates arithmetic
        /// operators.
        /// </summary>
        private static string Operator(ExpressionType type) => type switch
        {
            ExpressionType.Equal => "=",
            ExpressionType.NotEqual => "<>",
            ExpressionType.LessThan => "<",
            ExpressionType.LessThanOrEqual => "<=",
            ExpressionType.GreaterThan => ">",
            ExpressionType.GreaterThanOrEqual => ">=",
            ExpressionType.AndAlso => "AND",
            ExpressionType.OrElse => "OR",
            _ => throw new NotSupportedException(type.ToString())
        };

        private static object Evaluate(Expression e) => Expression.Lambda(e).Compile().DynamicInvoke();

        private static bool UsesRow(Expression e)
        {
            var finder = new ParameterFinder();
            finder.Visit(e);
            return finder.Found;
        }

        private class ParameterFinder : ExpressionVisitor
        {
            public bool Found { get; private set; }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found = true;
                return node;
            }
        }
    }
}
