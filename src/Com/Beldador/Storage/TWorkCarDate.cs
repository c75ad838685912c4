/*
 * Handles log rows in tClassDocLog and task sheets in tSendWorker. The property fields hold one
 * log row: GetData fills them from the row with a given DayID, and NewDay and UpdateDay write the
 * current property values, so the properties must be set or loaded before those calls. Text values
 * pass through Quote before going into single-quoted SQL literals, while DateTime values are
 * joined in with their default ToString, so their format follows the current culture. SetPlanStart
 * moves a task to status 3 and SetPlanEnd moves it to status 4; the listing methods keep only
 * Status>0 and page through ProcPages at 15 rows keyed by SheetID.
 */
using System;
using System.Data;
using ZDClass;
namespace Com.Beldador.Storage
{
    public class TWorkCarDate
    {
        private Database db = new Database();
        private DateTime _CallDate;
        private int _DayID;
        private string _EmpNo;
        private string _Readme;
        private DateTime _WriteDate;

        /// <summary>
        /// Null becomes an empty string and each single quote is doubled, so "it's" becomes "it''s"
        /// and stays inside the surrounding quotes.
        /// </summary>
        private static string Quote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 删除排班请假
        /// </summary>
        /// <param name="DayID"></param>
        /// <returns></returns>
        public int DelDay(string DayID)
        {
            // DayID is compared as a quoted string here, although the DayID property is an int.
            return db.UpdateDataBase("delete from tClassDocLog where DayID='" + Quote(DayID) + "'");
        }

