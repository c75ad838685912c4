/*
 * Holds one row of the M_membercardType table (card id, card way, remark and discount) and builds
 * SQL text for it, which runs through ZDClass.Database. Add and Update read the instance's own
 * properties. Exists, Delete and GetModel take the id as an argument, and GetModel copies a found
 * row back into the properties. String values go through SqlText before they are placed between
 * quotes, while numbers are concatenated as they are.
 */
using System;
using System.Data;
using System.Text;
using ZDClass;
namespace BusinessClass.Com.Beldador.Storage
{
	/// <summary>
	/// 数据访问类:membercardType
	/// </summary>
	public class membercardType
	{
		public membercardType()
		{}
		#region Model
		private int _cardid;
		private string _cardway;
		private string _remark;
		private decimal _discount;
		public int cardid
		{	get{return _cardid;}set{_cardid=value;}}
		/// <summary>
		/// 卡类型
		/// </summary>
		public string cardway
		{	get{return _cardway;}set{_cardway=value;}}
		/// <summary>
		/// 备注
		/// </summary>
		public string remark
		{	get{return _remark;}set{_remark=value;}}
		/// <summary>
		/// 折扣
		/// </summary>
		public decimal discount
		{	get{return _discount;}set{_discount=value;}}
		#endregion Model

		#region  基本方法
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string pValue)
		{
			// Doubling each single quote keeps a value such as O'Neil as one literal, 'O''Neil'. A
			// null stays null, and string concatenation then treats it as empty, so the caller
			// writes ''.
			return pValue == null ? null : pValue.Replace("'", "''");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int cardid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from [M_membercardType]");
			strSql.Append("where cardid="+cardid+"");
			// The scalar is compared as text, so only the exact string "0" reads as absent; any
			// other result, including a count above one, returns true.
			if (ZDClass.Database.QueryScalar(strSql.ToString()) == "0" )
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [M_membercardType](");
			// cardid is not in the column list, so the instance's cardid plays no part in the
			// insert.
			strSql.Append("cardway,remark,discount");
			strSql.Append(")");
			strSql.Append(" values (");
			strSql.Append("'"+SqlText(cardway)+"',");
			strSql.Append("'"+SqlText(remark)+"',");
			strSql.Append(""+discount+"");
			strSql.Append(")");
			ZDClass.Database.SQLOperation(strSql.ToString());
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update M_membercardType set ");
			strSql.Append("cardway='"+SqlText(cardway)+"',");
			strSql.Append("remark='"+SqlText(remark)+"',");
			strSql.Append("discount="+discount+"");
			// The row is chosen by the instance's cardid, so cardid must be set (for example by
			// GetModel) before calling Update.
			strSql.Append(" where cardid="+cardid+"");
			ZDClass.Database.SQLOperation(strSql.ToString());
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void  Delete(int cardid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete M_membercardType ");
			strSql.Append(" where cardid="+cardid+"");
			ZDClass.Database.SQLOperation(strSql.ToString());
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public void GetModel(int cardid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append("[cardid],[cardway],[remark],[discount] ");
			strSql.Append(" from M_membercardType ");
			strSql.Append("where cardid="+cardid+"");
			DataSet ds=ZDClass.Database.dataSetQuery(strSql.ToString());
			// With no matching row, nothing is assigned and the properties keep whatever values
			// they had, with no signal of "not found".
			if(ds.Tables[0].Rows.Count>0)
			{
				// A database null cell turns into "" through ToString, so the empty check skips
				// parsing; cardway and remark simply become "" in that case.
				if(ds.Tables[0].Rows[0]["cardid"].ToString()!="")
				{
					this.cardid=int.Parse(ds.Tables[0].Rows[0]["cardid"].ToString());
				}
				this.cardway=ds.Tables[0].Rows[0]["cardway"].ToString();
				this.remark=ds.Tables[0].Rows[0]["remark"].ToString();
				if(ds.Tables[0].Rows[0]["discount"].ToString()!="")
				{
					this.discount=decimal.Parse(ds.Tables[0].Rows[0]["discount"].ToString());
				}
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [cardid],[cardway],[remark],[discount] ");
			strSql.Append(" FROM M_membercardType ");
			// strWhere is appended unchanged after " where ". An empty or all-blank string returns
			// every row, and a null string throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return ZDClass.Database.dataSetQuery(strSql.ToString());
		}
		#endregion  基本方法
	}
}
