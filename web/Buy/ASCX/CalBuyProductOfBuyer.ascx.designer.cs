namespace Com.Beldador.WebApp {
public partial class Buy_ASCX_CalBuyProductOfBuyer {
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlMonth;
    protected global::System.Web.UI.WebControls.DropDownList ddlQuarter;
    protected global::System.Web.UI.WebControls.DropDownList ddlSellerID;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::System.Web.UI.WebControls.DataGrid dgProOfSell;
    protected global::xImageButton.MouseImage miClose;
    protected global::Wuqi.Webdiyer.AspNetPager pager;
    protected global::System.Web.UI.WebControls.TextBox txProID;
    protected global::System.Web.UI.WebControls.TextBox txProName;
    protected global::System.Web.UI.WebControls.TextBox txProcType;
}
}
