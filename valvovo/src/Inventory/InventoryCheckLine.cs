/*
 * Maps one row of the pdbmx table onto an object and runs the SQL that reads and writes that table
 * through DbHelperOleDb. The keyed constructor fills the properties from the row matching a pddh
 * and spbm pair. Add and Update send all eighteen properties back as parameters in the same column
 * order, so a row can be loaded or filled in, edited, then written. Updatepdsl and the delete
 * methods act on rows picked by their arguments, not on the object's state. The GetList methods
 * return DataSets built from a caller-supplied filter appended after WHERE.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
namespace valvovo.Inventory
{
	public class InventoryCheckLine
	{
		
		/// <summary>
		/// Backing fields, one per pdbmx column and named after it; each public property below
		/// reads and writes exactly one of them, for example VoucherNumber uses _pddh for column
		/// pddh.
		/// </summary>
		string _pddh;
		string _spbm;
		string _pp;
		string _lb;
		string _kh;
		string _ys;
		string _cm;
		int _kcsl;
		string _spms;
		int _pdsl;
		DateTime _pdsj;
		int _py;
		decimal _cbdj;
		decimal _pyje;
		string _ckmc;
		string _kgy;
		decimal _kcje;
		decimal _pdje;

		/// <summary>
		/// Leaves every field at its default: strings null, numbers 0 and CountTime at
		/// DateTime.MinValue, which is what Add writes for any property not set.
		/// </summary>
		public InventoryCheckLine()
		{}
		public string VoucherNumber
		{
			set{ _pddh=value;}
			get{return _pddh;}
		}
		public string ProductCode
		{
			set{ _spbm=value;}
			get{return _spbm;}
		}
		public string Brand
		{
			set{ _pp=value;}
			get{return _pp;}
		}
		public string Category
		{
			set{ _lb=value;}
			get{return _lb;}
		}
		public string ModelNumber
		{
			set{ _kh=value;}
			get{return _kh;}
		}
		public string Color
		{
			set{ _ys=value;}
			get{return _ys;}
		}
		public string Size
		{
			set{ _cm=value;}
			get{return _cm;}
		}
		public int StockQuantity
		{
			set{ _kcsl=value;}
			get{return _kcsl;}
		}
		public string ProductDescription
		{
			set{ _spms=value;}
			get{return _spms;}
		}
		public int CountedQuantity
		{
			set{ _pdsl=value;}
			get{return _pdsl;}
		}
		public DateTime CountTime
		{
			set{ _pdsj=value;}
			get{return _pdsj;}
		}
		/// <summary>
		/// Stored as given; the class never derives it from CountedQuantity and StockQuantity,
		/// although GetList and GetListMx compute such differences in SQL.
		/// </summary>
		public int DifferenceQuantity
		{
			set{ _py=value;}
			get{return _py;}
		}
		public decimal UnitCost
		{
			set{ _cbdj=value;}
			get{return _cbdj;}
		}
		public decimal DifferenceAmount
		{
			set{ _pyje=value;}
			get{return _pyje;}
		}
		public string WarehouseName
		{
			set{ _ckmc=value;}
			get{return _ckmc;}
		}
		public string Keeper
		{
			set{ _kgy=value;}
			get{return _kgy;}
		}
		public decimal StockAmount
		{
			set{ _kcje=value;}
			get{return _kcje;}
		}
		public decimal CountedAmount
		{
			set{ _pdje=value;}
			get{return _pdje;}
		}
		/// <summary>
		/// Loads the first row whose pddh and spbm match the arguments; when no row matches, the
		/// object keeps the parameterless defaults and no error is raised.
		/// </summary>
		public InventoryCheckLine(string pddh,string spbm)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select pddh,spbm,pp,lb,kh,ys,cm,kcsl,spms,pdsl,pdsj,py,cbdj,pyje,ckmc,kgy,kcje,pdje ");
			strSql.Append(" FROM pdbmx ");
            strSql.Append(" where pddh=@pddh and spbm=@spbm ");
            // Values are assigned by index below, so keep this array in the same order as the
            // placeholders in the SQL text.
            OleDbParameter[] parameters = {
					new OleDbParameter("@pddh", OleDbType.VarChar,50),
					new OleDbParameter("@spbm", OleDbType.VarChar,50)};
			parameters[0].Value = pddh;
			parameters[1].Value = spbm;

            DataSet ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
			// Text columns are copied with ToString, so a database NULL (DBNull) becomes an empty
			// string.
			if(ds.Tables[0].Rows.Count>0)
			{
					VoucherNumber=ds.Tables[0].Rows[0]["pddh"].ToString();
					ProductCode=ds.Tables[0].Rows[0]["spbm"].ToString();
					Brand=ds.Tables[0].Rows[0]["pp"].ToString();
					Category=ds.Tables[0].Rows[0]["lb"].ToString();
					ModelNumber=ds.Tables[0].Rows[0]["kh"].ToString();
					Color=ds.Tables[0].Rows[0]["ys"].ToString();
					Size=ds.Tables[0].Rows[0]["cm"].ToString();
					// Numeric and date columns are parsed only when their text is non-empty, so a
					// NULL leaves the property at its default; for example a NULL kcsl keeps
					// StockQuantity at 0. Non-empty text that int.Parse cannot read, such as a
					// value with a decimal part, throws.
					if(ds.Tables[0].Rows[0]["kcsl"].ToString()!="")
					{
						StockQuantity=int.Parse(ds.Tables[0].Rows[0]["kcsl"].ToString());
					}
					ProductDescription=ds.Tables[0].Rows[0]["spms"].ToString();
					if(ds.Tables[0].Rows[0]["pdsl"].ToString()!="")
					{
						CountedQuantity=int.Parse(ds.Tables[0].Rows[0]["pdsl"].ToString());
					}
					// DateTime.Parse reads text that ToString produced under the current culture,
					// so both steps use the same format.
					if(ds.Tables[0].Rows[0]["pdsj"].ToString()!="")
					{
						CountTime=DateTime.Parse(ds.Tables[0].Rows[0]["pdsj"].ToString());
					}
					if(ds.Tables[0].Rows[0]["py"].ToString()!="")
					{
						DifferenceQuantity=int.Parse(ds.Tables[0].Rows[0]["py"].ToString());
					}
					if(ds.Tables[0].Rows[0]["cbdj"].ToString()!="")
					{
						UnitCost=decimal.Parse(ds.Tables[0].Rows[0]["cbdj"].ToString());
					}
					if(ds.Tables[0].Rows[0]["pyje"].ToString()!="")
					{
						DifferenceAmount=decimal.Parse(ds.Tables[0].Rows[0]["pyje"].ToString());
					}
					WarehouseName=ds.Tables[0].Rows[0]["ckmc"].ToString();
					Keeper=ds.Tables[0].Rows[0]["kgy"].ToString();
					if(ds.Tables[0].Rows[0]["kcje"].ToString()!="")
					{
						StockAmount=decimal.Parse(ds.Tables[0].Rows[0]["kcje"].ToString());
					}
					if(ds.Tables[0].Rows[0]["pdje"].ToString()!="")
					{
						CountedAmount=decimal.Parse(ds.Tables[0].Rows[0]["pdje"].ToString());
					}
			}
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			// Inserts a new row from all eighteen properties; the method itself does not check
			// whether a row with the same pddh and spbm already exists.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into pdbmx(");
			strSql.Append("pddh,spbm,pp,lb,kh,ys,cm,kcsl,spms,pdsl,pdsj,py,cbdj,pyje,ckmc,kgy,kcje,pdje)");
			strSql.Append(" values (");
			strSql.Append("@pddh,@spbm,@pp,@lb,@kh,@ys,@cm,@kcsl,@spms,@pdsl,@pdsj,@py,@cbdj,@pyje,@ckmc,@kgy,@kcje,@pdje)");
			// Parameters follow the order of the insert column list, and the parameters[n]
			// assignments below must stay aligned with it.
			OleDbParameter[] parameters = {
					new OleDbParameter("@pddh", OleDbType.VarChar,20),
					new OleDbParameter("@spbm", OleDbType.VarChar,20),
					new OleDbParameter("@pp", OleDbType.VarChar,50),
					new OleDbParameter("@lb", OleDbType.VarChar,50),
					new OleDbParameter("@kh", OleDbType.VarChar,50),
					new OleDbParameter("@ys", OleDbType.VarChar,50),
					new OleDbParameter("@cm", OleDbType.VarChar,50),
					new OleDbParameter("@kcsl", OleDbType.Integer,4),
					new OleDbParameter("@spms", OleDbType.VarChar,50),
					new OleDbParameter("@pdsl", OleDbType.Integer,4),
					new OleDbParameter("@pdsj", OleDbType.Date),
					new OleDbParameter("@py", OleDbType.Integer,4),
					new OleDbParameter("@cbdj", OleDbType.Decimal),
					new OleDbParameter("@pyje", OleDbType.Decimal),
					new OleDbParameter("@ckmc", OleDbType.VarChar,20),
					new OleDbParameter("@kgy", OleDbType.VarChar,10),
					new OleDbParameter("@kcje", OleDbType.Decimal),
					new OleDbParameter("@pdje", OleDbType.Decimal)};
			parameters[0].Value = VoucherNumber;
			parameters[1].Value = ProductCode;
			parameters[2].Value = Brand;
			parameters[3].Value = Category;
			parameters[4].Value = ModelNumber;
			parameters[5].Value = Color;
			parameters[6].Value = Size;
			parameters[7].Value = StockQuantity;
			parameters[8].Value = ProductDescription;
			parameters[9].Value = CountedQuantity;
			// Sent even when never set, in which case it carries DateTime.MinValue.
			parameters[10].Value = CountTime;
			parameters[11].Value = DifferenceQuantity;
			parameters[12].Value = UnitCost;
			parameters[13].Value = DifferenceAmount;
			parameters[14].Value = WarehouseName;
			parameters[15].Value = Keeper;
			parameters[16].Value = StockAmount;
			parameters[17].Value = CountedAmount;

            DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
		}
        
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public void Updatepdsl(int sl,int pds,string bm)
        {
			// Adds sl to pdsl and pds to py in place for every row with spbm equal to bm, across
			// all vouchers and warehouses, since the WHERE clause has no pddh or ckmc. For example
			// pdsl 10 and py -2 with sl 3 and pds 3 become 13 and 1. By SQL rules a NULL column
			// stays NULL after the addition.
			StringBuilder strSql=new StringBuilder();
           strSql.Append("update pdbmx set ");
           strSql.Append("pdsl=pdsl+@pdsl ,");
           strSql.Append("py=py+@pds");
           strSql.Append(" where  spbm=@spbm ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@pdsl", OleDbType.Integer,4),
                    new OleDbParameter("@pds", OleDbType.Integer,4),
					new OleDbParameter("@spbm", OleDbType.VarChar,20)
                                      };
            parameters[0].Value = sl;
            parameters[1].Value = pds;
            parameters[2].Value = bm;
            DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);

        }
        /// <summary>
        /// Writes every property back to pdbmx in one UPDATE keyed on pddh and spbm, with
        /// parameters assigned in the same order as the SET list.
        /// </summary>
        public void Update()
        {
            StringBuilder strSql = new StringBuilder();
    		strSql.Append("update pdbmx set ");
			strSql.Append("pddh=@pddh,");
			strSql.Append("spbm=@spbm,");
			strSql.Append("pp=@pp,");
			strSql.Append("lb=@lb,");
			strSql.Append("kh=@kh,");
			strSql.Append("ys=@ys,");
			strSql.Append("cm=@cm,");
			strSql.Append("kcsl=@kcsl,");
			strSql.Append("spms=@spms,");
			strSql.Append("pdsl=@pdsl,");
			strSql.Append("pdsj=@pdsj,");
			strSql.Append("py=@py,");
			strSql.Append("cbdj=@cbdj,");
			strSql.Append("pyje=@pyje,");
			strSql.Append("ckmc=@ckmc,");
			strSql.Append("kgy=@kgy,");
			strSql.Append("kcje=@kcje,");
			strSql.Append("pdje=@pdje");
            strSql.Append(" where pddh=@pddh and spbm=@spbm ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@pddh", OleDbType.VarChar,20),
					new OleDbParameter("@spbm", OleDbType.VarChar,20),
					new OleDbParameter("@pp", OleDbType.VarChar,50),
					new OleDbParameter("@lb", OleDbType.VarChar,50),
					new OleDbParameter("@kh", OleDbType.VarChar,50),
					new OleDbParameter("@ys", OleDbType.VarChar,50),
					new OleDbParameter("@cm", OleDbType.VarChar,50),
					new OleDbParameter("@kcsl", OleDbType.Integer,4),
					new OleDbParameter("@spms", OleDbType.VarChar,50),
					new OleDbParameter("@pdsl", OleDbType.Integer,4),
					new OleDbParameter("@pdsj", OleDbType.Date),
					new OleDbParameter("@py", OleDbType.Integer,4),
					new OleDbParameter("@cbdj", OleDbType.Decimal),
					new OleDbParameter("@pyje", OleDbType.Decimal),
					new OleDbParameter("@ckmc", OleDbType.VarChar,20),
					new OleDbParameter("@kgy", OleDbType.VarChar,10),
					new OleDbParameter("@kcje", OleDbType.Decimal),
					new OleDbParameter("@pdje", OleDbType.Decimal)};
			parameters[0].Value = VoucherNumber;
			parameters[1].Value = ProductCode;
			parameters[2].Value = Brand;
			parameters[3].Value = Category;
			parameters[4].Value = ModelNumber;
			parameters[5].Value = Color;
			parameters[6].Value = Size;
			parameters[7].Value = StockQuantity;
			parameters[8].Value = ProductDescription;
			parameters[9].Value = CountedQuantity;
			parameters[10].Value = CountTime;
			parameters[11].Value = DifferenceQuantity;
			parameters[12].Value = UnitCost;
			parameters[13].Value = DifferenceAmount;
			parameters[14].Value = WarehouseName;
			parameters[15].Value = Keeper;
			parameters[16].Value = StockAmount;
			parameters[17].Value = CountedAmount;

            DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(string ck,string bm)
        {

            // Removes every row for product bm in warehouse ck, whatever its pddh, so all counts
            // of that product in that warehouse go at once.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from pdbmx ");
            strSql.Append(" where ckmc=@ckmc and spbm=@spbm ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ckmc", OleDbType.VarChar,50),
					new OleDbParameter("@spbm", OleDbType.VarChar,50)			};
            parameters[0].Value = ck;
            parameters[1].Value = bm;
            DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Removes rows of product spbm whose pdsj equals times exactly, so times must match the
        /// stored value to whatever precision the column holds; a row counted a moment earlier or
        /// later is kept.
        /// </summary>
        public void DeleteBytime(string spbm, DateTime times)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from pdbmx ");
            strSql.Append(" where spbm=@spbm and  pdsj=@pdsj ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@spbm", OleDbType.VarChar,50),
					new OleDbParameter("@pdsj", OleDbType.Date,20)			};
            parameters[0].Value = spbm;
            parameters[1].Value = times;
            DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Empties the whole pdbmx table with no filter and no parameters.
        /// </summary>
        public void DeleteAll()
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from pdbmx ");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		
		/// <summary>
        /// 获得单条商品信息数据
		/// </summary>
		public DataSet GetList(string strWhere)
		{
            // Returns one row per product and warehouse, with pdsl summed, pdsj as the latest
            // count time and py recomputed as that sum minus kcsl, ignoring the stored py. For
            // example two rows of one product with pdsl 4 and 6 and kcsl 12 give pdsl 10 and py
            // -2. Because kcsl is grouped on, rows of one product with different kcsl appear
            // separately.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  [spbm],[pp],[lb],[kh],[ys],[cm],kcsl,[spms],sum(pdsl) as pdsl,max(pdsj) as pdsj,[ckmc] ");
            strSql.Append(",(sum(pdsl)-kcsl) as py ");
            strSql.Append(" FROM pdbmx ");

			// strWhere is inserted as raw SQL after WHERE and must name pdbmx columns; pass an
			// empty string, not null, for no filter, since Trim on null throws.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            strSql.Append(" group by [spbm],[pp],[lb],[kh],[ys],[cm],[spms],[ckmc] ,[kcsl]");
            strSql.Append(" order by max(pdsj) desc");
            return DbHelperOleDb.Query(strSql.ToString());
		}
        /// <summary>
        /// 获得单条方案商品信息数据
        /// </summary>
        public DataSet GetListMx(string strWhere)
        {
            // Returns stored rows ungrouped, adding yy as pdsl minus kcsl for each row alongside
            // the stored py; for example pdsl 5 and kcsl 8 give yy -3. Newest count comes first.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  [pddh],[spbm],[pp],[lb],[kh],[ys],[cm],[kcsl],[spms],[pdsl],pdsl-kcsl as yy,[pdsj],[py],[cbdj],[pyje],[ckmc],[kgy],[kcje],[pdje] ");
            strSql.Append(" FROM pdbmx ");

            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by pdsj desc");
            return DbHelperOleDb.Query(strSql.ToString());
        }
        /// <summary>
        /// Returns a single row with the totals of kcsl and pdsl over the rows the filter selects;
        /// by SQL rules both totals are NULL when no row matches. The filter follows the same rules
        /// as in GetList.
        /// </summary>
        public DataSet GetListSum(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  sum(kcsl) as kcsl,sum(pdsl) as pdsl");
            strSql.Append(" FROM pdbmx ");

            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }
	}
}
