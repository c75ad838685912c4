/*
 * Maintains quality-check records in tProductQCRecord, keyed by RecordID, and links each to the
 * bill it inspects in tBillOfBuy, tBillOfTakeout or tSendWorker. The string properties mirror the
 * record columns: DataList fills them from a row, and AddSheet or UpdateSheet write them back as
 * SQL text whose values pass through SqlText. QcSheetID together with a sheet-type literal picks
 * the linked bill, both for GetSheet, which reads its number, and for SetQcSheet, which stamps its
 * status and link. Single-row lookups read row 0 and throw when no row matches.
 */
namespace Com.Beldador.Storage
{
    using System;
    using System.Data;
    using ZDClass;

    public class TQualityCheckRecord : TBaseQualityCheck
    {
        private string _AlreadyCheck;
        private string _CheckPerson;
        private string _CheckTime;
        private string _Grade;
        private string _pNO;
        private string _ProductName;
        private string _ProductNo;
        private string _QcBasis;
        private string _QCPerson;
        private string _QCResult;
        private string _QcSheetID;
        private string _QCTime;
        private string _QCType;
        private string _SelectBase;
        private string _SelectDate;
        private string _SelectNumber;
        private string _SelectPlace;
        private string _SheetNo;
        private string _Spec;
        private string _Supplyer;
        /// <summary>
        /// Public field, so code outside the class can reach this instance's Database helper
        /// directly.
        /// </summary>
        public Database db = new Database();

        /// <summary>
        /// Doubles single quotes so text can sit inside a quoted SQL literal; null stays null and
        /// concatenates as nothing.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value == null) ? null : value.Replace("'", "''");
        }

        public int AddSheet()
        {
            // A QcSheetID holding the text null writes SQL NULL; any other value, including empty,
            // is written quoted. AlreadyCheck, CheckPerson and CheckTime are left for CheckSheet
            // to set.
            return this.db.UpdateDataBase("insert into tProductQCRecord(SheetNo,ProductNo,ProductName,QCType,Spec,pNO,SelectNumber,QCResult,Grade,QCPerson,QcBasis,SelectPlace,SelectBase,SelectDate,Supplyer,QcSheetID,QCTime) values('" + SqlText(this.SheetNo) + "','" + SqlText(this.ProductNo) + "','" + SqlText(this.ProductName) + "','" + SqlText(this.QCType) + "','" + SqlText(this.Spec) + "','" + SqlText(this.pNO) + "','" + SqlText(this.SelectNumber) + "','" + SqlText(this.QCResult) + "','" + SqlText(this.Grade) + "','" + SqlText(this.QCPerson) + "','" + SqlText(this.QcBasis) + "','" + SqlText(this.SelectPlace) + "','" + SqlText(this.SelectBase) + "','" + SqlText(this.SelectDate) + "','" + SqlText(this.Supplyer) + "'," + (this.QcSheetID == "null" ? "null" : "'" + SqlText(this.QcSheetID) + "'") + ",'" + SqlText(this.QCTime) + "')");
        }

        public int CheckSheet(string SheetID, string CheckPerson)
        {
            // Stamps today's date as yyyy-MM-dd text, which does not depend on culture; RecordID
            // is matched as a quoted string.
            return this.db.UpdateDataBase("update tProductQCRecord set AlreadyCheck = 1,CheckPerson='" + SqlText(CheckPerson) + "',CheckTime='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where RecordID = '" + SqlText(SheetID) + "'");
        }

        public void DataList(string SheetID)
        {
            // Copies every column of the matching row into the properties as text, and a missing
            // row throws on row 0. A NULL QcSheetID comes back as an empty string, not as the text
            // null that AddSheet maps to NULL.
            DataView view = new DataView(this.db.SelectDataBase("select * from tProductQCRecord where RecordID = '" + SqlText(SheetID) + "'").Tables[0]);
            this.SheetNo = view[0]["SheetNo"].ToString();
            this.ProductNo = view[0]["ProductNo"].ToString();
            this.ProductName = view[0]["ProductName"].ToString();
            this.QCType = view[0]["QCType"].ToString();
            this.Spec = view[0]["Spec"].ToString();
            this.pNO = view[0]["pNO"].ToString();
            this.SelectNumber = view[0]["SelectNumber"].ToString();
            this.QCResult = view[0]["QCResult"].ToString();
            this.AlreadyCheck = view[0]["AlreadyCheck"].ToString();
            this.CheckPerson = view[0]["CheckPerson"].ToString();
            this.CheckTime = view[0]["CheckTime"].ToString();
            this.QCPerson = view[0]["QCPerson"].ToString();
            this.QCTime = view[0]["QCTime"].ToString();
            this.Grade = view[0]["Grade"].ToString();
            this.QcBasis = view[0]["QcBasis"].ToString();
            this.SelectPlace = view[0]["SelectPlace"].ToString();
            this.SelectBase = view[0]["SelectBase"].ToString();
            this.SelectDate = view[0]["SelectDate"].ToString();
            this.Supplyer = view[0]["Supplyer"].ToString();
            this.QcSheetID = view[0]["QcSheetID"].ToString();
        }

