/*
 * Models a stock transfer bill that moves goods from a source store house to a target store house,
 * on top of TBaseBill, which supplies ID, NO, WriteMan, the check fields and the list and load
 * helpers. Both constructors fill defaults and set the table and key names; the int constructor
 * then loads the record through Refurbish. SaveDetail and UpdateDetail write the header and its
 * lines inside one transaction. Check and Delete pass an id list to stored procedures. getList and
 * GetDetail read for display. MakeBillOfPutin and MakeBillOfTakeout copy a stored transfer's lines
 * into a new inbound or outbound bill and then flag the transfer. Results reach the page as
 * startup scripts.
 */
namespace Com.Beldador.Storage
{
	using System;
	using System.Collections;
	using System.Web.UI.WebControls;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using System.Web.UI;
	using ZDClass;

	/// <summary>
	/// 调拨单

	/// </summary>
	public class TBillOfExchange : TBaseBill
	{
		private int _FromStoreHouseID;
		private int _ToStoreHouseID;
		private int _ExchangeEmpID;
		private string _ExchangeMan;
		private DateTime _ExchangeDate;
		private int _FromStorerID;
		private int _ToStoreID;
		private string _FromStorer;
		private string _ToStorer;
		private double _AllMoney;
		private int _GoodsType;
		private int _Status;
		private string _QualityMan;
		private string _Memo;
		/// <summary>
		/// Stays null until assigned; SaveDetail and UpdateDetail insert no lines when it is null.
		/// </summary>
		private TDetailOfExchange[] _DetailItems;	//调拨单明细

		public TBillOfExchange()
		{
			_FromStoreHouseID = 0;						//起始库房编号

			_ToStoreHouseID = 0;						//目标库房编号
			_ExchangeEmpID = 0;							//调拨员编号

			_ExchangeMan = "";							//调拨员姓名
			_ExchangeDate = System.DateTime.Now;		//调拨日期

			_FromStorerID = 0;							//起始仓管员ID
			_ToStoreID = 0;								//目标仓管员ID

			_FromStorer = "";							//起始仓管员姓名
			_ToStorer = "";								//目标仓管员姓名

			_AllMoney = 0;								//单据总金额

			// New bills default to the goods type TGlobal.C_ProcType; getList and the generated
			// inbound and outbound bills all filter or copy by this value.
			_GoodsType = TGlobal.C_ProcType;			//货品类型

			_Status = 0;								//审核状态

			_QualityMan = "";							//质检人姓名
			_Memo = "";									//备注

			//设置对象参数
			TableName = "tBillOfExchange";
			// TableName and IDColumnName are base-class settings; both constructors set them to
			// the transfer table and its key column.
			IDColumnName = "BillOfExchangeID";
		}

		/// <summary>
		/// 实例化调拨单（注意：进行此构造必须要求数据库中存在相应ID号的记录）
		/// </summary>
		/// <param name="pObjID">调拨单编号</param>
		public TBillOfExchange(int pObjID)
		{
			_FromStoreHouseID = 0;						//起始库房编号

			_ToStoreHouseID = 0;						//目标库房编号
			_ExchangeEmpID = 0;							//调拨员编号

			_ExchangeMan = "";							//调拨员姓名
			_ExchangeDate = System.DateTime.Now;		//调拨日期

			_FromStorerID = 0;							//起始仓管员ID
			_ToStoreID = 0;								//目标仓管员ID

			_FromStorer = "";							//起始仓管员姓名
			_ToStorer = "";								//目标仓管员姓名

			_AllMoney = 0;								//单据总金额

			_GoodsType = TGlobal.C_ProcType;			//货品类型

			_Status = 0;								//审核状态

			_QualityMan = "";							//质检人姓名
			_Memo = "";									//备注

			//设置对象参数
			TableName = "tBillOfExchange";
			IDColumnName = "BillOfExchangeID";

			// ID is assigned before Refurbish because Refurbish loads by that id through
			// getObjInfo. Refurbish's return value is ignored, so a failed load leaves the
			// defaults set above.
			ID = pObjID;
			Refurbish();
		}

		#region 属性
		/// <summary>
		/// 起始库房编号

		/// </summary>
		public Int32 FromStoreHouseID
		{
			get{return _FromStoreHouseID;}
			set	{_FromStoreHouseID = value;}
		}
		/// <summary>
		/// 目标库房编号

		/// </summary>
		public Int32 ToStoreHouseID
		{
			get{return _ToStoreHouseID;}
			set	{_ToStoreHouseID = value;}
		}
		/// <summary>
		/// 调拨员编号

		/// </summary>
		public Int32 ExchangeEmpID
		{
			get{return _ExchangeEmpID;}
			set	{_ExchangeEmpID = value;}
		}
		/// <summary>
		/// 调拨员姓名

		/// </summary>
		public string ExchangeMan
		{
			get{return _ExchangeMan;}
			set	{_ExchangeMan = value;}
		}
		/// <summary>
		/// 调拨日期

