/*
 * Maps one row of the wpdsp table, which holds a product's descriptive columns, a warehouse stock
 * quantity and a pd flag, and moves it through DbHelperOleDb. The constructor that takes a code
 * loads the matching row into the properties. Add and Update write the current property values
 * back, so the properties must be filled first. updatepd sets only the flag for one code without
 * loading anything, Delete removes one code, DeleteAll clears the table, and GetList returns raw
 * rows under a condition the caller supplies.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
namespace valvovo.Inventory
{
	/// <summary>
	/// wpdspOledb
	/// </summary>
	public class wpdspOledb
	{
		private string _spbm;
		private string _pp;
		private string _lb;
		private string _kh;
		private string _sb;
		private string _cm;
		private int _kcsl;
		private string _ckmc;
		private string _spms;
        /// <summary>
        /// Backs IsCounted and is stored in the boolean pd column.
        /// </summary>
        private bool _pd;
        /// <summary>
        /// Leaves every property at its default, ready to be filled for Add.
        /// </summary>
        public wpdspOledb()
		{}
		#region Model
		public string ProductCode
		{
			set{ _spbm=value;}
			get{return _spbm;}
		}
		public string Brand
		{
			set{ _pp=value;}
			get{return _pp;}
		}
		public string Category
		{
			set{ _lb=value;}
			get{return _lb;}
		}
		public string StyleNumber
		{
			set{ _kh=value;}
			get{return _kh;}
		}
		public string Model
		{
			set{ _sb=value;}
			get{return _sb;}
		}
		public string Colour
		{
			set{ _cm=value;}
			get{return _cm;}
		}
		/// <summary>
		/// Holds kcsl; the constructor sets it from the loaded row only when the column is not
		/// NULL.
		/// </summary>
		public int StockQuantity
		{
			set{ _kcsl=value;}
			get{return _kcsl;}
		}
		public string WarehouseName
		{
			set{ _ckmc=value;}
			get{return _ckmc;}
		}
		public string ProductName
		{
			set{ _spms=value;}
			get{return _spms;}
		}
		public bool IsCounted
		{
			set{ _pd=value;}
			get{return _pd;}
		}
		#endregion Model

		#region  构造函数

		/// <summary>
		/// Reads the first row whose spbm equals the argument; with no match, strings stay null,
		/// StockQuantity stays 0 and IsCounted stays false.
		/// </summary>
		public wpdspOledb(string spbm)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select spbm,pp,lb,kh,sb,cm,kcsl,ckmc,spms,pd ");
			strSql.Append(" FROM wpdsp ");
			strSql.Append(" where spbm=@spbm ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@spbm", OleDbType.VarChar,50)			};
			parameters[0].Value = spbm;
	
			DataSet ds=DbHelperOleDb.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				this.ProductCode=ds.Tables[0].Rows[0]["spbm"].ToString();
				this.Brand=ds.Tables[0].Rows[0]["pp"].ToString();
				this.Category=ds.Tables[0].Rows[0]["lb"].ToString();
				this.StyleNumber=ds.Tables[0].Rows[0]["kh"].ToString();
				this.Model=ds.Tables[0].Rows[0]["sb"].ToString();
				this.Colour=ds.Tables[0].Rows[0]["cm"].ToString();
				// A NULL kcsl reads as an empty string and leaves StockQuantity at 0 instead of
				// reaching int.Parse.
				if(ds.Tables[0].Rows[0]["kcsl"].ToString()!="")
				{
					this.StockQuantity=int.Parse(ds.Tables[0].Rows[0]["kcsl"].ToString());
				}
				this.WarehouseName=ds.Tables[0].Rows[0]["ckmc"].ToString();
				this.ProductName=ds.Tables[0].Rows[0]["spms"].ToString();
				// "1" or "True" (compared in lower case) gives true; any other non-empty text,
				// such as "0" or "False", gives false; NULL leaves the default false.
				if(ds.Tables[0].Rows[0]["pd"].ToString()!="")
				{
					if((ds.Tables[0].Rows[0]["pd"].ToString()=="1")||(ds.Tables[0].Rows[0]["pd"].ToString().ToLower()=="true"))
					{
						this.IsCounted=true;
					}
					else
					{
						this.IsCounted=false;
					}
				}
			}
		}
		#endregion  构造函数

		#region  成员方法

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void  Add()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into wpdsp(");
			strSql.Append("spbm,pp,lb,kh,sb,cm,kcsl,ckmc,spms,pd)");
			strSql.Append(" values (");
			strSql.Append("@spbm,@pp,@lb,@kh,@sb,@cm,@kcsl,@ckmc,@spms,@pd)");
			// OleDb binds by position, so the array keeps the column order of the VALUES list; pd
			// is sent as a Boolean.
			OleDbParameter[] parameters = {
					new OleDbParameter("@spbm", OleDbType.VarChar,20),
					new OleDbParameter("@pp", OleDbType.VarChar,50),
					new OleDbParameter("@lb", OleDbType.VarChar,50),
					new OleDbParameter("@kh", OleDbType.VarChar,50),
					new OleDbParameter("@sb", OleDbType.VarChar,50),
					new OleDbParameter("@cm", OleDbType.VarChar,50),
					new OleDbParameter("@kcsl", OleDbType.Integer,4),
					new OleDbParameter("@ckmc", OleDbType.VarChar,20),
					new OleDbParameter("@spms", OleDbType.VarChar,50),
					new OleDbParameter("@pd", OleDbType.Boolean,1)};
			parameters[0].Value = ProductCode;
			parameters[1].Value = Brand;
			parameters[2].Value = Category;
			parameters[3].Value = StyleNumber;
			parameters[4].Value = Model;
			parameters[5].Value = Colour;
			parameters[6].Value = StockQuantity;
			parameters[7].Value = WarehouseName;
			parameters[8].Value = ProductName;
			parameters[9].Value = IsCounted;

			DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			// Every column, spbm and pd included, is taken from the current properties; the SET
			// list and the parameter array follow the same order.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update wpdsp set ");
			strSql.Append("spbm=@spbm,");
			strSql.Append("pp=@pp,");
			strSql.Append("lb=@lb,");
			strSql.Append("kh=@kh,");
			strSql.Append("sb=@sb,");
			strSql.Append("cm=@cm,");
			strSql.Append("kcsl=@kcsl,");
			strSql.Append("ckmc=@ckmc,");
			strSql.Append("spms=@spms,");
			strSql.Append("pd=@pd");
			strSql.Append(" where spbm=@spbm ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@spbm", OleDbType.VarChar,20),
					new OleDbParameter("@pp", OleDbType.VarChar,50),
					new OleDbParameter("@lb", OleDbType.VarChar,50),
					new OleDbParameter("@kh", OleDbType.VarChar,50),
					new OleDbParameter("@sb", OleDbType.VarChar,50),
					new OleDbParameter("@cm", OleDbType.VarChar,50),
					new OleDbParameter("@kcsl", OleDbType.Integer,4),
					new OleDbParameter("@ckmc", OleDbType.VarChar,20),
					new OleDbParameter("@spms", OleDbType.VarChar,50),
					new OleDbParameter("@pd", OleDbType.Boolean,1)};
			parameters[0].Value = ProductCode;
			parameters[1].Value = Brand;
			parameters[2].Value = Category;
			parameters[3].Value = StyleNumber;
			parameters[4].Value = Model;
			parameters[5].Value = Colour;
			parameters[6].Value = StockQuantity;
			parameters[7].Value = WarehouseName;
			parameters[8].Value = ProductName;
			parameters[9].Value = IsCounted;

			DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void updatepd(bool pd,string bm)
        {
            // Changes only the pd flag on the rows whose spbm equals bm and leaves their other
            // columns as they are.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update  wpdsp set pd=@pd ");
            strSql.Append(" where spbm=@spbm ");
            // The flag comes first because @pd precedes @spbm in the statement and OleDb binds by
            // position.
            OleDbParameter[] parameters = {
					new OleDbParameter("@pd", OleDbType.Boolean,1),new OleDbParameter("@spbm", OleDbType.VarChar, 50)  };
            parameters[0].Value = pd;
            parameters[1].Value = bm;

            DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string spbm)
		{
			
			// Removes by the code given, regardless of ProductCode.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from wpdsp ");
			strSql.Append(" where spbm=@spbm ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@spbm", OleDbType.VarChar,50)			};
			parameters[0].Value = spbm;

			DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 删除全部数据
        /// </summary>
        public void DeleteAll()
        {

            StringBuilder strSql = new StringBuilder();
            // There is no WHERE clause, so every row of wpdsp is deleted.
            strSql.Append("delete from wpdsp ");

            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM wpdsp ");
			// strWhere is appended verbatim after WHERE; blank text returns all rows, and null
			// throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}
		#endregion  成员方法
	}
}
