public partial class Customer_SelledHelpShow {
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.TextBox tbContent;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
    protected global::System.Web.UI.WebControls.TextBox tbJoinMan;
    protected global::System.Web.UI.WebControls.TextBox tbLogMan;
    protected global::System.Web.UI.WebControls.TextBox tbTime;
    protected global::System.Web.UI.WebControls.TextBox tbTitle;
}
