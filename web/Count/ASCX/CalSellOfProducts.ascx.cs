/*
 * Shows a sales-by-product summary for a date range, optionally narrowed by department, product
 * and product class. Every page load runs a stored procedure through MultiPageList and binds the
 * whole result to a grid that pages itself. A separate pager control holds a one-based page
 * number, kept in ViewState under CurrentPageIndex. A copy of the last result is also kept in
 * ViewState under DataSet so ExportData can write it to a CSV file. The print button passes the
 * current filters to a separate print page in a new window.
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

using Com.Beldador.Storage;
using ZDClass;
using Wuqi.Webdiyer;


using CustomControls;

public partial class Count_ASCX_CalSellOfProducts : UserControlBase
{
    private void Page_Load(object sender, EventArgs e)
    {
        // The shared DataSet must exist before MultiPageList clears and fills it.
        if (this.ViewState["DataSet"] == null)
        {
            this.ViewState["DataSet"] = new DataSet();
        }

        if (!Page.IsPostBack)
        {
            // On the first request the start date defaults to January 1 of the current year;
            // postbacks keep the user's choice.
            DpStartDate.Date = DateTime.Parse(DateTime.Now.Year.ToString() + "-01-01");
        }

        // Exposes this control's client ID to page script as the global clientName.
        string Str = "<script language='JavaScript' >\n" +
                    " clientName='" + this.ClientID + "';\n" +
                    "</script>\n";

        this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "clientName", Str);

        if (this.ViewState["CurrentPageIndex"] == null)
        {
            this.ViewState["CurrentPageIndex"] = 0;
        }
        pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());
        // The pager counts from 1 and the grid from 0, so a stored 3 shows grid page 2; Math.Max
        // keeps the initial 0 from becoming -1.
        dgProOfSell.CurrentPageIndex = Math.Max(int.Parse(this.ViewState["CurrentPageIndex"].ToString()) - 1, 0);

        // The query runs on every load, postbacks included, so the search and paging handlers run
        // it a second time after changing the page.
        MultiPageList();       
    }
    
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);

        miClose.Attributes.Add("onclick", "window.close();return false;");
        // Passes the page to TGlobal.CheckRight with this report's right code and "Q" once the
        // event handlers are wired.
        TGlobal.CheckRight(this.Page, 17001, "Q", "");
    }

    private void InitializeComponent()
    {
        this.miPrint.Click += new System.Web.UI.ImageClickEventHandler(this.miPrint_Click);
        this.ibSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibSearch_Click);
    }

    /// <summary>
    /// Fills the list with each distinct sale year, newest first, and falls back to the current
    /// year alone when there are no sale rows. The reader and the shared connection are closed
    /// afterwards.
    /// </summary>
    private void InitYear(DropDownList obj)
    {
        obj.Items.Clear();
        string SQLStr = "select distinct year(selldate) AS YEAR from tDetailOfSell order by year(selldate) desc";
        SqlDataReader dr = DBClass.Query(SQLStr);
        if (dr.HasRows)
        {
            while (dr.Read())
            {
                obj.Items.Add(new ListItem(dr["YEAR"].ToString(), dr["YEAR"].ToString()));
            }
        }
        else
        {
            obj.Items.Add(new ListItem(DateTime.Now.Year.ToString(), DateTime.Now.Year.ToString()));
        }
        dr.Close();
        DBClass.CloseConnection();
    }

    private void ibSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search starts from the first page, so the pager and the grid both go back to 0.
        this.ViewState["CurrentPageIndex"] = 0;
        pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());
        dgProOfSell.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());

        MultiPageList();
    }

    protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        this.ViewState["CurrentPageIndex"] = e.NewPageIndex;
        pager.CurrentPageIndex = e.NewPageIndex;
        // The pager number is one-based and the grid index zero-based, e.g. NewPageIndex 3 shows
        // grid page 2.
        dgProOfSell.CurrentPageIndex = e.NewPageIndex - 1;

        MultiPageList();
    }

    /// <summary>
    /// Runs the sales summary procedure with the current filters, binds the full result to the grid
    /// and updates the pager text. Errors are logged through TEProcess and not rethrown, so the
    /// grid keeps its last binding. The connection is closed in every case.
    /// </summary>
    protected void MultiPageList()
    {
        SqlConnection objConn = new SqlConnection(DBClass.getConnStr());
        objConn.Open();

        SqlCommand cmd = new SqlCommand(TGlobal.GetDBFuncFullName("sp_CalSellProduct"), objConn);
        cmd.CommandType = CommandType.StoredProcedure;

        try
        {
            // Dates go to the procedure as short date strings in the server's culture format.
            cmd.Parameters.Add(new SqlParameter("@PstartDate", SqlDbType.VarChar, 400, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Default, DpStartDate.Date.ToShortDateString()));  //input date parameter
            cmd.Parameters.Add(new SqlParameter("@PendDate", SqlDbType.VarChar, 400, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Default, DpEndDate.Date.ToShortDateString()));  //input date parameter

            // The company comes from session; a missing or non-numeric value throws inside the try
            // and is only logged.
            cmd.Parameters.Add(new SqlParameter("@CompID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Default, int.Parse(Session["CompID"].ToString())));

            // A cleared name box also clears its hidden ID, so a stale product or class ID is not
            // sent.
            if (txProName.Text.Equals(""))
            {
                txProID.Text = "";
            }
            if (txProClassName.Text.Equals(""))
            {
                txProClassID.Text = "";
            }
            // Department, product and class are optional: each parameter is added only when its ID
            // box has text and is left out otherwise.
            if (!txDeptID.Text.Equals(""))
            {
                cmd.Parameters.Add(new SqlParameter("@PdeptID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Default, int.Parse(txDeptID.Text)));
            }
            if (!txProID.Text.Equals(""))
            {
                cmd.Parameters.Add(new SqlParameter("@PproID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Default, int.Parse(txProID.Text)));
            }
            if (!txProClassID.Text.Equals(""))
            {
                cmd.Parameters.Add(new SqlParameter("@PproClassID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Default, int.Parse(txProClassID.Text)));
            }

            (ViewState["DataSet"] as DataSet).Clear();
            cmd.UpdatedRowSource = UpdateRowSource.None;
            // The procedure runs twice: once into ds for binding, and once into the ViewState copy
            // that ExportData reads, which was emptied just before.
            SqlDataAdapter adapter = new SqlDataAdapter();
            adapter.SelectCommand = cmd;
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            adapter.Fill(ViewState["DataSet"] as DataSet);

            pager.PageSize = TGlobal.PAGESIZE;
            // The record count is the full row count, because the grid itself slices the bound
            // table into pages.
            pager.RecordCount = ds.Tables[0].Rows.Count;

            dgProOfSell.PageSize = TGlobal.PAGESIZE;
            dgProOfSell.DataSource = ds.Tables[0];
            dgProOfSell.DataBind();

            // The info text shows the current page, page count, record count and page size.
            pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", 
                                                 pager.CurrentPageIndex, 
                                                 pager.PageCount, 
                                                 pager.RecordCount, 
                                                 pager.PageSize);
            ds.Dispose();       //Dispose DataSet
        }
        catch (Exception ex)
        {
            TEProcess ep = new TEProcess(ex.Message);
            ep.SaveExceptionInfo();
        }
        finally
        {
            cmd.Dispose();  //Dispose command
            objConn.Close();
            objConn.Dispose();
        }
    }

    #region 导出数据
    /// <summary>
    /// Opens the print page in a new window with the dates and product filters in its query string.
    /// The text values are JavaScript-string-encoded because they sit inside a single-quoted script
    /// literal.
    /// </summary>
    private void miPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {

        Page.ClientScript.RegisterClientScriptBlock(
               this.Page.GetType(),
               "print",
               "<script language='JavaScript' >\n" +
               "window.open('../BillPrint/CalSellProductsPrint.aspx?StartDate=" + DpStartDate.Date.ToShortDateString() + "&EndDate=" + DpEndDate.Date.ToShortDateString() + "" +
               "&ProName=" + HttpUtility.JavaScriptStringEncode(txProName.Text) +
               "&ProClassName=" + HttpUtility.JavaScriptStringEncode(txProClassName.Text) +
               "&ProID=" + HttpUtility.JavaScriptStringEncode(txProID.Text) +
               "&ProClassID=" + HttpUtility.JavaScriptStringEncode(txProClassID.Text) +
               "','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');\n" +
               "</script>\n");
    }

    /// <summary>
    /// 导出列表数据
    /// </summary>
    private void ExportData(String FileName)
    {
        // Writes the last MultiPageList result as a GB2312 CSV under /ExportReport at the site
        // root and overwrites any file of the same name. It then opens the download page for that
        // file.
        if (!Directory.Exists(Server.MapPath("/ExportReport")))  //判断该路径是否存在
        {
            Directory.CreateDirectory(Server.MapPath("/ExportReport"));
        }

        StreamWriter sw = new StreamWriter(Server.MapPath("/ExportReport/" + FileName), false, System.Text.Encoding.GetEncoding("GB2312"));
        sw.WriteLine("产品编号,产品名称,销售数量,销售金额");
        if (this.ViewState["DataSet"] != null)
        {
            DataSet ds=this.ViewState["DataSet"] as DataSet;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Writes one line per row of the first table in the ViewState copy, so the export
                // matches the most recent search and not only the visible page. Fields are joined
                // with bare commas and are not quoted.
                sw.WriteLine(ds.Tables[0].Rows[i]["GoodsCode"] + "," + ds.Tables[0].Rows[i]["goodsname"] + "," + ds.Tables[0].Rows[i]["SellNums"] + "," + ds.Tables[0].Rows[i]["SellMoney"]);
            }
        }
        sw.Close();
        this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "SAVE", "<script language='JavaScript' >\n" +
                "window.open('../ASCX/downloadFile.asp?url=/ExportReport/" + FileName + "','','');\n" +
                "</script>\n");
    }

    #endregion


}
