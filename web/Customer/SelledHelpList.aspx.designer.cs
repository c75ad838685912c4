public partial class Customer_SelledHelpList {
    protected global::xImageButton.MouseImage IButDel;
    protected global::System.Web.UI.WebControls.TextBox PG;
    protected global::Wuqi.Webdiyer.AspNetPager anpService;
    protected global::System.Web.UI.WebControls.ImageButton bnSerach;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DataGrid dgService;
    protected global::CustomControls.DatePicker dpEndDate;
    protected global::CustomControls.DatePicker dpStartDate;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
    protected global::System.Web.UI.WebControls.TextBox tbServiceTitle;
}
