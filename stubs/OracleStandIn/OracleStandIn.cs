// Stands in for the Oracle server and its ADO.NET provider. The screens send Oracle SQL
// (ClientConnectType=ORACLE) through DbProviderFactories with the provider name "OracleStandIn";
// this provider hands every statement on to PostgreSQL through Npgsql. It rewrites, outside quoted
// text, only the Oracle syntax that PostgreSQL lacks and the code sends:
//   DELETE <table> WHERE ...   ->  DELETE FROM <table> WHERE ...
//   <sequence>.NEXTVAL         ->  nextval('<sequence>')
//   SYSDATE                    ->  date_trunc('second', LOCALTIMESTAMP)
// The rest (the dual table, an Oracle-like to_date) is in oracle.sql, loaded into each database.
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace OracleStandIn
{
    public sealed class OracleStandInFactory : DbProviderFactory
    {
        // DbProviderFactories.GetFactory reads this field.
        public static readonly OracleStandInFactory Instance = new OracleStandInFactory();

        public override DbConnection CreateConnection() { return new OracleStandInConnection(); }
        public override DbCommand CreateCommand() { return new OracleStandInCommand(); }
        public override DbDataAdapter CreateDataAdapter() { return new OracleStandInDataAdapter(); }
    }

    public sealed class OracleStandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }

        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }

        /// <summary>
        /// The transaction returned is Npgsql's own, so its Connection reports the inner
        /// NpgsqlConnection rather than this object. A regular provider's transaction reports the
        /// connection that began it.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return Inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OracleStandInCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class OracleStandInCommand : DbCommand
    {
        private readonly NpgsqlCommand inner = new NpgsqlCommand();
        private OracleStandInConnection connection;

        // The Oracle text as the caller set it; the PostgreSQL text is made at execution.
        public override string CommandText { get; set; }
        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }
        public override CommandType CommandType
        {
            get { return inner.CommandType; }
            set { inner.CommandType = value; }
        }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (OracleStandInConnection)value;
                inner.Connection = connection == null ? null : connection.Inner;
            }
        }
        protected override DbTransaction DbTransaction
        {
            get { return inner.Transaction; }
            set { inner.Transaction = (NpgsqlTransaction)value; }
        }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

        public override int ExecuteNonQuery()
        {
            inner.CommandText = OracleSql.ToPostgres(CommandText);
            return inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            inner.CommandText = OracleSql.ToPostgres(CommandText);
            return inner.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            inner.CommandText = OracleSql.ToPostgres(CommandText);
            return inner.ExecuteReader(behavior);
        }

        public override void Prepare() { }
        public override void Cancel() { inner.Cancel(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class OracleStandInDataAdapter : DbDataAdapter
    {
    }

    internal static class OracleSql
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        private static readonly Regex DeleteWithoutFrom = new Regex(@"^(\s*DELETE)(?>\s+)(?!FROM\b)", Options);
        private static readonly Regex NextVal = new Regex(@"\b([A-Z_][A-Z0-9_$#]*(?:\.[A-Z_][A-Z0-9_$#]*)?)\.NEXTVAL\b", Options);
        /// <summary>
        /// LOCALTIMESTAMP is fixed at the start of the PostgreSQL transaction, so inside
        /// ExecuteSqlTran every SYSDATE gives the same time. Oracle's SYSDATE reads the clock for
        /// each statement.
        /// </summary>
        private static readonly Regex SysDate = new Regex(@"\bSYSDATE\b", Options);

        /// <summary>
        /// Rewrites the three Oracle forms in the text outside '...' literals and "..." names.
        /// </summary>
        public static string ToPostgres(string sql)
        {
            // Only the three listed forms are rewritten. Any other Oracle-only syntax reaches
            // PostgreSQL unchanged and fails there, even where Oracle would accept it.
            if (string.IsNullOrEmpty(sql)) return sql;
            StringBuilder sb = new StringBuilder(sql.Length + 16);
            int i = 0;
            while (i < sql.Length)
            {
                int quote = sql.IndexOfAny(new[] { '\'', '"' }, i);
                string code = sql.Substring(i, (quote < 0 ? sql.Length : quote) - i);
                if (i == 0) code = DeleteWithoutFrom.Replace(code, "$1 FROM ");
                code = NextVal.Replace(code, "nextval('$1')");
                code = SysDate.Replace(code, "date_trunc('second', LOCALTIMESTAMP)");
                sb.Append(code);
                if (quote < 0) break;

                // Copy the quoted part as it is; a doubled quote stays inside it.
                int end = quote + 1;
                while (end < sql.Length)
                {
                    if (sql[end] == sql[quote])
                    {
                        if (end + 1 < sql.Length && sql[end + 1] == sql[quote]) { end += 2; continue; }
                        break;
                    }
                    end++;
                }
                end = System.Math.Min(end + 1, sql.Length);
                sb.Append(sql, quote, end - quote);
                i = end;
            }
            return sb.ToString();
        }
    }
}
