/*
 * Lists purchase bills of the goods type given by the ProcType query string whose detail rows
 * include one with no BackBillID and whose CancelStatus is 2. Results are filtered by area,
 * customer, bill number prefix and dates, and shown one page at a time. Page_Load rebuilds the SQL
 * into ViewState["BillOfSellSQL"] on every request, and MultiList fetches the current page through
 * TBillOfBuy.MultPageList2. Each row opens BillOfBuyBackEdit with that bill's own goods type.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web.UI.WebControls;
using ZDClass;
using Com.Beldador.Storage;

public class Buy_ASCX_SelectBillOfBuyBack : UserControlBase
{
    protected Label lblCaption;
    protected Label lblGoodsType;
    protected Label lblBackType;
    protected xImageButton.MouseImage miClose;
    protected TextBox txBillOfSellNo;
    protected TextBox txAreaName;
    protected TextBox txCsrName;
    protected CustomControls.DatePicker dpFromDate;
    protected CustomControls.DatePicker dpTillDate;
    protected TextBox txCsrID;
    protected TextBox txAreaID;
    protected ImageButton btnSearch;
    protected DataGrid dgBillOfSellList;
    protected Wuqi.Webdiyer.AspNetPager Pager;

    public string GoodsType = "";
    public string PageLabel = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // The caption is replaced here, and only when it is not empty.
        if (!PageLabel.Equals(""))
        {
            lblCaption.Text = PageLabel;
        }

        // ProcType must be an integer. A missing or non-numeric value makes int.Parse throw here,
        // and genSQL parses it again.
        lblGoodsType.Text = "(" + TGlobal.GoodsTypeName(int.Parse(Request.QueryString["ProcType"])) + ")";

        // Overwritten on every load with the raw query string value, which then feeds the two
        // links below.
        GoodsType = Request.QueryString["ProcType"];
        lblBackType.Text = "<A href='SelectBillOfBuyBack.aspx?ProcType=" + GoodsType + "'><font color='#ff9933'>按采购单退货</font></A>&nbsp;|&nbsp;<A href='SelectBuyBack.aspx?ProcType=" + GoodsType + "'><font color='#ff9933'>按供应商退货</font></A>";


        string jsScript;

        jsScript = "<script language='JavaScript' >\n" +
            " clientName='" + this.ClientID + "';\n" +
            "</script>\n";

        Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "clientName", jsScript);
        GenJavaScript();
        genSQL();

        if (this.ViewState["CurrentPageIndex"] == null)
        {
            this.ViewState["CurrentPageIndex"] = "1";
        }
        Pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());
        MultiList();

    }

    private void GenJavaScript()
    {
        StringBuilder vsScript = new StringBuilder();
        vsScript.Append("<script language='JavaScript' >\n");

        // Unlike the edit script, the goods type is a parameter here, supplied per row in
        // ItemDataBound.
        vsScript.Append("function showBillDetail(billID,GoodsType)//显示销售单详细内容\n");
        vsScript.Append("{\n");
        vsScript.Append("var tmpObj;\n");
        vsScript.Append("tmpObj=fnOpenModWinL1('../Buy/BillOfBuyBackEdit.aspx?ProcType='+GoodsType+'&&ID='+billID,'');\n");
        vsScript.Append("}\n");

        vsScript.Append("</script>\n");


        Page.ClientScript.RegisterStartupScript(this.GetType(), "GotoPage", vsScript.ToString());
    }

    private void genSQL()
    {
        StringBuilder sb = new StringBuilder();


        //0	BillOfBuyID	采购单ID
        //1	MakeBillDate	采购单日期
        //2	BillNO	单据号
        //3	CustomerName	用户名称
        //4	Tel	联系人
        //5	AllMoney	应付金额
        //6	FactAllMoney	实付金额
        //7	WriteMan	制单人
        //8	CheckMan	审核人
        //9	CheckDate	审核日期
        //10	Status   状态


        sb.Append("Select Main.BillOfBuyID,isnull(WriteTime,'')MakeBillDate,BillNO,CustomerName,Tel,AllMoney,FactAllMoney,WriteMan,isnull(CheckMan,'') CheckMan,isnull(CheckTime,'') CheckDate,CASE CancelStatus when 0 then '无退货' when 1 then '<font style=" +  "'' color:red''" + " >退货未审核</font>' when 2 then '退货已完成' end Status,paymoney From tBillOfBuy Main join (select distinct BillOfBuyID from tDetailOfBuy where (BackBillID is null)) Sub on Main.BillOfBuyID=Sub.BillOfBuyID where");
        // The type comes from the query string on each request rather than from ViewState.
        sb.Append(" GoodsType=" + int.Parse(Request.QueryString["ProcType"]) + " AND");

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
            // The function's scalar result goes inside IN (...), so it must be a list of area IDs
            // that is valid there.
            sb.Append(" AreaID in (" + getAreaClassStr(txAreaID.Text) + ") AND");
        }
        if (!txCsrID.Text.Equals(""))
        {
            sb.Append(" CustomerID=" + int.Parse(txCsrID.Text) + " AND");
        }
        if (!txBillOfSellNo.Text.Equals(""))
        {
            // Prefix match on the bill number. Doubling single quotes keeps the user's text inside
            // the literal.
            sb.Append(" BillNo like '" + txBillOfSellNo.Text.Replace("'", "''") + "%' AND");
        }

        if (!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            // A date of 0001-1-1 means no bound. Otherwise the date is written in the server's
            // short date format.
            sb.Append(" WriteTime>='" + dpFromDate.Date.ToShortDateString() + "' AND");
        }

        if (!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            sb.Append(" WriteTime<='" + dpTillDate.Date.ToShortDateString() + "' AND");
        }

        // Closes the AND chain. Because of CancelStatus=2, the Status CASE column above only ever
        // yields its third branch for these rows.
        sb.Append(" Status=1 and CancelStatus=2 ");

        this.ViewState["BillOfSellSQL"] = sb.ToString();
    }



    private string getAreaClassStr(string areaID)
    {
        return DBClass.QueryScalar(" select " + TGlobal.GetDBFuncFullName(
            "fnGetAreaClassStr(" + int.Parse(areaID) + ",0,0)"));
    }

    private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Page_Load has already rebuilt the SQL from the posted inputs, so only the page is reset
        // to 1.
        this.ViewState["CurrentPageIndex"] = "1";
        Pager.CurrentPageIndex = 1;
        this.MultiList();
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);

        if (!Page.IsPostBack)
        {
            // Only the first request sets the minimum-date marker, so dates the user chose survive
            // postbacks.
            dpFromDate.Date = DateTime.Parse("0001-1-1");
            dpTillDate.Date = DateTime.Parse("0001-1-1");
        }

        miClose.Attributes.Add("onclick", "self.close();return false;");

    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
        this.dgBillOfSellList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBillOfSellList_ItemDataBound);
        this.Pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.Pager_PageChanged_1);
    }
    #endregion

    //-----------查询
    private void MultiList()
    {
        int orderCount = 0;
        int pageCount = 0;
        // Binds only after genSQL has stored the SQL. The total from orderCount sets the pager's
        // record count.
        if (this.ViewState["BillOfSellSQL"] != null)
        {
            // Code to fetch current page records from database
            DataSet ds = new TBillOfBuy().MultPageList2(this.ViewState["BillOfSellSQL"].ToString(), Pager.CurrentPageIndex,
                TGlobal.PAGESIZE, ref orderCount, ref pageCount);
            dgBillOfSellList.DataSource = ds;
            dgBillOfSellList.DataBind();

            Pager.PageSize = TGlobal.PAGESIZE;
            Pager.RecordCount = orderCount;
        }
    }




    private void dgBillOfSellList_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // The "[data]" substitution runs for all item types. The click binding below applies only
        // to data rows.
        e.Item.Cells[0].Text = e.Item.Cells[0].Text.Replace("[data]", e.Item.Cells[1].Text);
        //若为Alternatingitem和item类型，则
        if (e.Item.ItemType.Equals(ListItemType.Item) || e.Item.ItemType.Equals(ListItemType.AlternatingItem))
        {
            // This is one lookup per data row, keyed by the row's DataKeys value at its ItemIndex.
            // The returned goods type is placed unquoted in the script call.
            String GoodsType = new TBillOfBuy().GetGoodsType(dgBillOfSellList.DataKeys[e.Item.ItemIndex].ToString());
            TGlobal.DataGridBindMouseEvent(e, "showBillDetail(" + dgBillOfSellList.DataKeys[e.Item.ItemIndex].ToString() + "," + GoodsType + ");");
        }
    }



    protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        // Storing the index lets the next Page_Load restore this page before it queries.
        this.ViewState["CurrentPageIndex"] = e.NewPageIndex;
        Pager.CurrentPageIndex = e.NewPageIndex;


        MultiList();
    }

}
