public partial class Produce_PdPlanEditPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.WebControls.DropDownList ddlOrderNo;
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
    protected global::System.Web.UI.WebControls.TextBox txCheckPerson;
    protected global::System.Web.UI.WebControls.TextBox txCheckTime;
    protected global::System.Web.UI.WebControls.TextBox txDeptName;
    protected global::System.Web.UI.WebControls.TextBox txEndTime;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.WebControls.TextBox txSheetNo;
    protected global::System.Web.UI.WebControls.TextBox txStartTime;
    protected global::System.Web.UI.WebControls.TextBox txToMoney;
    protected global::System.Web.UI.WebControls.TextBox txWritePerson;
    protected global::System.Web.UI.WebControls.TextBox txWriteTime;
}
