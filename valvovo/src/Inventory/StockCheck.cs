/*
 * Holds one row of the pdb table and moves it to and from SQL Server through DbHelperSQL. The
 * constructor that takes a check number fills the properties from the matching row. Add and Update
 * read the current property values, so the properties must be set or loaded before either is
 * called. Delete and GetList use only their arguments and leave the instance's state untouched.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	/// <summary>
	/// StockCheck
	/// </summary>
	public class StockCheck
	{
		#region Model
		/// <summary>
		/// Each backing field is named after the pdb column it maps to in every statement below.
		/// </summary>
		private string _pddh;
		private int _kcsl;
		private int _pdsl;
		private int _py;
		/// <summary>
		/// Nullable, so a check with no time can be represented; the numeric fields default to 0
		/// instead.
		/// </summary>
		private DateTime? _pdsj;
		private string _ckmc;
		private string _czy;
		public string CheckNumber
		{
			set{ _pddh=value;}
			get{return _pddh;}
		}
		public int StockQuantity
		{
			set{ _kcsl=value;}
			get{return _kcsl;}
		}
		public int CountedQuantity
		{
			set{ _pdsl=value;}
			get{return _pdsl;}
		}
		/// <summary>
		/// Stored and sent as given; nothing in this class computes it from StockQuantity and
		/// CountedQuantity.
		/// </summary>
		public int Difference
		{
			set{ _py=value;}
			get{return _py;}
		}
		/// <summary>
		/// 盘点时间
		/// </summary>
		public DateTime? CheckTime
		{
			set{ _pdsj=value;}
			get{return _pdsj;}
		}
		public string WarehouseName
		{
			set{ _ckmc=value;}
			get{return _ckmc;}
		}
		public string OperatorName
		{
			set{ _czy=value;}
			get{return _czy;}
		}
		#endregion Model

		#region  构造函数

		public StockCheck()
		{}

		/// <summary>
		/// Loads the record whose pddh equals the argument; if no row matches, every property keeps
		/// its default (null strings, zeros, null time).
		/// </summary>
		public StockCheck(string pddh)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select pddh,kcsl,pdsl,py,pdsj,ckmc,czy ");
			strSql.Append(" FROM pdb ");
			strSql.Append(" where pddh=@pddh ");
			SqlParameter[] parameters = {
					new SqlParameter("@pddh", SqlDbType.NVarChar,50)			};
			parameters[0].Value = pddh;
	
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				this.CheckNumber=ds.Tables[0].Rows[0]["pddh"].ToString();
				// A NULL column arrives as DBNull, whose ToString() is empty, so each numeric
				// field is parsed only when a value exists; a NULL kcsl, for example, leaves
				// StockQuantity at 0.
				if(ds.Tables[0].Rows[0]["kcsl"].ToString()!="")
				{
					this.StockQuantity=int.Parse(ds.Tables[0].Rows[0]["kcsl"].ToString());
				}
				if(ds.Tables[0].Rows[0]["pdsl"].ToString()!="")
				{
					this.CountedQuantity=int.Parse(ds.Tables[0].Rows[0]["pdsl"].ToString());
				}
				if(ds.Tables[0].Rows[0]["py"].ToString()!="")
				{
					this.Difference=int.Parse(ds.Tables[0].Rows[0]["py"].ToString());
				}
				if(ds.Tables[0].Rows[0]["pdsj"].ToString()!="")
				{
					// The time is turned into text and parsed back using the current culture's
					// rules.
					this.CheckTime=DateTime.Parse(ds.Tables[0].Rows[0]["pdsj"].ToString());
				}
				// Text columns are copied even when NULL, which gives an empty string rather than
				// null.
				this.WarehouseName=ds.Tables[0].Rows[0]["ckmc"].ToString();
				this.OperatorName=ds.Tables[0].Rows[0]["czy"].ToString();
			}
		}
		#endregion  构造函数

		#region  成员方法

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void  Add()
		{
			// Inserts a new pdb row from all seven properties, with CheckNumber as the key.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into pdb(");
			strSql.Append("pddh,kcsl,pdsl,py,pdsj,ckmc,czy)");
			strSql.Append(" values (");
			strSql.Append("@pddh,@kcsl,@pdsl,@py,@pdsj,@ckmc,@czy)");
			SqlParameter[] parameters = {
					new SqlParameter("@pddh", SqlDbType.NVarChar,50),
					new SqlParameter("@kcsl", SqlDbType.Int,4),
					new SqlParameter("@pdsl", SqlDbType.Int,4),
					new SqlParameter("@py", SqlDbType.Int,4),
					new SqlParameter("@pdsj", SqlDbType.DateTime),
					new SqlParameter("@ckmc", SqlDbType.NVarChar,50),
					new SqlParameter("@czy", SqlDbType.NVarChar,50)};
			parameters[0].Value = CheckNumber;
			parameters[1].Value = StockQuantity;
			parameters[2].Value = CountedQuantity;
			parameters[3].Value = Difference;
			parameters[4].Value = CheckTime;
			parameters[5].Value = WarehouseName;
			parameters[6].Value = OperatorName;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			// Rewrites every column except pddh on the row whose pddh equals CheckNumber; the key
			// itself is never changed here, and if no row matches, the statement changes nothing.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update pdb set ");
			strSql.Append("kcsl=@kcsl,");
			strSql.Append("pdsl=@pdsl,");
			strSql.Append("py=@py,");
			strSql.Append("pdsj=@pdsj,");
			strSql.Append("ckmc=@ckmc,");
			strSql.Append("czy=@czy");
			strSql.Append(" where pddh=@pddh ");
			SqlParameter[] parameters = {
					new SqlParameter("@pddh", SqlDbType.NVarChar,50),
					new SqlParameter("@kcsl", SqlDbType.Int,4),
					new SqlParameter("@pdsl", SqlDbType.Int,4),
					new SqlParameter("@py", SqlDbType.Int,4),
					new SqlParameter("@pdsj", SqlDbType.DateTime),
					new SqlParameter("@ckmc", SqlDbType.NVarChar,50),
					new SqlParameter("@czy", SqlDbType.NVarChar,50)};
			parameters[0].Value = CheckNumber;
			parameters[1].Value = StockQuantity;
			parameters[2].Value = CountedQuantity;
			parameters[3].Value = Difference;
			parameters[4].Value = CheckTime;
			parameters[5].Value = WarehouseName;
			parameters[6].Value = OperatorName;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string pddh)
		{
			
			// Removes the row with the given check number, regardless of this instance's
			// CheckNumber.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from pdb ");
			strSql.Append(" where pddh=@pddh ");
			SqlParameter[] parameters = {
					new SqlParameter("@pddh", SqlDbType.NVarChar,50)			};
			parameters[0].Value = pddh;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM pdb ");
			// strWhere is appended verbatim after WHERE, so it must be a complete condition on
			// pdb's columns; empty or whitespace text returns every row, and null throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		#endregion  成员方法
	}
}
