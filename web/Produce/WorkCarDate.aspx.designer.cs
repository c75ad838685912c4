public partial class Produce_WorkCarDate {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid2;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.Button btnDoMonth;
    protected global::System.Web.UI.WebControls.Button btnDoYear;
    protected global::System.Web.UI.WebControls.Button btnUpMonth;
    protected global::System.Web.UI.WebControls.Button btnUpYear;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden inputTemp;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblToday;
    protected global::System.Web.UI.WebControls.Label lblWork;
    protected global::System.Web.UI.WebControls.Panel pCalendar;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txDbClick;
    protected global::IXRIRA.WebComponents.kCalendar txEndTime;
    protected global::IXRIRA.WebComponents.kCalendar txStartTime;
}
