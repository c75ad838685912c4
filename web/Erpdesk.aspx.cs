/*
 * On first load only, binds the dgProc grid to the result of TPdPlan.GetCurSheet for today's date.
 * Postbacks do not query or rebind it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Com.Beldador.Storage;
using System.Data.Common;
using System.Data.SqlClient;

public partial class Erpdesk : PageBase
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {            
            dgProc.DataSource = new TPdPlan().GetCurSheet(DateTime.Today);
            dgProc.DataBind();                        
        }
    }
}
