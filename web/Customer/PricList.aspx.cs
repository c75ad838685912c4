/*
 * A session-enabled page with no load logic; its two properties only reach into the current
 * HttpContext for the profile and for the HttpApplication serving the request.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.Compilation;
using System.Web.Security;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.DynamicData;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Routing;


/// <summary>
/// Implementing IRequiresSessionState tells ASP.NET to load session state for this page with write
/// access.
/// </summary>
public class Customer_PricList : PageBase, System.Web.SessionState.IRequiresSessionState {
    
    protected void Page_Load(object sender, System.EventArgs e) {
            
        }
    
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
}
