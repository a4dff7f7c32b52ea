/*
 * Moves rows of the DisCribe table (an integer Detail_ID with a Details text) to and from
 * SOLROLIX.Model.DisCribe objects, using static DbHelperSQL calls. Exists, Add, Update, Delete and
 * GetModel each key on Detail_ID and pass values as typed SqlParameters. The two GetList overloads
 * return a DataSet built from the caller's filter and ordering text. The class has no fields, so
 * each call builds its own command and parameter array.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;

namespace SOLROLIX.DAL
{
    /// <summary>
    /// 数据访问类:DisCribe
    /// </summary>
    public class DisCribe
    {
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int Detail_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) yields one row with the number of matches, which DbHelperSQL.Exists turns
            // into the bool result.
            strSql.Append("select count(1) from DisCribe");
            strSql.Append(" where Detail_ID=@Detail_ID ");
            // Detail_ID is bound as a four-byte Int parameter instead of being written into the
            // text.
            SqlParameter[] parameters = {
					new SqlParameter("@Detail_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Detail_ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(SOLROLIX.Model.DisCribe model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into DisCribe(");
            // Detail_ID is not inserted, so the database assigns it as an identity value.
            strSql.Append("Details)");
            strSql.Append(" values (");
            strSql.Append("@Details)");
            // This select runs in the same batch as the insert, so @@IDENTITY returns the
            // Detail_ID just created in this session.
            strSql.Append(";select @@IDENTITY");
            // With Size 100, SqlClient sends at most 100 characters of Details and cuts anything
            // longer.
            SqlParameter[] parameters = {
					new SqlParameter("@Details", SqlDbType.VarChar,100)};
            parameters[0].Value = model.Details;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 1;
            }
            else
            {
                // The identity comes back as a numeric value and Convert.ToInt32 narrows it, so 7M
                // becomes 7. A value above Int32.MaxValue throws OverflowException.
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(SOLROLIX.Model.DisCribe model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update DisCribe set ");
            strSql.Append("Details=@Details");
            strSql.Append(" where Detail_ID=@Detail_ID ");
            // Parameters bind by name, so the array order need not follow the SQL text.
            SqlParameter[] parameters = {
					new SqlParameter("@Detail_ID", SqlDbType.Int,4),
					new SqlParameter("@Details", SqlDbType.VarChar,100)};
            parameters[0].Value = model.Detail_ID;
            parameters[1].Value = model.Details;

            // A Detail_ID with no matching row updates nothing and raises no SQL error.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int Detail_ID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from DisCribe ");
            // Deleting an absent Detail_ID removes zero rows without an SQL error.
            strSql.Append(" where Detail_ID=@Detail_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Detail_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Detail_ID;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLROLIX.Model.DisCribe GetModel(int Detail_ID)
        {

            StringBuilder strSql = new StringBuilder();
            // top 1 caps the result at one row.
            strSql.Append("select  top 1 Detail_ID,Details from DisCribe ");
            strSql.Append(" where Detail_ID=@Detail_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Detail_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Detail_ID;

            // The model is returned only when a row is found. Otherwise the method returns null,
            // which callers must handle.
            SOLROLIX.Model.DisCribe model = new SOLROLIX.Model.DisCribe();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A NULL Detail_ID reads as DBNull with an empty ToString, so parsing is skipped
                // and the property keeps the model's initial value.
                if (ds.Tables[0].Rows[0]["Detail_ID"].ToString() != "")
                {
                    model.Detail_ID = int.Parse(ds.Tables[0].Rows[0]["Detail_ID"].ToString());
                }
                // A NULL Details becomes an empty string.
                model.Details = ds.Tables[0].Rows[0]["Details"].ToString();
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
            strSql.Append("select Detail_ID,Details ");
            strSql.Append(" FROM DisCribe ");
            // strWhere must not be null because Trim is called on it. A blank value returns all
            // rows, and any other value is appended after " where " and runs as SQL.
            if (strWhere.Trim() != "")
            {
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
            // Top at 0 or below omits the top clause. Top 5 gives select  top 5
            // Detail_ID,Details.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" Detail_ID,Details ");
            strSql.Append(" FROM DisCribe ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // The order by clause is always appended, so filedOrder must be a valid ordering such
            // as "Detail_ID".
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

    }
}
