/*
 * Page with an empty load handler, so it adds nothing beyond what PageBase provides.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using ZDClass;

/// <summary>
/// Comupdata 的摘要说明。
/// </summary>
public partial class Config_Comupdata : PageBase
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
    }
}
