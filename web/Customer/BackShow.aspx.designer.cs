public partial class Customer_BackShow {
    protected global::System.Web.UI.WebControls.Button btnAddPay;
    protected global::xImageButton.MouseImage btnClose;
    protected global::IXRIRA.WebComponents.xMouseImage ibnSave;
    protected global::xImageButton.MouseImage ibtnDel;
    protected global::System.Web.UI.WebControls.Label lbID;
    protected global::System.Web.UI.WebControls.TextBox tbBackMoney;
    protected global::System.Web.UI.WebControls.TextBox tbBaseMoney;
    protected global::System.Web.UI.WebControls.TextBox tbCustID;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
    protected global::System.Web.UI.WebControls.TextBox tbETime;
    protected global::System.Web.UI.WebControls.TextBox tbGetMan;
    protected global::System.Web.UI.WebControls.TextBox tbMemo;
    protected global::System.Web.UI.WebControls.TextBox tbRTime;
    protected global::System.Web.UI.WebControls.TextBox tbRate;
    protected global::System.Web.UI.WebControls.TextBox tbSTime;
    protected global::System.Web.UI.WebControls.TextBox tbSellMoney;
    protected global::System.Web.UI.WebControls.TextBox tbSendMan;
    protected global::System.Web.UI.WebControls.TextBox tbYear;
}
