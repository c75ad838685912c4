/*
 * Shows a paged, filterable list of sales orders from tOrder; clicking a row opens the page named
 * in GotoPage for review, read-only viewing or printing. The host sets the public fields before
 * init. OnInit fills the status filter and the date sentinels. Each Page_Load registers client
 * script, rebuilds the WHERE text from the filter controls into ViewState and fills the grid for
 * the page index kept in ViewState. Search and pager events reset or change that index and refill
 * through MultiList, which reads the stored SQL rather than the controls.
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

public partial class Order_ASCX_OrderOfSell : UserControlBase
{
    /// <summary>
    /// When 1, the selection column and OK button stay visible and only orders with Processed=0 are
    /// listed; 0 hides both.
    /// </summary>
    public int AllowSelect;
    /// <summary>
    /// 1 opens rows in the modal for editing and hides column 0 after binding; any other value adds
    /// readonly=1 to the URL and relabels the last column.
    /// </summary>
    public int AllowEdit = 1;
    /// <summary>
    /// -1 limits the list to Status=1; 0 fills the status drop-down and filters by its choice; 1 or
    /// more hides the drop-down and lists Status&gt;0.
    /// </summary>
    public int InitType;
    /// <summary>
    /// Page opened for a clicked row, with the row key passed as id.
    /// </summary>
    public string GotoPage = "";
    public string PageLabel = "";
    /// <summary>
    /// When true, rows open GotoPage in a plain window instead of the modal, so nothing resubmits
    /// afterwards.
    /// </summary>
    public bool Print;

    private void btnOk_Click(object sender, ImageClickEventArgs e)
    {
    }
    private void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // Search restarts at page 1; this relies on genSQL having already stored the SQL for the
        // posted filters.
        this.ViewState["CurrentPageIndex"] = "1";
        this.Pager.CurrentPageIndex = 1;
        MultiList();
    }
    private void dgBillOfSellList_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if ((e.Item.ItemType.Equals(ListItemType.Item)) || (e.Item.ItemType.Equals(ListItemType.AlternatingItem)))
        {
            // Only data rows get the click handler, using the row's DataKeys value as billID;
            // header and footer rows have no key.
            TGlobal.DataGridBindMouseEvent(e, "modiBillOfSell(" + dgBillOfSellList.DataKeys[e.Item.ItemIndex].ToString() + ");");
            
        }

    }

    private void GenJavaScript()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='JavaScript' >\n");
        sb.Append("function modiBillOfSell(billID)//修改审核订单信息\n");
        sb.Append("{\n");
        sb.Append("var tmpObj;\n");
        
        if (Print)
        {
            sb.Append("window.open('" + GotoPage + "?id='+billID,'PrintPage','');\n"); 
        }

        else
            if (AllowEdit == 1)
                sb.Append("tmpObj=fnOpenModWinM1('" + GotoPage + "?id='+billID,'');\n");//审核弹出框
            else sb.Append("tmpObj=fnOpenModWinM1('" + GotoPage + "?id='+billID+'&readonly=1','');\n");//订单查询弹出框
        // A non-empty return value from the modal posts the form back so the list reloads; in the
        // print branch tmpObj stays undefined, so no post happens.
        sb.Append("if((tmpObj!='')&&(tmpObj!=undefined))\n");
        sb.Append("document.forms[0].submit();\n");
        sb.Append("}\n");  
        sb.Append("</script>\n");
        this.Page.ClientScript.RegisterStartupScript(GetType(), "GotoPage", sb.ToString());
    }

    private void genSQL()
    {
        StringBuilder sb = new StringBuilder();
        // Each optional condition below ends in AND, and the status branch at the end always
        // appends a final term, so the WHERE clause is always complete. Example: customer ID 12,
        // InitType 0 and status value 1 give "where CustomerID=12 AND STATUS=1".
        sb.Append("Select OrderID,isnull(WriteTime,'') WriteTime,OrderNO,CustomerName,Tel,AllMoney,UpfrontMoney,FactoryDeputy,WriteMan,isnull(CheckMan,'') CheckMan,isnull(CheckTime,'') CheckTime,CASE Status when 0 then '<font style=''color:red'' >未审核</font>' when 1 then '已审核' when 3 then '正生产' when 6 then '已计划' end Status,Case processed when 0 then '<font style=''color:red'' >未开单</font>' when 1 then '已开单'end processed From tOrder where");
        // A cleared name also clears its hidden ID, so a stale selection no longer filters.
        if (this.txAreaName.Text.Equals(""))
            this.txAreaID.Text = "";

        if (this.txCsrName.Text.Equals(""))
            this.txCsrID.Text = "";

        if (!txAreaID.Text.Equals(""))
            sb.Append(" AreaID in (" + getAreaClassStr(txAreaID.Text) + ") AND");

        int csrID;
        if (!txCsrID.Text.Equals(""))
            sb.Append(" CustomerID=" + (int.TryParse(this.txCsrID.Text, out csrID) ? csrID : 0) + " AND");

        if (!this.txBillOfSellNo.Text.Equals(""))
            sb.Append(" OrderNo like '" + this.txBillOfSellNo.Text.Replace("'", "''") + "%' AND");

        // 0001-1-1 is the unset date that OnInit places in the pickers, so that value adds no
        // bound.
        if (!this.dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
            sb.Append(" WriteTime>='" + this.dpFromDate.Date.ToShortDateString() + "' AND");

        if (!this.dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
            sb.Append(" WriteTime<='" + this.dpTillDate.Date.ToShortDateString() + "' AND");

        if (this.AllowSelect == 1)
        {
             sb.Append(" Processed=0 AND");
        }

        if (InitType != -1)
        {
            if (InitType >= 1)
            {
                sb.Append(" STATUS>0");
            }
            else if (!ddlStatus.SelectedValue.Equals(""))
            {
                sb.Append(" STATUS=" + ddlStatus.SelectedValue);
            }
            else
                sb.Append(" STATUS>=0");
        }
        else
            sb.Append(" Status=1 ");
      
        
        // MultiList reads this stored text, so paging uses the filters from the latest genSQL
        // call.
        this.ViewState["BillOfSellSQL"] = sb.ToString();
    }
    private string getAreaClassStr(string areaID)
    {
        int id;
        if (!int.TryParse(areaID, out id))
            id = 0;
        // The area ID, or 0 if it is not numeric, goes into a database function whose scalar
        // result is inserted unchanged into the IN list.
        return DBClass.QueryScalar(" select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" +id+",0,0)"));
    }
    

    
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        btnOk.Attributes.Add("onclick", "selectOrder();return false;");
        this.miClose.Attributes.Add("onclick", "self.close();return false;");
        // With selection off, the first grid column and the OK button are hidden on every request.
        if (AllowSelect == 0)
        {
            dgBillOfSellList.Columns[0].Visible = false;
            btnOk.Visible = false;
        }
        if(!this.Page.IsPostBack)
        {
            // The drop-down is filled only on the first request; ViewState keeps the items and the
            // choice after that.
            ddlStatus.Items.Clear();
            //InitType==0 订单审核弹出框 
            if (InitType == 0)
            {
                ddlStatus.Items.Add(new ListItem("--所有--", ""));
                ddlStatus.Items.Add(new ListItem("未审核", "0"));
                ddlStatus.Items.Add(new ListItem("已审核", "1"));
                // Index 1 selects value 0 (unreviewed) when editing is allowed; otherwise index 0
                // selects all.
                ddlStatus.SelectedIndex = AllowEdit == 1 ? 1 : 0; 
                this.lblCaption.Text = "销售管理 -> 订单审核";
            }
            if (InitType >= 1)
            {
                ddlStatus.Visible = false;
                this.lblStatus.Visible = false;
                this.lblCaption.Text = "销售管理 -> 订单审核";
            }
            if (!this.PageLabel.Equals(""))
                this.lblCaption.Text = this.PageLabel;

            // Sets both pickers to the year-1 sentinel that genSQL treats as no bound.
            this.dpFromDate.Date = DateTime.Parse("0001/1/1");
            this.dpTillDate.Date = DateTime.Parse("0001/1/1");


        }
        // Runs on every request, after the control setup above.
        TGlobal.CheckRight(this.Page, 15001, "Q", "");
    }

    
    private void InitializeComponent()
    {
        this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
        this.dgBillOfSellList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBillOfSellList_ItemDataBound);
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        string strScript;
        strScript = "<script language='JavaScript' >\n";
        // Exposes this control's ClientID to page script as the global clientName.
        strScript = strScript + " clientName='" + this.ClientID + "';\n";
        strScript = strScript + "</script>\n";

        this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "clientName", strScript);

        GenJavaScript();

       
        genSQL(); 

        if (this.ViewState["CurrentPageIndex"] == null)
        {
            this.ViewState["CurrentPageIndex"] = "1";
        }

        // Restores the page index from ViewState, so a postback that is not a page change keeps
        // the current page.
        this.Pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());
        this.MultiList();
    }

    protected void Pager_PageChanged_1(Object src, PageChangedEventArgs e) 
    {
        // Storing the new index keeps it for the next Page_Load.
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
            if (AllowEdit != 1)
            {
                for (int i = 0; i < dgBillOfSellList.Items.Count; i++)
                {
                    // In read-only mode, the last column's text is relabelled and the placeholder
                    // repStr in the first cell is filled with the third cell's text.
                    dgBillOfSellList.Items[i].Cells[dgBillOfSellList.Columns.Count - 1].Text = 
                        dgBillOfSellList.Items[i].Cells[dgBillOfSellList.Columns.Count - 1].Text.Replace("操作", "查看");
                    dgBillOfSellList.Items[i].Cells[0].Text = dgBillOfSellList.Items[i].Cells[0].Text.Replace("repStr", dgBillOfSellList.Items[i].Cells[2].Text);
                }

            }
            else
                dgBillOfSellList.Columns[0].Visible = false;

            this.Pager.PageSize = TGlobal.PAGESIZE;
            this.Pager.RecordCount = iRecordCount;
            // Shows the current page over total pages, the record count and the page size;
            // PageCount comes from the RecordCount and PageSize set just above.
            this.Pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", this.Pager.CurrentPageIndex, this.Pager.PageCount, this.Pager.RecordCount, this.Pager.PageSize);
        }
    }

    
    
}
