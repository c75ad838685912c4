public partial class Customer_KeepFeeShow {
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.TextBox tbContent;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
    protected global::System.Web.UI.WebControls.TextBox tbEmpName;
    protected global::System.Web.UI.WebControls.TextBox tbKeepMoney;
    protected global::System.Web.UI.WebControls.TextBox tbPayType;
    protected global::System.Web.UI.WebControls.TextBox tbStates;
    protected global::System.Web.UI.WebControls.TextBox tbTime;
    protected global::System.Web.UI.WebControls.TextBox tbTypeName;
}
