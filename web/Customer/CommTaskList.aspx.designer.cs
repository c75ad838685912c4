public partial class Customer_CommTaskList {
    protected global::Customer_Ascx_BackInfo BackInfo1;
    protected global::xImageButton.MouseImage IButDel;
    protected global::System.Web.UI.WebControls.TextBox PG;
    protected global::Wuqi.Webdiyer.AspNetPager anpTask;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::System.Web.UI.WebControls.DataGrid dgCust;
}
