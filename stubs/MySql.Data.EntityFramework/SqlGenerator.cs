// Stand-in for MySQL's Entity Framework 6 provider (see MySqlProviderServices.cs): turns EF's store command trees into
// MySQL statements. Each relational node becomes a SELECT over its input as a derived table named by the node's
// variable; the columns of a nested row (a join's sides) are named by their dotted path, e.g. `Join1`.`Extent1.Name`.
// Constants go to the command as parameters; limits and offsets are written as numbers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    internal sealed class SqlGenerator
    {
        private const string NoLimit = " LIMIT 18446744073709551615";

        private readonly MySqlCommand _command;
        private readonly Dictionary<string, string> _aliases = new Dictionary<string, string>();

        public SqlGenerator(MySqlCommand command)
        {
            _command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            if (tree is DbQueryCommandTree query) return Select(query.Query);
            if (tree is DbInsertCommandTree insert) return Insert(insert);
            if (tree is DbUpdateCommandTree update) return Update(update);
            if (tree is DbDeleteCommandTree delete) return Delete(delete);
            throw new NotSupportedException(tree.GetType().Name + " is not handled by this stand-in.");
        }

        public static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        public static string TableName(EntitySetBase set)
        {
            return Quote(set.Table ?? set.Name);
        }

        public static DbType DbTypeOf(TypeUsage type)
        {
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return DbType.Boolean;
                case PrimitiveTypeKind.Byte: return DbType.Byte;
                case PrimitiveTypeKind.Int16: return DbType.Int16;
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Int64: return DbType.Int64;
                case PrimitiveTypeKind.Single: return DbType.Single;
                case PrimitiveTypeKind.Double: return DbType.Double;
                case PrimitiveTypeKind.Decimal: return DbType.Decimal;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.Binary: return DbType.Binary;
                case PrimitiveTypeKind.Guid: return DbType.Guid;
                default: return DbType.String;
            }
        }

        // ---- relational nodes: each gives a whole SELECT ----

        private string Select(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression scan:
                    return "SELECT " + string.Join(", ", Columns(scan.Target.ElementType).Select(Quote)) + " FROM " + TableName(scan.Target);
                case DbFilterExpression filter:
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Scalar(filter.Predicate);
                case DbProjectExpression project:
                    if (project.Input.Expression is DbFilterExpression filtered)
                    {
                        // One SELECT, so that a subquery in the filter may refer to the tables around it.
                        _aliases[project.Input.VariableName] = filtered.Input.VariableName;
                        return "SELECT " + Projection(project.Projection) + " FROM " + From(filtered.Input) + " WHERE " + Scalar(filtered.Predicate);
                    }
                    return "SELECT " + Projection(project.Projection) + " FROM " + From(project.Input);
                case DbSortExpression sort:
                    return "SELECT * FROM " + From(sort.Input) + OrderBy(sort.SortOrder) + NoLimit;
                case DbSkipExpression skip:
                    return "SELECT * FROM " + From(skip.Input) + OrderBy(skip.SortOrder) + NoLimit + " OFFSET " + Number(skip.Count);
                case DbLimitExpression limit:
                    if (limit.Argument is DbSortExpression sorted)
                    {
                        return "SELECT * FROM " + From(sorted.Input) + OrderBy(sorted.SortOrder) + " LIMIT " + Number(limit.Limit);
                    }
                    return "SELECT * FROM (" + Select(limit.Argument) + ") AS `Limit` LIMIT " + Number(limit.Limit);
                case DbDistinctExpression distinct:
                    return "SELECT DISTINCT * FROM (" + Select(distinct.Argument) + ") AS `Distinct`";
                case DbUnionAllExpression union:
                    return "SELECT * FROM ((" + Select(union.Left) + ") UNION ALL (" + Select(union.Right) + ")) AS `Union`";
                case DbGroupByExpression group:
                    return GroupBy(group);
                case DbJoinExpression join:
                    string kind = join.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN "
                        : join.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : null;
                    if (kind == null) break;
                    return "SELECT " + JoinColumns(join.Left) + ", " + JoinColumns(join.Right) + " FROM " + From(join.Left)
                        + kind + From(join.Right) + " ON " + Scalar(join.JoinCondition);
                case DbCrossJoinExpression cross:
                    return "SELECT " + string.Join(", ", cross.Inputs.Select(JoinColumns)) + " FROM "
                        + string.Join(" CROSS JOIN ", cross.Inputs.Select(From));
            }
            throw new NotSupportedException(e.ExpressionKind + " is not handled by this stand-in.");
        }

        private string From(DbExpressionBinding binding)
        {
            if (binding.Expression is DbScanExpression scan)
            {
                return TableName(scan.Target) + " AS " + Quote(binding.VariableName);
            }
            return "(" + Select(binding.Expression) + ") AS " + Quote(binding.VariableName);
        }

        private string JoinColumns(DbExpressionBinding binding)
        {
            return string.Join(", ", Columns(binding.VariableType.EdmType)
                .Select(c => Quote(binding.VariableName) + "." + Quote(c) + " AS " + Quote(binding.VariableName + "." + c)));
        }

        private string OrderBy(IList<DbSortClause> keys)
        {
            return " ORDER BY " + string.Join(", ", keys.Select(k => Scalar(k.Expression) + (k.Ascending ? " ASC" : " DESC")));
        }

        private string GroupBy(DbGroupByExpression group)
        {
            _aliases[group.Input.GroupVariableName] = group.Input.VariableName;
            RowType row = (RowType)((CollectionType)group.ResultType.EdmType).TypeUsage.EdmType;
            List<string> columns = new List<string>();
            for (int i = 0; i < group.Keys.Count; i++)
            {
                columns.Add(Scalar(group.Keys[i]) + " AS " + Quote(row.Properties[i].Name));
            }
            for (int i = 0; i < group.Aggregates.Count; i++)
            {
                columns.Add(Aggregate(group.Aggregates[i]) + " AS " + Quote(row.Properties[group.Keys.Count + i].Name));
            }
            string sql = "SELECT " + string.Join(", ", columns) + " FROM (" + Select(group.Input.Expression) + ") AS " + Quote(group.Input.VariableName);
            if (group.Keys.Count > 0)
            {
                sql += " GROUP BY " + string.Join(", ", group.Keys.Select(Scalar));
            }
            return sql;
        }

        private string Aggregate(DbAggregate aggregate)
        {
            DbFunctionAggregate function = aggregate as DbFunctionAggregate;
            if (function == null) throw new NotSupportedException("Group aggregates are not handled by this stand-in.");
            string name = function.Function.Name.ToUpperInvariant();
            if (name == "BIGCOUNT") name = "COUNT";
            string argument = function.Arguments[0] is DbConstantExpression && name == "COUNT" ? "*" : Scalar(function.Arguments[0]);
            return name + "(" + (function.Distinct ? "DISTINCT " : "") + argument + ")";
        }

        /// <summary>
        /// The primitive columns of a row or entity type, nested rows by their dotted path.
        /// </summary>
        private static IEnumerable<string> Columns(EdmType type)
        {
            foreach (EdmProperty property in ((StructuralType)type).Members.OfType<EdmProperty>())
            {
                if (property.TypeUsage.EdmType is PrimitiveType)
                {
                    yield return property.Name;
                }
                else
                {
                    foreach (string column in Columns(property.TypeUsage.EdmType))
                    {
                        yield return property.Name + "." + column;
                    }
                }
            }
        }

        private string Projection(DbExpression projection)
        {
            if (projection is DbNewInstanceExpression row && row.ResultType.EdmType is RowType rowType)
            {
                return string.Join(", ", row.Arguments.Select((a, i) => ProjectColumn(a, rowType.Properties[i].Name)));
            }
            return ProjectColumn(projection, null);
        }

        private string ProjectColumn(DbExpression value, string name)
        {
            if (value.ResultType.EdmType is PrimitiveType)
            {
                return Scalar(value) + " AS " + Quote(name);
            }
            string prefix = name == null ? "" : name + ".";
            if (value is DbNewInstanceExpression row && row.ResultType.EdmType is RowType rowType)
            {
                return string.Join(", ", row.Arguments.Select((a, i) => ProjectColumn(a, prefix + rowType.Properties[i].Name)));
            }
            return string.Join(", ", Columns(value.ResultType.EdmType).Select(c => Column(value, c) + " AS " + Quote(prefix + c)));
        }

        // ---- scalar expressions ----

        private string Column(DbExpression e, string tail)
        {
            List<string> path = new List<string>();
            while (e is DbPropertyExpression property)
            {
                path.Insert(0, property.Property.Name);
                e = property.Instance;
            }
            if (!(e is DbVariableReferenceExpression variable))
            {
                throw new NotSupportedException(e.ExpressionKind + " as a column source is not handled by this stand-in.");
            }
            if (tail != null) path.Add(tail);
            string alias = variable.VariableName, other;
            while (_aliases.TryGetValue(alias, out other)) alias = other;
            return Quote(alias) + "." + Quote(string.Join(".", path));
        }

        private string Scalar(DbExpression e)
        {
            switch (e)
            {
                case DbPropertyExpression property: return Column(property, null);
                case DbConstantExpression constant: return Parameter(constant.Value);
                case DbParameterReferenceExpression parameter: return "@" + parameter.ParameterName;
                case DbNullExpression _: return "NULL";
                case DbComparisonExpression c: return "(" + Scalar(c.Left) + Comparison(c.ExpressionKind) + Scalar(c.Right) + ")";
                case DbAndExpression and: return "(" + Scalar(and.Left) + " AND " + Scalar(and.Right) + ")";
                case DbOrExpression or: return "(" + Scalar(or.Left) + " OR " + Scalar(or.Right) + ")";
                case DbNotExpression not: return "(NOT " + Scalar(not.Argument) + ")";
                case DbIsNullExpression isNull: return "(" + Scalar(isNull.Argument) + " IS NULL)";
                case DbLikeExpression like:
                    return "(" + Scalar(like.Argument) + " LIKE " + Scalar(like.Pattern)
                        + (like.Escape is DbNullExpression ? "" : " ESCAPE " + Scalar(like.Escape)) + ")";
                case DbCastExpression cast: return Cast(cast);
                case DbArithmeticExpression a:
                    if (a.ExpressionKind == DbExpressionKind.UnaryMinus) return "(-" + Scalar(a.Arguments[0]) + ")";
                    return "(" + Scalar(a.Arguments[0]) + Arithmetic(a.ExpressionKind) + Scalar(a.Arguments[1]) + ")";
                case DbCaseExpression c:
                    return "(CASE" + string.Concat(c.When.Select((w, i) => " WHEN " + Scalar(w) + " THEN " + Scalar(c.Then[i])))
                        + " ELSE " + Scalar(c.Else) + " END)";
                case DbInExpression inList: return "(" + Scalar(inList.Item) + " IN (" + string.Join(", ", inList.List.Select(Scalar)) + "))";
                case DbElementExpression element: return "(" + Select(element.Argument) + ")";
                case DbIsEmptyExpression isEmpty: return "(NOT EXISTS (" + Select(isEmpty.Argument) + "))";
                case DbFunctionExpression function: return Function(function);
            }
            throw new NotSupportedException(e.ExpressionKind + " is not handled by this stand-in.");
        }

        private string Parameter(object value)
        {
            string name = "@const" + _command.Parameters.Count;
            _command.Parameters.AddWithValue(name, value);
            return name;
        }

        private static string Number(DbExpression e)
        {
            if (e is DbConstantExpression constant) return Convert.ToString(constant.Value, CultureInfo.InvariantCulture);
            if (e is DbParameterReferenceExpression parameter) return "@" + parameter.ParameterName;
            throw new NotSupportedException(e.ExpressionKind + " as a row count is not handled by this stand-in.");
        }

        private static string Comparison(DbExpressionKind kind)
        {
            switch (kind)
            {
                case DbExpressionKind.Equals: return " = ";
                case DbExpressionKind.NotEquals: return " <> ";
                case DbExpressionKind.LessThan: return " < ";
                case DbExpressionKind.LessThanOrEquals: return " <= ";
                case DbExpressionKind.GreaterThan: return " > ";
                default: return " >= ";
            }
        }

        private static string Arithmetic(DbExpressionKind kind)
        {
            switch (kind)
            {
                case DbExpressionKind.Plus: return " + ";
                case DbExpressionKind.Minus: return " - ";
                case DbExpressionKind.Multiply: return " * ";
                case DbExpressionKind.Divide: return " / ";
                default: return " % ";
            }
        }

        private string Cast(DbCastExpression cast)
        {
            string argument = Scalar(cast.Argument);
            switch (((PrimitiveType)cast.ResultType.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64: return "CAST(" + argument + " AS SIGNED)";
                case PrimitiveTypeKind.String: return "CAST(" + argument + " AS CHAR)";
                case PrimitiveTypeKind.Decimal: return "CAST(" + argument + " AS DECIMAL(65,30))";
                case PrimitiveTypeKind.Single:
                case PrimitiveTypeKind.Double: return "CAST(" + argument + " AS DOUBLE)";
                case PrimitiveTypeKind.DateTime: return "CAST(" + argument + " AS DATETIME)";
                default: return argument;
            }
        }

        private string Function(DbFunctionExpression function)
        {
            List<string> a = function.Arguments.Select(Scalar).ToList();
            string name = function.Function.Name;
            if (function.Function.NamespaceName == "Edm")
            {
                switch (name)
                {
                    case "ToLower": return "LOWER(" + a[0] + ")";
                    case "ToUpper": return "UPPER(" + a[0] + ")";
                    case "Length": return "CHAR_LENGTH(" + a[0] + ")";
                    case "Trim": return "TRIM(" + a[0] + ")";
                    case "Concat": return "CONCAT(" + a[0] + ", " + a[1] + ")";
                    case "IndexOf": return "LOCATE(" + a[0] + ", " + a[1] + ")";
                    case "Substring": return "SUBSTRING(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                    case "Contains": return "(LOCATE(" + a[1] + ", " + a[0] + ") > 0)";
                    case "StartsWith": return "(LOCATE(" + a[1] + ", " + a[0] + ") = 1)";
                    case "EndsWith": return "(RIGHT(" + a[0] + ", CHAR_LENGTH(" + a[1] + ")) = " + a[1] + ")";
                    case "CurrentDateTime": return "NOW()";
                }
            }
            // Edm functions outside the list above, and all store functions, are written as their
            // name in capitals over the same arguments. MySQL's provider instead maps further
            // canonical functions, such as the date functions, to their MySQL forms.
            return name.ToUpperInvariant() + "(" + string.Join(", ", a) + ")";
        }

        // ---- changes ----

        private string Insert(DbInsertCommandTree tree)
        {
            EntitySetBase set = ((DbScanExpression)tree.Target.Expression).Target;
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (DbSetClause clause in tree.SetClauses.Cast<DbSetClause>())
            {
                values[((DbPropertyExpression)clause.Property).Property.Name] = Scalar(clause.Value);
            }
            string sql = "INSERT INTO " + TableName(set) + " (" + string.Join(", ", values.Keys.Select(Quote)) + ") VALUES ("
                + string.Join(", ", values.Values) + ")";
            if (tree.Returning != null)
            {
                string alias = Quote(tree.Target.VariableName);
                string key;
                sql += "; SELECT " + Projection(tree.Returning) + " FROM " + TableName(set) + " AS " + alias + " WHERE "
                    + string.Join(" AND ", set.ElementType.KeyMembers.Select(k =>
                        alias + "." + Quote(k.Name) + " = " + (values.TryGetValue(k.Name, out key) ? key : "LAST_INSERT_ID()")));
            }
            return sql;
        }

        private string Update(DbUpdateCommandTree tree)
        {
            EntitySetBase set = ((DbScanExpression)tree.Target.Expression).Target;
            string alias = Quote(tree.Target.VariableName);
            List<string> assignments = tree.SetClauses.Cast<DbSetClause>()
                .Select(c => alias + "." + Quote(((DbPropertyExpression)c.Property).Property.Name) + " = " + Scalar(c.Value)).ToList();
            if (assignments.Count == 0)
            {
                string key = alias + "." + Quote(set.ElementType.KeyMembers[0].Name);
                assignments.Add(key + " = " + key);
            }
            string where = Scalar(tree.Predicate);
            string sql = "UPDATE " + TableName(set) + " AS " + alias + " SET " + string.Join(", ", assignments) + " WHERE " + where;
            if (tree.Returning != null)
            {
                sql += "; SELECT " + Projection(tree.Returning) + " FROM " + TableName(set) + " AS " + alias + " WHERE " + where;
            }
            return sql;
        }

        private string Delete(DbDeleteCommandTree tree)
        {
            string alias = Quote(tree.Target.VariableName);
            return "DELETE " + alias + " FROM " + TableName(((DbScanExpression)tree.Target.Expression).Target) + " AS " + alias
                + " WHERE " + Scalar(tree.Predicate);
        }
    }
}
