using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 付款单类型（tBuyPay.Type）：0 付款，1 退款，2 调整
	/// </summary>
	public enum C_PayType
	{
		Pay = 0,
		Return = 1,
		Adjust = 2
	}

	/// <summary>
	/// 单据状态（Status）：0 未审核，1 已审核
	/// </summary>
	public enum BillStatus
	{
		未审核 = 0,
		审核 = 1
	}

	/// <summary>
	/// 销售收款记录（tSellPay）
	/// Type：0 收款，1 退款，2 返点，3 调整，4 维护费，5 托运费
	/// </summary>
	public class TSellPay : TBaseObject
	{
		public TSellPay()
		{
			TableName = "tSellPay";
			IDColumnName = "PayID";
			SortString = "PayID";
		}

		public override int Refurbish()
		{
			SqlDataReader dr = getObjInfo();
			Validity = dr.Read();
			dr.Close();
			DBClass.CloseConnection();
			return Validity ? 1 : 0;
		}

		/// <summary>
		/// 在单据保存的事务中清除该单据已入账的未审核收(付)款记录（Type=0）。
		/// 采购单（上一条语句写的是 tBillOfBuy）的记录在 tBuyPay，销售单的在 tSellPay。
		/// </summary>
		public bool ClearList(int BillID, SqlCommand CommObj)
		{
			try
			{
				bool isBuyBill = CommObj.CommandText.IndexOf("tBillOfBuy", StringComparison.OrdinalIgnoreCase) >= 0;
				CommObj.CommandText = isBuyBill
					? "delete from tBuyPay where BillOfBuyID=" + BillID + " and Type=0 and isnull(Status,0)=0"
					: "delete from tSellPay where BillOfSellID=" + BillID + " and Type=0 and isnull(Status,0)=0";
				CommObj.ExecuteNonQuery();
				return true;
			}
			catch (Exception e)
			{
				new TEProcess(e).SaveExceptionInfo();
				return false;
			}
		}

		/// <summary>
		/// 在单据保存的事务中执行一条收(付)款记录的插入语句
		/// </summary>
		public bool Add(string InsertSql, SqlCommand CommObj)
		{
			try
			{
				CommObj.CommandText = InsertSql;
				CommObj.ExecuteNonQuery();
				return true;
			}
			catch (Exception e)
			{
				new TEProcess(e).SaveExceptionInfo();
				return false;
			}
		}

		/// <summary>
		/// 收款记录列表（条件可为空）
		/// </summary>
		public DataSet GetSellList(string WhereStr, int CurPage, int PageSize, ref int RecordCount, ref int MaxPage)
		{
			string sql = "select * from tSellPay";
			if (WhereStr != null && WhereStr.Trim() != "")
				sql += " where " + WhereStr;
			return DBClass.procedurePageQuery(sql, "PayID", "PayID Desc", CurPage, PageSize, ref RecordCount, ref MaxPage);
		}

		/// <summary>
		/// 已审核收款的销帐列表（S 收款记录，C 客户）
		/// </summary>
		public DataSet GetSellClear(string WhereStr, int CurPage, int PageSize, out int RecordCount, out int MaxPage)
		{
			string sql = "select S.PayID,S.CPayID as LookID,S.BillOfSellID,S.CustomerID,C.FullName,S.Type,S.PayMoney,S.PayTime,S.PayMan,S.RecvedMan,S.CheckMan,S.CheckTime,S.Memo from tSellPay S join tCustomer C on S.CustomerID=C.CustomerID where " + WhereStr;
			return DBClass.procedurePageQuery(sql, "PayID", "PayID Desc", CurPage, PageSize, out RecordCount, out MaxPage);
		}

		/// <summary>
		/// 回款统计表的明细（打印用，全部行）
		/// </summary>
		public DataSet GetReportList(string ReportID)
		{
			int id;
			int.TryParse(ReportID, out id);
			return DBClass.dataSetQuery(ReportDetailSql + " where d.ReportID=" + id + " order by d.DetailID");
		}

		/// <summary>
		/// 回款统计表的明细（分页），条件以 " and ..." 开头
		/// </summary>
		public DataSet GetReportList(string WhereStr, int CurPage, int PageSize, ref int RecordCount, ref int MaxPage)
		{
			return DBClass.procedurePageQuery(ReportDetailSql + " where 1=1" + WhereStr, "DetailID", "DetailID", CurPage, PageSize, ref RecordCount, ref MaxPage);
		}

		/// <summary>
		/// 回款统计表列表（表头）
		/// </summary>
		public DataSet GetReportTitleList(string WhereStr, int CurPage, int PageSize, out int RecordCount, out int MaxPage)
		{
			string sql = "select ReportID,StartDate,EndDate,EmpID,(select EmpName from tEmployee where EmpID=r.EmpID) as EmpName,AreaID,MakeBillDate,MakeBillMan,PayMoney from tSellReport r where " + WhereStr;
			return DBClass.procedurePageQuery(sql, "ReportID", "ReportID Desc", CurPage, PageSize, out RecordCount, out MaxPage);
		}

		private const string ReportDetailSql = "select d.DetailID,d.ReportID,d.Name,d.EmpID,(select EmpName from tEmployee where EmpID=d.EmpID) as EmpName,d.AreaID,d.PayMoney,d.PayNums from tSellReportDetail d";

		/// <summary>
		/// 生成回款统计表：按业务员、客户汇总期间内已审核的收款（Type=0），
		/// 每个业务员一行小计（Name 空），最后一行合计（Name、EmpID 空）。
		/// 返回新的统计表ID；0 无数据，-1 出错，-2 同一业务员、地区、期间已统计。
		/// </summary>
		public int ReportList(int EmpID, int AreaID, string StartDate, string EndDate, string CreateMan)
		{
			DateTime dtStart, dtEnd;
			if (!DateTime.TryParse(StartDate, out dtStart) || !DateTime.TryParse(EndDate, out dtEnd))
				return -1;
			string sStart = dtStart.ToString("yyyy-MM-dd");
			string sEnd = dtEnd.ToString("yyyy-MM-dd");
			SqlConnection sqlCon = new SqlConnection(DBClass.getConnStr());
			sqlCon.Open();
			SqlCommand sqlCom = new SqlCommand();
			sqlCom.Connection = sqlCon;
			sqlCom.Transaction = sqlCon.BeginTransaction();
			try
			{
				sqlCom.CommandText = "select count(*) from tSellReport where EmpID=" + EmpID + " and AreaID=" + AreaID + " and StartDate='" + sStart + "' and EndDate='" + sEnd + "'";
				if (Convert.ToInt32(sqlCom.ExecuteScalar()) > 0)
				{
					sqlCom.Transaction.Rollback();
					return -2;
				}
				StringBuilder sql = new StringBuilder();
				sql.Append("select isnull(b.SellerID,0) as EmpID,p.CustomerID,c.FullName,c.AreaID,sum(p.PayMoney) as PayMoney,count(*) as PayNums");
				sql.Append(" from tSellPay p join tCustomer c on p.CustomerID=c.CustomerID left join tBillOfSell b on p.BillOfSellID=b.BillOfSellID");
				sql.Append(" where p.Status=1 and p.Type=0 and p.PayTime>='" + sStart + "' and p.PayTime<'" + dtEnd.AddDays(1).ToString("yyyy-MM-dd") + "'");
				if (EmpID > 0)
					sql.Append(" and b.SellerID=" + EmpID);
				if (AreaID > 0)
				{
					string areas = DBClass.QueryScalar("select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + AreaID + ",0,0)"));
					sql.Append(" and c.AreaID in (" + (areas == "" ? AreaID.ToString() : areas) + ")");
				}
				sql.Append(" group by isnull(b.SellerID,0),p.CustomerID,c.FullName,c.AreaID order by isnull(b.SellerID,0),c.FullName");
				DataTable rows = new DataTable();
				sqlCom.CommandText = sql.ToString();
				new SqlDataAdapter(sqlCom).Fill(rows);
				if (rows.Rows.Count == 0)
				{
					sqlCom.Transaction.Rollback();
					return 0;
				}
				double total = 0;
				int totalNums = 0;
				foreach (DataRow dr in rows.Rows)
				{
					total += Convert.ToDouble(dr["PayMoney"]);
					totalNums += Convert.ToInt32(dr["PayNums"]);
				}
				sqlCom.CommandText = "insert into tSellReport (EmpID,AreaID,StartDate,EndDate,MakeBillDate,MakeBillMan,PayMoney) values(" + EmpID + "," + AreaID + ",'" + sStart + "','" + sEnd + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',@MakeBillMan," + total + ");select isnull(@@identity,0) as newID;";
				sqlCom.Parameters.AddWithValue("@MakeBillMan", CreateMan ?? "");
				int reportID = int.Parse(sqlCom.ExecuteScalar().ToString());
				sqlCom.Parameters.Clear();

				// 明细行、业务员小计行、合计行
				double subMoney = 0;
				int subNums = 0;
				for (int i = 0; i < rows.Rows.Count; i++)
				{
					DataRow dr = rows.Rows[i];
					InsertReportRow(sqlCom, reportID, dr["FullName"].ToString(), dr["EmpID"].ToString(), dr["AreaID"].ToString(), Convert.ToDouble(dr["PayMoney"]), Convert.ToInt32(dr["PayNums"]));
					subMoney += Convert.ToDouble(dr["PayMoney"]);
					subNums += Convert.ToInt32(dr["PayNums"]);
					if (i == rows.Rows.Count - 1 || !rows.Rows[i + 1]["EmpID"].ToString().Equals(dr["EmpID"].ToString()))
					{
						InsertReportRow(sqlCom, reportID, null, dr["EmpID"].ToString(), null, subMoney, subNums);
						subMoney = 0;
						subNums = 0;
					}
				}
				InsertReportRow(sqlCom, reportID, null, null, null, total, totalNums);
				sqlCom.Transaction.Commit();
				return reportID;
			}
			catch (Exception e)
			{
				sqlCom.Transaction.Rollback();
				new TEProcess(e).SaveExceptionInfo();
				return -1;
			}
			finally
			{
				sqlCom.Dispose();
				sqlCon.Close();
				sqlCon.Dispose();
			}
		}

		private static void InsertReportRow(SqlCommand CommObj, int ReportID, string Name, string EmpID, string AreaID, double PayMoney, int PayNums)
		{
			CommObj.CommandText = "insert into tSellReportDetail (ReportID,Name,EmpID,AreaID,PayMoney,PayNums) values(" + ReportID + ",@Name," + (EmpID == null ? "null" : EmpID) + "," + (AreaID == null || AreaID == "" ? "null" : AreaID) + "," + PayMoney + "," + PayNums + ")";
			CommObj.Parameters.Clear();
			CommObj.Parameters.AddWithValue("@Name", (object)Name ?? DBNull.Value);
			CommObj.ExecuteNonQuery();
			CommObj.Parameters.Clear();
		}
	}

	/// <summary>
	/// 采购付款记录（tBuyPay）
	/// Type：0 付款，1 退款，2 调整；Status：0 未审核，1 已审核
	/// </summary>
	public class TBuyPay : TBaseObject
	{
		private int _BillOfBuyID;
		private string _PayMan = "";
		private double _PayMoney;
		private DateTime _PayTime;
		private string _RecvedMan = "";
		private string _Memo = "";
		private int _PayTypeID;
		private int _Type;
		private string _WriteMan = "";
		private int _Status;

		public TBuyPay()
		{
			TableName = "tBuyPay";
			IDColumnName = "PayID";
			SortString = "PayID";
		}

		public TBuyPay(int PayID) : this()
		{
			ID = PayID;
			Refurbish();
		}

		public override int Refurbish()
		{
			try
			{
				SqlDataReader dr = getObjInfo();
				if (dr.Read())
				{
					_BillOfBuyID = dr["BillOfBuyID"].ToString().Equals("") ? 0 : int.Parse(dr["BillOfBuyID"].ToString());
					_PayMan = dr["PayMan"].ToString();
					_PayMoney = dr["PayMoney"].ToString().Equals("") ? 0 : double.Parse(dr["PayMoney"].ToString());
					_PayTime = dr["PayTime"].ToString().Equals("") ? DateTime.MinValue : DateTime.Parse(dr["PayTime"].ToString());
					_RecvedMan = dr["RecvedMan"].ToString();
					_Memo = dr["Memo"].ToString();
					_PayTypeID = dr["PayTypeID"].ToString().Equals("") ? 0 : int.Parse(dr["PayTypeID"].ToString());
					_Type = dr["Type"].ToString().Equals("") ? 0 : int.Parse(dr["Type"].ToString());
					_WriteMan = dr["WriteMan"].ToString();
					_Status = dr["Status"].ToString().Equals("") ? 0 : int.Parse(dr["Status"].ToString());
					Validity = true;
				}
				else
					Validity = false;
				dr.Close();
				DBClass.CloseConnection();
				return Validity ? 1 : 0;
			}
			catch (Exception e)
			{
				Validity = false;
				new TEProcess(e).SaveExceptionInfo();
				return 0;
			}
		}

		/// <summary>
		/// 付款记录列表（条件可为空）
		/// </summary>
		public DataSet GetSellList(string WhereStr, int CurPage, int PageSize, ref int RecordCount, ref int MaxPage)
		{
			string sql = "select * from tBuyPay";
			if (WhereStr != null && WhereStr.Trim() != "")
				sql += " where " + WhereStr;
			return DBClass.procedurePageQuery(sql, "PayID", "PayID Desc", CurPage, PageSize, ref RecordCount, ref MaxPage);
		}

		public int BillOfBuyID
		{
			get { return _BillOfBuyID; }
			set { _BillOfBuyID = value; }
		}
		public string PayMan
		{
			get { return _PayMan; }
			set { _PayMan = value; }
		}
		public double PayMoney
		{
			get { return _PayMoney; }
			set { _PayMoney = value; }
		}
		public DateTime PayTime
		{
			get { return _PayTime; }
			set { _PayTime = value; }
		}
		public string RecvedMan
		{
			get { return _RecvedMan; }
			set { _RecvedMan = value; }
		}
		public string Memo
		{
			get { return _Memo; }
			set { _Memo = value; }
		}
		public int PayTypeID
		{
			get { return _PayTypeID; }
			set { _PayTypeID = value; }
		}
		/// <summary>
		/// 0 付款，1 退款，2 调整（C_PayType）
		/// </summary>
		public int Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		public string WriteMan
		{
			get { return _WriteMan; }
			set { _WriteMan = value; }
		}
		public int Status
		{
			get { return _Status; }
			set { _Status = value; }
		}
	}
}
