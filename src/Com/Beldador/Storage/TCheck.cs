using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 库存盘点表（tCheckTable，明细 tDetailOfCheckTable 见 TDetailOfCheck）
	/// </summary>
	public class TCheck : TBaseObject
	{
		private string _Title = "";
		private string _NO = "";
		private int _GoodsType;
		private int _CheckEmpID;
		private int _StoreHouseID;
		private DateTime _CheckTime;
		private DateTime _BeginDate;
		private DateTime _EndDate;
		private string _WriteMan = "";
		private string _AuditingMan = "";
		private string _Storer = "";

		public TCheck(int CheckTableID)
		{
			TableName = "tCheckTable";
			IDColumnName = "CheckTableID";
			SortString = "BillNO";
			ID = CheckTableID;
			Refurbish();
		}

		public override int Refurbish()
		{
			try
			{
				SqlDataReader dr = getObjInfo();
				if (dr.Read())
				{
					_Title = dr["Title"].ToString();
					_NO = dr["BillNO"].ToString();
					_GoodsType = ToInt(dr["GoodsType"]);
					_CheckEmpID = ToInt(dr["CheckEmpID"]);
					_StoreHouseID = ToInt(dr["StoreHouseID"]);
					_CheckTime = ToDate(dr["CheckTime"]);
					_BeginDate = ToDate(dr["BeginDate"]);
					_EndDate = ToDate(dr["EndDate"]);
					_WriteMan = dr["WriteMan"].ToString();
					_AuditingMan = dr["AuditingMan"].ToString();
					_Storer = dr["Storer"].ToString();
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

		private static int ToInt(object o)
		{
			return o == null || o == DBNull.Value || o.ToString() == "" ? 0 : Convert.ToInt32(o);
		}

		private static DateTime ToDate(object o)
		{
			return o == null || o == DBNull.Value || o.ToString() == "" ? DateTime.MinValue : Convert.ToDateTime(o);
		}

		/// <summary>
		/// 打印用明细：0 编号，1 名称，2 型号，3 规格，4 颜色，5 单位，6 账面数，7 实盘数，8 盈亏数，9 单价，10 盈亏金额，11 备注
		/// </summary>
		public DataSet GetDetail()
		{
			return DBClass.dataSetQuery("select g.GoodsCode,d.GoodsName,d.Model,d.Spec,d.Color,d.UnitName,d.CurStoreNums,d.FactCheckNums,d.DisNums,d.Price,d.DisMoney,d.Memo from tDetailOfCheckTable d left join tGoods g on d.GoodsID=g.GoodsID where d.CheckTableID=" + ID + " order by d.DetailID");
		}

		/// <summary>
		/// 盘点表明细（查看用，含盘点金额）
		/// </summary>
		public DataSet ViewCheckCount()
		{
			return DBClass.dataSetQuery("select d.DetailID,g.GoodsCode,d.GoodsName,d.Model,d.Spec,d.Color,d.UnitName,d.Price,d.CurStoreNums,d.FactCheckNums,d.DisNums,d.DisMoney,d.AllMoney,d.Memo from tDetailOfCheckTable d left join tGoods g on d.GoodsID=g.GoodsID where d.CheckTableID=" + ID + " order by d.DetailID");
		}

		public string Title
		{
			get { return _Title; }
			set { _Title = value; }
		}
		public string NO
		{
			get { return _NO; }
			set { _NO = value; }
		}
		public int GoodsType
		{
			get { return _GoodsType; }
			set { _GoodsType = value; }
		}
		public int CheckEmpID
		{
			get { return _CheckEmpID; }
			set { _CheckEmpID = value; }
		}
		public int StoreHouseID
		{
			get { return _StoreHouseID; }
			set { _StoreHouseID = value; }
		}
		/// <summary>
		/// 盘点日期
		/// </summary>
		public DateTime CheckTime
		{
			get { return _CheckTime; }
			set { _CheckTime = value; }
		}
		public DateTime BeginDate
		{
			get { return _BeginDate; }
			set { _BeginDate = value; }
		}
		public DateTime EndDate
		{
			get { return _EndDate; }
			set { _EndDate = value; }
		}
		public string WriteMan
		{
			get { return _WriteMan; }
			set { _WriteMan = value; }
		}
		/// <summary>
		/// 审核人
		/// </summary>
		public string AuditingMan
		{
			get { return _AuditingMan; }
			set { _AuditingMan = value; }
		}
		public string Storer
		{
			get { return _Storer; }
			set { _Storer = value; }
		}
	}
}
