/*
 * Prints a product sales summary for a date range. MultiPageList copies the query-string filters,
 * HTML-encoded, into the header labels. It calls the stored procedure whose name
 * TGlobal.GetDBFuncFullName builds from "sp_CalSellProduct", passing the dates, the session's
 * CompID and any product or class ID. The procedure's first result table is bound to the grid. A
 * failure inside the try block is logged through TEProcess and leaves the grid unbound, and the
 * command and connection are released in finally. Page_Load runs this on every request, postbacks
 * included.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

using System.Data.SqlClient;
using Com.Beldador.Storage;
public class BillPrint_ASCX_CalSellOfProductsPrint : UserControlBase
{
    #region 用户声明，自动生成
    protected Label lblCaption;
    protected xImageButton.MouseImage miPreview;
    protected xImageButton.MouseImage miPrintSetup;
    protected xImageButton.MouseImage miPrint;
    protected xImageButton.MouseImage miClose;
    protected Image imgLogo;
    protected Label lblTitle;
    protected Label txStartDate;
    protected Label txEndDate;
    protected Label txProName;
    protected Label txProClassName;
    protected DataGrid dgProOfSell;
    #endregion
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #region Web 窗体设计器生成的代码
    private void InitializeComponent()
    {
        
    }
    #endregion
    protected void MultiPageList()
    {
        string ProID = "";
        string ProClassID = "";
        // Opening happens before the try block, so a failure to connect propagates to the caller
        // and is not logged through TEProcess.
        SqlConnection conn = new SqlConnection(ZDClass.DBClass.getConnStr());
        conn.Open();
        SqlCommand sqlcom = new SqlCommand(TGlobal.GetDBFuncFullName("sp_CalSellProduct"), conn);
        sqlcom.CommandType = CommandType.StoredProcedure;
        try
        {
            if (Request.QueryString["StartDate"] != null)
            {
                // The labels hold the encoded text, and these same label values are later sent as
                // the date parameters, so a character such as & reaches the procedure as &amp;.
                txStartDate.Text = Server.HtmlEncode(Request.QueryString["StartDate"].ToString());
            }
            if (Request.QueryString["EndDate"] != null)
            {
                txEndDate.Text = Server.HtmlEncode(Request.QueryString["EndDate"].ToString());
            }
            if (Request.QueryString["ProName"] != null)
            {
                txProName.Text = Server.HtmlEncode(Request.QueryString["ProName"].ToString());
            }
            if (Request.QueryString["ProClassName"] != null)
            {
                txProClassName.Text = Server.HtmlEncode(Request.QueryString["ProClassName"].ToString());
            }

            if (Request.QueryString["ProID"] != null)
            {
                ProID = Request.QueryString["ProID"].ToString();
            }
            if (Request.QueryString["ProClassID"] != null)
            {
                ProClassID = Request.QueryString["ProClassID"].ToString();
            }

            // In the long SqlParameter constructor: VarChar of size 400, input direction, not
            // nullable, precision and scale 0, empty source column, and the value last. A missing
            // date is sent as an empty string.
            sqlcom.Parameters.Add(new SqlParameter("@PstartDate",SqlDbType.VarChar,400,	ParameterDirection.Input,	false,	0, 0,	"",	DataRowVersion.Default,	   txStartDate.Text));
            sqlcom.Parameters.Add(new SqlParameter("@PendDate",SqlDbType.VarChar,400,	ParameterDirection.Input,	false,	0, 0,	"",	DataRowVersion.Default,	txEndDate.Text));
            // If the session has no CompID, the NullReferenceException is raised inside try, so it
            // is logged and the grid stays empty.
            sqlcom.Parameters.Add(new SqlParameter("@CompID",SqlDbType.Int,0,	ParameterDirection.Input,	false,	0, 0,	"", DataRowVersion.Default,		int.Parse(Session["CompID"].ToString())));

            // An ID counts only when its display name is non-empty. For example, ProID=5 with no
            // ProName sends no @PproID parameter at all.
            if (txProName.Text.Equals(""))
            { ProID = ""; }
            if (txProClassName.Text.Equals(""))
            { ProClassID = ""; }
            if (!ProID.Equals(""))
            {
                // int.Parse throws on a non-numeric ID, and the catch block logs it.
                sqlcom.Parameters.Add(new SqlParameter("@PproID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Default, int.Parse(ProID)));
            }
            if (!ProClassID.Equals(""))
            {
                sqlcom.Parameters.Add(new SqlParameter("@PproClassID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Default, int.Parse(ProClassID)));
            }

            sqlcom.UpdatedRowSource = UpdateRowSource.None;
            SqlDataAdapter sqlda = new SqlDataAdapter();
            sqlda.SelectCommand = sqlcom;
            DataSet datanew = new DataSet();

            // The connection is already open, so Fill uses it and leaves it open until finally
            // closes it.
            sqlda.Fill(datanew);
            dgProOfSell.DataSource = datanew.Tables[0];
            dgProOfSell.DataBind();

            // The DataSet can be disposed here because DataBind has already created the grid
            // items.
            datanew.Dispose();
        }
        catch (Exception e)
        {
            // Only the exception message is saved, and the user sees an empty grid.
            TEProcess ep = new TEProcess(e.Message);
            ep.SaveExceptionInfo();
        }
        finally
        {
            sqlcom.Dispose();
            conn.Close();
            conn.Dispose();
        }
    }
    protected override void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();

        base.OnInit(e);
        imgLogo.ImageUrl = "../../images/" + TGlobal.C_Report_Logo;

        // The trailing "return false" cancels the browser's default click action after the script
        // runs; the two bill-print controls above do not add it.
        miPreview.Attributes.Add("onclick", "printview();return false;");
        miPrintSetup.Attributes.Add("onclick", "printsetup();return false;");
        miPrint.Attributes.Add("onclick", "print();return false;");
        miClose.Attributes.Add("onclick", "window.close();return false;");
    }
    private void Page_Load(object sender, System.EventArgs e)
    {
        MultiPageList();
    }
}
