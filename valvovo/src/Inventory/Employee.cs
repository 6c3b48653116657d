/*
 * Maps one row of the ygxx table to an object with eleven properties and reads and writes it
 * through DbHelperSQL. The key-taking constructor and GetModel run the same parameterized select
 * and copy the first matching row into the properties. Add and Update send all eleven property
 * values back as parameters, so an instance is normally loaded or filled in before either is
 * called. Delete and GetList work only from their arguments and neither read nor change the
 * object's properties.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	/// <summary>
	/// 业务逻辑类Employee 的摘要说明。
	/// </summary>
	public class Employee
	{
		/// <summary>
		/// Leaves every property at its default: null strings, zero Allowance and DateTime.MinValue
		/// for BirthDate. Callers using it fill the properties themselves before Add.
		/// </summary>
		public Employee()
		{}

        #region Model
        /// <summary>
        /// The SQL below fixes the pairing of properties and columns: Code with ygxx_bh, Remark
        /// with ygxx_bz, BirthDate with ygxx_dby, Phone with ygxx_dh, Address with ygxx_dz,
        /// Allowance with ygxx_fby, Salary with ygxx_gz, Name with ygxx_mc, InsuranceNo with
        /// ygxx_sby, Gender with ygxx_xb and Position with ygxx_zw.
        /// </summary>
        private string _code;
        private string _remark;
        private DateTime _birthDate;
        private string _phone;
        private string _address;
        /// <summary>
        /// Allowance and BirthDate are the only fields that are not strings, and they are the only
        /// ones parsed on load; Salary is kept as text like the rest.
        /// </summary>
        private decimal _allowance;
        private string _salary;
        private string _name;
        private string _insuranceNo;
        private string _gender;
        private string _position;
        public string Code
        {
            set { _code = value; }
            get { return _code; }
        }
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public DateTime BirthDate
        {
            set { _birthDate = value; }
            get { return _birthDate; }
        }
        public string Phone
        {
            set { _phone = value; }
            get { return _phone; }
        }
        public string Address
        {
            set { _address = value; }
            get { return _address; }
        }
        public decimal Allowance
        {
            set { _allowance = value; }
            get { return _allowance; }
        }
        public string Salary
        {
            set { _salary = value; }
            get { return _salary; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string InsuranceNo
        {
            set { _insuranceNo = value; }
            get { return _insuranceNo; }
        }
        public string Gender
        {
            set { _gender = value; }
            get { return _gender; }
        }
        public string Position
        {
            set { _position = value; }
            get { return _position; }
        }
        #endregion Model

        #region  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 构造函数
        /// </summary>
        public Employee(string ygxx_bh)
        {
            // Loads the record whose ygxx_bh equals the argument. The statement and the column
            // mapping are repeated verbatim in GetModel, so a change to the column list has to be
            // made in both places.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ygxx_bh,ygxx_bz,ygxx_dby,ygxx_dh,ygxx_dz,ygxx_fby,ygxx_gz,ygxx_mc,ygxx_sby,ygxx_xb,ygxx_zw ");
			strSql.Append(" FROM ygxx ");
			strSql.Append(" where ygxx_bh=@ygxx_bh ");
			SqlParameter[] parameters = {
					new SqlParameter("@ygxx_bh", SqlDbType.VarChar,50)			};
			parameters[0].Value = ygxx_bh;

			// Only the first row of the first table is read, so any further rows with the same
			// ygxx_bh are ignored. If nothing matches, the object keeps all its defaults and no
			// error is raised here.
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
                this.Code = ds.Tables[0].Rows[0]["ygxx_bh"].ToString();
                this.Remark = ds.Tables[0].Rows[0]["ygxx_bz"].ToString();
                // A NULL column comes back as DBNull, whose ToString gives an empty string. This
                // check then leaves BirthDate at DateTime.MinValue instead of letting
                // DateTime.Parse throw on "".
                if (ds.Tables[0].Rows[0]["ygxx_dby"].ToString() != "")
                {
                    this.BirthDate = DateTime.Parse(ds.Tables[0].Rows[0]["ygxx_dby"].ToString());
                }
                this.Phone = ds.Tables[0].Rows[0]["ygxx_dh"].ToString();
                this.Address = ds.Tables[0].Rows[0]["ygxx_dz"].ToString();
                // The same guard applies to Allowance, so a NULL ygxx_fby leaves it at 0.
                // decimal.Parse reads the text with the current culture, which is the same culture
                // ToString wrote it with.
                if (ds.Tables[0].Rows[0]["ygxx_fby"].ToString() != "")
                {
                    this.Allowance = decimal.Parse(ds.Tables[0].Rows[0]["ygxx_fby"].ToString());
                }
                // String columns are copied without a check because DBNull.ToString gives "", so a
                // NULL here becomes an empty string and never null.
                this.Salary = ds.Tables[0].Rows[0]["ygxx_gz"].ToString();
                this.Name = ds.Tables[0].Rows[0]["ygxx_mc"].ToString();
                this.InsuranceNo = ds.Tables[0].Rows[0]["ygxx_sby"].ToString();
                this.Gender = ds.Tables[0].Rows[0]["ygxx_xb"].ToString();
                this.Position = ds.Tables[0].Rows[0]["ygxx_zw"].ToString();
			}
        }
        #endregion

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			// Inserts a new row from the current property values. All eleven columns are written,
			// so the properties must be set first.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into ygxx(");
            strSql.Append("ygxx_bh,ygxx_bz,ygxx_dby,ygxx_dh,ygxx_dz,ygxx_fby,ygxx_gz,ygxx_mc,ygxx_sby,ygxx_xb,ygxx_zw)");
			strSql.Append(" values (");
            strSql.Append("@ygxx_bh,@ygxx_bz,@ygxx_dby,@ygxx_dh,@ygxx_dz,@ygxx_fby,@ygxx_gz,@ygxx_mc,@ygxx_sby,@ygxx_xb,@ygxx_zw)");
            SqlParameter[] parameters = {
					new SqlParameter("@ygxx_bh", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_bz", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_dby", SqlDbType.DateTime),
					new SqlParameter("@ygxx_dh", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_dz", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_fby", SqlDbType.Decimal),
					new SqlParameter("@ygxx_gz", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_mc", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_sby", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_xb", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_zw", SqlDbType.VarChar,50)};
            // Values are placed by array index, so each index must match the order of the
            // declarations above. For example, index 2 is the DateTime parameter and index 5 the
            // Decimal one, and shifting a value would bind it to the wrong column.
            parameters[0].Value = Code;
            parameters[1].Value = Remark;
            parameters[2].Value = BirthDate;
            parameters[3].Value = Phone;
            parameters[4].Value = Address;
            parameters[5].Value = Allowance;
            parameters[6].Value = Salary;
            parameters[7].Value = Name;
            parameters[8].Value = InsuranceNo;
            parameters[9].Value = Gender;
            parameters[10].Value = Position;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			// Rewrites every column of the row whose ygxx_bh equals Code. Because ygxx_bh is set
			// from the same @ygxx_bh it is matched by, the key value stays as it was and Update
			// cannot rename a record.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update ygxx set ");
			strSql.Append("ygxx_bh=@ygxx_bh,");
			strSql.Append("ygxx_bz=@ygxx_bz,");
			strSql.Append("ygxx_dby=@ygxx_dby,");
			strSql.Append("ygxx_dh=@ygxx_dh,");
			strSql.Append("ygxx_dz=@ygxx_dz,");
			strSql.Append("ygxx_fby=@ygxx_fby,");
			strSql.Append("ygxx_gz=@ygxx_gz,");
			strSql.Append("ygxx_mc=@ygxx_mc,");
			strSql.Append("ygxx_sby=@ygxx_sby,");
			strSql.Append("ygxx_xb=@ygxx_xb,");
			strSql.Append("ygxx_zw=@ygxx_zw");
			// If no row has this key, the statement affects zero rows, and this method returns
			// nothing that would tell that case apart.
			strSql.Append(" where ygxx_bh=@ygxx_bh ");
			SqlParameter[] parameters = {
					new SqlParameter("@ygxx_bh", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_bz", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_dby", SqlDbType.DateTime),
					new SqlParameter("@ygxx_dh", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_dz", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_fby", SqlDbType.Decimal),
					new SqlParameter("@ygxx_gz", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_mc", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_sby", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_xb", SqlDbType.VarChar,50),
					new SqlParameter("@ygxx_zw", SqlDbType.VarChar,50)};
            // Uses the same index order as in Add, and both lists must stay in step with their own
            // parameter declarations.
            parameters[0].Value = Code;
            parameters[1].Value = Remark;
            parameters[2].Value = BirthDate;
            parameters[3].Value = Phone;
            parameters[4].Value = Address;
            parameters[5].Value = Allowance;
            parameters[6].Value = Salary;
            parameters[7].Value = Name;
            parameters[8].Value = InsuranceNo;
            parameters[9].Value = Gender;
            parameters[10].Value = Position;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string ygxx_bh)
		{
			
			// Removes rows by the key passed in, not by this object's Code. It can therefore be
			// called on an empty instance, and the object's properties are left as they were.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ygxx ");
			strSql.Append(" where ygxx_bh=@ygxx_bh ");
			SqlParameter[] parameters = {
					new SqlParameter("@ygxx_bh", SqlDbType.VarChar,50)			};
			parameters[0].Value = ygxx_bh;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public void GetModel(string ygxx_bh)
		{
			
			// Does the same work as the key-taking constructor, but on an existing instance. On a
			// match it overwrites the properties; on no match every property keeps its previous
			// value. In the same way, a NULL ygxx_dby or ygxx_fby leaves the old BirthDate or
			// Allowance in place instead of resetting it.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select ygxx_bh,ygxx_bz,ygxx_dby,ygxx_dh,ygxx_dz,ygxx_fby,ygxx_gz,ygxx_mc,ygxx_sby,ygxx_xb,ygxx_zw ");
			strSql.Append(" FROM ygxx ");
			strSql.Append(" where ygxx_bh=@ygxx_bh ");
			SqlParameter[] parameters = {
					new SqlParameter("@ygxx_bh", SqlDbType.VarChar,50)			};
			parameters[0].Value = ygxx_bh;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
                this.Code = ds.Tables[0].Rows[0]["ygxx_bh"].ToString();
                this.Remark = ds.Tables[0].Rows[0]["ygxx_bz"].ToString();
                if (ds.Tables[0].Rows[0]["ygxx_dby"].ToString() != "")
                {
                    this.BirthDate = DateTime.Parse(ds.Tables[0].Rows[0]["ygxx_dby"].ToString());
                }
                this.Phone = ds.Tables[0].Rows[0]["ygxx_dh"].ToString();
                this.Address = ds.Tables[0].Rows[0]["ygxx_dz"].ToString();
                if (ds.Tables[0].Rows[0]["ygxx_fby"].ToString() != "")
                {
                    this.Allowance = decimal.Parse(ds.Tables[0].Rows[0]["ygxx_fby"].ToString());
                }
                this.Salary = ds.Tables[0].Rows[0]["ygxx_gz"].ToString();
                this.Name = ds.Tables[0].Rows[0]["ygxx_mc"].ToString();
                this.InsuranceNo = ds.Tables[0].Rows[0]["ygxx_sby"].ToString();
                this.Gender = ds.Tables[0].Rows[0]["ygxx_xb"].ToString();
                this.Position = ds.Tables[0].Rows[0]["ygxx_zw"].ToString();
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// The bracketed column list returns the same eleven columns as the other selects.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select [ygxx_bh],[ygxx_bz],[ygxx_dby],[ygxx_dh],[ygxx_dz],[ygxx_fby],[ygxx_gz],[ygxx_mc],[ygxx_sby],[ygxx_xb],[ygxx_zw] ");
			strSql.Append(" FROM ygxx ");
			// strWhere is appended verbatim after "where" and is not parameterized. An empty or
			// whitespace-only value, such as "  " which trims to "", gives the unfiltered select
			// of all rows, and a null strWhere throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// Calls the Query overload that takes no parameters, so the condition text must be a
			// complete SQL fragment on its own.
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
