/*
 * Page that CustShow opens with a CutID when a supplier row is clicked. It declares ShowInfo1, and
 * its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Customer_ProviderShow : PageBase, System.Web.SessionState.IRequiresSessionState
{
    protected Customer_Ascx_ShowInfo ShowInfo1;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        
    }
}
