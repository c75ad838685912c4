using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 生产领料单 tGetMaterial
	/// </summary>
	public class TGetMaterial : TBaseObject
	{
		/// <summary>
		/// 列表打印数据
		/// </summary>
		public static DataSet Dsprint = null;
		/// <summary>
		/// 领料统计打印数据
		/// </summary>
		public static DataSet DsprintStat = null;

		Database db = new Database();

		public TGetMaterial()
		{
			this.TableName = "tGetMaterial";
			this.IDColumnName = "BillOfTakeoutID";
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
		/// 日期字段：空值写null
		/// </summary>
		private static string SqlDate(string value)
		{
			return value == null || value.Trim() == "" ? "null" : "'" + SqlText(value) + "'";
		}

		#region 属性
		private string _BillNO;
		/// <summary>
		/// 领料单号
		/// </summary>
		public string BillNO
		{
			get{return _BillNO;}
			set{_BillNO = value;}
		}

		private string _pNo;
		/// <summary>
		/// 产品批号
		/// </summary>
		public string pNo
		{
			get{return _pNo;}
			set{_pNo = value;}
		}

		private string _ClassID;
		/// <summary>
		/// 班组
		/// </summary>
		public string ClassID
		{
			get{return _ClassID;}
			set{_ClassID = value;}
		}

		private string _SendWorkID;
		/// <summary>
		/// 派工单ID
		/// </summary>
		public string SendWorkID
		{
			get{return _SendWorkID;}
			set{_SendWorkID = value;}
		}

		private string _TakeoutType;
		/// <summary>
		/// 领料类型：0 正常领料，1 超领原料
		/// </summary>
		public string TakeoutType
		{
			get{return _TakeoutType;}
			set{_TakeoutType = value;}
		}

		private string _Status;
		/// <summary>
		/// 状态：0 未审核，1 已审核
		/// </summary>
		public string Status
		{
			get{return _Status;}
			set{_Status = value;}
		}

		private string _MakeBillMan;
		/// <summary>
		/// 制单人
		/// </summary>
		public string MakeBillMan
		{
			get{return _MakeBillMan;}
			set{_MakeBillMan = value;}
		}

		private string _MakeBillDate;
		/// <summary>
		/// 制单日期
		/// </summary>
		public string MakeBillDate
		{
			get{return _MakeBillDate;}
			set{_MakeBillDate = value;}
		}

		private string _CheckMan;
		/// <summary>
		/// 审核人
		/// </summary>
		public string CheckMan
		{
			get{return _CheckMan;}
			set{_CheckMan = value;}
		}

		private string _CheckTime;
		/// <summary>
		/// 审核时间
		/// </summary>
		public string CheckTime
		{
			get{return _CheckTime;}
			set{_CheckTime = value;}
		}

		private string _OutID;
		/// <summary>
		/// 出库单ID
		/// </summary>
		public string OutID
		{
			get{return _OutID;}
			set{_OutID = value;}
		}

		private string _AllMoney;
		/// <summary>
		/// 金额合计
		/// </summary>
		public string AllMoney
		{
			get{return _AllMoney;}
			set{_AllMoney = value;}
		}
		#endregion

		/// <summary>
		/// 按ID读取领料单
		/// </summary>
		public override int Refurbish()
		{
			DataView dv = new DataView(db.SelectDataBase("select * from tGetMaterial where BillOfTakeoutID=" + this.ID).Tables[0]);
			this.Validity = dv.Count > 0;
			if (this.Validity)
				Fill(dv[0]);
			return dv.Count;
		}

		/// <summary>
		/// 领料单内容
		/// </summary>
		public void DataList(string SheetID)
		{
			DataView dv = new DataView(db.SelectDataBase("select * from tGetMaterial where BillOfTakeoutID=" + SqlNum(SheetID)).Tables[0]);
			Fill(dv[0]);
		}

		private void Fill(DataRowView row)
		{
			this.ID = int.Parse(row["BillOfTakeoutID"].ToString());
			this.BillNO = row["BillNO"].ToString();
			this.pNo = row["pNo"].ToString();
			this.ClassID = row["ClassID"].ToString();
			this.SendWorkID = row["SendWorkID"].ToString();
			this.TakeoutType = row["TakeoutType"].ToString();
			this.Status = row["Status"].ToString();
			this.MakeBillMan = row["MakeBillMan"].ToString();
			this.MakeBillDate = row["MakeBillDate"].ToString();
			this.CheckMan = row["CheckMan"].ToString();
			this.CheckTime = row["CheckTime"].ToString();
			this.OutID = row["OutID"].ToString();
			this.AllMoney = row["AllMoney"].ToString() == "" ? "0" : row["AllMoney"].ToString();
		}

		/// <summary>
		/// 新的领料单号
		/// </summary>
		public string GetSheetNo(string EmpID)
		{
			return Tools.RowCounts("tGetMaterial", "BillOfTakeoutID", "BillNO", TGlobal.GetSheetCode(EmpID, TGlobal.SheetNo_GetMaterial, false));
		}

		/// <summary>
		/// 根据单号取领料单ID
		/// </summary>
		public string GetSheetID(string BillNO)
		{
			DataView dv = new DataView(db.SelectDataBase("select BillOfTakeoutID from tGetMaterial where BillNO='" + SqlText(BillNO) + "'").Tables[0]);
			return dv.Count > 0 ? dv[0]["BillOfTakeoutID"].ToString() : "";
		}

		/// <summary>
		/// 添加领料单
		/// </summary>
		public int AddMaterial()
		{
			return db.UpdateDataBase("insert into tGetMaterial(BillNO,MakeBillMan,MakeBillDate,pNo,ClassID,TakeoutType,SendWorkID,Status,CheckMan,CheckTime) values('"
				+ SqlText(BillNO) + "','"
				+ SqlText(MakeBillMan) + "',"
				+ SqlDate(MakeBillDate) + ",'"
				+ SqlText(pNo) + "',"
				+ SqlNum(ClassID) + ","
				+ SqlNum(TakeoutType) + ","
				+ SqlNum(SendWorkID) + ","
				+ SqlNum(Status) + ",'"
				+ SqlText(CheckMan) + "',"
				+ SqlDate(CheckTime) + ")");
		}

		/// <summary>
		/// 修改领料单
		/// </summary>
		public int UpdateMaterial(string SheetID)
		{
			return db.UpdateDataBase("update tGetMaterial set MakeBillMan='" + SqlText(MakeBillMan)
				+ "',MakeBillDate=" + SqlDate(MakeBillDate)
				+ ",pNo='" + SqlText(pNo)
				+ "',ClassID=" + SqlNum(ClassID)
				+ ",SendWorkID=" + SqlNum(SendWorkID)
				+ " where BillOfTakeoutID=" + SqlNum(SheetID));
		}

		/// <summary>
		/// 审核领料单
		/// </summary>
		public void UpStatus(string SheetID, string CheckMan)
		{
			db.UpdateDataBase("update tGetMaterial set Status=1,CheckMan='" + SqlText(CheckMan) + "',CheckTime=getdate() where BillOfTakeoutID=" + SqlNum(SheetID));
		}

		/// <summary>
		/// 是否已审核
		/// </summary>
		public bool IsCheck(string SheetID)
		{
			DataView dv = new DataView(db.SelectDataBase("select Status from tGetMaterial where BillOfTakeoutID=" + SheetID).Tables[0]);
			return dv.Count > 0 && dv[0]["Status"].ToString() == "1";
		}

		/// <summary>
		/// 删除领料单及其明细
		/// </summary>
		public int DelSheet(string SheetID)
		{
			if (db.UpdateDataBase("delete from tGetMaterialDetail where BillOfTakeoutID=" + SheetID) >= 0)
			{
				return db.UpdateDataBase("delete from tGetMaterial where BillOfTakeoutID=" + SheetID);
			}
			return -1;
		}

		/// <summary>
		/// 班组名称
		/// </summary>
		public string GetClassName(string ClassID)
		{
			DataView dv = new DataView(db.SelectDataBase("select ClassName from tClassDoc where ClassID=" + ClassID).Tables[0]);
			return dv.Count > 0 ? dv[0]["ClassName"].ToString() : "";
		}

		/// <summary>
		/// 来源派工单号
		/// </summary>
		public string GetSendWorkNo()
		{
			if (SendWorkID == null || SendWorkID == "")
				return "";
			DataView dv = new DataView(db.SelectDataBase("select SheetNo from tSendWorker where SheetID=" + SendWorkID).Tables[0]);
			return dv.Count > 0 ? dv[0]["SheetNo"].ToString() : "";
		}

		/// <summary>
		/// 按库存刷新领料明细的现存量，物料不存在时抛出异常
		/// </summary>
		/// <param name="GoodsID">物料ID</param>
		/// <param name="DetailID">领料明细ID</param>
		public void GetCurStoreNums(string GoodsID, string DetailID)
		{
			DataView dv = new DataView(db.SelectDataBase("select CurStoreNums from tGoods where GoodsID=" + GoodsID).Tables[0]);
			if (dv.Count == 0)
				throw new Exception("库存中不存在此物料：" + GoodsID);
			db.UpdateDataBase("update tGetMaterialDetail set CurStoreNums=" + SqlNum(dv[0]["CurStoreNums"].ToString()) + " where DetailID=" + DetailID);
		}

		/// <summary>
		/// 将领料单中库存不足的物料生成购货单（请购），返回请购的物料行数
		/// </summary>
		/// <param name="SheetID">领料单ID</param>
		/// <param name="SheetNo">新购货单号</param>
		/// <param name="ApplyPerson">申请人</param>
		/// <param name="TablePerson">制单人</param>
		public int GetMaterialBuyApply(int SheetID, string SheetNo, string ApplyPerson, string TablePerson)
		{
			string strShort = " from tGetMaterialDetail D inner join tGoods G on G.GoodsID=D.GoodsID where D.BillOfTakeoutID=" + SheetID + " and D.OutNums>G.CurStoreNums";
			DataView dv = new DataView(db.SelectDataBase("select count(*) as Lines,isnull(sum((D.OutNums-G.CurStoreNums)*G.Price),0) as Moneys" + strShort).Tables[0]);
			int lines = int.Parse(dv[0]["Lines"].ToString());
			if (lines == 0)
				return 0;
			string money = dv[0]["Moneys"].ToString();
			DataView dvBill = new DataView(db.SelectDataBase("select BillNO from tGetMaterial where BillOfTakeoutID=" + SheetID).Tables[0]);
			string reason = "领料单" + (dvBill.Count > 0 ? dvBill[0]["BillNO"].ToString() : "") + "库存不足";

			string buyID = Database.QueryScalar("insert into tBillOfBuy(BillNO,SequenceNum,BuyDate,WriteTime,WriteMan,ApplyTime,ApplyPerson,BuyReason,Status,UpfrontMoney,AllMoney,FactAllMoney,CountAllMoney,PayMoney,NoPayMoney,IsPayAllMoney,CancelStatus,Discount) values('"
				+ SqlText(SheetNo) + "'," + TGlobal.GetDBFuncFullName("fnGetNewBillOfBuyNo()") + ",getdate(),getdate(),'"
				+ SqlText(TablePerson) + "',getdate(),'"
				+ SqlText(ApplyPerson) + "','"
				+ SqlText(reason) + "',0,0," + money + "," + money + "," + money + ",0," + money + ",0,0,100);select @@IDENTITY");

			return db.UpdateDataBase("insert into tDetailOfBuy(BillOfBuyID,GoodsID,GoodsCode,GoodsName,Model,Spec,UnitID,UnitName,procType,Nums,Price,SubMoney,Rate,FactMoney,Status,BuyDate)"
				+ " select " + buyID + ",G.GoodsID,G.GoodsCode,G.GoodsName,G.Model,G.Spec,G.UnitID,G.UnitName,0,D.OutNums-G.CurStoreNums,G.Price"
				+ ",(D.OutNums-G.CurStoreNums)*G.Price,100,(D.OutNums-G.CurStoreNums)*G.Price,0,getdate()" + strShort);
		}

		/// <summary>
		/// 领料单列表(分页)
		/// </summary>
		public DataSet GetPages(string where, int CurrentPageIndex, ref int pag)
		{
			return db.ProcPages("select BillNO,BillOfTakeoutID,pNo"
				+ ",(select ClassName from tClassDoc where ClassID=A.ClassID)as ClassName"
				+ ",(select SheetNo from tSendWorker where SheetID=A.SendWorkID)as SendNo"
				+ ",MakeBillMan,MakeBillDate,CheckMan,CheckTime,TakeoutType,Status,isnull(AllMoney,0)as AllMoney"
				+ " from tGetMaterial A where BillOfTakeoutID<>0 " + where, "BillOfTakeoutID", "BillOfTakeoutID desc", CurrentPageIndex, 15, ref pag);
		}

		/// <summary>
		/// 领料统计：按条件列出领料明细
		/// </summary>
		public DataSet MaterialStat(string where)
		{
			return db.SelectDataBase("select A.BillNO,D.pNo"
				+ ",(select ClassName from tClassDoc where ClassID=A.ClassID)as ClassName"
				+ ",D.GoodsCode,D.GoodsName,D.Model,D.Spec,D.UnitName,D.Price,D.OutNums,isnull(D.AllMoney,0)as AllMoney,D.GoodsType"
				+ ",A.TakeoutType,A.CheckTime"
				+ " from tGetMaterialDetail D inner join tGetMaterial A on A.BillOfTakeoutID=D.BillOfTakeoutID"
				+ " where D.BillOfTakeoutID in(select BillOfTakeoutID from tGetMaterial where BillOfTakeoutID<>0 " + where + ")"
				+ " order by A.BillNO");
		}
	}
}
