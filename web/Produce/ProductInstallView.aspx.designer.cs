public partial class Produce_ProductInstallView {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::System.Web.UI.HtmlControls.HtmlImage btnEdit;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden inputTemp;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.TextBox productNametb;
    protected global::System.Web.UI.WebControls.TextBox productNotb;
    protected global::System.Web.UI.WebControls.ImageButton tbDel;
    protected global::System.Web.UI.WebControls.ImageButton tbSerch;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txDbClick;
}
