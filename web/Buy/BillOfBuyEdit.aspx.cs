/*
 * Page that hosts BillOfBuyEdit1 and passes it the ProcType value from the query string on every
 * load.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Buy_BillOfBuyEdit : PageBase
{
	protected void Page_Load(object sender, System.EventArgs e)
	{
 		// int.Parse throws if ProcType is absent or not a whole number.
 		BillOfBuyEdit1.ProcType = int.Parse(Request.QueryString["ProcType"]);
	}
}
