using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;


namespace erp.Sell
{
	/// <summary>
	/// 销售单查询窗口
	/// </summary>
	public partial class BillOfRetailSearch :PageBase
	{
		#region Web 窗体设计器生成的代码

	
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Runs after InitializeComponent so any handlers wired there are attached before
			// base.OnInit raises the Init event.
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

		protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
