/*
 * Prints a filtered list of sold-goods detail lines. Page_Load copies the filters from the query
 * string: names, bill number and dates go into labels HTML-encoded, and ids go into private string
 * fields. genSQL then turns the labels and ids into a WHERE clause and stores the statement in
 * ViewState. MultiList reads that statement back, runs it through TBillOfSell.DetailMultPageList
 * and binds the result to dgBillOfSellList. genSQL must run before MultiList, because MultiList
 * does nothing without the stored statement.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Handlers;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


/// <summary>
///BillPrint_ASCX_SellProductsListPrint 的类</summary>
public class BillPrint_ASCX_SellProductsListPrint : UserControlBase {
    
    #region 字段
    
    /// <summary>
    ///lblCaption 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label lblCaption;
    
    /// <summary>
    ///miPreview 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miPreview;
    
    /// <summary>
    ///miPrintSetup 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miPrintSetup;
    
    /// <summary>
    ///miPrint 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miPrint;
    
    /// <summary>
    ///miClose 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miClose;
    
    /// <summary>
    ///imgLogo 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Image imgLogo;
    
    /// <summary>
    ///lblTitle 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label lblTitle;
    
    /// <summary>
    ///txBillOfSellNo 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txBillOfSellNo;
    
    /// <summary>
    ///txProName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txProName;
    
    /// <summary>
    ///txCsrName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txCsrName;
    
    /// <summary>
    ///txSellerName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txSellerName;
    
    /// <summary>
    ///txProClassName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txProClassName;
    
    /// <summary>
    ///txStartDate 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txStartDate;
    
    /// <summary>
    ///txEndDate 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txEndDate;
    
    /// <summary>
    ///dgBillOfSellList 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.DataGrid dgBillOfSellList;
    
    /// <summary>
    ///Profile 属性。
    ///</summary>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance 属性。
    ///</summary>
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion
    
    /// <summary>
    /// Filter ids taken raw from the query string; "0" means no filter for the class, product and
    /// seller ids, while the customer id's no-filter value is the empty string.
    /// </summary>
    private string txCsrID = "0";
    private string txProClassID = "0";
    private string txProID = "0";
    private string txSellerID = "0";
    
    /// <summary>
    /// Rebuilds an id from its parsed integer so only digits and a sign reach the SQL text. For
    /// example, " 42 " gives "42", while "abc" or a value beyond int range gives "0".
    /// </summary>
    private static string SqlNumber(string value) {
        int number;
        if (int.TryParse(value, out number)) {
            return number.ToString();
        }
        return "0";
    }
    
    /// <summary>
    /// Doubles each single quote so the value stays inside the quoted literal. For example, O'Neil
    /// becomes O''Neil.
    /// </summary>
    private static string SqlText(string value) {
        return value.Replace("'", "''");
    }
    
    /// <summary>
    /// Every filter that applies appends a condition ending in AND, and the final b.Status=1 closes
    /// the chain, so the WHERE clause is valid even when no filter is set.
    /// </summary>
    private void genSQL() {
        StringBuilder sql = new StringBuilder();
        sql.Append("select a.DetailID,a.ProcID,b.BillNO,a.unitname,(select EmpName from tEmployee where EmpID=b.SellerID)as SellerName,storage.fnGetParentClassStr(storage.fnGetProClassID(a.ProcID),2) proClassName,b.CustomerName,isnull(a.goodsCode,'')goodsCode,a.GoodsName,a.spec,a.BuyPrice,a.Price,(a.Nums-a.CancelNums)Nums,(a.BuyPrice * (a.Nums-a.CancelNums)) as TotalBuyPrice,a.SubMoney,a.rate,a.FactMoney,b.CountAllMoney,convert(varchar(10),a.sellDate,120)sellDate,a.BillOfSellID,b.address from tDetailOfSell a join tBillOfSell b on a.BillOfSellID=b.BillOfSellID join tgoods c on a.ProcID=c.goodsID where");
        // An id counts only when its display name is also present; a blank name resets the id so
        // its condition is skipped.
        if (txProName.Text.Equals("")) {
            txProID = "0";
        }
        // The customer id is cleared to an empty string because its test below compares against ""
        // rather than "0".
        if (txCsrName.Text.Equals("")) {
            txCsrID = "";
        }
        if (txProClassName.Text.Equals("")) {
            txProClassID = "0";
        }
        if (!txProClassID.Equals("0")) {
            // The class filter runs a separate scalar query for storage.fnGetClassStr with the
            // class id, and inserts the returned text directly into the IN list.
            sql.Append(" (c.GoodsTypeID in (" + ZDClass.DBClass.QueryScalar("select storage.fnGetClassStr(" + SqlNumber(txProClassID) + ",2)") + ")) AND");
        }
        if (!txProID.Equals("0")) {
            sql.Append(" a.ProcID=" + SqlNumber(txProID) + " AND");
        }
        if (!txCsrID.Equals("")) {
            sql.Append(" b.CustomerID=" + SqlNumber(txCsrID) + " AND");
        }
        if (!txSellerID.Equals("0")) {
            sql.Append(" b.SellerID=" + SqlNumber(txSellerID) + " AND");
        }
        // The labels hold HTML-encoded text from Page_Load, so HtmlDecode restores the raw value
        // before the quotes are doubled. The bill number matches as a prefix through LIKE with a
        // trailing %.
        if (!txBillOfSellNo.Text.Equals("")) {
            sql.Append(" b.BillNo like '" + SqlText(HttpUtility.HtmlDecode(txBillOfSellNo.Text)) + "%' AND");
        }
        // The date bounds are inclusive string literals, so SQL Server converts the text when
        // comparing it with SellDate.
        if (!txStartDate.Text.Equals("")) {
            sql.Append(" a.SellDate>='" + SqlText(HttpUtility.HtmlDecode(txStartDate.Text)) + "' AND");
        }
        if (!txEndDate.Text.Equals("")) {
            sql.Append(" a.SellDate<='" + SqlText(HttpUtility.HtmlDecode(txEndDate.Text)) + "' AND");
        }
        sql.Append(" b.Status=1 ");
        // Stored in ViewState because MultiList reads the statement back from there rather than
        // taking it as an argument.
        ViewState["BillOfSellSQL"] = sql.ToString();
    }
    
    private void InitializeComponent() {
    }
    
    /// <summary>
    /// Does nothing when no statement has been stored. Otherwise the stored SQL is passed with page
    /// index 0, the size argument 9000000 and the two count variables by ref, and the returned
    /// DataSet is bound.
    /// </summary>
    private void MultiList() {
        int pageCount = 0;
        int recordCount = 0;
        if (ViewState["BillOfSellSQL"] != null) {
            DataSet ds = new Com.Beldador.Storage.TBillOfSell().DetailMultPageList(ViewState["BillOfSellSQL"].ToString(), 0, 9000000, ref pageCount, ref recordCount);
            dgBillOfSellList.DataSource = ds;
            dgBillOfSellList.DataBind();
        }
    }
    
    protected override void OnInit(EventArgs e) {
        InitializeComponent();
        base.OnInit(e);
        imgLogo.ImageUrl = "../../images/" + Com.Beldador.Storage.TGlobal.C_Report_Logo;
        // Each handler ends with return false, which cancels the element's default click action
        // after the script runs.
        miPreview.Attributes.Add("onclick", "printview();return false;");
        miPrintSetup.Attributes.Add("onclick", "printsetup();return false;");
        miPrint.Attributes.Add("onclick", "print();return false;");
        miClose.Attributes.Add("onclick", "window.close();return false;");
    }
    
    /// <summary>
    /// Runs on every request: it fills the filters, builds the SQL and binds the grid in that
    /// order.
    /// </summary>
    private void Page_Load(object sender, EventArgs e) {
        if (Request.QueryString["BillOfSellNo"] != null) {
            txBillOfSellNo.Text = HttpUtility.HtmlEncode(Request.QueryString["BillOfSellNo"].ToString());
        }
        if (Request.QueryString["ProName"] != null) {
            txProName.Text = HttpUtility.HtmlEncode(Request.QueryString["ProName"].ToString());
        }
        if (Request.QueryString["ProID"] != null) {
            txProID = Request.QueryString["ProID"].ToString();
        }
        if (Request.QueryString["CsrName"] != null) {
            txCsrName.Text = HttpUtility.HtmlEncode(Request.QueryString["CsrName"].ToString());
        }
        if (Request.QueryString["CsrID"] != null) {
            txCsrID = Request.QueryString["CsrID"].ToString();
        }
        // The raw SellerID is kept for genSQL, but it is also passed to int.Parse here to look up
        // the seller's name, which throws a FormatException on non-numeric text before genSQL
        // runs.
        if (Request.QueryString["SellerID"] != null) {
            txSellerID = Request.QueryString["SellerID"].ToString();
            Com.Beldador.Storage.TEmployee seller = new Com.Beldador.Storage.TEmployee(int.Parse(Request.QueryString["SellerID"].ToString()));
            txSellerName.Text = seller.Name;
        }
        if (Request.QueryString["ProClassName"] != null) {
            txProClassName.Text = HttpUtility.HtmlEncode(Request.QueryString["ProClassName"].ToString());
        }
        if (Request.QueryString["ProClassID"] != null) {
            txProClassID = Request.QueryString["ProClassID"].ToString();
        }
        // A date equal to DateTime.MinValue, formatted with the server culture's short date
        // pattern, is treated as absent and leaves the label empty, so no bound is added for it.
        if (Request.QueryString["StartDate"] != null && !Request.QueryString["StartDate"].ToString().Equals(DateTime.MinValue.ToShortDateString())) {
            txStartDate.Text = HttpUtility.HtmlEncode(Request.QueryString["StartDate"].ToString());
        }
        if (Request.QueryString["EndDate"] != null && !Request.QueryString["EndDate"].ToString().Equals(DateTime.MinValue.ToShortDateString())) {
            txEndDate.Text = HttpUtility.HtmlEncode(Request.QueryString["EndDate"].ToString());
        }
        genSQL();
        MultiList();
    }
    
    public BillPrint_ASCX_SellProductsListPrint() {
    }
}

#pragma warning restore 1591
