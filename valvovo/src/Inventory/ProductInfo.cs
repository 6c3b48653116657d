/*
 * Maps a product row of table spxx onto an object and back, and also reads stock rows from table
 * kcsp joined to spxx. The constructor that takes a key loads one row into the properties. Add
 * then inserts those property values, and Update writes them over the row found by an old key. The
 * list methods return DataSets whose filter is caller-supplied SQL text. Every statement goes
 * through the static DbHelperSQL helper, and the only state is the instance fields behind the
 * properties.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{

	/// <summary>
	/// 商品信息
	/// </summary>
    public class ProductInfo
    {

        /// <summary>
        /// Backing fields for the string columns. Each is null until set, and the loading
        /// constructor fills each with the column text, which is an empty string for a database
        /// null.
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
        /// Price fields. They stay 0 when the loading constructor finds no row or a null column,
        /// because it skips the parse in those cases.
        /// </summary>
        private decimal _lsj;
        private decimal _pfj;
        private decimal _jhj;
        private decimal _tj;
        private decimal _cbj;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductInfo()
        { }
        /// <summary>
        /// spbm
        /// </summary>
        public string ProductCode
        {
            set { _spbm = value; }
            get { return _spbm; }
        }
        /// <summary>
        /// pp
        /// </summary>
        public string Brand
        {
            set { _pp = value; }
            get { return _pp; }
        }
        /// <summary>
        /// kh
        /// </summary>
        public string StyleNumber
        {
            set { _kh = value; }
            get { return _kh; }
        }
        /// <summary>
        /// lb
        /// </summary>
        public string Category
        {
            set { _lb = value; }
            get { return _lb; }
        }
        /// <summary>
        /// cm
        /// </summary>
        public string Maker
        {
            set { _cm = value; }
            get { return _cm; }
        }
        /// <summary>
        /// sb
        /// </summary>
        public string Series
        {
            set { _sb = value; }
            get { return _sb; }
        }
        /// <summary>
        /// xb
        /// </summary>
        public string Gender
        {
            set { _xb = value; }
            get { return _xb; }
        }
        /// <summary>
        /// jj
        /// </summary>
        public string Season
        {
            set { _jj = value; }
            get { return _jj; }
        }
        /// <summary>
        /// year
        /// </summary>
        public string Year
        {
            set { _year = value; }
            get { return _year; }
        }
        /// <summary>
        /// spms
        /// </summary>
        public string Description
        {
            set { _spms = value; }
            get { return _spms; }
        }
        /// <summary>
        /// lsj
        /// </summary>
        public decimal RetailPrice
        {
            set { _lsj = value; }
            get { return _lsj; }
        }
        /// <summary>
        /// pfj
        /// </summary>
        public decimal WholesalePrice
        {
            set { _pfj = value; }
            get { return _pfj; }
        }
        /// <summary>
        /// jhj
        /// </summary>
        public decimal PurchasePrice
        {
            set { _jhj = value; }
            get { return _jhj; }
        }
        /// <summary>
        /// tj
        /// </summary>
        public decimal Discount
        {
            set { _tj = value; }
            get { return _tj; }
        }
        /// <summary>
        /// cbj
        /// </summary>
        public decimal CostPrice
        {
            set { _cbj = value; }
            get { return _cbj; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductInfo(string spbm)
		{
			// Loads one product by key by querying spxx and copying the first returned row into
			// the properties. If no row matches, every string property stays null and every price
			// stays 0.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select spbm,pp,kh,lb,cm,sb,xb,jj,year,spms,lsj,pfj,jhj,tj,cbj ");
			strSql.Append(" FROM spxx ");
			strSql.Append(" where spbm=@spbm ");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20)			};
			// The key is bound as Char of length 20, the same parameter type that Add, Exists and
			// Delete use for @spbm.
			parameters[0].Value = spbm;


			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
            // Only row 0 is read, so any further rows with the same key are ignored.
            if (ds.Tables[0].Rows.Count > 0)
            {
				ProductCode=ds.Tables[0].Rows[0]["spbm"].ToString();
				Brand=ds.Tables[0].Rows[0]["pp"].ToString();
				StyleNumber=ds.Tables[0].Rows[0]["kh"].ToString();
				Category=ds.Tables[0].Rows[0]["lb"].ToString();
				Maker=ds.Tables[0].Rows[0]["cm"].ToString();
				Series=ds.Tables[0].Rows[0]["sb"].ToString();
				Gender=ds.Tables[0].Rows[0]["xb"].ToString();
				Season=ds.Tables[0].Rows[0]["jj"].ToString();
				Year=ds.Tables[0].Rows[0]["year"].ToString();
				Description=ds.Tables[0].Rows[0]["spms"].ToString();
				// A null money column comes back as DBNull, whose ToString is an empty string, so
				// the check skips decimal.Parse. For example, lsj 199.00 sets RetailPrice to
				// 199.00, while a null lsj leaves it at 0.
				if(ds.Tables[0].Rows[0]["lsj"].ToString()!="")
				{
					RetailPrice=decimal.Parse(ds.Tables[0].Rows[0]["lsj"].ToString());
				}
				if(ds.Tables[0].Rows[0]["pfj"].ToString()!="")
				{
					WholesalePrice=decimal.Parse(ds.Tables[0].Rows[0]["pfj"].ToString());
				}
				if(ds.Tables[0].Rows[0]["jhj"].ToString()!="")
				{
					PurchasePrice=decimal.Parse(ds.Tables[0].Rows[0]["jhj"].ToString());
				}
				if(ds.Tables[0].Rows[0]["tj"].ToString()!="")
				{
					Discount=decimal.Parse(ds.Tables[0].Rows[0]["tj"].ToString());
				}
				if(ds.Tables[0].Rows[0]["cbj"].ToString()!="")
				{
					CostPrice=decimal.Parse(ds.Tables[0].Rows[0]["cbj"].ToString());
				}
				
			}
		}

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int  Add()
        {
            // Inserts the current property values as a new spxx row and returns the int from
            // DbHelperSQL.ExecuteSql unchanged. ProductCode should be set first, because it is the
            // key the other methods look rows up by.
            StringBuilder strSql = new StringBuilder();
			strSql.Append("insert into spxx(");
			strSql.Append("spbm,pp,kh,lb,cm,sb,xb,jj,year,spms,lsj,pfj,jhj,tj,cbj)");
			strSql.Append(" values (");
            strSql.Append("@spbm,@pp,@kh,@lb,@cm,@sb,@xb,@jj,@year,@spms,@lsj,@pfj,@jhj,@tj,@cbj)");
			// The array order must match the index assignments below, from @spbm at index 0 to
			// @cbj at index 14. Reordering one without the other binds values to the wrong
			// columns.
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@pp", SqlDbType.NChar,20),
                    new SqlParameter("@kh", SqlDbType.Char,20),
                    new SqlParameter("@lb", SqlDbType.NVarChar,50),
					new SqlParameter("@cm", SqlDbType.NChar,20),
					new SqlParameter("@sb", SqlDbType.NVarChar,50),
					new SqlParameter("@xb", SqlDbType.NVarChar,10),
                    new SqlParameter("@jj", SqlDbType.NVarChar,10),
                    new SqlParameter("@year", SqlDbType.Char,10),
					new SqlParameter("@spms", SqlDbType.NVarChar,50),
					new SqlParameter("@lsj", SqlDbType.Money,8),
					new SqlParameter("@pfj", SqlDbType.Money,8),
                    new SqlParameter("@jhj", SqlDbType.Money,8),
					new SqlParameter("@tj", SqlDbType.Money,8),
                    new SqlParameter("@cbj", SqlDbType.Money,8)};
			parameters[0].Value = ProductCode;
			parameters[1].Value = Brand;
			parameters[2].Value = StyleNumber;
            parameters[3].Value = Category;
            parameters[4].Value = Maker;
			parameters[5].Value = Series;
			parameters[6].Value = Gender;
            parameters[7].Value = Season;
			parameters[8].Value = Year;
			parameters[9].Value = Description;
			// The prices are non-nullable decimals, so an unset price is stored as 0 rather than
			// NULL.
			parameters[10].Value = RetailPrice;
            parameters[11].Value = WholesalePrice;
            parameters[12].Value = PurchasePrice;
			parameters[13].Value = Discount;
			parameters[14].Value = CostPrice;

            return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(string  od_sptm)
		{
			// Overwrites every column of the row whose key equals od_sptm, spbm included. Passing
			// the old key and setting ProductCode to a new value therefore changes the product's
			// key, and the method returns nothing, so callers get no row count.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update spxx set ");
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
			// The row is matched on @od_sptm, not @spbm, which is what lets spbm be rewritten in
			// the same statement.
			strSql.Append(" where spbm=@od_sptm ");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@pp", SqlDbType.NChar,20),
                    new SqlParameter("@kh", SqlDbType.Char,20),
					new SqlParameter("@lb", SqlDbType.NVarChar,50),
					new SqlParameter("@cm", SqlDbType.NChar,20),
					new SqlParameter("@sb", SqlDbType.NVarChar,50),
					new SqlParameter("@xb", SqlDbType.NVarChar,10),
					new SqlParameter("@jj", SqlDbType.NVarChar,10),
					new SqlParameter("@year", SqlDbType.Char,10),
					new SqlParameter("@spms", SqlDbType.NVarChar,50),
					new SqlParameter("@lsj", SqlDbType.Money,8),
					new SqlParameter("@pfj", SqlDbType.Money,8),
					new SqlParameter("@jhj", SqlDbType.Money,8),
					new SqlParameter("@tj", SqlDbType.Money,8),
					new SqlParameter("@cbj", SqlDbType.Money,8),
					new SqlParameter("@od_sptm", SqlDbType.NVarChar)};
			parameters[0].Value = ProductCode;
			parameters[1].Value = Brand;
			parameters[2].Value = StyleNumber;
			parameters[3].Value = Category;
			parameters[4].Value = Maker;
			parameters[5].Value = Series;
			parameters[6].Value = Gender;
			parameters[7].Value = Season;
			parameters[8].Value = Year;
			parameters[9].Value = Description;
			parameters[10].Value = RetailPrice;
			parameters[11].Value = WholesalePrice;
			parameters[12].Value = PurchasePrice;
			parameters[13].Value = Discount;
			parameters[14].Value = CostPrice;
			// @od_sptm is the sixteenth parameter, at index 15, after the fifteen column values.
			parameters[15].Value = od_sptm;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 更新商品进货价格信息。
        /// </summary>
        public void UpdatePurchasePrice(string  spbm,decimal jhj)
        {
            // Targets only the jhj column of the product whose key is spbm, leaving every other
            // column untouched.
            StringBuilder strSql =new StringBuilder();
            strSql.Append("update spxx  set jhj=@jhj ");
            strSql.Append(" where spbm=@spbm ");

            // Two parameters, @jhj then @spbm, matching indexes 0 and 1 below.
            SqlParameter[] parameters={
					new SqlParameter("@jhj", SqlDbType.Decimal,8),
                    new SqlParameter("@spbm", SqlDbType.NVarChar,20)
			};
            parameters[0].Value =jhj;
            parameters[1].Value =spbm;

            DbHelperSQL.Exists(strSql.ToString(),parameters);
        }
        

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string spbm)
		{
			// Builds a count of rows with the given key and returns the boolean that
			// DbHelperSQL.Exists gives for that query.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from spxx");
			strSql.Append(" where spbm=@spbm ");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20)			};
			parameters[0].Value = spbm;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string spbm)
		{
			
			// Removes the spxx row with the given key. This statement does not touch any kcsp rows
			// with the same spbm.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from spxx ");
			strSql.Append(" where spbm=@spbm ");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20)			};
			parameters[0].Value = spbm;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}


        public DataSet GetListKC(string strWhere)
        {
            // Joins kcsp (alias a) to spxx (alias b) on spbm, giving one row per matching kcsp row
            // with the product details attached. strWhere must not be null, because Trim is called
            // on it.
            StringBuilder strSql = new StringBuilder();
            // rtrim strips trailing padding from the text columns. kcsl is also passed through
            // rtrim, so it comes back as text, while kcje is computed numerically as jhj times
            // kcsl, for example 12.50 times 4 gives 50.00.
            strSql.Append("select  rtrim(a.[spbm]) as spbm,rtrim(pp) as pp,rtrim(kh) as kh,rtrim(lb) as lb,rtrim(cm) as cm,rtrim(sb) as sb,rtrim(xb) as xb,rtrim(jj) jj,rtrim([year]) as [year],rtrim(spms) as spms,rtrim(tm) as tm,rtrim(cd) as cd, lsj,rtrim(a.kcsl) as kcsl,rtrim(ckmc) ckmc, cbdj,jhj*kcsl as kcje,jhj ");
            strSql.Append(" FROM kcsp a,spxx b where a.spbm=b.spbm ");
            // Any filter is appended with "and" after the join condition, so it must be a bare
            // condition and may use the a. and b. aliases. An empty or all-space strWhere returns
            // every joined row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// Sums kcsl over kcsp into a single column named kcslhz. When no rows match, SUM gives one
        /// row holding NULL rather than 0.
        /// </summary>
        public DataSet GetListKCSL(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(kcsl) as kcslhz ");
            strSql.Append(" FROM kcsp  ");
            // With no join here, the filter follows "where" directly, so it may name kcsp columns
            // only, without aliases.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// Returns every spxx column, unlike the loading constructor's fixed column list. A
			// blank strWhere returns the whole table, and a null one throws on Trim.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM spxx ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DbHelperSQL.Query(strSql.ToString());
		}

	}
}
