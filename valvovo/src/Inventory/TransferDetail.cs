/*
 * Maps rows of table dbdmx to TransferDetail objects, each keyed by the pair dbdh plus spbm rather
 * than by a single id. The two-argument constructor loads one line by that pair, Add inserts the
 * current properties, and Update rewrites the matching line. Delete removes one line, DeleteD
 * removes every line that shares a dbdh, and GetList and GetListMX return DataSets built from
 * caller-supplied conditions. GetListMX also joins each line to table spxx through spbm.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	public class TransferDetail
	{
        private string _transferNo;
        private string _productCode;
        private decimal _retailPrice;
        private int _quantity;
        private decimal _amount;
        private string _remark;
        public TransferDetail()
		{}
        #region Model
        public string TransferNo
        {
            set { _transferNo = value; }
            get { return _transferNo; }
        }
        public string ProductCode
        {
            set { _productCode = value; }
            get { return _productCode; }
        }
        public decimal RetailPrice
        {
            set { _retailPrice = value; }
            get { return _retailPrice; }
        }
        public int Quantity
        {
            set { _quantity = value; }
            get { return _quantity; }
        }
        public decimal Amount
        {
            set { _amount = value; }
            get { return _amount; }
        }
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        #endregion Model
        /// <summary>
        /// Loads one line by dbdh and spbm. When no row matches, the properties keep their defaults
        /// (null strings and zero numbers).
        /// </summary>
        public TransferDetail(string transferNo, string productCode)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select dbdh,spbm,lsj,sl,je,bz ");
            strSql.Append(" FROM dbdmx ");
            strSql.Append(" where dbdh=@dbdh and spbm=@spbm ");
            SqlParameter[] parameters = {
					new SqlParameter("@dbdh", SqlDbType.NVarChar,50),
					new SqlParameter("@spbm", SqlDbType.Char,20)			};
            parameters[0].Value = transferNo;
            parameters[1].Value = productCode;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(),parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {


                TransferNo = ds.Tables[0].Rows[0]["dbdh"].ToString();
                ProductCode = ds.Tables[0].Rows[0]["spbm"].ToString();
                // NULL numeric columns come back as empty strings from ToString, so they are
                // parsed only when text exists; otherwise the property keeps its default.
                if (ds.Tables[0].Rows[0]["lsj"].ToString() != "")
                {
                    RetailPrice = decimal.Parse(ds.Tables[0].Rows[0]["lsj"].ToString());
                }
                if (ds.Tables[0].Rows[0]["sl"].ToString() != "")
                {
                    Quantity = int.Parse(ds.Tables[0].Rows[0]["sl"].ToString());
                }
                if (ds.Tables[0].Rows[0]["je"].ToString() != "")
                {
                    Amount = decimal.Parse(ds.Tables[0].Rows[0]["je"].ToString());
                }
                Remark = ds.Tables[0].Rows[0]["bz"].ToString();


            }
        }
        #region  BasicMethod

  

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add()
        {
            // Sends both key columns from the properties and returns nothing. TransferNo and
            // ProductCode must be set before the call.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into dbdmx(");
            strSql.Append("dbdh,spbm,lsj,sl,je,bz)");
            strSql.Append(" values (");
            strSql.Append("@dbdh,@spbm,@lsj,@sl,@je,@bz)");
            SqlParameter[] parameters = {
					new SqlParameter("@dbdh", SqlDbType.NVarChar,50),
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@lsj", SqlDbType.Money,8),
					new SqlParameter("@sl", SqlDbType.Int,4),
					new SqlParameter("@je", SqlDbType.Money,8),
					new SqlParameter("@bz", SqlDbType.NVarChar,50)};
            parameters[0].Value = TransferNo;
            parameters[1].Value = ProductCode;
            parameters[2].Value = RetailPrice;
            parameters[3].Value = Quantity;
            // Amount is sent as given and not computed here. With RetailPrice 12.50 and Quantity
            // 3, it stays 0 unless the caller sets it to 37.50.
            parameters[4].Value = Amount;
            parameters[5].Value = Remark;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update dbdmx set ");
            // The SET list writes dbdh and spbm from the same parameters the WHERE clause matches
            // on, so they are rewritten with their current values. Changing a line's key takes
            // Delete followed by Add.
            strSql.Append("dbdh=@dbdh,");
            strSql.Append("spbm=@spbm,");
            strSql.Append("lsj=@lsj,");
            strSql.Append("sl=@sl,");
            strSql.Append("je=@je,");
            strSql.Append("bz=@bz");
            strSql.Append(" where dbdh=@dbdh and spbm=@spbm ");
            SqlParameter[] parameters = {
					new SqlParameter("@dbdh", SqlDbType.NVarChar,50),
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@lsj", SqlDbType.Money,8),
					new SqlParameter("@sl", SqlDbType.Int,4),
					new SqlParameter("@je", SqlDbType.Money,8),
					new SqlParameter("@bz", SqlDbType.NVarChar,50)};
            parameters[0].Value = TransferNo;
            parameters[1].Value = ProductCode;
            parameters[2].Value = RetailPrice;
            parameters[3].Value = Quantity;
            parameters[4].Value = Amount;
            parameters[5].Value = Remark;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(string transferNo, string productCode)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from dbdmx ");
            strSql.Append(" where dbdh=@dbdh and spbm=@spbm ");
            SqlParameter[] parameters = {
					new SqlParameter("@dbdh", SqlDbType.NVarChar,50),
					new SqlParameter("@spbm", SqlDbType.NVarChar,20)			};
            parameters[0].Value = transferNo;
            parameters[1].Value = productCode;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 根据单号删除一条数据
        /// </summary>
        public void DeleteD(string transferNo)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from dbdmx ");
            strSql.Append(" where dbdh=@dbdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@dbdh", SqlDbType.NVarChar,50)};
            parameters[0].Value = transferNo;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到数据表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM dbdmx ");
            // strWhere is added verbatim after WHERE. A blank string selects every line, and a
            // null string throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 得到数据表
        /// </summary>
        public DataSet GetListMX(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select a.sl,a.lsj,a.spbm,b.pp,b.kh,b.sb,b.cm,b.lb,b.spms ");
            // The join condition is already in the WHERE clause, so strWhere is appended with AND
            // and must be a bare condition. Because spbm exists in both tables, a condition on it
            // needs the prefix a. or b.
            strSql.Append(" FROM dbdmx a,spxx b where a.spbm=b.spbm ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
