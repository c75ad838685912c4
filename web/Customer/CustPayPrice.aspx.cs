namespace Com.Beldador.Control
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Com.Beldador.Storage;

	/// <summary>
	///		CustPayPrice 的摘要说明。
	/// </summary>
	public partial class Customer_CustPayPrice : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected xImageButton.MouseImage ibnSave;
		protected xImageButton.MouseImage btnClose;
		protected System.Web.UI.WebControls.TextBox tbCustName;
		protected System.Web.UI.WebControls.TextBox tbCustID;
		protected System.Web.UI.WebControls.TextBox tbKeepMoney;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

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
			this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				this.ibnSave.Attributes.Add("onclick","return SaveClick();");
				btnClose.Attributes.Add("onclick", "window.close();");
				ISPower();
			}
		}

		private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (!TGlobal.HaveRight(this.Page,18009,"A",""))
			{
				Response.Write("<script>alert('对不起！您没有权限...');</script>");
				return;
			}
			string CustID = tbCustID.Text.Trim();
			string sPrice = tbKeepMoney.Text.Trim();
			TCustomer cust = new TCustomer();
			
			int i =cust.CustomerAllPay(Convert.ToInt32(CustID),Convert.ToDouble(sPrice));
		
			if(i==0)
			{
				Response.Write("<script>alert('初始化成功！');window.close();</script>");
			}
			else
			{
				Response.Write("<script>alert('初始化失败！');</script>");
			}
		}
		private void ISPower()
		{
			if (!TGlobal.HaveRight(this.Page,18009,"A",""))
			{
				this.ibnSave.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}		
		}
	}
}
