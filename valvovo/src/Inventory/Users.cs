/*
 * Maps one row of table Users onto an object and reads or writes it through parameterized SQL
 * passed to DbHelperSQL. The instance can be filled either by the one-argument constructor or by
 * GetModel, which run the same query keyed on user_bh. Add, Update and UpdatePwd then write from
 * the current properties. Update writes every column, while UpdatePwd writes only user_pass, so it
 * needs just user_bh and user_pass set. Delete and GetList work from their arguments alone.
 */
using System; 
using System.Data; 
using System.Text; 
using System.Data.SqlClient; 
namespace valvovo.Inventory
{
	/// <summary>
	/// Users
	/// </summary>
	public class Users
	{
		
		#region Model
		
		private string _user_bh;
		private string _user_mc;
		private string _user_pass;
		private string _user_srzw;
		private DateTime _user_djsj;
		private string _user_dqqx;
		public string user_bh
		{
			set{ _user_bh=value;}
			get{return _user_bh;}
		}
		public string user_mc
		{
			set{ _user_mc=value;}
			get{return _user_mc;}
		}
		public string user_pass
		{
			set{ _user_pass=value;}
			get{return _user_pass;}
		}
		public string user_srzw
		{
			set{ _user_srzw=value;}
			get{return _user_srzw;}
		}
		public DateTime user_djsj
		{
			set{ _user_djsj=value;}
			get{return _user_djsj;}
		}
		public string user_dqqx
		{
			set{ _user_dqqx=value;}
			get{return _user_dqqx;}
		}
		#endregion Model

		#region  BasicMethod

