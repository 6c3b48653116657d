/*
 * Maps one row of the fdsz table, keyed by fdbh, to an object with six properties and reads and
 * writes it through DbHelperSQL. The key-taking constructor and GetModel copy the first matching
 * row into the properties. Add and Update write all six properties back as parameters, while
 * Delete and GetList act only on their arguments and leave the object's properties alone.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	/// <summary>
	/// 业务逻辑类FeeSetting 的摘要说明。
	/// </summary>
	public class FeeSetting
	{
		/// <summary>
		/// Leaves strings null, Amount at 0 and EffectiveDate at DateTime.MinValue.
		/// </summary>
		public FeeSetting()
		{}

        #region Model
        /// <summary>
        /// The SQL pairs Code with fdbh, Name with fdmc, Remark with fdbz, Status with sby, Amount
        /// with fby and EffectiveDate with dby.
        /// </summary>
        private string _code;
        private string _name;
        private string _remark;
        private string _status;
        private decimal _amount;
        private DateTime _effectiveDate;
        public string Code
        {
            set { _code = value; }
            get { return _code; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public string Status
        {
            set { _status = value; }
            get { return _status; }
        }
        public decimal Amount
        {
            set { _amount = value; }
            get { return _amount; }
        }
        public DateTime EffectiveDate
        {
            set { _effectiveDate = value; }
            get { return _effectiveDate; }
        }
        #endregion Model

        #region  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 构造函数
        /// </summary>
        public FeeSetting(string fdbh)
        {
            // In this class the key is sent as NVarChar of length 50. The select and the column
            // mapping are repeated in GetModel and have to be kept in step with it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select fdbh,fdmc,fdbz,sby,fby,dby ");
			strSql.Append(" FROM fdsz ");
			strSql.Append(" where fdbh=@fdbh ");
			SqlParameter[] parameters = {
					new SqlParameter("@fdbh", SqlDbType.NVarChar,50)			};
			parameters[0].Value = fdbh;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			// Only the first row is read. With no match, every property keeps its default and no
			// error is raised here.
			if(ds.Tables[0].Rows.Count>0)
			{
                this.Code = ds.Tables[0].Rows[0]["fdbh"].ToString();
                this.Name = ds.Tables[0].Rows[0]["fdmc"].ToString();
                this.Remark = ds.Tables[0].Rows[0]["fdbz"].ToString();
                this.Status = ds.Tables[0].Rows[0]["sby"].ToString();
                // A NULL fby or dby gives "" through DBNull.ToString, and these checks skip that
                // case. Amount then stays at 0 and EffectiveDate at DateTime.MinValue instead of
                // the Parse call throwing.
                if (ds.Tables[0].Rows[0]["fby"].ToString() != "")
                {
                    this.Amount = decimal.Parse(ds.Tables[0].Rows[0]["fby"].ToString());
                }
                if (ds.Tables[0].Rows[0]["dby"].ToString() != "")
                {
                    this.EffectiveDate = DateTime.Parse(ds.Tables[0].Rows[0]["dby"].ToString());
                }
			}
        }
        #endregion

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			// Inserts a new row built from all six properties, so they must be set first.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into fdsz(");
            strSql.Append("fdbh,fdmc,fdbz,sby,fby,dby)");
			strSql.Append(" values (");
            strSql.Append("@fdbh,@fdmc,@fdbz,@sby,@fby,@dby)");
			// fdbz is declared with 200 characters, while the other text parameters use 50.
			SqlParameter[] parameters = {
					new SqlParameter("@fdbh", SqlDbType.NVarChar,50),
					new SqlParameter("@fdmc", SqlDbType.NVarChar,50),
					new SqlParameter("@fdbz", SqlDbType.NVarChar,200),
					new SqlParameter("@sby", SqlDbType.NVarChar,50),
					new SqlParameter("@fby", SqlDbType.Decimal,9),
					new SqlParameter("@dby", SqlDbType.DateTime)};
			// Values go in by array index and must follow the declaration order above, for example
			// index 4 for the Decimal parameter and index 5 for the DateTime one.
			parameters[0].Value = Code;
			parameters[1].Value = Name;
			parameters[2].Value = Remark;
			parameters[3].Value = Status;
			parameters[4].Value = Amount;
			parameters[5].Value = EffectiveDate;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			// Rewrites every column of the row whose fdbh equals Code. Since fdbh is also set from
			// @fdbh, the key value itself never changes.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update fdsz set ");
			strSql.Append("fdbh=@fdbh,");
			strSql.Append("fdmc=@fdmc,");
			strSql.Append("fdbz=@fdbz,");
			strSql.Append("sby=@sby,");
			strSql.Append("fby=@fby,");
			strSql.Append("dby=@dby");
			// A Code with no matching row updates zero rows, and this method returns nothing that
			// shows it.
			strSql.Append(" where fdbh=@fdbh ");
			SqlParameter[] parameters = {
					new SqlParameter("@fdbh", SqlDbType.NVarChar,50),
					new SqlParameter("@fdmc", SqlDbType.NVarChar,50),
					new SqlParameter("@fdbz", SqlDbType.NVarChar,200),
					new SqlParameter("@sby", SqlDbType.NVarChar,50),
					new SqlParameter("@fby", SqlDbType.Decimal,9),
					new SqlParameter("@dby", SqlDbType.DateTime)};
			parameters[0].Value = Code;
			parameters[1].Value = Name;
			parameters[2].Value = Remark;
			parameters[3].Value = Status;
			parameters[4].Value = Amount;
			parameters[5].Value = EffectiveDate;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string fdbh)
		{
			
			// T-SQL allows "delete" without FROM. Rows are chosen by the argument, not by this
			// object's Code, and the properties are not touched.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete fdsz ");
			strSql.Append(" where fdbh=@fdbh ");
			SqlParameter[] parameters = {
					new SqlParameter("@fdbh", SqlDbType.NVarChar,50)			};
			parameters[0].Value = fdbh;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public void GetModel(string fdbh)
		{
			
			// Like the constructor, but on an existing instance. When no row matches, all earlier
			// values remain.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select fdbh,fdmc,fdbz,sby,fby,dby ");
			strSql.Append(" FROM fdsz ");
			strSql.Append(" where fdbh=@fdbh ");
			SqlParameter[] parameters = {
					new SqlParameter("@fdbh", SqlDbType.NVarChar,50)			};
			parameters[0].Value = fdbh;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
                this.Code = ds.Tables[0].Rows[0]["fdbh"].ToString();
                this.Name = ds.Tables[0].Rows[0]["fdmc"].ToString();
                this.Remark = ds.Tables[0].Rows[0]["fdbz"].ToString();
                this.Status = ds.Tables[0].Rows[0]["sby"].ToString();
                // A NULL fby or dby here keeps the previous Amount or EffectiveDate rather than
                // resetting it to its default.
                if (ds.Tables[0].Rows[0]["fby"].ToString() != "")
                {
                    this.Amount = decimal.Parse(ds.Tables[0].Rows[0]["fby"].ToString());
                }
                if (ds.Tables[0].Rows[0]["dby"].ToString() != "")
                {
                    this.EffectiveDate = DateTime.Parse(ds.Tables[0].Rows[0]["dby"].ToString());
                }
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// Returns all six columns of fdsz, with an optional filter.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select [fdbh],[fdmc],[fdbz],[sby],[fby],[dby] ");
			strSql.Append(" FROM fdsz ");
			// strWhere is appended verbatim after "where". An empty or whitespace-only value
			// returns every row, and null throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// Uses the parameterless Query overload, so the filter text must be complete SQL on
			// its own.
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
