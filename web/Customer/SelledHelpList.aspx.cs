/*
 * Lists after-service records in a paged grid, with search, delete and permission checks under
 * right 19005. The filter text begins as "DelFlag=1", and conditions from the request and the
 * search box are added to it. It is kept in ViewState["WhereStr"], which ServiceBind reads, so
 * WhereMethod must run before the first bind. When the hidden PG field holds "ok", after the add
 * dialog or a delete, the grid is rebound at the page saved in ViewState.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Customer_SelledHelpList : PageBase
{
    TAfterService TSList;
    /// <summary>
    /// Holds the filter only for the current request; ServiceBind reloads it from ViewState.
    /// </summary>
    protected string WhereStr = "";
    #region 
    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        // The page number is saved so that a later refresh through PG returns to the same page.
        this.ViewState["Page"] = e.NewPageIndex.ToString();
        anpService.CurrentPageIndex = e.NewPageIndex;
        ServiceBind(e.NewPageIndex);
    }
    #endregion 
    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void bnSerach_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Each search starts again from the base filter, so earlier search terms are dropped.
        WhereMethod();
        if (tbCustName.Text.Trim()!= "")
        {
            // Single quotes are doubled before the text is placed inside the quoted LIKE pattern.
            WhereStr = WhereStr + " and CustName like '%" + tbCustName.Text.Replace("'", "''") + "%'";
        }

        if (tbServiceTitle.Text.Trim() != "")
        {
            WhereStr = WhereStr + " and Title like '%" + tbServiceTitle.Text.Replace("'", "''") + "%'";
        }
        
        // DateTime.MinValue stands for an empty picker, because Page_Load sets both pickers to it.
        if (dpStartDate.Date.ToString().Trim() != DateTime.MinValue.ToString())
        {
            // The end bound is "< end date + 1 day", so records from any time on the end day are
            // included.
            if (dpEndDate.Date.ToString().Trim() != DateTime.MinValue.ToString())
                WhereStr = WhereStr + " and ServiceDate>='" + dpStartDate.Date + "' and ServiceDate<'" + dpEndDate.Date.AddDays(1) + "'";
            else if (dpEndDate.Date.ToString().Trim() == DateTime.MinValue.ToString())
                WhereStr = WhereStr + " and ServiceDate>='" + dpStartDate.Date + "'";
        }
        if (dpStartDate.Date.ToString().Trim() == DateTime.MinValue.ToString())
        {
            if (dpEndDate.Date.ToString().Trim() != DateTime.MinValue.ToString())
                WhereStr = WhereStr + " and ServiceDate<'" + dpEndDate.Date.AddDays(1) + "'";
        }
        this.ViewState["WhereStr"] = WhereStr;
        // A new search always shows page 1.
        ServiceBind(1);
    }

    private void dgService_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            // Rows open the detail dialog on click only for users who hold the Q right.
            if (TGlobal.HaveRight(this.Page, 19005, "Q", ""))
            {
                TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWinM('../js/modalWin.htm?page=../Customer/SelledHelpShow.aspx?ServiceID=" + dgService.DataKeys[e.Item.ItemIndex].ToString() + "','ServoceMod')");
            }
        }
    }
    private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string DSClassID = "";
        if (!TGlobal.HaveRight(this.Page, 19005, "D", ""))
            return;
        if (Request.Form["chkID"] == null)
        {
            Response.Write("<script language=javascript>" + "alert('请选择你要删除的内容！');history.go(-1);</script>");
            return;
        }
        else
        {
            string str = Request.Form["chkID"].ToString();
            // Checked boxes post as comma-joined IDs; the trailing comma is trimmed off before the
            // list goes to Delete.
            DSClassID = str.TrimEnd(',');
        }

        if (DSClassID.Length != 0)
        {
            TSList = new TAfterService();
            // Zero means success. PG is then set to "ok" and the form is resubmitted, and the next
            // Page_Load rebinds at the saved page.
            if (TSList.Delete(DSClassID) == 0)
            {
                PG.Text = "ok";
                Page.ClientScript.RegisterStartupScript(this.GetType(), "aa", "<script language=javascript>document.forms[0].submit();</script>");
            }
        }
    }
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        base.OnInit(e);
    }
    
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
        this.bnSerach.Click += new System.Web.UI.ImageClickEventHandler(this.bnSerach_Click);
        this.dgService.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgService_ItemDataBound);
    }
    #endregion
    #region 页面权限服务
    /// <summary>
    /// Applies right 19005: without Q the page is closed or sent to the error page, and without A,
    /// M or D the matching controls are disabled on the client or hidden.
    /// </summary>
    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 19005, "Q", ""))
        {
            // Without an EmpID in session the user goes to the error page; otherwise an alert
            // closes the window and the response ends.
            if (Session["EmpID"] == null)
                Response.Redirect(TGlobal.C_Error_Page);
            else
            {
                Response.Write("<script language=javascript>alert('对不起！你没有权限...');window.close();</script>");
                Response.End();
            }
            return;
        }
        
        if (!TGlobal.HaveRight(this.Page, 19005, "A", ""))
        {
            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 19005, "M", ""))
        {
            foreach (DataGridColumn col in dgService.Columns)
            {
                // The edit column is found by its header text, so renaming that header in the
                // markup breaks this hiding.
                if (col.HeaderText == "修改")
                {
                    col.Visible = false;
                    break;
                }
            }
        }
        if (!TGlobal.HaveRight(this.Page, 19005, "D", ""))
        {
            IButDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        TGlobal.HaveRight(this.Page, 19005, "C", "");
    }
    #endregion
    #region 页面加载
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!this.IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            btnAdd.Attributes.Add("onclick", "javascript:var RE=fnOpenModWinM('../js/modalWin.htm?page=../Customer/SelledHelp.aspx','CustAddModl');if(RE!=null){if(RE!=''){document.all.PG.value='ok';document.forms[0].submit();}}return false;");
            IButDel.Attributes.Add("onclick", "return confirm('确定要删除？')");
            // Both pickers start at DateTime.MinValue, which bnSerach treats as no date limit.
            dpStartDate.Date = DateTime.Parse("0001-1-1 0:00:00");
            dpEndDate.Date = DateTime.Parse("0001-1-1 0:00:00");
            ISPower();
            // The Q check is repeated because the return in ISPower leaves only ISPower, not
            // Page_Load.
            if (!TGlobal.HaveRight(this.Page, 19005, "Q", ""))
                return;
            WhereMethod();
            ServiceBind(1);
            
        }
        // Set after the add dialog returns a value or after a delete; it is cleared here so the
        // grid is rebound only once.
        if (PG.Text == "ok")
        {
            PG.Text = "";
            if (this.ViewState["Page"] != null)
                ServiceBind(Convert.ToInt32(this.ViewState["Page"]));
            else ServiceBind(1);
        }
    }
    #endregion
    /// <summary>
    /// Reads the saved filter, fetches one page together with the total row count, and sets the
    /// pager so that its page count and the custom info text follow that total.
    /// </summary>
    private void ServiceBind(int iCurPage)
    {
        int LineCount = 0; int iAllPages = 1;
        //设置每页显示的记录数
        WhereStr = this.ViewState["WhereStr"].ToString();
        TSList = new TAfterService();
        // Page size is set before the query, because GetCustList takes it to size the page it
        // returns.
        anpService.PageSize = TGlobal.PAGESIZE;

        DataSet dstemp = TSList.GetCustList(WhereStr, iCurPage, anpService.PageSize, out LineCount, out iAllPages);
        dgService.DataSource = dstemp;
        dgService.DataBind();

        //显示总页码等
        anpService.RecordCount = LineCount;
        anpService.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", anpService.CurrentPageIndex, anpService.PageCount, anpService.RecordCount, anpService.PageSize);
    }
    /// <summary>
    /// 从前台接收参数
    /// </summary>
    private void WhereMethod()
    {
        this.WhereStr = "DelFlag=1";
        if (Request.Params["CutID"] != null)
        {
            int custId;
            // A CutID that is not numeric leaves custId at 0, so the filter becomes CustomerID=0.
            int.TryParse(Request.Params["CutID"].ToString(), out custId);
            WhereStr = WhereStr + " and CustomerID=" + custId;
        }
        this.ViewState["WhereStr"] = this.WhereStr;
    }
}
