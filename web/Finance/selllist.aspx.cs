/*
 * Lists tBillOfSell rows with Status 1 in a paged grid, joined to tCustomer for the customer
 * number. The search button collects bill number, customer name and MakeBillDate conditions into
 * ViewState["WhereStr"] and resets to page 1. GetBind adds those to the base query and gets one
 * page plus the total count from TBillOfSell.MultPageList. The first request checks rights, clears
 * the date pickers and the filter, and binds. Later the pager, the search button or a PG postback
 * of "ok" rebind it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

/// <summary>
/// 页面功能：发票录入列表查询
/// 创建时间：2008-01-09
/// </summary>
public class Finance_selllist : PageBase
{
    /// <summary>
    /// Holds conditions for this request; the ViewState entry keeps them between postbacks.
    /// </summary>
    protected string WhereStr;
    protected System.Web.UI.WebControls.TextBox PG;
    protected System.Web.UI.WebControls.TextBox SellID;
    protected xImageButton.MouseImage btnClose;
    protected System.Web.UI.WebControls.TextBox tbGetCoding;
    protected CustomControls.DatePicker dpStartDate;
    protected CustomControls.DatePicker dpEndDate;
    protected System.Web.UI.WebControls.TextBox txCusName;
    protected System.Web.UI.WebControls.ImageButton imbSearch;
    protected System.Web.UI.WebControls.DataGrid dgSell;
    protected Wuqi.Webdiyer.AspNetPager anpGet;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    private void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        // Kept so a PG refresh reopens the same page.
        this.ViewState["Page"] = e.NewPageIndex.ToString();
        anpGet.CurrentPageIndex = e.NewPageIndex;
        GetBind();
    }

    private void GetBind()
    {
        int recount = 0, len = 1;
        string strSql = "SELECT B.*,C.CustNO FROM tBillOfSell AS B INNER JOIN tCustomer AS C " +
            "ON B.CustomerID=C.CustomerID WHERE B.Status=1 ";
        // ViewState["WhereStr"] has to be set already, as WhereMethod does on first load;
        // otherwise ToString is called on null.
        WhereStr = this.ViewState["WhereStr"].ToString();
        strSql += WhereStr;
        Com.Beldador.Storage.TBillOfSell tbs = new Com.Beldador.Storage.TBillOfSell();
        anpGet.PageSize = TGlobal.PAGESIZE;
        DataSet ds = tbs.MultPageList(strSql, anpGet.CurrentPageIndex, anpGet.PageSize, ref recount, ref len);
        this.dgSell.DataSource = ds;
        this.dgSell.DataBind();
        // recount returns from MultPageList holding the total matching rows, which sets PageCount.
        anpGet.RecordCount = recount;
        // Caption shows current page / page count, total records and page size.
        anpGet.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", anpGet.CurrentPageIndex, anpGet.PageCount, anpGet.RecordCount, anpGet.PageSize);
    }

    private void imbSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Empties the conditions so only the current filter boxes count.
        WhereMethod();
        if (this.tbGetCoding.Text.Trim() != "")
        {
            // Quotes are doubled so the text stays inside the LIKE literal.
            WhereStr = WhereStr + " and B.BillNO like '%" + tbGetCoding.Text.Replace("'", "''") + "%'";

        }
        // This check does not trim, so a name made only of spaces still adds a LIKE condition.
        if (this.txCusName.Text != "")
        {
            WhereStr = WhereStr + " and B.CustomerName like '%" + this.txCusName.Text.Replace("'", "''") + "%'";
        }
        // DateTime.MinValue marks an empty picker. Bounds here are exclusive (> and <), so a bill
        // made exactly at a chosen date is left out. Dates are formatted in the server culture.
        if (dpStartDate.Date != DateTime.MinValue && dpEndDate.Date != DateTime.MinValue)
        {
            WhereStr = WhereStr + " and MakeBillDate>'" + dpStartDate.Date + "' and MakeBillDate<'" + dpEndDate.Date + "'";
        }
        else if (dpStartDate.Date != DateTime.MinValue && dpEndDate.Date == DateTime.MinValue)
        {
            WhereStr = WhereStr + " and MakeBillDate>'" + dpStartDate.Date + "'";

        }
        else if (dpStartDate.Date == DateTime.MinValue && dpEndDate.Date != DateTime.MinValue)
        {
            WhereStr = WhereStr + " and MakeBillDate<'" + dpEndDate.Date + "'";
        }

        this.ViewState["WhereStr"] = this.WhereStr;
        // A new search always starts from page 1.
        this.ViewState["Page"] = "1";
        anpGet.CurrentPageIndex = 1;

        GetBind();

    }


    private void InitializeComponent()
    {
        this.imbSearch.Click += new System.Web.UI.ImageClickEventHandler(this.imbSearch_Click);
        this.anpGet.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.Pager_PageChanged_1);
    }
    /// <summary>
    /// 判断权限,看是否可以浏览,修改,删除,添加
    /// </summary>
    private void ISPower()
    {
        // Viewing needs the "Q" right for 18002. Without it, no EmpID in the session sends the
        // user to the error page, otherwise an alert closes the window and the response ends.
        if (!TGlobal.HaveRight(this.Page, 18002, "Q", ""))//验证是否具有浏览的权限
        {
            if (Session["EmpID"] == null)
            {
                Response.Redirect(TGlobal.C_Error_Page);
                return;
            }
            else
            {
                Response.Write("<script language=javascript>alert('对不起！您没有权限...');window.close();</script>");
                Response.End();
                return;
            }

        }
        // Without the "A" right, the first column headed 添加操作 is hidden.
        if (!TGlobal.HaveRight(this.Page, 18002, "A", ""))//验证是否具有添加的权限
        {
            foreach (System.Web.UI.WebControls.DataGridColumn dgc in dgSell.Columns)
                if (dgc.HeaderText == "添加操作")
                {
                    dgc.Visible = false;
                    break;
                }
        }
        TGlobal.HaveRight(this.Page, 18002, "M", "");//验证是否具有修改的权限
        TGlobal.HaveRight(this.Page, 18002, "D", "");//验证是否具有删除的权限
        TGlobal.HaveRight(this.Page, 18002, "C", "");//验证是否具有冲红的权限
    }

    protected override void OnInit(System.EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    #region 页面载入

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            this.btnClose.Attributes.Add("onclick", "window.close();");
            ISPower();
            // Parses to DateTime.MinValue, which the search reads as no date.
            dpStartDate.Date = DateTime.Parse("0001-1-1 0:00:00");
            dpEndDate.Date = DateTime.Parse("0001-1-1 0:00:00");
            // Runs before GetBind so ViewState["WhereStr"] exists for it.
            WhereMethod();
            GetBind();
        }
        // A postback with PG set to "ok" clears it and rebinds at the saved page, or the current
        // one when none is saved.
        if (PG.Text == "ok")
        {
            PG.Text = "";

            if (this.ViewState["Page"] != null)
            {
                anpGet.CurrentPageIndex = Convert.ToInt32(this.ViewState["Page"]);
                GetBind();
                return;
            }
            GetBind();

        }


    }

    private void WhereMethod()
    {
        this.WhereStr = "";
        this.ViewState["WhereStr"] = WhereStr;
    }
    #endregion
}
