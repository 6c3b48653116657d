/*
 * Maps rows of table hy to a Member object whose properties each match one column, and builds
 * parameterized SQL that DbHelperSQL runs. Add inserts every column except id and returns the
 * value of the trailing identity select. GetModel fills the current instance from the row with a
 * given id, and Update writes all properties back to the row whose id equals MemberId. Delete and
 * GetList act only on their arguments, and GetList returns rows as a DataSet instead of filling
 * the object. Before Update, MemberId must come from GetModel or from the value that Add returned.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	public class Member
	{
        /// <summary>
        /// Key value in column id. GetModel sets it and Update reads it. Add neither sends it nor
        /// sets it.
        /// </summary>
        private int _memberId;
        private string _membername;
        private string _card_id;
        private int _sumfen;
        private decimal _balance;
        private string _memberlb;
        private string _phoneNumber;
        private DateTime _joinDate;
        private string _remark;
        private string _gender;
        private DateTime _birth;
        private string _address;
        private string _email;
        private string _telephone;
        private string _district;
        private string _occupation;
        private int _redeemedPoints;
        private int _discount;
        private int _availablePoints;
        public Member()
		{}
        #region Model
        /// <summary>
        /// Several properties map to columns with other names: Balance to ye, PhoneNumber to lxdh,
        /// JoinDate to jrrq, Remark to bz, Gender to sex, Address to lxdz, Telephone to tel,
        /// District to xq, Occupation to zy, RedeemedPoints to yf, Discount to d and
        /// AvailablePoints to afen.
        /// </summary>
        public int MemberId
        {
            set { _memberId = value; }
            get { return _memberId; }
        }
        public string membername
        {
            set { _membername = value; }
            get { return _membername; }
        }
        public string card_id
        {
            set { _card_id = value; }
            get { return _card_id; }
        }
        public int sumfen
        {
            set { _sumfen = value; }
            get { return _sumfen; }
        }
        public decimal Balance
        {
            set { _balance = value; }
            get { return _balance; }
        }
        public string memberlb
        {
            set { _memberlb = value; }
            get { return _memberlb; }
        }
        public string PhoneNumber
        {
            set { _phoneNumber = value; }
            get { return _phoneNumber; }
        }
        public DateTime JoinDate
        {
            set { _joinDate = value; }
            get { return _joinDate; }
        }
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public string Gender
        {
            set { _gender = value; }
            get { return _gender; }
        }
        public DateTime birth
        {
            set { _birth = value; }
            get { return _birth; }
        }
        public string Address
        {
            set { _address = value; }
            get { return _address; }
        }
        public string email
        {
            set { _email = value; }
            get { return _email; }
        }
        public string Telephone
        {
            set { _telephone = value; }
            get { return _telephone; }
        }
        public string District
        {
            set { _district = value; }
            get { return _district; }
        }
        public string Occupation
        {
            set { _occupation = value; }
            get { return _occupation; }
        }
        public int RedeemedPoints
        {
            set { _redeemedPoints = value; }
            get { return _redeemedPoints; }
        }
        public int Discount
        {
            set { _discount = value; }
            get { return _discount; }
        }
        public int AvailablePoints
        {
            set { _availablePoints = value; }
            get { return _availablePoints; }
        }
        #endregion Model

        #region  BasicMethod



        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add()
        {
            // Inserts 18 columns but not id. The new id comes back only as the return value, and
            // MemberId on this object stays as it was.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into hy(");
            strSql.Append("membername,card_id,sumfen,ye,memberlb,lxdh,jrrq,bz,sex,birth,lxdz,email,tel,xq,zy,yf,d,afen)");
            strSql.Append(" values (");
            strSql.Append("@membername,@card_id,@sumfen,@ye,@memberlb,@lxdh,@jrrq,@bz,@sex,@birth,@lxdz,@email,@tel,@xq,@zy,@yf,@d,@afen)");
            strSql.Append(";select @@IDENTITY");
            // Each parameter's position must match the index assignments below. For example, index
            // 3 is @ye, filled from Balance, and index 5 is @lxdh, filled from PhoneNumber. Adding
            // a parameter in the middle shifts every later index.
            SqlParameter[] parameters = {
					new SqlParameter("@membername", SqlDbType.Char,10),
					new SqlParameter("@card_id", SqlDbType.Char,50),
					new SqlParameter("@sumfen", SqlDbType.Int,4),
					new SqlParameter("@ye", SqlDbType.Money,8),
					new SqlParameter("@memberlb", SqlDbType.Char,20),
					new SqlParameter("@lxdh", SqlDbType.Char,20),
					new SqlParameter("@jrrq", SqlDbType.DateTime),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@sex", SqlDbType.NChar,10),
					new SqlParameter("@birth", SqlDbType.DateTime),
					new SqlParameter("@lxdz", SqlDbType.NVarChar,50),
					new SqlParameter("@email", SqlDbType.Char,50),
					new SqlParameter("@tel", SqlDbType.Char,50),
					new SqlParameter("@xq", SqlDbType.NVarChar,50),
					new SqlParameter("@zy", SqlDbType.NVarChar,50),
					new SqlParameter("@yf", SqlDbType.Int,4),
					new SqlParameter("@d", SqlDbType.Int,4),
					new SqlParameter("@afen", SqlDbType.Int,4)};
            parameters[0].Value = membername;
            parameters[1].Value = card_id;
            parameters[2].Value = sumfen;
            parameters[3].Value = Balance;
           parameters[4].Value = memberlb;
            parameters[5].Value = PhoneNumber;
            // JoinDate and birth are value types, so a date never set goes out as
            // DateTime.MinValue. That is earlier than the SQL Server datetime type can hold, so
            // both dates should be set before Add or Update.
            parameters[6].Value = JoinDate;
            parameters[7].Value = Remark;
            parameters[8].Value = Gender;
            parameters[9].Value = birth;
            parameters[10].Value = Address;
            parameters[11].Value = email;
            parameters[12].Value = Telephone;
            parameters[13].Value = District;
            parameters[14].Value = Occupation;
            parameters[15].Value = RedeemedPoints;
            parameters[16].Value = Discount;
            parameters[17].Value = AvailablePoints;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                // A null result from GetSingle is reported as 0 rather than as an id.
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
            // Every column in the SET list is overwritten on the row whose id equals MemberId. A
            // property left unset therefore replaces the stored value with its default or with
            // null.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update hy set ");
            strSql.Append("membername=@membername,");
            strSql.Append("sumfen=@sumfen,");
            strSql.Append("ye=@ye,");
            strSql.Append("memberlb=@memberlb,");
            strSql.Append("lxdh=@lxdh,");
            strSql.Append("jrrq=@jrrq,");
            strSql.Append("bz=@bz,");
            strSql.Append("sex=@sex,");
            strSql.Append("birth=@birth,");
            strSql.Append("lxdz=@lxdz,");
            strSql.Append("email=@email,");
            strSql.Append("tel=@tel,");
            strSql.Append("xq=@xq,");
            strSql.Append("zy=@zy,");
            strSql.Append("yf=@yf,");
            strSql.Append("d=@d,");
            strSql.Append("afen=@afen");
            strSql.Append(" where id=@id  ");
            // Same order and types as in Add, with @id added as index 18 and filled from MemberId.
            SqlParameter[] parameters = {
					new SqlParameter("@membername", SqlDbType.Char,10),
					new SqlParameter("@card_id", SqlDbType.Char,50),
					new SqlParameter("@sumfen", SqlDbType.Int,4),
					new SqlParameter("@ye", SqlDbType.Money,8),
					new SqlParameter("@memberlb", SqlDbType.Char,20),
					new SqlParameter("@lxdh", SqlDbType.Char,20),
					new SqlParameter("@jrrq", SqlDbType.DateTime),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@sex", SqlDbType.NChar,10),
					new SqlParameter("@birth", SqlDbType.DateTime),
					new SqlParameter("@lxdz", SqlDbType.NVarChar,50),
					new SqlParameter("@email", SqlDbType.Char,50),
					new SqlParameter("@tel", SqlDbType.Char,50),
					new SqlParameter("@xq", SqlDbType.NVarChar,50),
					new SqlParameter("@zy", SqlDbType.NVarChar,50),
					new SqlParameter("@yf", SqlDbType.Int,4),
					new SqlParameter("@d", SqlDbType.Int,4),
					new SqlParameter("@afen", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = membername;
         parameters[1].Value = card_id;
            parameters[2].Value = sumfen;
            parameters[3].Value = Balance;
            parameters[4].Value = memberlb;
            parameters[5].Value = PhoneNumber;
            parameters[6].Value = JoinDate;
            parameters[7].Value = Remark;
            parameters[8].Value = Gender;
            parameters[9].Value = birth;
            parameters[10].Value = Address;
            parameters[11].Value = email;
            parameters[12].Value = Telephone;
            parameters[13].Value = District;
            parameters[14].Value = Occupation;
            parameters[15].Value = RedeemedPoints;
            parameters[16].Value = Discount;
            parameters[17].Value = AvailablePoints;
            parameters[18].Value = MemberId;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public void GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 id,membername,card_id,sumfen,ye,memberlb,lxdh,jrrq,bz,sex,birth,lxdz,email,tel,xq,zy,yf,d,afen ");
            strSql.Append(" FROM hy ");
            strSql.Append(" where id=@id  ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Numeric and date columns are parsed only when not NULL. A NULL ye, for example,
                // leaves Balance at its previous value (0 on a fresh object), while text columns
                // such as membername become empty strings.
                if (ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    MemberId = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                membername = ds.Tables[0].Rows[0]["membername"].ToString();
                card_id = ds.Tables[0].Rows[0]["card_id"].ToString();
                if (ds.Tables[0].Rows[0]["sumfen"].ToString() != "")
                {
                    sumfen = int.Parse(ds.Tables[0].Rows[0]["sumfen"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ye"].ToString() != "")
                {
                    Balance = decimal.Parse(ds.Tables[0].Rows[0]["ye"].ToString());
                }
                memberlb = ds.Tables[0].Rows[0]["memberlb"].ToString();
                PhoneNumber = ds.Tables[0].Rows[0]["lxdh"].ToString();
                if (ds.Tables[0].Rows[0]["jrrq"].ToString() != "")
                {
                    // The date goes through ToString and then DateTime.Parse, both of which use
                    // the current culture. The round trip therefore relies on the same culture
                    // being in effect for both calls.
                    JoinDate = DateTime.Parse(ds.Tables[0].Rows[0]["jrrq"].ToString());
                }
                Remark = ds.Tables[0].Rows[0]["bz"].ToString();
                Gender = ds.Tables[0].Rows[0]["sex"].ToString();
                if (ds.Tables[0].Rows[0]["birth"].ToString() != "")
                {
                    birth = DateTime.Parse(ds.Tables[0].Rows[0]["birth"].ToString());
                }
                Address = ds.Tables[0].Rows[0]["lxdz"].ToString();
                email = ds.Tables[0].Rows[0]["email"].ToString();
                Telephone = ds.Tables[0].Rows[0]["tel"].ToString();
                District = ds.Tables[0].Rows[0]["xq"].ToString();
                Occupation = ds.Tables[0].Rows[0]["zy"].ToString();
                if (ds.Tables[0].Rows[0]["yf"].ToString() != "")
                {
                    RedeemedPoints = int.Parse(ds.Tables[0].Rows[0]["yf"].ToString());
                }
                if (ds.Tables[0].Rows[0]["d"].ToString() != "")
                {
                    Discount = int.Parse(ds.Tables[0].Rows[0]["d"].ToString());
                }
                if (ds.Tables[0].Rows[0]["afen"].ToString() != "")
                {
                    AvailablePoints = int.Parse(ds.Tables[0].Rows[0]["afen"].ToString());
                }

            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(string memberId)
        {

            // Acts only on the memberId argument, sent as a Char parameter of size 10. No field of
            // this object is read or cleared.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from hy ");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Char,10)			};
            parameters[0].Value = memberId;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到数据表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // rtrim removes trailing spaces from the columns that Add sends as fixed-length Char.
            // The other columns come back as stored, including yyy, which no property of this
            // class maps.
            strSql.Append("select [id],rtrim(membername) as membername,rtrim(card_id) as card_id, sumfen, ye,rtrim(memberlb) as memberlb,rtrim(lxdh) as lxdh, jrrq,[yyy],[bz],[sex],[birth],[lxdz],[email],[tel],[xq],[zy],[yf],[d],[afen]");
            strSql.Append(" FROM hy ");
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
