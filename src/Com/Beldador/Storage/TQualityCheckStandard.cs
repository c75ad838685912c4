/*
 * Reads and writes rows of tQuantityCheckstandard through a ZDClass.Database, holding one record's
 * fields in CheckProject, CheckStandard, Memo and PareID. DataList fills these properties from a
 * row. EditSheet and NewSheet write the current property values back, so callers set or load the
 * properties before saving. Every string placed in SQL text goes through SqlText first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// TQualityCheckStandard 的摘要说明。
	/// </summary>
	public class TQualityCheckStandard:TBaseQualityCheck
	{
		private string _CheckProject ;
		private string _CheckStandard ;
		private string _Memo ;
		private string _PareID ;
		public ZDClass.Database db = new ZDClass.Database();

		/// <summary>
		/// Doubles each single quote so the value stays inside its quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null passes through as null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public void DataList(string SheetID)
		{
			DataView dataView;
			dataView = new DataView(db.SelectDataBase("select * from tQuantityCheckstandard where ProjectID = '"+SqlText(SheetID)+"'").Tables[0]);
			// Assumes at least one matching row: with none, indexing row 0 throws. GoodsTypeID is
			// loaded into PareID.
			CheckProject = dataView[0]["CheckProject"].ToString();
			CheckStandard = dataView[0]["CheckStandard"].ToString();
			Memo = dataView[0]["Memo"].ToString();
			PareID = dataView[0]["GoodsTypeID"].ToString();
		}
	
		public int DelSheet(string SheetID)
		{
			return db.UpdateDataBase("delete from tQuantityCheckstandard where ProjectID = '" + SqlText(SheetID) + "'");
		}
		public int EditSheet(string SheetID)
		{
			return db.UpdateDataBase("UPDATE tQuantityCheckstandard SET GoodsTypeID = '"+SqlText(PareID)+"',CheckProject = '"+SqlText(CheckProject)+"',CheckStandard = '"+SqlText(CheckStandard)+"',Memo = '"+SqlText(Memo)+"' WHERE ProjectID ='"+SqlText(SheetID)+"'");
		}
		public string GetCheckProject()
		{
			// Returns the DataValue of the tree node PareID points to, or an empty string when
			// PareID is null, empty or matches no node.
			if(PareID!=null && PareID!="")
			{
				DataView dataView;
				dataView = new DataView(db.SelectDataBase("select * from tBaseDataTree where DataID='" + SqlText(PareID) + "'").Tables[0]);
				return dataView.Count > 0 ? dataView[0]["DataValue"].ToString() : "";
			}
			else return"";
		
		}
		public DataSet GetDataSet()
		{
			return db.SelectDataBase("select * from tBaseDataTree");
		}
		public override string GetNewNO()
		{
			return null;
		}
		public DataSet GetPages(bool pare,string ProjectID, int CurrentPageIndex , out int  pag )
		{
			// With pare true every standard is paged; otherwise only those whose GoodsTypeID
			// equals ProjectID. Both page 15 rows at a time keyed on ProjectID.
			if(pare)
			{
				return db.ProcPages("SELECT ProjectID,CheckProject,CheckStandard,Memo FROM tQuantityCheckstandard","ProjectID","",CurrentPageIndex , 15,out pag); 
			}
			return db.ProcPages("SELECT ProjectID,CheckProject,CheckStandard,Memo FROM tQuantityCheckstandard where GoodsTypeID='"+SqlText(ProjectID)+"'","ProjectID","",CurrentPageIndex , 15,out pag); 
		}
		public DataSet GetSerchPages(string where  , int CurrentPageIndex,out int pag )
		{
			// Prefix match on CheckProject; only quotes are escaped, so % or _ in where still act
			// as LIKE wildcards.
			return db.ProcPages("SELECT * FROM tQuantityCheckstandard WHERE CheckProject LIKE '"+SqlText(where)+"%'","ProjectID","",CurrentPageIndex , 15,out pag); 

		}
		public int IsChildTree(string ParentID)
		{
			DataView dataView;
			dataView = new DataView(db.SelectDataBase("select * from tQuantityCheckstandard where ParentID ='" + SqlText(ParentID) + "'").Tables[0]);
			return dataView.Count;
		}
		public int NewSheet()
		{
			// Values are positional, so their order must match the table's column order, with null
			// in the first column.
			return db.UpdateDataBase("INSERT INTO tQuantityCheckstandard VALUES(null,'"+SqlText(PareID)+"','"+SqlText(CheckProject)+"','"+SqlText(CheckStandard)+"','"+SqlText(Memo)+"')");
		}
		public override int Refurbish()
		{
			return 0;
		}
		public string CheckProject
		{
			get
			{
				return _CheckProject;
			}
			set
			{
				_CheckProject = value;
			}
		}
		public string CheckStandard
		{
			get
			{
				return _CheckStandard;
			}
			set
			{
				_CheckStandard = value;
			}
		}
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
		public string PareID
		{
			get
			{
				return _PareID;
			}
			set
			{
				_PareID = value;
			}
		}
		
		
	}
}
