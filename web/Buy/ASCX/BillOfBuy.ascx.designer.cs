namespace Com.Beldador.WebApp {
public partial class Buy_ASCX_BillOfBuy {
    protected global::xImageButton.MouseImage MIClose;
    protected global::Wuqi.Webdiyer.AspNetPager Pager;
    protected global::System.Web.UI.WebControls.ImageButton btnSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlGoodsType;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.DataGrid dgBillOfBuyList;
    protected global::CustomControls.DatePicker dpFromDate;
    protected global::CustomControls.DatePicker dpTillDate;
    protected global::System.Web.UI.WebControls.Label lblCaption;
    protected global::System.Web.UI.WebControls.Label lblStatus;
    protected global::System.Web.UI.WebControls.TextBox txAreaID;
    protected global::System.Web.UI.WebControls.TextBox txAreaName;
    protected global::System.Web.UI.WebControls.TextBox txBillOfBuyNo;
    protected global::System.Web.UI.WebControls.TextBox txCsrID;
    protected global::System.Web.UI.WebControls.TextBox txCsrName;
}
}
