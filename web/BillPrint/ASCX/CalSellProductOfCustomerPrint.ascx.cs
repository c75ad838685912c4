/*
 * Prints the result of a stored procedure that reports product sales per customer over a date
 * range. All filters come from the query string: the display names are shown HTML-encoded in
 * labels, and the dates and ids are passed as typed command parameters. Page_Load calls
 * MultiPageList on each request. That method opens a connection, builds the parameters, fills a
 * DataSet through a SqlDataAdapter, binds the first table to dgProOfSell, and always disposes the
 * command and connection. Any failure inside the try is logged and the grid is left unbound.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Resources;
using System.Web;
using System.Web.Caching;
using System.Web.Handlers;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


/// <summary>
///BillPrint_ASCX_CalSellProductOfCustomerPrint 的类</summary>
public class BillPrint_ASCX_CalSellProductOfCustomerPrint : UserControlBase {
    
    #region 字段
    
    /// <summary>
    ///lblCaption 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label lblCaption;
    
    /// <summary>
    ///miPreview 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miPreview;
    
    /// <summary>
    ///miPrintSetup 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miPrintSetup;
    
    /// <summary>
    ///miPrint 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miPrint;
    
    /// <summary>
    ///miClose 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miClose;
    
    /// <summary>
    ///imgLogo 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Image imgLogo;
    
    /// <summary>
    ///lblTitle 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label lblTitle;
    
    /// <summary>
    ///txStartDate 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txStartDate;
    
    /// <summary>
    ///txEndDate 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txEndDate;
    
    /// <summary>
    ///txProName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txProName;
    
    /// <summary>
    ///txCsrName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label txCsrName;
    
    /// <summary>
    ///dgProOfSell 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.DataGrid dgProOfSell;
    
    /// <summary>
    ///Profile 属性。
    ///</summary>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        // Casts the request's profile to DefaultProfile; new hides the inherited Profile member.
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance 属性。
    ///</summary>
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion
    
    private void InitializeComponent() {
    }
    
    /// <summary>
    /// Starts from the labels' current text for the dates, so when StartDate or EndDate is absent
    /// from the query string the label text itself becomes the parameter value.
    /// </summary>
    protected void MultiPageList() {
        string proID = "";
        string csrID = "";
        string startDate = txStartDate.Text;
        string endDate = txEndDate.Text;
        // The connection is opened before the try block, so the finally below covers only what
        // follows the open.
        SqlConnection conn = new SqlConnection(ZDClass.DBClass.getConnStr());
        conn.Open();
        // The procedure name is passed through GetDBFuncFullName before use, and
        // CommandType.StoredProcedure makes SqlClient call it by name with the parameters added
        // below.
        SqlCommand cmd = new SqlCommand(Com.Beldador.Storage.TGlobal.GetDBFuncFullName("sp_CalSellProductOfCustomer"), conn);
        cmd.CommandType = CommandType.StoredProcedure;
        try {
            try {
                if (Request.QueryString["StartDate"] != null) {
                    startDate = Request.QueryString["StartDate"].ToString();
                    // The raw date string goes to the parameter, while only the label gets the
                    // HTML-encoded copy for display.
                    txStartDate.Text = HttpUtility.HtmlEncode(startDate);
                }
                if (Request.QueryString["EndDate"] != null) {
                    endDate = Request.QueryString["EndDate"].ToString();
                    txEndDate.Text = HttpUtility.HtmlEncode(endDate);
                }
                if (Request.QueryString["ProName"] != null) {
                    txProName.Text = HttpUtility.HtmlEncode(Request.QueryString["ProName"].ToString());
                }
                if (Request.QueryString["CsrName"] != null) {
                    txCsrName.Text = HttpUtility.HtmlEncode(Request.QueryString["CsrName"].ToString());
                }
                if (Request.QueryString["ProID"] != null) {
                    proID = Request.QueryString["ProID"].ToString();
                }
                if (Request.QueryString["CsrID"] != null) {
                    csrID = Request.QueryString["CsrID"].ToString();
                }
                // Both dates are sent as varchar of up to 400 characters, so the procedure, not
                // this code, interprets the date text.
                cmd.Parameters.Add("@PstartDate", SqlDbType.VarChar, 400).Value = startDate;
                cmd.Parameters.Add("@PendDate", SqlDbType.VarChar, 400).Value = endDate;
                // The company id comes from session state; a missing session value or non-numeric
                // text throws inside the try and is logged by the catch.
                cmd.Parameters.Add("@CompID", SqlDbType.Int).Value = int.Parse(Session["CompID"].ToString());
                // An id is sent only when its matching name was also supplied. For example,
                // CsrID=5 with no CsrName clears csrID, so @PcustomerID is left out and the
                // procedure uses its own default.
                if (txCsrName.Text.Equals("")) {
                    csrID = "";
                }
                if (txProName.Text.Equals("")) {
                    proID = "";
                }
                // The optional parameters are added only when present, so the stored procedure
                // must declare defaults for @PcustomerID and @PproID; int.Parse throws on
                // non-numeric ids and the catch logs it.
                if (!csrID.Equals("")) {
                    cmd.Parameters.Add("@PcustomerID", SqlDbType.Int).Value = int.Parse(csrID);
                }
                if (!proID.Equals("")) {
                    cmd.Parameters.Add("@PproID", SqlDbType.Int).Value = int.Parse(proID);
                }
                cmd.UpdatedRowSource = UpdateRowSource.None;
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = cmd;
                DataSet ds = new DataSet();
                // Fill opens nothing extra here because the connection is already open, and it
                // leaves the connection open for the finally to close.
                adapter.Fill(ds);
                dgProOfSell.DataSource = ds.Tables[0];
                dgProOfSell.DataBind();
                ds.Dispose();
            } catch (Exception ex) {
                // The exception message is stored through TEProcess and not rethrown, so the page
                // still renders with an empty grid.
                new Com.Beldador.Storage.TEProcess(ex.Message).SaveExceptionInfo();
            }
        } finally {
            // Runs whether or not the query succeeded, releasing the command and then closing and
            // disposing the connection.
            cmd.Dispose();
            conn.Close();
            conn.Dispose();
        }
    }
    
    protected override void OnInit(EventArgs e) {
        InitializeComponent();
        base.OnInit(e);
        imgLogo.ImageUrl = "../../images/" + Com.Beldador.Storage.TGlobal.C_Report_Logo;
        // Each handler ends with return false, which cancels the element's default click action
        // after the script function runs.
        miPreview.Attributes.Add("onclick", "printview();return false;");
        miPrintSetup.Attributes.Add("onclick", "printsetup();return false;");
        miPrint.Attributes.Add("onclick", "print();return false;");
        miClose.Attributes.Add("onclick", "window.close();return false;");
    }
    
    private void Page_Load(object sender, EventArgs e) {
        MultiPageList();
    }
    
    public BillPrint_ASCX_CalSellProductOfCustomerPrint() {
    }
}

#pragma warning restore 1591