		public Users()
		{}
		/// <summary>
		/// The parameter shadows the property of the same name, so the query uses the argument
		/// while this.user_bh below assigns the property. With no matching row, all properties stay
		/// at their defaults, including user_djsj at DateTime.MinValue.
		/// </summary>
		public Users(string user_bh)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select user_bh,user_mc,user_pass,user_srzw,user_djsj,user_dqqx ");
			strSql.Append(" FROM Users ");
			strSql.Append(" where user_bh=@user_bh ");
			SqlParameter[] parameters = {
					new SqlParameter("@user_bh", SqlDbType.VarChar,50)			};
			parameters[0].Value = user_bh;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				this.user_bh=ds.Tables[0].Rows[0]["user_bh"].ToString();
				this.user_mc=ds.Tables[0].Rows[0]["user_mc"].ToString();
				this.user_pass=ds.Tables[0].Rows[0]["user_pass"].ToString();
				this.user_srzw=ds.Tables[0].Rows[0]["user_srzw"].ToString();
				// A NULL user_djsj reads as an empty string and is skipped. Otherwise the text
				// that ToString produced under the current culture is parsed back by
				// DateTime.Parse under that same culture.
				if(ds.Tables[0].Rows[0]["user_djsj"].ToString()!="")
				{
					this.user_djsj=DateTime.Parse(ds.Tables[0].Rows[0]["user_djsj"].ToString());
				}
				this.user_dqqx=ds.Tables[0].Rows[0]["user_dqqx"].ToString();
			}
		}

		#endregion  BasicMethod
		#region  ExtensionMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Users(");
			strSql.Append("user_bh,user_mc,user_pass,user_srzw,user_djsj,user_dqqx)");
			strSql.Append(" values (");
			strSql.Append("@user_bh,@user_mc,@user_pass,@user_srzw,@user_djsj,@user_dqqx)");
			SqlParameter[] parameters = {
					new SqlParameter("@user_bh", SqlDbType.VarChar,50),
					new SqlParameter("@user_mc", SqlDbType.VarChar,50),
					new SqlParameter("@user_pass", SqlDbType.VarChar,50),
					new SqlParameter("@user_srzw", SqlDbType.VarChar,50),
					new SqlParameter("@user_djsj", SqlDbType.DateTime),
					new SqlParameter("@user_dqqx", SqlDbType.VarChar,200)};
			// user_djsj is always sent as a DateTime, and DateTime.MinValue lies below SQL
			// Server's datetime range. The date must therefore be set before Add or Update on an
			// object that was never given or loaded one.
			parameters[0].Value = user_bh;
			parameters[1].Value = user_mc;
			parameters[2].Value = user_pass;
			parameters[3].Value = user_srzw;
			parameters[4].Value = user_djsj;
			parameters[5].Value = user_dqqx;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("upDate Users set ");
			strSql.Append("user_bh=@user_bh,");
			strSql.Append("user_mc=@user_mc,");
			strSql.Append("user_pass=@user_pass,");
			strSql.Append("user_srzw=@user_srzw,");
			strSql.Append("user_djsj=@user_djsj,");
			strSql.Append("user_dqqx=@user_dqqx");
			// user_bh is both written and matched, so it picks the row and stays unchanged.
			strSql.Append(" where user_bh=@user_bh ");
			SqlParameter[] parameters = {
					new SqlParameter("@user_bh", SqlDbType.VarChar,50),
					new SqlParameter("@user_mc", SqlDbType.VarChar,50),
					new SqlParameter("@user_pass", SqlDbType.VarChar,50),
					new SqlParameter("@user_srzw", SqlDbType.VarChar,50),
					new SqlParameter("@user_djsj", SqlDbType.DateTime),
					new SqlParameter("@user_dqqx", SqlDbType.VarChar,200)};
			parameters[0].Value = user_bh;
			parameters[1].Value = user_mc;
			parameters[2].Value = user_pass;
			parameters[3].Value = user_srzw;
			parameters[4].Value = user_djsj;
			parameters[5].Value = user_dqqx;
		
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void UpdatePwd()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("upDate Users set ");
			strSql.Append("user_pass=@user_pass");
			strSql.Append(" where user_bh=@user_bh ");
			SqlParameter[] parameters = {
					new SqlParameter("@user_pass", SqlDbType.VarChar,50),
                    new SqlParameter("@user_bh",SqlDbType.VarChar,50)};
			// Only user_pass changes, for the row whose user_bh equals this instance's user_bh.
			// Other properties are ignored, and an unknown user_bh updates nothing.
			parameters[0].Value = user_pass;
            parameters[1].Value = user_bh;
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string user_bh)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Users ");
			strSql.Append(" where user_bh=@user_bh ");
			SqlParameter[] parameters = {
					new SqlParameter("@user_bh", SqlDbType.VarChar,50)			};
			// The parameter shadows the property, so the argument, not this instance's user_bh,
			// chooses the row to delete.
			parameters[0].Value = user_bh;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public void GetModel(string user_bh)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select user_bh,user_mc,user_pass,user_srzw,user_djsj,user_dqqx ");
			strSql.Append(" FROM Users ");
			strSql.Append(" where user_bh=@user_bh ");
			SqlParameter[] parameters = {
					new SqlParameter("@user_bh", SqlDbType.VarChar,50)			};
			parameters[0].Value = user_bh;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			// Runs the same query and mapping as the one-argument constructor, but on an existing
			// instance: when no row matches, the previous values remain.
			if(ds.Tables[0].Rows.Count>0)
			{
				this.user_bh=ds.Tables[0].Rows[0]["user_bh"].ToString();
				this.user_mc=ds.Tables[0].Rows[0]["user_mc"].ToString();
				this.user_pass=ds.Tables[0].Rows[0]["user_pass"].ToString();
				this.user_srzw=ds.Tables[0].Rows[0]["user_srzw"].ToString();
				if(ds.Tables[0].Rows[0]["user_djsj"].ToString()!="")
				{
					this.user_djsj=DateTime.Parse(ds.Tables[0].Rows[0]["user_djsj"].ToString());
				}
				this.user_dqqx=ds.Tables[0].Rows[0]["user_dqqx"].ToString();
			}
		}

        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [user_bh],[user_djsj],[user_dqqx],[user_mc],[user_pass],[user_srzw] ");
            strSql.Append(" FROM Users ");
            // The filter is appended verbatim after WHERE. Empty or whitespace returns all users,
            // null throws at Trim, and the returned columns include user_pass.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

		#endregion  ExtensionMethod
	}
}
