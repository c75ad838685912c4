using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GenCode128;


public partial class BarCard : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        String Card = Request.QueryString["Card"];

        if (!string.IsNullOrEmpty(Card))
        {
            Code128Rendering.MakeBarcodeImage(Card, 1, true);
        } 
    }
}
