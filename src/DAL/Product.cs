/*
 * Maps rows of the Product table to SOLROLIX.Model.Product objects and back, using SQL Server
 * through the static DbHelperSQL helper. Each method builds its SQL text in a StringBuilder, binds
 * key and field values as SqlParameter objects where it takes them, and passes both to a single
 * helper call. No state is kept between calls, so the methods can be called in any order. Add and
 * Update copy the fifteen model fields into parameters, GetModel reverses that mapping from the
 * first row of a DataSet, and both GetList overloads return whole DataSets for callers to read.
 */
namespace SOLROLIX.DAL {
	using Model = SOLROLIX.Model;
	using DBUtility = Maticsoft.DBUtility;
	using System;
	using System.Text;
	/// <summary>
	/// Has no fields, so every instance behaves the same and the empty constructor is its only
	/// setup.
	/// </summary>
	public class Product {
		public Product() {}
		/// <summary>
		/// 判断在表Product中是否已存在相应数据行
		/// </summary>
		/// <param name="P_ID">int类型</param>

		public bool Exists(int P_ID) {
			var strSql = new System.Text.StringBuilder();
			// Counts rows whose P_ID matches and hands the count query to DbHelperSQL.Exists,
			// whose bool is returned as is.
			strSql.Append("select count(1) from Product");
			strSql.Append(" where P_ID=@P_ID ");
			// The id is bound as a 4-byte Int parameter rather than written into the text, so the
			// SQL string is identical for every id.
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@P_ID", System.Data.SqlDbType.Int,4)			};
			parameters[0].Value =P_ID;
			return DBUtility.DbHelperSQL.Exists(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		/// <param name="model">Product</param>
		/// <returns>int P_ID</returns>
		public int Add(SOLROLIX.Model.Product model) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("insert into Product(");
			// The column list and the values list must stay in the same order. P_ID is left out so
			// the database supplies it, and the trailing select reads it back.
			strSql.Append("P_Type_ID,P_Name,P_Img,P_Pack,P_Output,P_DeliveryTime,P_Payment,P_Origin,P_Certification,P_Number,P_Standard,P_Quality,P_HotFlag,P_Publisher,P_PublishTime)");
			strSql.Append(" values (");
			strSql.Append("@P_Type_ID,@P_Name,@P_Img,@P_Pack,@P_Output,@P_DeliveryTime,@P_Payment,@P_Origin,@P_Certification,@P_Number,@P_Standard,@P_Quality,@P_HotFlag,@P_Publisher,@P_PublishTime)");
			// @@IDENTITY runs in the same batch and returns the last identity value the session
			// generated, which is the single value read back below.
			strSql.Append(";select @@IDENTITY");
			// Array positions matter here: each index is filled by the same index in the
			// assignments below, so adding a parameter means shifting every later index. The
			// VarChar sizes should match the Product column widths.
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@P_Type_ID", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_Name", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@P_Img", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@P_Pack", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_Output", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_DeliveryTime", System.Data.SqlDbType.VarChar,80),
					new System.Data.SqlClient.SqlParameter("@P_Payment", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_Origin", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_Certification", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_Number", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@P_Standard", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@P_Quality", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@P_HotFlag", System.Data.SqlDbType.Bit,1),
					new System.Data.SqlClient.SqlParameter("@P_Publisher", System.Data.SqlDbType.VarChar,10),
					new System.Data.SqlClient.SqlParameter("@P_PublishTime", System.Data.SqlDbType.DateTime)			};
			parameters[0].Value = model.P_Type_ID;
			parameters[1].Value = model.P_Name;
			parameters[2].Value = model.P_Img;
			parameters[3].Value = model.P_Pack;
			parameters[4].Value = model.P_Output;
			parameters[5].Value = model.P_DeliveryTime;
			parameters[6].Value = model.P_Payment;
			parameters[7].Value = model.P_Origin;
			parameters[8].Value = model.P_Certification;
			parameters[9].Value = model.P_Number;
			parameters[10].Value = model.P_Standard;
			parameters[11].Value = model.P_Quality;
			// The bool flag is bound to a Bit parameter, so true is stored as 1 and false as 0.
			parameters[12].Value = model.P_HotFlag;
			parameters[13].Value = model.P_Publisher;
			parameters[14].Value = model.P_PublishTime;
			var obj =DBUtility.DbHelperSQL.GetSingle(strSql.ToString(), parameters);
			if (obj == null) {
				return 1;
			} else {
				// @@IDENTITY yields a SQL numeric, which arrives as a decimal. Convert.ToInt32
				// turns, for example, 42m into 42.
				return System.Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		/// <param name="model">Product</param>
		public void Update(SOLROLIX.Model.Product model) {
			var strSql = new System.Text.StringBuilder();
			// Every column except the key is overwritten from the model. To change one field, a
			// caller must first load the full record, for example with GetModel, or the other
			// columns take whatever the model holds.
			strSql.Append("update Product set ");
			strSql.Append("P_Type_ID=@P_Type_ID,");
			strSql.Append("P_Name=@P_Name,");
			strSql.Append("P_Img=@P_Img,");
			strSql.Append("P_Pack=@P_Pack,");
			strSql.Append("P_Output=@P_Output,");
			strSql.Append("P_DeliveryTime=@P_DeliveryTime,");
			strSql.Append("P_Payment=@P_Payment,");
			strSql.Append("P_Origin=@P_Origin,");
			strSql.Append("P_Certification=@P_Certification,");
			strSql.Append("P_Number=@P_Number,");
			strSql.Append("P_Standard=@P_Standard,");
			strSql.Append("P_Quality=@P_Quality,");
			strSql.Append("P_HotFlag=@P_HotFlag,");
			strSql.Append("P_Publisher=@P_Publisher,");
			strSql.Append("P_PublishTime=@P_PublishTime");
			strSql.Append(" where P_ID=@P_ID ");
			// @P_ID comes first here, so each field's index is one higher than in Add: P_Type_ID
			// is parameters[1] here but parameters[0] there. SqlClient matches parameters to the
			// text by name, so the array order only has to agree with the assignments below.
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@P_ID", System.Data.SqlDbType.Int,4),
					new System.Data.SqlClient.SqlParameter("@P_Type_ID", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_Name", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@P_Img", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@P_Pack", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_Output", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_DeliveryTime", System.Data.SqlDbType.VarChar,80),
					new System.Data.SqlClient.SqlParameter("@P_Payment", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_Origin", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_Certification", System.Data.SqlDbType.VarChar,20),
					new System.Data.SqlClient.SqlParameter("@P_Number", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@P_Standard", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@P_Quality", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@P_HotFlag", System.Data.SqlDbType.Bit,1),
					new System.Data.SqlClient.SqlParameter("@P_Publisher", System.Data.SqlDbType.VarChar,10),
					new System.Data.SqlClient.SqlParameter("@P_PublishTime", System.Data.SqlDbType.DateTime)			};
			parameters[0].Value = model.P_ID;
			parameters[1].Value = model.P_Type_ID;
			parameters[2].Value = model.P_Name;
			parameters[3].Value = model.P_Img;
			parameters[4].Value = model.P_Pack;
			parameters[5].Value = model.P_Output;
			parameters[6].Value = model.P_DeliveryTime;
			parameters[7].Value = model.P_Payment;
			parameters[8].Value = model.P_Origin;
			parameters[9].Value = model.P_Certification;
			parameters[10].Value = model.P_Number;
			parameters[11].Value = model.P_Standard;
			parameters[12].Value = model.P_Quality;
			parameters[13].Value = model.P_HotFlag;
			parameters[14].Value = model.P_Publisher;
			parameters[15].Value = model.P_PublishTime;
			// The helper's return value is not used, so this method gives the caller no indication
			// of whether a row matched P_ID.
			DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		/// <param name="P_ID">int类型</param>
		public void Delete(int P_ID) {
			var strSql = new System.Text.StringBuilder();
			// Removes the row with the given P_ID; a P_ID that matches nothing deletes nothing.
			strSql.Append("delete from Product ");
			strSql.Append(" where P_ID=@P_ID ");
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@P_ID", System.Data.SqlDbType.Int,4)			};
			parameters[0].Value =P_ID;
			DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 返回一个Model对象实例
		/// </summary>
		/// <param name="P_ID"> int类型</param>
		public SOLROLIX.Model.Product GetModel(int P_ID) {
			var strSql = new System.Text.StringBuilder();
			// top 1 keeps the result to at most one row, so Rows[0] below is the only row read.
			strSql.Append("select  top 1 P_ID,P_Type_ID,P_Name,P_Img,P_Pack,P_Output,P_DeliveryTime,P_Payment,P_Origin,P_Certification,P_Number,P_Standard,P_Quality,P_HotFlag,P_Publisher,P_PublishTime from Product ");
			strSql.Append(" where P_ID=@P_ID ");
			System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@P_ID", System.Data.SqlDbType.Int,4)			};
			parameters[0].Value =P_ID;
			// The model is created before the query but returned only when a row was found;
			// otherwise the caller gets null.
			var model=new SOLROLIX.Model.Product();
			var ds = DBUtility.DbHelperSQL.Query(strSql.ToString(),parameters);
			if (ds.Tables[0].Rows.Count>0) {
				// A NULL column arrives as DBNull, whose ToString is the empty string. The empty
				// check leaves the model's own value in place instead of letting int.Parse throw.
				if (ds.Tables[0].Rows[0]["P_ID"].ToString()!="") {
					model.P_ID= int.Parse(ds.Tables[0].Rows[0]["P_ID"].ToString());
				}
				// String columns are copied through ToString, so a NULL column becomes an empty
				// string rather than null.
				model.P_Type_ID= ds.Tables[0].Rows[0]["P_Type_ID"].ToString();
				model.P_Name= ds.Tables[0].Rows[0]["P_Name"].ToString();
				model.P_Img= ds.Tables[0].Rows[0]["P_Img"].ToString();
				model.P_Pack= ds.Tables[0].Rows[0]["P_Pack"].ToString();
				model.P_Output= ds.Tables[0].Rows[0]["P_Output"].ToString();
				model.P_DeliveryTime= ds.Tables[0].Rows[0]["P_DeliveryTime"].ToString();
				model.P_Payment= ds.Tables[0].Rows[0]["P_Payment"].ToString();
				model.P_Origin= ds.Tables[0].Rows[0]["P_Origin"].ToString();
				model.P_Certification= ds.Tables[0].Rows[0]["P_Certification"].ToString();
				model.P_Number= ds.Tables[0].Rows[0]["P_Number"].ToString();
				model.P_Standard= ds.Tables[0].Rows[0]["P_Standard"].ToString();
				model.P_Quality= ds.Tables[0].Rows[0]["P_Quality"].ToString();
				if (ds.Tables[0].Rows[0]["P_HotFlag"].ToString()!="") {
					// Either "1" or, ignoring case, "true" counts as set. A bit column read as a
					// bool prints "True", which lowers to "true" and gives true; any other
					// non-empty text gives false.
					if ((ds.Tables[0].Rows[0]["P_HotFlag"].ToString()=="1")||(ds.Tables[0].Rows[0]["P_HotFlag"].ToString().ToLower()=="true")) {
						model.P_HotFlag=true;
					}else {
						model.P_HotFlag=false;
					}
				}
				model.P_Publisher= ds.Tables[0].Rows[0]["P_Publisher"].ToString();
				if (ds.Tables[0].Rows[0]["P_PublishTime"].ToString()!="") {
					// The stored date is turned into text and parsed back with DateTime.Parse,
					// both under the current culture.
					model.P_PublishTime= DateTime.Parse(ds.Tables[0].Rows[0]["P_PublishTime"].ToString());
				}
				return model;
			}else {
				return null;
			}
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		/// <param name="strWhere">条件</param>
		public System.Data.DataSet GetList(string strWhere) {
			var strSql = new System.Text.StringBuilder();
			strSql.Append("select P_ID,P_Type_ID,P_Name,P_Img,P_Pack,P_Output,P_DeliveryTime,P_Payment,P_Origin,P_Certification,P_Number,P_Standard,P_Quality,P_HotFlag,P_Publisher,P_PublishTime ");
			strSql.Append(" FROM Product ");
			// strWhere must not be null because Trim is called on it. Blank or whitespace-only
			// text adds no where clause, so every row is returned.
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
			// A Top of 0 or less drops the top clause and returns all matching rows. Top = 5 gives
			// "select  top 5 P_ID,...".
			if (Top>0) {
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" P_ID,P_Type_ID,P_Name,P_Img,P_Pack,P_Output,P_DeliveryTime,P_Payment,P_Origin,P_Certification,P_Number,P_Standard,P_Quality,P_HotFlag,P_Publisher,P_PublishTime ");
			strSql.Append(" FROM Product ");
			if (strWhere.Trim()!="") {
				strSql.Append(" where "+strWhere);
			}
			// The order clause is always appended, so filedOrder must hold a sort expression such
			// as "P_ID desc".
			strSql.Append(" order by "+filedOrder);
			return DBUtility.DbHelperSQL.Query(strSql.ToString());
		}
	}
}
