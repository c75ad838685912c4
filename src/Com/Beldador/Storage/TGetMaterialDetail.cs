/*
 * Reads and writes detail lines of a takeout bill in the tGetMaterialDetail table, using one
 * shared Database object. Values are built into SQL text: strings have their single quotes
 * doubled, and ID lists and numbers are parsed and then printed again in invariant culture.
 * AddMaterialDetail reads every value from the string properties, so set them before calling it.
 * AddDetail instead passes the copy to a stored procedure. The status methods query and update a
 * table named GetMaterialDetail.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// Summary description for TGetMaterialDetail.
	/// </summary>
	public class TGetMaterialDetail
	{
		/// <summary>
		/// One Database instance per object, used by every query and update below.
		/// </summary>
		Database db = new Database();

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string SqlText(string value)
		{
			// Null becomes an empty string, so the quotes the caller wraps around it give ''; a'b
			// becomes a''b.
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Rebuilds a comma-separated ID list from parsed longs, so " 3, 07" becomes "3,7".
		/// </summary>
		private static string SqlIdList(string value)
		{
			// A null value throws here; an empty or non-numeric part throws FormatException at
			// long.Parse.
			string[] parts = value.Split(',');
			for (int i = 0; i < parts.Length; i++)
				parts[i] = long.Parse(parts[i].Trim()).ToString(CultureInfo.InvariantCulture);
			return string.Join(",", parts);
		}

		private static string SqlNumber(string value)
		{
			// Null or blank input gives an unquoted SQL NULL, so the column is left empty instead
			// of holding 0.
			if (value == null || value.Trim().Length == 0) return "NULL";
			// NumberStyles.Float allows a sign, a point, an exponent and surrounding spaces, but
			// no thousands separator. Decimal keeps its scale, so " 12.50 " becomes "12.50". A
			// comma decimal throws.
			return decimal.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 获取出库单里明细
		/// </summary>
		/// <param name="where"></param>
		/// <returns></returns>
		public DataSet GetDetailPages(string where)
		{
			string strSQL="";
			strSQL+="SELECT GoodsID,GoodsCode,DetailID,GoodsName,Model,Spec,Price,OutNums,UnitName,AllMoney,CurStoreNums,GoodsType";//货品ID,代码,销售单业务ID,名称,型号,规格,价格,数量,单位,合计,现存量
			strSQL+=",(select ShortName from tCustomer where CustomerID=A.CustID)as Customer";//客户
			strSQL+=" FROM tGetMaterialDetail A WHERE BillOfTakeoutID=";
			// The where argument is taken as one bill ID number. A blank one gives "=NULL", which
			// matches no rows.
			return db.SelectDataBase(strSQL+SqlNumber(@where));
		}
		/// <summary>
		/// 复制销售单里的货品到出库单
		/// </summary>
		/// <param name="sID"></param>
		/// <param name="SheetID"></param>
		public void AddDetail(string sID,string SheetID)
		{
			// Throws before any database call if SheetID is not an integer.
			int BillOfTakeoutID=int.Parse(SheetID);
			
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] = db.MakeInParam("@sID",SqlDbType.VarChar,50,sID);
			parm[1] = db.MakeInParam("@SheetID",SqlDbType.Int,8,BillOfTakeoutID);
			
			try
			{
				db.RunProc(Database.GetDBFuncFullName("sp_AddDetailOfTakeout"),parm);
			}
			catch (Exception ex)
			{
				// Any failure from the procedure is rethrown with the original exception kept as
				// the inner exception.
				throw new Exception("存储过程执行错误!",ex);
			}
		}
		/// <summary>
		/// 获取货品删除出库单里的明细
		/// </summary>
		/// <param name="sID"></param>
		/// <returns></returns>
		public DataSet GetGoods(string sID)
		{
			// sID is a comma-separated list of goods IDs, checked by SqlIdList.
			return db.SelectDataBase("select * from tGoods where GoodsID in("+SqlIdList(sID)+")");
		}
		public DataSet GetMaterial(string DetailID)
		{
			return db.SelectDataBase("select * from tGetMaterialDetail where DetailID in ("+SqlIdList(DetailID)+")");
		}
		#region 设置单据状态
		public bool CheckMaterialStatus(string DetailID)
		{
			bool resultvalue=false;
			// Only the first returned row is read. Status "1" gives true; any other value, or no
			// row, gives false.
			DataView dv= new DataView(db.SelectDataBase("select Status from GetMaterialDetail where DetailID="+long.Parse(DetailID).ToString(CultureInfo.InvariantCulture)).Tables[0]);
			if(dv.Count>0)
			{
				resultvalue= dv[0]["Status"].ToString()=="1";
			}
			else
			{
				return resultvalue;
			}
			return resultvalue;
		}

		public void SetMaterialStatus(string DetailID)
		{
			// Runs the update through SelectDataBase and ignores its result; every ID in the list
			// is set to status 1.
			db.SelectDataBase("update GetMaterialDetail set Status=1 where DetailID in("+SqlIdList(DetailID)+")");
		}

		#endregion
		/// <summary>
		/// 添加
		/// </summary>
		/// <returns></returns>
		public int AddMaterialDetail()
		{
			// Column order must match the values below. Text columns are quoted after SqlText, and
			// numeric ones go through SqlNumber, so a blank property inserts NULL. Memo, pNo and
			// Status are not written.
			return db.UpdateDataBase("insert into tGetMaterialDetail(" +
				"BillOfTakeoutID," +
				"GoodsID," +
				"GoodsCode," +
				"GoodsName," +
				"Model," +
				"Spec," +
				"UnitName," +
				"CurStoreNums," +
				"Price," +
				"OutNums," +
				"AllMoney," +
				"GoodsType) values("
				+SqlNumber(BillOfTakeoutID)+","
				+SqlNumber(GoodsID)+",'"
				+SqlText(GoodsCode)+"','"
				+SqlText(GoodsName)+"','"
				+SqlText(Model)+"','"
				+SqlText(Spec)+"','"
				+SqlText(UnitName)+"',"
				+SqlNumber(CurStoreNums)+","
				+SqlNumber(Price)+","
				+SqlNumber(OutNums)+","
				+SqlNumber(AllMoney)+","
				+SqlNumber(GoodsType)+")");
		}
		/// <summary>
		///更新领料单中的明细 
		/// </summary>
		/// <param name="DetailID"></param>
		/// <returns></returns>
		public int UpdateSheetDetail(string pNo,decimal Num,string Money,string DetailID)
		{
			// Money goes through SqlNumber, so a blank value sets AllMoney to NULL; DetailID must
			// parse as a long.
			return db.UpdateDataBase("update tGetMaterialDetail set pNo='"+SqlText(pNo)+"',OutNums = "+Num+",AllMoney = "+SqlNumber(Money)+" where DetailID = "+long.Parse(DetailID).ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// 删除领料单中的指定明细
		/// </summary>
		/// <returns></returns>
		public void DeltGetMaterialDetail(string DetailID)
		{
			// Deletes a single row; DetailID must parse as a long, otherwise nothing is sent.
			db.UpdateDataBase("delete from tGetMaterialDetail where DetailID="+long.Parse(DetailID).ToString(CultureInfo.InvariantCulture));
		}
		#region 属性和变量定义
		/// <summary>
		/// Each property holds the raw string value; numeric ones are only parsed when
		/// AddMaterialDetail builds its SQL.
		/// </summary>
		private string _AllMoney;
		public string AllMoney
		{
			get
			{
				return _AllMoney;
			}
			set
			{
				_AllMoney = value;
			}
		}
		private string _BillOfTakeoutID;
		public string BillOfTakeoutID
		{
			get
			{
				return _BillOfTakeoutID;
			}
			set
			{
				_BillOfTakeoutID = value;
			}
		}
		private string _CurStoreNums;
		public string CurStoreNums
		{
			get
			{
				return _CurStoreNums;
			}
			set
			{
				_CurStoreNums = value;
			}
		}
		private string _GoodsCode;
		public string GoodsCode
		{
			get
			{
				return _GoodsCode;
			}
			set
			{
				_GoodsCode = value;
			}
		}
		private string _GoodsID;
		public string GoodsID
		{
			get
			{
				return _GoodsID;
			}
			set
			{
				_GoodsID = value;
			}
		}
		private string _GoodsName;
		public string GoodsName
		{
			get
			{
				return _GoodsName;
			}
			set
			{
				_GoodsName = value;
			}
		}
		private string _GoodsType;
		public string GoodsType
		{
			get
			{
				return _GoodsType;
			}
			set
			{
				 _GoodsType = value;
			}
		}
		private string _Memo;
		public string Memo
		{
			get
			{
				return _Memo;
			}
			set
			{
				_Memo = value;
			}
		}
		private string _Model;
		public string Model
		{
			get
			{
				return _Model;
			}
			set
			{
				 _Model = value;
			}
		}
		private string _OutNums;
		public string OutNums
		{
			get
			{
				return _OutNums;
			}
			set
			{
				_OutNums = value;
			}
		}
		private string _pNo;
		public string pNo
		{
			get
			{
				return _pNo;
			}
			set
			{
				_pNo = value;
			}
		}
		private string _Price;
		public string Price
		{
			get
			{
				return _Price;
			}
			set
			{
				 _Price = value;
			}
		}
		private string _Spec;
		public string Spec
		{
			get
			{
				return _Spec;
			}
			set
			{
				 _Spec = value;
			}
		}
		private string _Status;
		public string Status
		{
			get
			{
				return _Status;
			}
			set
			{
				_Status = value;
			}
		}
		private string _UnitName;
		public string UnitName
		{
			get
			{
				return _UnitName;
			}
			set
			{
				 _UnitName = value;
			}
		}
		#endregion
	}
}
