public partial class Customer_CustMoney {
    protected global::Customer_Ascx_CustInfo CustInfo1;
    protected global::Wuqi.Webdiyer.AspNetPager anpPay;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DataGrid dgPay;
    protected global::System.Web.UI.WebControls.Label lbAllMoney;
    protected global::System.Web.UI.WebControls.Label lbBalance;
    protected global::System.Web.UI.WebControls.Label lbPayMoney;
}
