public partial class Customer_CustPrice {
    protected global::Customer_Ascx_CustInfo CustInfo1;
    protected global::Wuqi.Webdiyer.AspNetPager anpPrice;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DataGrid dgPrice;
}
