// Stand-in for the Dynamicweb platform's API: the database. The project's T-SQL runs on one SQLite file
// under the site's /Files/System folder; only the T-SQL constructs the project uses are rewritten.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;

namespace Dynamicweb.Data
{
    public class CommandBuilder
    {
        private readonly StringBuilder sql = new StringBuilder();
        internal readonly List<object> Arguments = new List<object>();

        public static CommandBuilder Create(string sql, params object[] args)
        {
            var builder = new CommandBuilder();
            builder.Add(sql, args);
            return builder;
        }

        /// <summary>Appends a line; its {0}, {1}... arguments become parameters.</summary>
        public void Add(string text, params object[] args)
        {
            int offset = Arguments.Count;
            text = Regex.Replace(text, @"\{(\d+)\}", m => "@p" + (offset + int.Parse(m.Groups[1].Value)));
            Arguments.AddRange(args);
            sql.AppendLine(text);
        }

        public override string ToString() => sql.ToString();
    }

    public static class Database
    {
        private static readonly HashSet<string> createdDatabases = new HashSet<string>();

        /// <summary>The site's database file.</summary>
        public static string FilePath => HttpContext.Current.Server.MapPath("/Files/System/Database.sqlite");

        public static IDataReader CreateDataReader(CommandBuilder command) => CreateCommand(command).ExecuteReader(CommandBehavior.CloseConnection);

        public static object ExecuteScalar(CommandBuilder command)
        {
            using (var dbCommand = CreateCommand(command))
            using (dbCommand.Connection)
            {
                return dbCommand.ExecuteScalar() ?? DBNull.Value;
            }
        }

        public static int ExecuteNonQuery(CommandBuilder command)
        {
            using (var dbCommand = CreateCommand(command))
            using (dbCommand.Connection)
            {
                return dbCommand.ExecuteNonQuery();
            }
        }

