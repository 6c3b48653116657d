/*
 * Maps rows of the xsdmx table onto an object with one property per column, and reads, inserts,
 * updates, deletes and lists those rows through DbHelperSQL. The constructor that takes a key
 * loads one matching row into the properties. Add and Update read every property back into 27
 * parameters in the same column order, so an instance must be filled or loaded before either call.
 * Delete, GetList and GetListMx use only their arguments, never instance state. GetListMx joins
 * spxx on spbm to add product columns and returns rows newest first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
namespace valvovo.Inventory
{
    /// <summary>
    /// 数据访问类:SalesDetail
    /// </summary>
    public class SalesDetail
    {
        #region attribute
        /// <summary>
        /// Each field backs exactly one public property and holds the xsdh..mll column named like
        /// it without the underscore. Value-type fields keep 0 or DateTime.MinValue whenever the
        /// loading constructor finds no row or an empty column.
        /// </summary>
        private string _xsdh;
        private DateTime _xsrq;
        private string _spbm;
        private decimal _lsj;
        private decimal _pfj;
        private decimal _zk;
        private decimal _zhdj;
        private int _sl;
        private decimal _je;
        private decimal _ssje;
        private decimal _cbdj;
        private decimal _mlxs;
        private string _jms_id;
        private string _card_id;
        private int _fen;
        private int _flag;
        private string _ckmc;
        private string _yxsdh;
        private DateTime _yxsrq;
        private string _yyy;
        private string _syy;
        private string _remark;
        private string _bz;
        private string _zt;
        private string _jmsmc;
        private decimal _dpml;
        private decimal _mll;
        #endregion
        #region 公有属性
        /// <summary>
        /// The properties are plain get/set pairs with no validation. SalesNo doubles as the key
        /// that Update and the loading constructor match on.
        /// </summary>
        public string SalesNo
        {
            set { _xsdh = value; }
            get { return _xsdh; }
        }
        
        public DateTime SalesDate
        {
            set { _xsrq = value; }
            get { return _xsrq; }
        }
        
        public string ProductCode
        {
            set { _spbm = value; }
            get { return _spbm; }
        }
        
        public decimal RetailPrice
        {
            set { _lsj = value; }
            get { return _lsj; }
        }
        
        public decimal WholesalePrice
        {
            set { _pfj = value; }
            get { return _pfj; }
        }
        
        public decimal DiscountRate
        {
            set { _zk = value; }
            get { return _zk; }
        }
        
        public decimal DiscountedUnitPrice
        {
            set { _zhdj = value; }
            get { return _zhdj; }
        }
        
        public int Quantity
        {
            set { _sl = value; }
            get { return _sl; }
        }
        
        public decimal Amount
        {
            set { _je = value; }
            get { return _je; }
        }
        
        public decimal ActualAmount
        {
            set { _ssje = value; }
            get { return _ssje; }
        }
        
        public decimal CostPrice
        {
            set { _cbdj = value; }
            get { return _cbdj; }
        }
        
        public decimal ProfitRatio
        {
            set { _mlxs = value; }
            get { return _mlxs; }
        }
        
        public string FranchiseeId
        {
            set { _jms_id = value; }
            get { return _jms_id; }
        }
        
        public string card_id
        {
            set { _card_id = value; }
            get { return _card_id; }
        }
        
        public int Points
        {
            set { _fen = value; }
            get { return _fen; }
        }
        
        public int StatusFlag
        {
            set { _flag = value; }
            get { return _flag; }
        }

        public string WarehouseName
        {
            set { _ckmc = value; }
            get { return _ckmc; }
        }

        public string OriginalSalesNo
        {
            set { _yxsdh = value; }
            get { return _yxsdh; }
        }

        public DateTime OriginalSalesDate
        {
            set { _yxsrq = value; }
            get { return _yxsrq; }
        }

        public string SalesClerk
        {
            set { _yyy = value; }
            get { return _yyy; }
        }

        public string Cashier
        {
            set { _syy = value; }
            get { return _syy; }
        }

        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        public string Note
        {
            set { _bz = value; }
            get { return _bz; }
        }

        public string Status
        {
            set { _zt = value; }
            get { return _zt; }
        }

        public string FranchiseeName
        {
            set { _jmsmc = value; }
            get { return _jmsmc; }
        }

        public decimal UnitGrossProfit
        {
            set { _dpml = value; }
            get { return _dpml; }
        }

        public decimal GrossProfit
        {
            set { _mll = value; }
            get { return _mll; }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// Leaves every field at its default: strings null, numbers 0, dates DateTime.MinValue. The
        /// caller fills the properties before Add.
        /// </summary>
        public SalesDetail()
        { }

        /// <summary>
        /// Loads the row whose xsdh equals the argument. If several rows share that value, only
        /// Rows[0] is read. If none match, the object stays exactly as the default constructor
        /// leaves it, and no exception is raised.
        /// </summary>
        public SalesDetail(string xsdh)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select xsdh,xsrq,spbm,lsj,pfj,zk,zhdj,sl,je,ssje,cbdj,mlxs,jms_id,card_id,fen,flag,ckmc,yxsdh,yxsrq,yyy,syy,remark,bz,zt,jmsmc,dpml,mll ");
            strSql.Append(" FROM xsdmx ");
            strSql.Append(" where xsdh=@xsdh ");
            // The parameter is declared NChar of size 20, the same declaration Delete, Add and
            // Update use for @xsdh.
            SqlParameter[] parameters = {
					new SqlParameter("@xsdh", SqlDbType.NChar,20)			};
            parameters[0].Value = xsdh;


            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            // With zero rows the whole block is skipped, so a caller cannot tell a missing key
            // from a row full of empty values except by checking SalesNo.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // String columns are copied through ToString without a check, because a DBNull
                // column turns into "" rather than null.
                this.SalesNo = ds.Tables[0].Rows[0]["xsdh"].ToString();
                // Each typed column is parsed only when its text is non-empty. A NULL xsrq
                // therefore leaves SalesDate at DateTime.MinValue instead of throwing in
                // DateTime.Parse.
                if (ds.Tables[0].Rows[0]["xsrq"].ToString() != "")
                {
                    this.SalesDate = DateTime.Parse(ds.Tables[0].Rows[0]["xsrq"].ToString());
                }
                this.ProductCode = ds.Tables[0].Rows[0]["spbm"].ToString();
                if (ds.Tables[0].Rows[0]["lsj"].ToString() != "")
                {
                    // The value goes to text through ToString and back through decimal.Parse. Both
                    // use the current culture, so the round trip agrees on the decimal separator.
                    this.RetailPrice = decimal.Parse(ds.Tables[0].Rows[0]["lsj"].ToString());
                }
                if (ds.Tables[0].Rows[0]["pfj"].ToString() != "")
                {
                    this.WholesalePrice = decimal.Parse(ds.Tables[0].Rows[0]["pfj"].ToString());
                }
                if (ds.Tables[0].Rows[0]["zk"].ToString() != "")
                {
                    this.DiscountRate = decimal.Parse(ds.Tables[0].Rows[0]["zk"].ToString());
                }
                if (ds.Tables[0].Rows[0]["zhdj"].ToString() != "")
                {
                    this.DiscountedUnitPrice = decimal.Parse(ds.Tables[0].Rows[0]["zhdj"].ToString());
                }
                if (ds.Tables[0].Rows[0]["sl"].ToString() != "")
                {
                    // The sl, fen and flag columns are parsed with int.Parse. A non-integral value
                    // in any of them would throw here and abort the whole load.
                    this.Quantity = int.Parse(ds.Tables[0].Rows[0]["sl"].ToString());
                }
                if (ds.Tables[0].Rows[0]["je"].ToString() != "")
                {
                    this.Amount = decimal.Parse(ds.Tables[0].Rows[0]["je"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ssje"].ToString() != "")
                {
                    this.ActualAmount = decimal.Parse(ds.Tables[0].Rows[0]["ssje"].ToString());
                }
                if (ds.Tables[0].Rows[0]["cbdj"].ToString() != "")
                {
                    this.CostPrice = decimal.Parse(ds.Tables[0].Rows[0]["cbdj"].ToString());
                }
                if (ds.Tables[0].Rows[0]["mlxs"].ToString() != "")
                {
                    this.ProfitRatio = decimal.Parse(ds.Tables[0].Rows[0]["mlxs"].ToString());
                }
                // These string assignments need no empty check; a NULL jms_id, card_id or similar
                // column simply becomes "".
                this.FranchiseeId = ds.Tables[0].Rows[0]["jms_id"].ToString();
                this.card_id = ds.Tables[0].Rows[0]["card_id"].ToString();
                if (ds.Tables[0].Rows[0]["fen"].ToString() != "")
                {
                    this.Points = int.Parse(ds.Tables[0].Rows[0]["fen"].ToString());
                }
                if (ds.Tables[0].Rows[0]["flag"].ToString() != "")
                {
                    this.StatusFlag = int.Parse(ds.Tables[0].Rows[0]["flag"].ToString());
                }
                this.WarehouseName = ds.Tables[0].Rows[0]["ckmc"].ToString();
                this.OriginalSalesNo = ds.Tables[0].Rows[0]["yxsdh"].ToString();
                // A NULL yxsrq leaves OriginalSalesDate at DateTime.MinValue. Add and Update turn
                // that value back into NULL, so a loaded row round-trips unchanged.
                if (ds.Tables[0].Rows[0]["yxsrq"].ToString() != "")
                {
                    this.OriginalSalesDate = DateTime.Parse(ds.Tables[0].Rows[0]["yxsrq"].ToString());
                }
                this.SalesClerk = ds.Tables[0].Rows[0]["yyy"].ToString();
                this.Cashier = ds.Tables[0].Rows[0]["syy"].ToString();
                this.remark = ds.Tables[0].Rows[0]["remark"].ToString();
                this.Note = ds.Tables[0].Rows[0]["bz"].ToString();
                this.Status = ds.Tables[0].Rows[0]["zt"].ToString();
                this.FranchiseeName = ds.Tables[0].Rows[0]["jmsmc"].ToString();
                if (ds.Tables[0].Rows[0]["dpml"].ToString() != "")
                {
                    // dpml and mll are the last columns read. Every column named in the select
                    // list is copied into a property, so the object mirrors the whole row.
                    this.UnitGrossProfit = decimal.Parse(ds.Tables[0].Rows[0]["dpml"].ToString());
                }
                if (ds.Tables[0].Rows[0]["mll"].ToString() != "")
                {
                    this.GrossProfit = decimal.Parse(ds.Tables[0].Rows[0]["mll"].ToString());
                }
            }
        }
        #endregion

        #region  成员方法

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add()
        {
            // Builds one INSERT naming all 27 columns. The column list, the @-name list and the
            // parameters array below must stay in the same order, because values are assigned by
            // array index, not by name.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into xsdmx(");
            strSql.Append("xsdh,xsrq,spbm,lsj,pfj,zk,zhdj,sl,je,ssje,cbdj,mlxs,jms_id,card_id,fen,flag,ckmc,yxsdh,yxsrq,yyy,syy,remark,bz,zt,jmsmc,dpml,mll)");
            strSql.Append(" values (");
            strSql.Append("@xsdh,@xsrq,@spbm,@lsj,@pfj,@zk,@zhdj,@sl,@je,@ssje,@cbdj,@mlxs,@jms_id,@card_id,@fen,@flag,@ckmc,@yxsdh,@yxsrq,@yyy,@syy,@remark,@bz,@zt,@jmsmc,@dpml,@mll)");
            // The parameters are matched to the SQL by name but filled by position. Adding or
            // removing one means shifting every index assignment after it in step.
            SqlParameter[] parameters = {
					new SqlParameter("@xsdh", SqlDbType.NChar,20),
					new SqlParameter("@xsrq", SqlDbType.DateTime),
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@lsj", SqlDbType.Money,8),
					new SqlParameter("@pfj", SqlDbType.Money,8),
					new SqlParameter("@zk", SqlDbType.Decimal,5),
					new SqlParameter("@zhdj", SqlDbType.Money,8),
					new SqlParameter("@sl", SqlDbType.Int,4),
					new SqlParameter("@je", SqlDbType.Money,8),
					new SqlParameter("@ssje", SqlDbType.Decimal,17),
					new SqlParameter("@cbdj", SqlDbType.Money,8),
					new SqlParameter("@mlxs", SqlDbType.Decimal,5),
					new SqlParameter("@jms_id", SqlDbType.Char,20),
					new SqlParameter("@card_id", SqlDbType.Char,20),
					new SqlParameter("@fen", SqlDbType.Int,4),
					new SqlParameter("@flag", SqlDbType.Int,4),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@yxsdh", SqlDbType.NChar,20),
					new SqlParameter("@yxsrq", SqlDbType.DateTime),
					new SqlParameter("@yyy", SqlDbType.Char,20),
					new SqlParameter("@syy", SqlDbType.Char,20),
					new SqlParameter("@remark", SqlDbType.NVarChar,50),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@zt", SqlDbType.Char,10),
					new SqlParameter("@jmsmc", SqlDbType.NVarChar,50),
					new SqlParameter("@dpml", SqlDbType.Decimal,17),
					new SqlParameter("@mll", SqlDbType.Decimal,17)};
            // Indexes 0 to 26 follow the array above. For example, index 7 is @sl and receives
            // Quantity, and index 18 is @yxsrq.
            parameters[0].Value = SalesNo;
            parameters[1].Value = SalesDate;
            parameters[2].Value = ProductCode;
            parameters[3].Value = RetailPrice;
            parameters[4].Value = WholesalePrice;
            parameters[5].Value = DiscountRate;
            parameters[6].Value = DiscountedUnitPrice;
            parameters[7].Value = Quantity;
            parameters[8].Value = Amount;
            parameters[9].Value = ActualAmount;
            parameters[10].Value = CostPrice;
            parameters[11].Value = ProfitRatio;
            parameters[12].Value = FranchiseeId;
            parameters[13].Value = card_id;
            parameters[14].Value = Points;
            parameters[15].Value = StatusFlag;
            parameters[16].Value = WarehouseName;
            parameters[17].Value = OriginalSalesNo;
            // An OriginalSalesDate still at DateTime.MinValue means it was never set or was loaded
            // from NULL. It is sent as DBNull so the column stores NULL. SalesDate gets no such
            // mapping and is sent as-is.
            parameters[18].Value = OriginalSalesDate == DateTime.MinValue ? (object)DBNull.Value : OriginalSalesDate;
            parameters[19].Value = SalesClerk;
            parameters[20].Value = Cashier;
            parameters[21].Value = remark;
            parameters[22].Value = Note;
            parameters[23].Value = Status;
            parameters[24].Value = FranchiseeName;
            parameters[25].Value = UnitGrossProfit;
            parameters[26].Value = GrossProfit;

            // The affected-row count from ExecuteSql is discarded, so Add reports nothing back to
            // its caller.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update()
        {
            // Rewrites every column, including xsdh, with the current property values. There is no
            // partial update, so properties never loaded or set overwrite the stored data with
            // their defaults.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update xsdmx set ");
            strSql.Append("xsdh=@xsdh,");
            strSql.Append("xsrq=@xsrq,");
            strSql.Append("spbm=@spbm,");
            strSql.Append("lsj=@lsj,");
            strSql.Append("pfj=@pfj,");
            strSql.Append("zk=@zk,");
            strSql.Append("zhdj=@zhdj,");
            strSql.Append("sl=@sl,");
            strSql.Append("je=@je,");
            strSql.Append("ssje=@ssje,");
            strSql.Append("cbdj=@cbdj,");
            strSql.Append("mlxs=@mlxs,");
            strSql.Append("jms_id=@jms_id,");
            strSql.Append("card_id=@card_id,");
            strSql.Append("fen=@fen,");
            strSql.Append("flag=@flag,");
            strSql.Append("ckmc=@ckmc,");
            strSql.Append("yxsdh=@yxsdh,");
            strSql.Append("yxsrq=@yxsrq,");
            strSql.Append("yyy=@yyy,");
            strSql.Append("syy=@syy,");
            strSql.Append("remark=@remark,");
            strSql.Append("bz=@bz,");
            strSql.Append("zt=@zt,");
            strSql.Append("jmsmc=@jmsmc,");
            strSql.Append("dpml=@dpml,");
            strSql.Append("mll=@mll");
            // The same @xsdh is used in SET and WHERE, so Update cannot rename a key. Changing
            // SalesNo redirects the update to the rows carrying the new value. Every row with that
            // xsdh receives identical values.
            strSql.Append(" where xsdh=@xsdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@xsdh", SqlDbType.NChar,20),
					new SqlParameter("@xsrq", SqlDbType.DateTime),
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@lsj", SqlDbType.Money,8),
					new SqlParameter("@pfj", SqlDbType.Money,8),
					new SqlParameter("@zk", SqlDbType.Decimal,5),
					new SqlParameter("@zhdj", SqlDbType.Money,8),
					new SqlParameter("@sl", SqlDbType.Int,4),
					new SqlParameter("@je", SqlDbType.Money,8),
					new SqlParameter("@ssje", SqlDbType.Decimal,17),
					new SqlParameter("@cbdj", SqlDbType.Money,8),
					new SqlParameter("@mlxs", SqlDbType.Decimal,5),
					new SqlParameter("@jms_id", SqlDbType.Char,20),
					new SqlParameter("@card_id", SqlDbType.Char,20),
					new SqlParameter("@fen", SqlDbType.Int,4),
					new SqlParameter("@flag", SqlDbType.Int,4),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@yxsdh", SqlDbType.NChar,20),
					new SqlParameter("@yxsrq", SqlDbType.DateTime),
					new SqlParameter("@yyy", SqlDbType.Char,20),
					new SqlParameter("@syy", SqlDbType.Char,20),
					new SqlParameter("@remark", SqlDbType.NVarChar,50),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@zt", SqlDbType.Char,10),
					new SqlParameter("@jmsmc", SqlDbType.NVarChar,50),
					new SqlParameter("@dpml", SqlDbType.Decimal,17),
					new SqlParameter("@mll", SqlDbType.Decimal,17)};
            // The value assignment repeats Add index for index, so any change to one parameter
            // list must be mirrored in both methods.
            parameters[0].Value = SalesNo;
            parameters[1].Value = SalesDate;
            parameters[2].Value = ProductCode;
            parameters[3].Value = RetailPrice;
            parameters[4].Value = WholesalePrice;
            parameters[5].Value = DiscountRate;
            parameters[6].Value = DiscountedUnitPrice;
            parameters[7].Value = Quantity;
            parameters[8].Value = Amount;
            parameters[9].Value = ActualAmount;
            parameters[10].Value = CostPrice;
            parameters[11].Value = ProfitRatio;
            parameters[12].Value = FranchiseeId;
            parameters[13].Value = card_id;
            parameters[14].Value = Points;
            parameters[15].Value = StatusFlag;
            parameters[16].Value = WarehouseName;
            parameters[17].Value = OriginalSalesNo;
            // As in Add, DateTime.MinValue becomes NULL so a row loaded with an empty yxsrq keeps
            // it empty.
            parameters[18].Value = OriginalSalesDate == DateTime.MinValue ? (object)DBNull.Value : OriginalSalesDate;
            parameters[19].Value = SalesClerk;
            parameters[20].Value = Cashier;
            parameters[21].Value = remark;
            parameters[22].Value = Note;
            parameters[23].Value = Status;
            parameters[24].Value = FranchiseeName;
            parameters[25].Value = UnitGrossProfit;
            parameters[26].Value = GrossProfit;

            // The result is ignored, so updating a key that matches no row completes silently.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(string xsdh)
        {

            // Removes every row whose xsdh equals the argument, regardless of this instance's own
            // SalesNo. The object's fields are left untouched.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from xsdmx ");
            strSql.Append(" where xsdh=@xsdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@xsdh", SqlDbType.NChar,20)			};
            parameters[0].Value = xsdh;


            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // Returns all xsdmx columns. The filter text is appended verbatim after " where ", so
            // the caller passes a bare SQL condition such as a column comparison.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM xsdmx ");
            // An empty or whitespace-only strWhere returns the whole table. A null strWhere throws
            // NullReferenceException at Trim before any query runs.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetListMx(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // rtrim strips trailing padding from the key and text columns. CONVERT style 120
            // returns xsrq as text in yyyy-mm-dd hh:mi:ss form, so consumers receive a string, not
            // a DateTime.
            strSql.Append("select rtrim(xsdh) as xsdh,CONVERT(varchar, xsrq, 120 ) as xsrq,rtrim(a.spbm) spbm,a.[lsj], ");
            // lsj comes from xsdmx (a) but pfj from spxx (b). Unprefixed names must exist in only
            // one of the two tables or SQL Server rejects them as ambiguous. The product columns
            // pp through spms come from the join. zt is not selected here, unlike GetList.
            strSql.Append("b.[pfj],[zk],[zhdj],[sl],[je],[ssje],[cbdj],[mlxs],[jms_id],[card_id],[fen],[flag],rtrim(ckmc) ckmc,[yxsdh],[yxsrq],rtrim(yyy) as yyy,rtrim(syy) as syy,[remark],[bz],[jmsmc],[dpml],[mll],rtrim(pp) as pp, rtrim(kh) as kh,rtrim(lb) as lb,rtrim(cm) as cm,rtrim(sb) as sb,rtrim(xb) as xb,rtrim(spms) as spms");
            // The comma join with a.spbm=b.spbm is an inner join, so a detail row whose product
            // code has no spxx match is left out of the result.
            strSql.Append(" FROM xsdmx a,spxx b where a.spbm=b.spbm ");
            // As in GetList, a blank filter adds nothing and a null filter throws at Trim.
            if (strWhere.Trim() != "")
            {
                // The filter is added after the join condition with " and ", so it must be a bare
                // condition. Columns present in both tables, such as spbm or lsj, need an a. or b.
                // prefix.
                strSql.Append(" and " + strWhere);
            }
            // xsrq here may resolve to the style-120 text alias, but that text sorts in the same
            // order as the underlying dates, so rows come back newest first either way.
            strSql.Append(" order by xsrq desc ");
            // The query runs with no parameters, so anything the caller puts in strWhere becomes
            // part of the SQL text itself.
            return DbHelperSQL.Query(strSql.ToString());
        }

        #endregion  成员方法
    }
}
