using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 出库单（tBillOfTakeout）。保存时写入明细（tDetailOfTakeout）并减少仓库库存（tProductStoreNums）和货品总库存（tGoods.CurStoreNums），库存不足时不保存。
	/// TakeoutType：0 正常出库，1 退货出库，2 合理损耗，3 调拨出库（TGlobal.C_TakeoutType_*）
	/// </summary>
	public class TBillOfTakeout : TBaseBill
	{
		private int _GoodsType;
		private int _StoreHouseID;
		private int _TakeoutEmpID;
		private string _TakeoutEmpName = "";
		private int _StorerID;
		private string _Storer = "";
		private string _QualityMan = "";
		private double _AllMoney;
		private int _TakeoutType;
		private DateTime _TakeoutTime = DateTime.Now;
		private int _FromBillID;
		private TDetailOfTakeout[] _DetailItems;

		public TBillOfTakeout()
		{
			TableName = "tBillOfTakeout";
			IDColumnName = "BillOfTakeoutID";
			SortString = "BillNO";
		}

		public TBillOfTakeout(int BillOfTakeoutID) : this()
		{
			ID = BillOfTakeoutID;
			Refurbish();
		}

		public override int Refurbish()
		{
			try
			{
				SqlDataReader dr = getObjInfo();
				if (dr.Read())
				{
					NO = dr["BillNO"].ToString();
					_GoodsType = ToInt(dr["GoodsType"]);
					_StoreHouseID = ToInt(dr["StoreHouseID"]);
					_TakeoutEmpID = ToInt(dr["TakeoutEmpID"]);
					_TakeoutEmpName = dr["TakeoutEmpName"].ToString();
					_StorerID = ToInt(dr["StorerID"]);
					_Storer = dr["Storer"].ToString();
					_QualityMan = dr["QualityMan"].ToString();
					_AllMoney = dr["AllMoney"].ToString().Equals("") ? 0 : double.Parse(dr["AllMoney"].ToString());
					_TakeoutType = ToInt(dr["TakeoutType"]);
					_TakeoutTime = dr["TakeoutTime"].ToString().Equals("") ? DateTime.MinValue : DateTime.Parse(dr["TakeoutTime"].ToString());
					_FromBillID = ToInt(dr["FromBillID"]);
					WriteMan = dr["WriteMan"].ToString();
					WriteTime = dr["WriteTime"].ToString().Equals("") ? DateTime.MinValue : DateTime.Parse(dr["WriteTime"].ToString());
					CheckMan = dr["CheckMan"].ToString();
					CheckTime = dr["CheckTime"].ToString().Equals("") ? DateTime.MinValue : DateTime.Parse(dr["CheckTime"].ToString());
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

		/// <summary>
		/// 新出库单号：单据代码+年份+顺序号
		/// </summary>
		public string GetNewNo(string EmpID)
		{
			int NewNO = int.Parse(DBClass.QueryScalar("select isnull(max(SequenceNum),0) from tBillOfTakeout")) + 1;
			return TGlobal.GetSheetCode(EmpID, TGlobal.C_BillType_Takeout, true) + NewNO.ToString().PadLeft(TGlobal.BILLNONUMSLENGTH, '0');
		}

		/// <summary>
		/// 新出库单号（当前登录员工所在公司的单据代码，未登录时取缺省代码）
		/// </summary>
		public override string GetNewNO()
		{
			HttpContext ctx = HttpContext.Current;
			object empID = ctx != null && ctx.Session != null ? ctx.Session["EmpID"] : null;
			return GetNewNo(empID == null ? "0" : empID.ToString());
		}

		/// <summary>
		/// 打印用明细：0 编号，1 名称，2 型号，3 规格，4 颜色，5 单位，6 数量，7 单价，8 金额，9 批号，10 备注
		/// </summary>
		public DataSet GetDetail()
		{
			return DBClass.dataSetQuery("select g.GoodsCode,g.GoodsName,d.Model,d.Spec,d.Color,d.UnitName,d.OutNums as Nums,d.Price,d.AllMoney,d.pNo as BatchNO,d.Memo from tDetailOfTakeout d left join tGoods g on d.GoodsID=g.GoodsID where d.BillOfTakeoutID=" + ID + " order by d.DetailID");
		}

		/// <summary>
		/// 保存出库单、明细并增加库存（一个事务）；成功返回新出库单ID，失败返回-1并在页面提示
		/// </summary>
		public int SaveDetail(Page myPage)
		{
			SqlConnection sqlCon = new SqlConnection(DBClass.getConnStr());
			sqlCon.Open();
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = sqlCon;
			cmd.Transaction = sqlCon.BeginTransaction();
			try
			{
				if (WriteTime == DateTime.MinValue)
					WriteTime = DateTime.Now;
				cmd.CommandText = "insert into tBillOfTakeout (BillNO,SequenceNum,GoodsType,StoreHouseID,TakeoutEmpID,TakeoutEmpName,StorerID,Storer,QualityMan,AllMoney,TakeoutType,TakeoutTime,FromBillID,WriteMan,WriteTime,CheckMan,CheckTime,Status,Processed) values("
					+ "@BillNO,(select isnull(max(SequenceNum),0)+1 from tBillOfTakeout)," + _GoodsType + "," + _StoreHouseID + "," + _TakeoutEmpID + ",@TakeoutEmpName," + _StorerID + ",@Storer,@QualityMan,"
					+ _AllMoney + "," + _TakeoutType + ",'" + _TakeoutTime.ToString("yyyy-MM-dd HH:mm:ss") + "'," + _FromBillID + ",@WriteMan,'" + WriteTime.ToString("yyyy-MM-dd HH:mm:ss") + "',@WriteMan,'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',1,0);select isnull(@@identity,0) as newID;";
				cmd.Parameters.AddWithValue("@BillNO", NO ?? "");
				cmd.Parameters.AddWithValue("@TakeoutEmpName", _TakeoutEmpName ?? "");
				cmd.Parameters.AddWithValue("@Storer", _Storer ?? "");
				cmd.Parameters.AddWithValue("@QualityMan", _QualityMan ?? "");
				cmd.Parameters.AddWithValue("@WriteMan", WriteMan ?? "");
				int newID = int.Parse(cmd.ExecuteScalar().ToString());
				cmd.Parameters.Clear();
				if (_DetailItems != null)
				{
					foreach (TDetailOfTakeout item in _DetailItems)
					{
						if (item == null) continue;
						// 仓库库存不足时不保存
						cmd.CommandText = "select isnull(sum(CurStoreNums),0) from tProductStoreNums where GoodsID=" + item.GoodsID + " and StoreHouseID=" + _StoreHouseID;
						if (Convert.ToDouble(cmd.ExecuteScalar()) < item.Nums)
							throw new Exception("货品(" + item.GoodsID + ")库存不足");
						cmd.CommandText = "insert into tDetailOfTakeout (BillOfTakeoutID,GoodsID,Model,Spec,Color,UnitName,pNo,OutNums,Price,AllMoney,GoodsType,TakeoutType,StoreHouseID,Memo,Status) values("
							+ newID + "," + item.GoodsID + ",@Model,@Spec,@Color,@UnitName,@pNo," + item.Nums + "," + item.Price + "," + item.AllMoney + "," + item.GoodsType + "," + item.TakeoutType + "," + _StoreHouseID + ",@Memo,1)";
						cmd.Parameters.AddWithValue("@Model", item.Model ?? "");
						cmd.Parameters.AddWithValue("@Spec", item.Spec ?? "");
						cmd.Parameters.AddWithValue("@Color", item.Color ?? "");
						cmd.Parameters.AddWithValue("@UnitName", item.UnitName ?? "");
						cmd.Parameters.AddWithValue("@pNo", item.BatchNO ?? "");
						cmd.Parameters.AddWithValue("@Memo", item.Memo ?? "");
						cmd.ExecuteNonQuery();
						cmd.Parameters.Clear();

						// 仓库库存
						cmd.CommandText = "update tProductStoreNums set CurStoreNums=CurStoreNums-" + item.Nums + ",AllMoney=isnull(AllMoney,0)-" + item.AllMoney + " where GoodsID=" + item.GoodsID + " and StoreHouseID=" + _StoreHouseID;
						cmd.ExecuteNonQuery();
						// 货品总库存
						cmd.CommandText = "update tGoods set CurStoreNums=isnull(CurStoreNums,0)-" + item.Nums + " where GoodsID=" + item.GoodsID;
						cmd.ExecuteNonQuery();
					}
				}
				cmd.Transaction.Commit();
				ID = newID;
				return newID;
			}
			catch (Exception e)
			{
				cmd.Transaction.Rollback();
				new TEProcess(e).SaveExceptionInfo();
				if (myPage != null)
					myPage.ClientScript.RegisterStartupScript(myPage.GetType(), "jsErrSaveTakeout", TGlobal.JavascriptAlertInfo(false, "保存出库单出错......"));
				return -1;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.Close();
				sqlCon.Dispose();
			}
		}

		#region 属性
		public int GoodsType
		{
			get { return _GoodsType; }
			set { _GoodsType = value; }
		}
		public int StoreHouseID
		{
			get { return _StoreHouseID; }
			set { _StoreHouseID = value; }
		}
		public int TakeoutEmpID
		{
			get { return _TakeoutEmpID; }
			set { _TakeoutEmpID = value; }
		}
		public string TakeoutEmpName
		{
			get { return _TakeoutEmpName; }
			set { _TakeoutEmpName = value; }
		}
		public int StorerID
		{
			get { return _StorerID; }
			set { _StorerID = value; }
		}
		public string Storer
		{
			get { return _Storer; }
			set { _Storer = value; }
		}
		public string QualityMan
		{
			get { return _QualityMan; }
			set { _QualityMan = value; }
		}
		public double AllMoney
		{
			get { return _AllMoney; }
			set { _AllMoney = value; }
		}
		public int TakeoutType
		{
			get { return _TakeoutType; }
			set { _TakeoutType = value; }
		}
		public DateTime TakeoutTime
		{
			get { return _TakeoutTime; }
			set { _TakeoutTime = value; }
		}
		/// <summary>
		/// 生成本出库单的源单据ID（如调拨单）
		/// </summary>
		public int FromBillID
		{
			get { return _FromBillID; }
			set { _FromBillID = value; }
		}
		public TDetailOfTakeout[] DetailItems
		{
			get { return _DetailItems; }
			set { _DetailItems = value; }
		}
		#endregion
	}
}