        public static DataSet CreateDataSet(CommandBuilder command)
        {
            using (var dbCommand = CreateCommand(command))
            using (dbCommand.Connection)
            using (var adapter = new SqliteDataAdapter(dbCommand))
            {
                var dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        public static string SqlEscapeInjection(string value, bool escapeQuotes) => escapeQuotes ? value?.Replace("'", "''") : value;

        /// <summary>Runs SQL of the stand-in itself (SQLite syntax) with @name parameters.</summary>
        internal static int Execute(string sql, params (string Name, object Value)[] parameters)
        {
            using (var connection = Open())
            using (var command = new SqliteCommand(sql, connection))
            {
                foreach (var parameter in parameters)
                {
                    command.Parameters.AddWithValue(parameter.Name, parameter.Value ?? DBNull.Value);
                }
                return command.ExecuteNonQuery();
            }
        }

        internal static IEnumerable<string> Columns(string table)
        {
            using (var reader = CreateDataReader(CommandBuilder.Create($"PRAGMA table_info([{table}])")))
            {
                while (reader.Read())
                {
                    yield return reader.GetString(1);
                }
            }
        }

        internal static void AddColumn(string table, string column, string type)
        {
            if (!Columns(table).Contains(column, StringComparer.OrdinalIgnoreCase))
            {
                Execute($"ALTER TABLE [{table}] ADD COLUMN [{column}] {type}");
            }
        }

        private static SqliteCommand CreateCommand(CommandBuilder command)
        {
            var dbCommand = new SqliteCommand(Rewrite(command.ToString()), Open());
            for (int i = 0; i < command.Arguments.Count; i++)
            {
                dbCommand.Parameters.AddWithValue("@p" + i, command.Arguments[i] ?? DBNull.Value);
            }
            return dbCommand;
        }

        private static SqliteConnection Open()
        {
            var path = FilePath;
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            var connection = new SqliteConnection("Data Source=" + path + ";Version=3;");
            connection.Open();
            lock (createdDatabases)
            {
                if (!createdDatabases.Contains(path))
                {
                    using (var create = new SqliteCommand(Schema, connection))
                    {
                        create.ExecuteNonQuery();
                    }
                    createdDatabases.Add(path);
                }
            }
            return connection;
        }

        /// <summary>Rewrites the T-SQL constructs the project uses into SQLite.</summary>
        internal static string Rewrite(string sql)
        {
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"DATEADD\s*\(\s*MINUTE\s*,\s*(-?\d+)\s*,\s*GETDATE\(\)\s*\)", "datetime('now', 'localtime', '$1 minutes')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bGETDATE\(\)", "datetime('now', 'localtime')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"IDENT_CURRENT\('(\w+)'\)", "(SELECT seq FROM sqlite_sequence WHERE name = '$1')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bRow#", "Row_");
            Match top;
            while ((top = Regex.Match(sql, @"\bTOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase)).Success)
            {
                // TOP n becomes LIMIT n at the end of the same SELECT: the closing bracket, ';' or the end.
                int depth = 0, end = top.Index + top.Length;
                for (; end < sql.Length; end++)
                {
                    if (sql[end] == '(') depth++;
                    else if (sql[end] == ')' && depth-- == 0) break;
                    else if (sql[end] == ';' && depth == 0) break;
                }
                sql = sql.Substring(0, top.Index) + sql.Substring(top.Index + top.Length, end - top.Index - top.Length)
                    + " LIMIT " + top.Groups[1].Value + " " + sql.Substring(end);
            }
            return sql;
        }

        /// <summary>
        /// Only the tables and columns the project's queries touch are created here, far fewer than
        /// the platform's full SQL Server schema. A query naming any other column fails with a
        /// SQLite error. Data integration imports add their own tables and columns on the fly.
        /// </summary>
        private const string Schema = @"
CREATE TABLE IF NOT EXISTS AccessUser (AccessUserId INTEGER PRIMARY KEY AUTOINCREMENT, AccessUserUserName NVARCHAR, AccessUserPassword NVARCHAR,
  AccessUserName NVARCHAR, AccessUserFirstName NVARCHAR, AccessUserMiddleName NVARCHAR, AccessUserLastName NVARCHAR, AccessUserEmail NVARCHAR,
  AccessUserExternalId NVARCHAR, AccessUserCustomerNumber NVARCHAR, AccessUserActive BIT NOT NULL DEFAULT 1, AccessUserAddress NVARCHAR,
  AccessUserAddress2 NVARCHAR, AccessUserCity NVARCHAR, AccessUserZip NVARCHAR, AccessUserState NVARCHAR, AccessUserCountry NVARCHAR,
  AccessUserCountryCode NVARCHAR, AccessUserPhone NVARCHAR, AccessUserMobile NVARCHAR, AccessUserGroups NVARCHAR);
CREATE TABLE IF NOT EXISTS EcomOrders (OrderId NVARCHAR PRIMARY KEY, OrderAutoId INTEGER, OrderShopId NVARCHAR, OrderLanguageId NVARCHAR,
  OrderCustomerAccessUserId INTEGER NOT NULL DEFAULT 0, OrderCart BIT NOT NULL DEFAULT 0, OrderComplete BIT NOT NULL DEFAULT 0,
  OrderDeleted BIT NOT NULL DEFAULT 0, OrderIsExported BIT, OrderIsRecurringOrderTemplate BIT, OrderIntegrationOrderId NVARCHAR,
  OrderStateId NVARCHAR, OrderDate DATETIME, OrderModified DATETIME, OrderCompletedDate DATETIME, OrderCurrencyCode NVARCHAR,
  OrderCurrencyRate FLOAT, OrderPriceWithVat FLOAT, OrderPriceWithoutVat FLOAT, OrderPriceVat FLOAT, OrderPriceVatPercent FLOAT,
  OrderPriceBeforeFeesWithVat FLOAT, OrderPriceBeforeFeesWithoutVat FLOAT, OrderShippingFeeWithVat FLOAT,
  OrderPaymentMethodId NVARCHAR, OrderVatCountryCode NVARCHAR, OrderCustomerName NVARCHAR,
  OrderCustomerAddress NVARCHAR, OrderCustomerAddress2 NVARCHAR, OrderCustomerHouseNumber NVARCHAR, OrderCustomerCity NVARCHAR,
  OrderCustomerZip NVARCHAR, OrderCustomerCountryCode NVARCHAR, OrderCustomerPhone NVARCHAR, OrderDeliveryAddress NVARCHAR,
  OrderDeliveryAddress2 NVARCHAR, OrderDeliveryHouseNumber NVARCHAR, OrderDeliveryCity NVARCHAR, OrderDeliveryZip NVARCHAR,
  OrderDeliveryCountryCode NVARCHAR, OrderDeliveryPhone NVARCHAR, OrderTransactionNumber NVARCHAR, OrderTransactionCardType NVARCHAR,
  OrderTransactionCardNumber NVARCHAR, OrderCaptureAmount FLOAT);
CREATE TABLE IF NOT EXISTS EcomOrderLines (OrderLineId NVARCHAR PRIMARY KEY, OrderLineOrderId NVARCHAR, OrderLineParentLineId NVARCHAR,
  OrderLineType INTEGER, OrderLineProductId NVARCHAR, OrderLineProductVariantId NVARCHAR, OrderLineProductNumber NVARCHAR,
  OrderLineProductName NVARCHAR, OrderLineQuantity FLOAT, OrderLineUnitPriceWithVat FLOAT, OrderLineUnitPriceWithoutVat FLOAT,
  OrderLinePriceWithVat FLOAT, OrderLinePriceWithoutVat FLOAT);
CREATE TABLE IF NOT EXISTS EcomProducts (ProductId NVARCHAR, ProductVariantId NVARCHAR NOT NULL DEFAULT '', ProductLanguageId NVARCHAR,
  ProductNumber NVARCHAR, ProductName NVARCHAR, ProductPrice FLOAT, PRIMARY KEY (ProductId, ProductVariantId, ProductLanguageId));
CREATE TABLE IF NOT EXISTS EcomDiscount (DiscountId INTEGER PRIMARY KEY AUTOINCREMENT, DiscountName NVARCHAR, DiscountDescription NVARCHAR,
  DiscountCampaignName NVARCHAR, DiscountCampaignImage NVARCHAR, DiscountCampaignColor NVARCHAR, DiscountType INTEGER,
  DiscountPercentage FLOAT, DiscountAmount FLOAT, DiscountActive BIT, DiscountValidFrom DATETIME, DiscountValidTo DATETIME,
  DiscountAccessUserId INTEGER, DiscountAccessUserGroupId INTEGER, DiscountCurrencyCode NVARCHAR, DiscountOrderTotalPrice FLOAT,
  DiscountOrderTotalPriceCurrencyCode NVARCHAR, DiscountShopId NVARCHAR, DiscountLanguageId NVARCHAR, DiscountCountryCode2 NVARCHAR,
  DiscountProductQuantity FLOAT, DiscountProductsAndGroups NVARCHAR);
CREATE TABLE IF NOT EXISTS EcomGroups (GroupId NVARCHAR, GroupLanguageId NVARCHAR, GroupName NVARCHAR, GroupNumber NVARCHAR, PRIMARY KEY (GroupId, GroupLanguageId));
CREATE TABLE IF NOT EXISTS EcomGroupProductRelation (GroupProductRelationGroupId NVARCHAR, GroupProductRelationProductId NVARCHAR,
  PRIMARY KEY (GroupProductRelationGroupId, GroupProductRelationProductId));
CREATE TABLE IF NOT EXISTS EcomCurrencies (CurrencyCode NVARCHAR, CurrencyLanguageId NVARCHAR, CurrencyName NVARCHAR, CurrencySymbol NVARCHAR, CurrencyRate FLOAT, CurrencyIsDefault BIT, PRIMARY KEY (CurrencyCode, CurrencyLanguageId));
CREATE TABLE IF NOT EXISTS Statv2Session (Statv2SessionSessionId NVARCHAR PRIMARY KEY, Statv2SessionExtranetUserID INTEGER);
CREATE TABLE IF NOT EXISTS Statv2Object (Statv2ObjectSessionId NVARCHAR, Statv2ObjectType NVARCHAR, Statv2ObjectElement NVARCHAR, Statv2ObjectTimestamp DATETIME);
";
    }
}
