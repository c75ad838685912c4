/*
 * Reads and writes rows of the tEquipmentsDoc table through a Database helper, with one string
 * property per column. DataList copies the first matching row into the properties, and EditSheet
 * and NewSheet build their SQL text from those same properties, so callers load or set them first.
 * DelSheet leaves the row in place and sets its Status to 4. BindComBox and BindEComBox fill
 * drop-down lists from tDepartment and from tBaseData rows with DataType 25, and GetPages returns
 * one page of 15 rows.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using ZDClass;
using System.Data.SqlClient;
using Sentinel;


namespace Com.Beldador.Storage
{
	public class TPdEquipments:TBaseProduce
	{
		private Database db = new Database();
		
		private string _AddWay;
		private string _DeptID;
		private string _EqName;
		private string _EqNo;
		private string _EqType;
		private string _Manger;
		private string _Memo;
		private string _Place;
		private string _ProAbility;
		private string _ProUnit;
		private string _Status;
		private string _sValue;
		private string _tType;
		private string _UseMonth;
		private string _UseStatus;

		/// <summary>
		/// Doubles each single quote so a value can sit inside a '...' SQL literal, e.g. O'Neil
		/// becomes O''Neil; null stays null, and concatenating null gives empty text.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public void BindComBox(DropDownList ddl)
		{
			ddl.DataSource = db.SelectDataBase("SELECT * FROM tDepartment");
			ddl.DataTextField = "DeptName";
			ddl.DataValueField ="DeptID";
			ddl.DataBind();
		}

		public void BindEComBox(DropDownList ddl)
		{
			// Both the text and the value come from DataValue, so the selected value is the
			// displayed text itself.
			ddl.DataSource = db.SelectDataBase("SELECT * FROM tBaseData where DataType=25");
			ddl.DataTextField = "DataValue";
			ddl.DataValueField ="DataValue";
			ddl.DataBind();
		}

		public void DataList(string SheetID)
		{
			// EqID is compared as a quoted literal; only the first row is used, and indexing dv[0]
			// throws when nothing matches.
			DataView dv = new DataView(db.SelectDataBase("select * from tEquipmentsDoc where EqID = '" + SqlText(SheetID) + "'").Tables[0]);
			EqNo = dv[0]["EqNo"].ToString();			
			EqName = dv[0]["EqName"].ToString();	
			EqType = dv[0]["EqType"].ToString();
			tType = dv[0]["tType"].ToString();
			DeptID = dv[0]["DeptID"].ToString();
			AddWay = dv[0]["AddWay"].ToString();	
			UseStatus = dv[0]["UseStatus"].ToString();
			Place = dv[0]["Place"].ToString();
			sValue = dv[0]["sValue"].ToString();
			UseMonth = dv[0]["UseMonth"].ToString();
			ProUnit = dv[0]["ProUnit"].ToString();
			ProAbility = dv[0]["ProAbility"].ToString();
			Manger = dv[0]["Manger"].ToString();
			Status = dv[0]["Status"].ToString();
			Memo = dv[0]["Memo"].ToString();
		}

		public int DelSheet(string SheetID)
		{
			// The row is kept and its Status is set to 4; the result is whatever UpdateDataBase
			// returns.
			return db.UpdateDataBase("update tEquipmentsDoc set Status=4 where EqID = '" + SqlText(SheetID) + "'");
		}

		
		public int EditSheet(string SheetID)
		{
			// Every column is rewritten from the current properties, so a property left null is
			// stored as an empty string rather than left unchanged.
			return db.UpdateDataBase("UPDATE tEquipmentsDoc SET EqNo = '" + SqlText(EqNo) + "',EqName = '" + SqlText(EqName) + "',EqType = '" + SqlText(EqType) + "',tType = '" + SqlText(tType) + "',DeptID = '" + SqlText(DeptID) + "',AddWay = '" + SqlText(AddWay) + "',UseStatus = '" + SqlText(UseStatus) + "',Place = '" + SqlText(Place) + "',sValue = '" + SqlText(sValue) + "',UseMonth = '" + SqlText(UseMonth) + "',ProUnit = '" + SqlText(ProUnit) + "',ProAbility = '" + SqlText(ProAbility) + "',Status = '" + SqlText(Status) + "',Manger='"+SqlText(Manger)+"',Memo = '" + SqlText(Memo) + "' WHERE EqID = '" + SqlText(SheetID) + "'");
		}

		public string GetNewNo(string EmpID)
		{
			// The number comes from Tools.RowCountsDoc over tEquipmentsDoc, seeded with the sheet
			// code TGlobal.GetSheetCode gives for this employee; the overridden GetNewNO below
			// only returns "".
			return Tools.RowCountsDoc("tEquipmentsDoc","EqID","EqNo",TGlobal.GetSheetCode(EmpID,TGlobal.SheetNo_PdEquipments,false));
		}


		public override string GetNewNO()
		{
			return "";
		}

		public DataSet GetPages(string where,int CurrentPageIndex,out int pag)
		{
			// The where text is appended raw after "EqID<>0", so it must be empty or begin with
			// AND; DeptName is looked up per row by subquery, and the page size is fixed at 15.
			return db.ProcPages("select EqID,EqNo,EqName,EqType,tType,(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName,AddWay,UseStatus,Place,sValue,UseMonth,ProUnit,Manger,Status,Memo FROM tEquipmentsDoc A where EqID<>0 " + where,"EqID","",CurrentPageIndex,15,out pag);
		}
		
		public int NewSheet()
		{
			// The INSERT has no column list, so the values must match the table's column order
			// exactly; EqID is not supplied.
			return db.UpdateDataBase("INSERT INTO tEquipmentsDoc VALUES('" + SqlText(EqNo) + "','" + SqlText(EqName) + "','" + SqlText(EqType) + "','" + SqlText(tType) + "','" + SqlText(DeptID) + "','" + SqlText(AddWay) + "','" + SqlText(UseStatus) + "','"+SqlText(Place)+"','" + SqlText(sValue) + "','" + SqlText(UseMonth) + "','" + SqlText(ProUnit) +"','" +SqlText(ProAbility) + "','" + SqlText(Status) + "','"+SqlText(Manger)+"','" + SqlText(Memo)+"')");
		}
		
		/// <summary>
		/// Loads nothing and returns 0; DataList is what fills the properties.
		/// </summary>
		public override int Refurbish()
		{
			return 0;
		}

		public string AddWay
		{
			get{return _AddWay;}
			set{_AddWay = value;}
		}
		
		public string DeptID
		{
			get{return _DeptID;}
			set{_DeptID = value;}
		}
		
		public string EqName
		{
			get{return _EqName;}
			set{_EqName = value;}
		}
		
		public string EqNo
		{
			get{return _EqNo;}
			set{_EqNo = value;}
		}
		
		public string EqType
		{
			get{return _EqType;}
			set{_EqType = value;}
		}
		
		public string Manger
		{
			get{return _Manger;}
			set{_Manger = value;}
		}
		
		public string Memo
		{
			get{return _Memo;}
			set{_Memo = value;}
		}
		
		public string Place
		{
			get{return _Place;}
			set{_Place = value;}
		}
		
		public string ProAbility
		{
			get{return _ProAbility;}
			set{_ProAbility = value;}
		}
		
		public string ProUnit
		{
			get{return _ProUnit;}
			set{_ProUnit = value;}
		}
		
		public string Status
		{
			get{return _Status;}
			set{_Status = value;}
		}
		
		public string sValue
		{
			get{return _sValue;}
			set{_sValue = value;}
		}
		
		public string tType
		{
			get{return _tType;}
			set{_tType = value;}
		}
		
		public string UseMonth
		{
			get{return _UseMonth;}
			set{_UseMonth = value;}
		}
		
		public string UseStatus
		{
			get{return _UseStatus;}
			set{_UseStatus = value;}
		}
	}
}
