/*
 * Reads and writes production plan sheets in tProductPlan and their detail rows in
 * tProductPlanDetail, and changes status codes on linked tOrder rows. Each instance owns a
 * Database helper. Most methods build SQL text by concatenation, passing free text through SqlText
 * and comma-separated id lists through SqlList. CreatePlan and CreatePdSendWorker instead call
 * stored procedures with typed parameters. The string properties act as a buffer: DataList fills
 * them from one row and AddSheet or UpdateSheet write them back, so set or load them before either
 * call. Single-row lookups index row 0 and throw when nothing matches.
 */
namespace Com.Beldador.Storage
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using ZDClass;

    public class TPdPlan : TBaseProduce
    {
        private string _CheckDate;
        private string _CheckPerson;
        private string _CreatTablePerson;
        private string _DeptID;
        private string _FinishWorkTime;
        private string _Memo;
        private string _OrderIDs;
        private string _PNO;
        public static DataSet Dsprint = null;
        private string _RecordTime;
        private string _SheetNo;
        private string _StartWorkTime;
        private string _status;
        private string _TotalMoney;
        /// <summary>
        /// Each instance creates its own Database helper, which every query and procedure call
        /// below uses.
        /// </summary>
        private Database db = new Database();

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for
        /// example, it's becomes it''s. Null stays null, and concatenation then renders it as
        /// nothing.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value == null) ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma-separated list into quoted, escaped items for an IN clause. For example,
        /// "3, 7" splits into "3" and " 7", and each part is trimmed and quoted, giving '3','7'. An
        /// empty string yields a single '' item.
        /// </summary>
        private static string SqlList(string value)
        {
            if (value == null)
            {
                return null;
            }
            string[] parts = value.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = "'" + SqlText(parts[i].Trim()) + "'";
            }
            return string.Join(",", parts);
        }

        public int AddSheet()
        {
            // The three time properties are spliced in without quotes or escaping, so each must
            // already hold a SQL expression such as a quoted date or null. Every other value is
            // quoted. Status, CheckPerson and CheckDate are not written here.
            return this.db.UpdateDataBase("insert into tProductPlan(SheetNo,OrderIDs,DeptID,RecordTime,StartWorkTime,FinishWorkTime,PNO,CreatTablePerson,TotalMoney,Memo) values('" + SqlText(this.SheetNo) + "','" + SqlText(this.OrderIDs) + "','" + SqlText(this.DeptID) + "'," + this.RecordTime + "," + this.StartWorkTime + "," + this.FinishWorkTime + ",'" + SqlText(this.PNO) + "','" + SqlText(this.CreatTablePerson) + "','" + SqlText(this.TotalMoney) + "','" + SqlText(this.Memo) + "')");
        }

        public int CheckSheet(string SheetID, string CheckPerson, bool IsCheck)
        {
            // Approval sets Status 1 and stamps the checker and the current time as
            // current-culture DateTime text. Un-approval resets Status to 0, blanks CheckPerson
            // and nulls CheckDate.
            if (IsCheck)
            {
                return this.db.UpdateDataBase("update tProductPlan set Status = 1,CheckPerson='" + SqlText(CheckPerson) + "',CheckDate = '" + DateTime.Now + "' where SheetID = '" + SqlText(SheetID) + "'");
            }
            return this.db.UpdateDataBase("update tProductPlan set Status = 0,CheckPerson='',CheckDate = null where SheetID = '" + SqlText(SheetID) + "'");
        }

        public bool CreatePdSendWorker(string SheetNo, string PlanID, string DetailID)
        {
            // int.Parse runs before the try block, so a non-numeric PlanID throws instead of
            // returning false.
            int planID = int.Parse(PlanID);
            SqlParameter[] parameters = new SqlParameter[] { this.db.MakeInParam("@SheetNo", SqlDbType.VarChar, 50, SheetNo), this.db.MakeInParam("@PlanID", SqlDbType.Int, 8, planID), this.db.MakeInParam("@DetailID", SqlDbType.VarChar, 50, DetailID) };
            try
            {
                this.db.RunProc(Database.GetDBFuncFullName("sp_CreatePdSendWorker"), parameters);
                // After the procedure has run, this re-reads the listed details. Each one whose
                // NoNums now reads 0 gets status 1, and the others are left as they are.
                DataView view = new DataView(this.db.SelectDataBase("select * from tProductPlanDetail where DetailID in(" + SqlList(DetailID) + ")").Tables[0]);
                if (view.Count > 0)
                {
                    for (int i = 0; i < view.Count; i++)
                    {
                        if (Convert.ToDecimal(view[i]["NoNums"]) == 0)
                        {
                            // DetailID comes from the row just read and is used unquoted; one
                            // update per qualifying row.
                            this.db.UpdateDataBase("update tProductPlanDetail set status = 1 where DetailID in(" + view[i]["DetailID"].ToString() + ")");
                        }
                    }
                }
                return true;
            }
            catch
            {
                // Any failure in the procedure, the query or an update is reported as false.
                // Updates that already ran are not rolled back here.
                return false;
            }
        }

        public void CreatePlan(string SheetID, string OrderNO)
        {
            // A non-numeric SheetID throws FormatException here, outside the wrapping below.
            int sheetID = int.Parse(SheetID);
            SqlParameter[] parameters = new SqlParameter[] { this.db.MakeInParam("@SheetID", SqlDbType.Int, 4, sheetID), this.db.MakeInParam("@OrderNO", SqlDbType.VarChar, 50, OrderNO) };
            try
            {
                this.db.RunProc(Database.GetDBFuncFullName("sp_AddPdplan"), parameters);
            }
            catch (Exception exception)
            {
                // Wraps a failure from sp_AddPdplan in a new Exception that keeps the original as
                // its InnerException.
                throw new Exception("存储过程执行错误!", exception);
            }
        }

        public void DataList(string SheetID)
        {
            // Copies one tProductPlan row into the properties as text, so NULL columns become
            // empty strings. A SheetID with no row throws when row 0 is read.
            DataView view = new DataView(this.db.SelectDataBase("select * from tProductPlan where SheetID = '" + SqlText(SheetID) + "'").Tables[0]);
            this.SheetNo = view[0]["SheetNo"].ToString();
            this.OrderIDs = view[0]["OrderIDs"].ToString();
            this.DeptID = view[0]["DeptID"].ToString();
            this.StartWorkTime = view[0]["StartWorkTime"].ToString();
            this.FinishWorkTime = view[0]["FinishWorkTime"].ToString();
            this.PNO = view[0]["PNO"].ToString();
            this.TotalMoney = view[0]["TotalMoney"].ToString();
            this.Memo = view[0]["Memo"].ToString();
            this.CheckPerson = view[0]["CheckPerson"].ToString();
            this.CreatTablePerson = view[0]["CreatTablePerson"].ToString();
            this.CheckDate = view[0]["CheckDate"].ToString();
            this.RecordTime = view[0]["RecordTime"].ToString();
            this.status = view[0]["status"].ToString();
        }

        public int DelSheet(string SheetID)
        {
            // Details are removed before the header. If that delete reports a negative count, the
            // header delete is skipped and -1 is returned.
            if (this.db.UpdateDataBase("delete from tProductPlanDetail where SheetID = '" + SqlText(SheetID) + "'") < 0)
            {
                return -1;
            }
            return this.db.UpdateDataBase("delete from tProductPlan where SheetID = '" + SqlText(SheetID) + "'");
        }

        public DataSet GetCurSheet(DateTime sToDay)
        {
            // sToDay is inserted as its current-culture text, time of day included, and compared
            // for equality with RecordTime.
            return this.db.SelectDataBase("select SheetID,SheetNo,RecordTime,StartWorkTime,FinishWorkTime,(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName,PNO,CreatTablePerson,Status,CheckPerson,CheckDate,TotalMoney,Memo from tProductPlan A where RecordTime='" + sToDay + "'");
        }

        public string GetDeptName()
        {
            // DeptID is inserted unquoted, so it must be numeric text; a department with no row
            // throws on row 0.
            DataView view = new DataView(this.db.SelectDataBase("select DeptName from tDepartment where DeptID = " + this.DeptID).Tables[0]);
            return view[0]["DeptName"].ToString();
        }

        public override string GetNewNO()
        {
            // Returns null; numbers for plan sheets come from GetSheetNo.
            return null;
        }

        public DataSet GetOrderNos(string IDs)
        {
            return this.db.SelectDataBase("select OrderID,OrderNO from tOrder where OrderID in(" + SqlList(IDs) + ")");
        }

        public DataSet GetPages(string where, int CurrentPageIndex, out int pag)
        {
            // The where text is appended directly after SheetID<>0, so it must start with a
            // connector such as " and ". ProcPages returns page CurrentPageIndex of 15 rows,
            // ordered by SheetID descending, and that call sets pag.
            return this.db.ProcPages("select SheetID,SheetNo,RecordTime,StartWorkTime,FinishWorkTime,(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName,PNO,CreatTablePerson,Status,CheckPerson,CheckDate,TotalMoney,Memo from tProductPlan A where SheetID<>0" + where, "SheetID", "SheetID desc", CurrentPageIndex, 15, out pag);
        }

        public string GetSendWorkSheetNo(string EmpID)
        {
            // Passes Tools.RowCounts the table, its id and number columns, and the employee's
            // sheet code for the send-worker sheet kind from TGlobal.GetSheetCode.
            return Tools.RowCounts("tSendWorker", "SheetID", "SheetNo", TGlobal.GetSheetCode(EmpID, TGlobal.SheetNo_PdSendWorker, false));
        }

        public string GetSheetID(string SheetNo)
        {
            DataView view = new DataView(this.db.SelectDataBase("select * from tProductPlan where SheetNo = '" + SqlText(SheetNo) + "'").Tables[0]);
            return view[0]["SheetID"].ToString();
        }

        public string GetSheetNo(string EmpID)
        {
            // Same scheme as GetSendWorkSheetNo, applied to tProductPlan with the plan sheet kind.
            return Tools.RowCounts("tProductPlan", "SheetID", "SheetNo", TGlobal.GetSheetCode(EmpID, TGlobal.SheetNo_PdPlan, false));
        }

        public bool IsCheck(string SheetID)
        {
            DataView view = new DataView(this.db.SelectDataBase("select status from tProductPlan where SheetID = '" + SqlText(SheetID) + "'").Tables[0]);
            // Status 1 and status 2 both count as checked; any other value, including empty,
            // counts as unchecked.
            return ((view[0]["status"].ToString() == "1") || (view[0]["status"].ToString() == "2"));
        }

        public bool IsSend(string DetailID)
        {
            // Accepts a comma-separated list. It returns true as soon as one detail has status 1,
            // and false if none does or no rows match.
            DataView view = new DataView(this.db.SelectDataBase("select status from tProductPlanDetail where DetailID in(" + SqlList(DetailID) + ")").Tables[0]);
            int count = view.Count;
            for (int i = 0; i < count; i++)
            {
                if (view[i]["status"].ToString() == "1")
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsSender(string DetailID)
        {
            // Takes a single DetailID rather than a list and checks that it has Status 1.
            return (new DataView(this.db.SelectDataBase("select * from tProductPlanDetail where Status=1 and DetailID='" + SqlText(DetailID) + "'").Tables[0]).Count > 0);
        }

        public bool IsSenderAll(string SheetID)
        {
            // Returns false at the first detail with Status 0 and true otherwise, which includes a
            // sheet with no detail rows at all.
            DataView view = new DataView(this.db.SelectDataBase("select Status from tProductPlanDetail where SheetID='" + SqlText(SheetID) + "'").Tables[0]);
            for (int i = 0; i < view.Count; i++)
            {
                if (view[i]["Status"].ToString() == "0")
                {
                    return false;
                }
            }
            return true;
        }

        public override int Refurbish()
        {
            // Loads nothing and returns 0; DataList is what fills the properties.
            return 0;
        }

        public int SetOrder(string IDs)
        {
            // Sets Status 4 on every order in the comma-separated list.
            return this.db.UpdateDataBase("update tOrder set Status = 4 where OrderID in(" + SqlList(IDs) + ")");
        }

        public int SetOrderPlan(string IDs, bool IsCheck)
        {
            // Approval moves the listed orders to Status 6, and un-approval moves them back to 1.
            if (IsCheck)
            {
                return this.db.UpdateDataBase("update tOrder set Status = 6 where OrderID in(" + SqlList(IDs) + ")");
            }
            return this.db.UpdateDataBase("update tOrder set Status = 1 where OrderID in(" + SqlList(IDs) + ")");
        }

        public int UpdateSheet(string SheetID)
        {
            // Each fragment opens with a quote and comma that close the previous literal, and
            // leaves its own value open for the next fragment to close. With OrderIDs 5 and only
            // StartWorkTime X set, the text reads OrderIDs = '5' ,StartWorkTime = 'X' ,PNO = ...
            string strTimes = "";
            // An empty string skips the column, so its stored value stays. A null is not equal to
            // empty, so it writes '' instead.
            if (this.StartWorkTime != "")
            {
                strTimes = strTimes + "' ,StartWorkTime = '" + SqlText(this.StartWorkTime);
            }
            if (this.FinishWorkTime != "")
            {
                strTimes = strTimes + "' ,FinishWorkTime = '" + SqlText(this.FinishWorkTime);
            }
            if (this.CheckDate != "")
            {
                strTimes = strTimes + "' ,CheckDate = '" + SqlText(this.CheckDate);
            }
            if (this.RecordTime != "")
            {
                strTimes = strTimes + "' ,RecordTime = '" + SqlText(this.RecordTime);
            }
            // Status is not touched. The other text columns, CheckPerson included, are overwritten
            // from the properties, so load them with DataList first or unset values blank the row.
            return this.db.UpdateDataBase("update tProductPlan set OrderIDs = '" + SqlText(this.OrderIDs) + strTimes + "' ,PNO = '" + SqlText(this.PNO) + "' ,DeptID = '" + SqlText(this.DeptID) + "' ,TotalMoney = '" + SqlText(this.TotalMoney) + "' ,CheckPerson = '" + SqlText(this.CheckPerson) + "' ,CreatTablePerson = '" + SqlText(this.CreatTablePerson) + "' ,Memo = '" + SqlText(this.Memo) + "' where SheetID = '" + SqlText(SheetID) + "'");
        }

        public string CheckDate
        {
            get
            {
                return this._CheckDate;
            }
            set
            {
                this._CheckDate = value;
            }
        }

        public string CheckPerson
        {
            get
            {
                return this._CheckPerson;
            }
            set
            {
                this._CheckPerson = value;
            }
        }

        public string CreatTablePerson
        {
            get
            {
                return this._CreatTablePerson;
            }
            set
            {
                this._CreatTablePerson = value;
            }
        }

        public string DeptID
        {
            get
            {
                return this._DeptID;
            }
            set
            {
                this._DeptID = value;
            }
        }

        public string FinishWorkTime
        {
            get
            {
                return this._FinishWorkTime;
            }
            set
            {
                this._FinishWorkTime = value;
            }
        }

        public string Memo
        {
            get
            {
                return this._Memo;
            }
            set
            {
                this._Memo = value;
            }
        }

        public string OrderIDs
        {
            get
            {
                return this._OrderIDs;
            }
            set
            {
                this._OrderIDs = value;
            }
        }

        public string PNO
        {
            get
            {
                return this._PNO;
            }
            set
            {
                this._PNO = value;
            }
        }

        public string RecordTime
        {
            get
            {
                return this._RecordTime;
            }
            set
            {
                this._RecordTime = value;
            }
        }

        public string SheetNo
        {
            get
            {
                return this._SheetNo;
            }
            set
            {
                this._SheetNo = value;
            }
        }

        public string StartWorkTime
        {
            get
            {
                return this._StartWorkTime;
            }
            set
            {
                this._StartWorkTime = value;
            }
        }

        public string status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        public string TotalMoney
        {
            get
            {
                return this._TotalMoney;
            }
            set
            {
                this._TotalMoney = value;
            }
        }
    }
}
