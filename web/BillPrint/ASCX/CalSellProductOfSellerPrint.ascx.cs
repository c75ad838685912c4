/*
 * Renders a printable report of product sales by seller. MultiPageList copies the filters from the
 * query string into labels, shows the seller's name looked up by SellerID, and builds the
 * parameters for the sp_CalSellProductOfSeller stored procedure. It binds the first result table
 * to the grid. The company id is always taken from Session["CompID"]. The seller and customer
 * filters are sent only when they pass the checks below. Errors are logged through TEProcess, and
 * the connection is closed in a finally block.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Com.Beldador.Storage;
public class BillPrint_ASCX_CalSellProductOfSellerPrint : UserControlBase
{
    #region 控件
    protected System.Web.UI.WebControls.Label lblCaption;
    protected xImageButton.MouseImage miPreview;
    protected xImageButton.MouseImage miPrintSetup;
    protected xImageButton.MouseImage miPrint;
    protected xImageButton.MouseImage miClose;
    protected System.Web.UI.WebControls.Image imgLogo;
    protected System.Web.UI.WebControls.Label lblTitle;
    protected System.Web.UI.WebControls.Label txStartDate;
    protected System.Web.UI.WebControls.Label txEndDate;
    protected System.Web.UI.WebControls.Label txCsrName;
    protected System.Web.UI.WebControls.Label txSellerName;
    protected System.Web.UI.WebControls.DataGrid dgProOfSell;
    #endregion

    #region Web 窗体设计器生成的代码
    /// <summary>
    /// Attaches the grid's SelectedIndexChanged event to a handler that has an empty body.
    /// </summary>
    private void InitializeComponent()
    {
        this.dgProOfSell.SelectedIndexChanged += new System.EventHandler(this.dgProOfSell_SelectedIndexChanged);

    }
    #endregion

    #region 自定义方法
    /// <summary>
    /// 查询并显示统计列表
    /// </summary>
    protected void MultiPageList()
    {
        // The connection is opened before the try block. The finally block disposes the command
        // and closes the connection on every path that gets past Open.
        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(ZDClass.DBClass.getConnStr());
        conn.Open();
        System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(TGlobal.GetDBFuncFullName("sp_CalSellProductOfSeller"), conn);
        cmd.CommandType = CommandType.StoredProcedure;
        try
        {
            if (this.Request.QueryString["StartDate"] != null)
            {
                txStartDate.Text = HttpUtility.HtmlEncode(this.Request.QueryString["StartDate"].ToString());
            }
            if (this.Request.QueryString["EndDate"] != null)
            {
                txEndDate.Text = HttpUtility.HtmlEncode(this.Request.QueryString["EndDate"].ToString());
            }
            if (this.Request.QueryString["CsrName"] != null)
            {
                txCsrName.Text = HttpUtility.HtmlEncode(this.Request.QueryString["CsrName"].ToString());
            }
          
            // The seller's name is read through TEmployee, so a non-numeric SellerID throws here,
            // and the catch block logs it.
            if (this.Request.QueryString["SellerID"] != null)
            {
                TEmployee oEmp = new TEmployee(int.Parse(this.Request.QueryString["SellerID"].ToString()));
                txSellerName.Text = oEmp.Name;
            }
            // Both ids start empty and are filled only from matching query values.
            string ls_CustomerID = "";
            string ls_sellerID = "";
            if (this.Request.QueryString["CsrID"] != null)
            {
                ls_CustomerID = this.Request.QueryString["CsrID"].ToString();
            }

            if (this.Request.QueryString["SellerID"] != null)
            {
                ls_sellerID = this.Request.QueryString["SellerID"].ToString();
            }
            // The dates are sent as varchar(400) from the HTML-encoded label text.
            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PstartDate", System.Data.SqlDbType.VarChar, 400, System.Data.ParameterDirection.Input, false, 0, 0, "", System.Data.DataRowVersion.Default, txStartDate.Text));
            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PendDate", System.Data.SqlDbType.VarChar, 400, System.Data.ParameterDirection.Input, false, 0, 0, "", System.Data.DataRowVersion.Default, txEndDate.Text));
            // The company id is always sent from the session. A missing or non-numeric
            // Session["CompID"] throws here, and the exception is caught and logged.
            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CompID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "", System.Data.DataRowVersion.Default, int.Parse(Session["CompID"].ToString())));
            // A seller id of "0" is treated like a missing one, and @PsellerID is left out of the
            // call.
            if (!ls_sellerID.Equals("") && !ls_sellerID.Equals("0"))
            {
                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PsellerID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "", System.Data.DataRowVersion.Default, int.Parse(ls_sellerID)));
            }
            // The customer id is dropped when no customer name was given, so @CustomerID is sent
            // only when both values are present.
            if (this.txCsrName.Text.Equals(""))
            {
                ls_CustomerID = "";
            }
            if (!ls_CustomerID.Equals(""))
            {
                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CustomerID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "", System.Data.DataRowVersion.Default, int.Parse(ls_CustomerID)));
            }
            cmd.UpdatedRowSource = System.Data.UpdateRowSource.None;
            
            System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter();
            adapter.SelectCommand = cmd;
            System.Data.DataSet ds = new System.Data.DataSet();
            // The adapter uses the already open connection, and only the first result set is
            // bound.
            adapter.Fill(ds);
            dgProOfSell.DataSource = ds.Tables[0];
            dgProOfSell.DataBind();
            ds.Dispose();
        }
        catch (Exception ex)
        {
            // Logs the exception message through TEProcess, and the report then renders without
            // rows.
            TEProcess oException = new TEProcess(ex.Message);
            oException.SaveExceptionInfo();
        }
        finally
        {
            cmd.Dispose();
            conn.Close();
            conn.Dispose();
        }
    }
    #endregion

    #region 事件处理程序
    private void dgProOfSell_SelectedIndexChanged(object sender, System.EventArgs e)
    {
    }

    #endregion

    #region 页面初始化
    protected override void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        base.OnInit(e);
        imgLogo.ImageUrl = "../../images/" + TGlobal.C_Report_Logo;
        // Each handler ends with "return false" so the click only runs the print script and does
        // not submit the form.
        miPreview.Attributes.Add("onclick", "printview();return false;");
        miPrintSetup.Attributes.Add("onclick", "printsetup();return false;");
        miPrint.Attributes.Add("onclick", "print();return false;");
        miClose.Attributes.Add("onclick", "window.close();return false;");
    }
    #endregion

    #region 页面加载
    private void Page_Load(object sender, System.EventArgs e)
    {
        // The query runs on every load, postbacks included.
        MultiPageList();
    }
    #endregion
    #region  Profile Html
    /// <summary>
    /// Exposes the request's profile, cast to DefaultProfile, and the application instance.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #endregion
}
