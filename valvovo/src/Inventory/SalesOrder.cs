/*
 * Holds one row of table xsd as 19 properties keyed by the string xsdh, and moves that row to and
 * from the database through DbHelperSQL. The string constructor loads the row. Add and Update
 * write every property as a parameter, so the object should be fully populated first, either by
 * that constructor or by the caller. The caller supplies the key, and Add returns nothing.
 * GetSalesSummary and xshzAll total ssje and xssl per day, with GetSalesSummary also splitting by
 * ckmc. GetList returns raw rows, and all three take an optional where filter.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace valvovo.Inventory
{
	/// <summary>
	/// 数据访问类:SalesOrder
	/// </summary>
	public class SalesOrder
	{
		/// <summary>
		/// Leaves every property at its default so a caller can fill them before calling Add.
		/// </summary>
		public SalesOrder()
		{}
       
		#region  BasicMethod
        /// <summary>
        /// Holds xsdh, the key that Exists, Delete, the loading constructor and Update's where
        /// clause all match on. Add inserts it as given, since no value is generated for it.
        /// </summary>
        public string OrderNumber { get; set; }
        public string FranchiseeId { get; set; }
        public string card_id { get; set; }
        public int Points { get; set; }
        public decimal ProfitLoss { get; set; }
        public string WarehouseName { get; set; }
        /// <summary>
        /// A SaleDate left at its default DateTime.MinValue is below the SQL Server datetime range,
        /// so Add or Update would throw rather than write it.
        /// </summary>
        public DateTime SaleDate { get; set; }
        public int SaleQuantity { get; set; }
        public decimal ReceivableAmount { get; set; }
        public decimal ActualAmount { get; set; }
        public decimal CreditAmount { get; set; }
        public decimal ArrearsAmount { get; set; }
        public decimal GrossProfit { get; set; }
        public decimal FreightFee { get; set; }
        public string Note { get; set; }
        public int flag { get; set; }
        public string Salesperson { get; set; }
        public string Cashier { get; set; }
        public string remark { get; set; }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public SalesOrder(string xsdh)
		{
			// If no row matches, every property keeps its default and no error is raised.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select xsdh,jms_id,card_id,fen,yk,ckmc,xsrq,xssl,ysje,ssje,gzje,qkje,mlje,ysfy,bz,flag,yyy,syy,remark ");
			strSql.Append(" FROM xsd ");
			strSql.Append(" where xsdh=@xsdh ");
			SqlParameter[] parameters = {
					new SqlParameter("@xsdh", SqlDbType.NChar,20)			};
			parameters[0].Value = xsdh;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				// String columns are assigned directly, so a DBNull value becomes an empty string
				// rather than null.
				this.OrderNumber=ds.Tables[0].Rows[0]["xsdh"].ToString();
				this.FranchiseeId=ds.Tables[0].Rows[0]["jms_id"].ToString();
				this.card_id=ds.Tables[0].Rows[0]["card_id"].ToString();
				// Numeric and date columns are parsed only when their text is non-empty, so a
				// DBNull leaves 0 or DateTime.MinValue in place.
				if(ds.Tables[0].Rows[0]["fen"].ToString()!="")
				{
					this.Points=int.Parse(ds.Tables[0].Rows[0]["fen"].ToString());
				}
				if(ds.Tables[0].Rows[0]["yk"].ToString()!="")
				{
					this.ProfitLoss=decimal.Parse(ds.Tables[0].Rows[0]["yk"].ToString());
				}
				this.WarehouseName=ds.Tables[0].Rows[0]["ckmc"].ToString();
				if(ds.Tables[0].Rows[0]["xsrq"].ToString()!="")
				{
					// The column value is turned into text and parsed back under the same current
					// culture, which keeps the round trip consistent.
					this.SaleDate=DateTime.Parse(ds.Tables[0].Rows[0]["xsrq"].ToString());
				}
				if(ds.Tables[0].Rows[0]["xssl"].ToString()!="")
				{
					this.SaleQuantity=int.Parse(ds.Tables[0].Rows[0]["xssl"].ToString());
				}
				if(ds.Tables[0].Rows[0]["ysje"].ToString()!="")
				{
					this.ReceivableAmount=decimal.Parse(ds.Tables[0].Rows[0]["ysje"].ToString());
				}
				if(ds.Tables[0].Rows[0]["ssje"].ToString()!="")
				{
					this.ActualAmount=decimal.Parse(ds.Tables[0].Rows[0]["ssje"].ToString());
				}
				if(ds.Tables[0].Rows[0]["gzje"].ToString()!="")
				{
					this.CreditAmount=decimal.Parse(ds.Tables[0].Rows[0]["gzje"].ToString());
				}
				if(ds.Tables[0].Rows[0]["qkje"].ToString()!="")
				{
					this.ArrearsAmount=decimal.Parse(ds.Tables[0].Rows[0]["qkje"].ToString());
				}
				if(ds.Tables[0].Rows[0]["mlje"].ToString()!="")
				{
					this.GrossProfit=decimal.Parse(ds.Tables[0].Rows[0]["mlje"].ToString());
				}
				if(ds.Tables[0].Rows[0]["ysfy"].ToString()!="")
				{
					this.FreightFee=decimal.Parse(ds.Tables[0].Rows[0]["ysfy"].ToString());
				}
				this.Note=ds.Tables[0].Rows[0]["bz"].ToString();
				if(ds.Tables[0].Rows[0]["flag"].ToString()!="")
				{
					this.flag=int.Parse(ds.Tables[0].Rows[0]["flag"].ToString());
				}
				this.Salesperson=ds.Tables[0].Rows[0]["yyy"].ToString();
				this.Cashier=ds.Tables[0].Rows[0]["syy"].ToString();
				this.remark=ds.Tables[0].Rows[0]["remark"].ToString();
			}
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string xsdh)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from xsd");
			strSql.Append(" where xsdh=@xsdh ");
			SqlParameter[] parameters = {
					new SqlParameter("@xsdh", SqlDbType.NChar,20)			};
			parameters[0].Value = xsdh;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			// Inserts all 19 columns. Values are assigned to parameters by array index, so the
			// parameters array, the column list and the index assignments must stay in step. For
			// example, parameters[6] is @xsrq and receives SaleDate.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into xsd(");
			strSql.Append("xsdh,jms_id,card_id,fen,yk,ckmc,xsrq,xssl,ysje,ssje,gzje,qkje,mlje,ysfy,bz,flag,yyy,syy,remark)");
			strSql.Append(" values (");
			strSql.Append("@xsdh,@jms_id,@card_id,@fen,@yk,@ckmc,@xsrq,@xssl,@ysje,@ssje,@gzje,@qkje,@mlje,@ysfy,@bz,@flag,@yyy,@syy,@remark)");
			SqlParameter[] parameters = {
					new SqlParameter("@xsdh", SqlDbType.NChar,20),
					new SqlParameter("@jms_id", SqlDbType.NVarChar,50),
					new SqlParameter("@card_id", SqlDbType.NVarChar,50),
					new SqlParameter("@fen", SqlDbType.Int,4),
					new SqlParameter("@yk", SqlDbType.Money,8),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@xsrq", SqlDbType.DateTime),
					new SqlParameter("@xssl", SqlDbType.Int,4),
					new SqlParameter("@ysje", SqlDbType.Money,8),
					new SqlParameter("@ssje", SqlDbType.Money,8),
					new SqlParameter("@gzje", SqlDbType.Money,8),
					new SqlParameter("@qkje", SqlDbType.Money,8),
					new SqlParameter("@mlje", SqlDbType.Money,8),
					new SqlParameter("@ysfy", SqlDbType.Money,8),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@flag", SqlDbType.Int,4),
					new SqlParameter("@yyy", SqlDbType.Char,10),
					new SqlParameter("@syy", SqlDbType.Char,10),
					new SqlParameter("@remark", SqlDbType.NChar,30)};
			// Each index here matches the parameter at the same position in the array above.
			parameters[0].Value = OrderNumber;
			parameters[1].Value = FranchiseeId;
			parameters[2].Value = card_id;
			parameters[3].Value = Points;
			parameters[4].Value = ProfitLoss;
			parameters[5].Value = WarehouseName;
			parameters[6].Value = SaleDate;
			parameters[7].Value = SaleQuantity;
			parameters[8].Value = ReceivableAmount;
			parameters[9].Value = ActualAmount;
			parameters[10].Value = CreditAmount;
			parameters[11].Value = ArrearsAmount;
			parameters[12].Value = GrossProfit;
			parameters[13].Value = FreightFee;
			parameters[14].Value = Note;
			parameters[15].Value = flag;
			parameters[16].Value = Salesperson;
			parameters[17].Value = Cashier;
			parameters[18].Value = remark;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			// Rewrites every column except xsdh, which only selects the row. If no row matches,
			// nothing changes and no error is raised, because the result of ExecuteSql is
			// discarded.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update xsd set ");
			strSql.Append("jms_id=@jms_id,");
			strSql.Append("card_id=@card_id,");
			strSql.Append("fen=@fen,");
			strSql.Append("yk=@yk,");
			strSql.Append("ckmc=@ckmc,");
			strSql.Append("xsrq=@xsrq,");
			strSql.Append("xssl=@xssl,");
			strSql.Append("ysje=@ysje,");
			strSql.Append("ssje=@ssje,");
			strSql.Append("gzje=@gzje,");
			strSql.Append("qkje=@qkje,");
			strSql.Append("mlje=@mlje,");
			strSql.Append("ysfy=@ysfy,");
			strSql.Append("bz=@bz,");
			strSql.Append("flag=@flag,");
			strSql.Append("yyy=@yyy,");
			strSql.Append("syy=@syy,");
			strSql.Append("remark=@remark");
			strSql.Append(" where xsdh=@xsdh ");
			SqlParameter[] parameters = {
					new SqlParameter("@xsdh", SqlDbType.NChar,20),
					new SqlParameter("@jms_id", SqlDbType.NVarChar,50),
					new SqlParameter("@card_id", SqlDbType.NVarChar,50),
					new SqlParameter("@fen", SqlDbType.Int,4),
					new SqlParameter("@yk", SqlDbType.Money,8),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@xsrq", SqlDbType.DateTime),
					new SqlParameter("@xssl", SqlDbType.Int,4),
					new SqlParameter("@ysje", SqlDbType.Money,8),
					new SqlParameter("@ssje", SqlDbType.Money,8),
					new SqlParameter("@gzje", SqlDbType.Money,8),
					new SqlParameter("@qkje", SqlDbType.Money,8),
					new SqlParameter("@mlje", SqlDbType.Money,8),
					new SqlParameter("@ysfy", SqlDbType.Money,8),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@flag", SqlDbType.Int,4),
					new SqlParameter("@yyy", SqlDbType.Char,10),
					new SqlParameter("@syy", SqlDbType.Char,10),
					new SqlParameter("@remark", SqlDbType.NChar,30)};
			// Uses the same index-to-property mapping as Add, so any change to one array must also
			// be made in the other.
			parameters[0].Value = OrderNumber;
			parameters[1].Value = FranchiseeId;
			parameters[2].Value = card_id;
			parameters[3].Value = Points;
			parameters[4].Value = ProfitLoss;
			parameters[5].Value = WarehouseName;
			parameters[6].Value = SaleDate;
			parameters[7].Value = SaleQuantity;
			parameters[8].Value = ReceivableAmount;
			parameters[9].Value = ActualAmount;
			parameters[10].Value = CreditAmount;
			parameters[11].Value = ArrearsAmount;
			parameters[12].Value = GrossProfit;
			parameters[13].Value = FreightFee;
			parameters[14].Value = Note;
			parameters[15].Value = flag;
			parameters[16].Value = Salesperson;
			parameters[17].Value = Cashier;
			parameters[18].Value = remark;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string xsdh)
		{
			
			// Deleting a key that does not exist affects no rows and raises no error.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from xsd ");
			strSql.Append(" where xsdh=@xsdh ");
			SqlParameter[] parameters = {
					new SqlParameter("@xsdh", SqlDbType.NChar,20)			};
			parameters[0].Value = xsdh;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 得到数据列表
		/// </summary>
		public DataSet GetSalesSummary(string strWhere)
		{
			// Style 120 gives year-month-day first, so varchar(10) keeps just the date and sales
			// at different times on one day share a group. For example, two rows on the same day
			// and ckmc with ssje 100 and 50 and xssl 2 and 1 produce one row with ssje 150 and
			// xssl 3.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select sum(ssje) as ssje ,sum(xssl) as xssl,CONVERT(varchar(10),xsrq,120) as xsrq ,ckmc");
			strSql.Append(" FROM xsd ");
            // The filter goes into the where clause before grouping, so it restricts individual
            // rows, not groups, and it can refer to any xsd column.
            if (strWhere.Trim() != "")
            {
				strSql.Append(" where "+strWhere);
			}
            // The grouping expression must match the select expression exactly, or SQL Server
            // rejects the converted xsrq column.
            strSql.Append(" group by CONVERT(varchar(10),xsrq,120) ,ckmc ");
			return DbHelperSQL.Query(strSql.ToString());
		}
        /// <summary>
        /// Same daily totals as GetSalesSummary but without ckmc, so rows for all ckmc values on
        /// one day are summed into a single row.
        /// </summary>
        public DataSet xshzAll(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sum(ssje) as ssje ,sum(xssl) as xssl,CONVERT(varchar(10),xsrq,120) as xsrq ");
            strSql.Append(" FROM xsd ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by CONVERT(varchar(10),xsrq,120)  ");
            return DbHelperSQL.Query(strSql.ToString());
        }

		/// <summary>
		/// 得到数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// Returns every xsd column. With an empty filter it returns the whole table, and with
			// a null filter Trim throws NullReferenceException.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM xsd ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  ExtensionMethod
	}
}
