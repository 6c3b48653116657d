/*
 * Runs SQL against SQL Server. Each call builds a new connection from StaticIni.ConnString, opens
 * it in PrepareCommand with the parameters bound, and disposes it through using blocks, so no
 * connection outlives a call. Exceptions reach the caller. GetSingle reduces a query to its first
 * value, and Exists builds on GetSingle to turn that value into a bool.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace valvovo
{
    /// <summary>
    /// 数据访问类(SQL Server)，连接字符串取自 StaticIni.ConnString，每次调用一个连接
    /// </summary>
    public static class DbHelperSQL
    {
        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            // An empty array binds no parameters.
            return ExecuteSql(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// 执行带参数的SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(StaticIni.ConnString))
            using (SqlCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
            {
                // The using blocks close the connection even when the statement throws.
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 结果的第一个值是不为0的数时返回true
        /// </summary>
        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            // Null, from no rows or a null value, gives false; a count of 3 gives true and 0 gives
            // false. A value Convert.ToDecimal can't read as a number throws.
            return obj != null && Convert.ToDecimal(obj) != 0;
        }

        /// <summary>
        /// 执行查询，返回结果的第一个值；没有记录或为空值时返回null
        /// </summary>
        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(StaticIni.ConnString))
            using (SqlCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
            {
                object obj = cmd.ExecuteScalar();
                // ExecuteScalar reads only the first column of the first row. No rows gives null
                // and a database null gives DBNull; both come back as null.
                return (obj == null || obj == DBNull.Value) ? null : obj;
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            return Query(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// 执行带参数的查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(StaticIni.ConnString))
            using (SqlCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
            {
                DataSet ds = new DataSet();
                // The one table is named "ds", and callers read it as Tables[0].
                new SqlDataAdapter(cmd).Fill(ds, "ds");
                return ds;
            }
        }

        private static SqlCommand PrepareCommand(SqlConnection conn, string cmdText, SqlParameter[] cmdParms)
        {
            // SqlClient binds parameters by name, so their order in cmdParms doesn't matter, but
            // every name used in cmdText must be supplied.
            conn.Open();
            SqlCommand cmd = new SqlCommand(cmdText, conn);
            foreach (SqlParameter parameter in cmdParms)
            {
                //未赋值的参数按空值传递
                if (parameter.Value == null)
                {
                    parameter.Value = DBNull.Value;
                }
                cmd.Parameters.Add(parameter);
            }
            return cmd;
        }
    }
}
