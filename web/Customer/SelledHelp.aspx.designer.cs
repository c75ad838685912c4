public partial class Customer_SelledHelp {
    protected global::System.Web.UI.WebControls.TextBox R;
    protected global::xImageButton.MouseImage btnClose;
    protected global::xImageButton.MouseImage ibnEdit;
    protected global::IXRIRA.WebComponents.xMouseImage ibnSave;
    protected global::xImageButton.MouseImage ibtnDel;
    protected global::System.Web.UI.WebControls.Label lbID;
    protected global::System.Web.UI.WebControls.TextBox tbContent;
    protected global::System.Web.UI.WebControls.TextBox tbCustID;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
    protected global::System.Web.UI.WebControls.TextBox tbJoinMan;
    protected global::System.Web.UI.WebControls.TextBox tbLogMan;
    protected global::CustomControls.DatePicker tbTime;
    protected global::System.Web.UI.WebControls.TextBox tbTitle;
}
