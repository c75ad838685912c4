public partial class Produce_PdCalcWage {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.ImageButton btnSerch;
    protected global::System.Web.UI.WebControls.Label kcEnd;
    protected global::System.Web.UI.WebControls.Label kcStart;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txEmpID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txEmpName;
    protected global::System.Web.UI.WebControls.TextBox txpNo;
}
