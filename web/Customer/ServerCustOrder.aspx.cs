namespace Com.Beldador.Control
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Customer_ServerCustOrder 的摘要说明。
	/// </summary>
	public partial class Customer_ServerCustOrder : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
