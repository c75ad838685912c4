public partial class Power_RightSetModel {
    protected global::System.Web.UI.WebControls.DropDownList ObjType;
    protected global::xImageButton.MouseImage btnClose;
    protected global::xImageButton.MouseImage btnSave;
    protected global::System.Web.UI.WebControls.DataGrid dgModel;
    protected global::System.Web.UI.WebControls.DataGrid dgResult;
    protected global::System.Web.UI.WebControls.Label lblResult;
}
