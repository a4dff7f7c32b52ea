/*
 * Moves rows of the AllPicture table (an integer P_ID with a title and a URL) to and from
 * SOLROLIX.Model.AllPicture objects, using static DbHelperSQL calls. Exists, Add, Update, Delete
 * and GetModel each work on one row keyed by P_ID and pass values as typed SqlParameters. The two
 * GetList overloads return a DataSet built from SQL fragments the caller supplies. The class has
 * no fields, so each call builds its own command text and parameter array.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;

namespace SOLROLIX.DAL
{
    /// <summary>
    /// 数据访问类:AllPicture
    /// </summary>
    public class AllPicture
    {
        /// <summary>
        /// 取最大编号
        /// </summary>
        public int GetMaxId()
        {
            // The helper receives only the column and table names. Add never uses this value,
            // because the insert lets the database assign P_ID.
            return DbHelperSQL.GetMaxID("P_ID", "AllPicture");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int P_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) returns one row holding the number of matching rows, and DbHelperSQL.Exists
            // turns that count into the bool result.
            strSql.Append("select count(1) from AllPicture");
            strSql.Append(" where P_ID=@P_ID ");
            // Int with size 4 matches SQL Server's four-byte int. P_ID travels as a parameter
            // value and is never spliced into the command text.
            SqlParameter[] parameters = {
					new SqlParameter("@P_ID", SqlDbType.Int,4)			};
            parameters[0].Value = P_ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(SOLROLIX.Model.AllPicture model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into AllPicture(");
            // P_ID is left out of the column list, so the database supplies it as an identity
            // value.
            strSql.Append("P_Title,P_Url)");
            strSql.Append(" values (");
            strSql.Append("@P_Title,@P_Url)");
            // @@IDENTITY is the last identity value created in this session. Running this select
            // in the same batch as the insert reads back the new P_ID.
            strSql.Append(";select @@IDENTITY");
            // Because Size is set, SqlClient sends at most 50 characters of the title and 100 of
            // the URL. Longer strings are cut to fit rather than rejected.
            SqlParameter[] parameters = {
					new SqlParameter("@P_Title", SqlDbType.VarChar,50),
					new SqlParameter("@P_Url", SqlDbType.VarChar,100)};
            parameters[0].Value = model.P_Title;
            parameters[1].Value = model.P_Url;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 1;
            }
            else
            {
                // @@IDENTITY is numeric, so Convert.ToInt32 narrows it: 42M becomes 42. A value
                // above Int32.MaxValue throws OverflowException.
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(SOLROLIX.Model.AllPicture model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update AllPicture set ");
            strSql.Append("P_Title=@P_Title,");
            strSql.Append("P_Url=@P_Url");
            strSql.Append(" where P_ID=@P_ID ");
            // SqlClient binds parameters by name, so listing P_ID first in the array does not have
            // to match its place in the SQL text.
            SqlParameter[] parameters = {
					new SqlParameter("@P_ID", SqlDbType.Int,4),
					new SqlParameter("@P_Title", SqlDbType.VarChar,50),
					new SqlParameter("@P_Url", SqlDbType.VarChar,100)};
            parameters[0].Value = model.P_ID;
            parameters[1].Value = model.P_Title;
            parameters[2].Value = model.P_Url;

            // If no row has model.P_ID, the update changes nothing and SQL Server raises no error.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int P_ID)
        {

            StringBuilder strSql = new StringBuilder();
            // Deleting an id that is not present removes zero rows and raises no SQL error.
            strSql.Append("delete from AllPicture ");
            strSql.Append(" where P_ID=@P_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@P_ID", SqlDbType.Int,4)			};
            parameters[0].Value = P_ID;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLROLIX.Model.AllPicture GetModel(int P_ID)
        {

            StringBuilder strSql = new StringBuilder();
            // top 1 limits the result to a single row even if more than one row shared the P_ID.
            strSql.Append("select  top 1 P_ID,P_Title,P_Url from AllPicture ");
            strSql.Append(" where P_ID=@P_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@P_ID", SqlDbType.Int,4)			};
            parameters[0].Value = P_ID;

            // The model is created before the query, but it is returned only when a row comes
            // back. Otherwise the method returns null, so callers must check for null.
            SOLROLIX.Model.AllPicture model = new SOLROLIX.Model.AllPicture();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A NULL column arrives as DBNull, whose ToString is empty, so the int is parsed
                // only when a value is present. Otherwise P_ID keeps the model's initial value.
                if (ds.Tables[0].Rows[0]["P_ID"].ToString() != "")
                {
                    model.P_ID = int.Parse(ds.Tables[0].Rows[0]["P_ID"].ToString());
                }
                // NULL titles and URLs become empty strings, not null.
                model.P_Title = ds.Tables[0].Rows[0]["P_Title"].ToString();
                model.P_Url = ds.Tables[0].Rows[0]["P_Url"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select P_ID,P_Title,P_Url ");
            strSql.Append(" FROM AllPicture ");
            // strWhere must not be null because Trim is called on it. An empty or all-blank string
            // drops the where clause and returns every row. For example, "P_ID>5" gives select
            // P_ID,P_Title,P_Url  FROM AllPicture  where P_ID>5.
            if (strWhere.Trim() != "")
            {
                // The caller's text is appended exactly as given and runs as SQL, so it must be a
                // complete condition.
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // A Top of 0 or below leaves out the top clause and returns all matching rows. Top 10
            // gives select  top 10  P_ID,P_Title,P_Url.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" P_ID,P_Title,P_Url ");
            strSql.Append(" FROM AllPicture ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // The order by clause is always written, so filedOrder must hold an ordering such as
            // "P_ID desc". T-SQL requires this clause to come after where.
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

    }
}
