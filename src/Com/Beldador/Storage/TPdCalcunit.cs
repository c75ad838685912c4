using System;
using System.Data;
using System.Globalization;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 计件定额 tCalcUnit：每种产品的计件数量和计件工价
	/// </summary>
	public class TPdCalcunit : TBaseObject
	{
		/// <summary>
		/// 列表打印数据
		/// </summary>
		public static DataSet Dsprint = null;

		Database db = new Database();

		public TPdCalcunit()
		{
			this.TableName = "tCalcUnit";
			this.IDColumnName = "CalcID";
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

		#region 属性
		private string _GoodsID;
		/// <summary>
		/// 产品ID
		/// </summary>
		public string GoodsID
		{
			get{return _GoodsID;}
			set{_GoodsID = value;}
		}

		private string _GoodsCode;
		/// <summary>
		/// 产品编号
		/// </summary>
		public string GoodsCode
		{
			get{return _GoodsCode;}
			set{_GoodsCode = value;}
		}

		private string _GoodsName;
		/// <summary>
		/// 产品名称
		/// </summary>
		public string GoodsName
		{
			get{return _GoodsName;}
			set{_GoodsName = value;}
		}

		private string _Model;
		/// <summary>
		/// 型号
		/// </summary>
		public string Model
		{
			get{return _Model;}
			set{_Model = value;}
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

		private double _Number;
		/// <summary>
		/// 计件数量
		/// </summary>
		public double Number
		{
			get{return _Number;}
			set{_Number = value;}
		}

		private double _CalcFee;
		/// <summary>
		/// 计件工价
		/// </summary>
		public double CalcFee
		{
			get{return _CalcFee;}
			set{_CalcFee = value;}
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
		/// 按ID读取计件定额
		/// </summary>
		public override int Refurbish()
		{
			DataView dv = new DataView(db.SelectDataBase("select * from tCalcUnit where CalcID=" + this.ID).Tables[0]);
			this.Validity = dv.Count > 0;
			if (this.Validity)
				Fill(dv[0]);
			return dv.Count;
		}

		/// <summary>
		/// 计件定额内容
		/// </summary>
		public void DataList(string CalcID)
		{
			DataView dv = new DataView(db.SelectDataBase("select * from tCalcUnit where CalcID=" + CalcID).Tables[0]);
			Fill(dv[0]);
		}

		private void Fill(DataRowView row)
		{
			this.ID = int.Parse(row["CalcID"].ToString());
			this.GoodsID = row["GoodsID"].ToString();
			this.GoodsCode = row["GoodsCode"].ToString();
			this.GoodsName = row["GoodsName"].ToString();
			this.Model = row["Model"].ToString();
			this.Spec = row["Spec"].ToString();
			this.Unit = row["Unit"].ToString();
			this.Number = row["Number"] == DBNull.Value ? 0 : Convert.ToDouble(row["Number"]);
			this.CalcFee = row["CalcFee"] == DBNull.Value ? 0 : Convert.ToDouble(row["CalcFee"]);
			this.Memo = row["Memo"].ToString();
		}

		/// <summary>
		/// 添加计件定额
		/// </summary>
		public int AddCalcUnit()
		{
			return db.UpdateDataBase("insert into tCalcUnit(GoodsID,GoodsCode,GoodsName,Model,Spec,Unit,Number,CalcFee,Memo) values("
				+ SqlNum(GoodsID) + ",'"
				+ SqlText(GoodsCode) + "','"
				+ SqlText(GoodsName) + "','"
				+ SqlText(Model) + "','"
				+ SqlText(Spec) + "','"
				+ SqlText(Unit) + "',"
				+ Number.ToString(CultureInfo.InvariantCulture) + ","
				+ CalcFee.ToString(CultureInfo.InvariantCulture) + ",'"
				+ SqlText(Memo) + "')");
		}

		/// <summary>
		/// 修改计件定额
		/// </summary>
		public int UpCalcUnit(string CalcID)
		{
			return db.UpdateDataBase("update tCalcUnit set GoodsID=" + SqlNum(GoodsID)
				+ ",GoodsCode='" + SqlText(GoodsCode)
				+ "',GoodsName='" + SqlText(GoodsName)
				+ "',Model='" + SqlText(Model)
				+ "',Spec='" + SqlText(Spec)
				+ "',Unit='" + SqlText(Unit)
				+ "',Number=" + Number.ToString(CultureInfo.InvariantCulture)
				+ ",CalcFee=" + CalcFee.ToString(CultureInfo.InvariantCulture)
				+ ",Memo='" + SqlText(Memo)
				+ "' where CalcID=" + CalcID);
		}

		/// <summary>
		/// 删除计件定额
		/// </summary>
		public int DeltCalcUnit(string CalcID)
		{
			return db.UpdateDataBase("delete from tCalcUnit where CalcID=" + CalcID);
		}

		/// <summary>
		/// 产品是否已有计件定额
		/// </summary>
		public bool IsInstall(string GoodsCode)
		{
			DataView dv = new DataView(db.SelectDataBase("select CalcID from tCalcUnit where GoodsCode='" + SqlText(GoodsCode) + "'").Tables[0]);
			return dv.Count > 0;
		}

		/// <summary>
		/// 计件定额列表(分页)
		/// </summary>
		public DataSet GetPages(string where, int CurrentPageIndex, out int pag)
		{
			return db.ProcPages("select GoodsCode,CalcID,GoodsID,GoodsName,Model,Spec,Unit,Number,CalcFee,Memo from tCalcUnit where CalcID<>0 " + where,
				"CalcID", "GoodsCode", CurrentPageIndex, 15, out pag);
		}
	}
}
