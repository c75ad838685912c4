/*
 * Page that hosts the BillOfBuyBackEdit1 user control inside Form1; its own load handler does no
 * work.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Buy_BillOfBuyBackEdit : PageBase
{
	protected void Page_Load(object sender, System.EventArgs e)
	{
	}
}
