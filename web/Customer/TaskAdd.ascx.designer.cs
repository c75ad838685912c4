namespace Customer {
public partial class Customer_TaskAdd {
    protected global::xImageButton.MouseImage EditButton;
    protected global::System.Web.UI.WebControls.Label LabTitle;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.TextBox R;
    protected global::xImageButton.MouseImage SaveButton;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TD1;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TD2;
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::CustomControls.DatePicker dpStartTime;
    protected global::CustomControls.DatePicker dtEndTime;
    protected global::System.Web.UI.WebControls.Label i;
    protected global::System.Web.UI.WebControls.Label s;
    protected global::System.Web.UI.WebControls.Label t;
    protected global::System.Web.UI.WebControls.TextBox tbAllMoney;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
    protected global::System.Web.UI.WebControls.TextBox tbL;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow tr1;
}
}
