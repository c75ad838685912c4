/*
 * Stores and reads purchase-application headers in the tBuyApply table, and looks up an employee's
 * company and department and a department's name. The public properties act as a buffer: a caller
 * fills them before AddSheet or UpdateSheet, and DataList fills them from one stored row, after
 * which GetDeptName can use the loaded DeptID. Every statement is built as SQL text and run
 * through the instance's Database object. String values pass through SqlText, while the date
 * properties are spliced in unchanged. Status links the methods: UpStatus sets it to 1, and
 * IsCheck and GetPages1 test for that value.
 */
using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 采购申请单
	/// </summary>
	public class TBuyApply :TBaseProduce
	{
		public TBuyApply()
		{
		}
        /// <summary>
        /// Each instance owns its own Database object, and every query in this class goes through
        /// it.
        /// </summary>
        private Database db = new Database();
        private string _SheetID;
        /// <summary>
        /// Static, so one DataSet is shared by every instance; this class only declares it.
        /// </summary>
        public static DataSet Dsprint = null;

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal, e.g. a'b
        /// becomes a''b. A null stays null, and string concatenation then adds nothing, so a null
        /// property is written as ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 采购申请单ID
        /// </summary>
        public string SheetID
        {
            get { return _SheetID; }
            set { _SheetID = value; }
        }

        private string _SheetNo;
        /// <summary>
        /// 采购申请单编码 
        /// </summary>
        public string SheetNo
        {
            get { return _SheetNo; }
            set { _SheetNo = value; }
        }

        private string _ApplyTime;
        /// <summary>
        /// 申请时间
        /// </summary>
        public string ApplyTime
        {
            get { return _ApplyTime; }
            set { _ApplyTime = value; }
        }

        private string _DeptID;
        /// <summary>
        /// 申请部门ID
        /// </summary>
        public string DeptID
        {
            get { return _DeptID; }
            set { _DeptID = value; }
        }

        private string _BuyReason;
        /// <summary>
        /// 采购原因
        /// </summary>
        public string BuyReason
        {
            get { return _BuyReason; }
            set { _BuyReason = value; }
        }

        private string _ApplyPerson;
        /// <summary>
        /// 申请人
        /// </summary>
        public string ApplyPerson
        {
            get { return _ApplyPerson; }
            set { _ApplyPerson = value; }
        }

        private string _TablePerson;
        /// <summary>
        /// 制单人
        /// </summary>
        public string TablePerson
        {
            get { return _TablePerson; }
            set { _TablePerson = value; }
        }

        private string _WriteDate;
        /// <summary>
        /// 填单时间(经办时间)
        /// </summary>
        public string WriteDate
        {
            get { return _WriteDate; }
            set { _WriteDate = value; }
        }

        /// <summary>
        /// Holds the Status column as text; the code treats "1" as checked.
        /// </summary>
        private string _Status;
        /// <summary>
        /// 是否审核
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private string _CheckPerson;
        /// <summary>
        /// 审核人
        /// </summary>
        public string CheckPerson
        {
            get { return _CheckPerson; }
            set { _CheckPerson = value; }
        }

        private string _CheckDate;
        /// <summary>
        /// 审核时间
        /// </summary>
        public string CheckDate
        {
            get { return _CheckDate; }
            set { _CheckDate = value; }
        }

        private string _TotalMoney;
        /// <summary>
        /// 申请金额合计
        /// </summary>
        public string TotalMoney
        {
            get { return _TotalMoney; }
            set { _TotalMoney = value; }
        }

        /// <summary>
        /// The literal text "null" is a sentinel: AddSheet and UpdateSheet write SQL NULL for it
        /// instead of a quoted string.
        /// </summary>
        private string _SupplierID;
        /// <summary>
        /// 供应商ID
        /// </summary>
        public string SupplierID
        {
            get { return _SupplierID; }
            set { _SupplierID = value; }
        }

        private string _SupplierName;
        /// <summary>
        /// 供应商名称
        /// </summary>
        public string SupplierName
        {
            get { return _SupplierName; }
            set { _SupplierName = value; }
        }

        private string _GetGoodsDate;
		/// <summary>
		/// 要货日期
		/// </summary>
        public string GetGoodsDate
        {
            get { return _GetGoodsDate; }
            set { _GetGoodsDate = value; }
        }

        private string _QcID;
		/// <summary>
		/// 指定质检
		/// </summary>
        public string QcID
        {
            get { return _QcID; }
            set { _QcID = value; }
        }

        private string _Memo;
		/// <summary>
		/// 备注
		/// </summary>
        public string Memo
        {
            get { return _Memo; }
            set { _Memo = value; }
        }

        /// <summary>
        /// 添加采购申请单
        /// </summary>
        /// <returns></returns>
        public int AddSheet()
        {
            // ApplyTime, WriteDate and GetGoodsDate are inserted without quotes, so each must
            // already be a complete SQL value such as a quoted date or null. The other fields are
            // quoted after SqlText. Status, CheckPerson, CheckTime and QcID are not written here,
            // and the return value is whatever UpdateDataBase reports.
            return db.UpdateDataBase("insert into tBuyApply(SheetNo,ApplyTime,DeptID,BuyReason,ApplyPerson,TablePerson,WriteTime,TotalMoney,SupplierID,SupplierName,GetGoodsDate,Memo)" +
                " values('"
                + SqlText(this.SheetNo) + "',"
                + this.ApplyTime + ",'"
                + SqlText(this.DeptID) + "','"
                + SqlText(this.BuyReason) + "','"
                + SqlText(this.ApplyPerson) + "','"
                + SqlText(this.TablePerson) + "',"
                + this.WriteDate + ",'"
                + SqlText(this.TotalMoney) + "',"
                + (this.SupplierID == "null" ? "null" : "'" + SqlText(this.SupplierID) + "'") + ",'"
                + SqlText(this.SupplierName) + "',"
                + this.GetGoodsDate + ",'"
                + SqlText(this.Memo) + "')");
        }

        /// <summary>
        /// 修改采购申请单
        /// </summary>
        /// <param name="SheetID">sheetid</param>
        /// <returns></returns>
        public int UpdateSheet(string SheetID)
        {
            // Rewrites the editable fields of the row whose SheetID matches the argument, not the
            // SheetID property. Here ApplyTime is placed inside quotes, so it must be bare date
            // text, while GetGoodsDate is placed raw and must be a SQL value such as a quoted date
            // or null. SheetNo and WriteTime are left unchanged.
            return db.UpdateDataBase("update tBuyApply set ApplyTime = '" + this.ApplyTime +
                "',DeptID        = '" + SqlText(this.DeptID) +
                "',BuyReason      = '" + SqlText(this.BuyReason) +
                "',ApplyPerson   = '" + SqlText(this.ApplyPerson) +
                "',TablePerson   = '" + SqlText(this.TablePerson) +
                "',TotalMoney    = '" + SqlText(this.TotalMoney) +
                "',SupplierID    = " + (this.SupplierID == "null" ? "null" : "'" + SqlText(this.SupplierID) + "'") +
                ",SupplierName  = '" + SqlText(this.SupplierName) +
                "',GetGoodsDate  = " + this.GetGoodsDate +
                " ,Memo          = '" + SqlText(this.Memo) +
                "' where SheetID = '" + SqlText(SheetID) + "'");
        }

        /// <summary>
        /// 采购申请单内容
        /// </summary>
        /// <param name="SheetID">采购申请单ID</param>
        public void DataList(string SheetID)
        {
            // Loads one header row and copies each column into the properties. dvTemp[0] throws if
            // no row matches, and DBNull columns become empty strings through ToString.
            DataView dvTemp = new DataView(db.SelectDataBase("select * from tBuyApply WHERE SheetID='" + SqlText(SheetID) + "'").Tables[0]);

            this.SheetID = dvTemp[0]["SheetID"].ToString();
            this.DeptID = dvTemp[0]["DeptID"].ToString();
            this.SheetNo = dvTemp[0]["SheetNo"].ToString();
            this.ApplyTime = dvTemp[0]["ApplyTime"].ToString();
            this.BuyReason = dvTemp[0]["BuyReason"].ToString();
            this.ApplyPerson = dvTemp[0]["ApplyPerson"].ToString();
            this.TablePerson = dvTemp[0]["TablePerson"].ToString();
            // Column and property names differ here: WriteTime feeds WriteDate, and CheckTime
            // feeds CheckDate.
            this.WriteDate = dvTemp[0]["WriteTime"].ToString();
            this.Status = dvTemp[0]["Status"].ToString();
            this.CheckPerson = dvTemp[0]["CheckPerson"].ToString();
            this.CheckDate = dvTemp[0]["CheckTime"].ToString();
            this.TotalMoney = dvTemp[0]["TotalMoney"].ToString();
            this.SupplierID = dvTemp[0]["SupplierID"].ToString();
            this.SupplierName = dvTemp[0]["SupplierName"].ToString();
            this.GetGoodsDate = dvTemp[0]["GetGoodsDate"].ToString();
            this.QcID = dvTemp[0]["QcID"].ToString();
            this.Memo = dvTemp[0]["Memo"].ToString();
        }


        /// <summary>
        /// 获得指定填单日期的采购申请单
        /// </summary>
        /// <param name="sToDay">填单日期</param>
        /// <returns></returns>
        public DataSet GetCurSheet(DateTime sToDay)
        {
            // The department name comes from a correlated subquery on tDepartment. sToDay becomes
            // text through DateTime.ToString under the current culture, with the time of day
            // included, and only rows whose WriteTime equals that value are returned.
            return db.SelectDataBase("select SheetNo,SheetID,ApplyTime,BuyReason"+
                ",(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName"+
                ",ApplyPerson,TablePerson,WriteTime,CheckPerson,CheckTime,TotalMoney"+
                ",Status,Memo from tBuyApply A where WriteTime='"+sToDay+"'" );
        }

        /// <summary>
        /// 获得采购申请单(分页)
        /// </summary>
        /// <returns></returns>
        public DataSet GetPages(int CurrentPageIndex, out int pag)
        {
            // Uses the same column list as GetCurSheet and hands it to ProcPages with SheetID as
            // the key, SheetNo descending as the order, CurrentPageIndex and 15 per page; pag is
            // filled by ProcPages.
            return db.ProcPages("select SheetNo,SheetID,ApplyTime,BuyReason"
                + ",(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName"
                + ",ApplyPerson,TablePerson,WriteTime,CheckPerson,CheckTime,TotalMoney"
                + ",Status,Memo from tBuyApply A", "SheetID", "SheetNo desc", CurrentPageIndex, 15,
                out pag);
        }

        /// <summary>
        /// 获得已审核的采购申请单(分页)
        /// </summary>
        /// <returns></returns>
        public DataSet GetPages1(int CurrentPageIndex, out int pag)
        {
            // Adds Status = 1, the value UpStatus writes, so only checked sheets are listed.
            return db.ProcPages("select SheetNo,SheetID,ApplyTime,BuyReason"
                + ",(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName"
                + ",ApplyPerson,TablePerson,WriteTime,CheckPerson,CheckTime,TotalMoney"
                + ",Status,Memo from tBuyApply A where Status = 1", "SheetID", "SheetNo desc", CurrentPageIndex, 15,
                out pag);
        }


        /// <summary>
        /// 获得采购部分资料
        /// </summary>
        /// <param name="where"></param>
        /// <param name="CurrentPageIndex"></param>
        /// <param name="pag"></param>
        /// <returns></returns>
        public DataSet GetSerchPages(string where, int CurrentPageIndex, out int pag)
        {
            // where is appended directly after SheetID<>0 with no joining word, so it must start
            // with AND or OR, e.g. " and DeptID=5". An empty string lists every sheet with a
            // nonzero SheetID. No order string is passed.
            return db.ProcPages("select SheetNo,SheetID,ApplyTime,BuyReason"
                + ",(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName"
                + ",ApplyPerson,TablePerson,WriteTime,CheckPerson,CheckTime,TotalMoney"
                + ",Status,Memo from tBuyApply A where SheetID<>0 "+  where , "SheetID", "", CurrentPageIndex, 15, out pag);
        }

        /// <summary>
        /// 获取表头单据ID
        /// </summary>
        /// <param name="SheetNo">采购申请单编码</param>
        /// <returns>string SheetID 单据ID</returns>
        public string GetSheetID(string SheetNo)
        {
            // Returns the SheetID of the first row with this SheetNo and throws when none matches.
            DataView dvTemp = new DataView(db.SelectDataBase(
                "select * from tBuyApply where SheetNo = '" + SqlText(SheetNo) + "'").Tables[0]);
            return dvTemp[0]["SheetID"].ToString();
        }

        /// <summary>
        /// 删除采购申请单
        /// </summary>
        /// <param name="SheetID">采购申请单ID</param>
        /// <returns></returns>
        public int DelSheet(string SheetID)
        {
            // Detail rows are removed before the header. A result of 0, meaning no details
            // existed, still proceeds to the header delete. A negative result returns -1 and
            // leaves the header in place.
            if (db.UpdateDataBase("delete from tBuyApplyDetail where SheetID = '" + SqlText(SheetID) + "'") >= 0)
            {
                return db.UpdateDataBase("delete from tBuyApply where SheetID = '" + SqlText(SheetID) + "'");
            }
            else
            {
                return -1;
            }
        }

        /// <SUMMARY>
        /// 取得要存储的单据编码
        /// </SUMMARY>
        /// <returns></returns>
        public override string GetNewNO()
        {
            return null;
        }


        /// <SUMMARY>
        /// 单据审核
        /// </SUMMARY>
        /// <param name="CheckMan">审核人</param>
        public void UpStatus(string CheckMan, string SheetID)
        {
            // Marks the sheet as checked by setting Status=1 and the checker's name, with
            // CheckTime taken from DateTime.Now as current-culture text.
            db.UpdateDataBase("update tBuyApply set Status=1,CheckPerson='"
                + SqlText(CheckMan) + "',CheckTime='" + System.DateTime.Now + "' where SheetID = '"
                + SqlText(SheetID) + "'");
        }

        public string GetCompID(string EmpID)
        {
            // An empty EmpID skips the query and returns "". A known EmpID returns the first
            // matching CompID, and an unknown one throws at dvTemp[0].
            if (EmpID != "")
            {
                DataView dvTemp = new DataView(db.SelectDataBase(
                    "select CompID from tCompanyEmployee where EmpID ='" + SqlText(EmpID) + "'").Tables[0]);
                return dvTemp[0]["CompID"].ToString();
            }
            return "";
        }

        public DataSet GetDept(string CompID)
        {
            return db.SelectDataBase("select * from tDepartment where CompID='" + SqlText(CompID) + "'");
        }

        public string GetDeptID(string EmpID)
        {
            // Works like GetCompID but returns the employee's DeptID.
            if (EmpID != "")
            {
                DataView dvTemp = new DataView(db.SelectDataBase(
                    "select DeptID from tCompanyEmployee where EmpID ='" + SqlText(EmpID) + "'").Tables[0]);
                return dvTemp[0]["DeptID"].ToString();
            }
            return "";
        }

        public string GetDeptName()
        {
            // Uses the DeptID property, which is set directly or by DataList. The value is placed
            // unquoted, so it must be numeric text. An unknown DeptID throws at dvTemp[0].
            if (DeptID != "")
            {
                DataView dvTemp = new DataView(db.SelectDataBase(
                    "select DeptName from tDepartment where DeptID=" + DeptID).Tables[0]);
                return dvTemp[0]["DeptName"].ToString();
            }
            return "";
        }

        public bool IsCheck(string SheetID)
        {
            DataView dvTemp = new DataView(db.SelectDataBase(
                    "select status from tBuyApply where SheetID = '" + SqlText(SheetID) + "'").Tables[0]);
            // Returns true only when the status text is exactly "1". NULL reads as "" and gives
            // false, and a missing sheet throws.
            return dvTemp[0]["status"].ToString() == "1";
        }

        public string GetSheetNo(string EmpID)
        {
            // Delegates numbering to Tools.RowCounts, passing the table, its key and number
            // columns, and the code TGlobal.GetSheetCode returns for this employee and the
            // purchase-application sheet type.
            return Tools.RowCounts("tBuyApply", "SheetID", "SheetNo", TGlobal.GetSheetCode(EmpID, TGlobal.SheetNo_BuyApply, false));
        }

        public override int Refurbish()
        {
            return 0;
        }
    }
}
