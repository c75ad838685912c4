using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 产品配料单 tProductInstall
	/// </summary>
	public class TProductInstall : TBaseObject
	{
		/// <summary>
		/// 列表打印数据
		/// </summary>
		public static DataSet Dsprint = null;

		Database db = new Database();

		public TProductInstall()
		{
			this.TableName = "tProductInstall";
			this.IDColumnName = "InsID";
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
		/// 整数ID字段：非整数写null
		/// </summary>
		private static string SqlID(string value)
		{
			int i;
			return value != null && int.TryParse(value, out i) ? i.ToString() : "null";
		}

		/// <summary>
		/// 逗号分隔的整数ID列表
		/// </summary>
		private static string SqlIDList(string value)
		{
			string[] parts = (value ?? "").Split(',');
			for (int i = 0; i < parts.Length; i++)
				parts[i] = SqlID(parts[i]);
			return string.Join(",", parts);
		}

		#region 属性
		private string _SheetNo;
		/// <summary>
		/// 配料单号
		/// </summary>
		public string SheetNo
		{
			get{return _SheetNo;}
			set{_SheetNo = value;}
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

		private string _Spec;
		/// <summary>
		/// 规格
		/// </summary>
		public string Spec
		{
			get{return _Spec;}
			set{_Spec = value;}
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

		private string _Number;
		/// <summary>
		/// 产品数量
		/// </summary>
		public string Number
		{
			get{return _Number;}
			set{_Number = value;}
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
		/// 按ID读取配料单
		/// </summary>
		public override int Refurbish()
		{
			DataView dv = new DataView(db.SelectDataBase("select * from tProductInstall where InsID=" + this.ID).Tables[0]);
			this.Validity = dv.Count > 0;
			if (this.Validity)
				Fill(dv[0]);
			return dv.Count;
		}

		/// <summary>
		/// 配料单内容
		/// </summary>
		public void DataList(string InsID)
		{
			DataView dv = new DataView(db.SelectDataBase("select * from tProductInstall where InsID=" + SqlID(InsID)).Tables[0]);
			Fill(dv[0]);
		}

		private void Fill(DataRowView row)
		{
			this.ID = int.Parse(row["InsID"].ToString());
			this.SheetNo = row["SheetNo"].ToString();
			this.ProductID = row["ProductID"].ToString();
			this.ProductNo = row["ProductNo"].ToString();
			this.ProductName = row["ProductName"].ToString();
			this.Spec = row["Spec"].ToString();
			this.Unit = row["Unit"].ToString();
			this.Number = row["Number"].ToString();
			this.Memo = row["Memo"].ToString();
		}

		/// <summary>
		/// 新的配料单号
		/// </summary>
		public string GetSheetNo(string EmpID)
		{
			return Tools.RowCounts("tProductInstall", "InsID", "SheetNo", TGlobal.GetSheetCode(EmpID, TGlobal.SheetNo_ProductInstall, false));
		}

		/// <summary>
		/// 根据单号取配料单ID
		/// </summary>
		public string GetSheetID(string SheetNo)
		{
			DataView dv = new DataView(db.SelectDataBase("select InsID from tProductInstall where SheetNo='" + SqlText(SheetNo) + "'").Tables[0]);
			return dv.Count > 0 ? dv[0]["InsID"].ToString() : "";
		}

		/// <summary>
		/// 添加配料单
		/// </summary>
		public int AddSheet()
		{
			return db.UpdateDataBase("insert into tProductInstall(SheetNo,ProductID,ProductNo,ProductName,Spec,Unit,Number,Memo) values('"
				+ SqlText(SheetNo) + "',"
				+ SqlNum(ProductID) + ",'"
				+ SqlText(ProductNo) + "','"
				+ SqlText(ProductName) + "','"
				+ SqlText(Spec) + "','"
				+ SqlText(Unit) + "',"
				+ SqlNum(Number) + ",'"
				+ SqlText(Memo) + "')");
		}

		/// <summary>
		/// 修改配料单
		/// </summary>
		public int UpdateSheet(string InsID)
		{
			return db.UpdateDataBase("update tProductInstall set ProductID=" + SqlNum(ProductID)
				+ ",ProductNo='" + SqlText(ProductNo)
				+ "',ProductName='" + SqlText(ProductName)
				+ "',Spec='" + SqlText(Spec)
				+ "',Unit='" + SqlText(Unit)
				+ "',Number=" + SqlNum(Number)
				+ ",Memo='" + SqlText(Memo)
				+ "' where InsID=" + SqlID(InsID));
		}

		/// <summary>
		/// 删除配料单及其明细
		/// </summary>
		public int DelSheet(string InsID)
		{
			if (db.UpdateDataBase("delete from tProductInstallDetail where InsID=" + SqlID(InsID)) >= 0)
			{
				return db.UpdateDataBase("delete from tProductInstall where InsID=" + SqlID(InsID));
			}
			return -1;
		}

		/// <summary>
		/// 把选中的物料(tGoods)加入配料单明细
		/// </summary>
		/// <param name="sID">物料ID，逗号分隔</param>
		/// <param name="InsID">配料单ID</param>
		public int AddDetail(string sID, string InsID)
		{
			return db.UpdateDataBase("insert into tProductInstallDetail(InsID,ProductID,sourceNo,sourceName,Model,spec,unit,Number,GoodsType)"
				+ " select " + SqlID(InsID) + ",GoodsID,GoodsCode,GoodsName,Model,Spec,UnitName,0,GoodsType from tGoods where GoodsID in(" + SqlIDList(sID) + ")");
		}

		/// <summary>
		/// 删除配料单明细
		/// </summary>
		public int DelSheetDetail(string DetailID)
		{
			return db.UpdateDataBase("delete from tProductInstallDetail where DetailID=" + SqlID(DetailID));
		}

		/// <summary>
		/// 修改配料单明细的数量(ProductID不为空时同时修改物料)
		/// </summary>
		public int UpdateSheetDetail(string Number, string DetailID, string ProductID)
		{
			return db.UpdateDataBase("update tProductInstallDetail set Number=" + SqlNum(Number)
				+ (ProductID == null || ProductID == "" ? "" : ",ProductID=" + SqlNum(ProductID))
				+ " where DetailID=" + SqlID(DetailID));
		}

		/// <summary>
		/// 产品是否已有配料单
		/// </summary>
		public bool IsInstall(string ProductNo)
		{
			DataView dv = new DataView(db.SelectDataBase("select InsID from tProductInstall where ProductNo='" + SqlText(ProductNo) + "'").Tables[0]);
			return dv.Count > 0;
		}

		/// <summary>
		/// 配料单列表(分页)
		/// </summary>
		public DataSet GetPages(string where, int CurrentPageIndex, ref int pag)
		{
			return db.ProcPages("select SheetNo,InsID,ProductNo,ProductName,Spec,Unit,Number,Memo from tProductInstall where InsID<>0 " + where,
				"InsID", "SheetNo desc", CurrentPageIndex, 15, ref pag);
		}
	}
}
