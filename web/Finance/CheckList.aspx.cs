/*
 * Shows the payment records of one purchase bill, chosen by the ID request parameter, in a paged
 * grid next to the bill number and its payable, paid and unpaid totals. On first load it sets the
 * buttons' client scripts, binds the grid through TBuyPay.GetSellList filtered on BillOfBuyID, and
 * fills the summary labels from TBillOfBuy. It then overrides the add and delete scripts when
 * right 18003 A or D is missing. Paging rebinds the grid at the new page index. Deleting posts
 * back the checked chkID values, checks the delete right again and reloads the page when
 * TBuyPay.Delete returns 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using IXRIRA.WebComponents;
using Com.Beldador.Storage;
using BusinessClass;

public class Finance_CheckList : PageBase, IRequiresSessionState
{
    /// <summary>
    /// The page object is rebuilt on each request, so this starts null every time. SellPayBind
    /// appends to it, and C# concatenation treats null as empty, so the first bind yields "
    /// BillOfBuyID=n".
    /// </summary>
    string WhereStr;

    /// <summary>
    /// The close button's script reads this box and hands its value back to the window that opened
    /// the dialog.
    /// </summary>
    protected TextBox R;
    /// <summary>
    /// Holds the bill id. The posted form keeps it across postbacks, so paging rebuilds the same
    /// filter.
    /// </summary>
    protected TextBox SellID;
    protected xImageButton.MouseImage btnAdd;
    protected xImageButton.MouseImage IButDel;
    protected xImageButton.MouseImage btnClose;
    protected Label lbSellNO;
    protected Label lbCountMoney;
    protected Label lbPay;
    protected Label lbNoPay;
    protected DataGrid dgSell;
    protected Wuqi.Webdiyer.AspNetPager anpSellPay;
    protected HtmlForm Form1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (this.IsPostBack == false)
        {
            // Passes R's value to the opener through window.returnValue before the dialog closes.
            this.btnClose.Attributes.Add("onclick", "javascript:var proList=document.all.R.value;window.returnValue=proList;window.close();");
            // return false stops the add button from posting back, so only the client function
            // JumpReg runs.
            this.btnAdd.Attributes.Add("onclick", "JumpReg();return false;");
            // The delete button posts back only if the user confirms. ISPower may replace this
            // script afterwards.
            this.IButDel.Attributes.Add("onclick", "return confirm('确定要删除？')");
            // Without an ID nothing is bound and no rights check runs, so the buttons keep the
            // scripts set above.
            if (Request.Params["ID"] != null)
            {
                this.SellID.Text = Request.Params["ID"].ToString();
                this.SellPayBind();
                this.OneSellBind();
                // ISPower runs last so that its denial scripts overwrite the ones added above for
                // the same onclick key.
                ISPower();
            }
        }
    }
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
        this.IButDel.Click += new ImageClickEventHandler(this.IButDel_Click);
        this.dgSell.ItemDataBound += new DataGridItemEventHandler(this.dgSell_ItemDataBound);
        this.anpSellPay.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpSellPay_PageChanged);
    }
    #endregion
    // <summary>
    // 对程序页面的合法性进行验证
    // </summary>
    private void ISPower()
    {
        //对页面使用的权限进行验证
        if (TGlobal.HaveRight(Page, 18003, "A", "") == false)
        {    
            // Adding an existing attribute key overwrites its value, so this replaces the JumpReg
            // script.
            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (TGlobal.HaveRight(Page, 18003, "D", "") == false)
        {    
            IButDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }

    /// <summary>
    /// Unpaid is computed as CountAllMoney minus PayMoney. For example, 1000 payable and 300 paid
    /// shows 未付：700元.
    /// </summary>
    private void OneSellBind()
    {
        // Convert.ToInt32 throws if the ID text is not an integer.
        TBillOfBuy b = new TBillOfBuy(Convert.ToInt32(SellID.Text));
        b.Refurbish();
        lbSellNO.Text = b.BillNO;
        lbCountMoney.Text = "应付：" + b.CountAllMoney + "元";
        lbPay.Text = "实付：" + b.PayMoney + "元";
        lbNoPay.Text = "未付：" + (b.CountAllMoney - b.PayMoney) + "元";
    }

    /// <summary>
    /// Maps a payment type code to its label: 0 is payment, 1 is refund, 2 is adjustment, and any
    /// other value gives an empty string.
    /// </summary>
    public string PayType(int Type)
    {
        if (Type == 0)
        {
            return "付款";
        }
        else
        {
            if (Type == 1)
                return "退款";
            else if (Type == 2)
                return "调整项目";
            else
                return "";
        }
    }

    /// <summary>
    /// GetSellList returns one page at CurrentPageIndex and reports the total row count through
    /// RowCount. That count sets the pager's RecordCount.
    /// </summary>
    private void SellPayBind()
    {
        int RowCount=0;		//数据记录总数
        int pageCN = 1;		//页码 
        TBuyPay sp = new TBuyPay();
        this.anpSellPay.PageSize = TGlobal.PAGESIZE;
        // With an empty SellID the filter stays null and no bill condition is passed.
        if (SellID.Text != "")
        {
            WhereStr += " BillOfBuyID=" + Convert.ToInt32(SellID.Text);
        }
        DataSet ds = sp.GetSellList(WhereStr, anpSellPay.CurrentPageIndex, anpSellPay.PageSize, ref RowCount, ref pageCN);
        dgSell.DataSource = ds;
        dgSell.DataBind();
        anpSellPay.RecordCount = RowCount;
    }

    private void anpSellPay_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        anpSellPay.CurrentPageIndex = e.NewPageIndex; SellPayBind();
    }

    /// <summary>
    /// The server repeats the delete-right check because ISPower's restriction is only a browser
    /// onclick script.
    /// </summary>
    private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (TGlobal.HaveRight(Page, 18003, "D", "") == false)
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');history.go(-1);</script>");
            return;
        }
        string ID = "";
        // Checked boxes named chkID post as one comma-joined value. The value is null when none
        // are checked.
        if (Request.Form["chkID"] == null)
        {
            Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>");
            return;
        }
        else
        {
            // Trailing commas are removed, so "5,8," becomes "5,8".
            ID = Request.Form["chkID"].ToString().TrimEnd(',');
        }
        if (ID.Length > 0)
        {
            TBuyPay s = new TBuyPay();
            // Only a result of 0 reloads the page. Any other result leaves the response unchanged.
            if (s.Delete(ID) == 0)
            {
                Response.Write("<script language=javascript>window.location.href=window.location.href;</script>");
            }
        }
    }

    private void dgSell_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Only data rows have a DataKeys entry at ItemIndex, so header and footer rows are
        // skipped.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            // The row's click opens EditCheck.aspx in a 600×450 modal window with that row's key
            // as LookID.
            TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWin('../js/modalWin.htm?page=../Finance/EditCheck.aspx?LookID=" + dgSell.DataKeys[e.Item.ItemIndex].ToString() + "','ServoceMod',600,450)");
          
        }
    }
}
