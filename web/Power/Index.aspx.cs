/*
 * Holds no page logic. Like its sibling pages, it only re-exposes the current request's profile,
 * cast to DefaultProfile, and its HttpApplication instance.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Power_Index : PageBase
{
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected void Page_Load(object sender, System.EventArgs e)
    {
    }

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
