public partial class Order_ASCX_SelectBillOfOrder {
    protected global::Wuqi.Webdiyer.AspNetPager Pager;
    protected global::System.Web.UI.WebControls.ImageButton btnSearch;
    protected global::System.Web.UI.WebControls.DataGrid dgBillOfSellList;
    protected global::CustomControls.DatePicker dpFromDate;
    protected global::CustomControls.DatePicker dpTillDate;
    protected global::System.Web.UI.WebControls.Label lblCaption;
    protected global::xImageButton.MouseImage miClose;
    protected global::System.Web.UI.WebControls.TextBox txBillOfSellNo;
    protected global::System.Web.UI.WebControls.TextBox txCsrID;
    protected global::System.Web.UI.WebControls.TextBox txCsrName;
}
