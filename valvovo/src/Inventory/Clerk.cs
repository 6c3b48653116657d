/*
 * Maps one row of table ysz (key ysz_id, text yszmc) to a Clerk object and sends each single-row
 * statement through DbHelperSQL with typed parameters. The constructor that takes an id fills
 * ClerkId and ClerkName from the database. Add and Update write those properties back. Exists,
 * Delete and GetList act only on their arguments and leave the instance untouched. Update needs
 * ClerkId set first, either by the loading constructor or by assigning the id that Add returns.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	public class Clerk
	{
        /// <summary>
        /// Key of the row. It stays 0 when the object was built empty or the loading constructor
        /// found no row.
        /// </summary>
        private int _clerkId;
        private string _clerkName;
        public Clerk()
		{}
        #region Model
        public int ClerkId
        {
            set { _clerkId = value; }
            get { return _clerkId; }
        }
        public string ClerkName
        {
            set { _clerkName = value; }
            get { return _clerkName; }
        }
        #endregion Model
        /// <summary>
        /// Loads a clerk by id. When the query returns no row, both properties keep their defaults
        /// (0 and null) and no exception is raised, so a missing id shows only as an unfilled
        /// object.
        /// </summary>
        public Clerk(int clerkId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ysz_id,yszmc ");
            strSql.Append(" FROM ysz ");
            strSql.Append(" where ysz_id=@ysz_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@ysz_id", SqlDbType.Int,4)
			};
            parameters[0].Value = clerkId;


            DataSet ds = DbHelperSQL.Query(strSql.ToString(),parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {


                // ToString turns a database NULL into an empty string, and int.Parse would throw
                // on that, so the id is parsed only when there is text.
                if (ds.Tables[0].Rows[0]["ysz_id"].ToString() != "")
                {
                    ClerkId = int.Parse(ds.Tables[0].Rows[0]["ysz_id"].ToString());
                }
                ClerkName = ds.Tables[0].Rows[0]["yszmc"].ToString();



            }
        }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int clerkId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from ysz");
            strSql.Append(" where ysz_id=@ysz_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@ysz_id", SqlDbType.Int,4)			};
            parameters[0].Value = clerkId;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into ysz(");
            strSql.Append("yszmc)");
            strSql.Append(" values (");
            strSql.Append("@yszmc)");
            // The batch's second statement makes @@IDENTITY the single value that GetSingle
            // returns.
            strSql.Append(";select @@IDENTITY");
            SqlParameter[] parameters = {
					new SqlParameter("@yszmc", SqlDbType.NChar,20)};
            parameters[0].Value = ClerkName;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // A null result is reported as 0, so callers should read 0 as no id obtained.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update ysz set ");
            strSql.Append("yszmc=@yszmc");
            strSql.Append(" where ysz_id=@ysz_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@ysz_id", SqlDbType.Int,4),
					new SqlParameter("@yszmc", SqlDbType.NChar,20)};
            // ClerkId picks the row to change. On an object that was never loaded or given an id
            // it is 0, so only a row with ysz_id 0 would be touched.
            parameters[0].Value = ClerkId;
            parameters[1].Value = ClerkName;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int clerkId)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ysz ");
            strSql.Append(" where ysz_id=@ysz_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@ysz_id", SqlDbType.Int,4)			};
            parameters[0].Value = clerkId;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到数据表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM ysz ");
            // strWhere goes in verbatim after WHERE and must be a complete condition. An empty or
            // blank string returns every row, and a null string throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
