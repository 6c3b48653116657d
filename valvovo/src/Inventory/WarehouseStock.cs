/*
 * Keeps per-warehouse stock rows in kcspxz and reads quantity totals from other tables, all
 * through DbHelperSQL. Add creates the row for one product in one warehouse with its money columns
 * zeroed, and UpdateSL later shifts that row's quantity by a signed amount. The three GetList
 * variants each return one summed sl per spbm, narrowed by a condition the caller supplies as SQL
 * text.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	/// <summary>
    /// 销售库存,用于判断商品是否存在(有可能有的库名和 spxxb里的库名不一样,因此不能用他来判断是否存在商品)，库存为当前库的库存.零售的时候主要用spxxb判断是否有商品
	/// </summary>
	class WarehouseStock
	{
		public void  Add(string spbm,int kcsl,string ckmc)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into kcspxz(");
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
			parameters[0].Value = spbm;
			// cbdj, kcje and zxjhj start at 0; only the code, quantity and warehouse come from the
			// caller.
			parameters[1].Value = 0;
			parameters[2].Value = kcsl;
			parameters[3].Value = 0;
			parameters[4].Value = ckmc;
			parameters[5].Value = 0;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		public void UpdateSL(string spbm,int kcsl,string ckmc)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("update kcspxz set ");
			// Adds rather than assigns: a row holding 10 with kcsl = -3 ends at 7. Both spbm and
			// ckmc must match, so a product with no row in that warehouse stays unchanged until
			// Add creates one.
			strSql.Append("kcsl=kcsl+@kcsl");
			strSql.Append(" where spbm=@spbm and ckmc=@ckmc ");
			SqlParameter[] parameters = {
					new SqlParameter("@spbm", SqlDbType.Char,20),
					new SqlParameter("@kcsl", SqlDbType.Int,4),
					new SqlParameter("@ckmc", SqlDbType.NVarChar,50)};
			parameters[0].Value = spbm;
			parameters[1].Value = kcsl;
			parameters[2].Value = ckmc;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM kcspxz ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
        public DataSet GetListXSD(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Joins detail rows a to header rows b on xsdh, so strWhere is attached with AND and
            // may refer to columns of either alias.
            strSql.Append(" select a.spbm ,sum(a.sl) as sl from xsdmx a ,xsd b");
            strSql.Append(" where a.xsdh=b.xsdh ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            strSql.Append(" group by  a.spbm");

            return DbHelperSQL.Query(strSql.ToString());
        } 
        public DataSet GetListDBD(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Same shape as GetListXSD, but joins dbdmx to dbd on dbdh.
            strSql.Append("select a.spbm,sum(a.sl) as sl from dbdmx a,dbd b ");
            strSql.Append(" where a.dbdh=b.dbdh   ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            strSql.Append(" group by  a.spbm");

            return DbHelperSQL.Query(strSql.ToString());
        }
        public DataSet GetListCGD(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Reads cgdmx alone, so the filter starts with WHERE and uses column names without a
            // prefix.
            strSql.Append("select  spbm,sum(sl) as sl from cgdmx ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by  spbm");

            return DbHelperSQL.Query(strSql.ToString());
        }
	}
}