        /// <summary>
        /// 获取班次ID
        /// </summary>
        /// <param name="EmpNo"></param>
        /// <returns></returns>
        public string GetClassID(string EmpNo)
        {
            DataView dv = new DataView(db.SelectDataBase("select ClassID from tCompanyEmployee where EmpNO ='" + Quote(EmpNo) + "'").Tables[0]);
            // An unknown EmpNo gives ""; if several rows match, the first one's ClassID is used.
            if (dv.Count != 0)
            {
                return dv[0]["ClassID"].ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// 获取数据表数据
        /// </summary>
        /// <param name="DayID"></param>
        public void GetData(string DayID)
        {
            // The view must have a row, so an unknown DayID throws at dv[0]; the DayID property
            // itself is left unchanged.
            DataView dv = new DataView(db.SelectDataBase("select * from tClassDocLog where DayID='" + Quote(DayID) + "'").Tables[0]);
            EmpNo = dv[0]["EmpNo"].ToString();
            // The stored value is turned into text and parsed again under the current culture; a
            // null column gives "" and DateTime.Parse throws.
            WriteDate = DateTime.Parse(dv[0]["WriteDate"].ToString());
            CallDate = DateTime.Parse(dv[0]["CallDate"].ToString());
            Readme = dv[0]["Readme"].ToString();
        }

        /// <summary>
        /// 排班请假日志
        /// </summary>
        /// <param name="EmpNo"></param>
        /// <param name="toDay">true:获取当天请假
        /// false:获取以往请假</param>
        /// <returns></returns>
        public DataSet GetDateLog(string EmpNo,bool toDay)
        {
            // DateTime.Today is midnight, so true lists entries from today onward and false lists
            // entries before today.
            if (toDay)
                return db.SelectDataBase("select * from tClassDocLog where EmpNo = '" + Quote(EmpNo) + "' and CallDate>='" + DateTime.Today + "'");
            else
                return db.SelectDataBase("select * from tClassDocLog where EmpNo = '" + Quote(EmpNo) + "' and CallDate<'" + DateTime.Today + "'");
        }

        /// <summary>
        /// 首页获取分页
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="CurrentPageIndex"></param>
        /// <param name="pag"></param>
        /// <returns></returns>
        public DataSet GetPages(string ClassID,int CurrentPageIndex, out int pag)
        {
            // A non-empty ClassID is placed unquoted into the SQL, so it must be numeric text; an
            // empty one falls back to ClassID = 0. Both branches keep only tasks with Status>0
            // that finish at or after today's midnight, and look up ClassName with a subquery.
            if (ClassID != "")
            {
                return db.ProcPages("select SheetID,SheetNo,RecordTime,StartTime,FinishTime,TablePerson,SuperPerson,(select ClassName from tClassDoc where ClassID=A.ClassID)as ClassName,PNO,Status,CheckPerson,CheckDate,TotalMoney,Memo from tSendWorker A where ClassID = " + ClassID + " and Status>0 and FinishTime>='" + DateTime.Today + "'", "SheetID", "", CurrentPageIndex, 15, out pag);
            }
            else
                return db.ProcPages("select SheetID,SheetNo,RecordTime,StartTime,FinishTime,TablePerson,SuperPerson,(select ClassName from tClassDoc where ClassID=A.ClassID)as ClassName,PNO,Status,CheckPerson,CheckDate,TotalMoney,Memo from tSendWorker A where ClassID = 0 and Status>0 and FinishTime>='" + DateTime.Today + "'", "SheetID", "", CurrentPageIndex, 15, out pag);
        }

        /// <summary>
        /// 司机历史任务
        /// </summary>
        /// <param name="where"></param>
        /// <param name="CurrentPageIndex"></param>
        /// <param name="pag"></param>
        /// <param name="toDay">true:获取当日完成任务
        /// false:获取历史任务</param>
        /// <returns></returns>
        public DataSet GetSerchPages(string where, int CurrentPageIndex, out int pag,bool toDay)
        {
            // With true, the caller's where fragment follows "Status>0 " and must start with
            // "and". With false, where is ignored and tasks whose FinishTime is later than today's
            // midnight are listed.
            if (toDay)
            {
                return db.ProcPages("select * from tSendWorker where Status>0 " + where, "SheetID", "", CurrentPageIndex, 15, out pag);
            }
            else
                return db.ProcPages("select * from tSendWorker where Status>0 and FinishTime>'" + DateTime.Today + "'", "SheetID", "", CurrentPageIndex, 15, out pag);
        }

        /// <summary>
        /// 获取开工时间
        /// </summary>
        /// <returns></returns>
        public string GetStartTime()
        {
            string Msg = "";
            // StartTime is compared with today's date written as yyyy-MM-dd, with no time part.
            DataView dv = new DataView(db.SelectDataBase("select * from tSendWorker where Status>0 and StartTime = '" + System.DateTime.Today.ToString("yyyy-MM-dd") + "'").Tables[0]);
            // With no rows the message is returned alone; otherwise each SheetNo is followed by an
            // HTML break, so sheets A1 and A2 give "A1<br>A2<br>".
            if (dv.Count == 0)
            {
                Msg = "无任务单";
            }
            for (int i = 0; i < dv.Count; i++)
            {
                Msg = Msg + dv[i]["SheetNo"].ToString() + "<br>";
            }
            return Msg;
        }

        /// <summary>
        /// 排班请假
        /// </summary>
        /// <returns></returns>
        public int NewDay()
        {
            // The values are positional and follow the table's column order: WriteDate, CallDate,
            // EmpNo, Readme. No DayID value is given.
            return db.UpdateDataBase("insert into tClassDocLog values('" + WriteDate + "','" + CallDate + "','" + Quote(EmpNo) + "','" + Quote(Readme) + "')");
        }

        /// <summary>
        /// 完成工作
        /// </summary>
        /// <param name="SheetID"></param>
        public void SetPlanEnd(string SheetID)
        {
            // Status 4 marks the task finished; the result of UpdateDataBase is discarded.
            db.UpdateDataBase("update tSendWorker set Status = 4 where SheetID = '" + Quote(SheetID) + "'");
        }

        /// <summary>
        /// 开始工作
        /// </summary>
        /// <param name="SheetID"></param>
        public void SetPlanStart(string SheetID)
        {
            // Status 3 marks the task started; as with SetPlanEnd, the update result is not
            // returned.
            db.UpdateDataBase("update tSendWorker set Status = 3 where SheetID = '" + Quote(SheetID) + "'");
        }

        /// <summary>
        /// 编辑排班请假日志
        /// </summary>
        /// <param name="DayID"></param>
        /// <returns></returns>
        public int UpdateDay(string DayID)
        {
            // Only CallDate and Readme change; WriteDate and EmpNo keep their stored values
            // whatever the properties hold.
            return db.UpdateDataBase("update tClassDocLog set CallDate='" + CallDate + "',Readme='" + Quote(Readme) + "' where DayID='" + Quote(DayID) + "'");
        }

        /// <summary>
        /// 请假日期
        /// </summary>
        public DateTime CallDate
        {
            get { return _CallDate; }
            set { _CallDate = value; }
        }

        /// <summary>
        /// 日志Id
        /// </summary>
        public int DayID
        {
            get { return _DayID; }
            set { _DayID = value; }
        }

        /// <summary>
        /// 司机编号
        /// </summary>
        public string EmpNo
        {
            get { return _EmpNo; }
            set { _EmpNo = value; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        public string Readme
        {
            get { return _Readme; }
            set { _Readme = value; }
        }

        /// <summary>
        /// 填写时间
        /// </summary>
        public DateTime WriteDate
        {
            get { return _WriteDate; }
            set { _WriteDate = value; }
        }
    }
}
