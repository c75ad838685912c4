/*
 * Redirects to the url query value when it resolves to this site's host over http or https;
 * otherwise it writes a script that closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Config_FileDown : PageBase
{
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (Request.Params["url"] != null)
            {
                string filePath = Request.QueryString["url"].ToString();
                if (IsLocalUrl(filePath))
                {
                    // Response.Redirect ends the response, so the close script is written only for
                    // rejected URLs.
                    Response.Redirect(filePath);
                }
                Response.Write("<script language=javascript>window.close();</script>");
            }
        }
    }

    private bool IsLocalUrl(string url)
    {
        if (string.IsNullOrEmpty(url)) return false;
        Uri target;
        // Input is resolved against the request URL, so files/a.doc passes, while
        // //other.host/a.doc fails the host test.
        if (Uri.TryCreate(Request.Url, url, out target))
            return string.Equals(target.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase)
                && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps);
        return false;
    }
}
