/*
 * Maps rows of the ghs table, keyed by the integer ghs_id, and runs its own SQL through
 * DbHelperSQL. The ghs_id constructor loads one row into the properties. Add inserts the
 * properties as a new row with whatever ghs_id the caller set. Update rewrites the row matching
 * the current ghs_id. Delete and GetList work from their arguments, not from the instance's state.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace valvovo.Inventory
{
	/// <summary>
	/// ghs:实体类
	/// </summary>
	public class ghs
	{
		/// <summary>
		/// Leaves ghs_id at 0 and mrghs false, so calling Add without setting properties would
		/// insert ghs_id 0.
		/// </summary>
		public ghs()
		{}
		#region Model
		private int _ghs_id;
		private string _ghsmc;
		private string _jypp;
		private string _lxr;
		private string _lxdh;
		private string _lxdz;
		private bool _mrghs;
		private string _bz;
		private decimal _qcje;
		public int ghs_id
		{
			set{ _ghs_id=value;}
			get{return _ghs_id;}
		}
		/// <summary>
		/// 供货商名称
		/// </summary>
		public string ghsmc
		{
			set{ _ghsmc=value;}
			get{return _ghsmc;}
		}
		/// <summary>
		/// 经营品牌
		/// </summary>
		public string jypp
		{
			set{ _jypp=value;}
			get{return _jypp;}
		}
		/// <summary>
		/// 联系人
		/// </summary>
		public string lxr
		{
			set{ _lxr=value;}
			get{return _lxr;}
		}
		/// <summary>
		/// 联系电话
		/// </summary>
		public string lxdh
		{
			set{ _lxdh=value;}
			get{return _lxdh;}
		}
		/// <summary>
		/// 联系地址
		/// </summary>
		public string lxdz
		{
			set{ _lxdz=value;}
			get{return _lxdz;}
		}
		/// <summary>
		/// 默认供货商
		/// </summary>
		public bool mrghs
		{
			set{ _mrghs=value;}
			get{return _mrghs;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string bz
		{
			set{ _bz=value;}
			get{return _bz;}
		}
		/// <summary>
		/// 期初金额
		/// </summary>
		public decimal qcje
		{
			set{ _qcje=value;}
			get{return _qcje;}
		}
		#endregion Model
		/// <summary>
		/// Copies the matching row into the properties. If no row has this ghs_id, everything stays
		/// at its default, and the ghs_id property stays 0 rather than taking the argument.
		/// </summary>
		public ghs(int ghs_id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ghs_id,ghsmc,jypp,lxr,lxdh,lxdz,mrghs,bz,qcje ");
			strSql.Append(" FROM ghs ");
			strSql.Append(" where ghs_id=@ghs_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@ghs_id", SqlDbType.Int,4)			};
			parameters[0].Value = ghs_id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				// A NULL column gives empty text, because DBNull.ToString() is empty. Skipping the
				// parse keeps int.Parse from throwing and leaves the field at 0.
				if(ds.Tables[0].Rows[0]["ghs_id"].ToString()!="")
				{
					this.ghs_id=int.Parse(ds.Tables[0].Rows[0]["ghs_id"].ToString());
				}
				this.ghsmc=ds.Tables[0].Rows[0]["ghsmc"].ToString();
				this.jypp=ds.Tables[0].Rows[0]["jypp"].ToString();
				this.lxr=ds.Tables[0].Rows[0]["lxr"].ToString();
				this.lxdh=ds.Tables[0].Rows[0]["lxdh"].ToString();
				this.lxdz=ds.Tables[0].Rows[0]["lxdz"].ToString();
				if(ds.Tables[0].Rows[0]["mrghs"].ToString()!="")
				{
					// A bit column arrives as a Boolean whose ToString is "True", so the text is
					// lower-cased before comparing; "1" is also accepted. Any other non-empty text
					// gives false. NULL skips this block and leaves the default false.
					if((ds.Tables[0].Rows[0]["mrghs"].ToString()=="1")||(ds.Tables[0].Rows[0]["mrghs"].ToString().ToLower()=="true"))
					{
						this.mrghs=true;
					}
					else
					{
						this.mrghs=false;
					}
				}
				this.bz=ds.Tables[0].Rows[0]["bz"].ToString();
				// qcje follows the same rule: a NULL leaves it at 0 instead of reaching
				// decimal.Parse.
				if(ds.Tables[0].Rows[0]["qcje"].ToString()!="")
				{
					this.qcje=decimal.Parse(ds.Tables[0].Rows[0]["qcje"].ToString());
				}
			}
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			// ghs_id is inserted as given, not generated by the database, so the caller has to
			// choose it before calling Add.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into ghs(");
			strSql.Append("ghs_id,ghsmc,jypp,lxr,lxdh,lxdz,mrghs,bz,qcje)");
			strSql.Append(" values (");
			strSql.Append("@ghs_id,@ghsmc,@jypp,@lxr,@lxdh,@lxdz,@mrghs,@bz,@qcje)");
			SqlParameter[] parameters = {
					new SqlParameter("@ghs_id", SqlDbType.Int,4),
					new SqlParameter("@ghsmc", SqlDbType.NVarChar,50),
					new SqlParameter("@jypp", SqlDbType.NVarChar,50),
					new SqlParameter("@lxr", SqlDbType.NVarChar,50),
					new SqlParameter("@lxdh", SqlDbType.NVarChar,50),
					new SqlParameter("@lxdz", SqlDbType.NVarChar,50),
					new SqlParameter("@mrghs", SqlDbType.Bit,1),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@qcje", SqlDbType.Money,8)};
			parameters[0].Value = ghs_id;
			parameters[1].Value = ghsmc;
			parameters[2].Value = jypp;
			parameters[3].Value = lxr;
			parameters[4].Value = lxdh;
			parameters[5].Value = lxdz;
			// mrghs is sent as Bit, so true is stored as 1 and false as 0.
			parameters[6].Value = mrghs;
			parameters[7].Value = bz;
			parameters[8].Value = qcje;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			// Matches on ghs_id and also assigns ghs_id to itself, so the row's id never changes.
			// Every other column takes the instance's current property value.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update ghs set ");
			strSql.Append("ghs_id=@ghs_id,");
			strSql.Append("ghsmc=@ghsmc,");
			strSql.Append("jypp=@jypp,");
			strSql.Append("lxr=@lxr,");
			strSql.Append("lxdh=@lxdh,");
			strSql.Append("lxdz=@lxdz,");
			strSql.Append("mrghs=@mrghs,");
			strSql.Append("bz=@bz,");
			strSql.Append("qcje=@qcje");
			strSql.Append(" where ghs_id=@ghs_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@ghs_id", SqlDbType.Int,4),
					new SqlParameter("@ghsmc", SqlDbType.NVarChar,50),
					new SqlParameter("@jypp", SqlDbType.NVarChar,50),
					new SqlParameter("@lxr", SqlDbType.NVarChar,50),
					new SqlParameter("@lxdh", SqlDbType.NVarChar,50),
					new SqlParameter("@lxdz", SqlDbType.NVarChar,50),
					new SqlParameter("@mrghs", SqlDbType.Bit,1),
					new SqlParameter("@bz", SqlDbType.NVarChar,50),
					new SqlParameter("@qcje", SqlDbType.Money,8)};
			parameters[0].Value = ghs_id;
			parameters[1].Value = ghsmc;
			parameters[2].Value = jypp;
			parameters[3].Value = lxr;
			parameters[4].Value = lxdh;
			parameters[5].Value = lxdz;
			parameters[6].Value = mrghs;
			parameters[7].Value = bz;
			parameters[8].Value = qcje;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int ghs_id)
		{
			
			// Deletes by the argument, not by this instance's ghs_id, and leaves the instance
			// unchanged.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ghs ");
			strSql.Append(" where ghs_id=@ghs_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@ghs_id", SqlDbType.Int,4)			};
			parameters[0].Value = ghs_id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// strWhere must be a complete SQL condition, placed after " where ". An empty or
			// whitespace-only string returns every row, and a null argument throws at Trim.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM ghs ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

	}
}
