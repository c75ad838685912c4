/*
 * Renders a printable report of product sales by area. MultiPageList copies the filter values from
 * the query string into HTML-encoded labels. It runs the sp_CalSellProductOfArea stored procedure,
 * naming it through TGlobal.GetDBFuncFullName, and binds the procedure's first result table to the
 * grid. OnInit sets the logo and the client-side print scripts, and Page_Load runs MultiPageList
 * on every load. Any exception is logged through TEProcess, and the grid is then left unbound.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Com.Beldador.Storage;
public class BillPrint_ASCX_CalSellProductOfAreaPrint : UserControlBase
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
    protected System.Web.UI.WebControls.Label txProName;
    protected System.Web.UI.WebControls.Label txAreaName;
    protected System.Web.UI.WebControls.DataGrid dgProOfSell;
    #endregion

    #region  Profile Html
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #endregion
    #region Web 窗体设计器生成的代码
    private void InitializeComponent()
    {

    }
    #endregion

    #region 自定义方法
    /// <summary>
    /// 查询并显示统计列表
    /// </summary>
    protected void MultiPageList()
    {
        // The connection is opened before the try block. The finally block disposes the command
        // and closes the connection whether the query succeeds or fails.
        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(ZDClass.DBClass.getConnStr());
        conn.Open();
        System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(TGlobal.GetDBFuncFullName("sp_CalSellProductOfArea"), conn);
        cmd.CommandType = CommandType.StoredProcedure;
        try
        {
            if (this.Request.QueryString["StartDate"] != null)
            {
                // The filter values are HTML-encoded before they are shown, and the encoded label
                // text is what is later passed to the procedure.
                txStartDate.Text = HttpUtility.HtmlEncode(this.Request.QueryString["StartDate"].ToString());
            }
            if (this.Request.QueryString["EndDate"] != null)
            {
                txEndDate.Text = HttpUtility.HtmlEncode(this.Request.QueryString["EndDate"].ToString());
            }
            if (this.Request.QueryString["ProName"] != null)
            {
                txProName.Text = HttpUtility.HtmlEncode(this.Request.QueryString["ProName"].ToString());
            }
                      
             if (this.Request.QueryString["AreaName"] != null)
            {
                txAreaName.Text = HttpUtility.HtmlEncode(this.Request.QueryString["AreaName"].ToString());
            }
                     
            // Both ids stay empty strings when their query values are missing, and empty ids are
            // not sent to the procedure.
            string ls_proId = "";
            string ls_areaID = "";
            if (this.Request.QueryString["ProID"] != null)
            {
                ls_proId = this.Request.QueryString["ProID"].ToString();
            }

            if (this.Request.QueryString["AreaID"] != null)
            {
                ls_areaID = this.Request.QueryString["AreaID"].ToString() ;
            }
            // Both dates are always sent as varchar(400) from the label text. A missing query
            // value sends whatever text the label already holds.
            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PstartDate", System.Data.SqlDbType.VarChar, 400, System.Data.ParameterDirection.Input, false, 0, 0, "", System.Data.DataRowVersion.Default, txStartDate.Text));
            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PendDate", System.Data.SqlDbType.VarChar, 400, System.Data.ParameterDirection.Input, false, 0, 0, "", System.Data.DataRowVersion.Default, txEndDate.Text));

            // An id is dropped when its name label is empty. So an area or product filter reaches
            // the procedure only when both the id and its name were supplied.
            if (this.txAreaName.Text.Equals(""))
            {
                ls_areaID = "";
            }
            if (this.txProName.Text.Equals(""))
            {
                ls_proId = "";
            }
            // A non-empty id must be an integer. Otherwise int.Parse throws, and the catch block
            // logs it.
            if (!ls_areaID.Equals(""))
            {
                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@areaID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "", System.Data.DataRowVersion.Default, int.Parse(ls_areaID)));
            }
            if (!ls_proId.Equals(""))
            {
                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PproID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "", System.Data.DataRowVersion.Default, int.Parse(ls_proId)));
            }
            cmd.UpdatedRowSource = System.Data.UpdateRowSource.None;
            
            System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter();
            adapter.SelectCommand = cmd;
            System.Data.DataSet ds = new System.Data.DataSet();
            // The adapter runs on the already open connection. Tables[0] is the procedure's first
            // result set.
            adapter.Fill(ds);
            dgProOfSell.DataSource = ds.Tables[0];
            dgProOfSell.DataBind();
            ds.Dispose();
        }
        catch (Exception ex)
        {
            // Only the exception message is passed to TEProcess to be saved. The control then
            // renders with an empty grid.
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

    #region 页面初始化
    protected override void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        base.OnInit(e);
        imgLogo.ImageUrl = "../../images/" + TGlobal.C_Report_Logo;
        // Each handler ends with "return false" so the click only runs the script and does not
        // submit the form.
        miPreview.Attributes.Add("onclick", "printview();return false;");
        miPrintSetup.Attributes.Add("onclick", "printsetup();return false;");
        miPrint.Attributes.Add("onclick", "print();return false;");
        miClose.Attributes.Add("onclick", "window.close();return false;");
    }
    #endregion

    #region 页面加载
    private void Page_Load(object sender, System.EventArgs e)
    {
        // The report is queried and bound on every load, including postbacks.
        MultiPageList();
    }
    #endregion
}
