/*
 * Lists sales-return detail lines, filtered by product class, product, customer, return number and
 * return date range, with paging through a pager control. On every request Page_Load calls genSQL,
 * which rebuilds the query from the filter fields and stores it in ViewState. MultiList then sends
 * that query and the current page index to TSellBack.DetailMultPageList and binds the grid. The
 * search and page-change handlers set the page index in ViewState and bind again. ExportData
 * writes the same query's rows to a GB2312 CSV file, and miPrint_Click opens a print page with the
 * filter values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;
using System.Text;
using System.IO;
using System.Text .RegularExpressions;

public partial class Count_ASCX_SellBackProductList : UserControlBase
{
    protected void Pager_PageChanged_1(Object src,Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        // Saving the index in ViewState lets Page_Load restore it to the pager on the next
        // postback before it binds.
        ViewState["CurrentPageIndex"] = e.NewPageIndex;
        Pager.CurrentPageIndex=e.NewPageIndex;
        MultiList();
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Makes the control's ClientID available to client script as a global clientName variable.
        string js = "<script language='JavaScript' >\n" +
                    " clientName='" + this.ClientID + "';\n" +
                    "</script>\n";
        Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "clientName", js);
        // genSQL runs before any binding on postbacks too, so event handlers always see SQL built
        // from the current filter fields.
        genSQL();
        if (ViewState["CurrentPageIndex"] == null)
        {
            // On the first request the page defaults to 1, stored as a string and parsed just
            // below.
            ViewState["CurrentPageIndex"] = "1";
        }
        Pager.CurrentPageIndex = int.Parse(ViewState["CurrentPageIndex"].ToString());
        // Page_Load binds with the stored index, and the search or page-change handler binds again
        // afterwards with its new index.
        MultiList();

    }

    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
        if (!Page.IsPostBack)
        {
            // DateTime.MinValue (0001-01-01) is the "no bound" marker that genSQL tests for.
            dpFromDate.Date = DateTime.Parse("0001-1-1");
            dpTillDate.Date = DateTime.Parse("0001-1-1");
        }
        // This check runs on every request, postbacks included.
        TGlobal.CheckRight(Page, 17005, "Q", "");
       
        miClose.Attributes.Add("onclick", "window.close()");
    }

    private void InitializeComponent()
    {
        miPrint.Click += new ImageClickEventHandler(this.miPrint_Click);

        this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
        this.dgBillOfSellList.SelectedIndexChanged += new System.EventHandler(this.dgBillOfSellList_SelectedIndexChanged);

    }

    /// 查询
    private void genSQL()
    {
        // Each condition ends in " AND", and the closing b.Status=1 completes the chain. With only
        // customer 12 set, the tail reads "where b.CustomerID=12 AND b.Status=1".
        StringBuilder sb = new StringBuilder();
        // A cleared display name also clears its hidden ID, so the filter is dropped: "0" for
        // class and product, empty for customer.
        if (txProClassName.Text.Equals(""))
        {
            txProClassID.Text = "0";
        }
        if (txProName.Text.Equals(""))
        {
            txProID.Text = "0";
        }
        if (txCsrName.Text.Equals(""))
        {
            txCsrID.Text = "";
        }

        sb.Append("select a.DetailID,a.ProcID,b.sellBackNo,a.unitname,"
            + TGlobal.GetDBFuncFullName("fnGetParentClassStr("+TGlobal.GetDBFuncFullName("fnGetProClassID(a.ProcID)")+",2)")
            + " proClassName,b.CustomerName,"
            + "isnull(a.goodsCode,'')goodsCode,a.GoodsName,a.spec,c.BuyPrice,a.Price,a.CancelNums,"
            + "(c.BuyPrice * a.CancelNums) as TotalBuyPrice,a.rate,a.CancelMoney,"
            + "convert(varchar(10),a.CancelDate,120)sellBackDate,a.sellBackID,b.address from tDetailOfSellBack a " +
            "join tSellBack b on a.sellBackID=b.sellBackID " +
            "join tgoods c on a.ProcID=c.goodsID where");
        if (!txProClassID.Text.Equals("0"))
        {
            int proClassID;
            int.TryParse(txProClassID.Text, out proClassID);
            // The scalar returned by fnGetClassStr is placed inside an IN list. A non-numeric
            // class ID parses to 0.
            sb.Append(" (c.GoodsTypeID in (" + DBClass.QueryScalar("select " + TGlobal.GetDBFuncFullName("fnGetClassStr(" + proClassID + ",2)")) + ")) AND");
        }

        if (!txProID.Text.Equals("0"))
        {
            int proID;
            // If TryParse fails, proID stays 0, so "abc" produces a.ProcID=0.
            int.TryParse(txProID.Text, out proID);
            sb.Append(" a.ProcID=" + proID + " AND");
        }

        if (!txCsrID.Text.Equals(""))
        {
            int csrID;
            int.TryParse(txCsrID.Text, out csrID);
            sb.Append(" b.CustomerID=" + csrID + " AND");
        }

        if (!txSellBackNO.Text.Equals(""))
        {
            // Matches return numbers by prefix. Single quotes are doubled to keep the SQL literal
            // intact.
            sb.Append(" b.SellBackNO like '" + txSellBackNO.Text.Replace("'", "''") + "%' AND");
        }

        // The date is compared as "yyyy-M-d" text with the sentinel set in OnInit.
        if (!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            // ToShortDateString follows the current culture's date format.
            sb.Append(" a.CancelDate>='" + dpFromDate.Date.ToShortDateString() + "' AND");
        }

        if (!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
        {
            sb.Append(" a.CancelDate<='" + dpTillDate.Date.ToShortDateString() + "' AND");
        }

        sb.Append(" b.Status=1 ");
        // MultiList and ExportData read the query from here. It has no ORDER BY.
        ViewState["BillOfSellSQL"] = sb.ToString();


    }

    private void dgBillOfSellList_SelectedIndexChanged(object sender, System.EventArgs e)
    {

    }

    private void MultiList()
    {
        int recordCount = 0;
        int pageBegin = 0;
        // If no SQL has been stored, the grid is not bound.
        if (this.ViewState["BillOfSellSQL"] != null)
        {
            // Returns a single page and fills recordCount and pageBegin by ref. pageBegin is not
            // read afterwards.
            DataSet ds = new TSellBack().DetailMultPageList(
                ViewState["BillOfSellSQL"].ToString(),
            this.Pager.CurrentPageIndex, TGlobal.PAGESIZE, ref recordCount, ref pageBegin);
            Pager.PageSize = TGlobal.PAGESIZE;
            Pager.RecordCount = recordCount;
            dgBillOfSellList.PageSize =TGlobal.PAGESIZE;
            dgBillOfSellList.DataSource = ds;
            this.dgBillOfSellList.DataBind();
            // Caption reads "page {0}/{1}, {2} records in total, {3} per page".
            Pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条",
            this.Pager.CurrentPageIndex, Pager.PageCount, Pager.RecordCount, Pager.PageSize);
        }


    }

    private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Each new search starts at page 1. The filters were already applied by genSQL in
        // Page_Load.
        ViewState["CurrentPageIndex"] = "1";
        Pager.CurrentPageIndex = 1;
        MultiList();
    }

    private string getAreaClassStr(string areaID)
    {
        int areaNumber;
        // A non-numeric areaID becomes 0 before fnGetAreaClassStr is called.
        int.TryParse(areaID, out areaNumber);
        string strSQL = " select "+TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + areaNumber + ",0,0)");
        return DBClass.QueryScalar(strSQL);
    }

    private void IbExport_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
    }

    private void ExportData(string FileName)
    {
        // Creates the ExportReport folder under the site root if it is missing. The file is
        // overwritten, not appended.
        if (!Directory.Exists(Server.MapPath("/ExportReport")))
            Directory.CreateDirectory(Server.MapPath("/ExportReport"));
        StreamWriter sw = new StreamWriter(Server.MapPath("/ExportReport/" + FileName), false, Encoding.GetEncoding("GB2312"));
        sw.WriteLine("退货日期,退货单号,产品名称,单位,规格,退货数量,进价,进价金额,售价,销售金额,客户地址,客户名称,所属分类");

        if (ViewState["BillOfSellSQL"] != null)
        {
            // Reuses the stored query, sorted by return number descending.
            System.Data.SqlClient.SqlDataReader dr = DBClass.Query(ViewState["BillOfSellSQL"] + " order by SellBackNo Desc");

            while (dr.Read())
            {
                // Values are joined with commas without quoting, in the same order as the header
                // row.
                sw.WriteLine(dr["SellBackDate"]
                    + "," + dr["SellBackNO"]
                    + "," + dr["goodsName"]
                    + "," + dr["unitname"]
                    + "," + dr["spec"]
                    + "," + dr["CancelNums"]
                    + "," + dr["buyPrice"]
                    + "," + dr["totalBuyPrice"]
                    + "," + dr["Price"]
                    + "," + dr["CancelMoney"]
                    + "," + dr["address"]
                    + "," + dr["customerName"]
                    + "," + dr["proclassName"]);
            }
            // The reader and the connection are closed only after all rows are written.
            dr.Close();
            DBClass.CloseConnection();
        }
        sw.Close();

        // Opens the written file in a new window through downloadFile.asp.
        Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "SAVE",
                   "<script language='JavaScript' >\n" +
                   "window.open('../ASCX/downloadFile.asp?url=/ExportReport/" + FileName + "','','');\n" +

                   "</script>\n");

    }

    //打印时预览
    private void miPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Sends the filters URL-encoded. Unset dates still go as 0001-01-01 in short-date form.
        Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "print", "<script language='JavaScript' >\n" +
            "window.open('../BillPrint/SellBackProductListPrint.aspx?StartDate=" + HttpUtility.UrlEncode(dpFromDate.Date.ToShortDateString())
        + "&EndDate=" + HttpUtility.UrlEncode(dpTillDate.Date.ToShortDateString())
        + "&CsrID=" + HttpUtility.UrlEncode(txCsrID.Text)
        + "&CsrName=" + HttpUtility.UrlEncode(txCsrName.Text)
        + "&SellBackNO=" + HttpUtility.UrlEncode(txSellBackNO.Text)
        + "&ProName=" + HttpUtility.UrlEncode(txProName.Text)
        + "&ProID=" + HttpUtility.UrlEncode(txProID.Text)
        + "&ProClassName=" + HttpUtility.UrlEncode(txProClassName.Text)
        + "&ProClassID=" + HttpUtility.UrlEncode(txProClassID.Text)
            + "','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');\n" +
            "</script>\n");
    }

}
