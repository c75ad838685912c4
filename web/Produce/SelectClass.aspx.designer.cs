public partial class Produce_SelectClass {
    protected global::System.Web.UI.WebControls.ImageButton ConfirmImageButton;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.ImageButton SearchImageButton;
    protected global::Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txClassID;
    protected global::System.Web.UI.WebControls.TextBox txClassNO;
    protected global::System.Web.UI.WebControls.TextBox txClassName;
}
