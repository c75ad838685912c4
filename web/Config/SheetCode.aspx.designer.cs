public partial class Config_SheetCode {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid2;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected global::System.Web.UI.WebControls.Button btnAddCode;
    protected global::System.Web.UI.WebControls.Button btnDelCode;
    protected global::System.Web.UI.HtmlControls.HtmlImage btnEdit;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txDbClick;
}
