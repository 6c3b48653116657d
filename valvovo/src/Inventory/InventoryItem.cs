/*
 * Maps one row of table kcsp onto an object with six properties, and reads or writes that table
 * through parameterized SQL passed to DbHelperSQL. A row is identified by the pair of spbm and
 * ckmc. Exists, UpdateSL and Update match both, while the loading constructor, UpdateSpbm and
 * Delete match spbm alone, so they reach that code in every warehouse. Add and Update take their
 * values from the current properties, so those must be set first. The other methods take their
 * keys as arguments, and GetList returns raw rows without filling any property.
 */
using System; 
using System.Data; 
using System.Text; 
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	/// <summary>
	/// InventoryItem
	/// </summary>
	public class InventoryItem
	{
		
        #region Model
        private string _spbm;
        private decimal _cbdj;
        private int _kcsl;
        private decimal _kcje;
        private string _ckmc;
        private decimal _zxjhj;
        public InventoryItem()
        { }

        public string ProductCode
        {
            get { return _spbm; }
            set { _spbm = value; }
        }

        public decimal CostPrice
        {
            get { return _cbdj; }
            set { _cbdj = value; }
        }

        public int StockQuantity
        {
            get { return _kcsl; }
            set { _kcsl = value; }
        }

        public decimal StockAmount
        {
            get { return _kcje; }
            set { _kcje = value; }
        }

        public string WarehouseName
        {
            get { return _ckmc; }
            set { _ckmc = value; }
        }

        public decimal LatestPurchasePrice
        {
            get { return _zxjhj; }
            set { _zxjhj = value; }
        }
		#endregion Model

		#region  BasicMethod

		/// <summary>
		/// Loads the first row whose spbm equals the argument into this instance. The query matches
		/// spbm only and has no ordering, so when the code exists in several warehouses, which row
		/// is used is not fixed. With no match, every property keeps its default: null strings and
		/// zero numbers.
		/// </summary>
		public InventoryItem(string spbm)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select spbm,cbdj,kcsl,kcje,ckmc,zxjhj ");
			strSql.Append(" FROM kcsp ");
			strSql.Append(" where spbm=@spbm ");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20)			};
			parameters[0].Value = spbm;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				this.ProductCode=ds.Tables[0].Rows[0]["spbm"].ToString();
				// A NULL column becomes an empty string through DBNull.ToString, so this test
				// leaves CostPrice at 0 instead of handing "" to decimal.Parse. The same guard
				// covers kcsl, kcje and zxjhj, while the string columns are copied as empty
				// strings.
				if(ds.Tables[0].Rows[0]["cbdj"].ToString()!="")
				{
					this.CostPrice=decimal.Parse(ds.Tables[0].Rows[0]["cbdj"].ToString());
				}
				if(ds.Tables[0].Rows[0]["kcsl"].ToString()!="")
				{
					this.StockQuantity=int.Parse(ds.Tables[0].Rows[0]["kcsl"].ToString());
				}
				if(ds.Tables[0].Rows[0]["kcje"].ToString()!="")
				{
					this.StockAmount=decimal.Parse(ds.Tables[0].Rows[0]["kcje"].ToString());
				}
				this.WarehouseName=ds.Tables[0].Rows[0]["ckmc"].ToString();
				if(ds.Tables[0].Rows[0]["zxjhj"].ToString()!="")
				{
					this.LatestPurchasePrice=decimal.Parse(ds.Tables[0].Rows[0]["zxjhj"].ToString());
				}
			}
		}

		#endregion  BasicMethod
		#region  ExtensionMethod
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string spbm,string ckmc)
		{
			// Counts rows matching both the product code and the warehouse name, so the same code
			// held in another warehouse does not count.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from kcsp");
			strSql.Append(" where spbm=@spbm and ckmc=@ckmc ");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20),
                    new SqlParameter("@ckmc",SqlDbType.NChar,20)};
			parameters[0].Value = spbm;
            parameters[1].Value = ckmc;
			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			// Inserts the current property values as a new row without checking whether the spbm
			// and ckmc pair is already present. Numeric properties never assigned are written as
			// 0.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into kcsp(");
			strSql.Append("spbm,cbdj,kcsl,kcje,ckmc,zxjhj)");
			strSql.Append(" values (");
			strSql.Append("@spbm,@cbdj,@kcsl,@kcje,@ckmc,@zxjhj)");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@cbdj", SqlDbType.Money,8),
					new SqlParameter("@kcsl", SqlDbType.Int,4),
					new SqlParameter("@kcje", SqlDbType.Money,8),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@zxjhj", SqlDbType.Money,8)};
			parameters[0].Value = ProductCode;
			parameters[1].Value = CostPrice;
			parameters[2].Value = StockQuantity;
			parameters[3].Value = StockAmount;
			parameters[4].Value = WarehouseName;
			parameters[5].Value = LatestPurchasePrice;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		
		/// <summary>
		/// 更新加载库存数量
		/// </summary>
		public void UpdateSL(string spbm,string ckmc,int sl)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update kcsp set ");
			// Subtracts sl inside SQL, so the change applies to the stored value rather than to
			// this instance's StockQuantity. For example, kcsl 10 and sl 3 leave 7, while sl -3
			// gives 13. kcje is not adjusted, and with no matching row nothing changes.
			strSql.Append("kcsl=kcsl-@kcsl");
			strSql.Append(" where spbm=@spbm and ckmc=@ckmc ");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@kcsl", SqlDbType.Int,4)};
			parameters[0].Value = spbm;
			parameters[1].Value = ckmc;
			parameters[2].Value = sl;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// Renames a product code from yspbm to xspbm in every warehouse at once, because only spbm
		/// is matched. Update cannot change spbm.
		/// </summary>
		public void UpdateSpbm(string yspbm, string xspbm)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update kcsp set ");
			strSql.Append("spbm=@xspbm");
			strSql.Append(" where spbm=@yspbm  ");
			SqlParameter[] parameters = {
					new SqlParameter("@xspbm", SqlDbType.NVarChar,40),
					new SqlParameter("@yspbm", SqlDbType.NVarChar,40)};
			parameters[0].Value = xspbm;
			parameters[1].Value = yspbm;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update kcsp set ");
			strSql.Append("spbm=@spbm,");
			strSql.Append("cbdj=@cbdj,");
			strSql.Append("kcsl=@kcsl,");
			strSql.Append("kcje=@kcje,");
			strSql.Append("ckmc=@ckmc,");
			strSql.Append("zxjhj=@zxjhj");
			// The WHERE clause reuses @spbm and @ckmc from the SET list, so the row is found by
			// the current ProductCode and WarehouseName and those two columns are written back
			// unchanged. Only cbdj, kcsl, kcje and zxjhj actually change.
			strSql.Append(" where spbm=@spbm and ckmc=@ckmc ");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@cbdj", SqlDbType.Money,8),
					new SqlParameter("@kcsl", SqlDbType.Int,4),
					new SqlParameter("@kcje", SqlDbType.Money,8),
					new SqlParameter("@ckmc", SqlDbType.NChar,20),
					new SqlParameter("@zxjhj", SqlDbType.Money,8)};
			parameters[0].Value = ProductCode;
			parameters[1].Value = CostPrice;
			parameters[2].Value = StockQuantity;
			parameters[3].Value = StockAmount;
			parameters[4].Value = WarehouseName;
			parameters[5].Value = LatestPurchasePrice;
		
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string spbm)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from kcsp ");
			// Matches spbm only, so the code is removed from every warehouse.
			strSql.Append(" where spbm=@spbm ");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20)			};
			parameters[0].Value = spbm;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 当前仓库
        /// </summary>
        /// <param name="ckmc"></param>
        public void DeleteAll(string ckmc)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from kcsp where ckmc=@ckmc ");
            SqlParameter[] parameters = {
                    new SqlParameter("@ckmc", SqlDbType.NChar,20)};
            // A null name is replaced by an empty string so the parameter always holds a value.
            // Every row of the given warehouse is removed.
            parameters[0].Value = ckmc ?? "";

            DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM kcsp ");
            // strWhere is appended verbatim after WHERE. An empty or whitespace-only string
            // returns every row, and null throws NullReferenceException at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

		#endregion  ExtensionMethod
	}
}