		/// </summary>
		public DateTime ExchangeDate
		{
			get{return _ExchangeDate;}
			set	{_ExchangeDate = value;}
		}
		/// <summary>
		/// 起始仓管员ID

		/// </summary>
		public Int32 FromStorerID
		{
			get{return _FromStorerID;}
			set	{_FromStorerID = value;}
		}
		/// <summary>
		/// 目标仓管员ID

		/// </summary>
		public Int32 ToStoreID
		{
			get{return _ToStoreID;}
			// This value is loaded from the ToStorerID column and is handed to the inbound bill as
			// its StorerID.
			set	{_ToStoreID = value;}
		}
		/// <summary>
		/// 起始仓管员姓名

		/// </summary>
		public string FromStorer
		{
			get{return _FromStorer;}
			set	{_FromStorer = value;}
		}
		/// <summary>
		/// 目标仓管员姓名

		/// </summary>
		public string ToStorer
		{
			get{return _ToStorer;}
			set	{_ToStorer = value;}
		}
		/// <summary>
		/// 单据总金额

		/// </summary>
		public double AllMoney
		{
			get{return _AllMoney;}
			set	{_AllMoney = value;}
		}
		/// <summary>
		/// 货品类型

		/// </summary>
		public Int32 GoodsType
		{
			get{return _GoodsType;}
			set	{_GoodsType = value;}
		}
		/// <summary>
		/// 审核状态

		/// </summary>
		public Int32 Status
		{
			get{return _Status;}
			set	{_Status = value;}
		}
		/// <summary>
		/// 质检人姓名

		/// </summary>
		public string QualityMan
		{
			get{return _QualityMan;}
			set	{_QualityMan = value;}
		}
		/// <summary>
		/// 备注

		/// </summary>
		public string Memo
		{
			get{return _Memo;}
			set	{_Memo = value;}
		}
		/// <summary>
		/// 获取单据审核状态

		/// </summary>
		public bool Checked
		{
			// Any nonzero Status counts as checked, while getList labels only Status 1 as checked.
			get{return (this._Status == 0) ? false : true;}
		}
		/// <summary>
		/// 调拨单明细

		/// </summary>
		public TDetailOfExchange[] DetailItems
		{
			get{return _DetailItems;}
			set{_DetailItems = value;}
		}
		#endregion

		#region 方法
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string pValue)
		{
			return pValue == null ? null : pValue.Replace("'", "''");
		}

		/// <summary>
		/// 更新一个调拨单明细(重载基类更新方法)

		/// </summary>
		public override int Refurbish()
		{
			int result;
			// Starts at -1 so that a failure reported through the catch block and the default
			// agree.
			result = -1;
			System.Data.SqlClient.SqlDataReader DR;
			try
			{
				DR = getObjInfo();
				// If several rows come back, the last one wins. If none come back, the fields keep
				// their defaults and Validity is not set, yet result still becomes 0.
				while (DR.Read())
				{
					this._ExchangeEmpID = Int32.Parse(DR["ExchangeEmpID"].ToString());
					this._ExchangeMan = DR["ExchangeMan"].ToString();
					this._ExchangeDate = DateTime.Parse(DR["ExchangeDate"].ToString());
					this._FromStoreHouseID = Int32.Parse(DR["FromStoreHouseID"].ToString());
					this._ToStoreHouseID = Int32.Parse(DR["ToStoreHouseID"].ToString());
					// Only the two storer id columns treat a blank value as 0. A blank in the
					// other numeric or date columns makes Parse throw, and the method then returns
					// -1.
					this._FromStorerID = DR["FromStorerID"].ToString().Equals("") ? 0 : Int32.Parse(DR["FromStorerID"].ToString());
					this._ToStoreID = DR["ToStorerID"].ToString().Equals("") ? 0 : Int32.Parse(DR["ToStorerID"].ToString());
					this._FromStorer = DR["FromStorer"].ToString();
					this._ToStorer = DR["ToStorer"].ToString();
					this._AllMoney = Double.Parse(DR["AllMoney"].ToString());
					this._GoodsType = Int32.Parse(DR["GoodsType"].ToString());
					this._Status = Int32.Parse(DR["Status"].ToString());
					this._QualityMan = (DR["QualityMan"].ToString());
					this._Memo = DR["Memo"].ToString();
					this.NO = DR["BillNO"].ToString();
					this.WriteMan = DR["MakeBillMan"].ToString();
					this.WriteTime = DateTime.Parse(DR["MakeBillDate"].ToString());
					this.CheckMan = DR["CheckMan"].ToString();
					// A blank CheckTime becomes default(DateTime), year 1, rather than a parse
					// error.
					if(DR["CheckTime"].ToString() == "")
						this.CheckTime = new System.DateTime();
					else
						this.CheckTime = DateTime.Parse(DR["CheckTime"].ToString());

					this.Validity = true;
				}
				
				result = 0;
				DR.Close();
				ZDClass.DBClass.CloseConnection();
			}
			catch(Exception e)
			{
				// Any exception is logged through TEProcess and reported as -1 instead of being
				// rethrown.
				new TEProcess(e).SaveExceptionInfo();
				result = -1;
			}

			return result;
		}

