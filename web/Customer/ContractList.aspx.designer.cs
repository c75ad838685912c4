public partial class Customer_ContractList {
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::xImageButton.MouseImage IButDel;
    protected global::System.Web.UI.WebControls.ImageButton Imagebutton1;
    protected global::System.Web.UI.WebControls.TextBox PG;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DropDownList ddlDate;
    protected global::System.Web.UI.WebControls.DataGrid dgCust;
    protected global::CustomControls.DatePicker dpEndDate;
    protected global::CustomControls.DatePicker dpStartDate;
    protected global::System.Web.UI.WebControls.TextBox tbContCoding;
    protected global::System.Web.UI.WebControls.TextBox tbContName;
    protected global::System.Web.UI.WebControls.TextBox tbcust;
}
