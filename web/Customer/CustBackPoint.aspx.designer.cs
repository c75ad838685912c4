public partial class Customer_CustBackPoint {
    protected global::Customer_Ascx_CustInfo CustInfo1;
    protected global::Wuqi.Webdiyer.AspNetPager anpBack;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DataGrid dgBack;
}
