// Stand-in for SQL Server, which can't be had here: a small Entity Framework 6 store provider that
// hands the model's queries and inserts on to SQLite through Mono.Data.Sqlite. It knows only the
// store types and the command-tree kinds that this site's jobs produce, and compares strings without
// regard to case, as SQL Server's default collation does.
namespace HelloWorld.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using Mono.Data.Sqlite;

    public class SqlServerStandIn : DbProviderServices
    {
        public static readonly SqlServerStandIn Instance = new SqlServerStandIn();

        private static readonly Dictionary<DbExpressionKind, string> Operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, " = " },
            { DbExpressionKind.And, " AND " },
            { DbExpressionKind.Or, " OR " }
        };

        /// <summary>
        /// Gives a fixed token without opening the connection; SQL Server's provider reads the
        /// server's version to choose its token.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new Manifest();
        }

        /// <summary>
        /// Builds SQL only for query and insert trees; update, delete and function trees throw
        /// here, whereas SQL Server's provider translates each of them.
        /// </summary>
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new SqliteCommand();
            foreach (var parameter in commandTree.Parameters)
                command.Parameters.Add(new SqliteParameter(parameter.Key));

            var query = commandTree as DbQueryCommandTree;
            var insert = commandTree as DbInsertCommandTree;
            if (query != null)
                command.CommandText = Sql(query.Query);
            else if (insert != null)
            {
                var setClauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                command.CommandText = string.Format("INSERT INTO \"{0}\" ({1}) VALUES ({2})",
                    ((DbScanExpression)insert.Target.Expression).Target.Name,
                    string.Join(", ", setClauses.Select(c => Column(c.Property))),
                    string.Join(", ", setClauses.Select(c => Sql(c.Value))));
                if (insert.Returning != null)
                    command.CommandText += " RETURNING " + string.Join(", ", ((DbNewInstanceExpression)insert.Returning).Arguments.Select(Column));
            }
            else
                throw new NotSupportedException(commandTree.CommandTreeKind.ToString());
            return CreateCommandDefinition(command);
        }

        private static string Column(DbExpression property)
        {
            return "\"" + ((DbPropertyExpression)property).Property.Name + "\"";
        }

        private static string From(DbExpressionBinding binding)
        {
            return " FROM (" + Sql(binding.Expression) + ") AS \"" + binding.VariableName + "\"";
        }

        /// <summary>
        /// A relational expression becomes a whole SELECT statement; its binding's variable names
        /// the subquery that holds it.
        /// </summary>
        private static string Sql(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return "SELECT * FROM \"" + ((DbScanExpression)e).Target.Name + "\"";
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    return "SELECT *" + From(filter.Input) + " WHERE " + Sql(filter.Predicate);
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)e;
                    return "SELECT " + Sql(project.Projection) + From(project.Input);
                case DbExpressionKind.Sort:
                    var sort = (DbSortExpression)e;
                    return "SELECT *" + From(sort.Input) + " ORDER BY "
                        + string.Join(", ", sort.SortOrder.Select(k => Sql(k.Expression) + (k.Ascending ? " ASC" : " DESC")));
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    return "SELECT * FROM (" + Sql(limit.Argument) + ") LIMIT " + Sql(limit.Limit);
                case DbExpressionKind.NewInstance:
                    var newInstance = (DbNewInstanceExpression)e;
                    if (newInstance.ResultType.EdmType is CollectionType)
                        return "SELECT " + Sql(newInstance.Arguments.Single());
                    var columns = ((RowType)newInstance.ResultType.EdmType).Properties;
                    return string.Join(", ", newInstance.Arguments.Select((a, i) => Sql(a) + " AS \"" + columns[i].Name + "\""));
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    return Sql(property.Instance) + "." + Column(property);
                case DbExpressionKind.VariableReference:
                    return "\"" + ((DbVariableReferenceExpression)e).VariableName + "\"";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Constant:
                    var value = ((DbConstantExpression)e).Value;
                    if (value is string)
                        return "'" + ((string)value).Replace("'", "''") + "'";
                    if (value is bool)
                        return (bool)value ? "1" : "0";
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                case DbExpressionKind.Equals:
                case DbExpressionKind.And:
                case DbExpressionKind.Or:
                    var binary = (DbBinaryExpression)e;
                    var isString = binary.Left.ResultType.EdmType is PrimitiveType
                        && ((PrimitiveType)binary.Left.ResultType.EdmType).PrimitiveTypeKind == PrimitiveTypeKind.String;
                    return "(" + Sql(binary.Left) + Operators[e.ExpressionKind] + Sql(binary.Right) + (isString ? " COLLATE NOCASE)" : ")");
                case DbExpressionKind.Not:
                    return "NOT (" + Sql(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + Sql(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.IsEmpty:
                    return "NOT EXISTS (" + Sql(((DbIsEmptyExpression)e).Argument) + ")";
                case DbExpressionKind.Case:
                    var caseExpression = (DbCaseExpression)e;
                    return "CASE" + string.Concat(caseExpression.When.Select((w, i) => " WHEN " + Sql(w) + " THEN " + Sql(caseExpression.Then[i])))
                        + " ELSE " + Sql(caseExpression.Else) + " END";
                case DbExpressionKind.Function:
                    var function = (DbFunctionExpression)e;
                    // Edm.Trim is the only canonical function this stub translates; any other
                    // throws, while SQL Server's provider translates the canonical functions.
                    if (function.Function.FullName != "Edm.Trim")
                        throw new NotSupportedException(function.Function.FullName);
                    return "TRIM(" + Sql(function.Arguments[0]) + ")";
                default:
                    throw new NotSupportedException(e.ExpressionKind.ToString());
            }
        }

        /// <summary>
        /// The store types the model uses: int and nvarchar.
        /// </summary>
        private class Manifest : DbXmlEnabledProviderManifest
        {
            /// <summary>
            /// Declares only int and nvarchar, where SQL Server's manifest lists its whole set of
            /// store types.
            /// </summary>
            private const string Xml =
                "<ProviderManifest Namespace=\"SqlServer\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>"
                + "<Type Name=\"int\" PrimitiveTypeKind=\"Int32\" />"
                + "<Type Name=\"nvarchar\" PrimitiveTypeKind=\"String\"><FacetDescriptions>"
                + "<MaxLength Minimum=\"1\" Maximum=\"4000\" DefaultValue=\"4000\" Constant=\"false\" />"
                + "<Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"false\" Constant=\"true\" />"
                + "</FacetDescriptions></Type></Types></ProviderManifest>";

            public Manifest()
                : base(XmlReader.Create(new StringReader(Xml)))
            {
            }

            /// <summary>
            /// Throws for any request, while SQL Server's manifest returns its store schema and
            /// mapping documents.
            /// </summary>
            protected override XmlReader GetDbInformation(string informationType)
            {
                throw new NotSupportedException(informationType);
            }

            public override TypeUsage GetEdmType(TypeUsage storeType)
            {
                var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
                var edmType = PrimitiveType.GetEdmPrimitiveType(kind);
                return kind == PrimitiveTypeKind.String ? TypeUsage.CreateStringTypeUsage(edmType, true, false) : TypeUsage.CreateDefaultTypeUsage(edmType);
            }

            /// <summary>
            /// Maps every non-string kind to int, so a long or a bool would get int; SQL Server's
            /// manifest gives each kind its own store type, such as bigint or bit.
            /// </summary>
            public override TypeUsage GetStoreType(TypeUsage edmType)
            {
                var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
                return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[kind == PrimitiveTypeKind.String ? "nvarchar" : "int"]);
            }
        }
    }
}
