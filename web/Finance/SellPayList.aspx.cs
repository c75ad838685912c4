/*
 * Shows the receipt records of one customer payment, chosen by the ID request parameter, in a
 * paged grid with the customer name and the receivable, received and outstanding amounts. On first
 * load OneSellBind reads the summary through TCustomer.PayRe and fills lbStatus and lbCustID.
 * SellPayBind uses both to build the filter for TSellPay.GetSellList, so OneSellBind must run
 * first. Status "1" hides the add and delete buttons, and ISPower swaps their scripts for an alert
 * when rights 18001 A or D are missing. Rows open SellBackEdit.aspx, and deletion reloads the page
 * when TSellPay.Delete returns 0.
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


public class Finance_SellPayList : PageBase, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// Starts empty on each request. SellPayBind appends its conditions to it.
    /// </summary>
    protected string WhereStr = "";
    
    protected System.Web.UI.WebControls.TextBox R;
    
    /// <summary>
    /// Holds the payment id. It is passed to the edit window as PayID and becomes the CPayID
    /// filter.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox SellID;
    
    /// <summary>
    /// A value of "1" makes row clicks pass Check to SellBackEdit.aspx.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox tbCheck;
    
    protected xImageButton.MouseImage btnAdd;
    
    protected xImageButton.MouseImage IButDel;
    
    protected xImageButton.MouseImage btnClose;
    
    protected System.Web.UI.WebControls.Label lbSellNO;
    
    protected System.Web.UI.WebControls.Label lbCountMoney;
    
    protected System.Web.UI.WebControls.Label lbPay;
    
    protected System.Web.UI.WebControls.Label lbNoPay;
    
    /// <summary>
    /// Status and customer id are kept across postbacks by view state. Paging relies on them to
    /// rebuild the same filter.
    /// </summary>
    protected System.Web.UI.WebControls.Label lbStatus;
    
    protected System.Web.UI.WebControls.Label lbCustID;
    
    protected System.Web.UI.WebControls.DataGrid dgSell;
    
    protected Wuqi.Webdiyer.AspNetPager anpSellPay;
    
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
    /// Rebinding reuses SellID and the two labels carried over from the first load.
    /// </summary>
    private void anpSellPay_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) {
        this.anpSellPay.CurrentPageIndex = e.NewPageIndex;
        SellPayBind();
    }
    
    private void dgSell_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {
        if (((e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item) 
                    || (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem))) {
            // The payment id in SellID is sent as PayID, despite the variable's name.
            string CustID = SellID.Text;
            string lookID = this.dgSell.DataKeys[e.Item.ItemIndex].ToString();
            // For example, with LookID 12, SellID 7 and tbCheck "1", the page is
            // SellBackEdit.aspx?LookID=12&PayID=7&Check=1.
            if ((this.tbCheck.Text == "1")) {
                Com.Beldador.Storage.TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWin(\'../js/modalWin.htm?page=../Finance/SellBackEdit.aspx?LookID=" +
                        (lookID + ("&PayID=" +
                        (CustID + ("&Check=" +
                        (tbCheck.Text + "\',\'ServoceMod\',600,450)"))))));
            }
            else {
                Com.Beldador.Storage.TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWin(\'../js/modalWin.htm?page=../Finance/SellBackEdit.aspx?LookID=" +
                        (lookID + ("&PayID=" +
                        (CustID + "\',\'ServoceMod\',600,450)"))));
            }
        }
    }
    
    private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
        string id = "";
        // The server checks the delete right again because ISPower's block is only a browser
        // script.
        if ((!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 18001, "D", "") )) {
            this.Response.Write("<script language=javascript>alert(\'对不起！您没有权限...\');history.go(-1);</script>");
            return;
        }
        if ((this.Request.Form["chkID"] == null)) {
            this.Response.Write("<script language=javascript>alert(\'请选择你要删除的内容！\');history.go(-1);</script>");
            return;
        }
        string checkedIDs = this.Request.Form["chkID"].ToString();
        // Checked chkID values post as one comma-joined string. Trailing commas are trimmed, so
        // "3,9," becomes "3,9".
        id = checkedIDs.TrimEnd(',');
        if ((id.Length <= 0)) {
            return;
        }
        Com.Beldador.Storage.TSellPay sp = new Com.Beldador.Storage.TSellPay();
        // Only a result of 0 reloads the page. Any other result writes nothing.
        if ((sp.Delete(id) == 0)) {
            this.Response.Write("<script language=javascript>window.location.href=window.location.href;</script>");
        }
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
        this.IButDel.Click += new ImageClickEventHandler(this.IButDel_Click);
        this.dgSell.ItemDataBound += new DataGridItemEventHandler(this.dgSell_ItemDataBound);
        this.anpSellPay.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpSellPay_PageChanged);
    }
    #endregion
    #endregion
    
    private void ISPower() {
        if ((!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 18001, "A", "") )) {
            // Adding to an existing onclick key overwrites it, so this replaces the JumpReg script
            // set in Page_Load.
            btnAdd.Attributes.Add("onclick", "alert(\'对不起！您没有权限...\');return false;");
        }
        if ((!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 18001, "D", "") )) {
            IButDel.Attributes.Add("onclick", "alert(\'对不起！您没有权限...\');return false;");
        }
    }
    
    /// <summary>
    /// Outstanding is CountAllMoney minus PayMoney. For example, 2000 receivable and 1500 received
    /// shows 未收：500元.
    /// </summary>
    private void OneSellBind() {
        Com.Beldador.Storage.TCustomer custom = new Com.Beldador.Storage.TCustomer();
        System.Data.SqlClient.SqlDataReader dr;
        dr = custom.PayRe(Convert.ToInt32(SellID.Text));
        if (dr.Read()) {
            lbSellNO.Text = dr["FullName"].ToString();
            lbCountMoney.Text = ("应收：" +(dr["CountAllMoney"].ToString() +"元"));
            lbPay.Text = ("实收：" +(dr["PayMoney"].ToString() +"元"));
            lbNoPay.Text = ("未收：" +( (Convert.ToDouble(dr["CountAllMoney"]) - Convert.ToDouble(dr["PayMoney"])) +("元")));
            this.lbStatus.Text = dr["Status"].ToString();
            this.lbCustID.Text = dr["CustomerID"].ToString();
        }
        // The reader is closed before DBClass.CloseConnection is called.
        dr.Close();
        ZDClass.DBClass.CloseConnection();
        // If PayRe returned no row, lbStatus keeps its markup text and this test depends on that
        // text.
        if ((this.lbStatus.Text == "1")) {
            this.btnAdd.Visible = false;
            this.IButDel.Visible = false;
        }
    }
    
    private void Page_Load(object sender, System.EventArgs e) {
        if ((!this.IsPostBack)) {
            if ((this.Request.QueryString["Check"] != null)) {
                this.tbCheck.Text = this.Request.QueryString["Check"].ToString();
            }
            this.btnClose.Attributes.Add("onclick", "javascript:var proList=document.all.R.value;window.returnValue=proList;window.close();");
            
            this.btnAdd.Attributes.Add("onclick", "JumpReg();return false;");
            
            this.IButDel.Attributes.Add("onclick", "return confirm(\'确定要删除？\')");
            
            // OneSellBind must come before SellPayBind, because the filter reads lbCustID and
            // lbStatus.
            if ((this.Request.Params["ID"] != null)) {
                this.SellID.Text = this.Request.Params["ID"].ToString();
                this.OneSellBind();
                this.SellPayBind();
            }
            // ISPower runs even when no ID was given, after the default scripts above.
            this.ISPower();
        }
    }
    
    /// <summary>
    /// Returns an HTML label for a type code: 0 receipt, 1 refund in red, 2 rebate, 3 adjustment, 4
    /// maintenance fee, 5 shipping fee. Any other code gives an empty string.
    /// </summary>
    public string PayType(int Type) {
        if ((Type == 0)) {
            return "<font color=#006633>收款</font>";
        }
        if ((Type == 1)) {
            return "<font color=red>退款</font>";
        }
        if ((Type == 2)) {
            return "<font color=#006633>返点</font>";
        }
        if ((Type == 3)) {
            return "<font color=#006633>调整项目</font>";
        }
        if ((Type == 4)) {
            return "<font color=#006633>维护费用</font>";
        }
        if ((Type == 5)) {
            return "<font color=#006633>托运费用</font>";
        }
        return "";
    }
    
    /// <summary>
    /// With SellID 7, customer 3 and status "0", the filter reads " CPayID=7 and CustomerID=3 or
    /// (CustomerID=3 and CPayID is null)". SQL evaluates AND before OR, so it matches payment 7's
    /// rows for customer 3 plus that customer's rows with no CPayID.
    /// </summary>
    private void SellPayBind() {
        int RowCount = 0;
        int pageCN = 1;
        Com.Beldador.Storage.TSellPay sp = new Com.Beldador.Storage.TSellPay();
        this.anpSellPay.PageSize = Com.Beldador.Storage.TGlobal.PAGESIZE;
        if ((this.SellID.Text != "")) {
            this.WhereStr = (this.WhereStr +(" CPayID=" +Convert.ToInt32(this.SellID.Text)));
        }
        if ((lbCustID.Text != "")) {
            this.WhereStr = (this.WhereStr +(" and CustomerID=" +this.lbCustID.Text));
        }
        // Only status "0" adds the customer's rows that are not yet tied to a payment.
        if ((this.lbStatus.Text == "0")) {
            this.WhereStr = (this.WhereStr +(" or (CustomerID=" +(lbCustID.Text +" and CPayID is null)")));
        }
        System.Data.DataSet ds = sp.GetSellList(this.WhereStr, this.anpSellPay.CurrentPageIndex, this.anpSellPay.PageSize, ref RowCount, ref pageCN);
        this.dgSell.DataSource = ds;
        this.dgSell.DataBind();
        // The total row count reported by GetSellList lets the pager compute its page count.
        this.anpSellPay.RecordCount = RowCount;
    }
}
