/*
 * Clears business data older than a chosen date by running a stored procedure. On the first
 * request Page_Load attaches a browser confirm prompt to btnSure and a close script to btnClose,
 * then ISPower may replace that prompt. A click on btnSure checks the right again on the server,
 * formats the picked date and passes it to SureClearData. The boolean that SureClearData returns
 * decides which alert script is written back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public class Config_DataClear : PageBase
{
    protected xImageButton.MouseImage btnSure;
    protected xImageButton.MouseImage btnClose;
    protected CustomControls.DatePicker dpStartTime;
    protected HtmlForm Form1;

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            this.btnSure.Attributes.Add("onclick", "return confirm('确定要清空该时间以前的所有业务数据？');");
            this.btnClose.Attributes.Add("onclick", "window.close();");
            //判断权限
            ISPower();
        }
    }

    #region 确定清空
    private void btnSure_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The onclick alert set by ISPower is only browser script and does not stop a posted
        // click, so the same right is checked again here before any data is touched.
        if (TGlobal.HaveRight(Page, 11032, "D", "") == false)  //删除权限
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
            return;
        }

        string strDate;
        // The date goes to the procedure as text in yyyy-MM-dd form, e.g. 2nd March → "…-03-02",
        // so its meaning does not depend on the server culture.
        strDate = dpStartTime.Date.ToString("yyyy-MM-dd");

        if (strDate != "")
        {
            if (SureClearData(strDate))
            {
                Response.Write("<script language=javascript>alert('清空成功！');</script>");
            }
            else
            {
                Response.Write("<script language=javascript>alert('[错误信息]清空失败！');</script>");
            }
        }
    }
    #endregion


    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnSure.Click += new System.Web.UI.ImageClickEventHandler(this.btnSure_Click);
    }
    #endregion

    #region 判断权限
    // 判断权限函数
    private void ISPower()
    {
        if (TGlobal.HaveRight(Page, 11032, "D", "") == false)  //删除权限
        {
            // ISPower runs after Page_Load has added the confirm prompt, so this Add replaces that
            // onclick value. Swapping the two calls would leave users without the right seeing the
            // confirm prompt instead.
            this.btnSure.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            return;
        }
    }
    #endregion

    #region 清空数据
    public bool SureClearData(string pDate)
    {
        SqlConnection dbConn = new SqlConnection();
        SqlCommand dbCmd = new SqlCommand();
        bool bResult = false;
        try
        {
            dbConn.ConnectionString = ZDClass.DBClass.getConnStr();
            // The procedure name is resolved through GetDBFuncFullName and is not used bare.
            dbCmd.CommandText = TGlobal.GetDBFuncFullName("sp_CleanBizData");
            dbCmd.Connection = dbConn;
            dbCmd.CommandType = System.Data.CommandType.StoredProcedure;
            dbCmd.Parameters.Add("@PgetDate", SqlDbType.VarChar).Value = pDate;

            // The procedure's RETURN code is read back through this parameter. A 0 means success.
            dbCmd.Parameters.Add("ReturnValue", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;//返回参数;系统自动创建的是input类型

            dbCmd.Connection.Open();
            dbCmd.ExecuteNonQuery();

            // Any nonzero return code gives false, as does a return value that int.Parse cannot
            // read, because its exception is caught below.
            bResult = (int.Parse(dbCmd.Parameters["ReturnValue"].Value.ToString()) == 0);
        }
        catch (Exception e)
        {
            // The exception is logged through TEProcess and then swallowed, so the caller only
            // sees false.
            new TEProcess(e).SaveExceptionInfo();
            bResult = false;
        }
        finally
        {
            dbCmd.Dispose();
            // Runs on success and on failure, so the connection is closed even if Open or the
            // command threw.
            dbConn.Close();
        }

        return bResult;
    }
    #endregion
}
