using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 货品档案（tGoods）：原材料、半成品、产品、配件、易耗品，由 GoodsType 区分
	/// </summary>
	public class TProduct : TBaseObject
	{
		private string _Name = "";
		private string _SpecName = "";
		private string _UnitName = "";
		private int _UnitID;
		private int _GoodsType;
		private struProductStoreNums _StoreNums;

		public TProduct()
		{
			TableName = "tGoods";
			IDColumnName = "GoodsID";
			SortString = "GoodsCode";
		}

		public TProduct(int GoodsID) : this()
		{
			ID = GoodsID;
			Refurbish();
		}

		public override int Refurbish()
		{
			try
			{
				SqlDataReader dr = getObjInfo();
				if (dr.Read())
				{
					_Name = dr["GoodsName"].ToString();
					_SpecName = dr["Spec"].ToString();
					_UnitName = dr["UnitName"].ToString();
					_UnitID = ToInt(dr["UnitID"]);
					_GoodsType = ToInt(dr["GoodsType"]);
					_StoreNums.CurStoreNums = ToDouble(dr["CurStoreNums"]);
					_StoreNums.LowStoreCount = ToDouble(dr["LowStoreCount"]);
					_StoreNums.UpperStoreCount = ToDouble(dr["UpperStoreCount"]);
					_StoreNums.LowSellCount = ToDouble(dr["LowSellCount"]);
					_StoreNums.UpperSellCount = ToDouble(dr["UpperSellCount"]);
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

		private static double ToDouble(object o)
		{
			return o == null || o == DBNull.Value || o.ToString() == "" ? 0 : Convert.ToDouble(o);
		}

		/// <summary>
		/// 货品在某仓库中按批号的结存（入库明细减出库明细），第一列为批号
		/// </summary>
		public DataSet GetStoreNums(int StoreHouseID)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append("select BatchNO,sum(Nums) as StoreNums from (");
			sql.Append("select isnull(d.BatchNO,'') as BatchNO,d.Nums from tDetailOfPutin d join tBillOfPutin b on d.BillOfPutinID=b.BillOfPutinID");
			sql.Append(" where d.GoodsID=" + ID + " and b.StoreHouseID=" + StoreHouseID);
			sql.Append(" union all ");
			sql.Append("select isnull(d.pNo,'') as BatchNO,-d.OutNums as Nums from tDetailOfTakeout d join tBillOfTakeout b on d.BillOfTakeoutID=b.BillOfTakeoutID");
			sql.Append(" where d.GoodsID=" + ID + " and b.StoreHouseID=" + StoreHouseID);
			sql.Append(") t group by BatchNO having sum(Nums)>0 order by BatchNO");
			return DBClass.dataSetQuery(sql.ToString());
		}

		/// <summary>
		/// 销售预警：库存量低于销售下限或高于销售上限（上限为0表示不限）的货品
		/// </summary>
		public DataSet WaringForSell(int CurPage, ref int RecordCount, ref int MaxPage)
		{
			string sql = "select GoodsID,GoodsCode,GoodsName,Model,Spec,UnitName,CurStoreNums,LowSellCount,UpperSellCount,"
				+ "case when CurStoreNums<LowSellCount then '低于下限' else '高于上限' end as WaringType"
				+ " from tGoods where DelFlag=1 and (CurStoreNums<LowSellCount or (UpperSellCount>0 and CurStoreNums>UpperSellCount))";
			return DBClass.procedurePageQuery(sql, "GoodsID", "GoodsCode", CurPage, TGlobal.PAGESIZE, ref RecordCount, ref MaxPage);
		}

		/// <summary>
		/// 货品的单位换算（tUnitConversion，主单位 UnitID 换算为 ConvUnitID）
		/// </summary>
		public DataSet GoodsUnit(int UnitID, int GoodsID)
		{
			return DBClass.dataSetQuery("select b.ConvID,a.UnitName,b.Nums from tUnit a,tUnitConversion b where b.UnitID=" + UnitID + " and b.GoodID=" + GoodsID + " and a.UnitID=b.ConvUnitID");
		}

		/// <summary>
		/// 按条件读取货品（用于设置价格折扣）
		/// </summary>
		public SqlDataReader GetRate(string WhereStr)
		{
			return DBClass.Query("select GoodsID,GoodsCode,GoodsName,Spec,Model,UnitName,Price from tGoods where " + WhereStr);
		}

		/// <summary>
		/// 货品列表（分页）：类别（含下级）、编号、名称、型号、规格、套件/组件（"none" 或空为不限）
		/// </summary>
		public DataSet getList(int pGoodsTypeID, string pGoodsNO, string pGoodsName, int pModelID, int pSpecID, string pType, int pCurPage, out int pRecNums, out int pRecPages)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append("select GoodsID,GoodsCode,GoodsName,Model,Spec,Color,UnitName,case procType when 0 then '套件' when 1 then '组件' end as procType,CurStoreNums,Price,BuyPrice,Memo from tGoods where DelFlag=1 and GoodsType=" + _GoodsType);
			if (pGoodsTypeID > 0)
			{
				string classes = DBClass.QueryScalar("select " + TGlobal.GetDBFuncFullName("fnGetClassStr(" + pGoodsTypeID + "," + _GoodsType + ")"));
				sql.Append(" and GoodsTypeID in (" + (classes == "" ? pGoodsTypeID.ToString() : classes) + ")");
			}
			if (pGoodsNO != null && pGoodsNO != "")
				sql.Append(" and GoodsCode like '%" + pGoodsNO.Replace("'", "''") + "%'");
			if (pGoodsName != null && pGoodsName != "")
				sql.Append(" and GoodsName like '%" + pGoodsName.Replace("'", "''") + "%'");
			if (pModelID > 0)
				sql.Append(" and ModelID=" + pModelID);
			if (pSpecID > 0)
				sql.Append(" and SpecID=" + pSpecID);
			int procType;
			if (int.TryParse(pType, out procType))
				sql.Append(" and procType=" + procType);
			return getListProcPage(sql.ToString(), "GoodsID", pCurPage, TGlobal.PAGESIZE, out pRecNums, out pRecPages);
		}

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public string SpecName
		{
			get { return _SpecName; }
			set { _SpecName = value; }
		}
		public string UnitName
		{
			get { return _UnitName; }
			set { _UnitName = value; }
		}
		public int UnitID
		{
			get { return _UnitID; }
			set { _UnitID = value; }
		}
		/// <summary>
		/// 货品类型：0 原材料，1 半成品，2 产品，3 配件，4 易耗品
		/// </summary>
		public int GoodsType
		{
			get { return _GoodsType; }
			set { _GoodsType = value; }
		}
		/// <summary>
		/// 库存量及上下限
		/// </summary>
		public struProductStoreNums StoreNums
		{
			get { return _StoreNums; }
		}
	}

	/// <summary>
	/// 货品类别（tBaseDataTree，DataType 为货品类型）
	/// </summary>
	public class TGoodsType : TTreeBaseData
	{
		private int _GoodsType;

		public TGoodsType(int ClassID, int GoodsType)
		{
			TableName = "tBaseDataTree";
			IDColumnName = "DataID";
			ID = ClassID;
			_GoodsType = GoodsType;
			Refurbish();
		}

		public override int Refurbish()
		{
			SqlDataReader dr = getObjInfo();
			Validity = dr.Read();
			if (Validity)
			{
				DataValue = dr["DataValue"].ToString();
				ParentID = dr["ParentDataID"].ToString().Equals("") ? 0 : long.Parse(dr["ParentDataID"].ToString());
			}
			dr.Close();
			DBClass.CloseConnection();
			return Validity ? 1 : 0;
		}

		/// <summary>
		/// 类别的全名（从根到本类别）
		/// </summary>
		public string GetTypeFullName()
		{
			return DBClass.QueryScalar("select " + TGlobal.GetDBFuncFullName("fnGetParentClassStr(" + ID + "," + _GoodsType + ")"));
		}
	}
}
