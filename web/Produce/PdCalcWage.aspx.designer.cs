public partial class Produce_PdCalcWage {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.ImageButton btnSerch;
    protected global::IXRIRA.WebComponents.kCalendar kcEnd;
    protected global::IXRIRA.WebComponents.kCalendar kcStart;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txEmpID;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txEmpName;
    protected global::System.Web.UI.WebControls.TextBox txpNo;
}
