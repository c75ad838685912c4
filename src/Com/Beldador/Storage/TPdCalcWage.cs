/*
 * Reads per-employee commission records from tCalcSheetDetail, plus the company ID from
 * tCompanyEmployee, through the Database held by each instance. Most methods parse the employee ID
 * with long.Parse before building the SQL, so text that is not a number throws before any query
 * runs. The two paging methods hand the query to ProcPages with key DetailID, newest CalcDate
 * first and 15 rows per page, and return the page count through pag.
 */
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 代刷提成
    /// </summary>
    public class TPdCalcWage
    {
        private Database db = new Database();

        /// <summary>
        /// 获取公司ID
        /// </summary>
        /// <param name="EmpID"></param>
        /// <returns></returns>
        public string GetCompID(string EmpID)
        {
            // An empty ID returns "" without a query, but a null ID is not equal to "" and makes
            // long.Parse throw.
            if (EmpID != "")
            {
                DataView dv = new DataView(db.SelectDataBase("select CompID from tCompanyEmployee where EmpID =" + long.Parse(EmpID)).Tables[0]);
                // Takes the first matching row, so an ID with no employee row throws here.
                return dv[0]["CompID"].ToString();
            }
            else
                return "";            
        }

        /// <summary>
        /// 获取个人本月代刷工资
        /// </summary>
        /// <param name="EmpID"></param>
        /// <returns></returns>
        public string GetCurMonthWage(string EmpID)
        {
            try
            {
                // DATEDIFF(month, 0, getDate()) counts whole months since the SQL Server base
                // date, and DATEADD turns that back into the 1st of this month at midnight; the +1
                // gives the 1st of next month. For example, any moment on the 17th selects from
                // the 1st at 00:00 up to, but not including, next month's 1st.
                DataView dv = new DataView(db.SelectDataBase("select EmpID,EmpName,Sum(ManFee)as Fee from tCalcSheetDetail where EmpID =" + long.Parse(EmpID) + " and CalcDate >= DATEADD(month, DATEDIFF(month, 0, getDate()), 0) and CalcDate < DATEADD(month, DATEDIFF(month, 0, getDate()) + 1, 0) GROUP BY EmpID,EmpName").Tables[0]);
                return dv[0]["Fee"].ToString();
            }
            catch
            {
                // Any failure returns "0": no rows this month, a bad ID or a database error.
                return "0";
            }
        }

        /// <summary>
        /// 显示工资细节(个人)
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public DataSet GetDetailPages(string where)
        {
            // Despite its name, where is parsed as a single employee ID, and every row for that
            // employee is returned unpaged.
            return db.SelectDataBase("select EmpName,DetailID,EmpID,pNo,CalcDate,ManFee from tCalcSheetDetail where EmpID = " + long.Parse(where));
        }
        public static DataSet Dsprint = null;
        /// <summary>
        /// 获取该职工的代刷信息
        /// </summary>
        /// <param name="EmpID"></param>
        /// <param name="CurrentPageIndex"></param>
        /// <param name="pag"></param>
        /// <returns></returns>
        public DataSet GetPages(string EmpID, int CurrentPageIndex, out int pag)
        {
            return db.ProcPages("select DetailID,EmpID,EmpName,pNo,CalcDate,ManFee from tCalcSheetDetail where EmpID=" + long.Parse(EmpID), "DetailID", "CalcDate desc", CurrentPageIndex, 15, out pag);
        }

        /// <summary>
        /// 搜索职工代刷信息
        /// </summary>
        /// <param name="where"></param>
        /// <param name="CurrentPageIndex"></param>
        /// <param name="pag"></param>
        /// <returns></returns>
        public DataSet GetSerchPages(string where, int CurrentPageIndex, out int pag)
        {
            // The where text is appended raw after "DetailID<>0 ", so it must be empty or start
            // with "and"; an empty where lists every row with a nonzero DetailID.
            return db.ProcPages("select DetailID,EmpID,EmpName,pNo,CalcDate,ManFee from tCalcSheetDetail where DetailID<>0 " + where, "DetailID", "CalcDate desc", CurrentPageIndex, 15, out pag);
        }
    }
}
