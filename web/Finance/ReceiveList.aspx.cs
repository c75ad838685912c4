/*
 * Lists customers in a paged grid, with filters for code, name, status and a SellAllDate range.
 * The base filter "C.DelFlag=1" plus any search conditions is stored in ViewState["WhereStr"].
 * GetBind always reads the filter back from there before calling TCustomer.MultPageList, so paging
 * and refreshes reuse the last search. The current page is also kept in ViewState["Page"], so a
 * request whose PG box says "ok" can rebind at the same page. On first load ISPower redirects or
 * ends the response without query right 18001 Q, and hides the add column without right A.
 */
using System;
using System.Drawing.Design;
using System.Web;
using System.Web.Caching;
using System.Web.Compilation;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BusinessClass;
using ZDClass;
using System.Data.SqlClient;
using IXRIRA.WebComponents;


public class Finance_ReceiveList : PageBase, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// This is a working copy only. The value GetBind uses is the one in ViewState["WhereStr"].
    /// </summary>
    protected string WhereStr;
    
    /// <summary>
    /// When its posted text is "ok", Page_Load clears it and rebinds the grid.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox PG;
    
    protected System.Web.UI.WebControls.TextBox SellID;
    
    /// <summary>
    /// Copied from the Check query-string value on first load.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox tbCheck;
    
    protected xImageButton.MouseImage btnClose;
    
    protected System.Web.UI.WebControls.TextBox tbCustCoding;
    
    protected System.Web.UI.WebControls.TextBox tbCustName;
    
    protected System.Web.UI.WebControls.DropDownList ddlStatus;
    
    protected System.Web.UI.WebControls.ImageButton imbSearch;
    
    protected CustomControls.DatePicker dpStartDate;
    
    protected CustomControls.DatePicker dpEndDate;
    
    protected System.Web.UI.WebControls.DataGrid dgSell;
    
    protected Wuqi.Webdiyer.AspNetPager anpGet;
    
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    
    
    #region 属性声明
    
    protected new System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion

    
    #region 方法声明
    
    /// <summary>
    /// The page is saved so that the PG refresh path in Page_Load can return to it.
    /// </summary>
    private void anpGet_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) {
        this.ViewState["Page"] = e.NewPageIndex.ToString();
        this.anpGet.CurrentPageIndex = e.NewPageIndex;
        this.GetBind();
    }
    
    /// <summary>
    /// ViewState["WhereStr"] must already be set by WhereMethod or imbSearch_Click. Otherwise
    /// ToString on null throws.
    /// </summary>
    private void GetBind() {
        int rowcount = 0;
        int pagecn = 1;
        this.WhereStr = this.ViewState["WhereStr"].ToString();
        Com.Beldador.Storage.TCustomer customer = new Com.Beldador.Storage.TCustomer();
        this.anpGet.PageSize = Com.Beldador.Storage.TGlobal.PAGESIZE;
        System.Data.DataSet ds = customer.MultPageList(this.WhereStr, this.anpGet.CurrentPageIndex, this.anpGet.PageSize, ref rowcount, ref pagecn);
        this.dgSell.DataSource = ds;
        this.dgSell.DataBind();
        this.anpGet.RecordCount = rowcount;
        // PageCount comes from the pager once RecordCount is set, so this line must follow it. For
        // example, 45 records at 20 per page, viewed on page 3, reads 当前第3/3页 共45条记录 每页20条.
        this.anpGet.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", new object[] {
                    this.anpGet.CurrentPageIndex, 
                    this.anpGet.PageCount, 
                    this.anpGet.RecordCount, 
                    this.anpGet.PageSize});
    }
    
    private void imbSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
        // The filter restarts from the base condition, so conditions from earlier searches do not
        // pile up.
        this.WhereMethod();
        if ((this.tbCustCoding.Text.Trim() != "")) {
            // Single quotes are doubled so the input stays inside the SQL string literal. For
            // example, O'Neil becomes O''Neil.
            this.WhereStr = (this.WhereStr +(" and C.CustNO like \'%" +(this.tbCustCoding.Text.Replace("\'", "\'\'") +"%\'")));
        }
        if ((this.tbCustName.Text.Trim() != "")) {
            this.WhereStr = (this.WhereStr +(" and C.FullName like \'%" +(this.tbCustName.Text.Replace("\'", "\'\'") +"%\'")));
        }
        // An empty selected value adds no status condition, so all statuses match.
        if ((this.ddlStatus.SelectedValue != "")) {
            this.WhereStr = (this.WhereStr +(" and Status=" +this.ddlStatus.SelectedValue));
        }
        // DateTime.MinValue means no date was picked. Page_Load sets both pickers to it, and both
        // bounds are exclusive.
        if (((this.dpStartDate.Date != DateTime.MinValue) 
                    && (this.dpEndDate.Date != DateTime.MinValue))) {
            // Each date is written in its default string form, which depends on the server's
            // current culture.
            this.WhereStr = (this.WhereStr +(" and SellAllDate>\'" +(this.dpStartDate.Date +("\' and SellAllDate<\'" +(this.dpEndDate.Date +"\'")))));
        }
        else {
            if (((this.dpStartDate.Date != DateTime.MinValue) 
                        && (this.dpEndDate.Date == DateTime.MinValue))) {
                this.WhereStr = (this.WhereStr +(" and SellAllDate>\'" +(this.dpStartDate.Date +"\'")));
            }
            if (((this.dpStartDate.Date == DateTime.MinValue) 
                        && (this.dpEndDate.Date != DateTime.MinValue))) {
                this.WhereStr = (this.WhereStr +(" and SellAllDate<\'" +(this.dpEndDate.Date +"\'")));
            }
        }
        this.ViewState["WhereStr"] = this.WhereStr;
        // A new search always starts at page 1, both in the pager and in the saved page used for
        // refreshes.
        this.ViewState["Page"] = "1";
        this.anpGet.CurrentPageIndex = 1;
        this.GetBind();
    }
    
    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
        //
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        InitializeComponent();
        base.OnInit(e);
    }
    
    /// <summary>
    ///		Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        this.imbSearch.Click += new ImageClickEventHandler(this.imbSearch_Click);
        this.anpGet.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpGet_PageChanged);
    }
    #endregion
    #endregion
    
    /// <summary>
    /// Without right 18001 Q, a session with no EmpID is sent to the error page. A session with an
    /// EmpID gets an alert and its window closed. Without right A, the first column headed 添加操作 is
    /// hidden.
    /// </summary>
    private void ISPower() {
        if ((!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 18001, "Q", "") )) {
            if ((this.Session["EmpID"] == null)) {
                this.Response.Redirect(Com.Beldador.Storage.TGlobal.C_Error_Page);
            }
            else {
                this.Response.Write("<script language=javascript>alert(\'对不起！您没有权限...\');window.close();</script>");
                // Response.End stops page processing here, so Page_Load never reaches WhereMethod
                // or GetBind.
                this.Response.End();
                return;
            }
        }
        if ((!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 18001, "A", "") )) {
            foreach(DataGridColumn dgc in this.dgSell.Columns) {
                if ((dgc.HeaderText == "添加操作")) {
                    dgc.Visible = false;
                    break;
                }
            }
        }
    }
    
    private void Page_Load(object sender, System.EventArgs e) {
        if ((!this.IsPostBack)) {
            if ((this.Request.QueryString["Check"] != null)) {
                this.tbCheck.Text = this.Request.QueryString["Check"].ToString();
            }
            this.btnClose.Attributes.Add("onclick", "window.close();");
            
            // ISPower runs before any binding, so a denied user never triggers a query.
            this.ISPower();
            // This value equals DateTime.MinValue, which the search treats as "no date".
            this.dpStartDate.Date = DateTime.Parse("0001-1-1 0:00:00");
            this.dpEndDate.Date = DateTime.Parse("0001-1-1 0:00:00");
            // WhereMethod must come before GetBind, because GetBind reads the filter from view
            // state.
            this.WhereMethod();
            this.GetBind();
        }
        // This check runs on every request, postback or not.
        if ((this.PG.Text == "ok")) {
            this.PG.Text = "";
            if ((this.ViewState["Page"] != null)) {
                // The saved page is a string in view state, so it is converted back to an integer.
                this.anpGet.CurrentPageIndex = Convert.ToInt32(this.ViewState["Page"]);
                this.GetBind();
            }
            else {
                this.GetBind();
            }
        }
    }
    
    /// <summary>
    /// Resets both the field and the view-state copy to the base filter.
    /// </summary>
    private void WhereMethod() {
        this.WhereStr = "C.DelFlag=1";
        this.ViewState["WhereStr"] = this.WhereStr;
    }
}