		/// <summary>
		/// 检查多个调拨单
		/// </summary>
		/// <param name="psIDS">一组调拨单ID</param>
		/// <param name="psCheckMan">调拨单审核人</param>
		/// <returns>检查出意外的结果则返回-1，其他返回0</returns>
		public int Check(string psIDS,string psCheckMan)
		{
			int rInt = 0;

			ArrayList DataArr = new ArrayList();

			// The whole id list goes to the procedure as one varchar of up to 8000 characters;
			// splitting it is left to sp_CheckMutiBillOfExchange.
			SqlParameter ASqlParameter = new System.Data.SqlClient.SqlParameter("@pIDS",SqlDbType.VarChar,8000);
			ASqlParameter.Value = psIDS;
			DataArr.Add(ASqlParameter);

			ASqlParameter = new System.Data.SqlClient.SqlParameter("@pCheckMan",SqlDbType.VarChar,20);
			ASqlParameter.Value = psCheckMan;
			DataArr.Add(ASqlParameter);

			// The return-value parameter is added third, and its value is read below as
			// DataArr[2], so the order of the Add calls must stay.
			ASqlParameter = new System.Data.SqlClient.SqlParameter("@returnValue",SqlDbType.Int);
			ASqlParameter.Direction = ParameterDirection.ReturnValue;
			DataArr.Add(ASqlParameter);
		
			try
			{
				ZDClass.DBClass.ProcedureNOQuery(TGlobal.GetDBFuncFullName("sp_CheckMutiBillOfExchange"),ref DataArr);
				// Only a procedure result of exactly -1 maps to failure; any other value leaves
				// rInt at 0.
				if((DataArr[2] as SqlParameter).Value.ToString().Equals("-1"))
				{
					rInt = -1;
				}
			}
			catch (Exception ex)
			{
				rInt = -1;
				new TEProcess(ex).SaveExceptionInfo();
			}

			return rInt;
		}


		/// <summary>
		/// 删除多个调拨单
		/// </summary>
		/// <param name="psIDS">一组调拨单ID</param>
		/// <returns>删除出意外的结果则返回-1，其他返回0</returns>
		public int Delete(string psIDS)
		{
			int rInt = 0;

			ArrayList DataArr = new ArrayList();

			SqlParameter ASqlParameter = new System.Data.SqlClient.SqlParameter("@pIDS",SqlDbType.VarChar,8000);
			ASqlParameter.Value = psIDS;
			DataArr.Add(ASqlParameter);
	
			// The return-value parameter is second here, matching the DataArr[1] read below.
			ASqlParameter = new System.Data.SqlClient.SqlParameter("@returnValue",SqlDbType.Int);
			ASqlParameter.Direction = ParameterDirection.ReturnValue;
			DataArr.Add(ASqlParameter);
		
			try
			{
				ZDClass.DBClass.ProcedureNOQuery(TGlobal.GetDBFuncFullName("sp_DelMutiBillOfExchange"),ref DataArr);
				if((DataArr[1] as SqlParameter).Value.ToString().Equals("-1"))
				{
					rInt = -1;
				}
			}
			catch (Exception ex)
			{
				rInt = -1;
				new TEProcess(ex).SaveExceptionInfo();
			}

			return rInt;
		}


