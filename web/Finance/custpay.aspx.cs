/*
 * Lists customers with Type 0 and DelFlag 1, paged, with the total and paid amounts of their
 * confirmed purchase bills, plus grand totals across tBillOfBuy. The search filter is kept in
 * ViewState["WhereStr"] and the current page in ViewState["Page"]. Clicking a row opens
 * CustStockList for that customer in a modal window, then sets R to OK and submits the form, so
 * Page_Load rebinds the same page to show any settlement made there.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Com.Beldador.Storage;
using System.Data.SqlClient;
using ZDClass;


public class Finance_custpay : PageBase {
    
    protected global::System.Web.UI.WebControls.TextBox PG;

    protected global::System.Web.UI.WebControls.TextBox SellID;

    protected global::System.Web.UI.WebControls.TextBox R;

    protected global::xImageButton.MouseImage btnClose;

    protected global::System.Web.UI.WebControls.TextBox tbCustCoding;

    protected global::System.Web.UI.WebControls.TextBox tbCustName;

    protected global::System.Web.UI.WebControls.ImageButton imbSearch;

    protected global::System.Web.UI.WebControls.DataGrid dgSell;

    protected global::Wuqi.Webdiyer.AspNetPager anpGet;

    protected global::System.Web.UI.WebControls.Label lblAllMoney;

    protected global::System.Web.UI.WebControls.Label lblPayMoney;

    protected global::System.Web.UI.WebControls.Label NoPayMoney;

    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

    private string WhereStr;

    private void anpGet_PageChanged(object src, global::Wuqi.Webdiyer.PageChangedEventArgs e) {
        // The page is remembered so the refresh after the modal window closes returns to it.
        this.ViewState["Page"] = e.NewPageIndex;
        anpGet.CurrentPageIndex = e.NewPageIndex;
        PriceBind();
    }

    private void dgSell_ItemDataBound(object sender, global::System.Web.UI.WebControls.DataGridItemEventArgs e) {
        // Only data rows have a DataKeys entry at ItemIndex, so header and footer rows are
        // skipped.
        if (((e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item) 
                    || (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem))) {
            TGlobal.DataGridBindMouseEvent(e, ("javascript:fnOpenModWinM1(\'../Finance/CustStockList.aspx?ID=" 
                            + (this.dgSell.DataKeys[e.Item.ItemIndex].ToString() + "\',\'\');document.all.R.value=\'OK\';document.forms[0].submit();")));
        }
    }

    private void imbSearch_Click(object sender, global::System.Web.UI.ImageClickEventArgs e) {
        this.WhereMethod();
        if (this.tbCustCoding.Text.Trim() != "") {
            // Customer number must match exactly and name uses LIKE; single quotes are doubled
            // inside the SQL literals.
            this.WhereStr = (this.WhereStr + (" and C.CustNO=\'" 
                            + (this.tbCustCoding.Text.Trim().Replace("\'", "\'\'") + "\'")));
        }
        if (this.tbCustName.Text.Trim() != "") {
            this.WhereStr = (this.WhereStr + (" and C.FullName like \'%" 
                            + (this.tbCustName.Text.Trim().Replace("\'", "\'\'") + "%\'")));
        }
        this.ViewState["WhereStr"] = this.WhereStr;
        this.ViewState["Page"] = 1;
        this.anpGet.CurrentPageIndex = 1;
        this.PriceBind();
    }

    private void InitializeComponent() {
        this.imbSearch.Click += new System.Web.UI.ImageClickEventHandler(this.imbSearch_Click);
        this.dgSell.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgSell_ItemDataBound);
        this.anpGet.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpGet_PageChanged);
        this.anpGet.CustomInfoText = System.String.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", new object[] {
                    this.anpGet.CurrentPageIndex,
                    this.anpGet.PageCount,
                    this.anpGet.RecordCount,
                    this.anpGet.PageSize});
    }
    
    private void ISPower() {
        // Without the right: a visitor with no EmpID in session is redirected to the error page;
        // otherwise an alert closes the window and the response ends.
        if ((TGlobal.HaveRight(this.Page, 18003, "Q", "") == false)) {
            if ((this.Session["EmpID"] == null)) {
                this.Response.Redirect(TGlobal.C_Error_Page);
            } else {
                this.Response.Write("<script language=javascript>alert(\'对不起！你没有权限...\');window.close();</script>");
                this.Response.End();
            }
        }
    }

    /// <summary>
    /// Unpaid amount for a grid row: All "500", Pay "" gives "500"; All "300", Pay "450" gives "0"
    /// because negatives are clamped. An empty All returns "0", and non-numeric text throws.
    /// </summary>
    public string NoPay(string All, string Pay) {
        if (All == "") {
            return "0";
        }
        if (Pay == "") {
            Pay = "0";
        }
        double AllM = System.Convert.ToDouble(All);
        double PayM = System.Convert.ToDouble(Pay);
        double noPayM = (AllM - PayM);
        if (noPayM < 0) {
            return "0";
        }
        return noPayM.ToString();
    }
    
    protected override void OnInit(global::System.EventArgs e) {
        this.InitializeComponent();
        base.OnInit(e);
    }

    private void Page_Load(object sender, global::System.EventArgs e) {
        if ((this.IsPostBack == false)) {
           this.btnClose.Attributes.Add("onclick", "window.close();");
            this.WhereMethod();
            this.PriceBind();
            this.ISPower();
            this.getALLPAYMoney();
        }
        // R is set to OK by the row-click script. Clearing it keeps later postbacks from rebinding
        // again for the same click.
        if ((this.R.Text == "OK")) {
            this.R.Text = "";
            if ((this.ViewState["Page"] != null)) {
                this.anpGet.CurrentPageIndex = System.Convert.ToInt32(this.ViewState["Page"]);
            }
            this.PriceBind();
        }
    }

    private void PriceBind() {
        int recordCount = 0;
        int pageCount = 1;
        string sql = "select CustNO,FullName,CustomerID,ShortName,";
        // Correlated subqueries total each customer's confirmed bills; isnull gives 0 for
        // customers with no bills.
        sql = (sql + "isnull((SELECT sum(B.CountAllMoney) FROM tBillOfBuy as B where B.CustomerID=C.CustomerID and Status=1),0) as CountAllMoney,isnull((SELECT sum(B.PayMoney) FROM tBillOfBuy as B where B.CustomerID=C.CustomerID and Status=1),0)as PayMoney from tCustomer as C where C.Type=0 and C.DelFlag=1");
        this.WhereStr = this.ViewState["WhereStr"].ToString();
        sql = (sql + this.WhereStr);
        TCustomer dd = new TCustomer();
        this.anpGet.PageSize = TGlobal.PAGESIZE;
        // GetCustPay returns the requested page and reports the total record count through out,
        // which feeds the pager.
        DataSet ds = dd.GetCustPay(sql, this.anpGet.CurrentPageIndex, this.anpGet.PageSize, out recordCount, out pageCount);
        this.dgSell.DataSource = ds;
        this.dgSell.DataBind();
        this.anpGet.RecordCount = recordCount;
    }

    private void WhereMethod() {
        this.WhereStr = "";
        this.ViewState["WhereStr"] = this.WhereStr;
    }

    private void getALLPAYMoney() {
        // Grand totals cover every row in tbillofbuy, whatever the status or search filter, and
        // are computed only on first load. The unpaid figure is the difference of the two rounded
        // sums.
        DataSet ds = ZDClass.Database.dataSetQuery("select convert(numeric(18,2),sum(countallmoney)) allmoney,convert(numeric(18,2),sum(PayMoney)) PayMoney,(convert(numeric(18,2),sum(countallmoney))-convert(numeric(18,2),sum(PayMoney))) NoPayMoney from tbillofbuy");
        this.lblAllMoney.Text = ds.Tables[0].Rows[0]["allmoney"].ToString() + "元";
        this.lblPayMoney.Text = ds.Tables[0].Rows[0]["PayMoney"].ToString() + "元";
        this.NoPayMoney.Text = ds.Tables[0].Rows[0]["NoPayMoney"].ToString() + "元";
    }
}
