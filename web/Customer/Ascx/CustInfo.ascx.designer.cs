public partial class Customer_Ascx_CustInfo {
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.Button bnBack;
    protected global::System.Web.UI.WebControls.Button bnHelp;
    protected global::System.Web.UI.WebControls.Button bnMessage;
    protected global::System.Web.UI.WebControls.Button bnMoney;
    protected global::System.Web.UI.WebControls.Button bnSms;
}
