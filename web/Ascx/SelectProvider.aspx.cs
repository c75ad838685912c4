/*
 * Page class on PageBase whose code adds nothing beyond an empty load handler.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
public partial class Ascx_SelectProvider : PageBase
{

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
