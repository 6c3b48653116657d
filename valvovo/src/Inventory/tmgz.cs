/*
 * Maps one row of the tmgz table to an object and reads and writes it through DbHelperSQL with
 * parameterized SQL. The properties hold the six columns. The constructor that takes a gz_id loads
 * that row into them. Add and Update send the current property values, so those must be set or
 * loaded first. Exists, Delete and GetList query the table directly and ignore the instance's
 * fields.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
    public class tmgz
    {
	
		
		private string _gz_id;
        private string _gz;
        private string _sxgz;
        private string _cdgz;
        private int _cd;
        private bool _mrgz;
		/// <summary>
		/// With this constructor the strings start as null, cd as 0 and mrgz as false, and Add or
		/// Update sends those values unless they are set first.
		/// </summary>
		public tmgz()
		{}
		#region Model
		public string gz_id
		{
			set{ _gz_id=value;}
			get{return _gz_id;}
		}
		public string gz
		{
			set{ _gz=value;}
			get{return _gz;}
		}
		public string sxgz
		{
			set{ _sxgz=value;}
			get{return _sxgz;}
		}
		public string cdgz
		{
			set{ _cdgz=value;}
			get{return _cdgz;}
		}
		public int cd
		{
			set{ _cd=value;}
			get{return _cd;}
		}
		public bool mrgz
		{
			set{ _mrgz=value;}
			get{return _mrgz;}
		}
		#endregion Model

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public tmgz(string gz_id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select gz_id,gz,sxgz,cdgz,cd,mrgz ");
			strSql.Append(" FROM tmgz ");
			strSql.Append(" where gz_id=@gz_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@gz_id", SqlDbType.NVarChar,50)};
			parameters[0].Value = gz_id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			// If no row matches, every field keeps its default, so a missing key shows as gz_id
			// being null rather than as an error.
			if(ds.Tables[0].Rows.Count>0)
			{
				this.gz_id=ds.Tables[0].Rows[0]["gz_id"].ToString();
				this.gz=ds.Tables[0].Rows[0]["gz"].ToString();
				this.sxgz=ds.Tables[0].Rows[0]["sxgz"].ToString();
				this.cdgz=ds.Tables[0].Rows[0]["cdgz"].ToString();
				// A database null becomes "" through ToString, so a null cd leaves the field at 0.
				if(ds.Tables[0].Rows[0]["cd"].ToString()!="")
				{
					this.cd=int.Parse(ds.Tables[0].Rows[0]["cd"].ToString());
				}
				if(ds.Tables[0].Rows[0]["mrgz"].ToString()!="")
				{
					// A bit column read through ToString gives "True" or "False", hence the
					// lowercase compare, while "1" covers numeric storage. For example, "True"
					// sets true and "0" sets false, and a null leaves mrgz false.
					if((ds.Tables[0].Rows[0]["mrgz"].ToString()=="1")||(ds.Tables[0].Rows[0]["mrgz"].ToString().ToLower()=="true"))
					{
						this.mrgz=true;
					}
					else
					{
						this.mrgz=false;
					}
				}
			}
		}


		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string gz_id)
		{
			StringBuilder strSql=new StringBuilder();
			// The count is passed to DbHelperSQL.Exists, which turns it into the returned bool.
			strSql.Append("select count(1) from tmgz");
			strSql.Append(" where gz_id=@gz_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@gz_id", SqlDbType.NVarChar,50)};
			parameters[0].Value = gz_id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tmgz(");
			strSql.Append("gz_id,gz,sxgz,cdgz,cd,mrgz)");
			strSql.Append(" values (");
			strSql.Append("@gz_id,@gz,@sxgz,@cdgz,@cd,@mrgz)");
			SqlParameter[] parameters = {
					new SqlParameter("@gz_id", SqlDbType.NVarChar,50),
					new SqlParameter("@gz", SqlDbType.NVarChar,50),
					new SqlParameter("@sxgz", SqlDbType.NVarChar,50),
					new SqlParameter("@cdgz", SqlDbType.NVarChar,50),
					new SqlParameter("@cd", SqlDbType.Int,4),
					new SqlParameter("@mrgz", SqlDbType.Bit,1)};
			// Values are assigned by array index, so each index must stay paired with the
			// parameter declared at the same position above.
			parameters[0].Value = gz_id;
			parameters[1].Value = gz;
			parameters[2].Value = sxgz;
			parameters[3].Value = cdgz;
			parameters[4].Value = cd;
			parameters[5].Value = mrgz;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tmgz set ");
			strSql.Append("gz=@gz,");
			strSql.Append("sxgz=@sxgz,");
			strSql.Append("cdgz=@cdgz,");
			strSql.Append("cd=@cd,");
			strSql.Append("mrgz=@mrgz");
			// gz_id only selects the row and is never changed, so changing a key takes Delete then
			// Add. A key with no row updates nothing.
			strSql.Append(" where gz_id=@gz_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@gz_id", SqlDbType.NVarChar,50),
					new SqlParameter("@gz", SqlDbType.NVarChar,50),
					new SqlParameter("@sxgz", SqlDbType.NVarChar,50),
					new SqlParameter("@cdgz", SqlDbType.NVarChar,50),
					new SqlParameter("@cd", SqlDbType.Int,4),
					new SqlParameter("@mrgz", SqlDbType.Bit,1)};
			parameters[0].Value = gz_id;
			parameters[1].Value = gz;
			parameters[2].Value = sxgz;
			parameters[3].Value = cdgz;
			parameters[4].Value = cd;
			parameters[5].Value = mrgz;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string gz_id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tmgz ");
			strSql.Append(" where gz_id=@gz_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@gz_id", SqlDbType.NVarChar,50)};
			parameters[0].Value = gz_id;

			// A gz_id with no row deletes nothing, and this code reports nothing for that case.
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tmgz ");
			// strWhere is appended as SQL text after "where". For example, "cd > 4" yields "select
			// *  FROM tmgz  where cd > 4", and an empty or blank string returns the whole table.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

	}
}
