public partial class Config_TDepartment {
    protected global::System.Web.UI.WebControls.ImageButton Imagebutton1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::Config_TreeView TreeView1;
    protected global::Config_TreeView TreeView2;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::xImageButton.MouseImage btnClose;
}
