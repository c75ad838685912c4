using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
public partial class Produce_ProductInstallViewPrint : PageBase
{
    public static DataSet Dsprint;

    #region 初始化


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

    }
    #endregion

    #endregion
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_ProductInstall;
            this.lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
            this.lblCompanyName.Text += ZDClass.Database.COMPANYNAME;
            this.lblPrintTime.Text += System.DateTime.Now.ToString();
            this.KDataGrid1.ConnDs = Com.Beldador.Storage.TProductInstall.Dsprint;
            this.KDataGrid1.TotalField = "number";
            this.KDataGrid1.BindGrid();
        }
    }
}

