/*
 * Renders a month calendar and two work-record grids for the signed-in employee, keyed by
 * Session["EmpNO"]. ViewState["Ymonth"] holds the month being shown; the year and month buttons
 * shift it and then rebuild everything. Clicking a grid row writes its id into the hidden
 * inputTemp field, and the later start, end and delete commands act on that stored id. Because the
 * calendar table is added to pCalendar as a dynamic control, nearly every postback path calls
 * ShowCalendar again, along with PageBind and a rebind of KDataGrid2.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using IXRIRA.WebComponents;
using ZDClass;
using KP.Calendars;

public partial class Produce_WorkCarDate : PageBase
{
    /// <summary>
    /// A new instance is created with each page object, so it carries no state from one request to
    /// the next.
    /// </summary>
    TWorkCarDate wc = new TWorkCarDate();

    /// <summary>
    /// The order follows DayOfWeek, with Sunday at 0, so index i names the calendar column i.
    /// </summary>
    static string[] WeekNames = { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_WorkCarDate;

            // ShowCalendar casts this entry to DateTime, so it must be set before the first call.
            ViewState["Ymonth"] = DateTime.Today;
            //显示日历
            ShowCalendar();
            //显示明细表
            KProcPage1.CurrentPageIndex = 1;
            PageBind();
            KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(), true);
            KDataGrid2.BindGrid();

            lblWork.Text = wc.GetStartTime();
            // The returned text is compared with a fixed "no task sheet" string, and any other
            // value is shown as today's sheet number.
            if (lblWork.Text != "无任务单")
            {
                Tools.ShowMessage(KPopupWin1, "提示", "今天的任务单号是：" + lblWork.Text, 300, 240);
            }

        }else
        {
            // The double-click dialog is given the field name txDbClick. When that field returns
            // as "1", the page refreshes and then clears the flag so the next postback does not
            // refresh again.
            if (txDbClick.Value == "1")
            {
                ShowCalendar();
                PageBind();
                KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(),true);
                KDataGrid2.BindGrid();

                txDbClick.Value = "";
            }
            lblWork.Text = wc.GetStartTime();
            if (lblWork.Text != "无任务单")
            {
                Tools.ShowMessage(KPopupWin1, "提示", "今天的任务单号是：" + lblWork.Text, 300, 240);
            }
        }
    }

    #region 显示日历
    private void ShowCalendar()
    {
        DateTime month = (DateTime)ViewState["Ymonth"];
        // This shows the stored date rather than today. After navigating with the month buttons,
        // the day part comes from the shifted date.
        lblToday.Text = "今天是："
          + month.Year.ToString() + "年"
          + month.Month.ToString() + "月"
          + month.Day.ToString() + "日";
        //创建一个table
        Table table = new Table();

        #region 输出周信息
        TableRow tr = new TableRow();
        table.Rows.Add(tr);
        for (int i = 0; i < 7; i++)
        {
            TableCell td = new TableCell();
            tr.Cells.Add(td);
            td.Text = WeekNames[i];
            td.HorizontalAlign = HorizontalAlign.Center;
        }
        #endregion
        #region 输出本月最开始日期的空列
        int day_count = 0;
        // This counts the days from the 1st back to the nearest Sunday. If the 1st is a Wednesday
        // (3), it steps Wed, Tue, Mon and gives 3. If the 1st is a Sunday, it gives 0.
        for (DateTime d = new DateTime(month.Year, month.Month, 1);
        (int)d.DayOfWeek != 0; d = d.AddDays(-1))
        {
            day_count++;
        }
        tr = new TableRow();
        table.Rows.Add(tr);
        // A single spanning cell pads the first week so that the 1st lands under its weekday. No
        // padding cell is added when the month starts on a Sunday.
        if (day_count > 0)
        {
            TableCell td = new TableCell();
            tr.Cells.Add(td);
            td.ColumnSpan = day_count;
        }
        #endregion
        #region 输出日期信息

        //取定本月是否有节气及是哪几天
        int[] days = LunarDate.SolarTermDays(month.Year, month.Month);

        for (DateTime d = new DateTime(month.Year, month.Month, 1);
            d.Month == month.Month; d = d.AddDays(1))
        {
            TableCell td = new TableCell();
            tr.Cells.Add(td);
            td.Text = d.Day.ToString();
            td.HorizontalAlign = HorizontalAlign.Center;
            //求取农历信息
            LunarDate lunar = new LunarDate(d);
            // Each month has two solar terms stored at indexes (month-1)*2 and (month-1)*2+1, so
            // March uses 4 and 5. A solar term takes priority over the lunar month name, which
            // only appears on lunar day 1. All other days show the lunar day name.
            if (d.Day == days[0])
                td.Text += "<font color=\"blue\">"
                  + LunarDate.SolarTermNames[(month.Month - 1) * 2]
                  + "</font>";
            else if (d.Day == days[1])
                td.Text += "<font color=\"blue\">"
                  + LunarDate.SolarTermNames[(month.Month - 1) * 2 + 1]
                  + "</font>";
            else if (lunar.Day == 1)
                td.Text += "<font color=\"red\">" + lunar.MonthName + "</font>";
            else
                td.Text += "<font color=\"green\">" + lunar.DayName + "</font>";
            //如果本日是周六，且下一日属于本月，则换行
            if (d.DayOfWeek == DayOfWeek.Saturday)
            {
                // A new row is started only if the following day is still in this month. This
                // prevents an empty trailing row when the month ends on a Saturday.
                if (d.AddDays(1).Month == month.Month)
                {
                    tr = new TableRow();
                    table.Rows.Add(tr);
                }
            }
        }
        #endregion
        #region 设置表格格式
        table.Width = new Unit("100%");
        table.CellPadding = 1;
        table.CellSpacing = 0;
        table.BorderWidth = 1;
        table.BorderColor = Color.Blue;
        table.GridLines = GridLines.Both;
        pCalendar.Controls.Add(table);
        #endregion
    }
    #endregion

    #region 查看产量记录
    private void KDataGrid2_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
    {
        // The page index is set before rebinding, so the rebind renders the requested page.
        KDataGrid2.CurrentPageIndex = e.NewPageIndex;
        KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(),true);
        KDataGrid2.BindGrid();
        PageBind();
        ShowCalendar();
    }
    #endregion

    #region 双击事件
    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string ID = e.Item.Cells[0].Text;
        string SheetID = e.Item.Cells[1].Text;
        string status = e.Item.Cells[7].Text;

        // The -1 check skips header and footer rows, and HideText excludes filler rows. Cells 1
        // and 7 must hold the sheet id and status.
        if ((e.Item.ItemIndex != -1) && (ID != KDataGrid1.HideText))
        {
            //显示状态
            Label labStatus = (Label)e.Item.FindControl("lblStatus");
            // Status codes other than 1 to 4 leave the label unchanged.
            switch (status)
            {
                case "1":
                    labStatus.Text = "已审核";
                    labStatus.ForeColor = Color.Red;
                    break;
                case "2":
                    labStatus.Text = "已生成领料单";
                    labStatus.ForeColor = Color.Green;
                    break;
                case "3":
                    labStatus.Text = "正在生产";
                    labStatus.ForeColor = Color.Pink;
                    break;
                case "4":
                    labStatus.Text = "已完成";
                    labStatus.ForeColor = Color.Blue;
                    break;
            }
            //双击弹出对话盒
            e.Item.Attributes["onClick"] = "document.all.inputTemp.value=" + SheetID + ";OnGridFoucsClick(this);";
            e.Item.Attributes["onDblClick"]= "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdSendWorkerEdit.aspx?SheetID="+SheetID+"',850,580,'txDbClick');";
        }
    }
    #endregion
    #region 结束日期
    private void KDataGrid1_ItemCommand(object source, DataGridCommandEventArgs e)
    {
        // Both branches use inputTemp, which is the row last clicked on the client. The row that
        // holds the button is not used.
        if (e.CommandName == "Start")
        {
            wc.SetPlanStart(inputTemp.Value);
        }
        else
        {
        wc.SetPlanEnd(inputTemp.Value);
        }
        PageBind();
        KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(),true);
        KDataGrid2.BindGrid();
        ShowCalendar();
    }
    #endregion

    #region 删除每天的产量记录
    private void KDataGrid2_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
        // The deleted record is the one whose id was last written to inputTemp by a KDataGrid2 row
        // click.
        wc.DelDay(inputTemp.Value);
        KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(),true);
        KDataGrid2.BindGrid();
        PageBind();
        ShowCalendar();

    }
    #endregion

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        // InitializeComponent runs before base.OnInit, so the event handlers are attached before
        // the controls raise any events.
        base.OnInit(e);
    }

    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnUpYear.Click += new System.EventHandler(this.btnUpYear_Click);
        this.btnDoYear.Click += new System.EventHandler(this.btnDoYear_Click);
        this.btnUpMonth.Click += new System.EventHandler(this.btnUpMonth_Click);
        this.btnDoMonth.Click += new System.EventHandler(this.btnDoMonth_Click);
        this.KDataGrid2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid2_PageIndexChanged);
        this.KDataGrid2.DeleteCommand += new DataGridCommandEventHandler(KDataGrid2_DeleteCommand);
        this.KDataGrid2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid2_ItemDataBound);
        this.KDataGrid1.ItemCommand += new DataGridCommandEventHandler(KDataGrid1_ItemCommand);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
    }
    #endregion

    #region 处理分页用的函数
    /// <summary>
    /// 分页参数
    /// </summary>
    void PageBind()
    {
        // The employee number is mapped to a class id, which scopes the paged query for
        // KDataGrid1.
        string classID = wc.GetClassID(Session["EmpNO"].ToString());
        int pages = 1;
        // The initial value of pages is replaced by the out argument, which reports the total page
        // count for the pager.
        KProcPage1.ConnDs = wc.GetPages(classID, KProcPage1.CurrentPageIndex, out pages);
        KProcPage1.Pages = pages;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        KProcPage1.BindPager();
    }



    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        // PageBind reads CurrentPageIndex, so the index must be updated first.
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        PageBind();
        ShowCalendar();
    }
    #endregion

    #region 前一月、后一月、前一年和后一年
    private void btnUpYear_Click(object sender, EventArgs e)
    {
        // This holds the day of month. AddMonths and AddYears clamp to the month end, so Jan 31
        // plus one month gives Feb 28 or 29.
        ViewState["Ymonth"] = ((DateTime)ViewState["Ymonth"]).AddYears(-1);
        ShowCalendar();
        PageBind();
        KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(),true);
        KDataGrid2.BindGrid();
    }

    private void btnDoYear_Click(object sender, EventArgs e)
    {
        ViewState["Ymonth"] = ((DateTime)ViewState["Ymonth"]).AddYears(1);
        ShowCalendar();
        PageBind();
        KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(),true);
        KDataGrid2.BindGrid();
    }

    private void btnUpMonth_Click(object sender, EventArgs e)
    {
        ViewState["Ymonth"] = ((DateTime)ViewState["Ymonth"]).AddMonths(-1);
        ShowCalendar();
        PageBind();
        KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(),true);
        KDataGrid2.BindGrid();
    }

    private void btnDoMonth_Click(object sender, EventArgs e)
    {
        ViewState["Ymonth"] = ((DateTime)ViewState["Ymonth"]).AddMonths(1);
        ShowCalendar();
        PageBind();
        KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(),true);
        KDataGrid2.BindGrid();
    }
    #endregion


    private void KDataGrid2_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string strBill = e.Item.Cells[0].Text;
        string strID = e.Item.Cells[1].Text;
        string dateString = e.Item.Cells[2].Text;
        if ((e.Item.ItemIndex != -1) && (strBill != KDataGrid2.HideText))
        {
            // The format has no zero padding, so the cell text must use the same unpadded form for
            // the red highlight to match.
            if (dateString == DateTime.Today.ToString("yyyy-M-d"))
            {
                e.Item.ForeColor = Color.Red;
            }
            // This stores the record id used by KDataGrid2_DeleteCommand.
            e.Item.Attributes["onClick"] = "document.all.inputTemp.value=" + strID + ";OnGridFoucsClick(this);";
            e.Item.Attributes["onDblClick"] = "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/WorkCarDateLog.aspx?ID=" + strID + "',650,500,'txDbClick');";
        }
    }

    #region 按时间查询
    private void tbSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strWhere = "";
        string classID = wc.GetClassID(Session["EmpNO"].ToString());
        DateTime startTime;
        DateTime endTime;
        // The date filter applies only when both boxes are filled and both parse. Otherwise the
        // else branch filters by class id instead.
        if (txStartTime.Text != "" && txEndTime.Text != ""
            && DateTime.TryParse(txStartTime.Text, out startTime)
            && DateTime.TryParse(txEndTime.Text, out endTime))
        { //按时间查询
            // Both bounds are written in a fixed 24-hour pattern, so the text does not depend on
            // the server culture. The filter starts with AND, so it is meant to be appended to an
            // existing condition.
            strWhere = strWhere + "AND FinishTime BETWEEN '" + startTime.ToString("yyyy-MM-dd HH:mm:ss") + "' AND '" + endTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            int pages = 1;
            // The final argument is true here and false in the class-id branch, which tells
            // GetSerchPages which kind of filter it receives.
            KProcPage1.ConnDs = wc.GetSerchPages(strWhere, KProcPage1.CurrentPageIndex, out pages, true);
            KProcPage1.Pages = pages;
            KProcPage1.BindPager();
            KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(), true);
            KDataGrid2.BindGrid();
            ShowCalendar();

            // This return exits the date-range path early, so the class-id rebinding in the else
            // branch does not run.
            return;
        }
        else
        {
            int pages = 1;
            KProcPage1.ConnDs = wc.GetSerchPages("and ClassID=" + classID, KProcPage1.CurrentPageIndex, out pages, false);
            KProcPage1.Pages = pages;
            KProcPage1.ControlToPaginate = "KDataGrid1";
            KProcPage1.BindPager();
            KDataGrid2.ConnDs = wc.GetDateLog(Session["EmpNO"].ToString(), true);
            KDataGrid2.BindGrid();
            ShowCalendar();
        }
    }
    #endregion
}
