/*
 * Builds a query string from the Mac.GetMac value and the configured Ver string. It downloads the
 * text that a remote URL returns for that query and writes it as the whole response body.
 * Response.End then stops the page, so none of the page's own markup follows that text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Ctrl;
using System.Web.Profile;
using Com.Beldador.Storage;

public partial class Main_cp : System.Web.UI.Page
{
    private string strMac;
    private string strVer;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        strMac = Mac.GetMac();
        strVer = ZENRAVO.Common.ConfigHelper.GetConfigString("Ver");
        try
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            string str = wc.DownloadString("http://www.vendor.example/cp.php?c=" + strMac + "&v=" + strVer);
            Response.Write(str);
        }
        catch
        {
            Response.Write("");
        }
        Response.End();      

       
    }
}
