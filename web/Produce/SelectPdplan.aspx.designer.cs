public partial class Produce_SelectPdplan {
    protected global::System.Web.UI.WebControls.ImageButton BtnSerch;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.Panel SelectPanel;
    protected global::System.Web.UI.WebControls.ImageButton btnOk;
    protected global::System.Web.UI.WebControls.CheckBox chkCend;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.WebControls.TextBox txSheetNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
}
