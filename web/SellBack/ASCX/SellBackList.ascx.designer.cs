public partial class SellBack_ASCX_SellBackList {
    protected global::Wuqi.Webdiyer.AspNetPager Pager;
    protected global::System.Web.UI.WebControls.ImageButton btnSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.DataGrid dgBillOfSellList;
    protected global::CustomControls.DatePicker dpFromDate;
    protected global::CustomControls.DatePicker dpTillDate;
    protected global::System.Web.UI.WebControls.Label lblCaption;
    protected global::xImageButton.MouseImage miClose;
    protected global::System.Web.UI.WebControls.TextBox txAreaID;
    protected global::System.Web.UI.WebControls.TextBox txAreaName;
    protected global::System.Web.UI.WebControls.TextBox txBillOfSellNo;
    protected global::System.Web.UI.WebControls.TextBox txCsrID;
    protected global::System.Web.UI.WebControls.TextBox txCsrName;
}
