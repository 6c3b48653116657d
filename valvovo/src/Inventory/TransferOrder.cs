/*
 * Maps one row of the dbd table to an object and back. The string constructor loads a row by its
 * dbdh key into the properties, and Add and Update write all ten properties as SQL parameters.
 * shengxiao, Delete and GetList work on the table directly by key or condition and ignore the
 * instance's properties. Add and Update read only the properties, so callers must set them, or
 * load them through the string constructor, before calling. Every statement goes through
 * DbHelperSQL, and all but GetList pass their values as parameters.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using valvovo;
namespace valvovo.Inventory
{
	/// <summary>
	/// TransferOrder:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TransferOrder
	{
        /// <summary>
        /// Leaves every property at its type default (null strings, DateTime.MinValue, zero
        /// numbers), for callers that fill the properties themselves before calling Add.
        /// </summary>
        public TransferOrder()
        { }
        #region Model
        /// <summary>
        /// Each backing field corresponds to the dbd column of the same name (without the
        /// underscore) used in the SQL below.
        /// </summary>
        private string _dbdh;
        private DateTime _dbrq;
        private string _dcckmc;
        private string _drckmc;
        private int _sl;
        private decimal _je;
        private int _flag;
        private string _jbr;
        private string _czy;
        private string _bz;
        public string TransferNo
        {
            set { _dbdh = value; }
            get { return _dbdh; }
        }
        public DateTime TransferDate
        {
            set { _dbrq = value; }
            get { return _dbrq; }
        }
        public string SourceWarehouse
        {
            set { _dcckmc = value; }
            get { return _dcckmc; }
        }
        public string TargetWarehouse
        {
            set { _drckmc = value; }
            get { return _drckmc; }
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
        /// <summary>
        /// Stored in the flag column; shengxiao can change this column alone for a given key.
        /// </summary>
        public int Status
        {
            set { _flag = value; }
            get { return _flag; }
        }
        public string Handler
        {
            set { _jbr = value; }
            get { return _jbr; }
        }
        public string Operator
        {
            set { _czy = value; }
            get { return _czy; }
        }
        public string Remark
        {
            set { _bz = value; }
            get { return _bz; }
        }
        #endregion Model

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TransferOrder(string dbdh)
        {
            // Loads the row whose dbdh equals the argument; if no row matches, the properties keep
            // their defaults and no error is raised.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select dbdh,dbrq,dcckmc,drckmc,sl,je,flag,jbr,czy,bz ");
            strSql.Append(" FROM dbd ");
            strSql.Append(" where dbdh=@dbdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@dbdh", SqlDbType.NVarChar,50)			};
            parameters[0].Value = dbdh;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            // Only the first table and its first row are read, so if several rows share the key,
            // only the first one returned is used.
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.TransferNo = ds.Tables[0].Rows[0]["dbdh"].ToString();
                // A null column becomes an empty string through ToString, so this check skips
                // parsing and leaves TransferDate at DateTime.MinValue; DateTime.Parse reads the
                // text using the current culture.
                if (ds.Tables[0].Rows[0]["dbrq"].ToString() != "")
                {
                    this.TransferDate = DateTime.Parse(ds.Tables[0].Rows[0]["dbrq"].ToString());
                }
                // String columns are copied without a guard, so a null column ends up as an empty
                // string rather than null.
                this.SourceWarehouse = ds.Tables[0].Rows[0]["dcckmc"].ToString();
                this.TargetWarehouse = ds.Tables[0].Rows[0]["drckmc"].ToString();
                // Same null guard for the numeric columns: a null sl, je or flag leaves 0 instead
                // of reaching Parse with an empty string, which would throw.
                if (ds.Tables[0].Rows[0]["sl"].ToString() != "")
                {
                    this.Quantity = int.Parse(ds.Tables[0].Rows[0]["sl"].ToString());
                }
                if (ds.Tables[0].Rows[0]["je"].ToString() != "")
                {
                    this.Amount = decimal.Parse(ds.Tables[0].Rows[0]["je"].ToString());
                }
                if (ds.Tables[0].Rows[0]["flag"].ToString() != "")
                {
                    this.Status = int.Parse(ds.Tables[0].Rows[0]["flag"].ToString());
                }
                this.Handler = ds.Tables[0].Rows[0]["jbr"].ToString();
                this.Operator = ds.Tables[0].Rows[0]["czy"].ToString();
                this.Remark = ds.Tables[0].Rows[0]["bz"].ToString();
            }
        }
        /// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
        {
            // Inserts all ten properties as one new row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into dbd(");
            strSql.Append("dbdh,dbrq,dcckmc,drckmc,sl,je,flag,jbr,czy,bz)");
            strSql.Append(" values (");
            strSql.Append("@dbdh,@dbrq,@dcckmc,@drckmc,@sl,@je,@flag,@jbr,@czy,@bz)");
			SqlParameter[] parameters = {
					new SqlParameter("@dbdh", SqlDbType.NVarChar,50),
					new SqlParameter("@dbrq", SqlDbType.DateTime),
					new SqlParameter("@dcckmc", SqlDbType.NChar,20),
					new SqlParameter("@drckmc", SqlDbType.NChar,20),
					new SqlParameter("@sl", SqlDbType.Int,4),
					new SqlParameter("@je", SqlDbType.Money,8),
					new SqlParameter("@flag", SqlDbType.Int,4),
					new SqlParameter("@jbr", SqlDbType.Char,10),
					new SqlParameter("@czy", SqlDbType.Char,10),
					new SqlParameter("@bz", SqlDbType.NVarChar,50)};
            // Assignment is by position, so it must follow the array order above: index 0 is
            // @dbdh, index 9 is @bz.
            parameters[0].Value = TransferNo;
            parameters[1].Value = TransferDate;
            parameters[2].Value = SourceWarehouse;
            parameters[3].Value = TargetWarehouse;
            parameters[4].Value = Quantity;
            parameters[5].Value = Amount;
            parameters[6].Value = Status;
            parameters[7].Value = Handler;
            parameters[8].Value = Operator;
            parameters[9].Value = Remark;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
        {
            // Rewrites every column of the row matched by TransferNo; because dbdh is set to the
            // same value it is matched on, Update cannot change the key itself.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update dbd set ");
            strSql.Append("dbdh=@dbdh,");
            strSql.Append("dbrq=@dbrq,");
            strSql.Append("dcckmc=@dcckmc,");
            strSql.Append("drckmc=@drckmc,");
            strSql.Append("sl=@sl,");
            strSql.Append("je=@je,");
            strSql.Append("flag=@flag,");
            strSql.Append("jbr=@jbr,");
            strSql.Append("czy=@czy,");
            strSql.Append("bz=@bz");
            strSql.Append(" where dbdh=@dbdh ");
			SqlParameter[] parameters = {
					new SqlParameter("@dbdh", SqlDbType.NVarChar,50),
					new SqlParameter("@dbrq", SqlDbType.DateTime),
					new SqlParameter("@dcckmc", SqlDbType.NChar,20),
					new SqlParameter("@drckmc", SqlDbType.NChar,20),
					new SqlParameter("@sl", SqlDbType.Int,4),
					new SqlParameter("@je", SqlDbType.Money,8),
					new SqlParameter("@flag", SqlDbType.Int,4),
					new SqlParameter("@jbr", SqlDbType.Char,10),
					new SqlParameter("@czy", SqlDbType.Char,10),
					new SqlParameter("@bz", SqlDbType.NVarChar,50)};
            parameters[0].Value = TransferNo;
            parameters[1].Value = TransferDate;
            parameters[2].Value = SourceWarehouse;
            parameters[3].Value = TargetWarehouse;
            parameters[4].Value = Quantity;
            parameters[5].Value = Amount;
            parameters[6].Value = Status;
            parameters[7].Value = Handler;
            parameters[8].Value = Operator;
            parameters[9].Value = Remark;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}


        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void shengxiao(string dh, int fg)
        {
            // Sets only the flag column of the row keyed by dh to fg, independent of this
            // instance's properties; assigning dbdh its own matched value leaves the key as it
            // was.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update dbd set ");
            strSql.Append("dbdh=@dbdh,");
            strSql.Append("flag=@flag");
            strSql.Append(" where dbdh=@dbdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@dbdh", SqlDbType.NVarChar,50),
					new SqlParameter("@flag", SqlDbType.Int,4)  
            };
            parameters[0].Value = dh;
            parameters[1].Value = fg;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string dh)
        {
            // Removes the row with key dh; a key that matches no row deletes nothing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from dbd ");
            strSql.Append(" where dbdh=@dbdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@dbdh", SqlDbType.NVarChar,50)			};
            parameters[0].Value = dh;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		
		/// <summary>
		/// 获得列表
		/// </summary>
        public DataSet GetList(string strWhere)
        {
            // Returns every column of dbd, filtered only when strWhere has non-whitespace text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM dbd ");
			// strWhere is appended verbatim after where, so it must be a complete SQL condition; a
			// null argument throws at Trim, while an empty or blank one returns every row.
			if(strWhere.Trim()!="")
            {
                strSql.Append(" where " + strWhere);
			}
            return DbHelperSQL.Query(strSql.ToString());
		}
	}
}
