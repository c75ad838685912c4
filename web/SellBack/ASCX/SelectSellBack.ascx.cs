/*
 * Lets the user pick sell-back bills for which at least one detail row has an empty BackBillID,
 * filtered by area, customer, bill-number prefix and sell-back date range. Page_Load rebuilds the
 * SQL text from the filter boxes on every request and stores it in ViewState under
 * "BillOfSellSQL". MultiList then reads that text and the current page index, which is also kept
 * in ViewState, and asks TSellBack.MultPageList for one page. Search and pager events reset or
 * change the index and bind the grid again. Each data row is given a click script that opens the
 * bill editor in a modal window.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using CustomControls;

public partial class SellBack_ASCX_SelectSellBack : UserControlBase
{
    #region 变量定义
    /// <summary>
    /// When not empty when OnInit runs, it replaces the caption text.
    /// </summary>
    public string PageLabel = "";
    #endregion

    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);

        if (!PageLabel.Equals("")) lblCaption.Text = PageLabel;

        if (!Page.IsPostBack)
        {
            // On first load both pickers hold DateTime.MinValue, which genSQL reads as "no bound".
            dpFromDate.Date = DateTime.Parse("0001-1-1");
            dpTillDate.Date = DateTime.Parse("0001-1-1");
        }

        // Closes the browser window, and returning false stops the menu item from posting back.
        miClose.Attributes.Add("onclick", "self.close();return false;");
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.dgBillOfSellList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBillOfSellList_ItemDataBound);
    }

    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        // Publishes this control's ClientID as the global script variable clientName.
        string str = "<script language='JavaScript' >\n"
            + " clientName='" + ClientID + "';\n</script>\n";

        Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "clientName", str);

        GenJavaScript();

        // The SQL is rebuilt from the posted filters before MultiList and before any click handler
        // runs, so later handlers page through the current filters.
        genSQL();

        // The index is stored as the string "1" here and as an int by the pager handler, so it is
        // read back through ToString and then parsed.
        if (ViewState["CurrentPageIndex"] == null) ViewState["CurrentPageIndex"] = "1";

        Pager.CurrentPageIndex = int.Parse(ViewState["CurrentPageIndex"].ToString());

        MultiList();
    }

    private void GenJavaScript()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='JavaScript' >\n");
        sb.Append("function showBillDetail(billID)//显示客户退货单详细内容\n");
        sb.Append("{\n");
        sb.Append("var tmpObj;\n");
        sb.Append("tmpObj=fnOpenModWinNew('../sellBack/SellBackEdit.aspx?ID='+billID,'',960,600);\n");
        sb.Append("}\n");

        sb.Append("</script>\n");
        Page.ClientScript.RegisterStartupScript(GetType(), "GotoPage", sb.ToString());
    }

    private void genSQL()
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("Select Main.SellBackID,Main.SellBackNO,Main.SellBackDate,Main.CustomerName,Main.Tel,Main.AllMoney,Main.WriteMan From tSellBack Main ");
        // The inner join keeps only bills with at least one detail row whose BackBillID is null or
        // 0, and distinct stops a bill with several such rows from appearing more than once.
        sb.Append(" join (select distinct SellBackID from tDetailOfSellBack where (BackBillID is null) or (BackBillID=0)) Sub on Main.SellBackID=Sub.SellBackID");
        sb.Append(" where");

        // Clearing a visible name also clears its hidden ID, so the matching filter is dropped.
        if (txAreaName.Text.Equals("")) txAreaID.Text = "";
        if (txCsrName.Text.Equals("")) txCsrID.Text = "";
        long areaID;
        if (!txAreaID.Text.Equals("") && long.TryParse(txAreaID.Text, out areaID))
        {
            // The area filter is the list returned by getAreaClassStr, used as the IN set.
            sb.Append(" AreaID in (" + getAreaClassStr(areaID.ToString()) + ") AND");
        }
        long csrID;
        if (!txCsrID.Text.Equals("") && long.TryParse(txCsrID.Text, out csrID))
        {
            sb.Append(" CustomerID=" + csrID.ToString() + " AND");
        }
        if (!txSellBackNO.Text.Equals(""))
        {
            sb.Append(" SellBackNO like '" + txSellBackNO.Text.Replace("'", "''") + "%' AND");
        }

        // For DateTime.MinValue the "yyyy-M-d" format gives "0001-1-1", so an untouched picker
        // adds no condition; any other date adds a bound written in the culture's short date
        // format.
        if (!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            sb.Append(" SellBackDate>='" + dpFromDate.Date.ToShortDateString() + "' AND");
        }

        if (!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            sb.Append(" SellBackDate<='" + dpTillDate.Date.ToShortDateString() + "' AND");
        }

        // The status test always closes the WHERE clause, so every optional filter can end in "
        // AND".
        sb.Append(" Main.Status=1 ");

        this.ViewState["BillOfSellSQL"] = sb.ToString();


    }

    private void MultiList()
    {
        int TotalPages = 0, TotalCount = 0;

        Com.Beldador.Storage.TSellBack sellback = new Com.Beldador.Storage.TSellBack();

        if (this.ViewState["BillOfSellSQL"] != null)
        {
            // MultPageList fills TotalCount and TotalPages by ref, and only TotalCount is passed
            // on to the pager.
            DataSet ds = sellback.MultPageList(this.ViewState["BillOfSellSQL"].ToString(), Pager.CurrentPageIndex,
                        Com.Beldador.Storage.TGlobal.PAGESIZE, ref TotalCount, ref TotalPages);
            this.dgBillOfSellList.DataSource = ds;
            this.dgBillOfSellList.DataBind();

            Pager.PageSize = Com.Beldador.Storage.TGlobal.PAGESIZE;
            Pager.RecordCount = TotalCount;
        }
    }
    private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The handler runs after Page_Load, so it rebinds the freshly built query from page 1.
        ViewState["CurrentPageIndex"] = "1";
        Pager.CurrentPageIndex = 1;
        MultiList();
    }

    private void dgBillOfSellList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        #region DataGrid设置
        // Replaces the "[data]" placeholder in cell 0 with the text of cell 1, for every item
        // type.
        e.Item.Cells[0].Text = e.Item.Cells[0].Text.Replace("[data]", e.Item.Cells[1].Text);
        if ((e.Item.ItemType.Equals(ListItemType.Item)) || (e.Item.ItemType.Equals(ListItemType.AlternatingItem)))
        {
            // DataKeys is indexed by ItemIndex, which is meaningful only for data rows, hence the
            // item-type check.
            Com.Beldador.Storage.TGlobal.DataGridBindMouseEvent(e, "showBillDetail(" + dgBillOfSellList.DataKeys[e.Item.ItemIndex].ToString() + ");");
        }
        #endregion


    }

    /// <summary>
    /// Runs a scalar select of the database function for the given area and returns its text for
    /// the IN list.
    /// </summary>
    private string getAreaClassStr(string areaID)
    {
        return ZDClass.DBClass.QueryScalar(" select " + Com.Beldador.Storage.TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + areaID + ",0,0)"));
    }


    protected void Pager_PageChanged_1(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        // Storing the new index lets the next Page_Load restore this page.
        this.ViewState["CurrentPageIndex"] = e.NewPageIndex;
        Pager.CurrentPageIndex = e.NewPageIndex;

        MultiList();
    }
}
