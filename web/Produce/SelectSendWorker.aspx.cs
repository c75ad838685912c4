/*
 * Lets the user pick one dispatch sheet from tSendWorker and hands it back to the opening window
 * as "SheetID|SheetNo|PNO|ClassID". The grid shows sheets with Status from 1 to 3, fifteen rows
 * per page, with plan number and class name looked up by subqueries. Each row's radio button
 * returns its sheet on click, and the OK button does the same from the posted radio value.
 * PageBind serves the first load, while searching and paging both go through btnSerch_Click so the
 * text-box filters are reapplied.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using Com.Beldador.Storage;
using System.Data.OleDb;
using ZDClass;

public partial class Produce_SelectSendWorker : PageBase
{
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    ZDClass.Database db = new ZDClass.Database();

    private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        //得到该单据的资料
        if (this.Request.Form["radID"] == null)
        {
            Tools.ShowMessage(KPopupWin1, "提示", "请选择某个单据！", 300, 240);
            // Rebinds the grid with the unfiltered query at the current page index after the
            // message.
            PageBind();
            return;
        }
        string strID = this.Request.Form["radID"].ToString();
        System.Data.DataView dvSendWorker = new DataView();
        dvSendWorker.Table = db.SelectDataBase("select * from tSendWorker where SheetID='" + SqlText(strID) + "'").Tables[0];
        // Builds the pipe-separated return value from the first row matching the posted ID.
        strID = dvSendWorker[0]["SheetID"] + "|" + dvSendWorker[0]["SheetNo"] + "|" + dvSendWorker[0]["PNO"] + "|" + dvSendWorker[0]["ClassID"];
        // JavaScriptStringEncode escapes the value for the single-quoted script literal; the
        // window then closes.
        Response.Write("<script language='javascript'>var proList='" + HttpUtility.JavaScriptStringEncode(strID) + "';window.returnValue=proList;window.close();</script>");
    }

    private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        //设置查询条件
        string strWhere = "";
        if (this.txWorkNo.Text != "")
        {
            // Each clause begins with a space and AND and is appended after the fixed Status
            // condition of the query below.
            strWhere = strWhere + " AND SheetNo = '" + SqlText(this.txWorkNo.Text) + "'";
        }
        if (this.txPlanNo.Text != "")
        {
            // Plan number and class name are matched through the same subqueries that produce the
            // PlanNO and ClassName columns.
            strWhere = strWhere + " AND (select SheetNo from tProductPlan where SheetID=A.PlanID)= '" + SqlText(this.txPlanNo.Text) + "'";
        }
        if (this.txClassName.Text != "")
        {
            strWhere = strWhere + " AND (select ClassName from tClassDoc where ClassID=A.ClassID) ='" + SqlText(this.txClassName.Text) + "'";
        }        
        if (this.txPNO.Text != "")
        {
            strWhere = strWhere + " AND PNO = '" + SqlText(this.txPNO.Text) + "'";
        }
        int MaxRecord = 1;
        // A real click resets to page 1; paging calls this method with a null e so the chosen page
        // is kept.
        if (e != null) this.KProcPage1.CurrentPageIndex = 1;
        KProcPage1.ConnDs = db.ProcPages("select SheetID,SheetNo,(select SheetNo from tProductPlan where SheetID=A.PlanID)as PlanNO,RecordTime,StartTime,FinishTime,TablePerson,SuperPerson,(select ClassName from tClassDoc where ClassID=A.ClassID)as ClassName,PNO,Status,CheckPerson,CheckDate,TotalMoney,Memo from tSendWorker A where  Status>0 and Status<4 " + strWhere, "SheetID", "", this.KProcPage1.CurrentPageIndex, 15, out MaxRecord);
        this.KProcPage1.Pages = MaxRecord;
        this.KProcPage1.BindPager();
    }

    /// <summary>
    /// Builds the click script for a row's radio button, returning the same pipe-separated value as
    /// btnOk_Click without a postback.
    /// </summary>
    private string GetSheetID(string SheetID)
    {
        string proList = "";
        System.Data.DataView dvSendWorker = new DataView();
        dvSendWorker.Table = db.SelectDataBase("select * from tSendWorker where SheetID='" + SqlText(SheetID) + "'").Tables[0];
        proList = dvSendWorker[0]["SheetID"] + "|" + dvSendWorker[0]["SheetNo"] + "|" + dvSendWorker[0]["PNO"] + "|" + dvSendWorker[0]["ClassID"];

        // The value is encoded for a JavaScript string and the whole script again for an HTML
        // attribute, since it is placed inside the radio's onclick attribute.
        return HttpUtility.HtmlAttributeEncode("window.returnValue=\"" + HttpUtility.JavaScriptStringEncode(proList) + "\";window.close();");
    }

    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    #region 绑定函数

    /// <summary>
    /// 页面绑定
    /// </summary>
    private void PageBind()
    {
        int MaxRecord = 1;
        KProcPage1.ConnDs = db.ProcPages("select SheetID,SheetNo,(select SheetNo from tProductPlan where SheetID=A.PlanID)as PlanNO,RecordTime,StartTime,FinishTime,TablePerson,SuperPerson,(select ClassName from tClassDoc where ClassID=A.ClassID)as ClassName,PNO,Status,CheckPerson,CheckDate,TotalMoney,Memo from tSendWorker A where Status>0 and Status<4", "SheetID", "", this.KProcPage1.CurrentPageIndex, 15, out MaxRecord);
        this.KProcPage1.Pages = MaxRecord;
        this.KProcPage1.ControlToPaginate = this.KDataGrid1.ID;
        this.KDataGrid1.TotalField = "TotalMoney";
        this.KProcPage1.BindPager();
    }

    #region 绑定Datagrid

    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string sheetID = e.Item.Cells[1].Text;
        // The twelfth cell holds the numeric status; each known value gets its own label text and
        // colour, and any other value leaves the label as it is.
        string status = e.Item.Cells[11].Text;
        if (((e.Item.ItemIndex != -1) && (sheetID != this.KDataGrid1.HideText)))
        {
            Label lblStatus = (Label)e.Item.FindControl("lblStatus");
            switch (status)
            {
                case "1":
                    lblStatus.Text = "已审核";
                    break;
                case "2":
                    lblStatus.Text = "已生成领料单";
                    lblStatus.ForeColor = Color.Green;
                    break;
                case "3":
                    lblStatus.Text = "正在生产";
                    lblStatus.ForeColor = Color.Pink;
                    break;
                case "4":
                    lblStatus.Text = "已完成";
                    lblStatus.ForeColor = Color.Blue;
                    break;
                case "5":
                    lblStatus.Text = "已质检";
                    lblStatus.ForeColor = Color.YellowGreen;
                    break;
                case "6":
                    lblStatus.Text = "已生成入库单";
                    lblStatus.ForeColor = Color.Plum;
                    break;

            }
            Label lblchoice = (Label)e.Item.FindControl("lblchoice");
            // The radio's name radID and its value are what btnOk_Click later reads from
            // Request.Form.
            lblchoice.Text = "<input type='radio' name='radID' value='" + e.Item.Cells[1].Text + "' onclick='" + GetSheetID(e.Item.Cells[1].Text) + "'>";
        }
    }
    #endregion

    #region 页面交换

    /// <summary>
    /// 页面切换
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        this.KProcPage1.CurrentPageIndex = e.NewPageIndex;
        this.KProcPage1.ControlToPaginate = this.KDataGrid1.ID;
        this.KDataGrid1.TotalField = "TotalMoney";
        // Passing null instead of event arguments keeps the new page index and reruns the search
        // with the current filters.
        this.btnSerch_Click(sender, null);
    }
    #endregion

    #endregion

    #region Web 窗体设计器生成的代码

    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
        this.btnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSerch_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
    }
    #endregion

    /// <summary>
    /// 初始化页面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            KProcPage1.CurrentPageIndex = 1;
            PageBind();
        }
    }

    
}
