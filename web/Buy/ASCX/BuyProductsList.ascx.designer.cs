namespace Com.Beldador.WebApp {
public partial class Buy_ASCX_BuyProductsList {
    protected global::Wuqi.Webdiyer.AspNetPager Pager;
    protected global::System.Web.UI.WebControls.ImageButton btnSearch;
    protected global::System.Web.UI.WebControls.DataGrid dgBillOfSellList;
    protected global::CustomControls.DatePicker dpFromDate;
    protected global::CustomControls.DatePicker dpTillDate;
    protected global::xImageButton.MouseImage miClose;
    protected global::System.Web.UI.WebControls.TextBox txBillOfBuyNo;
    protected global::System.Web.UI.WebControls.TextBox txCsrID;
    protected global::System.Web.UI.WebControls.TextBox txCsrName;
    protected global::System.Web.UI.WebControls.TextBox txProID;
    protected global::System.Web.UI.WebControls.TextBox txProName;
}
}
