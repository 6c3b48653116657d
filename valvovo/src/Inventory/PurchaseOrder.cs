/*
 * Maps rows of table cgd to objects with twelve properties, each a plain wrapper over one private
 * field, and runs insert, update, delete and list queries against that table through DbHelperSQL.
 * The string constructor fills the object from the row whose cgdh matches, while the parameterless
 * one leaves every field at its default. Add and Update send all twelve property values as typed
 * parameters in one fixed order, so the properties must be set before either call. Delete and
 * GetList read none of the instance's fields and act only on their arguments.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
    public class PurchaseOrder
    {
        #region 属性及构造函数
        /// <summary>
        /// Holds the order key: the loading constructor, Update and Delete all match it against
        /// column cgdh, passed as an NChar parameter of length 20.
        /// </summary>
        private string _cgdh;
        private int _ghs_id;
        private string _ghsmc;
        private string _ckmc;
        private DateTime _cgrq;
        private decimal _yfje;
        private decimal _sfje;
        private int _sl;
        private string _cgy;
        private string _bz;
        private int _flag;
        private string _czy;
        /// <summary>
        /// Leaves strings null, numbers zero and the date at DateTime.MinValue; Add sends these
        /// values unchanged if nothing else is set.
        /// </summary>
        public PurchaseOrder()
        { }
        public string OrderNumber
        {
            set { _cgdh = value; }
            get { return _cgdh; }
        }
        public int SupplierId
        {
            set { _ghs_id = value; }
            get { return _ghs_id; }
        }
        public string SupplierName
        {
            set { _ghsmc = value; }
            get { return _ghsmc; }
        }
        public string WarehouseName
        {
            set { _ckmc = value; }
            get { return _ckmc; }
        }
        public DateTime PurchaseDate
        {
            set { _cgrq = value; }
            get { return _cgrq; }
        }
        public decimal PayableAmount
        {
            set { _yfje = value; }
            get { return _yfje; }
        }
        public decimal PaidAmount
        {
            set { _sfje = value; }
            get { return _sfje; }
        }
        public int Quantity
        {
            set { _sl = value; }
            get { return _sl; }
        }
        public string Buyer
        {
            set { _cgy = value; }
            get { return _cgy; }
        }
        public string Remarks
        {
            set { _bz = value; }
            get { return _bz; }
        }
        public int Status
        {
            set { _flag = value; }
            get { return _flag; }
        }
        public string Operator
        {
            set { _czy = value; }
            get { return _czy; }
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public PurchaseOrder(string cgdh)
        {
            // The key is passed as a parameter rather than spliced into the text, and the twelve
            // listed columns are the same ones Add and Update write.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select cgdh,ghs_id,ghsmc,ckmc,cgrq,yfje,sfje,sl,cgy,bz,flag,czy ");
            strSql.Append(" FROM cgd ");
            strSql.Append(" where cgdh=@cgdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NChar,20)			};
            parameters[0].Value = cgdh;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            // When no row matches, nothing is assigned and no error is raised, so OrderNumber
            // stays null and callers can test it to detect a miss.
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.OrderNumber = ds.Tables[0].Rows[0]["cgdh"].ToString();
                // A DBNull column turns into "" through ToString, so this check skips parsing and
                // keeps the default; for example, a null sl leaves Quantity at 0. String columns
                // are copied without a check, so a null ghsmc becomes "" rather than null.
                if (ds.Tables[0].Rows[0]["ghs_id"].ToString() != "")
                {
                    this.SupplierId = int.Parse(ds.Tables[0].Rows[0]["ghs_id"].ToString());
                }
                this.SupplierName = ds.Tables[0].Rows[0]["ghsmc"].ToString();
                this.WarehouseName = ds.Tables[0].Rows[0]["ckmc"].ToString();
                if (ds.Tables[0].Rows[0]["cgrq"].ToString() != "")
                {
                    // The date goes through its string form and back with DateTime.Parse, which
                    // reads it under the current culture.
                    this.PurchaseDate = DateTime.Parse(ds.Tables[0].Rows[0]["cgrq"].ToString());
                }
                if (ds.Tables[0].Rows[0]["yfje"].ToString() != "")
                {
                    // decimal.Parse also reads under the current culture, so the amount's text
                    // form must parse in that culture's number format.
                    this.PayableAmount = decimal.Parse(ds.Tables[0].Rows[0]["yfje"].ToString());
                }
                if (ds.Tables[0].Rows[0]["sfje"].ToString() != "")
                {
                    this.PaidAmount = decimal.Parse(ds.Tables[0].Rows[0]["sfje"].ToString());
                }
                if (ds.Tables[0].Rows[0]["sl"].ToString() != "")
                {
                    this.Quantity = int.Parse(ds.Tables[0].Rows[0]["sl"].ToString());
                }
                this.Buyer = ds.Tables[0].Rows[0]["cgy"].ToString();
                this.Remarks = ds.Tables[0].Rows[0]["bz"].ToString();
                if (ds.Tables[0].Rows[0]["flag"].ToString() != "")
                {
                    this.Status = int.Parse(ds.Tables[0].Rows[0]["flag"].ToString());
                }
                this.Operator = ds.Tables[0].Rows[0]["czy"].ToString();

            }
        }
        #endregion
        #region BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into cgd(");
            // Parameter values are assigned by array index below, so this column list, the values
            // list and the parameter array must keep the same order; adding a column means adding
            // it in all three.
            strSql.Append("cgdh,ghs_id,ghsmc,ckmc,cgrq,yfje,sfje,sl,cgy,bz,flag,czy)");
            strSql.Append(" values (");
            strSql.Append("@cgdh,@ghs_id,@ghsmc,@ckmc,@cgrq,@yfje,@sfje,@sl,@cgy,@bz,@flag,@czy)");
            SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NChar,20),
					new SqlParameter("@ghs_id", SqlDbType.Int,4),
					new SqlParameter("@ghsmc", SqlDbType.NChar,20),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@cgrq", SqlDbType.DateTime),
					new SqlParameter("@yfje", SqlDbType.Money,8),
					new SqlParameter("@sfje", SqlDbType.Money,8),
					new SqlParameter("@sl", SqlDbType.Int,4),
					new SqlParameter("@cgy", SqlDbType.NChar,30),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@flag", SqlDbType.Int,4),
                    new SqlParameter("@czy", SqlDbType.NChar,30)};
            // Index 0 is cgdh and index 11 is czy, matching the declaration order of the parameter
            // array above.
            parameters[0].Value = OrderNumber;
            parameters[1].Value = SupplierId;
            parameters[2].Value = SupplierName;
            parameters[3].Value = WarehouseName;
            parameters[4].Value = PurchaseDate;
            parameters[5].Value = PayableAmount;
            parameters[6].Value = PaidAmount;
            parameters[7].Value = Quantity;
            parameters[8].Value = Buyer;
            parameters[9].Value = Remarks;
            parameters[10].Value = Status;
            parameters[11].Value = Operator;
            // Whatever ExecuteSql returns is ignored, so the caller gets no row count from this
            // method.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update cgd set ");
            // The same @cgdh feeds both the SET list and the WHERE clause, so the matched row
            // keeps its key; this method cannot change an order's cgdh.
            strSql.Append("cgdh=@cgdh,");
            strSql.Append("ghs_id=@ghs_id,");
            strSql.Append("ghsmc=@ghsmc,");
            strSql.Append("ckmc=@ckmc,");
            strSql.Append("cgrq=@cgrq,");
            strSql.Append("yfje=@yfje,");
            strSql.Append("sfje=@sfje,");
            strSql.Append("sl=@sl,");
            strSql.Append("cgy=@cgy,");
            strSql.Append("bz=@bz,");
            strSql.Append("flag=@flag,");
            strSql.Append("czy=@czy");
            strSql.Append(" where cgdh=@cgdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NChar,20),
					new SqlParameter("@ghs_id", SqlDbType.Int,4),
					new SqlParameter("@ghsmc", SqlDbType.NChar,20),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@cgrq", SqlDbType.DateTime),
					new SqlParameter("@yfje", SqlDbType.Money,8),
					new SqlParameter("@sfje", SqlDbType.Money,8),
					new SqlParameter("@sl", SqlDbType.Int,4),
					new SqlParameter("@cgy", SqlDbType.NChar,30),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@flag", SqlDbType.Int,4),
                    new SqlParameter("@czy", SqlDbType.NChar,30)};
            // Same index-to-column mapping as in Add; both arrays must stay aligned with the SET
            // list above.
            parameters[0].Value = OrderNumber;
            parameters[1].Value = SupplierId;
            parameters[2].Value = SupplierName;
            parameters[3].Value = WarehouseName;
            parameters[4].Value = PurchaseDate;
            parameters[5].Value = PayableAmount;
            parameters[6].Value = PaidAmount;
            parameters[7].Value = Quantity;
            parameters[8].Value = Buyer;
            parameters[9].Value = Remarks;
            parameters[10].Value = Status;
            parameters[11].Value = Operator;
           
            // If no row has this cgdh, nothing changes, and the method returns normally without
            // reporting it.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(string cgdh)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from cgd ");
            strSql.Append(" where cgdh=@cgdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NChar,20)			};
            // The row removed is the one named by the argument, not by this instance's
            // OrderNumber, so any instance can delete any order.
            parameters[0].Value = cgdh;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM cgd ");
            // An empty or whitespace-only filter returns every row, and a null strWhere throws at
            // Trim. For example, GetList("flag=1") builds "select *  FROM cgd  where flag=1".
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // This call passes no parameters, so any values in the filter have to be written into
            // strWhere itself.
            return DbHelperSQL.Query(strSql.ToString());
        }
        #endregion
    }
}
