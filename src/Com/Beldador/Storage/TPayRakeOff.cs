using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 客户年度返点（返点提示）：tPayRakeOff
	/// </summary>
	public class TPayRakeOff : TBaseObject
	{
		public TPayRakeOff()
		{
			TableName = "tPayRakeOff";
			IDColumnName = "ID";
		}

		public TPayRakeOff(int piID) : this()
		{
			ID = piID;
			Refurbish();
		}

		public override int Refurbish()
		{
			DataTable dt = DBClass.dataSetQuery("SELECT P.*,C.FullName FROM tPayRakeOff as P INNER JOIN tCustomer as C ON P.CustomerID=C.CustomerID WHERE P.ID=" + ID).Tables[0];
			if (dt.Rows.Count == 0) return -1;
			DataRow dr = dt.Rows[0];
			CustomerID = Convert.ToInt32(dr["CustomerID"]);
			FullName = dr["FullName"].ToString();
			Year = Convert.ToInt32(dr["Year"]);
			SellMoney = Convert.ToDouble(dr["SellMoney"]);
			BaseMoney = Convert.ToDouble(dr["BaseMoney"]);
			Rate = Convert.ToDouble(dr["Rate"]);
			RakeoffMoney = Convert.ToDouble(dr["RakeoffMoney"]);
			StartDate = dr["StartDate"].ToString();
			EndDate = dr["EndDate"].ToString();
			PayDate = dr["PayDate"].ToString();
			PayMan = dr["PayMan"].ToString();
			GetMan = dr["GetMan"].ToString();
			Memo = dr["Memo"].ToString();
			Validity = true;
			return 0;
		}

		/// <summary>
		/// 返点列表（P 返点，C 客户），按分页输出
		/// </summary>
		public DataSet GetBackList(string sWhere, int iCurPage, int PageSize, ref int iRecNums, ref int iRecPages)
		{
			return DBClass.procedurePageQuery("SELECT P.*,C.FullName,C.ShortName FROM tPayRakeOff as P INNER JOIN tCustomer as C ON P.CustomerID=C.CustomerID WHERE " + sWhere,
				"ID", "Year desc", iCurPage, PageSize, ref iRecNums, ref iRecPages);
		}

		/// <summary>
		/// 计算某年的返点：对每个有效客户（sAndWhere 为 tCustomer 上的附加条件），
		/// 销售额 = [sStart,sEnd) 内已审核销售单的 CountAllMoney 之和；
		/// 基本定额 = 客户该年任务额（tYearTaskMoney），没有则用通用任务额（tCommYearTaskMoney）；
		/// 返点率 = 超出定额部分所在的客户返点范围（tCustRakeOff），没有则用通用返点范围（tCommRakeOff）；
		/// 返点金额 = (销售额 - 基本定额) * 返点率 / 100，未超出定额为0。
		/// 该年已有的客户返点记录更新计算值（保留付款人、领取人、备注），否则新增。
		/// 返回：0 成功，-3 无该年通用返点率，-2 无该年通用任务额，-1 失败
		/// </summary>
		public int SaveBack(string sAndWhere, int iYear, string sStart, string sEnd)
		{
			if (DBClass.QueryScalar("SELECT count(*) FROM tCommRakeOff WHERE Year=" + iYear) == "0")
			{
				return -3;
			}
			if (DBClass.QueryScalar("SELECT count(*) FROM tCommYearTaskMoney WHERE Year=" + iYear) == "0")
			{
				return -2;
			}
			try
			{
				double dCommBase = Convert.ToDouble(DBClass.QueryScalar("SELECT TOP 1 TotalMoney FROM tCommYearTaskMoney WHERE Year=" + iYear + " ORDER BY TaskID"));
				DataTable dtCust = DBClass.dataSetQuery("SELECT CustomerID FROM tCustomer WHERE DelFlag=1 and Type=1" + sAndWhere).Tables[0];
				foreach (DataRow drCust in dtCust.Rows)
				{
					int iCust = Convert.ToInt32(drCust["CustomerID"]);
					double dSell = Convert.ToDouble(DBClass.QueryScalar("SELECT isnull(sum(CountAllMoney),0) FROM tBillOfSell WHERE Status=1 and CustomerID=" + iCust
						+ " and SellDate>='" + sStart + "' and SellDate<'" + sEnd + "'"));
					if (dSell <= 0) continue;

					string sBase = DBClass.QueryScalar("SELECT TOP 1 TotalMoney FROM tYearTaskMoney WHERE Year=" + iYear + " and CustomerID=" + iCust);
					double dBase = sBase == "" ? dCommBase : Convert.ToDouble(sBase);
					double dOver = dSell - dBase;
					double dRate = 0;
					if (dOver > 0)
					{
						string sRate = DBClass.QueryScalar("SELECT TOP 1 Rate FROM tCustRakeOff WHERE Year=" + iYear + " and CustomerID=" + iCust + " and " + dOver + " BETWEEN LowValue AND UpperValue");
						if (sRate == "")
						{
							sRate = DBClass.QueryScalar("SELECT TOP 1 Rate FROM tCommRakeOff WHERE Year=" + iYear + " and " + dOver + " BETWEEN LowValue AND UpperValue");
						}
						dRate = sRate == "" ? 0 : Convert.ToDouble(sRate);
					}
					double dRakeoff = dOver > 0 ? Math.Round(dOver * dRate / 100, 2) : 0;

					string sID = DBClass.QueryScalar("SELECT ID FROM tPayRakeOff WHERE Year=" + iYear + " and CustomerID=" + iCust);
					if (sID == "")
					{
						DBClass.SQLOperation("insert into tPayRakeOff(CustomerID,Year,SellMoney,BaseMoney,Rate,RakeoffMoney,StartDate,EndDate,PayDate,PayMan,GetMan,Memo) values("
							+ iCust + "," + iYear + "," + dSell + "," + dBase + "," + dRate + "," + dRakeoff + ",'" + sStart + "','" + sEnd + "',getdate(),'','','')");
					}
					else
					{
						DBClass.SQLOperation("update tPayRakeOff set SellMoney=" + dSell + ",BaseMoney=" + dBase + ",Rate=" + dRate + ",RakeoffMoney=" + dRakeoff
							+ ",StartDate='" + sStart + "',EndDate='" + sEnd + "',PayDate=getdate() WHERE ID=" + sID);
					}
				}
				return 0;
			}
			catch (Exception e)
			{
				new TEProcess(e).SaveExceptionInfo();
				return -1;
			}
		}

		#region 属性
		public int CustomerID { get; set; }
		public string FullName { get; set; } = "";
		public int Year { get; set; }
		public double SellMoney { get; set; }
		public double BaseMoney { get; set; }
		public double Rate { get; set; }
		public double RakeoffMoney { get; set; }
		public string StartDate { get; set; } = "";
		public string EndDate { get; set; } = "";
		/// <summary>返点日期（PayDate）</summary>
		public string PayDate { get; set; } = "";
		public string PayMan { get; set; } = "";
		public string GetMan { get; set; } = "";
		public string Memo { get; set; } = "";
		#endregion
	}
}