		/// <summary>
		/// 获取调拨单详细实体集合
		/// </summary>
		/// <param name="pDG">要绑定数据的数据网格</param>
		/// <returns>调拨单详细集合</returns>
		public DataSet GetDetail(DataGrid pDG)
		{
			TTmpExchange TempExchange = new TTmpExchange();

			System.Data.DataSet ds = new DataSet();

			if(ds.Tables.Count <= 0)
			{
				// The new DataSet gets one table, tmpProList, whose columns are defined by
				// TTmpExchange.NewColumns.
				ds.Tables.Add("tmpProList");
				TempExchange.NewColumns(ds.Tables["tmpProList"].Columns);
			}
			
			// One buffer is reused for every row; Rows.Add copies its values into a new row, so
			// overwriting it on the next pass does not change rows already added.
			object[] objArr = new object[ds.Tables["tmpProList"].Columns.Count];
			SqlDataReader DR;
			// Each column that NewColumns defines is read by name from this reader, so every such
			// name needs a matching alias here (Nums, SubMoney, CurStoreNums, procType and so on).
			// CurStoreNums is current stock in the source store house, taken from
			// fnGetGoodsStoreNums, and UnitID is a constant 0.
			DR = ZDClass.DBClass.Query("select d.GoodsID,g.GoodsCode,g.GoodsName,d.Model,d.Spec,d.Color,0 as UnitID,d.UnitName,"
									+ "'套件' as procType,"
									+ TGlobal.GetDBFuncFullName("fnGetGoodsStoreNums") + "(g.GoodsID,"
									+ this.FromStoreHouseID.ToString() + ") CurStoreNums,"
									+ "d.ExchangeNums as Nums,d.Price,d.AllMoney as SubMoney,d.Memo,d.BatchNO from tDetailOfExchange d,tGoods g where BillOfExchangeID = "
									+ this.ID.ToString() + " and d.GoodsID = g.GoodsID");

			while (DR.Read())
			{
				for(int colIndex=0; colIndex< ds.Tables["tmpProList"].Columns.Count ; colIndex++)
				{
					objArr[colIndex] = DR[ds.Tables["tmpProList"].Columns[colIndex].ColumnName];
				}
				
				ds.Tables["tmpProList"].Rows.Add(objArr);
			}
			DR.Close();
			ZDClass.DBClass.CloseConnection();

			// Totals are computed after all rows are filled. ProcessSumRow runs only after
			// DataBind because it works on the bound grid.
			TempExchange.CalTotalInfo(ds);	//重新获取合计信息 

			pDG.DataSource = ds;
			pDG.DataBind();
			TempExchange.ProcessSumRow(pDG);	//处理工具栏信息
			
			return ds;
		}


		/// <summary>
		/// 获取调拨单列表

		/// </summary>
		public DataSet getList(int pGoodsType,string pNO,int pExchangeEmpID,int pFromStoreHouseID,int pToStoreHouseID,string pBeginDate,string pEndDate,int pStatus,int pCurPage,out int pRecNums,out int pRecPages)
		{
			StringBuilder SB = new StringBuilder();

			// Status 1 shows as checked text; every other status shows HTML red "unchecked" text,
			// so the result is meant for rendering in a page.
			SB.Append("select be.BillOfExchangeID,be.BillNO,fs.HouseName FromStoreHouseName,ts.HouseName ToStoreHouseName,be.ExchangeMan,be.ExchangeDate,case be.Status when 1 then '已审核' else '<font color=#FF0000>未审核</font>'end as StatusName from tBillOfExchange be,tStoreHouse fs, tStoreHouse ts");
			// The goods-type filter always applies, and each later condition is joined with "and".
			SB.Append(" where be.GoodsType = " + pGoodsType.ToString());
			
			// A non-blank pNO matches any bill number that contains it, through LIKE '%…%'.
			if(!pNO.Trim().Equals(""))
			{
				SB.Append(" and be.BillNO like '%" + SqlText(pNO) + "%'");
			}

			// For the id filters, 0 means "any", so that id cannot be searched for.
			if(pExchangeEmpID != 0)
			{
				SB.Append(" and be.ExchangeEmpID = " + pExchangeEmpID.ToString());
			}

			if(pFromStoreHouseID != 0)
			{
				SB.Append(" and be.FromStoreHouseID = " + pFromStoreHouseID.ToString());
			}

			if(pToStoreHouseID != 0)
			{
				SB.Append(" and be.ToStoreHouseID = " + pToStoreHouseID.ToString());
			}

			// 99 means "all statuses"; any other value, including 0, filters on that exact status.
			if(pStatus != 99)
			{
				SB.Append(" and be.Status = " + pStatus.ToString() );
			}

			// Both dates give a between filter, only the begin date gives >=, only the end date
			// gives <=, and neither adds no date filter. The strings are passed to SQL as text.
			if(!pBeginDate.Equals(""))
			{
				if(!pEndDate.Equals(""))
				{
					SB.Append(" and be.ExchangeDate between '" + SqlText(pBeginDate) + "' and '" + SqlText(pEndDate) + "'");
				}
				else
				{
					SB.Append(" and be.ExchangeDate >= '" + SqlText(pBeginDate) + "'");
				}
			}
			else
			{
				if(!pEndDate.Equals(""))
				{
					SB.Append(" and be.ExchangeDate <= '" + SqlText(pEndDate) + "'");
				}
			}
			// tStoreHouse is joined twice, as fs and ts, to get the source and target house names
			// for the same bill.
			SB.Append(" and be.FromStoreHouseID = fs.StoreHouseID");
			SB.Append(" and be.ToStoreHouseID = ts.StoreHouseID");
			
			// SortString is set before getListProcPage so the page query orders by newest date and
			// then bill number. Paging runs on BillOfExchangeID with TGlobal.PAGESIZE rows, and
			// the total counts come back through the out parameters.
			this.SortString = " ExchangeDate DESC, BillNO DESC";

			return getListProcPage(SB.ToString(),"BillOfExchangeID",pCurPage,TGlobal.PAGESIZE,out pRecNums,out pRecPages);
		}


		/// <summary>
		/// 获取调拨单新单号

