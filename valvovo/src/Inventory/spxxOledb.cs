/*
 * Maps one product row of the spxx table and writes it through DbHelperOleDb. Add inserts every
 * property as a new row. Update rewrites the row found by its previous code, which lets the
 * product code itself change. Both build their parameter arrays in placeholder order, because
 * OleDb binds parameters by position rather than by name. GetList reads back a trimmed subset of
 * the columns, and Delete removes by code; neither uses the instance's properties.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
namespace valvovo.Inventory
{
	/// <summary>
	/// spxx
	/// </summary>
	public class spxxOledb
	{
		#region Model
		/// <summary>
		/// Each field is written to the spxx column of the same name in Add and Update.
		/// </summary>
		private string _spbm;
		private string _pp;
		private string _kh;
		private string _lb;
		private string _cm;
		private string _sb;
		private string _xb;
		private string _jj;
		private string _year;
		private string _spms;
		/// <summary>
		/// Prices are decimal and default to 0 when never set, so Add stores an unset price as 0,
		/// not NULL.
		/// </summary>
		private decimal _lsj;
		private decimal _pfj;
		private decimal _jhj;
		private decimal _tj;
		private decimal _cbj;
		/// <summary>
		/// 商品编码
		/// </summary>
		public string ProductCode
		{
			set{ _spbm=value;}
			get{return _spbm;}
		}
		/// <summary>
		/// 品牌
		/// </summary>
		public string Brand
		{
			set{ _pp=value;}
			get{return _pp;}
		}
		/// <summary>
		/// 款号
		/// </summary>
		public string StyleNumber
		{
			set{ _kh=value;}
			get{return _kh;}
		}
		/// <summary>
		/// 类别
		/// </summary>
		public string Category
		{
			set{ _lb=value;}
			get{return _lb;}
		}
		/// <summary>
		/// 颜色
		/// </summary>
		public string Colour
		{
			set{ _cm=value;}
			get{return _cm;}
		}
		/// <summary>
		/// 货号
		/// </summary>
		public string Model
		{
			set{ _sb=value;}
			get{return _sb;}
		}
		/// <summary>
		/// 大小
		/// </summary>
		public string Size
		{
			set{ _xb=value;}
			get{return _xb;}
		}
		/// <summary>
		/// 季节
		/// </summary>
		public string Season
		{
			set{ _jj=value;}
			get{return _jj;}
		}
		/// <summary>
		/// 款年份
		/// </summary>
		public string Year
		{
			set{ _year=value;}
			get{return _year;}
		}
		/// <summary>
		/// 商品描述
		/// </summary>
		public string ProductName
		{
			set{ _spms=value;}
			get{return _spms;}
		}
		/// <summary>
		/// 零售价
		/// </summary>
		public decimal RetailPrice
		{
			set{ _lsj=value;}
			get{return _lsj;}
		}
		/// <summary>
		/// 批发价
		/// </summary>
		public decimal WholesalePrice
		{
			set{ _pfj=value;}
			get{return _pfj;}
		}
		/// <summary>
		/// 进货价
		/// </summary>
		public decimal PurchasePrice
		{
			set{ _jhj=value;}
			get{return _jhj;}
		}
		/// <summary>
		/// 统价
		/// </summary>
		public decimal TagPrice
		{
			set{ _tj=value;}
			get{return _tj;}
		}
		/// <summary>
		/// 成本价
		/// </summary>
		public decimal CostPrice
		{
			set{ _cbj=value;}
			get{return _cbj;}
		}
		#endregion Model

		#region  方法

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into spxx(");
			// year is bracketed so the provider reads it as a column name.
			strSql.Append("spbm,pp,kh,lb,cm,sb,xb,jj,[year],spms,lsj,pfj,jhj,tj,cbj)");
			strSql.Append(" values (");
			strSql.Append("@spbm,@pp,@kh,@lb,@cm,@sb,@xb,@jj,@year,@spms,@lsj,@pfj,@jhj,@tj,@cbj)");
			// OleDb ignores these names and binds by position, so each entry must keep the place
			// of its placeholder in the VALUES list.
			OleDbParameter[] parameters = {
					new OleDbParameter("@spbm", OleDbType.VarChar,20),
					new OleDbParameter("@pp", OleDbType.VarChar,20),
					new OleDbParameter("@kh", OleDbType.VarChar,20),
					new OleDbParameter("@lb", OleDbType.VarChar,50),
					new OleDbParameter("@cm", OleDbType.VarChar,20),
					new OleDbParameter("@sb", OleDbType.VarChar,50),
					new OleDbParameter("@xb", OleDbType.VarChar,10),
					new OleDbParameter("@jj", OleDbType.VarChar,10),
					new OleDbParameter("@year", OleDbType.VarChar,10),
					new OleDbParameter("@spms", OleDbType.VarChar,50),
					new OleDbParameter("@lsj", OleDbType.Decimal),
					new OleDbParameter("@pfj", OleDbType.Decimal),
					new OleDbParameter("@jhj", OleDbType.Decimal),
					new OleDbParameter("@tj", OleDbType.Decimal),
					new OleDbParameter("@cbj", OleDbType.Decimal)};
			parameters[0].Value = ProductCode;
			parameters[1].Value = Brand;
			parameters[2].Value = StyleNumber;
			parameters[3].Value = Category;
			parameters[4].Value = Colour;
			parameters[5].Value = Model;
			parameters[6].Value = Size;
			parameters[7].Value = Season;
			parameters[8].Value = Year;
			parameters[9].Value = ProductName;
			parameters[10].Value = RetailPrice;
			parameters[11].Value = WholesalePrice;
			parameters[12].Value = PurchasePrice;
			parameters[13].Value = TagPrice;
			parameters[14].Value = CostPrice;

			// Returns whatever DbHelperOleDb.ExecuteSql reports for the insert.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(string od_sptm)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update spxx set ");
			// spbm is in the SET list, so a product can be recoded: with od_sptm "A100" and
			// ProductCode "A200", the row keyed A100 is afterwards keyed A200.
			strSql.Append("spbm=@spbm,");
			strSql.Append("pp=@pp,");
			strSql.Append("kh=@kh,");
			strSql.Append("lb=@lb,");
			strSql.Append("cm=@cm,");
			strSql.Append("sb=@sb,");
			strSql.Append("xb=@xb,");
			strSql.Append("jj=@jj,");
			strSql.Append("[year]=@year,");
			strSql.Append("spms=@spms,");
			strSql.Append("lsj=@lsj,");
			strSql.Append("pfj=@pfj,");
			strSql.Append("jhj=@jhj,");
			strSql.Append("tj=@tj,");
			strSql.Append("cbj=@cbj");
			// The row is found by od_sptm, the code it has before this call, not by ProductCode.
			strSql.Append(" where spbm=@od_sptm ");
			// Sixteen entries: the fifteen SET values in SET order, then od_sptm for the WHERE
			// clause, to match positional binding.
			OleDbParameter[] parameters = {
					new OleDbParameter("@spbm", OleDbType.VarChar,20),
					new OleDbParameter("@pp", OleDbType.VarChar,20),
					new OleDbParameter("@kh", OleDbType.VarChar,20),
					new OleDbParameter("@lb", OleDbType.VarChar,50),
					new OleDbParameter("@cm", OleDbType.VarChar,20),
					new OleDbParameter("@sb", OleDbType.VarChar,50),
					new OleDbParameter("@xb", OleDbType.VarChar,10),
					new OleDbParameter("@jj", OleDbType.VarChar,10),
					new OleDbParameter("@year", OleDbType.VarChar,10),
					new OleDbParameter("@spms", OleDbType.VarChar,50),
					new OleDbParameter("@lsj", OleDbType.Decimal),
					new OleDbParameter("@pfj", OleDbType.Decimal),
					new OleDbParameter("@jhj", OleDbType.Decimal),
					new OleDbParameter("@tj", OleDbType.Decimal),
					new OleDbParameter("@cbj", OleDbType.Decimal),
					new OleDbParameter("@od_sptm", OleDbType.VarChar,50)};
			parameters[0].Value = ProductCode;
			parameters[1].Value = Brand;
			parameters[2].Value = StyleNumber;
			parameters[3].Value = Category;
			parameters[4].Value = Colour;
			parameters[5].Value = Model;
			parameters[6].Value = Size;
			parameters[7].Value = Season;
			parameters[8].Value = Year;
			parameters[9].Value = ProductName;
			parameters[10].Value = RetailPrice;
			parameters[11].Value = WholesalePrice;
			parameters[12].Value = PurchasePrice;
			parameters[13].Value = TagPrice;
			parameters[14].Value = CostPrice;
			// A null old code is sent as an empty string, which matches only a row whose spbm is
			// empty.
			parameters[15].Value = od_sptm ?? "";

			// The return value comes straight from DbHelperOleDb.ExecuteSql, as in Add.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string spbm)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from spxx ");
			// Deletes by the code given, not by ProductCode.
			strSql.Append(" where spbm=@spbm ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@spbm", OleDbType.VarChar,50)			};
			parameters[0].Value = spbm;

			DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// Selects id, the descriptive columns and lsj; pfj, jhj, tj and cbj are not returned.
			// rtrim strips trailing spaces from each text column before it reaches the DataSet.
			strSql.Append("select id,rtrim(spbm) as spbm,rtrim(pp) as pp,rtrim(kh) as kh,rtrim(lb) as lb,rtrim(cm) as cm,rtrim(sb) as sb,rtrim(xb) as xb,rtrim(jj) as jj, year,rtrim(spms) as spms, lsj ");
			strSql.Append(" FROM spxx ");
			if(strWhere.Trim()!="")
			{
				// strWhere is appended verbatim after WHERE; blank text returns every row.
				strSql.Append(" where "+strWhere);
			}
            // Rows come back with the highest id first.
            strSql.Append(" order by id desc  ");
			return DbHelperOleDb.Query(strSql.ToString());
		}

		#endregion  方法
	}
}
