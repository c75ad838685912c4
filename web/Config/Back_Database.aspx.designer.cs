public partial class Config_Back_Database {
    protected global::System.Web.UI.WebControls.Button btnBack;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.Button btnRestore;
    protected global::System.Web.UI.WebControls.DropDownList ddlFileName;
    protected global::System.Web.UI.WebControls.Label lbDBList;
    protected global::System.Web.UI.WebControls.TextBox tbFileName;
}
