/*
 * Maps rows of the Recruit table to SOLROLIX.Model.Recruit objects through the static DbHelperSQL
 * helper. It follows the same pattern as the other table classes: build SQL in a StringBuilder,
 * bind parameters, and make one helper call per method. Here the key is a long id bound as BigInt.
 * Besides the key, only ReadNumber and Time need conversion when read back; the other columns are
 * copied as text.
 */
namespace SOLROLIX.DAL {
	using Model = SOLROLIX.Model;
	using DBUtility = Maticsoft.DBUtility;
	using System;
	using System.Text;
	public class Recruit {
		public Recruit() {}
		/// <summary>
		/// 判断在表Recruit中是否已存在相应数据行
		/// </summary>
		/// <param name="id">long类型</param>

		public bool Exists(long id) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("select count(1) from Recruit");
			strSql.Append(" where id=@id ");
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.BigInt)			};
			parameters[0].Value =id;
			return DBUtility.DbHelperSQL.Exists(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		/// <param name="model">Recruit</param>
		/// <returns>int id</returns>
		public int Add(SOLROLIX.Model.Recruit model) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("insert into Recruit(");
			// id is not listed, so the database supplies it and the trailing @@IDENTITY select
			// returns it.
			strSql.Append("Title,Source,Content,ReadNumber,Time)");
			strSql.Append(" values (");
			strSql.Append("@Title,@Source,@Content,@ReadNumber,@Time)");
			strSql.Append(";select @@IDENTITY");
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.VarChar,100),
					new System.Data.SqlClient.SqlParameter("@Source", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@Content", System.Data.SqlDbType.NText),
					new System.Data.SqlClient.SqlParameter("@ReadNumber", System.Data.SqlDbType.Int,4),
					new System.Data.SqlClient.SqlParameter("@Time", System.Data.SqlDbType.SmallDateTime)			};
			parameters[0].Value = model.Title;
			parameters[1].Value = model.Source;
			parameters[2].Value = model.Content;
			parameters[3].Value = model.ReadNumber;
			parameters[4].Value = model.Time;
			var obj =DBUtility.DbHelperSQL.GetSingle(strSql.ToString(), parameters);
			if (obj == null) {
				return 1;
			} else {
				return System.Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		/// <param name="model">Recruit</param>
		public void Update(SOLROLIX.Model.Recruit model) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("update Recruit set ");
			strSql.Append("Title=@Title,");
			strSql.Append("Source=@Source,");
			strSql.Append("Content=@Content,");
			strSql.Append("ReadNumber=@ReadNumber,");
			strSql.Append("Time=@Time");
			strSql.Append(" where id=@id ");
			// @id is first in this array, so each field sits one index higher than in Add.
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.BigInt,8),
					new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.VarChar,100),
					new System.Data.SqlClient.SqlParameter("@Source", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@Content", System.Data.SqlDbType.NText),
					new System.Data.SqlClient.SqlParameter("@ReadNumber", System.Data.SqlDbType.Int,4),
					new System.Data.SqlClient.SqlParameter("@Time", System.Data.SqlDbType.SmallDateTime)			};
			parameters[0].Value = model.id;
			parameters[1].Value = model.Title;
			parameters[2].Value = model.Source;
			parameters[3].Value = model.Content;
			parameters[4].Value = model.ReadNumber;
			parameters[5].Value = model.Time;
			// All five non-key columns are replaced from the model, so fields the caller did not
			// set overwrite the stored ones.
			DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		/// <param name="id">long类型</param>
		public void Delete(long id) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("delete from Recruit ");
			strSql.Append(" where id=@id ");
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.BigInt)			};
			parameters[0].Value =id;
			DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 返回一个Model对象实例
		/// </summary>
		/// <param name="id"> long类型</param>
		public SOLROLIX.Model.Recruit GetModel(long id) {
			var strSql = new System.Text.StringBuilder();
			// top 1 limits the result to the row for that id.
			strSql.Append("select  top 1 id,Title,Source,Content,ReadNumber,Time from Recruit ");
			strSql.Append(" where id=@id ");
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.BigInt)			};
			parameters[0].Value =id;
			var model=new SOLROLIX.Model.Recruit();
			var ds = DBUtility.DbHelperSQL.Query(strSql.ToString(),parameters);
			if (ds.Tables[0].Rows.Count>0) {
				// Each empty check skips DBNull values, whose ToString is "", so long.Parse,
				// int.Parse and DateTime.Parse only see real data.
				if (ds.Tables[0].Rows[0]["id"].ToString()!="") {
					model.id= long.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
				model.Title= ds.Tables[0].Rows[0]["Title"].ToString();
				model.Source= ds.Tables[0].Rows[0]["Source"].ToString();
				// Text columns, including the NText Content, become empty strings when NULL.
				model.Content= ds.Tables[0].Rows[0]["Content"].ToString();
				if (ds.Tables[0].Rows[0]["ReadNumber"].ToString()!="") {
					model.ReadNumber= int.Parse(ds.Tables[0].Rows[0]["ReadNumber"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Time"].ToString()!="") {
					model.Time= DateTime.Parse(ds.Tables[0].Rows[0]["Time"].ToString());
				}
				return model;
			}else {
				// A missing id yields null rather than an empty model.
				return null;
			}
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		/// <param name="strWhere">条件</param>
		public System.Data.DataSet GetList(string strWhere) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("select id,Title,Source,Content,ReadNumber,Time ");
			strSql.Append(" FROM Recruit ");
			// strWhere must be non-null; blank text returns the whole table.
			if (strWhere.Trim()!="") {
				strSql.Append(" where "+strWhere);
			}
			return DBUtility.DbHelperSQL.Query(strSql.ToString());
		}
		/// <summary>
		/// 获得前几行数据和主键列数据列表
		/// </summary>
		/// <param name="Top">前几行</param>
		/// <param name="strWhere">条件</param>
		/// <param name="filedOrder">排序</param>
		public System.Data.DataSet GetList(int Top,string strWhere,string filedOrder) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("select ");
			// Top 10 produces "select  top 10 id,..."; 0 or less returns every matching row.
			if (Top>0) {
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" id,Title,Source,Content,ReadNumber,Time ");
			strSql.Append(" FROM Recruit ");
			if (strWhere.Trim()!="") {
				strSql.Append(" where "+strWhere);
			}
			// filedOrder is always appended after "order by", so it must name at least one column.
			strSql.Append(" order by "+filedOrder);
			return DBUtility.DbHelperSQL.Query(strSql.ToString());
		}
	}
}
