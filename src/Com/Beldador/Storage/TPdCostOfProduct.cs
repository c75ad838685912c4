/*
 * Production-cost sheet entity: it pages cost sheets and production plans, runs stored procedures
 * that return a product's cost breakdown, and saves or reloads one cost sheet in tCostOfProduct.
 * PdCost fills the cost properties from sp_CostOfProduct for a product number, while CostSheet,
 * StatMan, StatDate, SaleTime and Memo are not filled there and come from the caller before
 * SaveCost inserts the row. SaveCost and GetStatDataList use the same column mapping in opposite
 * directions: Material to CostMaterial, Calc to PayPerson, Eq to MakePay, AllCost to CostTotal,
 * Sale to SaleTotal and Cost to SaleBenifit. Values are held as strings and turned into SQL
 * literals only when saved.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Com.Beldador.Storage;
using ZDClass;

namespace Com.Beldador.Storage
{
	public class TPdCostOfProduct: TBaseProduce
	{
		public TPdCostOfProduct()
		{
		}
		public static DataSet Dsprint=null;
		private string _CostSheet;

		public string CostSheet
		{
			get{return _CostSheet;}
			set{_CostSheet=value;}
		}
		private string _SheetNo;

		public string SheetNo
		{
			get{return _SheetNo;}
			set{_SheetNo=value;}
		}
		private string _pNo;

		public string pNo
		{
			get{return _pNo;}
			set{_pNo=value;}
		}
		private string _Material;

		public string Material
		{
			get{return _Material;}
			set{_Material=value;}
		}
		private string _Material1;

		public string Material1
		{
			get{return _Material1;}
			set{_Material1=value;}
		}
		private string _Material2;

		public string Material2
		{
			get{return _Material2;}
			set{_Material2=value;}
		}
		private string _Material3;

		public string Material3
		{
			get{return _Material3;}
			set{_Material3=value;}
		}
		private string _Calc;

		public string Calc
		{
			get{return _Calc;}
			set{_Calc=value;}
		}
		private string _Eq;

		public string Eq
		{
			get{return _Eq;}
			set{_Eq=value;}
		}
		private string _AllCost;

		public string AllCost
		{
			get{return _AllCost;}
			set{_AllCost=value;}
		}
		private string _Sale;

		public string Sale
		{
			get{return _Sale;}
			set{_Sale=value;}
		}
		private string _Cost;

		public string Cost
		{
			get{return _Cost;}
			set{_Cost=value;}
		}
		private string _SaleTime;

		public string SaleTime
		{
			get{return _SaleTime;}
			set{_SaleTime=value;}
		}
		private string _StatMan;

		public string StatMan
		{
			get{return _StatMan;}
			set{_StatMan=value;}
		}
		private string _StatDate;

		public string StatDate
		{
			get{return _StatDate;}
			set{_StatDate=value;}
		}
		private string _Memo;

		public string Memo
		{
			get{return _Memo;}
			set{_Memo=value;}
		}

		private string _SalepNo;

		public string SalepNo
		{
			get{return _SalepNo;}
			set{_SalepNo=value;}
		}

		private Database db = new Database();
		
		#region 分页
		/// <summary>
		/// where is appended after 'SheetID&lt;&gt;0 ', so it has to start with a joiner, as in
		/// 'and PNO=...'; pages hold 15 rows, highest SheetID first, and pag returns the page
		/// count.
		/// </summary>
		public DataSet GetCostPages(string where,int CurrentPageIndex,out int pag)
		{
			return db.ProcPages("select SheetID,SheetNo,PNO,CostMaterial,PayPerson,MakePay,CostTotal,SaleTotal,SaleBenifit,"
				+"StatPerson,StatTime,SaleTime,Checkornot,CheckPerson,CheckTime,Memo from tCostOfProduct where SheetID<>0 "
				+where,"SheetID","SheetID desc",CurrentPageIndex ,15,out pag);
		}
		/// <summary>
		/// 产品资料
		/// </summary>
		/// <param name="CurrentPageIndex"></param>
		/// <param name="pag">总页数</param>
		/// <returns></returns>
		public DataSet GetPages(int CurrentPageIndex,out int pag)
		{
			return db.ProcPages("select SheetID,SheetNo,RecordTime,StartWorkTime,FinishWorkTime,"
				+"(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName,"
				+"PNO,CreatTablePerson,Status,CheckPerson,CheckDate,TotalMoney,Memo from tProductPlan A ","SheetID",
				"SheetID desc",CurrentPageIndex ,15,out pag);
		}

		public DataSet GetSerchPages(string where,int CurrentPageIndex,out int pag)
		{
			// where follows Status<>0 with no separating space, so it must begin with one, as in '
			// and DeptID=3'; plan rows with Status 0 are always left out.
			return db.ProcPages( "select SheetID,SheetNo,RecordTime,StartWorkTime,"+
				"FinishWorkTime,(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName,"+
				"PNO,CreatTablePerson,Status,CheckPerson,CheckDate,TotalMoney,Memo from tProductPlan A where Status<>0"+where,"SheetID","",CurrentPageIndex ,15,out pag);
		}
		#endregion

		public DataSet CostOfProductDetail(string pNo,string CostType)
		{
			// CostType is parsed before any database work, so non-numeric text throws
			// FormatException.
			int costType=int.Parse(CostType);
			SqlParameter[] parameters =
				{
					db.MakeInParam("@pNo",SqlDbType.VarChar,50,pNo),
					db.MakeInParam("@CostType",SqlDbType.Int,4,costType),
				};
			return db.dsRunProc(Database.GetDBFuncFullName("sp_CostOfProductDetail"),parameters);
		}

		public void PdCost(string pNo)
		{
			SqlDataReader dr=null;
			SqlParameter[] parameters =
				{
					db.MakeInParam("@pNo",SqlDbType.VarChar,50,pNo),
				};
			try
			{
				// Only the first row of the reader is used; if there is none, the indexer throws,
				// and the catch closes the reader and connection and rethrows the error wrapped in
				// an Exception.
				db.RunProc(Database.GetDBFuncFullName("sp_CostOfProduct"),parameters,out dr);
				dr.Read();
				this.pNo=dr["pNo"].ToString();
				Material1 = dr["Material1"].ToString();
				Material2 = dr["Material2"].ToString();
				Material3 = dr["Material3"].ToString();
				Material = dr["Material"].ToString();
				Calc = dr["Calc"].ToString();
				Eq = dr["Eq"].ToString();
				AllCost = dr["AllCost"].ToString();
				Sale = dr["Sale"].ToString();
				Cost = dr["Cost"].ToString();
				dr.Close();
				DBClass.CloseConnection();
			}
			catch(Exception exc)
			{
				dr.Close();
				DBClass.CloseConnection();
				throw new Exception("存储过程执行错误!",exc);
			}
		}

		public bool IspNo(string pNo)
		{
			// True when any cost sheet already exists for the product number; quotes in pNo are
			// doubled by SqlText first.
			DataView dw=new DataView(db.SelectDataBase("select * from tCostOfProduct where pNo='"+SqlText(pNo)+"'").Tables[0]);
			if (dw.Count==0)
			{
				return false;
			}
			else
				return true;
		}

		public int SaveCost()
		{
					// Text values pass through SqlText and numbers through SqlNum; an unset or
					// non-numeric Material, Material1 to Material3, Calc, Eq, AllCost, Sale or
					// Cost makes SqlNum throw before any SQL runs, and CostSheet is what fills the
					// SheetNo column.
					return db.UpdateDataBase("insert into tCostOfProduct(SheetNo,PNO,CostMaterial,CostMaterial1,CostMaterial2,CostMaterial3,PayPerson,MakePay,CostTotal,SaleTotal,SaleBenifit,StatPerson,StatTime,SaleTime,Memo)values('"
						+SqlText(CostSheet)+"','"+SqlText(pNo)+"',"+SqlNum(Material)+","+SqlNum(Material1)+","+SqlNum(Material2)+","+SqlNum(Material3)+","+SqlNum(Calc)+","+SqlNum(Eq)+","+SqlNum(AllCost)+","+SqlNum(Sale)+","+SqlNum(Cost)+",'"+SqlText(StatMan)+"','"+SqlText(StatDate)+"','"+SqlText(SaleTime)+"','"+SqlText(Memo)+"')");
		}

		private static string SqlText(string value)
		{
			// Doubles each single quote, so it's becomes it''s; null stays null, and concatenation
			// turns it into empty text, which gives '' in the SQL.
			return value==null?null:value.Replace("'","''");
		}

		private static string SqlNum(string value)
		{
			// Accepts a sign, a decimal point, an exponent and surrounding spaces in invariant
			// culture, then re-emits invariant text, so " 1.5e2 " becomes "150"; thousands
			// separators, null and empty input throw.
			return decimal.Parse(value,NumberStyles.Float,CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		///  返回SheetNo
		/// </summary>
		/// <param name="EmpID"></param>
		/// <returns></returns>
		public string GetSheetNo(string EmpID)
		{
			// The prefix comes from GetSheetCode for sheet type 29 without the year and is passed
			// to Tools.RowCounts together with the table, key and number column names.
			return Tools.RowCounts("tCostOfProduct","SheetID","SheetNo",TGlobal.GetSheetCode(EmpID,TGlobal.SheetNo_PdCostOfProduct1,false));
		}

		public void GetStatDataList(string SheetID)
		{
			// SheetID is parsed as a long first, so only a number reaches the SQL; if no row
			// matches, dv[0] throws.
			DataView dv=new DataView(db.SelectDataBase("select * from tCostOfProduct where SheetID="+long.Parse(SheetID).ToString(CultureInfo.InvariantCulture)).Tables[0]);
			SheetNo=dv[0]["SheetNo"].ToString();
			pNo=dv[0]["pNo"].ToString();
			Material1=dv[0]["CostMaterial1"].ToString();
			Material2=dv[0]["CostMaterial2"].ToString();
			Material3=dv[0]["CostMaterial3"].ToString();
			Material=dv[0]["CostMaterial"].ToString();
			Calc=dv[0]["PayPerson"].ToString();
			Eq=dv[0]["MakePay"].ToString();
			AllCost=dv[0]["CostTotal"].ToString();
			Sale=dv[0]["SaleTotal"].ToString();
			Cost=dv[0]["SaleBenifit"].ToString();
			StatDate=dv[0]["StatTime"].ToString();
			SaleTime=dv[0]["SaleTime"].ToString();
			Memo=dv[0]["Memo"].ToString();
			StatMan=dv[0]["StatPerson"].ToString();
		}
		public void GetSaleData(string SheetID)
		{
			// Loads a production plan's product number and check date into SalepNo and SaleTime,
			// and SaveCost later writes SaleTime into the cost sheet.
			DataView dv=new DataView(db.SelectDataBase("select pNo,CheckDate from tProductPlan where SheetID="+long.Parse(SheetID).ToString(CultureInfo.InvariantCulture)).Tables[0]);
			SalepNo=dv[0]["pNo"].ToString();
			SaleTime=dv[0]["CheckDate"].ToString();
		}

		#region 覆盖函数
		public override string GetNewNO()
		{
			// Returns null; numbers for this sheet come from GetSheetNo instead.
			return null;
		}
		
		public override int Refurbish()
		{
			// Reports 0 and changes nothing.
			return 0;
		}
		#endregion
	}
}
