public partial class Produce_PdCalcWork {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::xImageButton.MouseImage btnSave;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.TextBox txCalcDate;
    protected global::System.Web.UI.WebControls.TextBox txCompleteDate;
    protected global::System.Web.UI.WebControls.TextBox txEmpName;
    protected global::System.Web.UI.WebControls.TextBox txManFee;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.WebControls.Label txStartDate;
    protected global::System.Web.UI.WebControls.TextBox txpNo;
}
