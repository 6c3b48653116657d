/*
 * Maps rows of the tmbmsz table, keyed by an integer id that the database generates on insert. The
 * id constructor loads one row. Exists checks for an id without loading it. Add inserts the four
 * data columns and returns the new id, and Update writes them back for the instance's id. GetList
 * returns rows sorted by content and includes a cmz_id column that the properties do not carry.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	/// <summary>
	/// tmbmsz:实体类
	/// </summary>
	public class tmbmsz
	{
		public tmbmsz()
		{}
		#region Model
		private int _id;
		private string _gz;
		private string _sxmc;
		private string _content;
		private string _code;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string gz
		{
			set{ _gz=value;}
			get{return _gz;}
		}
		public string sxmc
		{
			set{ _sxmc=value;}
			get{return _sxmc;}
		}
		public string content
		{
			set{ _content=value;}
			get{return _content;}
		}
		public string code
		{
			set{ _code=value;}
			get{return _code;}
		}
		#endregion Model
		/// <summary>
		/// Loads the first row with this id. With no match, all properties stay at their defaults
		/// and id stays 0.
		/// </summary>
		public tmbmsz(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,gz,sxmc,content,code ");
			strSql.Append(" FROM tmbmsz ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				// An empty string here means a NULL column, so the parse is skipped rather than
				// letting int.Parse throw.
				if(ds.Tables[0].Rows[0]["id"].ToString()!="")
				{
					this.id=int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
				this.gz=ds.Tables[0].Rows[0]["gz"].ToString();
				this.sxmc=ds.Tables[0].Rows[0]["sxmc"].ToString();
				this.content=ds.Tables[0].Rows[0]["content"].ToString();
				this.code=ds.Tables[0].Rows[0]["code"].ToString();
			}
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// The query yields the number of rows with this id, and DbHelperSQL.Exists turns that
			// count into the result.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tmbmsz");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add()
		{
			// id is left out of the insert. "select @@IDENTITY", sent in the same batch, returns
			// the value the database generated for it. The instance's own id is neither read nor
			// set, so callers must store the return value before calling Update.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tmbmsz(");
			strSql.Append("gz,sxmc,content,code)");
			strSql.Append(" values (");
			strSql.Append("@gz,@sxmc,@content,@code)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@gz", SqlDbType.NChar,20),
					new SqlParameter("@sxmc", SqlDbType.NChar,20),
					new SqlParameter("@content", SqlDbType.NChar,20),
					new SqlParameter("@code", SqlDbType.Char,10)};
			parameters[0].Value = gz;
			parameters[1].Value = sxmc;
			parameters[2].Value = content;
			parameters[3].Value = code;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			// A null result returns 0. Otherwise Convert.ToInt32 turns the numeric identity, for
			// example 42, into the int 42.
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
			// Needs id set first, either from the id constructor or from Add's return value. With
			// the default 0, the where clause matches only a row whose id is 0. id itself is never
			// changed.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tmbmsz set ");
			strSql.Append("gz=@gz,");
			strSql.Append("sxmc=@sxmc,");
			strSql.Append("content=@content,");
			strSql.Append("code=@code");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@gz", SqlDbType.NChar,20),
					new SqlParameter("@sxmc", SqlDbType.NChar,20),
					new SqlParameter("@content", SqlDbType.NChar,20),
					new SqlParameter("@code", SqlDbType.Char,10)};
			parameters[0].Value = id;
			parameters[1].Value = gz;
			parameters[2].Value = sxmc;
			parameters[3].Value = content;
			parameters[4].Value = code;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tmbmsz ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// strWhere goes between the from clause and the order by, so it must be a bare
			// condition with no ORDER BY of its own. An empty or whitespace-only string lists all
			// rows sorted by content ascending, and a null argument throws at Trim.
			StringBuilder strSql=new StringBuilder();
			// rtrim removes the trailing spaces of the fixed-width content column. cmz_id is
			// returned only in the DataSet and has no matching property.
			strSql.Append("select id, gz,sxmc,rtrim(content) as content,[code],[cmz_id] ");
			strSql.Append(" FROM tmbmsz  ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by content ASC");
			return DbHelperSQL.Query(strSql.ToString());
		}

	}
}
