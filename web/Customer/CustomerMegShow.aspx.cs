namespace Com.Beldador.Control
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		CustomerMegShow 的摘要说明。
	/// </summary>
	public partial class Customer_CustomerMegShow : PageBase
	{
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
		protected Customer_Ascx_ShowInfo ShowInfo1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
	}
}
