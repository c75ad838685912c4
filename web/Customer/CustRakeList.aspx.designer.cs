public partial class Customer_CustRakeList {
    protected global::Customer_Ascx_BackInfo BackInfo1;
    protected global::xImageButton.MouseImage IButDel;
    protected global::System.Web.UI.WebControls.TextBox PG;
    protected global::Wuqi.Webdiyer.AspNetPager anpRake;
    protected global::System.Web.UI.WebControls.ImageButton bnSerach;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::System.Web.UI.WebControls.DataGrid dgCust;
    protected global::System.Web.UI.WebControls.TextBox tbcust;
}
