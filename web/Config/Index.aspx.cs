/*
 * Serves a page with no load logic, exposing only the request's profile, cast to DefaultProfile,
 * and the running HttpApplication through the current context.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using xImageButton;
using ZDClass;
using IXRIRA.WebComponents;
using Microsoft.Web.UI.WebControls;
using Com.Beldador.Storage;

public class Config_Index : System.Web.UI.Page
{
    
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #region geted/seted
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion
}
