/*
 * Maps one row of the M_IntegralIncrease table to this object's five properties and runs that
 * table's SQL through Database. GetModel fills the properties from the row with a given id, and
 * Add and Update write them back, with Update targeting the row named by the id property. Exists,
 * Delete and GetList work from an id or from a filter the caller supplies. Every statement is
 * built as text: string values pass through SqlText first and numbers are written directly.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using ZDClass;

namespace BusinessClass.Com.Beldador.Storage
{
  /// <summary>
  /// 数据访问类:[M_IntegralIncrease]
  /// </summary>
  public class M_IntegralIncrease
  {
    #region 属性
	  private int _id;
	  private int _membernumber;
	  private string _expensetotal;
	  private decimal _currentintegral;
	  private string _remark;
	  public M_IntegralIncrease()
	  {
	  }
	  public int id
	  {
		get{ return _id; }
		set{ _id = value; }
	  }
	  public int Membernumber
	  {
		get{ return _membernumber; }
		set{ _membernumber = value; }
	  }
	  public string Expensetotal
	  {
		get{ return _expensetotal; }
		set{ _expensetotal = value; }
	  }
	  public decimal Currentintegral
	  {
		get{ return _currentintegral; }
		set{ _currentintegral = value; }
	  }
	  public string remark
	  {
		get{ return _remark; }
		set{ _remark = value; }
	  }
	#endregion 属性

	#region 方法
	/// <summary>
	/// 转义SQL文本中的单引号
	/// </summary>
	private static string SqlText(string value)
	{
		// Doubles each single quote so the value stays inside its quoted SQL literal, e.g. O'Neil
		// becomes O''Neil. Null stays null, and the callers' concatenation then turns it into the
		// empty literal ''.
		return value == null ? null : value.Replace("'", "''");
	}

	/// <summary>
	/// 是否存在该记录
	/// </summary>
	public bool Exists(int id)
	{
		StringBuilder strSql=new StringBuilder();
		strSql.Append("select count(1) from [M_IntegralIncrease]");
		strSql.Append(" where id=" + id + "");
		// Only the exact text "0" counts as absent, so any other count, including one above 1,
		// yields true.
		if(Database.QueryScalar(strSql.ToString()) == "0")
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
		strSql.Append("insert into [M_IntegralIncrease](");
		strSql.Append("Membernumber,Expensetotal,Currentintegral,remark");
		strSql.Append(")");
		strSql.Append(" values (");
		strSql.Append(""+Membernumber+",");
		strSql.Append("'"+SqlText(Expensetotal)+"',");
		strSql.Append(""+Currentintegral+",");
		strSql.Append("'"+SqlText(remark)+"'");
		strSql.Append(")");

		Database.SQLOperation(strSql.ToString());
	}
	/// <summary>
	/// 更新一条数据
	/// </summary>
	public void Update()
	{
		StringBuilder strSql=new StringBuilder();
		strSql.Append("update M_IntegralIncrease set ");
		strSql.Append("Membernumber="+Membernumber+",");
		strSql.Append("Expensetotal='"+SqlText(Expensetotal)+"',");
		strSql.Append("Currentintegral="+Currentintegral+",");
		strSql.Append("remark='"+SqlText(remark)+"'");
		// Update keys on the id property, so GetModel or an explicit id assignment must come
		// first; with id left at 0 the statement matches only a row whose id is 0.
		strSql.Append(" where id=" + id + "");

		Database.SQLOperation(strSql.ToString());
	}
	/// <summary>
	/// 删除一条数据
	/// </summary>
	public void Delete(int id)
	{
		StringBuilder strSql=new StringBuilder();
		strSql.Append("delete M_IntegralIncrease ");
		strSql.Append(" where id=" + id + "" );
		Database.SQLOperation(strSql.ToString());
	}
	/// <summary>
	/// 得到一个对象实体
	/// </summary>
	public void GetModel(int id)
	{
		StringBuilder strSql=new StringBuilder();
		strSql.Append("select  ");
		strSql.Append("[id],[Membernumber],[Expensetotal],[Currentintegral],[remark] ");
		strSql.Append(" from M_IntegralIncrease ");
		strSql.Append(" where id=" + id + "" );
		DataSet ds=Database.dataSetQuery(strSql.ToString());
		// When no row matches, the properties keep their previous values rather than being reset.
		// A NULL column reads back as an empty string, so the numeric fields are parsed only when
		// non-empty, while the two text fields take that empty string.
		if(ds.Tables[0].Rows.Count > 0)
		{
			if(ds.Tables[0].Rows[0]["id"].ToString()!="")
			{
				this.id=int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
			}
			if(ds.Tables[0].Rows[0]["Membernumber"].ToString()!="")
			{
				Membernumber=int.Parse(ds.Tables[0].Rows[0]["Membernumber"].ToString());
			}
			Expensetotal=ds.Tables[0].Rows[0]["Expensetotal"].ToString();
			if(ds.Tables[0].Rows[0]["Currentintegral"].ToString()!="")
			{
				Currentintegral=decimal.Parse(ds.Tables[0].Rows[0]["Currentintegral"].ToString());
			}
			remark=ds.Tables[0].Rows[0]["remark"].ToString();
		}
	}

	/// <summary>
	/// 获得数据列表
	/// </summary>
	public DataSet GetList(string strWhere)
	{
		StringBuilder strSql=new StringBuilder();
		strSql.Append("select [id],[Membernumber],[Expensetotal],[Currentintegral],[remark] ");
		strSql.Append(" FROM M_IntegralIncrease ");
		// strWhere is appended verbatim after where. A blank or whitespace-only value returns the
		// whole table, and null throws on Trim.
		if(strWhere.Trim()!="")
		{
			strSql.Append(" where "+strWhere);
		}
		return Database.dataSetQuery(strSql.ToString());
	}

	#endregion 方法


  }
}
