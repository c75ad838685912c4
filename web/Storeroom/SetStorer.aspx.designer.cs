public partial class Storeroom_SetStorer {
    protected global::xImageButton.MouseImage btnClose;
    protected global::xImageButton.MouseImage btnSave;
    protected global::System.Web.UI.WebControls.TextBox txStorer;
}
