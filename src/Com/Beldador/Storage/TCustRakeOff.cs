using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 客户的年度超额返点率（按客户设置，未设置时用 tCommRakeOff 通用返点率）：tCustRakeOff
	/// </summary>
	public class TCustRakeOff : TBaseObject
	{
		public TCustRakeOff()
		{
			TableName = "tCustRakeOff";
			IDColumnName = "RakeOffID";
		}

		public TCustRakeOff(int piID) : this()
		{
			ID = piID;
			Refurbish();
		}

		public override int Refurbish()
		{
			DataTable dt = DBClass.dataSetQuery("SELECT Y.*,C.FullName as CustName FROM tCustRakeOff as Y INNER JOIN tCustomer as C ON Y.CustomerID=C.CustomerID WHERE Y.RakeOffID=" + ID).Tables[0];
			if (dt.Rows.Count == 0) return -1;
			DataRow dr = dt.Rows[0];
			Year = Convert.ToInt32(dr["Year"]);
			CustomerID1 = Convert.ToInt32(dr["CustomerID"]);
			CustName = dr["CustName"].ToString();
			LowValue = Convert.ToDouble(dr["LowValue"]);
			UpperValue = Convert.ToDouble(dr["UpperValue"]);
			Rate = Convert.ToDouble(dr["Rate"]);
			Validity = true;
			return 0;
		}

		/// <summary>
		/// 该客户该年已有的、与 [Next,Prev] 重叠的返点范围个数（num）
		/// </summary>
		public DataSet NextAndPrev(int Year, int CustomerID, string Next, string Prev)
		{
			string sSQL = "SELECT count(*) as num FROM tCustRakeOff WHERE Year=" + Year + " AND CustomerID=" + CustomerID + " AND ((" + Next + " BETWEEN LowValue AND UpperValue) OR (" + Prev + " BETWEEN LowValue AND UpperValue) OR (LowValue BETWEEN " + Next + " AND " + Prev + ") OR (UpperValue BETWEEN " + Next + " AND " + Prev + "))";
			if (ID > 0)
			{
				sSQL += " and RakeOffID!=" + ID;
			}
			return DBClass.dataSetQuery(sSQL);
		}

		/// <summary>
		/// 客户返点率列表（Y 返点率，C 客户），按分页输出
		/// </summary>
		public DataSet GetCustList(string sWhere, int iCurPage, int PageSize, ref int iRecNums, ref int iRecPages)
		{
			return DBClass.procedurePageQuery("SELECT Y.*,C.FullName as CustName FROM tCustRakeOff as Y INNER JOIN tCustomer as C ON Y.CustomerID=C.CustomerID WHERE " + sWhere,
				"RakeOffID", "Year desc", iCurPage, PageSize, ref iRecNums, ref iRecPages);
		}

		#region 属性
		public int Year { get; set; }
		public int CustomerID1 { get; set; }
		public string CustName { get; set; } = "";
		public double LowValue { get; set; }
		public double UpperValue { get; set; }
		public double Rate { get; set; }
		#endregion
	}
}
