public partial class Customer_RateDeploy {
    protected global::System.Web.UI.WebControls.TextBox R;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DataGrid dgPrice;
    protected global::IXRIRA.WebComponents.xMouseImage ibnSave;
    protected global::System.Web.UI.WebControls.Label lbCustID;
}
