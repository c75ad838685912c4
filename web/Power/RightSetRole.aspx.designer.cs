public partial class Power_RightSetRole {
    protected global::xImageButton.MouseImage btnClose;
    protected global::xImageButton.MouseImage btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlModel;
    protected global::System.Web.UI.WebControls.DataGrid dgObj;
    protected global::System.Web.UI.WebControls.DataGrid dgResult;
    protected global::System.Web.UI.WebControls.Label lblResult;
}
