/*
 * Prints the craft routes that PdCrafRouteView last bound, read from TPdCrafRoute.Dsprint, under a
 * header with the company name, phone and print time. Everything is set only on the first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

public partial class Produce_PdCrafRouteViewPrint : PageBase
{
    public static DataSet Dsprint;
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            //绑定
            labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdCrafRoute;
            lblPhone.Text = "联系电话：" + Database.COMPANYPHONE;
            // The company name and print time are appended to whatever text the labels already
            // carry in markup.
            lblCompanyName.Text = lblCompanyName.Text + Database.COMPANYNAME;
            // DateTime.Now.ToString() formats the time by the server's current culture.
            lblPrintTime.Text = lblPrintTime.Text + System.DateTime.Now.ToString();
            KDataGrid1.ConnDs = TPdCrafRoute.Dsprint;
            // The ToFee total matches the list page, so the printed sum uses the same column.
            KDataGrid1.TotalField = "ToFee";
            KDataGrid1.BindGrid();
           
        }
    }
    #region Web 窗体设计器生成的代码

    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN：该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }
  
    private void InitializeComponent()
    {

    }
    #endregion

   
}
