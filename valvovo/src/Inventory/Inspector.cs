/*
 * Maps one row of table ys to an object with four properties and sends reads, inserts, updates,
 * deletes and listings through DbHelperSQL. The int constructor loads the row with that id into
 * the properties. Add and Update send the current property values as parameters, so those
 * properties must be set before either call. Add returns the new identity but does not store it in
 * id. Exists, Delete and GetList work only from their arguments and leave the object unchanged.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace valvovo.Inventory
{
	/// <summary>
	/// 数据访问类:Inspector
	/// </summary>
	public class Inspector
	{
		/// <summary>
		/// Leaves every property at its default so a caller can fill them before calling Add.
		/// </summary>
		public Inspector()
		{}
		/// <summary>
		/// Key column id. The loading constructor sets it and Update uses it in its where clause,
		/// but Add never assigns it.
		/// </summary>
		public int id { get; set; }
		public string InspectorId { get; set; }
		public string InspectorName { get; set; }
		public string Code { get; set; }
		#region  BasicMethod

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Inspector(int id)
		{
			// If no row matches, the properties keep their defaults (id 0, strings null) and no
			// error is raised.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,ysz_id,yszmc,sb ");
			strSql.Append(" FROM ys ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				// A DBNull id gives an empty string from ToString, so the parse is skipped and id
				// stays 0.
				if(ds.Tables[0].Rows[0]["id"].ToString()!="")
				{
					this.id=int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
				this.InspectorId=ds.Tables[0].Rows[0]["ysz_id"].ToString();
				this.InspectorName=ds.Tables[0].Rows[0]["yszmc"].ToString();
				this.Code=ds.Tables[0].Rows[0]["sb"].ToString();
			}
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from ys");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into ys(");
			strSql.Append("ysz_id,yszmc,sb)");
			strSql.Append(" values (");
			strSql.Append("@ysz_id,@yszmc,@sb)");
			// The appended select @@IDENTITY runs in the same batch as the insert, so GetSingle
			// returns the new row's identity value.
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@ysz_id", SqlDbType.Char,10),
					new SqlParameter("@yszmc", SqlDbType.NChar,20),
					new SqlParameter("@sb", SqlDbType.NChar,10)};
			parameters[0].Value = InspectorId;
			parameters[1].Value = InspectorName;
			parameters[2].Value = Code;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			// A missing result gives 0. Otherwise the identity value is converted, so for example
			// 17 comes back as int 17.
			if (obj == null)
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update ys set ");
			strSql.Append("ysz_id=@ysz_id,");
			strSql.Append("yszmc=@yszmc,");
			strSql.Append("sb=@sb");
			strSql.Append(" where id=@id ");
			// Parameters are matched by name, so @id can come first here even though the statement
			// uses it last.
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@ysz_id", SqlDbType.Char,10),
					new SqlParameter("@yszmc", SqlDbType.NChar,20),
					new SqlParameter("@sb", SqlDbType.NChar,10)};
			parameters[0].Value = id;
			parameters[1].Value = InspectorId;
			parameters[2].Value = InspectorName;
			parameters[3].Value = Code;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ys ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 得到数据列表
		/// </summary>
       public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select * ");
			strSql.Append(" FROM ys ");
			// An empty or whitespace-only filter returns every row. Any other text is appended
			// after where as it stands. A null filter throws NullReferenceException from Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  ExtensionMethod
	}
}
