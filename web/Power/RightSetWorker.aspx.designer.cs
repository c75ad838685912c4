public partial class Power_RightSetWorker {
    protected global::xImageButton.MouseImage btnClose;
    protected global::xImageButton.MouseImage btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlModel;
    protected global::System.Web.UI.WebControls.DataGrid dgResult;
    protected global::System.Web.UI.WebControls.DataGrid dgWorker;
    protected global::System.Web.UI.WebControls.Label lblResult;
    protected global::System.Web.UI.WebControls.DropDownList sComp;
    protected global::System.Web.UI.WebControls.DropDownList sDept;
}
