using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 客户维护费用（借款）登记：tKeepFee，审核（States=1）后记入客户收款（tSellPay Type=4）
	/// </summary>
	public class TKeepFee : TBaseObject
	{
		public TKeepFee()
		{
			TableName = "tKeepFee";
			IDColumnName = "FeeID";
		}

		public TKeepFee(int piID) : this()
		{
			ID = piID;
			Refurbish();
		}

		public override int Refurbish()
		{
			DataTable dt = DBClass.dataSetQuery("SELECT K.*,C.FullName as CustName FROM tKeepFee as K LEFT JOIN tCustomer as C ON K.CustomerID=C.CustomerID WHERE K.FeeID=" + ID).Tables[0];
			if (dt.Rows.Count == 0) return -1;
			DataRow dr = dt.Rows[0];
			CustomerID1 = dr["CustomerID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["CustomerID"]);
			CustomerName = dr["CustName"].ToString();
			UserEmpID = dr["UseEmpID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["UseEmpID"]);
			UserMan = dr["UseMan"].ToString();
			FeeTypeID = dr["FeeTypeID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FeeTypeID"]);
			UseMoney = dr["UseMoney"] == DBNull.Value ? 0 : Convert.ToDouble(dr["UseMoney"]);
			Memo = dr["Memo"].ToString();
			UseDate = dr["UseDate"].ToString();
			PayType = dr["PayType"] == DBNull.Value ? 0 : Convert.ToInt32(dr["PayType"]);
			States = Convert.ToInt32(dr["States"]);
			Validity = true;
			return 0;
		}

		/// <summary>
		/// 基础数据（费用类型、收款方式）：DataID, DataValue
		/// </summary>
		public DataSet GetListClass(int iDataType)
		{
			return new TBaseData().GetDataType(iDataType);
		}

		/// <summary>
		/// 维护费用列表（含客户名称 CustName），按分页输出
		/// </summary>
		public DataSet GetCustList(string sWhere, int iCurPage, int PageSize, ref int iRecNums, ref int iRecPages)
		{
			return DBClass.procedurePageQuery("SELECT * FROM (SELECT K.*,C.FullName as CustName FROM tKeepFee as K INNER JOIN tCustomer as C ON K.CustomerID=C.CustomerID) as K WHERE " + sWhere,
				"FeeID", "UseDate desc", iCurPage, PageSize, ref iRecNums, ref iRecPages);
		}

		#region 属性
		public int CustomerID1 { get; set; }
		public string CustomerName { get; set; } = "";
		public int UserEmpID { get; set; }
		public string UserMan { get; set; } = "";
		public int FeeTypeID { get; set; }
		public double UseMoney { get; set; }
		public string Memo { get; set; } = "";
		public string UseDate { get; set; } = "";
		public int PayType { get; set; }
		/// <summary>1 已审核</summary>
		public int States { get; set; }
		#endregion
	}
}
