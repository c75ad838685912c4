/*
 * Lists buy-back bills in a paged grid, filtered by area, customer, bill number, date range and
 * review status. Page_Load rebuilds the SQL from the current filter controls on every request,
 * stores it in ViewState, and then calls MultiList to fetch and bind the current page. The search
 * button and the pager only change the stored page index and call MultiList again. Clicking a row
 * calls the registered showBillDetail script, which opens a detail window chosen by goods type.
 */
using System;
using System.Data;
using System.Text ;
using System.Web.UI.WebControls;
using ZDClass;
using Com.Beldador.Storage;

public class BuyBack_ASCX_BuyBackList : UserControlBase
{
    protected Label lblCaption;
    protected xImageButton.MouseImage miClose;
    protected TextBox txBillOfSellNo;
    protected TextBox txAreaName;
    protected TextBox txCsrName;
    protected Label lblStatus;
    protected DropDownList ddlStatus;
    protected ImageButton btnSearch;
    protected TextBox txAreaID;
    protected TextBox txCsrID;
    protected CustomControls.DatePicker dpFromDate;
    protected CustomControls.DatePicker dpTillDate;
    protected DataGrid dgBillOfSellList;
    protected Wuqi.Webdiyer.AspNetPager Pager;

    /// <summary>
    /// Caption text copied into lblCaption in OnInit when it is non-empty; an empty value keeps the
    /// label's own text.
    /// </summary>
    public String PageLabel = "";
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        base.OnInit(e);
        // The status list is rebuilt on every request; its values "" (all), "0" and "1" are the
        // ones genSQL tests.
        ddlStatus.Items.Clear();
        ddlStatus.Items.Add(new ListItem("--所有--", ""));
        ddlStatus.Items.Add(new ListItem("未审核", "0"));
        ddlStatus.Items.Add(new ListItem("已审核", "1"));
        // Index 1 is the "0" entry, so the default view shows only bills not yet reviewed.
        ddlStatus.SelectedIndex = 1;
        if (!PageLabel.Equals(""))
        {
            lblCaption.Text = PageLabel;
        }
        if (!Page.IsPostBack)
        {
            // DateTime.Parse("0001-1-1") is DateTime.MinValue, and genSQL treats a date whose
            // yyyy-M-d form is "0001-1-1" as no bound.
            dpFromDate.Date = DateTime.Parse("0001-1-1");
            dpTillDate.Date = DateTime.Parse("0001-1-1");
        }
        // Returning false from the click handler stops the button from posting back after the
        // window closes.
        miClose.Attributes.Add("onclick", "self.close();return false;");
    }

    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
        this.dgBillOfSellList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBillOfSellList_ItemDataBound);
        this.Pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.Pager_PageChanged_1);

    }
    #endregion

    /// <summary>
    /// Script registration and SQL building run before MultiList, so the list always reflects the
    /// filter values posted with this request.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        String tmpStrScript;
        // Exposes this control's ClientID to page scripts as the global clientName.
        tmpStrScript = "<script language='JavaScript' >\n" +
                       " clientName='" + this.ClientID + "';\n" +
                       "</script>\n";
        Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "clientName", tmpStrScript);
        GenJavaScript();
        genSQL();
        // The page index is 1 the first time and is read back from ViewState on later requests,
        // where the pager and search handlers store it.
        if (this.ViewState["CurrentPageIndex"] == null)
        {
            this.ViewState["CurrentPageIndex"] = "1";
        }
        Pager.CurrentPageIndex = Int32.Parse(this.ViewState["CurrentPageIndex"].ToString());
        MultiList();
    }





    #region 生成事件java代码
    /// <summary>
    /// Registers showBillDetail, which opens BuyBackMaster.aspx for goods type '0' and
    /// BuyBackPack.aspx otherwise, passing the bill ID.
    /// </summary>
    private void GenJavaScript()
    {
        StringBuilder tmpStr = new StringBuilder();
        tmpStr.Append("<script language='JavaScript' >\n");
        tmpStr.Append("function showBillDetail(billID,GoodsType)//显示销售单详细内容\n");
        tmpStr.Append("{\n");
        tmpStr.Append("var tmpObj;\n");
        tmpStr.Append("if(GoodsType=='0')\n");
        tmpStr.Append("tmpObj=fnOpenModWinL1('../BuyBack/BuyBackMaster.aspx?ProcType=0&&ID='+billID,'');\n");
        tmpStr.Append("else\n");
        tmpStr.Append("tmpObj=fnOpenModWinL1('../BuyBack/BuyBackPack.aspx?ProcType=3&&ID='+billID,'');\n");
        // A non-empty result from the modal window resubmits the form, so the list reloads with
        // the current filters.
        tmpStr.Append("if((tmpObj!='')&&(tmpObj!=undefined))\n");
        tmpStr.Append("document.forms[0].submit();\n");
        tmpStr.Append("}\n");
        tmpStr.Append("</script>\n");
        Page.ClientScript.RegisterStartupScript(this.GetType(), "GotoPage", tmpStr.ToString());
    }
    #endregion
    #region 生成SQL语句
    /// <summary>
    /// Builds a WHERE clause from the filters and stores the full query in
    /// ViewState["BillOfSellSQL"] for MultiList.
    /// </summary>
    private void genSQL()
    {
        StringBuilder TmpStr = new StringBuilder();
        TmpStr.Append("Select SellBackID,isnull(WriteTime,'')WriteTime,SellBackNO,CustomerName,Tel,AllMoney,WriteMan,isnull(CheckMan,'') CheckMan,isnull(CheckTime,'') CheckTime,CASE status when 1 then '已审核' when 0 then '<font style='' color:red'' >未审核</font>' end Status,GoodsType From tBuyBack where");
        // Clearing a hidden ID when its visible name is empty means that erasing a name also drops
        // its filter.
        if (txAreaName.Text.Equals(""))
        {
            txAreaID.Text = "";
        }
        if (txCsrName.Text.Equals(""))
        {
            txCsrID.Text = "";
        }
        if (!txAreaID.Text.Equals(""))
        {
            // The area filter is expanded by getAreaClassStr into the list that the IN clause
            // needs.
            TmpStr.Append(" AreaID in (" + getAreaClassStr(txAreaID.Text) + ") AND");
        }
        if (!txCsrID.Text.Equals(""))
        {
            int csrID;
            // TryParse leaves csrID at 0 for non-numeric text, so "abc" yields CustomerID=0.
            Int32.TryParse(txCsrID.Text, out csrID);
            TmpStr.Append(" CustomerID=" + csrID + " AND");
        }
        if (!txBillOfSellNo.Text.Equals(""))
        {
            TmpStr.Append(" SellBackNO like '" + txBillOfSellNo.Text.Replace("'", "''") + "%' AND");
        }
        // A picked date of 2024-3-5 formats as "2024-3-5", not "0001-1-1", so the WriteTime bound
        // is added.
        if (!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            TmpStr.Append(" WriteTime>='" + dpFromDate.Date.ToShortDateString() + "' AND");
        }
        if (!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            TmpStr.Append(" WriteTime<='" + dpTillDate.Date.ToShortDateString() + "' AND");
        }
        // The status clause comes last and has no trailing AND; an empty value matches both status
        // 0 and status 1.
        if (!ddlStatus.SelectedValue.Equals(""))
        {
            TmpStr.Append(" Status=" + ddlStatus.SelectedValue + "  ");
        }
        else
        {
            TmpStr.Append(" (Status=0 or Status=1)  ");
        }
        // Removes a trailing three-character "AND" when the text ends with one.
        if (TmpStr.ToString().EndsWith("AND"))
        {
            ViewState["BillOfSellSQL"] = TmpStr.ToString().Substring(0, TmpStr.ToString().Length - 3);
        }
        else
            ViewState["BillOfSellSQL"] = TmpStr.ToString();
    }
    #endregion


    #region 分页
    protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {

        ViewState["CurrentPageIndex"] = e.NewPageIndex;
        Pager.CurrentPageIndex = e.NewPageIndex;
        MultiList();

    }
    /// <summary>
    /// Nothing is bound until genSQL has stored a query. The pager gets the total record count so
    /// it can draw its page links.
    /// </summary>
    private void MultiList()
    {
        int intPageCount = 0;
        int intRecordCount = 0;
        if (ViewState["BillOfSellSQL"] != null)
        {
            System.Data.DataSet tmpDs = new TBuyBack().MultPageList(ViewState["BillOfSellSQL"].ToString(), Pager.CurrentPageIndex, TGlobal.PAGESIZE, ref intRecordCount, ref intPageCount);
            dgBillOfSellList.DataSource = tmpDs;
            dgBillOfSellList.DataBind();
            Pager.PageSize = TGlobal.PAGESIZE;
            Pager.RecordCount = intRecordCount;
        }
    }
    #endregion








    private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        ViewState["CurrentPageIndex"] = "1";
        Pager.CurrentPageIndex = 1;
        MultiList();
    }

    /// <summary>
    /// Puts the text of cell 1 in place of the "[data]" placeholder in cell 0, then labels the
    /// goods type from cell 8.
    /// </summary>
    private void dgBillOfSellList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {

        e.Item.Cells[0].Text = e.Item.Cells[0].Text.Replace("[data]", e.Item.Cells[1].Text);
        String tmpStr = e.Item.Cells[8].Text;
        // Header and footer rows have ItemIndex -1 and hold no lblGoodsType label.
        if (e.Item.ItemIndex != -1)
        {
            Label lblGoodsType = (Label)e.Item.FindControl("lblGoodsType");
            if (tmpStr == "0")
            {
                // A cell 8 value of "0" shows the raw-material label; any other value shows the
                // accessory label.
                lblGoodsType.Text = "原料";
            }
            else
            {
                lblGoodsType.Text = "配件";
            }
        }
        // Only data rows have an entry in DataKeys, so the click script is bound to those rows
        // alone.
        if (e.Item.ItemType.Equals(ListItemType.Item) || e.Item.ItemType.Equals(ListItemType.AlternatingItem))
        {
            TGlobal.DataGridBindMouseEvent(e, "showBillDetail(" + dgBillOfSellList.DataKeys[e.Item.ItemIndex].ToString() + "," + e.Item.Cells[8].Text + ");");
        }
    }

    /// <summary>
    /// A non-numeric areaID becomes 0. The scalar result of the database function fnGetAreaClassStr
    /// is returned as text for the IN list.
    /// </summary>
    private string getAreaClassStr(String areaID)
    {
        int areaIDValue;
        Int32.TryParse(areaID, out areaIDValue);
        return ZDClass.DBClass.QueryScalar(" select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + areaIDValue + ",0,0)"));
    }
}
