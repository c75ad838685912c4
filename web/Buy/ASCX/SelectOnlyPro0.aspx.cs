/*
 * A page whose Page_Load does nothing, so all its behavior comes from PageBase.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

namespace Com.Beldador.WebApp
{
	public partial class Buy_ASCX_SelectOnlyPro0 : PageBase
    {
 
		protected void Page_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
