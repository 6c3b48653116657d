/*
 * Maps one row of table Hydj onto an object and reads or writes it through parameterized SQL sent
 * to DbHelperSQL. There is no loading constructor: create the object, then either call GetModel to
 * fill it from the row whose Hydj_bm matches, or set the properties and call Add or Update. Add
 * and Update read all six properties. GetModel, Delete and GetList work from their arguments, and
 * GetList returns rows without touching the instance.
 */
using System; 
using System.Data; 
using System.Text; 
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	/// <summary>
	/// 会员折扣标签
	/// </summary>
	public class MemberPrice
	{
		
		#region Model
		private string _hydj_bm;
		private string _hydj_mc;
		private decimal _hydj_dzbl;
		private decimal _hydj_rate;
		private decimal _hydj_je;
        private decimal _hydj_kcdz;
        public MemberPrice()
        { }
        /// <summary>
        /// 库存抵折
        /// </summary>
        public decimal StockOffset
        {
            get { return _hydj_kcdz; }
            set { _hydj_kcdz = value; }
        }

		public string Code
		{
			set{ _hydj_bm=value;}
			get{return _hydj_bm;}
		}
		public string Name
		{
			set{ _hydj_mc=value;}
			get{return _hydj_mc;}
		}
		public decimal DiscountRate
		{
			set{ _hydj_dzbl=value;}
			get{return _hydj_dzbl;}
		}
		public decimal Hydj_rate
		{
			set{ _hydj_rate=value;}
			get{return _hydj_rate;}
		}
		public decimal Amount
		{
			set{ _hydj_je=value;}
			get{return _hydj_je;}
		}
		#endregion Model

		#region  ExtensionMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			// Inserts all six property values as a new row without checking for an existing
			// Hydj_bm. Decimal properties never assigned go in as 0.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Hydj(");
			strSql.Append("Hydj_bm,Hydj_mc,Hydj_dzbl,Hydj_rate,hydj_je,hydj_kcdz)");
			strSql.Append(" values (");
			strSql.Append("@Hydj_bm,@Hydj_mc,@Hydj_dzbl,@Hydj_rate,@hydj_je,@hydj_kcdz)");
			SqlParameter[] parameters = {
					new SqlParameter("@Hydj_bm", SqlDbType.VarChar,50),
					new SqlParameter("@Hydj_mc", SqlDbType.VarChar,50),
					new SqlParameter("@Hydj_dzbl", SqlDbType.Decimal),
					new SqlParameter("@Hydj_rate", SqlDbType.Decimal),
					new SqlParameter("@hydj_je", SqlDbType.Decimal),
					new SqlParameter("@hydj_kcdz", SqlDbType.Decimal)};
			parameters[0].Value = Code;
			parameters[1].Value = Name;
			parameters[2].Value = DiscountRate;
			parameters[3].Value = Hydj_rate;
			parameters[4].Value = Amount;
			parameters[5].Value = StockOffset;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("upDate Hydj set ");
			strSql.Append("Hydj_bm=@Hydj_bm,");
			strSql.Append("Hydj_mc=@Hydj_mc,");
			strSql.Append("Hydj_dzbl=@Hydj_dzbl,");
			strSql.Append("Hydj_rate=@Hydj_rate,");
			strSql.Append("hydj_je=@hydj_je ,");
            strSql.Append("hydj_kcdz=@hydj_kcdz");
			// Hydj_bm is matched with the same value that is written to it, so Code selects the
			// row and cannot itself be changed here. With no matching row, nothing happens.
			strSql.Append(" where Hydj_bm=@Hydj_bm ");
			SqlParameter[] parameters = {
					new SqlParameter("@Hydj_bm", SqlDbType.VarChar,50),
					new SqlParameter("@Hydj_mc", SqlDbType.VarChar,50),
					new SqlParameter("@Hydj_dzbl", SqlDbType.Decimal),
					new SqlParameter("@Hydj_rate", SqlDbType.Decimal),
					new SqlParameter("@hydj_je", SqlDbType.Decimal),
					new SqlParameter("@hydj_kcdz", SqlDbType.Decimal)};
			parameters[0].Value = Code;
			parameters[1].Value = Name;
			parameters[2].Value = DiscountRate;
			parameters[3].Value = Hydj_rate;
			parameters[4].Value = Amount;
            parameters[5].Value = StockOffset;
		
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public void GetModel(string Hydj_bm)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select Hydj_bm,Hydj_mc,Hydj_dzbl,Hydj_rate,hydj_je,hydj_kcdz ");
			strSql.Append(" FROM Hydj ");
			strSql.Append(" where Hydj_bm=@Hydj_bm ");
			SqlParameter[] parameters = {
					new SqlParameter("@Hydj_bm", SqlDbType.VarChar,50)			};
			parameters[0].Value = Hydj_bm;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			// If no row matches, the instance keeps whatever values it already held, so reusing
			// one object for a missing code leaves the previous record's data in place.
			if(ds.Tables[0].Rows.Count>0)
			{
				this.Code=ds.Tables[0].Rows[0]["Hydj_bm"].ToString();
				this.Name=ds.Tables[0].Rows[0]["Hydj_mc"].ToString();
				// Empty text means a NULL column, since DBNull.ToString gives an empty string.
				// Such a column leaves the property at its previous value rather than resetting it
				// to 0.
				if(ds.Tables[0].Rows[0]["Hydj_dzbl"].ToString()!="")
				{
					this.DiscountRate=decimal.Parse(ds.Tables[0].Rows[0]["Hydj_dzbl"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Hydj_rate"].ToString()!="")
				{
					this.Hydj_rate=decimal.Parse(ds.Tables[0].Rows[0]["Hydj_rate"].ToString());
				}
				if(ds.Tables[0].Rows[0]["hydj_je"].ToString()!="")
				{
					this.Amount=decimal.Parse(ds.Tables[0].Rows[0]["hydj_je"].ToString());
				}
                if (ds.Tables[0].Rows[0]["hydj_kcdz"].ToString() != "")
                {
                    this.StockOffset = decimal.Parse(ds.Tables[0].Rows[0]["hydj_kcdz"].ToString());
                }
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string Hydj_bm)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Hydj ");
			// The argument, not Code, chooses the row, so the instance's state plays no part.
			strSql.Append(" where Hydj_bm=@Hydj_bm ");
			SqlParameter[] parameters = {
					new SqlParameter("@Hydj_bm", SqlDbType.VarChar,50)			};
			parameters[0].Value = Hydj_bm;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [Hydj_bm],[Hydj_dzbl],[hydj_je],[Hydj_mc],[Hydj_rate],[hydj_kcdz] ");
            strSql.Append(" FROM Hydj ");
            // The filter text is appended as given after WHERE. Empty or whitespace selects every
            // row, null throws at Trim, and only the six named columns are returned.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

		#endregion  ExtensionMethod
	}
}
