public partial class Customer_CustMobileSea {
    protected global::System.Web.UI.WebControls.DataGrid DataGrid1;
    protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
    protected global::Wuqi.Webdiyer.AspNetPager anpCust;
    protected global::System.Web.UI.WebControls.ImageButton bnSerach;
    protected global::System.Web.UI.WebControls.DropDownList ddlCustType;
    protected global::System.Web.UI.WebControls.TextBox tbAreaID;
    protected global::System.Web.UI.WebControls.TextBox tbCoding;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
}