		/// </summary>
		public string GetNewNo(string EmpID)
		{
			int NewNO = 0;

			string sqlmax;
			// The next sequence is the largest SequenceNum over all transfer bills plus one, or 1
			// for an empty table. For example, a max of 41 gives 42, which becomes "00042" with a
			// BILLNONUMSLENGTH of 5, after the sheet code for the employee. Nothing is reserved
			// here, so two calls before a save return the same number.
			sqlmax = "select isnull(max(SequenceNum),0) as MaxSeque from tBillOfExchange";
			NewNO = int.Parse(ZDClass.DBClass.QueryScalar(sqlmax))+1;
			
			return TGlobal.GetSheetCode(EmpID,TGlobal.C_BillType_Exchange,true) + NewNO.ToString().PadLeft(TGlobal.BILLNONUMSLENGTH,'0');
		}

		/// <summary>
		/// 获取调拨单新单号
		/// </summary>
		public override string GetNewNO()
		{
			return "";
		}

		/// <summary>
		/// 调拨单生成调拨入库单
		/// </summary>
		public int MakeBillOfPutin(Page myPage,int pBillOfExchangeID)
		{
			string mSQL = "";
			double mAllMoney = 0;
			int mBillOfPutinID = 0;
			string mBillOfPutinIDS = "null";
			string mShowMsg = "";

			TBillOfPutin myBillOfPutin = new TBillOfPutin();
			myBillOfPutin.GoodsType = _GoodsType;

			// The lines are read from the database for pBillOfExchangeID, but the header values
			// (store house, storer, employee) come from this instance, so the instance should be
			// loaded for that same bill.
			DataSet ds = DBClass.dataSetQuery("select * from tDetailOfExchange where BillOfExchangeID="+pBillOfExchangeID.ToString());
			// With no lines, no inbound bill is saved, mBillOfPutinID stays 0, and the method
			// returns 0 without any page message.
			if(ds.Tables[0].Rows.Count>0)
			{
				int i = 0;
				TDetailOfPutin[] myPutinItems = new TDetailOfPutin[ds.Tables[0].Rows.Count];
				TDetailOfPutin myPutinItem;
				foreach(System.Data.DataRow myDR in ds.Tables[0].Rows)
				{
					myPutinItem = new TDetailOfPutin();
					myPutinItem.GoodsID = int.Parse(myDR["GoodsID"].ToString());
					myPutinItem.Model = myDR["Model"].ToString();
					myPutinItem.Spec = myDR["Spec"].ToString();
					myPutinItem.Color = myDR["Color"].ToString();
					// Transfer inbound lines carry no customer, so CustomerID is fixed at 0.
					myPutinItem.CustomerID = 0;
					myPutinItem.Price = double.Parse(myDR["Price"].ToString());
					// Quantity and money are copied with their stored sign, unlike the outbound
					// path, which takes absolute values.
					myPutinItem.Nums = double.Parse(myDR["ExchangeNums"].ToString());
					myPutinItem.AllMoney = double.Parse(myDR["AllMoney"].ToString());
					myPutinItem.GoodsType = _GoodsType;
					myPutinItem.PutinType = TGlobal.C_PutinType_Exchange;
					myPutinItem.UnitName = myDR["UnitName"].ToString();
					myPutinItem.Memo = myDR["Memo"].ToString();

					myPutinItems[i] = myPutinItem;
					// The inbound bill's total is the sum of its line amounts, not this bill's
					// AllMoney.
					mAllMoney += myPutinItem.AllMoney;
					i += 1;
				}

				myBillOfPutin.DetailItems = myPutinItems;//入库明细
				myBillOfPutin.NO = myBillOfPutin.GetNewNo(myPage.Session["EmpID"].ToString());
				// The inbound side goes into the target store house under the target storer.
				myBillOfPutin.StoreHouseID = this._ToStoreHouseID;
				myBillOfPutin.PutinEmpID = this._ExchangeEmpID;
				myBillOfPutin.PutinEmpName = this.ExchangeMan;
				myBillOfPutin.WriteMan = this.ExchangeMan;
				myBillOfPutin.StorerID = this._ToStoreID;
				myBillOfPutin.Storer = this._ToStorer;
				myBillOfPutin.AllMoney = mAllMoney;
				myBillOfPutin.PutinType = TGlobal.C_PutinType_Exchange;
				myBillOfPutin.QualityMan = "系统自动";
				myBillOfPutin.PutinTime = DateTime.Now;
				
				myBillOfPutin.FromBillID = pBillOfExchangeID;
				// Success is judged only by a positive id returned from the inbound bill's
				// SaveDetail.
				mBillOfPutinID = myBillOfPutin.SaveDetail(myPage);
			}

			if(mBillOfPutinID > 0)
			{
				mBillOfPutinIDS = mBillOfPutinID.ToString();
				mShowMsg = "成功生成调拨入库单（单据号：" + myBillOfPutin.NO + "）。";

				// The transfer is flagged IsProcPutin=1 and linked to the new bill only after that
				// bill has saved. If this update throws, the error is logged and shown, but the
				// new bill's id is still returned.
				mSQL = "update tBillOfExchange set IsProcPutin=1,BillOfPutinID=" + mBillOfPutinIDS + " where BillOfExchangeID=" + pBillOfExchangeID.ToString();
				
				try
				{
					DBClass.SQLOperation(mSQL);

					myPage.RegisterStartupScript("jsOkUpdateExchangeStatus",TGlobal.JavascriptAlertInfo(true,mShowMsg));
				}
				catch(Exception e)
				{
					new TEProcess(e).SaveExceptionInfo();

					myPage.RegisterStartupScript("jsErrUpdateExchangeStatus",TGlobal.JavascriptAlertInfo(false,"更新调拨单状态出错......"));
				}
			}		

			return mBillOfPutinID;
		}


