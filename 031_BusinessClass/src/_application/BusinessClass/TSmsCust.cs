using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 发给客户的短信记录：tSmsCust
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
	}
}
