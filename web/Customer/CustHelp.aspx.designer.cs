public partial class Customer_CustHelp {
    protected global::Customer_Ascx_CustInfo CustInfo1;
    protected global::Wuqi.Webdiyer.AspNetPager anpService;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DataGrid dgService;
}