        public int DelSheet(string SheetID)
        {
            // Detail rows in tProductQCRecDetail are deleted first. A negative count there returns
            // -1 and keeps the record.
            if (this.db.UpdateDataBase("delete from tProductQCRecDetail where RecordID = '" + SqlText(SheetID) + "'") < 0)
            {
                return -1;
            }
            return this.db.UpdateDataBase("delete from tProductQCRecord where RecordID = '" + SqlText(SheetID) + "'");
        }

        public override string GetNewNO()
        {
            // Returns null; record numbers come from GetNewSheetNo.
            return null;
        }

        public string GetNewSheetNo(string EmpID)
        {
            // Same RowCounts scheme as the plan sheets, applied to tProductQCRecord with the
            // quality-record sheet kind.
            return Tools.RowCounts("tProductQCRecord", "RecordID", "SheetNo", TGlobal.GetSheetCode(EmpID, TGlobal.SheetNo_QualityRecord, false));
        }

        public DataSet GetPages(string where, int CurrentPageIndex, out int pag)
        {
            // The where text follows RecordID<>0 and a space, so it must begin with a connector.
            // Pages hold 15 rows ordered by SheetNo descending, not by id.
            return this.db.ProcPages("select RecordID,SheetNo,ProductNo,ProductName,QCType,Spec,pNO,SelectNumber,QCResult,Grade,AlreadyCheck,CheckPerson,CheckTime,QCPerson,QCTime,QcSheetID from tProductQCRecord where RecordID<>0 " + where, "RecordID", "SheetNo desc", CurrentPageIndex, 15, out pag);
        }

        public string GetSheet(string SheetType)
        {
            // Reads QcSheetID from the instance rather than a parameter, so set it or call
            // DataList first. The first two sheet types return BillNO at once, and the third reads
            // SheetNo from tSendWorker. Any other type returns an empty string, and each branch
            // throws if its bill row is missing.
            string sheetNo = "";
            DataView view = null;
            if (SheetType == "采购入库")
            {
                view = new DataView(this.db.SelectDataBase("select BillNO from tBillOfBuy where BillOfBuyID = '" + SqlText(this.QcSheetID) + "'").Tables[0]);
                return view[0]["BillNO"].ToString();
            }
            if (SheetType == "销售出库")
            {
                view = new DataView(this.db.SelectDataBase("select BillNO from tBillOfTakeout where BillOfTakeoutID = '" + SqlText(this.QcSheetID) + "'").Tables[0]);
                return view[0]["BillNO"].ToString();
            }
            if (SheetType == "生产入库")
            {
                view = new DataView(this.db.SelectDataBase("select SheetNo from tSendWorker where SheetID = '" + SqlText(this.QcSheetID) + "'").Tables[0]);
                sheetNo = view[0]["SheetNo"].ToString();
            }
            return sheetNo;
        }

        public string GetSheetID(string SheetNo)
        {
            DataView view = new DataView(this.db.SelectDataBase("select * from tProductQCRecord where SheetNo = '" + SqlText(SheetNo) + "'").Tables[0]);
            // Maps a SheetNo to its RecordID and throws when no record has that number.
            return view[0]["RecordID"].ToString();
        }

        public string GetSheetNo(string SheetID)
        {
            DataView view = new DataView(this.db.SelectDataBase("select * from tProductQCRecord where RecordID = '" + SqlText(SheetID) + "'").Tables[0]);
            // Inverse of GetSheetID: maps a RecordID back to its SheetNo.
            return view[0]["SheetNo"].ToString();
        }

        public bool IsChecked(string SheetID)
        {
            DataView view = new DataView(this.db.SelectDataBase("select AlreadyCheck from tProductQCRecord where RecordID = '" + SqlText(SheetID) + "'").Tables[0]);
            // Only AlreadyCheck 1 counts as checked; NULL reads as empty, so it counts as
            // unchecked.
            return (view[0]["AlreadyCheck"].ToString() == "1");
        }

        public override int Refurbish()
        {
            // Loads nothing and returns 0; DataList is what fills the properties.
            return 0;
        }

