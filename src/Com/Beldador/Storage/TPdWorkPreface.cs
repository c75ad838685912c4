/*
 * Reads and writes process sheets in tWorkpreface, keyed by WorkID. DataList loads one row into
 * string properties, NewSheet inserts them and EditSheet writes them back to a given WorkID, with
 * every text value escaped by SqlText and quoted. EqID accepts the literal text "null" to store a
 * database NULL. GetNewNo builds the next WorkNo, and GetPages and GetSerchPages return 15-row
 * pages.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// Summary description for TPdWorkPreface.
	/// </summary>
	public class TPdWorkPreface:TBaseProduce
	{

		Database db = new Database();	
		public TPdWorkPreface()
		{
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string SqlText(string value)
		{
			// Doubling quotes keeps a value inside its SQL string literal; null becomes empty, so
			// a null property is stored as an empty string rather than NULL.
			return value == null ? "" : value.Replace("'", "''");
		}

		#region 属性

		private string _Conveyancetime;
		public string Conveyancetime
		{
			get{return _Conveyancetime;}
			set{_Conveyancetime = value;}
		}

		private string _EqID;
		public string EqID
		{
			get{return _EqID;}
			set{_EqID = value;}
		}

		private string _EqName;
		public string EqName
		{
			get{return _EqName;}
			set{_EqName = value;}
		}

		private string _Keywork;
		public string Keywork
		{
			get{return _Keywork;}
			set{_Keywork = value;}
		}

		private string _LineupTime;
		public string LineupTime
		{
			get{return _LineupTime;}
			set{_LineupTime = value;}
		}

		private string _Memo;
		public string Memo
		{
			get{return _Memo;}
			set{_Memo = value;}
		}

		private string _PreparTime;
		public string PreparTime
		{
			get{return _PreparTime;}
			set{_PreparTime = value;}
		}

		private string _ProcessTime;
		public string ProcessTime
		{
			get{return _ProcessTime;}
			set{_ProcessTime = value;}
		}

		private string _WaitTime;
		public string WaitTime
		{
			get{return _WaitTime;}
			set{_WaitTime = value;}
		}

		private string _WorkCenter;
		public string WorkCenter
		{
			get{return _WorkCenter;}
			set{_WorkCenter = value;}
		}

		private string _WorkName;
		public string WorkName
		{
			get{return _WorkName;}
			set{_WorkName = value;}
		}

		private string _WorkNo;
		public string WorkNo
		{
			get{return _WorkNo;}
			set{_WorkNo = value;}
		}
		#endregion

		/// <summary>
		/// 数据列表
		/// </summary>
		/// <param name="SheetID"></param>
		public void DataList(string SheetID)
		{
			// The ID is compared as quoted text. Only the first row is used, a missing row throws
			// at dv[0], and null columns become empty strings.
			DataSet ds = db.SelectDataBase("select * from tWorkpreface where WorkID = '"+SqlText(SheetID)+"'");
			DataView dv = new DataView(ds.Tables[0]);
			WorkNo= dv[0]["WorkNo"].ToString();
			WorkName= dv[0]["WorkName"].ToString();
			WorkCenter= dv[0]["WorkCenter"].ToString();
			LineupTime= dv[0]["LineupTime"].ToString();
			PreparTime= dv[0]["PreparTime"].ToString();
			WaitTime= dv[0]["WaitTime"].ToString();
			ProcessTime= dv[0]["ProcessTime"].ToString();
			Conveyancetime= dv[0]["Conveyancetime"].ToString();
			Keywork= dv[0]["Keywork"].ToString();
			EqID= dv[0]["EqID"].ToString();
			EqName= dv[0]["EqName"].ToString();
			Memo= dv[0]["Memo"].ToString();
		}

		/// <summary>
		/// 删除工序单
		/// </summary>
		/// <param name="SheetID"></param>
		/// <returns></returns>
		public int DelSheet(string SheetID)
		{
			// Deletes every row with this WorkID and touches no other table.
			return db.UpdateDataBase("delete from tWorkpreface where WorkID = '"+SqlText(SheetID)+"'");
		}

		/// <summary>
		/// 更新工序单
		/// </summary>
		/// <param name="SheetID"></param>
		/// <returns></returns>
		public int EditSheet(string SheetID)
		{
			// An EqID holding the text "null" is written as SQL NULL and any other value as a
			// quoted string, the same rule NewSheet uses. Every column is overwritten, so unset
			// properties are stored as empty strings.
			return db.UpdateDataBase("UPDATE tWorkpreface SET WorkNo = '"+SqlText(WorkNo)+
				"',WorkName = '"+SqlText(WorkName)+
				"',WorkCenter = '"+SqlText(WorkCenter)+
				"',LineupTime = '"+SqlText(LineupTime)+
				"',PreparTime = '"+SqlText(PreparTime)+
				"',WaitTime = '"+SqlText(WaitTime)+
				"',ProcessTime = '"+SqlText(ProcessTime)+
				"',Conveyancetime = '"+SqlText(Conveyancetime)+
				"',Keywork = '"+SqlText(Keywork)+
				"',EqID ="+(EqID == "null" ? "null" : "'"+SqlText(EqID)+"'")+
				",EqName = '"+SqlText(EqName)+
				"',Memo = '"+SqlText(Memo)+
				"' WHERE WorkID ='"+SqlText(SheetID)+"'");
		}

		/// <summary>
		/// 获取新的编号
		/// </summary>
		/// <param name="EmpID"></param>
		/// <returns></returns>
		public string GetNewNo(string EmpID)
		{
			// Uses Tools.RowCountsDoc with the code TGlobal.GetSheetCode builds for EmpID; the
			// GetNewNO override below returns an empty string instead.
			return Tools.RowCountsDoc("tWorkPreface", "WorkID", "WorkNo", TGlobal.GetSheetCode(EmpID,TGlobal.SheetNo_PdWorkPreface,false));
		}

        public override string GetNewNO()
        {
            return "";
        }
		/// <summary>
		/// 分页
		/// </summary>
		/// <param name="CurrentPageIndex"></param>
		/// <param name="pag"></param>
		/// <returns></returns>
		public DataSet GetPages(int CurrentPageIndex,out int pag)
		{
		   // Lists every process sheet, 15 per page, ordered by WorkNo descending.
		   return db.ProcPages("SELECT * FROM tWorkPreface","WorkID","WorkNo desc",CurrentPageIndex,15,out pag);
		}

		/// <summary>
		/// 搜索分页
		/// </summary>
		/// <param name="where"></param>
		/// <param name="CurrentPageIndex"></param>
		/// <param name="pag"></param>
		/// <returns></returns>
		public DataSet GetSerchPages(string where,int CurrentPageIndex,out int pag)
		{
			// where follows WorkID<>0, so it must be empty or begin with " and "; an empty sort
			// string is passed in place of an order.
			return db.ProcPages("SELECT * FROM tWorkPreface WHERE WorkID<>0 "+where,"WorkID","",CurrentPageIndex,15,out pag);
		}

		/// <summary>
		/// 新增工序单
		/// </summary>
		/// <returns></returns>
		public int NewSheet()
		{
			// The column order here must match the value order below; EqID follows the same "null"
			// rule as EditSheet.
			return db.UpdateDataBase("INSERT INTO tWorkpreface(" +
				"WorkNo," +
				"WorkName," +
				"WorkCenter," +
				"LineupTime," +
				"PreparTime," +
				"WaitTime," +
				"ProcessTime," +
				"Conveyancetime," +
				"Keywork," +
				"EqID," +
				"EqName," +
				"Memo) VALUES('"+SqlText(WorkNo)+"','"+SqlText(WorkName)+"','"+SqlText(WorkCenter)+"','"+SqlText(LineupTime)+"','"+SqlText(PreparTime)+"','"+SqlText(WaitTime)+
				"','"+SqlText(ProcessTime)+"','"+SqlText(Conveyancetime)+"','"+SqlText(Keywork)+"',"+(EqID == "null" ? "null" : "'"+SqlText(EqID)+"'")+",'"+SqlText(EqName)+"','"+SqlText(Memo)+"')");
		}

        public override int Refurbish()
        {
            return 0;
        }
	}
}
