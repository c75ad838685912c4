using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 客户合同：tContract（附件文件在 Customer/Slave 下）
	/// </summary>
	public class TContract : TBaseObject
	{
		public TContract()
		{
			TableName = "tContract";
			IDColumnName = "ContractID";
		}

		public TContract(int piID) : this()
		{
			ID = piID;
			Refurbish();
		}

		public override int Refurbish()
		{
			DataTable dt = DBClass.dataSetQuery("SELECT T.*,C.FullName as CustName FROM tContract as T LEFT JOIN tCustomer as C ON T.CustomerID=C.CustomerID WHERE T.ContractID=" + ID).Tables[0];
			if (dt.Rows.Count == 0) return -1;
			DataRow dr = dt.Rows[0];
			CustomerID = dr["CustomerID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["CustomerID"]);
			CustomerName = dr["CustName"].ToString();
			NO = dr["ContractNO"].ToString();
			Title = dr["Title"].ToString();
			AllMoney = dr["AllMoney"] == DBNull.Value ? 0 : Convert.ToDouble(dr["AllMoney"]);
			StartDate = dr["StartDate"].ToString();
			EndDate = dr["EndDate"].ToString();
			Name = dr["Name"].ToString();
			Identity = dr["Identity"].ToString();
			Address = dr["Address"].ToString();
			Tel = dr["Tel"].ToString();
			UnderwriteDate = dr["UnderwriteDate"].ToString();
			Content = dr["Content"].ToString();
			Memo = dr["Memo"].ToString();
			Adjunct1 = dr["Adjunct1"].ToString();
			Adjunct2 = dr["Adjunct2"].ToString();
			Validity = true;
			return 0;
		}

		/// <summary>
		/// 合同列表（含客户名称 CustName），按分页输出
		/// </summary>
		public DataSet GetContList(string sWhere, int iCurPage, int PageSize, ref int iRecNums, ref int iRecPages)
		{
			return DBClass.procedurePageQuery("SELECT * FROM (SELECT T.*,C.FullName as CustName FROM tContract as T INNER JOIN tCustomer as C ON T.CustomerID=C.CustomerID) as T WHERE " + sWhere,
				"ContractID", "StartDate desc", iCurPage, PageSize, ref iRecNums, ref iRecPages);
		}

		#region 属性
		public int CustomerID { get; set; }
		public string CustomerName { get; set; } = "";
		public string NO { get; set; } = "";
		public string Title { get; set; } = "";
		public double AllMoney { get; set; }
		public string StartDate { get; set; } = "";
		public string EndDate { get; set; } = "";
		public string Name { get; set; } = "";
		public string Identity { get; set; } = "";
		public string Address { get; set; } = "";
		public string Tel { get; set; } = "";
		public string UnderwriteDate { get; set; } = "";
		public string Content { get; set; } = "";
		public string Memo { get; set; } = "";
		public string Adjunct1 { get; set; } = "";
		public string Adjunct2 { get; set; } = "";
		#endregion
	}
}
