using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
///帮助记录
/// </summary>
public partial class Customer_ServeList : PageBase
{
    

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
