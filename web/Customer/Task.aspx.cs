/*
 * When the page is first requested, copies any of three integer request parameters that are
 * present into TaskAdd1's properties; later postbacks leave them alone. OnInit calls an empty
 * InitializeComponent before base initialization, and two properties expose the context's profile
 * and application.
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


public partial class Customer_Task : PageBase, System.Web.SessionState.IRequiresSessionState {
    
    private void InitializeComponent() {

    }
        
        protected override void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }
            
    
    private void Page_Load(object sender, System.EventArgs e) {
            // The block is guarded by IsPostBack, so form submissions back to the page do not
            // reassign these properties from the request.
            if (!IsPostBack)
            {
                // Each key is checked on its own, so a request carrying only some of the three
                // parameters sets just those properties.
                if (Request.Params["Edit"] != null)
                {
                    TaskAdd1.EditState = Convert.ToInt32(Request.Params["Edit"]);
                }

                if (Request.Params["EditID"] != null)
                {
                    // Convert.ToInt32 throws FormatException on non-numeric text and
                    // OverflowException beyond Int32 range; for example, EditID=7 sets EditID to
                    // 7, and TableName1=3 sets TableNameTask to 3.
                    TaskAdd1.EditID = Convert.ToInt32(Request.Params["EditID"]);
                }

                if (Request.Params["TableName1"] != null)
                {
                    TaskAdd1.TableNameTask = Convert.ToInt32(Request.Params["TableName1"]);
                }
            }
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
