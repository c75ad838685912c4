public partial class Produce_PdSendWorkerEditPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
    protected global::System.Web.UI.WebControls.TextBox txCheckPerson;
    protected global::System.Web.UI.WebControls.TextBox txCheckTime;
    protected global::System.Web.UI.WebControls.TextBox txDeptName;
    protected global::IXRIRA.WebComponents.kCalendar txEndTime;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.WebControls.TextBox txPdClassName;
    protected global::System.Web.UI.WebControls.TextBox txPlanNo;
    protected global::System.Web.UI.WebControls.TextBox txQcNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetNo;
    protected global::IXRIRA.WebComponents.kCalendar txStartTime;
    protected global::System.Web.UI.WebControls.TextBox txSupperMan;
    protected global::System.Web.UI.WebControls.TextBox txToMoney;
    protected global::System.Web.UI.WebControls.TextBox txWritePerson;
    protected global::System.Web.UI.WebControls.TextBox txWriteTime;
}
