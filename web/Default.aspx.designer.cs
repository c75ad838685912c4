public partial class _Default {
    protected global::System.Web.UI.WebControls.Label lblDynamicCode;
    protected global::System.Web.UI.WebControls.Label lblExpires;
    protected global::System.Web.UI.WebControls.TextBox txAccount;
    protected global::System.Web.UI.WebControls.TextBox txDynamicCode;
    protected global::System.Web.UI.WebControls.TextBox txPwd;
}
