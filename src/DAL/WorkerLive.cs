/*
 * Maps rows of the WorkerLive table to SOLROLIX.Model.WorkerLive objects through the static
 * DbHelperSQL helper. Each row holds three image and title pairs plus one video, all stored as
 * VarChar(200) text, keyed by an int ID. The methods share no state. Each builds its SQL, binds
 * the ID or model fields as parameters, and makes a single helper call. GetMaxId is the one method
 * that does not build SQL here; it passes the ID column and the table name to DbHelperSQL.GetMaxID
 * and returns that result unchanged.
 */
namespace SOLROLIX.DAL {
	using Model = SOLROLIX.Model;
	using DBUtility = Maticsoft.DBUtility;
	using System;
	using System.Text;
	public class WorkerLive {
		public WorkerLive() {}
		public int GetMaxId() {
		// The column and table names are passed as plain strings, so renaming either in the
		// database requires changing them here as well.
		return DBUtility.DbHelperSQL.GetMaxID("ID", "WorkerLive"); 
		}
		/// <summary>
		/// 判断在表WorkerLive中是否已存在相应数据行
		/// </summary>
		/// <param name="ID">int类型</param>

		public bool Exists(int ID) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("select count(1) from WorkerLive");
			// Counts rows whose ID matches and returns the bool that DbHelperSQL.Exists produces
			// from that query.
			strSql.Append(" where ID=@ID ");
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int,4)			};
			parameters[0].Value =ID;
			return DBUtility.DbHelperSQL.Exists(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		/// <param name="model">WorkerLive</param>
		/// <returns>int ID</returns>
		public int Add(SOLROLIX.Model.WorkerLive model) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("insert into WorkerLive(");
			// ID is left out so the database supplies it; the trailing @@IDENTITY select returns
			// the new value, which is converted from a decimal to int below.
			strSql.Append("Img1,Title1,Img2,Title2,Img3,Title3,Video1)");
			strSql.Append(" values (");
			strSql.Append("@Img1,@Title1,@Img2,@Title2,@Img3,@Title3,@Video1)");
			strSql.Append(";select @@IDENTITY");
			// All seven fields share the same VarChar(200) binding, so values should fit in 200
			// characters to match the columns.
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@Img1", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Title1", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Img2", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Title2", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Img3", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Title3", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Video1", System.Data.SqlDbType.VarChar,200)			};
			parameters[0].Value = model.Img1;
			parameters[1].Value = model.Title1;
			parameters[2].Value = model.Img2;
			parameters[3].Value = model.Title2;
			parameters[4].Value = model.Img3;
			parameters[5].Value = model.Title3;
			parameters[6].Value = model.Video1;
			var obj =DBUtility.DbHelperSQL.GetSingle(strSql.ToString(), parameters);
			if (obj == null) {
				return 1;
			} else {
				// For example, an identity of 7 arrives as 7m and Convert.ToInt32 returns 7.
				return System.Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		/// <param name="model">WorkerLive</param>
		public void Update(SOLROLIX.Model.WorkerLive model) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("update WorkerLive set ");
			strSql.Append("Img1=@Img1,");
			strSql.Append("Title1=@Title1,");
			strSql.Append("Img2=@Img2,");
			strSql.Append("Title2=@Title2,");
			strSql.Append("Img3=@Img3,");
			strSql.Append("Title3=@Title3,");
			strSql.Append("Video1=@Video1");
			// The where clause uses only ID, so exactly the row with that key is rewritten, and
			// all seven other columns take the model's values.
			strSql.Append(" where ID=@ID ");
			// @ID is placed first, which moves every field one index higher than in Add: Img1 is
			// parameters[1] here but parameters[0] there.
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int,4),
					new System.Data.SqlClient.SqlParameter("@Img1", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Title1", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Img2", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Title2", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Img3", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Title3", System.Data.SqlDbType.VarChar,200),
					new System.Data.SqlClient.SqlParameter("@Video1", System.Data.SqlDbType.VarChar,200)			};
			parameters[0].Value = model.ID;
			parameters[1].Value = model.Img1;
			parameters[2].Value = model.Title1;
			parameters[3].Value = model.Img2;
			parameters[4].Value = model.Title2;
			parameters[5].Value = model.Img3;
			parameters[6].Value = model.Title3;
			parameters[7].Value = model.Video1;
			// The number of affected rows is not returned, so an ID with no row gives the caller
			// no indication.
			DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		/// <param name="ID">int类型</param>
		public void Delete(int ID) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("delete from WorkerLive ");
			// Deletes by ID only; an ID that matches nothing deletes nothing.
			strSql.Append(" where ID=@ID ");
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int,4)			};
			parameters[0].Value =ID;
			DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 返回一个Model对象实例
		/// </summary>
		/// <param name="ID"> int类型</param>
		public SOLROLIX.Model.WorkerLive GetModel(int ID) {
			var strSql = new System.Text.StringBuilder();
			// top 1 keeps at most one row, so Rows[0] below is the only row read.
			strSql.Append("select  top 1 ID,Img1,Title1,Img2,Title2,Img3,Title3,Video1 from WorkerLive ");
			strSql.Append(" where ID=@ID ");
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int,4)			};
			parameters[0].Value =ID;
			var model=new SOLROLIX.Model.WorkerLive();
			var ds = DBUtility.DbHelperSQL.Query(strSql.ToString(),parameters);
			if (ds.Tables[0].Rows.Count>0) {
				// Only ID needs parsing; the empty check skips a DBNull, whose ToString is "", so
				// int.Parse never sees empty text.
				if (ds.Tables[0].Rows[0]["ID"].ToString()!="") {
					model.ID= int.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
				}
				// The image, title and video columns are copied as text, and a NULL among them
				// becomes an empty string.
				model.Img1= ds.Tables[0].Rows[0]["Img1"].ToString();
				model.Title1= ds.Tables[0].Rows[0]["Title1"].ToString();
				model.Img2= ds.Tables[0].Rows[0]["Img2"].ToString();
				model.Title2= ds.Tables[0].Rows[0]["Title2"].ToString();
				model.Img3= ds.Tables[0].Rows[0]["Img3"].ToString();
				model.Title3= ds.Tables[0].Rows[0]["Title3"].ToString();
				model.Video1= ds.Tables[0].Rows[0]["Video1"].ToString();
				return model;
			}else {
				// Returns null when no row has that ID, so callers must check before using the
				// model.
				return null;
			}
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		/// <param name="strWhere">条件</param>
		public System.Data.DataSet GetList(string strWhere) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("select ID,Img1,Title1,Img2,Title2,Img3,Title3,Video1 ");
			strSql.Append(" FROM WorkerLive ");
			// strWhere must be non-null because Trim is called on it; whitespace alone adds no
			// filter.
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
			if (Top>0) {
				// A positive Top such as 3 gives "select  top 3 ID,...", and any other value
				// returns every matching row.
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" ID,Img1,Title1,Img2,Title2,Img3,Title3,Video1 ");
			strSql.Append(" FROM WorkerLive ");
			if (strWhere.Trim()!="") {
				strSql.Append(" where "+strWhere);
			}
			// The order clause is added unconditionally, so filedOrder must supply a column such
			// as "ID desc".
			strSql.Append(" order by "+filedOrder);
			return DBUtility.DbHelperSQL.Query(strSql.ToString());
		}
	}
}
