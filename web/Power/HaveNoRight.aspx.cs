/*
 * Shows why a user was refused access. It does this only on the first load, choosing between two
 * panels by the pErrType query value. "0" shows Panel1 alone. Any other value shows Panel2, filled
 * with the refused operation and with the module's name and parent name read from the Model table
 * by pModelID. Postbacks change nothing. Any exception during that first load is caught, and only
 * a fixed message asking the user to contact the administrator is put into lblNoLogon.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Data.SqlClient;
using System.Data.SqlTypes;

public partial class Power_HaveNoRight : PageBase
{
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.Label lblPModelName;
    protected System.Web.UI.WebControls.Label lblModelName;
    protected System.Web.UI.WebControls.Label lblOperator;
    protected System.Web.UI.WebControls.Label lblNoLogon;
    protected System.Web.UI.WebControls.Panel Panel2;
    /// <summary>
    /// Hides the base member and returns the current context's profile cast to DefaultProfile.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Hides the base member and returns the HttpApplication that serves the current request.
    /// </summary>
    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    #region Web Form 设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        // InitializeComponent has nothing to wire on this page, so this is the plain base
        // initialisation.
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                // Without pErrType the method returns early, and both panels keep the visibility
                // set in the markup.
                if (Request.QueryString["pErrType"] == null) { return; }
                // Only the exact text "0" selects Panel1; every other value, such as "1" or "",
                // takes the Panel2 branch.
                if (Request.QueryString["pErrType"].ToString() == "0")
                {
                    Panel1.Visible = true;
                    Panel2.Visible = false;
                }
                else
                {
                    Panel1.Visible = false;
                    Panel2.Visible = true;
                    string strOperator = "";
                    // Q means query, A add, M modify, D delete and C review. An unknown code
                    // leaves the label empty. A missing pOperator makes ToString throw, which
                    // lands in the catch.
                    switch (Request.QueryString["pOperator"].ToString())
                    {
                        case "Q":
                            strOperator = "查询"; break;
                        case "A":
                            strOperator = "新增"; break;
                        case "M":
                            strOperator = "修改"; break;
                        case "D":
                            strOperator = "删除"; break;
                        case "C":
                            strOperator = "审核"; break;
                    }
                    lblOperator.Text = strOperator;
                    //模块信息
                    SqlDataReader dr = ZDClass.DBClass.Query("select Convert(varchar(10),ModelID) + '　' + ModelName as ModelName,PModelName from Model where ModelID = " + int.Parse(Request.QueryString["pModelID"].ToString()).ToString());
                    while (dr.Read())
                    {
                        lblPModelName.Text = dr[1].ToString();
                        lblModelName.Text = dr[0].ToString();
                    }
                    dr.Close();
                    // The reader is closed before the shared connection, and an exception earlier
                    // in the try skips both calls.
                    ZDClass.DBClass.CloseConnection();
                }
            }
            catch
            {
                lblNoLogon.Text = "异常错误......，请与系统管理员联系！";
            }
        }
    }
}
