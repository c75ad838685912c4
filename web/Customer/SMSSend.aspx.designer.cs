public partial class Customer_SMSSend {
    protected global::xImageButton.MouseImage btnClose;
    protected global::xImageButton.MouseImage ibnSave;
    protected global::System.Web.UI.WebControls.Label lbCustID;
    protected global::System.Web.UI.WebControls.TextBox tbContent;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
    protected global::System.Web.UI.WebControls.TextBox tbMobile;
}