		/// <summary>
		/// 调拨单生成调拨出库单
		/// </summary>
		public int MakeBillOfTakeout(Page myPage,int pBillOfExchangeID)
		{
			string mSQL = "";
			double mAllMoney = 0;
			int mBillOfTakeoutID = 0;
			string mBillOfTakeoutIDS = "null";
			string mShowMsg ="";
			TBillOfTakeout myBillOfTakeout = new TBillOfTakeout();
			myBillOfTakeout.GoodsType = _GoodsType;


			DataSet ds = DBClass.dataSetQuery("select * from tDetailOfExchange where BillOfExchangeID="+pBillOfExchangeID.ToString());
			if(ds.Tables[0].Rows.Count>0)
			{
				int i = 0;
				TDetailOfTakeout[] myTakeoutItems = new TDetailOfTakeout[ds.Tables[0].Rows.Count];
				TDetailOfTakeout myTakeoutItem;
				foreach(System.Data.DataRow myDR in ds.Tables[0].Rows)
				{
					myTakeoutItem = new TDetailOfTakeout();
					myTakeoutItem.GoodsID = int.Parse(myDR["GoodsID"].ToString());
					myTakeoutItem.Model = myDR["Model"].ToString();
					myTakeoutItem.Spec = myDR["Spec"].ToString();
					myTakeoutItem.Color = myDR["Color"].ToString();
					myTakeoutItem.Price = double.Parse(myDR["Price"].ToString());
					// Math.Abs turns negative quantities and amounts positive, so a line with -5
					// becomes 5 on the outbound bill; Price is copied as it is.
					myTakeoutItem.Nums = Math.Abs(double.Parse(myDR["ExchangeNums"].ToString()));
					myTakeoutItem.AllMoney = Math.Abs(double.Parse(myDR["AllMoney"].ToString()));
					myTakeoutItem.GoodsType = _GoodsType;
					myTakeoutItem.TakeoutType = TGlobal.C_TakeoutType_Exchange;
					myTakeoutItem.UnitName = myDR["UnitName"].ToString();
					myTakeoutItem.Memo = myDR["Memo"].ToString();

					myTakeoutItems[i] = myTakeoutItem;
					mAllMoney += myTakeoutItem.AllMoney;
					i += 1;
				}

				myBillOfTakeout.DetailItems = myTakeoutItems;//出库明细
				myBillOfTakeout.NO = myBillOfTakeout.GetNewNo(myPage.Session["EmpID"].ToString());
				// The outbound side leaves from the source store house under the source storer.
				myBillOfTakeout.StoreHouseID = this._FromStoreHouseID;
				myBillOfTakeout.TakeoutEmpID = this._ExchangeEmpID;
				myBillOfTakeout.TakeoutEmpName = this.ExchangeMan;
				myBillOfTakeout.WriteMan = this.ExchangeMan;
				myBillOfTakeout.StorerID = this._FromStorerID;
				myBillOfTakeout.Storer = this._FromStorer;
				myBillOfTakeout.AllMoney = mAllMoney;
				myBillOfTakeout.TakeoutType = TGlobal.C_TakeoutType_Exchange;
				myBillOfTakeout.QualityMan = "系统自动";
				myBillOfTakeout.TakeoutTime = DateTime.Now;
				
				myBillOfTakeout.FromBillID = pBillOfExchangeID;
				mBillOfTakeoutID = myBillOfTakeout.SaveDetail(myPage);
			}

			if(mBillOfTakeoutID > 0)
			{
				mBillOfTakeoutIDS = mBillOfTakeoutID.ToString();
				mShowMsg = "成功生成调拨出库单（单据号：" + myBillOfTakeout.NO + "）。";
				// Sets IsProcTakeout and BillOfTakeoutID in the same way the inbound path sets its
				// own flag and id.
				mSQL= "update tBillOfExchange set IsProcTakeout=1,BillOfTakeoutID=" + mBillOfTakeoutIDS + " where BillOfExchangeID=" + pBillOfExchangeID.ToString();
				try
				{
					DBClass.SQLOperation(mSQL);
					if(!mShowMsg.Equals(""))
					{
						myPage.RegisterStartupScript("jsOkUpdateExchangeStatus1",TGlobal.JavascriptAlertInfo(true,mShowMsg));
					}

				}
				catch(Exception e)
				{
					new TEProcess(e).SaveExceptionInfo();

					myPage.RegisterStartupScript("jsErrUpdateExchangeStatus1",TGlobal.JavascriptAlertInfo(false,"更新调拨单状态出错......"));
				}
			}

			return mBillOfTakeoutID;
		}

