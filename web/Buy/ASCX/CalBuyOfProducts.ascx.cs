/*
 * Fills a year list from the purchase detail table, then runs a stored procedure for the chosen
 * year, the year before it, a month range, a goods type and an optional product or product class,
 * and binds every row returned to a paged grid. OnInit loads the years and checks rights.
 * Page_Load, the search button and the pager all end in MultiPageList. The current page is kept in
 * ViewState["CurrentPageIndex"] as the pager's 1-based index, and the grid gets that value minus
 * one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using ZDClass;

using Com.Beldador.Storage;

public class Buy_ASCX_CalBuyOfProducts : UserControlBase
{
    protected Label lblCaption;
    protected xImageButton.MouseImage miClose;
    protected DropDownList ddlYear;
    protected DropDownList ddlQuarter;
    protected DropDownList ddlMonth;
    protected TextBox txProName;
    protected TextBox txProClassName;
    protected DropDownList ddlGoodsType;
    protected Button btnSearch;
    protected DataGrid dgProOfSell;
    protected Wuqi.Webdiyer.AspNetPager pager;
    protected TextBox txProID;
    protected TextBox txProClassID;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    // Event Handlers

    private void btnSearch_Click(object sender, System.EventArgs e)
    {
        // Page_Load has already queried once on this postback. Here both indexes are set to 0 and
        // the query runs again, so the results start from the top.
        this.ViewState["CurrentPageIndex"] = 0;

        pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());
        dgProOfSell.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());
        this.MultiPageList();
    }
    // Methods

    #region Private Methods

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
        InitYear(ddlYear);

        // Runs after the year list is filled and before Page_Load.
        TGlobal.CheckRight(this.Page, 13003, "Q", "");

        miClose.Attributes.Add("onclick", "self.close();return false;");

    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
    }
    #endregion

    /// <summary>
    /// The list is cleared first because OnInit calls this on every request. If the table has no
    /// dated rows, only the current year is added, so MultiPageList's int.Parse of the selected
    /// year always has a value to read.
    /// </summary>
    private void InitYear(DropDownList obj)
    {

        obj.Items.Clear();
        String sql = "select distinct year(BuyDate) AS YEAR from tDetailOfBuy order by year(BuyDate) desc";

        SqlDataReader dr = DBClass.Query(sql);

        if (dr.HasRows)
        {
            while (dr.Read())
            {
                obj.Items.Add(new ListItem(dr["YEAR"].ToString(), dr["YEAR"].ToString()));
            }
        }
        else
        {
            obj.Items.Add(new ListItem(System.DateTime.Now.Year.ToString(), System.DateTime.Now.Year.ToString()));
        }
        dr.Close();
        DBClass.CloseConnection();
    }

    /// <summary>
    /// Opens and closes its own connection rather than using the one DBClass shares. The stored
    /// procedure's name goes through TGlobal.GetDBFuncFullName before use.
    /// </summary>
    protected void MultiPageList()
    {


        SqlConnection myConnection = new SqlConnection(DBClass.getConnStr());

        myConnection.Open();

        SqlCommand myCommand = new SqlCommand(TGlobal.GetDBFuncFullName("sp_CalBuyProduct"), myConnection);
        myCommand.CommandType = CommandType.StoredProcedure;


        try
        {
            int PcurYear = int.Parse(ddlYear.SelectedValue.ToString());
            // Both years are sent as VarChar text. For example, a selected year of 2023 sends
            // "2023" and "2022".
            int PlastYear = PcurYear - 1;

            myCommand.Parameters.Add(new SqlParameter("@PcurYear", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                0, 0, "", DataRowVersion.Default, PcurYear.ToString()));

            myCommand.Parameters.Add(new SqlParameter("@PlastYear", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                0, 0, "", DataRowVersion.Default, PlastYear.ToString()));

            // A quarter other than "--所有--" takes precedence and the month list is ignored.
            // Quarter 2, for example, sends months 4 to 6. A quarter value outside 1 to 4 adds no
            // month parameters at all.
            if (!ddlQuarter.SelectedValue.Equals("--所有--"))
            {
                if (ddlQuarter.SelectedValue.Equals("1"))
                {
                    myCommand.Parameters.Add(new SqlParameter("@PstartMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                        0, 0, "", DataRowVersion.Default, "1"));

                    myCommand.Parameters.Add(new SqlParameter("@PendMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                        0, 0, "", DataRowVersion.Default, "3"));
                }

                if (ddlQuarter.SelectedValue.Equals("2"))
                {
                    myCommand.Parameters.Add(new SqlParameter("@PstartMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                        0, 0, "", DataRowVersion.Default, "4"));

                    myCommand.Parameters.Add(new SqlParameter("@PendMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                        0, 0, "", DataRowVersion.Default, "6"));
                }

                if (ddlQuarter.SelectedValue.Equals("3"))
                {
                    myCommand.Parameters.Add(new SqlParameter("@PstartMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                        0, 0, "", DataRowVersion.Default, "7"));

                    myCommand.Parameters.Add(new SqlParameter("@PendMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                        0, 0, "", DataRowVersion.Default, "9"));
                }

                if (ddlQuarter.SelectedValue.Equals("4"))
                {
                    myCommand.Parameters.Add(new SqlParameter("@PstartMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                        0, 0, "", DataRowVersion.Default, "10"));

                    myCommand.Parameters.Add(new SqlParameter("@PendMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                        0, 0, "", DataRowVersion.Default, "12"));
                }
            }
            else if (!ddlMonth.SelectedValue.Equals("--所有--"))
            {

                myCommand.Parameters.Add(new SqlParameter("@PstartMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                    0, 0, "", DataRowVersion.Default, ddlMonth.SelectedValue));

                myCommand.Parameters.Add(new SqlParameter("@PendMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                    0, 0, "", DataRowVersion.Default, ddlMonth.SelectedValue));
            }
            else
            {
                myCommand.Parameters.Add(new SqlParameter("@PstartMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                    0, 0, "", DataRowVersion.Default, "1"));

                myCommand.Parameters.Add(new SqlParameter("@PendMonth", SqlDbType.VarChar, 400, ParameterDirection.Input, false,
                    0, 0, "", DataRowVersion.Default, "12"));
            }


            myCommand.Parameters.Add(new SqlParameter("@GoodsType", SqlDbType.Int, 0, ParameterDirection.Input, false,
                0, 0, "", DataRowVersion.Default, int.Parse(ddlGoodsType.SelectedValue)));


            //作用范围选择
            if (txProName.Text.Equals(""))
                txProID.Text = "";
            if (txProClassName.Text.Equals(""))
                txProClassID.Text = "";

            // These parameters are added only when an ID is present. A non-numeric ID makes
            // int.Parse throw, which the catch below logs.
            if (!txProClassID.Text.Equals(""))
            {
                myCommand.Parameters.Add(new SqlParameter("@PproClassID", SqlDbType.Int, 0, ParameterDirection.Input, false,
                    0, 0, "", DataRowVersion.Default, int.Parse(txProClassID.Text)));
            }
            if (!txProID.Text.Equals(""))
            {
                myCommand.Parameters.Add(new SqlParameter("@PproID", SqlDbType.Int, 0, ParameterDirection.Input, false,
                    0, 0, "", DataRowVersion.Default, int.Parse(txProID.Text)));
            }

            myCommand.UpdatedRowSource = UpdateRowSource.None;

            SqlDataAdapter myDA = new SqlDataAdapter();
            myDA.SelectCommand = myCommand;

            DataSet ds = new DataSet();
            // The whole result set is loaded. RecordCount is the total row count, and the grid
            // picks the current page out of that table using its own CurrentPageIndex.
            myDA.Fill(ds);

            pager.PageSize = TGlobal.PAGESIZE;
            pager.RecordCount = ds.Tables[0].Rows.Count;

            dgProOfSell.PageSize = TGlobal.PAGESIZE;
            dgProOfSell.DataSource = ds.Tables[0];
            dgProOfSell.DataBind();

            ds.Dispose();
        }
        catch (Exception ex)
        {
            // Any failure, including a bad parse, is logged and swallowed. The grid then keeps
            // whatever it showed before.
            new TEProcess(ex.Message).SaveExceptionInfo();
        }
        finally
        {
            // Runs on both success and failure, so the connection opened above is always closed.
            myCommand.Dispose();

            myConnection.Close();
            myConnection.Dispose();
        }


    }
    #endregion


    protected void Page_Load(object sender, System.EventArgs e)
    {
        string jsScript;

        // Exposes this control's ClientID to page script as clientName.
        jsScript = "<script language='JavaScript' >\n" +
            " clientName='" + this.ClientID + "';\n" +
            "</script>\n";

        Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "clientName", jsScript);

        // 显示导航信息
        if (this.ViewState["CurrentPageIndex"] == null)
        {
            // On the first request there is no stored index, so 0 is used.
            this.ViewState["CurrentPageIndex"] = 0;
        }
        pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());
        // The pager index is 1-based and the grid's is 0-based. A stored value of 3 gives pager 3
        // and grid 2, while 0 or 1 both give grid 0.
        dgProOfSell.CurrentPageIndex = Math.Max(int.Parse(this.ViewState["CurrentPageIndex"].ToString()) - 1, 0);
        // The text is built before this request's query runs, so it shows the pager values as they
        // stand at this point.
        pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条",
                pager.CurrentPageIndex, pager.PageCount, pager.RecordCount, pager.PageSize);


        this.MultiPageList();

    }

    protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        // Keeps the stored index in step so that the next Page_Load restores this page. The grid
        // index is NewPageIndex - 1.
        this.ViewState["CurrentPageIndex"] = e.NewPageIndex;
        pager.CurrentPageIndex = e.NewPageIndex;
        dgProOfSell.CurrentPageIndex = e.NewPageIndex - 1;

        this.MultiPageList();
    }
}
