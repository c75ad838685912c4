public partial class Produce_PdMainPlanView {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::xImageButton.MouseImage btnDel;
    protected global::System.Web.UI.HtmlControls.HtmlImage btnEdit;
    protected global::System.Web.UI.WebControls.ImageButton btnSerch;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden inputTemp;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txDbClick;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.WebControls.TextBox txPlanNo;
}
