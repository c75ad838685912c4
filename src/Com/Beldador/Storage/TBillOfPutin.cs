using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 入库单（tBillOfPutin）。保存时写入明细（tDetailOfPutin）并增加仓库库存（tProductStoreNums）和货品总库存（tGoods.CurStoreNums）。
	/// PutinType：0 正常入库，1 退货入库，2 盘盈入库，3 调拨入库（TGlobal.C_PutinType_*）
	/// </summary>
	public class TBillOfPutin : TBaseBill
	{
		private int _GoodsType;
		private int _StoreHouseID;
		private int _PutinEmpID;
		private string _PutinEmpName = "";
		private int _StorerID;
		private string _Storer = "";
		private string _QualityMan = "";
		private double _AllMoney;
		private int _PutinType;
		private DateTime _PutinTime = DateTime.Now;
		private int _FromBillID;
		private TDetailOfPutin[] _DetailItems;

		public TBillOfPutin()
		{
			TableName = "tBillOfPutin";
			IDColumnName = "BillOfPutinID";
			SortString = "BillNO";
		}

		public TBillOfPutin(int BillOfPutinID) : this()
		{
			ID = BillOfPutinID;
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
					_PutinEmpID = ToInt(dr["PutinEmpID"]);
					_PutinEmpName = dr["PutinEmpName"].ToString();
					_StorerID = ToInt(dr["StorerID"]);
					_Storer = dr["Storer"].ToString();
					_QualityMan = dr["QualityMan"].ToString();
					_AllMoney = dr["AllMoney"].ToString().Equals("") ? 0 : double.Parse(dr["AllMoney"].ToString());
					_PutinType = ToInt(dr["PutinType"]);
					_PutinTime = dr["PutinTime"].ToString().Equals("") ? DateTime.MinValue : DateTime.Parse(dr["PutinTime"].ToString());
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
		/// 新入库单号：单据代码+年份+顺序号
		/// </summary>
		public string GetNewNo(string EmpID)
		{
			int NewNO = int.Parse(DBClass.QueryScalar("select isnull(max(SequenceNum),0) from tBillOfPutin")) + 1;
			return TGlobal.GetSheetCode(EmpID, TGlobal.C_BillType_Putin, true) + NewNO.ToString().PadLeft(TGlobal.BILLNONUMSLENGTH, '0');
		}

		/// <summary>
		/// 新入库单号（当前登录员工所在公司的单据代码，未登录时取缺省代码）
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
			return DBClass.dataSetQuery("select g.GoodsCode,g.GoodsName,d.Model,d.Spec,d.Color,d.UnitName,d.Nums,d.Price,d.AllMoney,d.BatchNO,d.Memo from tDetailOfPutin d left join tGoods g on d.GoodsID=g.GoodsID where d.BillOfPutinID=" + ID + " order by d.DetailID");
		}

		/// <summary>
		/// 保存入库单、明细并增加库存（一个事务）；成功返回新入库单ID，失败返回-1并在页面提示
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
				cmd.CommandText = "insert into tBillOfPutin (BillNO,SequenceNum,GoodsType,StoreHouseID,PutinEmpID,PutinEmpName,StorerID,Storer,QualityMan,AllMoney,PutinType,PutinTime,FromBillID,WriteMan,WriteTime,CheckMan,CheckTime,Status) values("
					+ "@BillNO,(select isnull(max(SequenceNum),0)+1 from tBillOfPutin)," + _GoodsType + "," + _StoreHouseID + "," + _PutinEmpID + ",@PutinEmpName," + _StorerID + ",@Storer,@QualityMan,"
					+ _AllMoney + "," + _PutinType + ",'" + _PutinTime.ToString("yyyy-MM-dd HH:mm:ss") + "'," + _FromBillID + ",@WriteMan,'" + WriteTime.ToString("yyyy-MM-dd HH:mm:ss") + "',@WriteMan,'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',1);select isnull(@@identity,0) as newID;";
				cmd.Parameters.AddWithValue("@BillNO", NO ?? "");
				cmd.Parameters.AddWithValue("@PutinEmpName", _PutinEmpName ?? "");
				cmd.Parameters.AddWithValue("@Storer", _Storer ?? "");
				cmd.Parameters.AddWithValue("@QualityMan", _QualityMan ?? "");
				cmd.Parameters.AddWithValue("@WriteMan", WriteMan ?? "");
				int newID = int.Parse(cmd.ExecuteScalar().ToString());
				cmd.Parameters.Clear();
				if (_DetailItems != null)
				{
					foreach (TDetailOfPutin item in _DetailItems)
					{
						if (item == null) continue;
						cmd.CommandText = "insert into tDetailOfPutin (BillOfPutinID,GoodsID,Model,Spec,Color,UnitName,CustomerID,Nums,Price,AllMoney,GoodsType,PutinType,StoreHouseID,Memo) values("
							+ newID + "," + item.GoodsID + ",@Model,@Spec,@Color,@UnitName," + item.CustomerID + "," + item.Nums + "," + item.Price + "," + item.AllMoney + "," + item.GoodsType + "," + item.PutinType + "," + _StoreHouseID + ",@Memo)";
						cmd.Parameters.AddWithValue("@Model", item.Model ?? "");
						cmd.Parameters.AddWithValue("@Spec", item.Spec ?? "");
						cmd.Parameters.AddWithValue("@Color", item.Color ?? "");
						cmd.Parameters.AddWithValue("@UnitName", item.UnitName ?? "");
						cmd.Parameters.AddWithValue("@Memo", item.Memo ?? "");
						cmd.ExecuteNonQuery();
						cmd.Parameters.Clear();

						// 仓库库存
						cmd.CommandText = "select count(*) from tProductStoreNums where GoodsID=" + item.GoodsID + " and StoreHouseID=" + _StoreHouseID;
						if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
							cmd.CommandText = "update tProductStoreNums set CurStoreNums=CurStoreNums+" + item.Nums + ",AllMoney=isnull(AllMoney,0)+" + item.AllMoney + " where GoodsID=" + item.GoodsID + " and StoreHouseID=" + _StoreHouseID;
						else
							cmd.CommandText = "insert into tProductStoreNums (GoodsID,StoreHouseID,CurStoreNums,AllMoney) values(" + item.GoodsID + "," + _StoreHouseID + "," + item.Nums + "," + item.AllMoney + ")";
						cmd.ExecuteNonQuery();
						// 货品总库存
						cmd.CommandText = "update tGoods set CurStoreNums=isnull(CurStoreNums,0)+" + item.Nums + " where GoodsID=" + item.GoodsID;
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
					myPage.ClientScript.RegisterStartupScript(myPage.GetType(), "jsErrSavePutin", TGlobal.JavascriptAlertInfo(false, "保存入库单出错......"));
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
		public int PutinEmpID
		{
			get { return _PutinEmpID; }
			set { _PutinEmpID = value; }
		}
		public string PutinEmpName
		{
			get { return _PutinEmpName; }
			set { _PutinEmpName = value; }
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
		public int PutinType
		{
			get { return _PutinType; }
			set { _PutinType = value; }
		}
		public DateTime PutinTime
		{
			get { return _PutinTime; }
			set { _PutinTime = value; }
		}
		/// <summary>
		/// 生成本入库单的源单据ID（如调拨单）
		/// </summary>
		public int FromBillID
		{
			get { return _FromBillID; }
			set { _FromBillID = value; }
		}
		public TDetailOfPutin[] DetailItems
		{
			get { return _DetailItems; }
			set { _DetailItems = value; }
		}
		#endregion
	}

	/// <summary>
	/// 入库单明细（tDetailOfPutin）
	/// </summary>
	public class TDetailOfPutin : TBaseDetail
	{
		private string _Model = "";
		private string _Spec = "";
		private string _Color = "";
		private string _UnitName = "";
		private string _Memo = "";
		private int _CustomerID;
		private double _Price;
		private double _AllMoney;
		private int _GoodsType;
		private int _PutinType;

		public TDetailOfPutin()
		{
			TableName = "tDetailOfPutin";
			IDColumnName = "DetailID";
		}

		public override int Refurbish()
		{
			SqlDataReader dr = getObjInfo();
			Validity = dr.Read();
			if (Validity)
			{
				BillID = int.Parse(dr["BillOfPutinID"].ToString());
				GoodsID = int.Parse(dr["GoodsID"].ToString());
				Nums = double.Parse(dr["Nums"].ToString());
				_Model = dr["Model"].ToString();
				_Spec = dr["Spec"].ToString();
				_Color = dr["Color"].ToString();
				_UnitName = dr["UnitName"].ToString();
				_Memo = dr["Memo"].ToString();
				_Price = dr["Price"].ToString().Equals("") ? 0 : double.Parse(dr["Price"].ToString());
				_AllMoney = dr["AllMoney"].ToString().Equals("") ? 0 : double.Parse(dr["AllMoney"].ToString());
			}
			dr.Close();
			DBClass.CloseConnection();
			return Validity ? 1 : 0;
		}

		public string Model
		{
			get { return _Model; }
			set { _Model = value; }
		}
		public string Spec
		{
			get { return _Spec; }
			set { _Spec = value; }
		}
		public string Color
		{
			get { return _Color; }
			set { _Color = value; }
		}
		public string UnitName
		{
			get { return _UnitName; }
			set { _UnitName = value; }
		}
		public string Memo
		{
			get { return _Memo; }
			set { _Memo = value; }
		}
		/// <summary>
		/// 供货单位（0 为无）
		/// </summary>
		public int CustomerID
		{
			get { return _CustomerID; }
			set { _CustomerID = value; }
		}
		public double Price
		{
			get { return _Price; }
			set { _Price = value; }
		}
		public double AllMoney
		{
			get { return _AllMoney; }
			set { _AllMoney = value; }
		}
		public int GoodsType
		{
			get { return _GoodsType; }
			set { _GoodsType = value; }
		}
		public int PutinType
		{
			get { return _PutinType; }
			set { _PutinType = value; }
		}
	}
}
