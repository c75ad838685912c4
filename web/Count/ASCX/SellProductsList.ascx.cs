/*
 * Lists individual sale lines from sale bills with status 1. The lines can be filtered by product
 * class, product, department, customer, seller, bill number prefix and date range. On every load
 * genSQL rebuilds one SQL query from the current inputs and stores it in ViewState under
 * BillOfSellSQL. MultiList passes that query to TBillOfSell.DetailMultPageList, which returns the
 * current page and the total record count. ExportData reruns the same query without paging to
 * write a CSV, and the print button hands the filters to a separate print page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using System.Text;

using ZDClass;
using Com.Beldador.Storage;
using CustomControls;

public partial class Count_ASCX_SellProductsList : UserControlBase
{
    private void Page_Load(object sender, EventArgs e)
    {
        string Str = "<script language='JavaScript' >\n" +
                    " clientName='" + this.ClientID + "';\n" +
                    "</script>\n";

        this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "clientName", Str);
        
        // The query is rebuilt before paging so the stored SQL follows the posted filter values;
        // the search button therefore only has to reset the page.
        genSQL();

        if (this.ViewState["CurrentPageIndex"] == null)
        {
            // Page numbers here are one-based. The value is stored as the string "1" here but as
            // an int by the pager handler, and ToString covers both.
            this.ViewState["CurrentPageIndex"] = "1";
        }
        Pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());

        MultiList();     
    }

    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
        if (!Page.IsPostBack)
        {
            // The year-1 date marks an open bound; genSQL skips any date still equal to it.
            dpFromDate.Date = DateTime.Parse("0001-1-1");
            dpTillDate.Date = DateTime.Parse("0001-1-1");
        }
        TGlobal.CheckRight(this.Page, 17005, "Q", "");
        // The seller list gets a "0" entry at the top, which genSQL treats as no seller filter.
        ddlSellerID.DataSource = (new TBillOfSell()).GetSellerID();
        ddlSellerID.DataBind();
        ListItem li = new ListItem("--所有--", "0");
        ddlSellerID.Items.Insert(0, li);

        miClose.Attributes.Add("onclick", "window.close()");
    }

    private void InitializeComponent()
    {
        this.miPrint.Click += new System.Web.UI.ImageClickEventHandler(this.miPrint_Click);
        this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
    }

    private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // A new search returns to the first page.
        this.ViewState["CurrentPageIndex"] = "1";
        Pager.CurrentPageIndex = 1;
        MultiList();
    }

    protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        this.ViewState["CurrentPageIndex"] = e.NewPageIndex;
        Pager.CurrentPageIndex = e.NewPageIndex;
        MultiList();
    }

    private void MultiList()
    {
        int RecordCount = 0;
        int CurrentCount = 0;

        // Nothing is bound until genSQL has stored a query.
        if (this.ViewState["BillOfSellSQL"] != null)
        {
            TBillOfSell BT = new TBillOfSell();

            DataSet ds;

            // Returns the rows of the requested page and sets RecordCount to the total number of
            // matches, which drives the pager.
            ds = BT.DetailMultPageList(this.ViewState["BillOfSellSQL"].ToString(), Pager.CurrentPageIndex, TGlobal.PAGESIZE, ref RecordCount, ref CurrentCount);
            Pager.PageSize = TGlobal.PAGESIZE;
            Pager.RecordCount = RecordCount;

            dgBillOfSellList.PageSize = TGlobal.PAGESIZE;
            dgBillOfSellList.DataSource = ds;
            dgBillOfSellList.DataBind();
            Pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", Pager.CurrentPageIndex, Pager.PageCount, Pager.RecordCount, Pager.PageSize);

        }

    }

    /// <summary>
    /// Builds the WHERE clause from the filter boxes. Every filter ends in " AND", so the closing
    /// b.Status=1 completes the chain; with no filters the condition is just b.Status=1.
    /// </summary>
    private void genSQL()
    {
        StringBuilder sb = new StringBuilder();

        // Net quantity is Nums minus CancelNums. TotalBuyPrice is sale price times net quantity
        // minus purchase price times net quantity, e.g. price 12, purchase 10, Nums 5 and
        // CancelNums 1 give 48 - 40 = 8.00.
        sb.Append("select a.DetailID,a.ProcID,b.BillNO,a.unitname,(select EmpName from tEmployee where EmpID=b.SellerID)as SellerName,storage.fnGetParentClassStr(storage.fnGetProClassID(a.ProcID),2) proClassName,b.CustomerName,isnull(a.goodsCode,'')goodsCode,a.GoodsName,a.spec,c.Price as buyprice,a.Price,(a.Nums-a.CancelNums)Nums,convert(numeric(9,2),(a.Price*(a.Nums-a.CancelNums)-c.Price*(a.Nums-a.CancelNums))) as TotalBuyPrice,a.SubMoney,a.rate,a.FactMoney,b.CountAllMoney,convert(varchar(10),a.sellDate,120)sellDate,a.BillOfSellID,b.address,b.deptID,d.deptName from tDetailOfSell a join tBillOfSell b on a.BillOfSellID=b.BillOfSellID join tgoods c on a.ProcID=c.goodsID join tdepartment d on b.DeptID=d.DeptID where ");

        // An empty name box resets its hidden ID to the value that means no filter: "0" for
        // product and class, empty for customer.
        if (txProName.Text.Equals(""))
        {
            txProID.Text = "0";
        }
        if (txCsrName.Text.Equals(""))
        {
            txCsrID.Text = "";
        }
        if (txProClassName.Text.Equals(""))
        {
            txProClassID.Text = "0";
        }
        if (!txProClassID.Text.Equals("0"))
        {
            // The class filter is whatever list storage.fnGetClassStr returns for the chosen
            // class, placed inside IN ( ).
            sb.Append(" (c.GoodsTypeID in (" + DBClass.QueryScalar("select storage.fnGetClassStr(" + ToSqlNumber(txProClassID.Text) + ",2)") + ")) AND");
        }
        if(!txProID.Text.Equals("0"))
        {
            sb.Append(" a.ProcID=" + ToSqlNumber(txProID.Text) + " AND");
        }
        // Department "0" means no filter; any other text is passed through ToSqlNumber.
        if (!txDeptID.Text.Equals("0"))
        {
            sb.Append(" d.DeptID=" + ToSqlNumber(txDeptID.Text) + " AND");
        }
        if (!txCsrID.Text.Equals(""))
        {
            sb.Append(" b.CustomerID=" + ToSqlNumber(txCsrID.Text) + " AND");
        }
        if (!ddlSellerID.SelectedValue.Equals("0"))
        {
            sb.Append(" b.SellerID=" + ToSqlNumber(ddlSellerID.SelectedValue) + " AND");
        }
        if (!txBillOfSellNo.Text.Equals(""))
        {
            // The bill number matches as a prefix; single quotes are doubled so the text stays
            // inside the literal.
            sb.Append(" b.BillNo like '" + txBillOfSellNo.Text.Replace("'", "''") + "%' AND" );
        }

        // Format yyyy-M-d turns the default date into exactly "0001-1-1", so only dates the user
        // set add a bound; both bounds are inclusive.
        if (dpFromDate.Date.ToString("yyyy-M-d") != "0001-1-1")
        {
            sb.Append(" a.SellDate>='"+dpFromDate.Date.ToShortDateString()+"' AND");
        }

        if (dpTillDate.Date.ToString("yyyy-M-d") != "0001-1-1")
        {
            sb.Append(" a.SellDate<='" + dpTillDate.Date.ToShortDateString() + "' AND");
        }

        sb.Append(" b.Status=1 ");

        this.ViewState["BillOfSellSQL"] = sb.ToString();
    }

    #region 辅助方法
    /// <summary>
    /// Returns the text as a whole number or as the word NULL, e.g. "42" gives 42 and "4x" gives
    /// NULL. A comparison with NULL matches no rows, so a non-numeric ID yields an empty list.
    /// </summary>
    private static string ToSqlNumber(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "NULL";
    }

    /// <summary>
    /// Returns the scalar result of the area class function for the given area ID, with the
    /// function name qualified by TGlobal.GetDBFuncFullName.
    /// </summary>
    private string getAreaClassStr(string areaID)
    {
        return DBClass.QueryScalar(" select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + areaID + ",0,0)"));
    }
    #endregion


    #region 导出数据

    /// <summary>
    /// Opens the print page in a new window with the dates plus the class, seller, customer,
    /// product and bill number filters. The text values are JavaScript-string-encoded for the
    /// single-quoted script literal.
    /// </summary>
    private void miPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    { 

        Page.ClientScript.RegisterClientScriptBlock(
                this.Page.GetType(),
                "print",
                "<script language='JavaScript' >\n" +
                "window.open('../BillPrint/SellProductsListPrint.aspx?StartDate=" + dpFromDate.Date.ToShortDateString() + "&EndDate=" + dpTillDate.Date.ToShortDateString() + "" +
                "&ProClassName=" + HttpUtility.JavaScriptStringEncode(txProClassName.Text) +
                "&ProClassID=" + HttpUtility.JavaScriptStringEncode(txProClassID.Text) +
                "&SellerID=" + HttpUtility.JavaScriptStringEncode(ddlSellerID.SelectedValue) +
                "&CsrName=" + HttpUtility.JavaScriptStringEncode(txCsrName.Text) +
                "&CsrID=" + HttpUtility.JavaScriptStringEncode(txCsrID.Text) +
                "&ProName=" + HttpUtility.JavaScriptStringEncode(txProName.Text) +
                "&ProID=" + HttpUtility.JavaScriptStringEncode(txProID.Text) +
                "&BillOfSellNo=" + HttpUtility.JavaScriptStringEncode(txBillOfSellNo.Text) +
                "','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');\n" +
                "</script>\n");
    }

    private void IbExport_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
    }

    /// <summary>
    /// 导出列表数据
    /// </summary>
    private void ExportData(String FileName)
    {
        // Writes a GB2312 CSV under /ExportReport at the site root and overwrites any file of the
        // same name. It then opens the download page for that file.
        if (!Directory.Exists(Server.MapPath("/ExportReport")))  //判断该路径是否存在
        {
            Directory.CreateDirectory(Server.MapPath("/ExportReport"));
        }

        StreamWriter sw = new StreamWriter(Server.MapPath("/ExportReport/" + FileName), false, System.Text.Encoding.GetEncoding("GB2312"));
        sw.WriteLine("销售日期,销售单号,业务员,产品名称,单位,销售数量,进价,进价金额,售价,销售金额,客户地址,客户名称,所属分类");
        if (this.ViewState["BillOfSellSQL"] != null)
        {
            // Reruns the stored query for all matching rows, ordered by bill number descending, so
            // the file covers every page and not just the visible one. CSV fields are not quoted.
            SqlDataReader dr = DBClass.Query(this.ViewState["BillOfSellSQL"] + " order by BillNo Desc");
            while (dr.Read())
            {
                sw.WriteLine(dr["sellDate"]+","+dr["BillNo"]+","+dr["SellerName"]+","+dr["goodsName"]+","+dr["unitname"]+","+dr["nums"]+","+dr["buyPrice"]+","+dr["totalBuyPrice"]+","+dr["Price"]+","+dr["FactMoney"]+","+dr["address"]+","+dr["customerName"]+","+dr["proclassName"]+"");
            }
            dr.Close();
            // The reader and the shared connection are both closed before the file is finished.
            DBClass.CloseConnection();
        }
        sw.Close();
        this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "SAVE", "<script language='JavaScript' >\n" +
                "window.open('../ASCX/downloadFile.asp?url=/ExportReport/" + FileName + "','','');\n" +
                "</script>\n");
    }


    #endregion
}
