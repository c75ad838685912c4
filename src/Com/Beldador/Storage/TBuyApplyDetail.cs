using System;
using System.Data;
using System.Globalization;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 采购申请单明细 tBuyApplyDetail
	/// </summary>
	public class TBuyApplyDetail
	{
		Database db = new Database();

		public TBuyApplyDetail()
		{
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
			decimal d;
			return value != null && decimal.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, null, out d)
				? d.ToString(CultureInfo.InvariantCulture) : "null";
		}

		/// <summary>
		/// 整数ID（逗号分隔）：非法时写null
		/// </summary>
		private static string SqlIdList(string value)
		{
			if (value == null) return "null";
			string[] parts = value.Split(',');
			for (int i = 0; i < parts.Length; i++)
			{
				long n;
				if (!long.TryParse(parts[i].Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n)) return "null";
				parts[i] = n.ToString(CultureInfo.InvariantCulture);
			}
			return string.Join(",", parts);
		}

		#region 属性
		private string _SheetID;
		public string SheetID
		{
			get{return _SheetID;}
			set{_SheetID = value;}
		}

		private string _GoodsID;
		public string GoodsID
		{
			get{return _GoodsID;}
			set{_GoodsID = value;}
		}

		private string _GoodsNo;
		public string GoodsNo
		{
			get{return _GoodsNo;}
			set{_GoodsNo = value;}
		}

		private string _GoodsName;
		public string GoodsName
		{
			get{return _GoodsName;}
			set{_GoodsName = value;}
		}

		private string _Model;
		public string Model
		{
			get{return _Model;}
			set{_Model = value;}
		}

		private string _Spec;
		public string Spec
		{
			get{return _Spec;}
			set{_Spec = value;}
		}

		private string _UnitName;
		public string UnitName
		{
			get{return _UnitName;}
			set{_UnitName = value;}
		}

		private string _Price;
		public string Price
		{
			get{return _Price;}
			set{_Price = value;}
		}

		private string _UseNumber;
		/// <summary>
		/// 需用数量
		/// </summary>
		public string UseNumber
		{
			get{return _UseNumber;}
			set{_UseNumber = value;}
		}

		private string _Number;
		/// <summary>
		/// 采购数量
		/// </summary>
		public string Number
		{
			get{return _Number;}
			set{_Number = value;}
		}

		private string _CurStoreNums;
		public string CurStoreNums
		{
			get{return _CurStoreNums;}
			set{_CurStoreNums = value;}
		}

		private string _Moneys;
		public string Moneys
		{
			get{return _Moneys;}
			set{_Moneys = value;}
		}
		#endregion

		/// <summary>
		/// 采购申请单明细
		/// </summary>
		public DataSet GetDetailPages(string SheetID)
		{
			return db.SelectDataBase("select GoodsNo,DetailID,GoodsID,Goodsname,Model,Spec,UnitName,Price,UseNumber,Number,CurStoreNums,Moneys from tBuyApplyDetail where SheetID=" + SheetID);
		}

		/// <summary>
		/// 把选中的货品(tGoods)加入采购申请单明细
		/// </summary>
		/// <param name="sID">货品ID，逗号分隔</param>
		/// <param name="SheetID">采购申请单ID</param>
		public int AddDetail(string sID, string SheetID)
		{
			return db.UpdateDataBase("insert into tBuyApplyDetail(SheetID,GoodsID,GoodsNo,Goodsname,Model,Spec,UnitName,Price,UseNumber,Number,CurStoreNums,Moneys)"
				+ " select " + SqlIdList(SheetID) + ",GoodsID,GoodsCode,GoodsName,Model,Spec,UnitName,Price,0,0,CurStoreNums,0 from tGoods where GoodsID in(" + SqlIdList(sID) + ")");
		}

		/// <summary>
		/// 取货品资料
		/// </summary>
		public DataSet GetGoods(string sID)
		{
			return db.SelectDataBase("select * from tGoods where GoodsID in(" + SqlIdList(sID) + ")");
		}

		/// <summary>
		/// 添加一条明细
		/// </summary>
		public int AddSheetDetail()
		{
			return db.UpdateDataBase("insert into tBuyApplyDetail(SheetID,GoodsID,GoodsNo,Goodsname,Model,Spec,UnitName,Price,UseNumber,Number,CurStoreNums,Moneys) values("
				+ SqlNum(SheetID) + ","
				+ SqlNum(GoodsID) + ",'"
				+ SqlText(GoodsNo) + "','"
				+ SqlText(GoodsName) + "','"
				+ SqlText(Model) + "','"
				+ SqlText(Spec) + "','"
				+ SqlText(UnitName) + "',"
				+ SqlNum(Price) + ","
				+ SqlNum(UseNumber) + ","
				+ SqlNum(Number) + ","
				+ SqlNum(CurStoreNums) + ","
				+ SqlNum(Moneys) + ")");
		}

		/// <summary>
		/// 修改明细的单价、需用数量、采购数量和金额
		/// </summary>
		public int UpdateSheetDetail(decimal Price, decimal UseNumber, decimal Number, string Moneys, string DetailID)
		{
			return db.UpdateDataBase("update tBuyApplyDetail set Price=" + Price.ToString(CultureInfo.InvariantCulture)
				+ ",UseNumber=" + UseNumber.ToString(CultureInfo.InvariantCulture)
				+ ",Number=" + Number.ToString(CultureInfo.InvariantCulture)
				+ ",Moneys=" + SqlNum(Moneys)
				+ " where DetailID=" + DetailID);
		}

		/// <summary>
		/// 删除明细
		/// </summary>
		public int DeltBuyApplyDetail(string DetailID)
		{
			return db.UpdateDataBase("delete from tBuyApplyDetail where DetailID=" + SqlIdList(DetailID));
		}
	}
}