        public void SetQcSheet(string SheetType, string SheetID, string QcID)
        {
            // SheetID is written into the bill's QcID column, and QcID selects the bill row by its
            // id, so pass the record id first and the bill id second. The three types set Status
            // 4, 2 and 5 on their tables, and an unknown type updates nothing.
            if (SheetType == "采购入库")
            {
                this.db.UpdateDataBase("update tBillOfBuy set Status = 4,QcID = '" + SqlText(SheetID) + "' where BillOfBuyID = '" + SqlText(QcID) + "'");
            }
            else if (SheetType == "销售出库")
            {
                this.db.UpdateDataBase("update tBillOfTakeout set Status = 2,QcID = '" + SqlText(SheetID) + "' where BillOfTakeoutID = '" + SqlText(QcID) + "'");
            }
            else if (SheetType == "生产入库")
            {
                this.db.UpdateDataBase("update tSendWorker set Status = 5,QcID = '" + SqlText(SheetID) + "' where SheetID = '" + SqlText(QcID) + "'");
            }
        }

        public int UpdateSheet(string SheetID)
        {
            // Overwrites the editable columns from the properties, CheckPerson included, but not
            // AlreadyCheck, CheckTime or QcSheetID; a null property writes an empty string.
            return this.db.UpdateDataBase("update tProductQCRecord set SheetNo = '" + SqlText(this.SheetNo) + "' ,ProductNo = '" + SqlText(this.ProductNo) + "' ,ProductName = '" + SqlText(this.ProductName) + "' ,QCType = '" + SqlText(this.QCType) + "' ,Spec = '" + SqlText(this.Spec) + "' ,pNO = '" + SqlText(this.pNO) + "' ,SelectNumber = '" + SqlText(this.SelectNumber) + "' ,QCResult = '" + SqlText(this.QCResult) + "' ,CheckPerson = '" + SqlText(this.CheckPerson) + "' ,QCPerson = '" + SqlText(this.QCPerson) + "' ,Grade = '" + SqlText(this.Grade) + "' ,QcBasis = '" + SqlText(this.QcBasis) + "' ,SelectPlace = '" + SqlText(this.SelectPlace) + "' ,SelectBase = '" + SqlText(this.SelectBase) + "' ,SelectDate = '" + SqlText(this.SelectDate) + "' ,Supplyer = '" + SqlText(this.Supplyer) + "' ,QCTime = '" + SqlText(this.QCTime) + "' where RecordID = '" + SqlText(SheetID) + "'");
        }

        public string AlreadyCheck
        {
            get
            {
                return this._AlreadyCheck;
            }
            set
            {
                this._AlreadyCheck = value;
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

        public string CheckTime
        {
            get
            {
                return this._CheckTime;
            }
            set
            {
                this._CheckTime = value;
            }
        }

        public string Grade
        {
            get
            {
                return this._Grade;
            }
            set
            {
                this._Grade = value;
            }
        }

        public string pNO
        {
            get
            {
                return this._pNO;
            }
            set
            {
                this._pNO = value;
            }
        }

        public string ProductName
        {
            get
            {
                return this._ProductName;
            }
            set
            {
                this._ProductName = value;
            }
        }

        public string ProductNo
        {
            get
            {
                return this._ProductNo;
            }
            set
            {
                this._ProductNo = value;
            }
        }

        public string QcBasis
        {
            get
            {
                return this._QcBasis;
            }
            set
            {
                this._QcBasis = value;
            }
        }

        public string QCPerson
        {
            get
            {
                return this._QCPerson;
            }
            set
            {
                this._QCPerson = value;
            }
        }

        public string QCResult
        {
            get
            {
                return this._QCResult;
            }
            set
            {
                this._QCResult = value;
            }
        }

        public string QcSheetID
        {
            get
            {
                return this._QcSheetID;
            }
            set
            {
                this._QcSheetID = value;
            }
        }

        public string QCTime
        {
            get
            {
                return this._QCTime;
            }
            set
            {
                this._QCTime = value;
            }
        }

        public string QCType
        {
            get
            {
                return this._QCType;
            }
            set
            {
                this._QCType = value;
            }
        }

        public string SelectBase
        {
            get
            {
                return this._SelectBase;
            }
            set
            {
                this._SelectBase = value;
            }
        }

        public string SelectDate
        {
            get
            {
                return this._SelectDate;
            }
            set
            {
                this._SelectDate = value;
            }
        }

        public string SelectNumber
        {
            get
            {
                return this._SelectNumber;
            }
            set
            {
                this._SelectNumber = value;
            }
        }

        public string SelectPlace
        {
            get
            {
                return this._SelectPlace;
            }
            set
            {
                this._SelectPlace = value;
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

        public string Spec
        {
            get
            {
                return this._Spec;
            }
            set
            {
                this._Spec = value;
            }
        }

        public string Supplyer
        {
            get
            {
                return this._Supplyer;
            }
            set
            {
                this._Supplyer = value;
            }
        }
    }
}
