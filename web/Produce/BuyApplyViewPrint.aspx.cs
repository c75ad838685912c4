/*
 * Renders a print view of the purchase-application list. On first load it fills the header labels
 * with the sheet title, company phone, company name and print time. It then hands the data set
 * held in TBuyApply.Dsprint to KDataGrid1, which totals the TotalMoney column when it binds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using IXRIRA.WebComponents;
using Microsoft.Web.UI.WebControls;
using Com.Beldador.Storage;

///<summary>
///采购申请单明细表
///<summary>
public partial class Produce_BuyApplyViewPrint : PageBase
{
	public static DataSet Dsprint;
	
	#region Web 窗体设计器生成的代码
	new protected System.Web.Profile.DefaultProfile Profile 
	{
		get
		{
			return HttpContext.Current.Profile as System.Web.Profile.DefaultProfile;
		}
	}

    new protected HttpApplication ApplicationInstance
    {
        get
        {
            return HttpContext.Current.ApplicationInstance;
        }
    }
	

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

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
             //打印表头的标题
            labSheetName.Text = TGlobal.Name_BuyApply;
            lblPhone.Text = "联系电话：" + Database.COMPANYPHONE;
            // The text is appended rather than assigned, so the label's markup text stays as a
            // prefix. The !IsPostBack guard keeps a postback from appending it a second time,
            // since the label keeps its earlier text in view state.
            lblCompanyName.Text = lblCompanyName.Text + Database.COMPANYNAME;
            lblPrintTime.Text = lblPrintTime.Text + System.DateTime.Now.ToString();
            KDataGrid1.ConnDs = TBuyApply.Dsprint;
            KDataGrid1.TotalField = "TotalMoney";
            KDataGrid1.BindGrid();
        }
    }
}
