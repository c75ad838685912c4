namespace erp.M_membercard {
public partial class membercardType_update {
    protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton2;
    protected global::System.Web.UI.WebControls.TextBox txtcardway;
    protected global::System.Web.UI.WebControls.TextBox txtciaml;
    protected global::System.Web.UI.WebControls.TextBox txtremark;
}
}
