/*
 * Moves rows of the Member table to and from SOLROLIX.Model.Member objects, using static
 * DbHelperSQL calls. Each row has an integer Meb_ID plus eleven columns: name, password, email,
 * real name, a bit for sex, company, address, post code, phone, fax and remark. Exists, Add,
 * Update, Delete and GetModel key on Meb_ID and send values as typed SqlParameters whose sizes cap
 * the text lengths. The GetList overloads return a DataSet of all twelve columns, filtered and
 * ordered by text the caller supplies. The class has no fields, so each call is self-contained.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;

namespace SOLROLIX.DAL
{
    /// <summary>
    /// 数据访问类:Member
    /// </summary>
    public class Member
    {
        /// <summary>
        /// 取最大编号
        /// </summary>
        public int GetMaxId()
        {
            // Add does not use this value, because the database assigns Meb_ID on insert.
            return DbHelperSQL.GetMaxID("Meb_ID", "Member");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int Meb_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) returns one row with the match count, and DbHelperSQL.Exists turns that
            // count into the bool result.
            strSql.Append("select count(1) from Member");
            strSql.Append(" where Meb_ID=@Meb_ID ");
            // Meb_ID is bound as a four-byte Int parameter.
            SqlParameter[] parameters = {
					new SqlParameter("@Meb_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Meb_ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(SOLROLIX.Model.Member model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Member(");
            // The eleven columns here must match the eleven parameter names below one for one.
            // Meb_ID is left out because the database supplies it.
            strSql.Append("Meb_Name,Meb_Pwd,Meb_Email,Meb_RealName,Meb_Sex,Meb_Company,Meb_CompanyAddr,Meb_PostCode,Meb_Tell,Meb_Fax,Meb_Remark)");
            strSql.Append(" values (");
            strSql.Append("@Meb_Name,@Meb_Pwd,@Meb_Email,@Meb_RealName,@Meb_Sex,@Meb_Company,@Meb_CompanyAddr,@Meb_PostCode,@Meb_Tell,@Meb_Fax,@Meb_Remark)");
            // Selecting @@IDENTITY in the same batch returns the Meb_ID just created in this
            // session.
            strSql.Append(";select @@IDENTITY");
            // Each Size is the most characters SqlClient sends for that value: 50 for name,
            // password, email, real name and company, 100 for the address, 20 for post code, phone
            // and fax, and 1000 for the remark. Longer strings are cut. Meb_Sex is a Bit, so a
            // bool maps to 0 or 1.
            SqlParameter[] parameters = {
					new SqlParameter("@Meb_Name", SqlDbType.VarChar,50),
					new SqlParameter("@Meb_Pwd", SqlDbType.VarChar,50),
					new SqlParameter("@Meb_Email", SqlDbType.VarChar,50),
					new SqlParameter("@Meb_RealName", SqlDbType.VarChar,50),
					new SqlParameter("@Meb_Sex", SqlDbType.Bit,1),
					new SqlParameter("@Meb_Company", SqlDbType.VarChar,50),
					new SqlParameter("@Meb_CompanyAddr", SqlDbType.VarChar,100),
					new SqlParameter("@Meb_PostCode", SqlDbType.VarChar,20),
					new SqlParameter("@Meb_Tell", SqlDbType.VarChar,20),
					new SqlParameter("@Meb_Fax", SqlDbType.VarChar,20),
					new SqlParameter("@Meb_Remark", SqlDbType.VarChar,1000)};
            // Indices 0 to 10 follow the array above. Moving a parameter in the array means
            // renumbering these assignments too.
            parameters[0].Value = model.Meb_Name;
            parameters[1].Value = model.Meb_Pwd;
            parameters[2].Value = model.Meb_Email;
            parameters[3].Value = model.Meb_RealName;
            parameters[4].Value = model.Meb_Sex;
            parameters[5].Value = model.Meb_Company;
            parameters[6].Value = model.Meb_CompanyAddr;
            parameters[7].Value = model.Meb_PostCode;
            parameters[8].Value = model.Meb_Tell;
            parameters[9].Value = model.Meb_Fax;
            parameters[10].Value = model.Meb_Remark;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 1;
            }
            else
            {
                // @@IDENTITY comes back as a numeric value and Convert.ToInt32 narrows it, so 15M
                // becomes 15. Values above Int32.MaxValue throw OverflowException.
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(SOLROLIX.Model.Member model)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column except Meb_ID is overwritten, so callers must fill the whole model: a
            // field left empty replaces the stored value.
            strSql.Append("update Member set ");
            strSql.Append("Meb_Name=@Meb_Name,");
            strSql.Append("Meb_Pwd=@Meb_Pwd,");
            strSql.Append("Meb_Email=@Meb_Email,");
            strSql.Append("Meb_RealName=@Meb_RealName,");
            strSql.Append("Meb_Sex=@Meb_Sex,");
            strSql.Append("Meb_Company=@Meb_Company,");
            strSql.Append("Meb_CompanyAddr=@Meb_CompanyAddr,");
            strSql.Append("Meb_PostCode=@Meb_PostCode,");
            strSql.Append("Meb_Tell=@Meb_Tell,");
            strSql.Append("Meb_Fax=@Meb_Fax,");
            strSql.Append("Meb_Remark=@Meb_Remark");
            strSql.Append(" where Meb_ID=@Meb_ID ");
            // This array has twelve entries with Meb_ID at index 0. Binding is by name, so its
            // position need not match the where clause at the end of the text.
            SqlParameter[] parameters = {
					new SqlParameter("@Meb_ID", SqlDbType.Int,4),
					new SqlParameter("@Meb_Name", SqlDbType.VarChar,50),
					new SqlParameter("@Meb_Pwd", SqlDbType.VarChar,50),
					new SqlParameter("@Meb_Email", SqlDbType.VarChar,50),
					new SqlParameter("@Meb_RealName", SqlDbType.VarChar,50),
					new SqlParameter("@Meb_Sex", SqlDbType.Bit,1),
					new SqlParameter("@Meb_Company", SqlDbType.VarChar,50),
					new SqlParameter("@Meb_CompanyAddr", SqlDbType.VarChar,100),
					new SqlParameter("@Meb_PostCode", SqlDbType.VarChar,20),
					new SqlParameter("@Meb_Tell", SqlDbType.VarChar,20),
					new SqlParameter("@Meb_Fax", SqlDbType.VarChar,20),
					new SqlParameter("@Meb_Remark", SqlDbType.VarChar,1000)};
            // Each index here is one higher than in Add because Meb_ID takes slot 0.
            parameters[0].Value = model.Meb_ID;
            parameters[1].Value = model.Meb_Name;
            parameters[2].Value = model.Meb_Pwd;
            parameters[3].Value = model.Meb_Email;
            parameters[4].Value = model.Meb_RealName;
            parameters[5].Value = model.Meb_Sex;
            parameters[6].Value = model.Meb_Company;
            parameters[7].Value = model.Meb_CompanyAddr;
            parameters[8].Value = model.Meb_PostCode;
            parameters[9].Value = model.Meb_Tell;
            parameters[10].Value = model.Meb_Fax;
            parameters[11].Value = model.Meb_Remark;

            // If no row has model.Meb_ID, nothing changes and SQL Server reports no error.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int Meb_ID)
        {

            StringBuilder strSql = new StringBuilder();
            // Deleting an absent Meb_ID removes zero rows without an SQL error.
            strSql.Append("delete from Member ");
            strSql.Append(" where Meb_ID=@Meb_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Meb_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Meb_ID;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLROLIX.Model.Member GetModel(int Meb_ID)
        {

            StringBuilder strSql = new StringBuilder();
            // top 1 caps the result at a single row. The column list is the same one GetList
            // returns.
            strSql.Append("select  top 1 Meb_ID,Meb_Name,Meb_Pwd,Meb_Email,Meb_RealName,Meb_Sex,Meb_Company,Meb_CompanyAddr,Meb_PostCode,Meb_Tell,Meb_Fax,Meb_Remark from Member ");
            strSql.Append(" where Meb_ID=@Meb_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Meb_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Meb_ID;

            // The model is returned only when a row comes back. A missing Meb_ID gives null, which
            // callers must check for.
            SOLROLIX.Model.Member model = new SOLROLIX.Model.Member();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A NULL id reads as DBNull, whose ToString is empty, so int.Parse runs only on a
                // present value.
                if (ds.Tables[0].Rows[0]["Meb_ID"].ToString() != "")
                {
                    model.Meb_ID = int.Parse(ds.Tables[0].Rows[0]["Meb_ID"].ToString());
                }
                // NULL text columns become empty strings, not null.
                model.Meb_Name = ds.Tables[0].Rows[0]["Meb_Name"].ToString();
                model.Meb_Pwd = ds.Tables[0].Rows[0]["Meb_Pwd"].ToString();
                model.Meb_Email = ds.Tables[0].Rows[0]["Meb_Email"].ToString();
                model.Meb_RealName = ds.Tables[0].Rows[0]["Meb_RealName"].ToString();
                // A NULL Meb_Sex is skipped and the property keeps the model's initial value.
                if (ds.Tables[0].Rows[0]["Meb_Sex"].ToString() != "")
                {
                    // A bit column normally reads back as a bool whose ToString is "True" or
                    // "False", and ToLower makes the match case-blind. The "1" test also accepts a
                    // numeric 1. Any other present value sets false.
                    if ((ds.Tables[0].Rows[0]["Meb_Sex"].ToString() == "1") || (ds.Tables[0].Rows[0]["Meb_Sex"].ToString().ToLower() == "true"))
                    {
                        model.Meb_Sex = true;
                    }
                    else
                    {
                        model.Meb_Sex = false;
                    }
                }
                model.Meb_Company = ds.Tables[0].Rows[0]["Meb_Company"].ToString();
                model.Meb_CompanyAddr = ds.Tables[0].Rows[0]["Meb_CompanyAddr"].ToString();
                model.Meb_PostCode = ds.Tables[0].Rows[0]["Meb_PostCode"].ToString();
                model.Meb_Tell = ds.Tables[0].Rows[0]["Meb_Tell"].ToString();
                model.Meb_Fax = ds.Tables[0].Rows[0]["Meb_Fax"].ToString();
                model.Meb_Remark = ds.Tables[0].Rows[0]["Meb_Remark"].ToString();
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
            // All twelve columns are selected, the password included, in the same order as
            // GetModel.
            strSql.Append("select Meb_ID,Meb_Name,Meb_Pwd,Meb_Email,Meb_RealName,Meb_Sex,Meb_Company,Meb_CompanyAddr,Meb_PostCode,Meb_Tell,Meb_Fax,Meb_Remark ");
            strSql.Append(" FROM Member ");
            // strWhere must not be null because Trim is called on it. A blank value returns every
            // member, and otherwise the text follows " where " as SQL. For example, "Meb_Name='x'"
            // limits the result to that name.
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
            // Top at 0 or below returns every matching row. Top 20 inserts " top 20" after select.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" Meb_ID,Meb_Name,Meb_Pwd,Meb_Email,Meb_RealName,Meb_Sex,Meb_Company,Meb_CompanyAddr,Meb_PostCode,Meb_Tell,Meb_Fax,Meb_Remark ");
            strSql.Append(" FROM Member ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // The order by clause is always added, so filedOrder must name an ordering such as
            // "Meb_ID desc".
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

    }
}
