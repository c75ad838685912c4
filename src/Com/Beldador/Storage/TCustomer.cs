using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 客户（Type=1）与供应商（Type=0）档案：tCustomer
	/// 客户应收帐：tCustPay（每个客户一条未结算记录 Status=0，销售单审核和期初应收都累加到其中）
	/// </summary>
	public class TCustomer : TBaseObject
	{
		public TCustomer()
		{
			TableName = "tCustomer";
			IDColumnName = "CustomerID";
		}

		public TCustomer(int piID) : this()
		{
			ID = piID;
			Refurbish();
		}

		/// <summary>
		/// 读取客户档案及区域、部门、类别、运输方式、业务员名称
		/// </summary>
		public override int Refurbish()
		{
			string sSql = "SELECT C.*,A.AreaName,D.DeptName,B.DataValue as ClassName,T.DataValue as TransTypeName,E.EmpName as SellerName"
				+ " FROM tCustomer as C LEFT JOIN tArea as A ON C.AreaID=A.AreaID LEFT JOIN tDepartment as D ON C.DeptID=D.DeptID"
				+ " LEFT JOIN tBaseData as B ON C.CustomerTypeID=B.DataID LEFT JOIN tBaseData as T ON C.TransTypeID=T.DataID"
				+ " LEFT JOIN tEmployee as E ON C.EmpID=E.EmpID WHERE C.CustomerID=" + ID;
			DataTable dt = DBClass.dataSetQuery(sSql).Tables[0];
			if (dt.Rows.Count == 0) return -1;
			DataRow dr = dt.Rows[0];
			CustNO = dr["CustNO"].ToString();
			AreaID = dr["AreaID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["AreaID"]);
			CustomerTypeID = dr["CustomerTypeID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["CustomerTypeID"]);
			TransTypeID = dr["TransTypeID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["TransTypeID"]);
			EmpID = dr["EmpID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["EmpID"]);
			ShortName = dr["ShortName"].ToString();
			FullName = dr["FullName"].ToString();
			AreaName = dr["AreaName"].ToString();
			DeptName = dr["DeptName"].ToString();
			ClassName = dr["ClassName"].ToString();
			TransTypeName = dr["TransTypeName"].ToString();
			SellerName = dr["SellerName"].ToString();
			Corporation = dr["Corporation"].ToString();
			CorpMobile = dr["CorpMobile"].ToString();
			LinkMan = dr["LinkMan"].ToString();
			LinkMobile = dr["LinkMobile"].ToString();
			Tel1 = dr["Tel1"].ToString();
			Tel2 = dr["Tel2"].ToString();
			Email = dr["Email"].ToString();
			Post = dr["Post"].ToString();
			Fax = dr["Fax"].ToString();
			ContactAdd = dr["ContactAdd"].ToString();
			Http = dr["Http"].ToString();
			SendGoodsAdd = dr["SendGoodsAdd"].ToString();
			Bank = dr["Bank"].ToString();
			BankAccount = dr["BankAccount"].ToString();
			RatepayingNO = dr["RatepayingNO"].ToString();
			CreditDays = dr["CreditDays"] == DBNull.Value ? 0 : Convert.ToInt32(dr["CreditDays"]);
			CreditMondy = dr["CreditMondy"] == DBNull.Value ? 0 : Convert.ToDouble(dr["CreditMondy"]);
			Memo = dr["Memo"].ToString();
			CustType = dr["CustType"] == DBNull.Value ? 0 : Convert.ToInt32(dr["CustType"]);
			IndentTime = dr["IndentTime"].ToString();
			Validity = true;
			return 0;
		}

		/// <summary>
		/// 客户列表（含区域、业务员、类别名称），按分页输出
		/// </summary>
		public DataSet GetCustList(string sWhere, int iCurPage, int PageSize, ref int iRecNums, ref int iRecPages)
		{
			return DBClass.procedurePageQuery("SELECT * FROM (SELECT C.*,A.AreaName,E.EmpName,B.DataValue as ClassName FROM tCustomer as C"
				+ " LEFT JOIN tArea as A ON C.AreaID=A.AreaID LEFT JOIN tEmployee as E ON C.EmpID=E.EmpID"
				+ " LEFT JOIN tBaseData as B ON C.CustomerTypeID=B.DataID) as C WHERE " + sWhere,
				"CustomerID", "CustomerID desc", iCurPage, PageSize, ref iRecNums, ref iRecPages);
		}

		/// <summary>
		/// 基础数据（客户类别、供应商类别等）：DataID, DataValue
		/// </summary>
		public DataSet GetListClass(int iDataType)
		{
			return new TBaseData().GetDataType(iDataType);
		}

		/// <summary>
		/// 该区域及其所有下级区域
		/// </summary>
		public SqlDataReader GetListArea(int iAreaID)
		{
			return DBClass.Query("SELECT AreaID FROM tArea WHERE AreaID in(" + getAreaClassStr(iAreaID.ToString()) + ")");
		}

		/// <summary>
		/// 该区域及其所有下级区域的ID，以逗号分隔
		/// </summary>
		public string getAreaClassStr(string sAreaID)
		{
			return DBClass.QueryScalar("select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + Convert.ToInt32(sAreaID) + ",0,0)"));
		}

		/// <summary>
		/// 客户（或供应商）及其业务员，别名 C
		/// </summary>
		public SqlDataReader CustList(int iType, string sAndWhere)
		{
			return DBClass.Query("SELECT C.CustomerID,C.CustNO,C.FullName,C.ShortName,C.LinkMan,C.LinkMobile,C.CorpMobile,C.AreaID,C.SendGoodsAdd,"
				+ "C.EmpID,E.EmpName,C.IndentTime,C.CreditMondy FROM tCustomer as C LEFT JOIN tEmployee as E ON C.EmpID=E.EmpID WHERE C.Type=" + iType + sAndWhere);
		}

		/// <summary>
		/// 员工所在公司
		/// </summary>
		public string GetCompID(string sEmpID)
		{
			return DBClass.QueryScalar("select CompID from tCompanyEmployee where EmpID=" + Convert.ToInt32(sEmpID));
		}

		/// <summary>
		/// 客户的应收合计与已收合计：CountAllMoney, PayMoney
		/// </summary>
		public SqlDataReader SelectCustPay(int iCustomerID)
		{
			return DBClass.Query("SELECT isnull(sum(CountAllMoney),0) as CountAllMoney,isnull(sum(PayMoney),0) as PayMoney FROM tCustPay WHERE CustomerID=" + iCustomerID);
		}

		/// <summary>
		/// 客户应收增加 dMoney（累加到未结算记录，没有则新建），成功返回0
		/// </summary>
		public int CustomerAllPay(int iCustomerID, double dMoney)
		{
			try
			{
				if (DBClass.QueryScalar("SELECT count(*) FROM tCustPay WHERE Status=0 and CustomerID=" + iCustomerID) == "0")
				{
					DBClass.SQLOperation("insert into tCustPay(CustomerID,CountAllMoney,PayMoney,Status,SellAllDate) values(" + iCustomerID + "," + dMoney + ",0,0,getdate())");
				}
				else
				{
					DBClass.SQLOperation("update tCustPay set CountAllMoney=CountAllMoney+" + dMoney + ",SellAllDate=getdate() WHERE Status=0 and CustomerID=" + iCustomerID);
				}
				return 0;
			}
			catch (Exception e)
			{
				new TEProcess(e).SaveExceptionInfo();
				return -1;
			}
		}

		/// <summary>
		/// 一条客户应收记录：FullName, CountAllMoney, PayMoney, Status, CustomerID
		/// </summary>
		public SqlDataReader PayRe(int iCPayID)
		{
			return DBClass.Query("SELECT P.*,C.FullName FROM tCustPay as P INNER JOIN tCustomer as C ON P.CustomerID=C.CustomerID WHERE P.CPayID=" + iCPayID);
		}

		/// <summary>
		/// 客户应收记录列表（P 应收，C 客户），按分页输出
		/// </summary>
		public DataSet MultPageList(string sWhere, int iCurPage, int PageSize, ref int iRecNums, ref int iRecPages)
		{
			return DBClass.procedurePageQuery("SELECT P.*,C.CustNO,C.FullName,C.ShortName,(P.CountAllMoney-P.PayMoney) as NoPayMoney FROM tCustPay as P"
				+ " INNER JOIN tCustomer as C ON P.CustomerID=C.CustomerID WHERE " + sWhere,
				"CPayID", "SellAllDate desc", iCurPage, PageSize, ref iRecNums, ref iRecPages);
		}

		/// <summary>
		/// 按给定的查询语句分页输出（以客户ID为主键）
		/// </summary>
		public DataSet GetCustPay(string sSql, int iCurPage, int PageSize, out int iRecNums, out int iRecPages)
		{
			return DBClass.procedurePageQuery(sSql, "CustomerID", "CustomerID", iCurPage, PageSize, out iRecNums, out iRecPages);
		}

		#region 属性
		public string CustNO { get; set; } = "";
		public int AreaID { get; set; }
		public int CustomerTypeID { get; set; }
		public int TransTypeID { get; set; }
		/// <summary>业务员</summary>
		public int EmpID { get; set; }
		public string ShortName { get; set; } = "";
		public string FullName { get; set; } = "";
		public string AreaName { get; set; } = "";
		public string DeptName { get; set; } = "";
		public string ClassName { get; set; } = "";
		public string TransTypeName { get; set; } = "";
		public string SellerName { get; set; } = "";
		public string Corporation { get; set; } = "";
		public string CorpMobile { get; set; } = "";
		public string LinkMan { get; set; } = "";
		public string LinkMobile { get; set; } = "";
		public string Tel1 { get; set; } = "";
		public string Tel2 { get; set; } = "";
		public string Email { get; set; } = "";
		public string Post { get; set; } = "";
		public string Fax { get; set; } = "";
		public string ContactAdd { get; set; } = "";
		public string Http { get; set; } = "";
		public string SendGoodsAdd { get; set; } = "";
		public string Bank { get; set; } = "";
		public string BankAccount { get; set; } = "";
		public string RatepayingNO { get; set; } = "";
		public int CreditDays { get; set; } = 0;
		public double CreditMondy { get; set; } = 0;
		public string Memo { get; set; } = "";
		/// <summary>0 一般客户，1 上报客户</summary>
		public int CustType { get; set; } = 0;
		public string IndentTime { get; set; } = "";
		#endregion
	}
}