		/// <summary>
		/// 保存调拨单详细资料
		/// </summary>
		public int SaveDetail(Page myPage)
		{
			String sql0="";
			String formatstr="";
			String sql="";
			int mvarID = 0;

			double mvarAllMoney = 0;
			// The header total is the AllMoney set on the instance; it is not recomputed from
			// _DetailItems.
			mvarAllMoney = this.AllMoney;

			// One connection and one transaction cover the header and every line. Any failed
			// statement rolls all of them back, closes the connection, shows an error and returns
			// -1.
			SqlConnection cn=new SqlConnection(ZDClass.DBClass.getConnStr());
			cn.Open();

			SqlCommand cm=new SqlCommand();
			cm.Connection = cn;
			cm.Transaction = cn.BeginTransaction(); //开始事务处理

			//生成调拨单主单据
			sql0 = "BillNO,SequenceNum,FromStoreHouseID,ToStoreHouseID,ExchangeEmpID,ExchangeMan,ExchangeDate,MakeBillMan,QualityMan,GoodsType,AllMoney,Memo";
			formatstr = "'{0}',{1},{2},{3},{4},'{5}','{6}','{7}','{8}',{9},{10},'{11}'";
			// The SequenceNum slot ({1}) is unquoted and holds a database function call, so the
			// server computes the sequence for this goods type while it runs the insert.
			formatstr = String.Format(formatstr,
				SqlText(NO),
				TGlobal.GetDBFuncFullName("fnGetMaxSqueOfBillOfExchange(" + this._GoodsType.ToString() + ")"),
				_FromStoreHouseID,
				_ToStoreHouseID,
				_ExchangeEmpID,
				SqlText(_ExchangeMan),
				_ExchangeDate.ToShortDateString(),
				SqlText(WriteMan),
				SqlText(_QualityMan),
				_GoodsType,
				mvarAllMoney,
				SqlText(_Memo)
				);
			// Appending "select @@IDENTITY" to the same batch lets ExecuteScalar return the new
			// header id, which every line below uses as its foreign key.
			sql = "insert into tBillOfExchange(" + sql0 + ") values(" + formatstr + ");select @@IDENTITY";

			try
			{
				cm.CommandText = sql;
				mvarID = int.Parse(cm.ExecuteScalar().ToString());
			}
			catch(Exception m)
			{
				new TEProcess(m.Message).SaveExceptionInfo();
				cm.Transaction.Rollback();
				cn.Close();
				cm.Dispose();
				cn.Dispose();
				myPage.RegisterStartupScript("jsSaveErr",TGlobal.JavascriptAlertInfo(false,"填写调拨单主数据出错。"));
				return -1;
			}
			
			// A null _DetailItems saves a header with no lines.
			if (_DetailItems!=null) //如果调拨单明细存在
			{
				//生成调拨单的详细单据
				sql0 = "BillOfExchangeID,GoodsID,Model,Spec,Color,Price,ExchangeNums,UnitName,AllMoney,GoodsType,Memo,BatchNO";

				foreach (TDetailOfExchange myTDOP in _DetailItems)
				{
					formatstr = "{0},{1},'{2}','{3}','{4}',{5},{6},'{7}',{8},{9},'{10}','{11}'";
					formatstr = String.Format(formatstr,
						mvarID,
						myTDOP.GoodsID,
						SqlText(myTDOP.Model),
						SqlText(myTDOP.Spec),
						SqlText(myTDOP.Color),
						myTDOP.Price,
						myTDOP.ExchangeNums,
						SqlText(myTDOP.UnitName),
						myTDOP.AllMoney,
						_GoodsType,
						SqlText(myTDOP.Memo),
						SqlText(myTDOP.BatchNO));
					sql = "insert into tDetailOfExchange(" + sql0 + ") values(" + formatstr + ")";

					try
					{
						cm.CommandText = sql;
						cm.ExecuteNonQuery();

					}
					catch(Exception m)
					{
						new TEProcess(m.Message).SaveExceptionInfo();
						cm.Transaction.Rollback();
						cn.Close();
						cm.Dispose();
						cn.Dispose();
						myPage.RegisterStartupScript("jsSaveErr",TGlobal.JavascriptAlertInfo(false,"填写调拨单明细数据出错。"));
						return -1;
					}
				}
			}
			
			// The commit happens only after the header and all lines have been inserted without
			// error.
			cm.Transaction.Commit();
			cn.Close();
			cm.Dispose();
			cn.Dispose();

			myPage.RegisterStartupScript("jsSaveOK",TGlobal.JavascriptAlertInfo(true,"成功填写调拨单。"));
			// On success the page alerts, sets window.returnValue to 'edited' and closes the
			// window, which the opener can check for the edited result.
			myPage.RegisterStartupScript("jsCloseWin",TGlobal.JavascriptCode("window.returnValue = 'edited';" + "window.close();"));
			return mvarID;
			
		}

