/*
 * Runs SQL against the local OleDb database. Each call builds a new connection from
 * StaticIni.ConnStringOledb as it stands at that moment, opens it in PrepareCommand, binds the
 * parameters, and disposes command and connection through using blocks. Exceptions are not caught;
 * they reach the caller after the connection is closed. Query returns a new DataSet whose single
 * table callers read as Tables[0].
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace valvovo
{
    /// <summary>
    /// 数据访问类(OleDb，盘点本地库)，连接字符串取自 StaticIni.ConnStringOledb，每次调用一个连接
    /// </summary>
    public static class DbHelperOleDb
    {
        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            // An empty array binds no parameters.
            return ExecuteSql(SQLString, new OleDbParameter[0]);
        }

        /// <summary>
        /// 执行带参数的SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(StaticIni.ConnStringOledb))
            using (OleDbCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
            {
                // The using blocks dispose the command and then the connection, even when the
                // statement throws.
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            return Query(SQLString, new OleDbParameter[0]);
        }

        /// <summary>
        /// 执行带参数的查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(StaticIni.ConnStringOledb))
            using (OleDbCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
            {
                DataSet ds = new DataSet();
                // The adapter uses the already open connection and leaves it open; the outer using
                // closes it.
                new OleDbDataAdapter(cmd).Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>
        /// Opens conn first, so the connection passed in must not be open yet. If Open throws, the
        /// caller's using still disposes it. OleDb binds parameters by position, so cmdParms must
        /// follow the order of the placeholders in cmdText.
        /// </summary>
        private static OleDbCommand PrepareCommand(OleDbConnection conn, string cmdText, OleDbParameter[] cmdParms)
        {
            conn.Open();
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            foreach (OleDbParameter parameter in cmdParms)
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
