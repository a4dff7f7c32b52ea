/*
 * Wraps ADO.NET calls to SQL Server as static helpers that share one connection string field,
 * which callers must set before the first call. ExecuteSql, GetSingle and Query each open a new
 * connection through PrepareCommand, attach any parameters, run one command and dispose the
 * connection on return. GetMaxID and Exists build on GetSingle, which turns a missing row or a
 * database NULL into C# null so they can choose their fallback values.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Maticsoft.DBUtility
{
    /// <summary>
    /// 数据访问基础类(基于SQL Server)
    /// 每次调用各自打开一个连接,连接字符串由调用方设置
    /// </summary>
    public abstract class DbHelperSQL
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static string connectionString = "";

        /// <summary>
        /// 取字段最大值加一,表为空时为1
        /// </summary>
        public static int GetMaxID(string FieldName, string TableName)
        {
            // On an empty table max is NULL and NULL+1 stays NULL, so GetSingle returns null and
            // the method gives 1; if the largest value is 41, the result is 42.
            object obj = GetSingle("select max(" + FieldName + ")+1 from " + TableName);
            if (obj == null)
            {
                return 1;
            }
            return Convert.ToInt32(obj);
        }

        /// <summary>
        /// 所查计数不为0时返回true
        /// </summary>
        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            // A missing value and a count of 0 both give false; any other number, negative
            // included, gives true, and a non-numeric first column makes Convert.ToInt32 throw.
            return obj != null && Convert.ToInt32(obj) != 0;
        }

        /// <summary>
        /// 执行SQL语句,返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询,返回第一行第一列(无记录或为NULL时返回null)
        /// </summary>
        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
            {
                object obj = cmd.ExecuteScalar();
                // ExecuteScalar gives null when no row comes back and DBNull.Value when the first
                // column is NULL; both become null so callers test a single case.
                if (obj == null || obj == DBNull.Value)
                {
                    return null;
                }
                return obj;
            }
        }

        /// <summary>
        /// 执行查询语句,返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                // The connection is already open from PrepareCommand, so Fill leaves it open for
                // the using block to close; the first result set becomes table "ds", any further
                // ones ds1, ds2 and so on.
                da.Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>
        /// Opens the connection it is given before building the command, so the caller owns and
        /// disposes both; a null parameter array adds nothing.
        /// </summary>
        private static SqlCommand PrepareCommand(SqlConnection conn, string cmdText, SqlParameter[] cmdParms)
        {
            conn.Open();
            SqlCommand cmd = new SqlCommand(cmdText, conn);
            if (cmdParms != null)
            {
                cmd.Parameters.AddRange(cmdParms);
            }
            return cmd;
        }
    }
}
