/*
 * Maintains the single-column cgxg table of purchase numbers. Add inserts PurchaseNo, Delete
 * removes one given number, DeleteAll empties the table, and GetList reads rows with an optional
 * raw SQL condition.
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
	/// cgxg:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class cgxg
	{
        public cgxg()
        { }
        #region Model
        private string _cgdh;
        public string PurchaseNo
        {
            set { _cgdh = value; }
            get { return _cgdh; }
        }
        #endregion Model

        /// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
        {
            // Inserts the current PurchaseNo as a new row; set the property first.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into cgxg(");
            strSql.Append("cgdh)");
            strSql.Append(" values (");
            strSql.Append("@cgdh)");
            SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NVarChar,50)			};
            parameters[0].Value = PurchaseNo;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
        {
            // Matches and sets cgdh with the same parameter, so a matching row keeps its value;
            // the table has no other column to write.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update cgxg set ");
            strSql.Append("cgdh=@cgdh");
            strSql.Append(" where cgdh=@cgdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NVarChar,50)			};
            parameters[0].Value = PurchaseNo;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string cgdh)
        {
            // Removes rows whose cgdh equals the argument, which is used instead of PurchaseNo.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from cgxg ");
            strSql.Append(" where cgdh=@cgdh ");
            SqlParameter[] parameters = {
					new SqlParameter("@cgdh", SqlDbType.NVarChar,50)			};
            parameters[0].Value = cgdh;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}

        public void DeleteAll()
        {
            // With no where clause and no parameters, this clears every row of cgxg.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from cgxg ");
     
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }

            /// <summary>
            /// 获得列表
            /// </summary>
            public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM cgxg ");
            // strWhere is raw SQL text placed after where; null throws at Trim, and a blank value
            // returns all rows.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
		}
	}
}
