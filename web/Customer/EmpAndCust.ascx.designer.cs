public partial class Customer_EmpAndCust {
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.DataGrid DataGrid1;
    protected global::xImageButton.MouseImage IButDel;
    protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    protected global::System.Web.UI.WebControls.Label LabMange1;
    protected global::System.Web.UI.WebControls.Label LabMange2;
    protected global::System.Web.UI.WebControls.DropDownList ddlCustType;
    protected global::System.Web.UI.WebControls.TextBox tbAreaID;
    protected global::System.Web.UI.WebControls.TextBox tbCoding;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
}
