/*
 * Moves rows of the Property table to and from SOLROLIX.Model.Property objects, using static
 * DbHelperSQL calls. Each row pairs an integer key Pro_Id with two integer columns, User_Id and
 * Oper_Id. Exists, Add, Update, Delete and GetModel key on Pro_Id and bind every value as a
 * four-byte Int parameter. The two GetList overloads return a DataSet filtered and ordered by
 * caller-supplied SQL text. The class has no fields, so each call builds its own command.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;

namespace SOLROLIX.DAL
{
    /// <summary>
    /// 数据访问类:Property
    /// </summary>
    public class Property
    {
        /// <summary>
        /// 取最大编号
        /// </summary>
        public int GetMaxId()
        {
            // Add does not use this value, because the database assigns Pro_Id.
            return DbHelperSQL.GetMaxID("Pro_Id", "Property");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int Pro_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) returns the number of rows with this Pro_Id, and DbHelperSQL.Exists reduces
            // that count to the bool result.
            strSql.Append("select count(1) from Property");
            strSql.Append(" where Pro_Id=@Pro_Id ");
            SqlParameter[] parameters = {
					new SqlParameter("@Pro_Id", SqlDbType.Int,4)			};
            parameters[0].Value = Pro_Id;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(SOLROLIX.Model.Property model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Property(");
            // Only the two foreign-looking id columns are inserted. Pro_Id is generated by the
            // database as an identity.
            strSql.Append("User_Id,Oper_Id)");
            strSql.Append(" values (");
            strSql.Append("@User_Id,@Oper_Id)");
            // @@IDENTITY, read in the same batch, returns the Pro_Id just created in this session.
            strSql.Append(";select @@IDENTITY");
            SqlParameter[] parameters = {
					new SqlParameter("@User_Id", SqlDbType.Int,4),
					new SqlParameter("@Oper_Id", SqlDbType.Int,4)};
            // Both values are ints, so no length limit applies here, unlike the text columns in
            // the other tables.
            parameters[0].Value = model.User_Id;
            parameters[1].Value = model.Oper_Id;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 1;
            }
            else
            {
                // The numeric identity is narrowed by Convert.ToInt32, so 3M becomes 3. Values
                // beyond Int32.MaxValue throw OverflowException.
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(SOLROLIX.Model.Property model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Property set ");
            // Both non-key columns are rewritten, so the model must carry the current User_Id and
            // Oper_Id, not just the one being changed.
            strSql.Append("User_Id=@User_Id,");
            strSql.Append("Oper_Id=@Oper_Id");
            strSql.Append(" where Pro_Id=@Pro_Id ");
            // Parameters bind by name, so Pro_Id can sit first in the array even though it appears
            // last in the SQL.
            SqlParameter[] parameters = {
					new SqlParameter("@Pro_Id", SqlDbType.Int,4),
					new SqlParameter("@User_Id", SqlDbType.Int,4),
					new SqlParameter("@Oper_Id", SqlDbType.Int,4)};
            parameters[0].Value = model.Pro_Id;
            parameters[1].Value = model.User_Id;
            parameters[2].Value = model.Oper_Id;

            // A Pro_Id with no row updates nothing and raises no SQL error.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int Pro_Id)
        {

            StringBuilder strSql = new StringBuilder();
            // Deleting an absent Pro_Id removes zero rows without an SQL error.
            strSql.Append("delete from Property ");
            strSql.Append(" where Pro_Id=@Pro_Id ");
            SqlParameter[] parameters = {
					new SqlParameter("@Pro_Id", SqlDbType.Int,4)			};
            parameters[0].Value = Pro_Id;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLROLIX.Model.Property GetModel(int Pro_Id)
        {

            StringBuilder strSql = new StringBuilder();
            // top 1 limits the read to one row.
            strSql.Append("select  top 1 Pro_Id,User_Id,Oper_Id from Property ");
            strSql.Append(" where Pro_Id=@Pro_Id ");
            SqlParameter[] parameters = {
					new SqlParameter("@Pro_Id", SqlDbType.Int,4)			};
            parameters[0].Value = Pro_Id;

            // The model is returned only when a row exists. Otherwise the method returns null,
            // which callers must check for.
            SOLROLIX.Model.Property model = new SOLROLIX.Model.Property();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each int column is parsed only when present, because a NULL reads as DBNull with
                // an empty ToString. A NULL User_Id, for example, leaves that property at the
                // model's initial value instead of failing in int.Parse.
                if (ds.Tables[0].Rows[0]["Pro_Id"].ToString() != "")
                {
                    model.Pro_Id = int.Parse(ds.Tables[0].Rows[0]["Pro_Id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["User_Id"].ToString() != "")
                {
                    model.User_Id = int.Parse(ds.Tables[0].Rows[0]["User_Id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Oper_Id"].ToString() != "")
                {
                    model.Oper_Id = int.Parse(ds.Tables[0].Rows[0]["Oper_Id"].ToString());
                }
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
            strSql.Append("select Pro_Id,User_Id,Oper_Id ");
            strSql.Append(" FROM Property ");
            // strWhere must not be null because Trim is called on it. A blank value returns every
            // row, and anything else is appended after " where " and runs as SQL, for example
            // "User_Id=3".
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
            // Top at 0 or below omits the top clause. Top 10 gives select  top 10
            // Pro_Id,User_Id,Oper_Id.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" Pro_Id,User_Id,Oper_Id ");
            strSql.Append(" FROM Property ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // The order by clause is always written, so filedOrder must be a valid ordering such
            // as "Pro_Id".
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

    }
}
