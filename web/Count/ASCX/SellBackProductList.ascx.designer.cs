public partial class Count_ASCX_SellBackProductList {
    protected global::Wuqi.Webdiyer.AspNetPager Pager;
    protected global::System.Web.UI.WebControls.ImageButton btnSearch;
    protected global::System.Web.UI.WebControls.DataGrid dgBillOfSellList;
    protected global::CustomControls.DatePicker dpFromDate;
    protected global::CustomControls.DatePicker dpTillDate;
    protected global::xImageButton.MouseImage miClose;
    protected global::xImageButton.MouseImage miPrint;
    protected global::System.Web.UI.WebControls.TextBox txCsrID;
    protected global::System.Web.UI.WebControls.TextBox txCsrName;
    protected global::System.Web.UI.WebControls.TextBox txProClassID;
    protected global::System.Web.UI.WebControls.TextBox txProClassName;
    protected global::System.Web.UI.WebControls.TextBox txProID;
    protected global::System.Web.UI.WebControls.TextBox txProName;
    protected global::System.Web.UI.WebControls.TextBox txSellBackNO;
}
