using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 发给客户的短信记录：tSmsCust（只记录，不经短信网关发送）
	/// </summary>
	public class TSmsCust
	{
		/// <summary>
		/// 短信列表，按分页输出
		/// </summary>
		public DataSet GetSMSCustList(string sWhere, int iCurPage, int PageSize, out int iRecNums, out int iRecPages)
		{
			return DBClass.procedurePageQuery("SELECT * FROM tSmsCust WHERE " + sWhere, "SMSID", "SMSID desc", iCurPage, PageSize, out iRecNums, out iRecPages);
		}

		/// <summary>
		/// 记录一条发给客户的短信，成功返回0
		/// </summary>
		public int Add(int iCustomerID, string sContent)
		{
			try
			{
				DBClass.SQLOperation("insert into tSmsCust(CustomerID,SMSContent) values(" + iCustomerID + ",'" + sContent.Replace("'", "''") + "')");
				return 0;
			}
			catch (Exception e)
			{
				new TEProcess(e).SaveExceptionInfo();
				return -1;
			}
		}

		/// <summary>
		/// 一条短信及其客户：SMSID, CustomerID, SMSContent, FullName, LinkMobile
		/// </summary>
		public DataSet GetSMS(int iSMSID)
		{
			return DBClass.dataSetQuery("SELECT S.*,C.FullName,C.LinkMobile FROM tSmsCust as S LEFT JOIN tCustomer as C ON S.CustomerID=C.CustomerID WHERE S.SMSID=" + iSMSID);
		}
	}
}
