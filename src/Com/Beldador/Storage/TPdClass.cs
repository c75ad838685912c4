/*
 * Manages production shifts and teams kept as rows of tClassDoc, where ParentID links a row to its
 * parent, together with the employees assigned to them through tCompanyEmployee.ClassID. NewSheet
 * writes Type 1 rows, which GetClassID, GetSerchPages and GetNewNo read, while UpdateCarData adds
 * Type 0 rows. DataList copies one row into the ClassNo, ClassName, ClassType, Memo and PareID
 * properties. NewSheet and EditSheet write those properties back, so they must be set or loaded
 * before either call.
 */
using System;
using System.Data;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 生产班次、班组。
    /// </summary>
    public class TPdClass : TBaseProduce
    {
        private global::ZDClass.Database db = new global::ZDClass.Database();
        private string _ClassName;
        private string _ClassNo;
        private string _ClassType;
        private string _Memo;
        private string _PareID;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal; for example,
        /// O'Neil becomes O''Neil. A null value stays null and so adds nothing to the concatenated
        /// SQL.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma list into quoted literals for an IN clause: "12, 15" gives '12','15', and
        /// null or empty input gives a single ''.
        /// </summary>
        private static string SqlList(string value)
        {
            string[] parts = (value ?? "").Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = "'" + SqlText(parts[i].Trim()) + "'";
            return string.Join(",", parts);
        }

        public int AddCountWorker(string ClassID, string EmpID)
        {

            // Sets ClassID for each employee in the comma-separated EmpID list; for example, "3,7"
            // assigns employees 3 and 7.
            return db.UpdateDataBase("UPDATE tCompanyEmployee SET ClassID='" + SqlText(ClassID) + "' where EmpID in(" + SqlList(EmpID) + ")");
        }

        public void DataList(string SheetID)
        {
            DataView dv = new DataView(db.SelectDataBase("select * from tClassDoc where ClassID = '" + SqlText(SheetID) + "'").Tables[0]);
            // Reads the first matching row, and with no match dv[0] throws, so the ClassID must
            // exist. A null ParentID column is read as an empty PareID.
            ClassNo = dv[0]["ClassNo"].ToString();
            ClassName = dv[0]["ClassName"].ToString();
            ClassType = dv[0]["ClassType"].ToString();
            Memo = dv[0]["Memo"].ToString();
            PareID = dv[0]["ParentID"].ToString();
        }

        public int DelCarData(string ClassID)
        {
            // A result of 0 means either that no row matched or that the database refused the
            // delete.
            try { return db.UpdateDataBase("delete from tClassDoc where ClassID='" + SqlText(ClassID) + "'"); }
            catch (System.Data.SqlClient.SqlException) { return 0; }   // still has teams or sub-workshops
        }

        public int DelCountWorker(string EmpID)
        {
            return db.UpdateDataBase("UPDATE tCompanyEmployee SET ClassID=null where EmpID in(" + EmpID + ")");
        }
         
        /// <summary>
        /// 删除单据
        /// </summary>
        public int DelSheet(string SheetID)
        {
            return db.UpdateDataBase("delete from tClassDoc where ClassID = '" + SqlText(SheetID) + "'");
        }

        /// <summary>
        /// 编辑生产班次
        /// </summary>
        /// <returns>ExecuteNonquery</returns>
        public int EditSheet(bool Pare, string SheetID)
        {
            // Only the Pare branch also rewrites ParentID, and it inserts PareID without quotes,
            // so PareID must hold a number there.
            if (Pare)
                return db.UpdateDataBase("UPDATE tClassDoc SET ParentID=" + PareID
                    + ",ClassNo = '" + SqlText(ClassNo)
                    + "',ClassName = '" + SqlText(ClassName)
                    + "',ClassType = '" + SqlText(ClassType)
                    + "',Memo = '" + SqlText(Memo)
                    + "' WHERE ClassID ='" + SqlText(SheetID) + "'");
            else
                return db.UpdateDataBase("UPDATE tClassDoc SET ClassNo = '" + SqlText(ClassNo)
                    + "',ClassName = '" + SqlText(ClassName)
                    + "',ClassType = '" + SqlText(ClassType)
                    + "',Memo = '" + SqlText(Memo)
                    + "' WHERE ClassID ='" + SqlText(SheetID) + "'");


        }

        /// <summary>
        /// 返回班次名称
        /// </summary>
        public string GetCarName()
        {
            // Looks up the parent row by PareID and returns its ClassName; an empty PareID, as
            // DataList gives for a row with no parent, returns an empty string.
            if (PareID != "")
            {
                DataView dv = new DataView(db.SelectDataBase("select * from tClassDoc where ClassID=" + PareID).Tables[0]);
                return dv[0]["ClassName"].ToString();
            }
            else
                return "";
        }

        public System.Data.DataSet GetClassEmp(string ClassID)
        {
            return db.SelectDataBase("select * from tCompanyEmployee where ClassID='" + SqlText(ClassID) + "'");
        }

        public string GetClassID(string ClassNo)
        {
            // Finds a Type 1 row by its number and returns the ClassID of the first match; no
            // match makes dv[0] throw.
            DataView dv = new DataView(db.SelectDataBase("select * from tClassDoc where type=1 and ClassNo='" + SqlText(ClassNo) + "'").Tables[0]);
            return dv[0]["ClassID"].ToString();
        }

        public string GetCompID(string EmpID)
        {
            if (EmpID != "")
            {
                DataView dv = new DataView(db.SelectDataBase("select CompID from tCompanyEmployee where EmpID =" + EmpID).Tables[0]);
                return dv[0]["CompID"].ToString();
            }
            else
                return "";
        }

        public System.Data.DataSet GetDataSet(bool car, string where)
        {
            // car selects Type 0 rows, otherwise Type 1. where is appended as written, so it must
            // be empty or continue the condition, as in "and ClassName like 'A%'".
            if (car) { return db.SelectDataBase("select * from tClassDoc where type=0 " + where); }
            else
                return db.SelectDataBase("select * from tClassDoc where type=1 " + where);
        }

        public string GetNewNo(string EmpID)
        {
            // The number comes from ZDClass.Tools.RowCountsDoc over the Type 1 rows of tClassDoc,
            // using the sheet code TGlobal.GetSheetCode returns for this employee.
            return ZDClass.Tools.RowCountsDoc("tClassDoc", "ClassID", "ClassNo", TGlobal.GetSheetCode(EmpID, TGlobal.SheetNo_PdClass, false), " where Type=1");
        }

        /// <summary>
        /// Returns an empty string; numbering for this class goes through GetNewNo(EmpID).
        /// </summary>
        public override string GetNewNO()
        { return ""; }

        public System.Data.DataSet GetPages(int CurrentPageIndex, out int pag, bool pare, string ClassID)
        {
            // pare lists all Type 1 rows, otherwise the children of ClassID. Both page 15 rows at
            // a time, keyed by ClassID and ordered by ClassNo descending, and ProcPages sets pag.
            if (pare)
            {
                return db.ProcPages("SELECT * FROM tClassDoc where Type=1", "ClassID", "ClassNo desc", CurrentPageIndex, 15, out pag);
            }
            else
                return db.ProcPages("SELECT * FROM tClassDoc where ParentID=" + ClassID, "ClassID", "ClassNo desc", CurrentPageIndex, 15, out pag);
        }

        public System.Data.DataSet GetSerchPages(string where, int CurrentPageIndex, out int pag)
        {
            return db.ProcPages("SELECT * FROM tClassDoc where type=1 " + where, "ClassID", "ClassNo desc", CurrentPageIndex, 15, out pag);
        }

        public int IsChildTree(string ParentID)
        {
            // Counts the rows under the given parent; together with IsEmp, it lets a caller check
            // whether a row still has children or employees before calling DelCarData.
            DataView dv = new DataView(db.SelectDataBase("select * from tClassDoc where ParentID =" + ParentID).Tables[0]);
            return dv.Count;
        }

        public int IsEmp(string ClassID)
        {
            DataView dv = new DataView(db.SelectDataBase("select * from tCompanyEmployee where ClassID ='" + SqlText(ClassID) + "'").Tables[0]);
            return dv.Count;
        }

        public int MoveCarData(string ClassID, string Move)
        {
            return db.UpdateDataBase("update tClassDoc set ParentID='" + SqlText(Move) + "' where ClassID='" + SqlText(ClassID) + "'");
        }

        /// <summary>
        /// 生产班次的新建单据
        /// </summary>
        public int NewSheet(bool Pare)
        {

            // The Pare branch gives no column list, so its values must follow tClassDoc's own
            // column order: ParentID, ClassNo, ClassName, ClassType, Type, Memo. Both branches set
            // Type to 1.
            if (Pare)
                return db.UpdateDataBase("INSERT INTO tClassDoc VALUES("
                    + PareID + ",'"
                    + SqlText(ClassNo) + "','"
                    + SqlText(ClassName) + "','"
                    + SqlText(ClassType) + "',"
                    + "1,'"
                    + SqlText(Memo) + "')");
            else
                return db.UpdateDataBase("INSERT INTO tClassDoc(ClassNo,ClassName,ClassType,Type,Memo) VALUES('"
                    + SqlText(ClassNo) + "','"
                    + SqlText(ClassName) + "','"
                    + SqlText(ClassType) + "',"
                    + "1,'"
                    + SqlText(Memo) + "')");
        }

        public override int Refurbish()
        {
            return 0;
        }

        /// <summary>
        /// 新增/添加班次、班组
        /// </summary>
        /// <param name="IsAdd">Add or Edit</param>
        public int UpdateCarData(bool IsAdd, string ClassID, string ParentID, string CarName, string Manger, string Memo)
        {
            // Adding creates a Type 0 row with no ClassNo and stores Manger in ClassType; editing
            // changes only ClassName, ClassType and Memo, keeping ParentID and Type.
            if (IsAdd)
                return db.UpdateDataBase("insert into tClassDoc" +
                            "(ParentID,ClassName,ClassType,Type,Memo)" +
                            "values(" + ParentID
                            + ",'" + SqlText(CarName)
                            + "','" + SqlText(Manger)
                            + "',0,'" + SqlText(Memo)
                            + "')");
            else
                return db.UpdateDataBase("update tClassDoc set ClassName='" + SqlText(CarName) +
                        "',ClassType='" + SqlText(Manger) +
                        "',Memo='" + SqlText(Memo) +
                        "' where ClassID=" + ClassID);
        }

        public string ClassName
        {
            get { return _ClassName; }
            set { _ClassName = value; }
        }
        public string ClassNo
        {
            get { return _ClassNo; }
            set { _ClassNo = value; }
        }
        public string ClassType
        {
            get { return _ClassType; }
            set { _ClassType = value; }
        }
        public string Memo
        {
            get { return _Memo; }
            set { _Memo = value; }
        }

        public string PareID
        {
            get { return _PareID; }
            set { _PareID = value; }
        }
    }
}
