/*
 * Fills a printable page on its first request: the header labels get the sheet name, the company
 * phone and name, and the print time, and the grid is bound to the static TGetMaterial.Dsprint
 * data set with AllMoney totalled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

public partial class Produce_GetMaterialViewPrint : PageBase
{
    public static DataSet Dsprint;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_GetMaterial;
            lblPhone.Text = "联系电话：" + Database.COMPANYPHONE;
            lblCompanyName.Text = lblCompanyName.Text + Database.COMPANYNAME;
            lblPrintTime.Text = lblPrintTime.Text + DateTime.Now.ToString();

            // TGetMaterial.Dsprint is static, so one instance is shared by every session in the
            // application, and the grid shows whatever it holds during this request.
            KDataGrid1.ConnDs = TGetMaterial.Dsprint;
            KDataGrid1.TotalField = "AllMoney";
            KDataGrid1.BindGrid();
        }
    }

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

}
