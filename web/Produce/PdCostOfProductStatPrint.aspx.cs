/*
 * Prints cost-of-product statistics. The heading comes from the Title query value, HTML-encoded
 * before display, and the header labels show company name, phone and print time. The grid binds to
 * the static TPdCostOfProduct.Dsprint on the first load only.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;
using Com.Beldador.Storage;
using ZDClass;

public partial class Produce_PdCostOfProductStatPrint : PageBase
{
		
	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!IsPostBack) 
		{
            //设置单据名称
		    labSheetName.Text=HttpUtility.HtmlEncode(Request.QueryString["Title"]);

			//联系电话
			lblPhone.Text = "联系电话：" + Database.COMPANYPHONE;
			//绑定公司名称
			lblCompanyName.Text = lblCompanyName.Text + Database.COMPANYNAME;
			//绑定打印时间
			lblPrintTime.Text = lblPrintTime.Text + System.DateTime.Now.ToString();

			// The DataSet comes from the static field, not from a query, so the output depends on
			// whichever page last assigned it.
			KDataGrid1.ConnDs=TPdCostOfProduct.Dsprint;
			// Column names are comma-separated; both listed columns are summed.
			KDataGrid1.TotalField="数量,金额";	//设置需要合计的列
			KDataGrid1.BindGrid();
		} 		
	}

	#region ============================WEB 窗体设计器生成的代码=========================
	protected override void OnInit(EventArgs e)
	{
		InitializeComponent();
		base.OnInit(e);
	}

	private void InitializeComponent()
	{
	}
	#endregion
}
