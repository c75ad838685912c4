public partial class Ascx_SelectBillOfBuy {
    protected global::Buy_ASCX_SelectBillOfBuy objBuy;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
