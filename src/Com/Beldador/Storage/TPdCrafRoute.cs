using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 工艺路线 tCrafRoute
	/// </summary>
	public class TPdCrafRoute : TBaseObject
	{
		/// <summary>
		/// 列表打印数据
		/// </summary>
		public static DataSet Dsprint = null;

		Database db = new Database();

		public TPdCrafRoute()
		{
			this.TableName = "tCrafRoute";
			this.IDColumnName = "CrafID";
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// 数值字段：空值写null
		/// </summary>
		private static string SqlNum(string value)
		{
			double d;
			return value != null && double.TryParse(value, out d) ? value : "null";
		}

		/// <summary>
		/// ID字段：非整数写null
		/// </summary>
		private static string SqlId(string value)
		{
			int id;
			return int.TryParse(value, out id) ? id.ToString() : "null";
		}

		#region 属性
		private string _CrafNo;
		/// <summary>
		/// 工艺路线编号
		/// </summary>
		public string CrafNo
		{
			get{return _CrafNo;}
			set{_CrafNo = value;}
		}

		private string _CrafName;
		/// <summary>
		/// 工艺路线名称
		/// </summary>
		public string CrafName
		{
			get{return _CrafName;}
			set{_CrafName = value;}
		}

		private string _ProductID;
		/// <summary>
		/// 产品ID
		/// </summary>
		public string ProductID
		{
			get{return _ProductID;}
			set{_ProductID = value;}
		}

		private string _ProductNo;
		/// <summary>
		/// 产品编号
		/// </summary>
		public string ProductNo
		{
			get{return _ProductNo;}
			set{_ProductNo = value;}
		}

		private string _ProductName;
		/// <summary>
		/// 产品名称
		/// </summary>
		public string ProductName
		{
			get{return _ProductName;}
			set{_ProductName = value;}
		}

		private string _Unit;
		/// <summary>
		/// 单位
		/// </summary>
		public string Unit
		{
			get{return _Unit;}
			set{_Unit = value;}
		}

		private string _ToFee;
		/// <summary>
		/// 工序费用合计
		/// </summary>
		public string ToFee
		{
			get{return _ToFee;}
			set{_ToFee = value;}
		}

		private string _Memo;
		/// <summary>
		/// 备注
		/// </summary>
		public string Memo
		{
			get{return _Memo;}
			set{_Memo = value;}
		}
		#endregion

		/// <summary>
		/// 按ID读取工艺路线
		/// </summary>
		public override int Refurbish()
		{
			DataView dv = new DataView(db.SelectDataBase("select * from tCrafRoute where CrafID=" + this.ID).Tables[0]);
			this.Validity = dv.Count > 0;
			if (this.Validity)
				Fill(dv[0]);
			return dv.Count;
		}

		/// <summary>
		/// 工艺路线内容
		/// </summary>
		public void DataList(string CrafID)
		{
			DataView dv = new DataView(db.SelectDataBase("select * from tCrafRoute where CrafID=" + SqlId(CrafID)).Tables[0]);
			Fill(dv[0]);
		}

		private void Fill(DataRowView row)
		{
			this.ID = int.Parse(row["CrafID"].ToString());
			this.CrafNo = row["CrafNo"].ToString();
			this.CrafName = row["CrafName"].ToString();
			this.ProductID = row["ProductID"].ToString();
			this.ProductNo = row["ProductNo"].ToString();
			this.ProductName = row["ProductName"].ToString();
			this.Unit = row["Unit"].ToString();
			this.ToFee = row["ToFee"].ToString();
			this.Memo = row["Memo"].ToString();
		}

		/// <summary>
		/// 新的工艺路线编号
		/// </summary>
		public string GetSheetNo(string EmpID)
		{
			return Tools.RowCounts("tCrafRoute", "CrafID", "CrafNo", TGlobal.GetSheetCode(EmpID, TGlobal.SheetNo_PdCrafRoute, false));
		}

		/// <summary>
		/// 根据编号取工艺路线ID
		/// </summary>
		public string GetSheetID(string CrafNo)
		{
			DataView dv = new DataView(db.SelectDataBase("select CrafID from tCrafRoute where CrafNo='" + SqlText(CrafNo) + "'").Tables[0]);
			return dv.Count > 0 ? dv[0]["CrafID"].ToString() : "";
		}

		/// <summary>
		/// 添加工艺路线
		/// </summary>
		public int AddCrafRoute()
		{
			return db.UpdateDataBase("insert into tCrafRoute(CrafNo,CrafName,ProductID,ProductNo,ProductName,Unit,ToFee,Memo) values('"
				+ SqlText(CrafNo) + "','"
				+ SqlText(CrafName) + "',"
				+ SqlNum(ProductID) + ",'"
				+ SqlText(ProductNo) + "','"
				+ SqlText(ProductName) + "','"
				+ SqlText(Unit) + "',"
				+ SqlNum(ToFee) + ",'"
				+ SqlText(Memo) + "')");
		}

		/// <summary>
		/// 修改工艺路线
		/// </summary>
		public int UpdateSheet(string CrafID)
		{
			return db.UpdateDataBase("update tCrafRoute set CrafName='" + SqlText(CrafName)
				+ "',ProductID=" + SqlNum(ProductID)
				+ ",ProductNo='" + SqlText(ProductNo)
				+ "',ProductName='" + SqlText(ProductName)
				+ "',Unit='" + SqlText(Unit)
				+ "',ToFee=" + SqlNum(ToFee)
				+ ",Memo='" + SqlText(Memo)
				+ "' where CrafID=" + SqlId(CrafID));
		}

		/// <summary>
		/// 删除工艺路线及其工序明细
		/// </summary>
		public int DelSheet(string CrafID)
		{
			if (db.UpdateDataBase("delete from tCrafRouteDetail where CrafID=" + SqlId(CrafID)) >= 0)
			{
				return db.UpdateDataBase("delete from tCrafRoute where CrafID=" + SqlId(CrafID));
			}
			return -1;
		}

		/// <summary>
		/// 产品是否已有工艺路线
		/// </summary>
		public bool IsCraf(string ProductNo)
		{
			DataView dv = new DataView(db.SelectDataBase("select CrafID from tCrafRoute where ProductNo='" + SqlText(ProductNo) + "'").Tables[0]);
			return dv.Count > 0;
		}

		/// <summary>
		/// 工艺路线列表(分页)
		/// </summary>
		public DataSet GetPages(string where, int CurrentPageIndex, ref int pag)
		{
			return db.ProcPages("select CrafNo,CrafID,CrafName,ProductNo,ProductName,Unit,ToFee,Memo from tCrafRoute where CrafID<>0 " + where,
				"CrafID", "CrafNo desc", CurrentPageIndex, 15, ref pag);
		}
	}
}
