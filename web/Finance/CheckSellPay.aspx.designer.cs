namespace erp.Finance {
public partial class CheckSellPay {
    protected global::xImageButton.MouseImage EditButton;
    protected global::System.Web.UI.WebControls.Label PayID;
    protected global::xImageButton.MouseImage SaveButton;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.ImageButton btnDele;
    protected global::System.Web.UI.WebControls.DropDownList ddlPayType;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::CustomControls.DatePicker dtpTime;
    protected global::System.Web.UI.WebControls.Label lblSellID;
    protected global::System.Web.UI.WebControls.TextBox tbAllMoney;
    protected global::System.Web.UI.WebControls.TextBox tbFMan;
    protected global::xImageButton.MouseImage tbLook;
    protected global::System.Web.UI.WebControls.TextBox tbMan;
    protected global::System.Web.UI.WebControls.TextBox tbMome;
    protected global::System.Web.UI.WebControls.TextBox tbSMan;
}
}
