/*
 * A user control with an empty load handler. It only re-exposes the current request's profile,
 * cast to DefaultProfile, and its HttpApplication instance.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Power_RightURL : UserControlBase
{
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
