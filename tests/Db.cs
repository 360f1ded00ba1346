/*
 * Runs test-data statements against two PostgreSQL databases through Npgsql: Exec and Query use
 * the EMR database, and ExecHis and QueryHis use the HIS database. All four go through Run, which
 * opens a new connection for each call, binds the values in order as p0, p1 and so on, and then
 * either fills a table or executes without results. One string may hold several statements
 * separated by semicolons, as the test constructors pass.
 */
using System.Configuration;
using System.Data;
using Npgsql;

namespace ELBEREX.Emr.Tests
{
    /// <summary>
    /// Test data: statements with parameters @p0, @p1, ... on the EMR or the HIS database.
    /// </summary>
    public static class Db
    {
        public const string His = "Host=127.0.0.1;Port=5432;Database=his;Username=his;Password=his";

        /// <summary>
        /// Read from the application config on every use; the entry is named SQLServer even though
        /// Npgsql opens it.
        /// </summary>
        public static string Emr
        {
            get { return ConfigurationManager.ConnectionStrings["SQLServer"].ConnectionString; }
        }

        public static void Exec(string sql, params object[] values)
        {
            Run(Emr, sql, values, false);
        }

        public static void ExecHis(string sql, params object[] values)
        {
            Run(His, sql, values, false);
        }

        public static DataTable Query(string sql, params object[] values)
        {
            return Run(Emr, sql, values, true);
        }

        public static DataTable QueryHis(string sql, params object[] values)
        {
            return Run(His, sql, values, true);
        }

        private static DataTable Run(string connection, string sql, object[] values, bool query)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(connection))
            {
                conn.Open();
                NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
                // Value 0 binds to @p0, value 1 to @p1 and so on, so the arguments must follow the
                // order of the placeholders, and SQL null has to be passed as DBNull.Value.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("p" + i, values[i]);
                DataTable table = new DataTable();
                // Exec and ExecHis get back an empty table, which they ignore.
                if (query) new NpgsqlDataAdapter(cmd).Fill(table); else cmd.ExecuteNonQuery();
                return table;
            }
        }
    }
}
