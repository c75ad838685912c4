using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IXRIRA.WebComponents;
using ZDClass;
using Com.Beldador.Storage;
namespace WebApplication2
{
	#region 计件工资打印
	/// <summary>
	/// PdCalcWagePrint 的摘要说明。
	/// </summary>
	public class Produce_PdCalcWagePrint : PageBase
	{
		#region 定义控件
		protected System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
		protected System.Web.UI.WebControls.Label labSheetName;
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblPrintTime;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion
		TPdCalcWage pcw = new TPdCalcWage();

		#region 页面函数
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				txSheetID.Value = Request.QueryString["SheetID"];
				if(txSheetID.Value != null && txSheetID.Value != "")	///已经保存单据
				{
					labSheetName.Text = TGlobal.Name_PdCalcWork; //单据名
					lblPhone.Text = "联系电话："+Database.COMPANYPHONE;
					lblCompanyName.Text = lblCompanyName.Text+Database.COMPANYNAME;
					lblPrintTime.Text = lblPrintTime.Text + System.DateTime.Now.ToString();
					KDataGrid1.ConnDs=pcw.GetDetailPages(txSheetID.Value);
					KDataGrid1.TotalField = "ManFee";
					KDataGrid1.BindGrid();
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
	
		}
		#endregion
	}
	#endregion

}
