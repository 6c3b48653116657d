/*
 * Maps rows of table cmz (key cmz_id, text cmzmc) to a Vendor object and runs parameterized
 * single-row statements through DbHelperSQL. Unlike the numeric keys elsewhere, cmz_id is a string
 * that the caller supplies, so Add sends it and returns nothing. The loading constructor, Add and
 * Update use the VendorId and VendorName properties. Exists, Delete and GetList act only on their
 * arguments.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	public class Vendor
	{
        private string _vendorId;
        private string _vendorName;
        public Vendor()
		{}
        #region Model
        public string VendorId
        {
            set { _vendorId = value; }
            get { return _vendorId; }
        }
        public string VendorName
        {
            set { _vendorName = value; }
            get { return _vendorName; }
        }
        #endregion Model
        /// <summary>
        /// Loads a vendor by id. When no row matches, both properties stay null.
        /// </summary>
        public Vendor(string vendorId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select cmz_id,cmzmc ");
            strSql.Append(" FROM cmz ");
            strSql.Append(" where cmz_id=@cmz_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cmz_id", SqlDbType.NVarChar,50)
			};
            parameters[0].Value = vendorId;


            DataSet ds = DbHelperSQL.Query(strSql.ToString(),parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {


                VendorId = ds.Tables[0].Rows[0]["cmz_id"].ToString();
                VendorName = ds.Tables[0].Rows[0]["cmzmc"].ToString();



            }
        }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string vendorId)
        {
            // Counts the rows matching vendorId, and DbHelperSQL.Exists turns that count into the
            // result. Calling it before Add shows whether the id is already taken.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from cmz");
            strSql.Append(" where cmz_id=@cmz_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cmz_id", SqlDbType.NVarChar,50)			};
            parameters[0].Value = vendorId;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add()
        {
            // The key is not generated by this statement, so VendorId must be set before the call.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into cmz(");
            strSql.Append("cmz_id,cmzmc)");
            strSql.Append(" values (");
            strSql.Append("@cmz_id,@cmzmc)");
            SqlParameter[] parameters = {
					new SqlParameter("@cmz_id", SqlDbType.NVarChar,50),
					new SqlParameter("@cmzmc", SqlDbType.NVarChar,50)};
            parameters[0].Value = VendorId;
            parameters[1].Value = VendorName;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update cmz set ");
            strSql.Append("cmzmc=@cmzmc");
            strSql.Append(" where cmz_id=@cmz_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cmz_id", SqlDbType.NVarChar,50),
					new SqlParameter("@cmzmc", SqlDbType.NVarChar,50)};
            // VendorId selects the row and only cmzmc is changed. Renaming the key takes Delete
            // followed by Add.
            parameters[0].Value = VendorId;
            parameters[1].Value = VendorName;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(string vendorId)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from cmz ");
            strSql.Append(" where cmz_id=@cmz_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cmz_id", SqlDbType.NVarChar,50)			};
            parameters[0].Value = vendorId;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到数据表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM cmz ");
            // strWhere is added verbatim after WHERE. A blank string selects every row, and a null
            // string throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
