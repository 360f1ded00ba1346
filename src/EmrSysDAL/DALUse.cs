/*
 * Runs SQL against the database named by the "SQLServer" connection string, using whichever
 * ADO.NET provider that entry's providerName selects through DbProviderFactories. Every call opens
 * its own connection and disposes it before returning, so no connection or transaction outlives a
 * call. Query fills a DataSet, GetSingle returns the first cell with DBNull mapped to null,
 * ExecuteSql returns the affected row count, and ExecuteSqlTran runs a batch all-or-nothing.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace ELBEREX.EmrSysDAL
{
    /// <summary>
    /// 数据访问：按App.config的SQLServer连接串和其providerName访问EMR数据库
    /// </summary>
    public class DALUse
    {
        /// <summary>
        /// Only the entry name is fixed; the provider behind it is whatever that entry's
        /// providerName registers.
        /// </summary>
        private const string EMRConnectionString = "SQLServer";

        private static DbConnection OpenConnection(out DbProviderFactory factory)
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[EMRConnectionString];
            // A missing entry leaves setting null and throws here. An unregistered providerName
            // makes GetFactory throw.
            factory = DbProviderFactories.GetFactory(setting.ProviderName);
            DbConnection conn = factory.CreateConnection();
            conn.ConnectionString = setting.ConnectionString;
            conn.Open();
            return conn;
        }

        public static DataSet Query(string strSql)
        {
            DataSet ds = new DataSet();
            DbProviderFactory factory;
            using (DbConnection conn = OpenConnection(out factory))
            {
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = strSql;
                // The adapter comes from the same factory, so it matches the connection's
                // provider. Fill without a table name creates one table named Table.
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = cmd;
                adapter.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// 第一行第一列的值，没有时返回null
        /// </summary>
        public static object GetSingle(string strSql)
        {
            DbProviderFactory factory;
            using (DbConnection conn = OpenConnection(out factory))
            {
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = strSql;
                object obj = cmd.ExecuteScalar();
                // ExecuteScalar gives null for no row and DBNull.Value for a NULL cell. Both
                // become null, which EmrSysPubVar turns into empty text.
                return obj == null || obj == DBNull.Value ? null : obj;
            }
        }

        /// <summary>
        /// Returns the raw scalar without conversion, so callers convert it themselves and must
        /// handle null when no row comes back.
        /// </summary>
        public static object GetCount(string strSql)
        {
            return GetSingle(strSql);
        }

        public static int ExecuteSql(string strSql)
        {
            DbProviderFactory factory;
            using (DbConnection conn = OpenConnection(out factory))
            {
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = strSql;
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 在一个事务中执行多条语句，失败时回滚并返回false
        /// </summary>
        public static bool ExecuteSqlTran(string[] strSqls)
        {
            DbProviderFactory factory;
            using (DbConnection conn = OpenConnection(out factory))
            {
                // All statements share this connection, and each command must be given the
                // transaction explicitly.
                DbTransaction tx = conn.BeginTransaction();
                try
                {
                    foreach (string strSql in strSqls)
                    {
                        DbCommand cmd = conn.CreateCommand();
                        cmd.Transaction = tx;
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();
                    }
                    tx.Commit();
                    return true;
                }
                catch (Exception)
                {
                    // Any failing statement stops the loop, undoes the earlier ones and reports
                    // false instead of throwing. An empty array commits nothing and returns true.
                    tx.Rollback();
                    return false;
                }
            }
        }
    }
}
