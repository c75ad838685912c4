/*
 * Shows a paged list of orders that are unprocessed (Processed=0) with status 1 or more, filtered
 * by customer, order number and BuyDate range; clicking a row opens that order in a modal. Each
 * Page_Load registers the script, rebuilds the SQL into ViewState and fills the grid for the page
 * index kept in ViewState. Search resets that index to 1 and the pager event sets it, and both
 * refill the grid through MultiList.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Wuqi.Webdiyer;
using Com.Beldador.Storage;
using xImageButton;
using System.Text;
using ZDClass;

public partial class Order_ASCX_SelectBillOfOrder : UserControlBase
{
    /// <summary>
    /// Replaces the caption in OnInit when non-empty.
    /// </summary>
    public string PageLabel = "";

    private void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["CurrentPageIndex"] = "1";
        this.Pager.CurrentPageIndex = 1;
        MultiList();

    }
    private void dgBillOfSellList_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Runs for every item, header included, putting cell 1's text where cell 0 holds [data].
        e.Item.Cells[0].Text = e.Item.Cells[0].Text.Replace("[data]", e.Item.Cells[1].Text);

        if ((e.Item.ItemType.Equals(ListItemType.Item)) || (e.Item.ItemType.Equals(ListItemType.AlternatingItem)))
        {
            // Only data rows have a DataKeys entry, so only they get the showBillDetail click.
            TGlobal.DataGridBindMouseEvent(e, "showBillDetail(" + dgBillOfSellList.DataKeys[e.Item.ItemIndex].ToString() + ");");
            
        }

    }

    private void GenJavaScript()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='JavaScript' >\n");
        sb.Append("function showBillDetail(billID)//显示销售订单详细内容\n");
        sb.Append("{\n");
        sb.Append("var tmpObj;\n");
        // Unlike the review list, the modal result is ignored and the form is not resubmitted.
        sb.Append("tmpObj=fnOpenModWinL1('../Order/OrderEdit.aspx?ID='+billID,'');\n");
        sb.Append("}\n");
        sb.Append("</script>\n");
        this.Page.ClientScript.RegisterStartupScript(GetType(), "GotoPage", sb.ToString());
    }

    private void genSQL()
    {
        StringBuilder sb = new StringBuilder();
        // The base clause is already complete, so each optional filter starts with and; with no
        // filters, the query returns every unprocessed order with status 1 or more.
        sb.Append("Select OrderID,BuyDate,GiveDate,OrderNO,CustomerName,Tel,AllMoney,WriteMan,isnull(CheckMan,'') CheckMan,isnull(CheckTime,'') CheckDate From tOrder  where Processed=0  and status>=1 ");
        if (this.txCsrName.Text.Equals(""))
            this.txCsrID.Text = "";

        int csrID;
        if (!txCsrID.Text.Equals(""))
            sb.Append(" and CustomerID=" + (int.TryParse(this.txCsrID.Text, out csrID) ? csrID : 0) + " ");

        if (!this.txBillOfSellNo.Text.Equals(""))
            sb.Append(" and  OrderNO like '" + this.txBillOfSellNo.Text.Replace("'", "''") + "%' ");

        // 0001-1-1 is the sentinel set in OnInit and means no lower bound; the upper bound below
        // works the same way.
        if (!this.dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
            sb.Append(" and  BuyDate>='" + this.dpFromDate.Date.ToShortDateString() + "' ");

        if (!this.dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
            sb.Append(" and  BuyDate<='" + this.dpTillDate.Date.ToShortDateString() + "' ");

       

      
        
        this.ViewState["BillOfSellSQL"] = sb.ToString();
    }
    private string getAreaClassStr(string areaID)
    {
        int id;
        if (!int.TryParse(areaID, out id))
            id = 0;
        // Same lookup as the review list: a non-numeric ID becomes 0, and the database function's
        // scalar is returned.
        return DBClass.QueryScalar(" select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" +id+",0,0)"));
    }
    

    
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        base.OnInit(e);
        if (!this.PageLabel.Equals(""))
        this.lblCaption.Text = this.PageLabel;

        if (!this.Page.IsPostBack)
        {
            // Set only on the first request, so dates chosen later survive postbacks.
            this.dpFromDate.Date = DateTime.Parse("0001-1-1");
            this.dpTillDate.Date = DateTime.Parse("0001-1-1");
        }
        this.miClose.Attributes.Add("onclick", "self.close();return false;");
    }
    
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
        this.dgBillOfSellList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBillOfSellList_ItemDataBound);
        this.Pager.PageChanged += new PageChangedEventHandler(this.Pager_PageChanged_1);
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        string strScript;
        strScript = "<script language='JavaScript' >\n";
        strScript = strScript + " clientName='" + this.ClientID + "';\n";
        strScript = strScript + "</script>\n";

        this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "clientName", strScript);

        GenJavaScript();

       
        genSQL(); 

        if (this.ViewState["CurrentPageIndex"] == null)
        {
            this.ViewState["CurrentPageIndex"] = "1";
        }

        // Keeps the current page across postbacks that do not change it.
        this.Pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());
        this.MultiList();
    }

    protected void Pager_PageChanged_1(Object src, PageChangedEventArgs e) 
    {
        // This handler is wired in InitializeComponent; storing the index lets Page_Load restore
        // it on the next request.
        this.ViewState["CurrentPageIndex"] = e.NewPageIndex;
        this.Pager.CurrentPageIndex = e.NewPageIndex;
        this.MultiList();
    }

    private void MultiList()
    {
        int iRecordCount = 0;
        int iTotalPage = 0;

        if (this.ViewState["BillOfSellSQL"] != null)
        {
            DataSet ds = new TOrderOfSell().MultPageList(this.ViewState["BillOfSellSQL"].ToString(),this.Pager.CurrentPageIndex,TGlobal.PAGESIZE,ref iRecordCount,ref iTotalPage); 

            dgBillOfSellList.DataSource = ds;

            dgBillOfSellList.DataBind();

   
            this.Pager.PageSize = TGlobal.PAGESIZE;
            // Unlike the review list, no page summary text is set here.
            this.Pager.RecordCount = iRecordCount;
            
        }
    }

    
    
}
