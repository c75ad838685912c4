/*
 * Lists reviewed buy-back bills of one goods type that still have detail rows without a
 * BackBillID, for selection in a return workflow. The goods type comes from the ProcType query
 * value and sets the caption, the two mode links and the SQL filter. Page_Load rebuilds the query
 * from the filters on every request and stores it in ViewState, and MultiList binds the current
 * page. The pager and search handlers only reset or change the page index before binding again.
 */
using System;
using System.Data;
using System.Text ;
using System.Web.UI.WebControls;
using ZDClass;
using Com.Beldador.Storage;

public class BuyBack_ASCX_SelectBuyBack :UserControlBase
{
    protected Label lblCaption;
    protected Label lblBackType;
    protected xImageButton.MouseImage miClose;
    protected TextBox txSellBackNO;
    protected TextBox txAreaName;
    protected TextBox txCsrName;
    protected ImageButton btnSearch;
    protected TextBox txAreaID;
    protected TextBox txCsrID;
    protected CustomControls.DatePicker dpFromDate;
    protected CustomControls.DatePicker dpTillDate;
    protected DataGrid dgBillOfSellList;
    protected Wuqi.Webdiyer.AspNetPager Pager;

    /// <summary>
    /// Caption text applied in OnInit when it is non-empty.
    /// </summary>
    public String PageLabel = "";
    /// <summary>
    /// Read from the ProcType query value on each load; genSQL uses it as the goods-type filter.
    /// </summary>
    public string  GoodsType = "";
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        base.OnInit(e);
        if (!PageLabel.Equals(""))
        {
            lblCaption.Text = PageLabel;
        }
        if (!Page.IsPostBack)
        {
            // DateTime.MinValue marks an empty date, and genSQL skips any bound whose yyyy-M-d
            // form is "0001-1-1".
            dpFromDate.Date = DateTime.Parse("0001-1-1");
            dpTillDate.Date = DateTime.Parse("0001-1-1");
        }
        miClose.Attributes.Add("onclick", "self.close();return false;");
    }
    
    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.dgBillOfSellList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBillOfSellList_ItemDataBound);

    }
    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        // A missing ProcType gives null here, which selects the accessory caption and becomes 0 in
        // genSQL.
        GoodsType = Request.QueryString["ProcType"];
        if (!this.IsPostBack)
        {
            if (GoodsType == "0")
            {
                lblCaption.Text = lblCaption.Text + "<font color='red'>(原料)</font>";
            }
            else
            {
                lblCaption.Text = lblCaption.Text + "<font color='red'>(配件)</font>";
            }
            // The value is URL-encoded and then attribute-encoded, so it fits inside the
            // single-quoted href; null becomes an empty string.
            string encodedGoodsType = System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.UrlEncode(GoodsType ?? ""));
            // Both links carry the same ProcType, so switching between return by purchase bill and
            // return by supplier keeps the goods type.
            this.lblBackType.Text= "<A href='SelectBillOfBuyBack.aspx?ProcType=" + encodedGoodsType + "'><font color='#ff9933'>按采购单退货</font></A>&nbsp;|&nbsp;<A href='SelectBuyBack.aspx?ProcType=" + encodedGoodsType + "'><font color='#ff9933'>按供应商退货</font></A>";

        }
       String tmpStrScript;
        tmpStrScript = "<script language='JavaScript' >\n" +
                       " clientName='" + this.ClientID + "';\n" +
                       "</script>\n";
        Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "clientName", tmpStrScript);
        GenJavaScript();
        genSQL();
        // The page index defaults to 1 and is restored from ViewState on postback.
        if (this.ViewState["CurrentPageIndex"] == null)
        {
            this.ViewState["CurrentPageIndex"] = "1";
        }
        Pager.CurrentPageIndex = Int32.Parse(this.ViewState["CurrentPageIndex"].ToString());
        MultiList();
    }

   
  
  

    #region 生成事件java代码
    /// <summary>
    /// Unlike the list control, this script does not resubmit the form after the detail window
    /// closes.
    /// </summary>
    private void GenJavaScript()
    {
        StringBuilder tmpStr = new StringBuilder();
        tmpStr.Append("<script language='JavaScript' >\n");
        tmpStr.Append("function showBillDetail(billID,GoodsType)//显示客户退货单详细内容\n");
        tmpStr.Append("{\n");
        tmpStr.Append("var tmpObj;\n");
        tmpStr.Append("if(GoodsType=='0')\n");
        tmpStr.Append("tmpObj=fnOpenModWinL1('../BuyBack/BuyBackMaster.aspx?ProcType=0&&ID='+billID,'');\n");
        tmpStr.Append("else\n");
        tmpStr.Append("tmpObj=fnOpenModWinL1('../BuyBack/BuyBackPack.aspx?ProcType=3&&ID='+billID,'');\n");
        tmpStr.Append("}\n");
        tmpStr.Append("</script>\n");
        Page.ClientScript.RegisterStartupScript(this.GetType(), "GotoPage", tmpStr.ToString());
    }
    #endregion
    #region 生成SQL语句
    /// <summary>
    /// Non-numeric or missing GoodsType parses to 0, so the query filters GoodsType=0.
    /// </summary>
    private void genSQL()
    {
        int goodsTypeValue;
        Int32.TryParse(GoodsType, out goodsTypeValue);
        StringBuilder TmpStr = new StringBuilder();
        // The DISTINCT subquery keeps one row per bill with at least one detail whose BackBillID
        // is null or 0, so bills are not repeated in the join.
        TmpStr.Append("Select Main.SellBackID,Main.SellBackNO,Main.SellBackDate,Main.CustomerName,Main.Tel,Main.AllMoney,Main.WriteMan,GoodsType From tBuyBack Main join (select distinct SellBackID from tDetailOfBuyBack where (BackBillID is null) or (BackBillID=0)) Sub on Main.SellBackID=Sub.SellBackID where GoodsType=" + goodsTypeValue + " and ");
        // An empty visible name also clears its hidden ID, so that filter is dropped.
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
            TmpStr.Append(" AreaID in (" + getAreaClassStr(txAreaID.Text) + ") AND");
        }
        if (!txCsrID.Text.Equals(""))
        {
            int csrID;
            // Non-numeric customer text becomes CustomerID=0.
            Int32.TryParse(txCsrID.Text, out csrID);
            TmpStr.Append(" CustomerID=" + csrID + " AND");
        }
        if (!txSellBackNO.Text.Equals(""))
        {
            TmpStr.Append(" SellBackNO like '" + txSellBackNO.Text.Replace("'", "''") + "%' AND");
        }
        // Filters on SellBackDate, not WriteTime, using the short date string of the current
        // culture.
        if (!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            TmpStr.Append(" SellBackDate>='" + dpFromDate.Date.ToShortDateString() + "' AND");
        }
        if (!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            TmpStr.Append(" SellBackDate<='" + dpTillDate.Date.ToShortDateString() + "' AND");
        }
        // Every earlier clause ends in AND, and this final clause closes the expression, so the
        // query needs no trimming.
        TmpStr.Append(" Main.Status=1 ");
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
    /// Binds only after genSQL has stored a query, then gives the pager its size and record count.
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








    /// <summary>
    /// Page_Load has already rebuilt the query from the posted filters, so this only resets the
    /// view to page 1 and rebinds.
    /// </summary>
    private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        ViewState["CurrentPageIndex"] = "1";
        Pager.CurrentPageIndex = 1;
        MultiList();
    }

    private void dgBillOfSellList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Puts the text of cell 1 in place of the "[data]" placeholder in cell 0, for every row
        // type.
        e.Item.Cells[0].Text = e.Item.Cells[0].Text.Replace("[data]", e.Item.Cells[1].Text);
        if (e.Item.ItemType.Equals(ListItemType.Item) || e.Item.ItemType.Equals(ListItemType.AlternatingItem))
        {
            // Data rows only, since DataKeys is indexed by ItemIndex; cell 8 is passed as the
            // goods type argument.
            TGlobal.DataGridBindMouseEvent(e, "showBillDetail(" + dgBillOfSellList.DataKeys[e.Item.ItemIndex].ToString() + "," + e.Item.Cells[8].Text + ");");
        }
    }

    /// <summary>
    /// A non-numeric areaID becomes 0. The scalar result of the database function is returned as
    /// text for the IN list.
    /// </summary>
    private string getAreaClassStr(String areaID)
    {
        int areaIDValue;
        Int32.TryParse(areaID, out areaIDValue);
        return ZDClass.DBClass.QueryScalar(" select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + areaIDValue + ",0,0)"));
    }
}
