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
                Response.Redirect(filePath);
                Response.Write("<script language=javascript>window.close();</script>");
            }
        }
    }
}