		/// <summary>
		/// 更新明细单据到数据库记录
		/// </summary>
		public int UpdateDetail(Page myPage)
		{
			string sql0 = "";
			string formatstr="";
			string sql = "";
			// The key comes from this.ID, so the instance must already represent a stored bill.
			int mvarID = this.ID;

			double mvarAllMoney = 0;
			mvarAllMoney = this.AllMoney;

			SqlConnection cn=new SqlConnection(ZDClass.DBClass.getConnStr());
			cn.Open();

			SqlCommand cm=new SqlCommand();
			cm.Connection = cn;
			cm.Transaction = cn.BeginTransaction(); //开始事务处理

			//生成调拨单主单据
			formatstr = "BillNO='{0}',FromStoreHouseID={1},ToStoreHouseID={2},ExchangeEmpID={3},ExchangeMan='{4}',ExchangeDate='{5}',MakeBillMan='{6}',QualityMan='{7}',AllMoney={8},Memo='{9}'";
			formatstr = String.Format(formatstr,
				SqlText(NO),
				_FromStoreHouseID,
				_ToStoreHouseID,
				_ExchangeEmpID,
				SqlText(_ExchangeMan),
				_ExchangeDate.ToShortDateString(),
				SqlText(WriteMan),
				SqlText(_QualityMan),
				mvarAllMoney,
				SqlText(_Memo));
			// The header update and the deletion of every existing line run as one batch in the
			// transaction; the current _DetailItems are then inserted fresh. If _DetailItems is
			// null, the bill ends up with no lines after the commit.
			sql = "update tBillOfExchange set " + formatstr + " where BillOfExchangeID = " + mvarID.ToString() + ";"
                 +"delete from tDetailOfExchange where BillOfExchangeID=" + mvarID.ToString();

			try
			{
				cm.CommandText = sql;
				cm.ExecuteNonQuery();
			}
			catch(Exception m)
			{
				new TEProcess(m.Message).SaveExceptionInfo();
				cm.Transaction.Rollback();
				cn.Close();
				cm.Dispose();
				cn.Dispose();
				myPage.RegisterStartupScript("jsSaveErr",TGlobal.JavascriptAlertInfo(false,"修改调拨单主数据出错。"));
				return -1;
			}
		
			if (_DetailItems!=null) //如果调拨单明细存在
			{
				//生成调拨单的详细单据
				sql0 = "BillOfExchangeID,GoodsID,Model,Spec,Color,Price,ExchangeNums,UnitName,AllMoney,GoodsType,Memo,BatchNO";

				foreach (TDetailOfExchange myTDOP in _DetailItems)
				{
					formatstr = "{0},{1},'{2}','{3}','{4}',{5},{6},'{7}',{8},{9},'{10}','{11}'";
					formatstr = String.Format(formatstr,
						mvarID,
						myTDOP.GoodsID,
						SqlText(myTDOP.Model),
						SqlText(myTDOP.Spec),
						SqlText(myTDOP.Color),
						myTDOP.Price,
						myTDOP.ExchangeNums,
						SqlText(myTDOP.UnitName),
						myTDOP.AllMoney,
						_GoodsType,
						SqlText(myTDOP.Memo),
						SqlText(myTDOP.BatchNO));
					sql = "insert into tDetailOfExchange(" + sql0 + ") values(" + formatstr + ")";

					try
					{
						cm.CommandText = sql;
						cm.ExecuteNonQuery();

					}
					catch(Exception m)
					{
						new TEProcess(m.Message).SaveExceptionInfo();
						cm.Transaction.Rollback();
						cn.Close();
						cm.Dispose();
						cn.Dispose();
						myPage.RegisterStartupScript("jsSaveErr",TGlobal.JavascriptAlertInfo(false,"修改调拨单明细数据出错。"));
						return -1;
					}
				}
			}

			// The commit comes after the delete and all reinserts, so a failure at any step leaves
			// the old header and lines in place.
			cm.Transaction.Commit();
			cn.Close();
			cm.Dispose();
			cn.Dispose();

			myPage.RegisterStartupScript("jsSaveOK",TGlobal.JavascriptAlertInfo(true,"成功修改调拨单。"));
			myPage.RegisterStartupScript("jsCloseWin",TGlobal.JavascriptCode("window.returnValue = 'edited';" + "window.close();"));
			return mvarID;
		}

		#endregion
	}
}
