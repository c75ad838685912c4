/*
 * Runs a filtered, paged search over sell bills and shows each bill's detail lines in a nested
 * grid. On every load, genSQL rebuilds the query from the filter fields into ViewState. MultiList
 * then fetches the current page with that query and binds the outer grid. DataGrid1_ItemDataBound
 * queries and binds each row's detail grid. The current page index is kept in ViewState, so
 * searching and paging both reset or update it before rebinding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Storage.Buy.ASCX
{
public class BillofSellDetail : PageBase, System.Web.SessionState.IRequiresSessionState
{
    #region "控件声明"
    new protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    new protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    #endregion
    #region "Web 窗体设计器生成的代码"
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //

        InitializeComponent();

        base.OnInit(e);
        // DateTime.Parse("0001-1-1") equals DateTime.MinValue; genSQL treats that date as "no date
        // chosen", so both range bounds start unset.
        if (!(Page.IsPostBack))
        {
            dpFromDate.Date = DateTime.Parse("0001-1-1");
            dpTillDate.Date = DateTime.Parse("0001-1-1");
        }
        // The close item shuts the window on the client and returns false, so no postback happens.
        miClose.Attributes.Add("onclick", "window.close();return false;");
    }

    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
        this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);

    }

    #endregion

    #region "事件代码"


    protected void Page_Load(object sender, System.EventArgs e)
    {
        // 在此处放置用户代码以初始化页面
        string tmpStr = "<script language='JavaScript' >\n clientName='" + this.ClientID + "';\n</script>\n";
        Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "clientName", tmpStr);
        GenJavaScript();
        // The query is rebuilt before MultiList on each request, so the grid always reflects the
        // filter fields as they were posted.
        genSQL();
        // A first visit has no stored index, so paging starts at page 1.
        if (ViewState["CurrentPageIndex"] == null)
        {
            ViewState["CurrentPageIndex"] = "1";
        }
        Pager.CurrentPageIndex = int.Parse(ViewState["CurrentPageIndex"].ToString());
        MultiList();
    }

    #endregion

    #region "用户代码"
    private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Header and footer items have ItemIndex -1 and carry no bill, so only data rows get
        // detail lines.
        if (e.Item.ItemIndex != -1)
        {
            ((DataGrid)e.Item.FindControl("DataGrid2")).DataSource = ZDClass.Database.dataSetQuery("select * from tdetailofsell where billofsellid=" + toSqlNumber(e.Item.Cells[1].Text));
            ((DataGrid)e.Item.FindControl("DataGrid2")).DataBind();
        }
    }
    /// <summary>
    /// Runs after Page_Load, which has already bound the old page, so the grid is rebound here at
    /// page 1 for the new filter.
    /// </summary>
    private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        ViewState["CurrentPageIndex"] = "1";
        Pager.CurrentPageIndex = 1;
        MultiList();
    }

    private void GenJavaScript()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("<script language='JavaScript' >\n");
        // Rows call showBillDetail(billID) to open the bill view page with that ID.
        sb.Append("function showBillDetail(billID)//显示销售单详细内容\n");
        sb.Append("{\n");
        sb.Append("var tmpObj;\n");
        sb.Append("tmpObj=fnOpenModWinL1('../sell/billOfSellView.aspx?ID='+billID,'');\n");
        sb.Append("}\n");
        sb.Append("</script>\n");
        Page.ClientScript.RegisterStartupScript(this.GetType(), "GotoPage", sb.ToString());
    }
    /// <summary>
    /// 生成查询语句
    /// </summary>
    private void genSQL()
    {
        System.Text.StringBuilder sql = new System.Text.StringBuilder();
        sql.Append("Select * from tbillofsell where");
        // A cleared display name also clears its hidden ID, so that filter is dropped instead of
        // being kept.
        if (txAreaName.Value.Equals(""))
            txAreaID.Value = "";
        if (txCsrName.Value.Equals(""))
            txCsrID.Value = "";
        //区域
        if (!txAreaID.Value.Equals(""))
        {
            // The area filter matches the chosen area and every sub-area returned by
            // getAreaClassStr.
            sql.Append(" AreaID in (" + getAreaClassStr(toSqlNumber(txAreaID.Value)) + ") AND");
        }
        //客商
        if (!txCsrID.Value.Equals(""))
        {
            sql.Append(" CustomerID=" + toSqlNumber(txCsrID.Value) + " AND");
        }
        //出库单号
        if (!this.txBillOfSellNo.Text.Equals(""))
        {
            // Prefix match, for example input A1 gives BillNo like 'A1%'.
            sql.Append(" BillNo like '" + toSqlText(this.txBillOfSellNo.Text) + "%' AND");
        }
        //开单日期
        if (!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            sql.Append(" MakeBillDate>='" + dpFromDate.Date.ToShortDateString() + "' AND");
        }
        if (!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            sql.Append(" MakeBillDate<='" + dpTillDate.Date.ToShortDateString() + "' AND");
        }
        // Each earlier condition ends in AND, so this fixed term always closes the WHERE clause.
        // With only the bill number A1 set, the query is "Select * from tbillofsell where BillNo
        // like 'A1%' AND Status=1".
        sql.Append(" Status=1  ");
        ViewState["BillOfSellSQL"] = sql.ToString();

    }
    //转换为SQL数字，无效时返回NULL
    private static string toSqlNumber(string value)
    {
        long number;
        // Surrounding spaces are trimmed, so " 42 " gives "42". Text that does not parse, such as
        // "abc", gives the literal NULL.
        if (value != null && long.TryParse(value.Trim(), out number))
            return number.ToString();
        return "NULL";
    }
    //转义SQL字符串中的单引号
    private static string toSqlText(string value)
    {
        // Doubling each quote lets the value sit inside a quoted SQL literal. For example, O'Neil
        // becomes O''Neil.
        return value == null ? "" : value.Replace("'", "''");
    }
    //根据区域ID，获取其连同下级的所有子区域ID字符串，用逗号隔开，以供SQL查询使用
    private string getAreaClassStr(string areaID)
    {
        // Asks the database function for a comma-separated list of the given area ID and its
        // sub-area IDs, for use inside IN (...).
        return ZDClass.DBClass.QueryScalar(" select " + Com.Beldador.Storage.TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + areaID + ",0,0)"));
    }
    private void MultiList()
    {
        int count = 0, pageCount = 0;
        if (ViewState["BillOfSellSQL"] != null)
        {
            // count and pageCount come back by ref and hold the total rows and pages for the
            // query.
            System.Data.DataSet ds = new Com.Beldador.Storage.TBillOfSell().MultPageList(ViewState["BillOfSellSQL"].ToString(), Pager.CurrentPageIndex, Com.Beldador.Storage.TGlobal.PAGESIZE, ref count, ref pageCount);
            DataGrid1.DataSource = ds;
            DataGrid1.DataBind();
            this.Pager.PageSize = Com.Beldador.Storage.TGlobal.PAGESIZE;
            this.Pager.RecordCount = count;
            // For example, page 2 of 5 with 93 rows at PAGESIZE 20 shows 当前第2/5页 共93条记录 每页20条.
            this.Pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", this.Pager.CurrentPageIndex, this.Pager.PageCount, this.Pager.RecordCount, this.Pager.PageSize);
        }
    }
    /// <summary>
    /// 网格换页
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        // Storing the index lets Page_Load restore this page on the next postback.
        ViewState["CurrentPageIndex"] = e.NewPageIndex;
        Pager.CurrentPageIndex = e.NewPageIndex;
        MultiList();
    }
    private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
    }

    private void DataGrid1_ItemDataBound_1(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
    }
    #endregion
    #region 窗体控件声明

    /// <summary>
    /// Holds the customer ID paired with txCsrName, and is cleared in genSQL when that name is
    /// blank.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden txCsrID;
    protected System.Web.UI.WebControls.Label lblCaption;
    protected xImageButton.MouseImage miClose;
    protected System.Web.UI.WebControls.TextBox txBillOfSellNo;
    protected System.Web.UI.HtmlControls.HtmlInputText txAreaName;
    protected System.Web.UI.HtmlControls.HtmlInputText txCsrName;
    protected System.Web.UI.WebControls.ImageButton btnSearch;

    protected CustomControls.DatePicker dpFromDate;
    protected CustomControls.DatePicker dpTillDate;
    protected System.Web.UI.WebControls.DataGrid DataGrid1;
    protected Wuqi.Webdiyer.AspNetPager Pager;

    /// <summary>
    /// Holds the area ID paired with txAreaName, and follows the same clearing rule.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden txAreaID;


    protected System.Web.UI.HtmlControls.HtmlForm Form1;


    #endregion
}
}
