/*
 * Shows one customer's confirmed purchase bills for the open period and lets the user close that
 * period by inserting a tEndBill settlement row. On first load the customer ID goes from the query
 * string into tbID. WhereStrBind then builds a customer-and-date filter that starts after the
 * EndTime of the first row GetEndBillList returns, and stores it in ViewState. LoadListBind reads
 * that filter back on every bind, so WhereStrBind or the search must run before any list bind.
 * btnTotalEnd_Click totals bills and payments for the period, writes the settlement, rebinds the
 * grids and then stamps the period's Type 1 and 2 payments with the new EsID.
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
using ZDClass;


public class Finance_CustStockList : PageBase {
    
    protected global::System.Web.UI.WebControls.TextBox PG;

    protected global::System.Web.UI.WebControls.TextBox tbID;

    protected global::System.Web.UI.WebControls.TextBox R;

    protected global::xImageButton.MouseImage btnClose;

    protected global::System.Web.UI.WebControls.TextBox tbCustName;

    protected global::System.Web.UI.WebControls.TextBox tbGetCoding;

    protected global::CustomControls.DatePicker dpStartDate;

    protected global::CustomControls.DatePicker dpEndDate;

    protected global::System.Web.UI.WebControls.ImageButton imbSearch;

    protected global::System.Web.UI.WebControls.DataGrid dgSell;

    protected global::Wuqi.Webdiyer.AspNetPager anpGet;

    protected global::System.Web.UI.WebControls.Button btnTotalEnd;

    protected global::System.Web.UI.WebControls.DataGrid dgEndList;

    protected global::System.Web.UI.WebControls.DataGrid dgPayList;

    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

    /// <summary>
    /// Holds the filter fragment that is appended after the base query's WHERE clause; it does not
    /// survive a postback by itself, so each writer also copies it into ViewState["WhereStr"] and
    /// LoadListBind reloads it from there.
    /// </summary>
    private string WhereStr = "";

    private void anpGet_PageChanged(object src, global::Wuqi.Webdiyer.PageChangedEventArgs e) {
        // The index is set before rebinding so MultPageList2 fetches the new page; the filter
        // comes from ViewState, so paging keeps the current search.
        anpGet.CurrentPageIndex = e.NewPageIndex;
        LoadListBind();
    }

    private void btnTotalEnd_Click(object sender, global::System.EventArgs e) {
        // The period runs from the first settlement row's EndTime (exclusive) to dpEndDate
        // (inclusive); with no earlier settlement it has no lower bound and the opening balance
        // EndsMoney stays 0.
        TCompBase Ends = new TCompBase("tEndBill", "EsID");
        DataSet ds = Ends.GetEndBillList(System.Convert.ToInt32(this.tbID.Text));
        double EndsMoney = 0;
        double SellMoney = 0;
        double BackMoney = 0;
        double LastMoney = 0;
        string EndTime = "";
        if (ds.Tables[0].Rows.Count > 0) {
            EndsMoney = System.Convert.ToDouble(ds.Tables[0].Rows[0]["EndMoney"]);
            EndTime = ds.Tables[0].Rows[0]["EndTime"].ToString();

        }
        // Sums CountAllMoney of confirmed bills (Status=1) in the period; isnull turns an empty
        // sum into 0, so the query always yields one row.
        string strsql = "select isnull(sum(CountAllMoney),0) as Total from tBillOfBuy where Status=1 and WriteTime<='" + this.dpEndDate.Date.ToString("yyyy-MM-dd") + "' and CustomerID=" + System.Convert.ToInt32(this.tbID.Text);
        if (EndTime != "") {
            strsql = "select isnull(sum(CountAllMoney),0) as Total from tBillOfBuy where Status=1 and WriteTime>'" + EndTime + "'" + " and WriteTime<='" + this.dpEndDate.Date.ToString("yyyy-MM-dd") + "' and CustomerID=" + System.Convert.ToInt32(this.tbID.Text);
        }
        DataSet dsTotal = DBClass.dataSetQuery(strsql);
        if (dsTotal.Tables[0].Rows.Count > 0) {
            SellMoney = System.Convert.ToDouble(dsTotal.Tables[0].Rows[0]["Total"]);
        }
        // Both sums cover only payments on this customer's bills, through the join. BackMoney
        // counts Type 0 payments, and LastMoney (from buysql) counts Type 1 and 2 payments.
        string backsql = "select isnull(sum(B.PayMoney),0) as PayMoney from tBuyPay as B inner join tBillOfBuy as O on B.BillOfBuyID=O.BillOfBuyID where B.Type=0 and B.Status=1 and O.CustomerID=" + System.Convert.ToInt32(this.tbID.Text);
        string buysql = "select isnull(sum(B.PayMoney),0) as PayMoney from tBuyPay as B inner join tBillOfBuy as O on B.BillOfBuyID=O.BillOfBuyID where B.Type in (1,2) and B.Status=1 and O.CustomerID=" + System.Convert.ToInt32(this.tbID.Text);
        if (EndTime != "") {
            // Payments are filtered on the payment's own WriteTime, not the bill's, using the same
            // window as the bill total.
            backsql = backsql + " and B.WriteTime>'" + EndTime + "' and B.WriteTime<='" + this.dpEndDate.Date.ToString("yyyy-MM-dd") + "'";
            buysql = buysql + " and B.WriteTime>'" + EndTime + "' and B.WriteTime<='" + this.dpEndDate.Date.ToString("yyyy-MM-dd") + "'";
        } else {
            backsql = backsql + " and B.WriteTime<='" + this.dpEndDate.Date.ToString("yyyy-MM-dd") + "'";
            buysql = buysql + " and B.WriteTime<='" + this.dpEndDate.Date.ToString("yyyy-MM-dd") + "'";
        }
        DataSet dsBack = DBClass.dataSetQuery(backsql);
        if (dsBack.Tables[0].Rows.Count > 0) {
            BackMoney = System.Convert.ToDouble(dsBack.Tables[0].Rows[0]["PayMoney"]);

        }
        DataSet dsBuy = DBClass.dataSetQuery(buysql);
        if (dsBuy.Tables[0].Rows.Count > 0) {
            LastMoney = System.Convert.ToDouble(dsBuy.Tables[0].Rows[0]["PayMoney"]);

        }
        // Worked example: opening 100, bills 500, Type 0 payments 300, Type 1/2 payments 50 give
        // StartMoney 100, FrontMoney 450, FrontHaveMoney 600, FrontPayMoney 300 and EndMoney 300.
        // The stored EndMoney and EndTime become the next period's opening balance and lower
        // bound.
        string ColumnName = "EsNO,WriteTime,CustomerID,StartMoney,FrontMoney,FrontHaveMoney,FrontPayMoney,EndMoney,EndTime";
        // Text columns are quoted in the value list and numbers are left bare, matching the column
        // order in ColumnName.
        string value = "'{0}','{1}',{2},{3},{4},{5},{6},{7},'{8}'";
        value = System.String.Format(value, new object[] {
                    ("ES-" + DateTime.Now.ToString("yyyyMMdd")),
                    DateTime.Now.ToString("yyyy-MM-dd"),
                    System.Convert.ToInt32(this.tbID.Text),
                    EndsMoney,
                    (SellMoney - LastMoney),
                    (EndsMoney + SellMoney),
                    BackMoney,
                    (EndsMoney + SellMoney - BackMoney),
                    this.dpEndDate.Date.ToString("yyyy-MM-dd")});
        int EsID = Ends.Insert(ColumnName, value);
        // Insert returns -1 on failure; returning here leaves the grids and payments untouched.
        if (EsID == -1) {
            this.Response.Write("<script langauge=javascript>alert('结算失败！');</script>");
            return;
        }
        // The filter and grids are rebuilt from the settlements as they now stand. UpdateSellPay
        // receives the EndTime captured before the insert, so it tags the same window the totals
        // used.
        this.WhereStrBind();
        this.LoadListBind();
        this.EndList();
        this.UpdateSellPay(EsID, EndTime);
        this.Response.Write("<script langauge=javascript>alert('结算成功！');</script>");

    }

    private void dgEndList_SelectedIndexChanged(object sender, global::System.EventArgs e) {
        // The grid's data key for the selected row is used as the settlement's EsID.
        string ID = this.dgEndList.DataKeys[this.dgEndList.SelectedIndex].ToString();
        this.PayListBind(System.Convert.ToInt32(ID));
    }

    private void EndList() {
        // Lists every settlement for the customer; when there are none the grid is not bound at
        // all.
        DataSet dst = DBClass.dataSetQuery("select * from tEndBill where CustomerID=" + System.Convert.ToInt32(this.tbID.Text));
        if (dst.Tables[0].Rows.Count > 0) {
            this.dgEndList.DataSource = dst;
            this.dgEndList.DataBind();

        }
    }

    private void imbSearch_Click(object sender, global::System.Web.UI.ImageClickEventArgs e) {
        this.WhereStrBind();
        // Adds a bill-number LIKE filter, with quotes doubled, on top of the freshly rebuilt
        // customer/date filter. It is saved to ViewState and the pager resets to page 1.
        if (this.tbGetCoding.Text.Trim() != "") {
            this.WhereStr = (this.WhereStr + (" and B.BillNO like \'%" + (this.tbGetCoding.Text.Replace("\'", "\'\'") + "%\'")));
        }
        this.ViewState["WhereStr"] = this.WhereStr;
        this.anpGet.CurrentPageIndex = 1;
        this.LoadListBind();
    }

    private void InitializeComponent() {
        this.imbSearch.Click += new System.Web.UI.ImageClickEventHandler(this.imbSearch_Click);
        this.anpGet.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpGet_PageChanged);
        this.btnTotalEnd.Click += new System.EventHandler(this.btnTotalEnd_Click);
        this.dgEndList.SelectedIndexChanged += new System.EventHandler(this.dgEndList_SelectedIndexChanged);
    }

    private void LoadDataBind() {
        this.btnClose.Attributes.Add("onclick", "window.close();");
        // Default customer ID used when the query string has no ID.
        this.tbID.Text = "92";
        if (this.Request.QueryString["ID"] != null) {
            this.tbID.Text = this.Request.QueryString["ID"].ToString();
        }
        // tbID is the customer ID behind every query on the page; non-numeric text makes
        // Convert.ToInt32 throw here and in each later use.
        TCustomer cust = new TCustomer(System.Convert.ToInt32(this.tbID.Text));
        this.tbCustName.Text = cust.FullName;

    }

    private void LoadListBind() {
        int RecordCountM = 0;
        int PageCountM = 1;
        string sql = "SELECT B.*,C.CustNO FROM tBillOfBuy AS B INNER JOIN tCustomer AS C ON B.CustomerID=C.CustomerID WHERE Status=1";
        // Requires ViewState["WhereStr"] to be set already; otherwise ToString on null throws.
        this.WhereStr = this.ViewState["WhereStr"].ToString();
        sql = (sql + this.WhereStr);
        TBillOfBuy dd = new TBillOfBuy();
        this.anpGet.PageSize = TGlobal.PAGESIZE;
        // MultPageList2 returns only the requested page and reports the total record count through
        // the ref parameter, which drives the pager.
        DataSet ds = dd.MultPageList2(sql, this.anpGet.CurrentPageIndex, this.anpGet.PageSize, ref RecordCountM, ref PageCountM);
        this.dgSell.DataSource = ds;
        this.dgSell.DataBind();
        this.anpGet.RecordCount = RecordCountM;
        // With no bills in the period there is nothing to settle, so the settle button is hidden.
        if (RecordCountM == 0) {
            this.btnTotalEnd.Visible = false;
        }   
    }

    protected override void OnInit(global::System.EventArgs e) {
        this.InitializeComponent();
        base.OnInit(e);
    }

    private void Page_Load(object sender, global::System.EventArgs e) {
        // First-load order matters: the customer ID must be set before the filter is built, and
        // the filter before the list is bound.
        if ((this.IsPostBack == false)) {
            this.btnTotalEnd.Attributes.Add("onclick", "return confirm(\'确定要结算吗?\')");
            this.LoadDataBind();
            this.WhereStrBind();
            this.LoadListBind();
            this.EndList();
        }
        // Any non-empty R is taken as a settlement EsID, and its payment list is rebound on every
        // request.
        if ((this.R.Text != "")) {
            this.PayListBind(System.Convert.ToInt32(this.R.Text));
        }
    }

    private void PayListBind(int EsID) {
        TBillOfBuy dd = new TBillOfBuy();
        // getPayList is given both the customer and the settlement, so it shows the payments tied
        // to that EsID.
        DataSet ds = dd.getPayList(System.Convert.ToInt32(this.tbID.Text), EsID);
        if ((ds.Tables[0].Rows.Count > 0)) {
            this.dgPayList.DataSource = ds;
            this.dgPayList.DataBind();
        }
    }

    /// <summary>
    /// Maps a payment Type to a coloured HTML label; only 1 and 2 have labels, and any other value
    /// gives an empty string.
    /// </summary>
    public string PayType(int Type) {
        switch (Type) {
            case 1:
                return "<font color=#006633>退款</font>";
            case 2:
                return "<font color=#006633>调整项目</font>";

        }
        return "";
    }

    private void UpdateSellPay(int EsID, string AgoTime) {
        // Sets the customer and the new EsID on confirmed Type 1/2 payments that are recorded
        // either on the customer directly or on any of the customer's bills, limited to the same
        // date window as the totals.
        string sql = ("update tBuyPay set CustomerID="
                    + (System.Convert.ToInt32(this.tbID.Text) + (",EsID="
                    + (EsID + " where Type in(1,2) and Status=1 and (CustomerID=" + System.Convert.ToInt32(this.tbID.Text) + " or BillOfBuyID in (select BillOfBuyID from tBillOfBuy where CustomerID=" + System.Convert.ToInt32(this.tbID.Text) + "))"))));
        if (AgoTime != "") {
            sql = (sql + (" and WriteTime>\'" + (AgoTime + ("\' and WriteTime<=\'" + (this.dpEndDate.Date.ToString("yyyy-MM-dd") + "\'")))));
        } else {
            sql = (sql + (" and WriteTime<=\'" + (this.dpEndDate.Date.ToString("yyyy-MM-dd") + "\'")));
        }
        DBClass.SQLOperation(sql);
    }

    private void WhereStrBind() {
        // Starts a new filter from the customer alone, so any earlier search additions are
        // dropped.
        this.WhereStr = (" and C.CustomerID=" + System.Convert.ToInt32(this.tbID.Text));
        TCompBase Ends = new TCompBase("tEndBill", "EsID");
        DataSet ds = Ends.GetEndBillList(System.Convert.ToInt32(this.tbID.Text));
        string EndTime = "";
        if (ds.Tables[0].Rows.Count > 0) {
            EndTime = ds.Tables[0].Rows[0]["EndTime"].ToString();
        }
        if (EndTime != "") {
            // The start picker shows the last settlement time; the upper bound always comes from
            // dpEndDate.
            this.dpStartDate.Date = System.DateTime.Parse(EndTime);
            this.WhereStr = (this.WhereStr + (" and B.WriteTime>\'" + (EndTime + ("\' and B.WriteTime<=\'" + (this.dpEndDate.Date.ToString("yyyy-MM-dd") + "\'")))));
        } else {
            this.WhereStr = (this.WhereStr + (" and B.WriteTime<=\'" + (this.dpEndDate.Date.ToString("yyyy-MM-dd") + "\'")));
        }
        this.ViewState["WhereStr"] = this.WhereStr;
    }
}
