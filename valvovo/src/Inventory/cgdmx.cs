/*
 * Maps rows of the cgdmx table to an object with one property per column, and holds its own SQL
 * for reading, inserting, updating, deleting and listing those rows. The constructor that takes
 * cgdh fills the properties from a matching row. Add and Update write the current property values
 * back, so an edit is usually load, change properties, then Update. Single-row methods bind typed
 * SqlParameters by array position. The two list methods splice a caller-written condition into the
 * SQL text and return the DataSet from DbHelperSQL.Query as it comes.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	/// <summary>
	/// cgdmx:实体类
	/// </summary>
	public class cgdmx
	{
		/// <summary>
		/// Leaves all fields at their defaults: null strings, zero numbers and DateTime.MinValue
		/// for cgrq. Set the properties before calling Add.
		/// </summary>
		public cgdmx()
		{}
		#region Model
		private string _cgdh;
		private string _spbm;
		private string _kh;
		private int _sl;
		private DateTime _cgrq;
		private decimal _jhj;
		private decimal _lsj;
		private decimal _pfj;
		private decimal _je;
		private string _ghsmc;
		private int _ghs_id;
		private int _flag;
		private string _bz;
		private string _ckmc;
		private string _zt;
		public string cgdh
		{
			set{ _cgdh=value;}
			get{return _cgdh;}
		}
		public string spbm
		{
			set{ _spbm=value;}
			get{return _spbm;}
		}
		public string kh
		{
			set{ _kh=value;}
			get{return _kh;}
		}
		public int sl
		{
			set{ _sl=value;}
			get{return _sl;}
		}
		public DateTime cgrq
		{
			set{ _cgrq=value;}
			get{return _cgrq;}
		}
		public decimal jhj
		{
			set{ _jhj=value;}
			get{return _jhj;}
		}
		public decimal lsj
		{
			set{ _lsj=value;}
			get{return _lsj;}
		}
		public decimal pfj
		{
			set{ _pfj=value;}
			get{return _pfj;}
		}
		public decimal je
		{
			set{ _je=value;}
			get{return _je;}
		}
		public string ghsmc
		{
			set{ _ghsmc=value;}
			get{return _ghsmc;}
		}
		public int ghs_id
		{
			set{ _ghs_id=value;}
			get{return _ghs_id;}
		}
		public int flag
		{
			set{ _flag=value;}
			get{return _flag;}
		}
		public string bz
		{
			set{ _bz=value;}
			get{return _bz;}
		}
		public string ckmc
		{
			set{ _ckmc=value;}
			get{return _ckmc;}
		}
		public string zt
		{
			set{ _zt=value;}
			get{return _zt;}
		}
		#endregion Model
		/// <summary>
		/// Copies the first row with this cgdh into the properties. When no row matches, the object
		/// stays as the parameterless constructor leaves it.
		/// </summary>
		public cgdmx(string cgdh)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select cgdh,spbm,kh,sl,cgrq,jhj,lsj,pfj,je,ghsmc,ghs_id,flag,bz,ckmc,zt ");
			strSql.Append(" FROM cgdmx ");
			strSql.Append(" where cgdh=@cgdh ");
			SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NChar,20)			};
			parameters[0].Value = cgdh;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			// Only row 0 is read, even when several rows share the same cgdh.
			if(ds.Tables[0].Rows.Count>0)
			{
				this.cgdh=ds.Tables[0].Rows[0]["cgdh"].ToString();
				this.spbm=ds.Tables[0].Rows[0]["spbm"].ToString();
				this.kh=ds.Tables[0].Rows[0]["kh"].ToString();
				// A NULL column comes back as DBNull, whose ToString is empty. This check then
				// skips int.Parse, which would otherwise throw, and the field keeps its default.
				// The same guard protects every numeric and date column below.
				if(ds.Tables[0].Rows[0]["sl"].ToString()!="")
				{
					this.sl=int.Parse(ds.Tables[0].Rows[0]["sl"].ToString());
				}
				if(ds.Tables[0].Rows[0]["cgrq"].ToString()!="")
				{
					this.cgrq=DateTime.Parse(ds.Tables[0].Rows[0]["cgrq"].ToString());
				}
				if(ds.Tables[0].Rows[0]["jhj"].ToString()!="")
				{
					this.jhj=decimal.Parse(ds.Tables[0].Rows[0]["jhj"].ToString());
				}
				if(ds.Tables[0].Rows[0]["lsj"].ToString()!="")
				{
					this.lsj=decimal.Parse(ds.Tables[0].Rows[0]["lsj"].ToString());
				}
				if(ds.Tables[0].Rows[0]["pfj"].ToString()!="")
				{
					this.pfj=decimal.Parse(ds.Tables[0].Rows[0]["pfj"].ToString());
				}
				if(ds.Tables[0].Rows[0]["je"].ToString()!="")
				{
					this.je=decimal.Parse(ds.Tables[0].Rows[0]["je"].ToString());
				}
				// String columns are copied without a check, so a NULL becomes an empty string
				// rather than null.
				this.ghsmc=ds.Tables[0].Rows[0]["ghsmc"].ToString();
				if(ds.Tables[0].Rows[0]["ghs_id"].ToString()!="")
				{
					this.ghs_id=int.Parse(ds.Tables[0].Rows[0]["ghs_id"].ToString());
				}
				if(ds.Tables[0].Rows[0]["flag"].ToString()!="")
				{
					this.flag=int.Parse(ds.Tables[0].Rows[0]["flag"].ToString());
				}
				this.bz=ds.Tables[0].Rows[0]["bz"].ToString();
				this.ckmc=ds.Tables[0].Rows[0]["ckmc"].ToString();
				this.zt=ds.Tables[0].Rows[0]["zt"].ToString();
			}
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			// Inserts all fifteen columns, including cgdh, so the caller supplies the key value.
			// Each value is bound to the parameter at the same index in the array. Adding or
			// reordering an entry in the array shifts every later assignment.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into cgdmx(");
			strSql.Append("cgdh,spbm,kh,sl,cgrq,jhj,lsj,pfj,je,ghsmc,ghs_id,flag,bz,ckmc,zt)");
			strSql.Append(" values (");
			strSql.Append("@cgdh,@spbm,@kh,@sl,@cgrq,@jhj,@lsj,@pfj,@je,@ghsmc,@ghs_id,@flag,@bz,@ckmc,@zt)");
			SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NChar,20),
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@kh", SqlDbType.Char,20),
					new SqlParameter("@sl", SqlDbType.Int,4),
					new SqlParameter("@cgrq", SqlDbType.DateTime),
					new SqlParameter("@jhj", SqlDbType.Money,8),
					new SqlParameter("@lsj", SqlDbType.Money,8),
					new SqlParameter("@pfj", SqlDbType.Money,8),
					new SqlParameter("@je", SqlDbType.Money,8),
					new SqlParameter("@ghsmc", SqlDbType.NVarChar,50),
					new SqlParameter("@ghs_id", SqlDbType.Int,4),
					new SqlParameter("@flag", SqlDbType.TinyInt,1),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@zt", SqlDbType.Char,10)};
			parameters[0].Value = cgdh;
			parameters[1].Value = spbm;
			parameters[2].Value = kh;
			parameters[3].Value = sl;
			// cgrq must be set before this runs. The default DateTime.MinValue is earlier than
			// 1753-01-01, the lowest value a SQL datetime can hold, so the insert would fail.
			parameters[4].Value = cgrq;
			parameters[5].Value = jhj;
			parameters[6].Value = lsj;
			parameters[7].Value = pfj;
			parameters[8].Value = je;
			parameters[9].Value = ghsmc;
			parameters[10].Value = ghs_id;
			// flag is declared as TinyInt, so only values from 0 to 255 fit, although the property
			// is an int.
			parameters[11].Value = flag;
			parameters[12].Value = bz;
			parameters[13].Value = ckmc;
			parameters[14].Value = zt;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			// Overwrites every column of every row whose cgdh equals the current cgdh. The key is
			// assigned to itself, so this cannot rename a row; a changed cgdh just targets
			// different rows.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update cgdmx set ");
			strSql.Append("cgdh=@cgdh,");
			strSql.Append("spbm=@spbm,");
			strSql.Append("kh=@kh,");
			strSql.Append("sl=@sl,");
			strSql.Append("cgrq=@cgrq,");
			strSql.Append("jhj=@jhj,");
			strSql.Append("lsj=@lsj,");
			strSql.Append("pfj=@pfj,");
			strSql.Append("je=@je,");
			strSql.Append("ghsmc=@ghsmc,");
			strSql.Append("ghs_id=@ghs_id,");
			strSql.Append("flag=@flag,");
			strSql.Append("bz=@bz,");
			strSql.Append("ckmc=@ckmc,");
			strSql.Append("zt=@zt");
			strSql.Append(" where cgdh=@cgdh ");
			SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NChar,20),
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@kh", SqlDbType.Char,20),
					new SqlParameter("@sl", SqlDbType.Int,4),
					new SqlParameter("@cgrq", SqlDbType.DateTime),
					new SqlParameter("@jhj", SqlDbType.Money,8),
					new SqlParameter("@lsj", SqlDbType.Money,8),
					new SqlParameter("@pfj", SqlDbType.Money,8),
					new SqlParameter("@je", SqlDbType.Money,8),
					new SqlParameter("@ghsmc", SqlDbType.NVarChar,50),
					new SqlParameter("@ghs_id", SqlDbType.Int,4),
					new SqlParameter("@flag", SqlDbType.TinyInt,1),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@zt", SqlDbType.Char,10)};
			parameters[0].Value = cgdh;
			parameters[1].Value = spbm;
			parameters[2].Value = kh;
			parameters[3].Value = sl;
			parameters[4].Value = cgrq;
			parameters[5].Value = jhj;
			parameters[6].Value = lsj;
			parameters[7].Value = pfj;
			parameters[8].Value = je;
			parameters[9].Value = ghsmc;
			parameters[10].Value = ghs_id;
			parameters[11].Value = flag;
			parameters[12].Value = bz;
			parameters[13].Value = ckmc;
			parameters[14].Value = zt;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string cgdh)
		{
			
			// Deletes by the argument, not by this instance's cgdh. It removes every row that
			// matches and leaves the instance's properties unchanged.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from cgdmx ");
			strSql.Append(" where cgdh=@cgdh ");
			SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NChar,20)			};
			parameters[0].Value = cgdh;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// strWhere is appended word for word after " where ", so it must be a complete SQL
			// condition. An empty or whitespace-only string returns the whole table. A null
			// argument throws at Trim.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM cgdmx ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
        /// <summary>
        /// 获得数据列表查询退货明细表
        /// </summary>
        public DataSet GetListTHMX(string strWhere)
        {
            // Joins each cgdmx row to the spxx row with the same spbm. A cgdmx row with no
            // matching spxx row is left out. The query already has a where clause, so strWhere is
            // added with " and ". Any column name in it that exists in both tables needs the a. or
            // b. prefix.
            StringBuilder strSql = new StringBuilder();
            // kcje is a.sl times b.jhj, the price from spxx rather than the jhj on the cgdmx row.
            // For example, sl 3 and b.jhj 120.00 give kcje 360.00. rtrim removes trailing spaces
            // from the fixed-width char columns.
            strSql.Append("select a.cgdh, rtrim(a.[spbm]) as spbm,a.[sl],a.[cgrq],a.[lsj],a.[pfj],a.[ckmc],b.[spbm],rtrim(b.[pp]) as pp,rtrim(b.[kh]) as kh,b.[lb],rtrim(b.[cm]) as cm,b.[sb],b.[xb],b.[jj],b.[year],b.[spms],b.jhj,a.sl*b.jhj as kcje ");
            strSql.Append(" FROM cgdmx a,spxx b where a.spbm=b.spbm ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
	}
}
