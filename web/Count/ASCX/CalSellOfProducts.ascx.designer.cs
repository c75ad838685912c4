public partial class Count_ASCX_CalSellOfProducts {
    protected global::CustomControls.DatePicker DpEndDate;
    protected global::CustomControls.DatePicker DpStartDate;
    protected global::System.Web.UI.WebControls.DataGrid dgProOfSell;
    protected global::System.Web.UI.WebControls.ImageButton ibSearch;
    protected global::xImageButton.MouseImage miClose;
    protected global::xImageButton.MouseImage miPrint;
    protected global::Wuqi.Webdiyer.AspNetPager pager;
    protected global::System.Web.UI.WebControls.TextBox txDeptID;
    protected global::System.Web.UI.WebControls.TextBox txProClassID;
    protected global::System.Web.UI.WebControls.TextBox txProClassName;
    protected global::System.Web.UI.WebControls.TextBox txProID;
    protected global::System.Web.UI.WebControls.TextBox txProName;
}
