public partial class QualityCheck_QualityRecordEditPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
    protected global::System.Web.UI.WebControls.TextBox txCCP;
    protected global::System.Web.UI.WebControls.TextBox txCP;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCReportNO;
    protected global::System.Web.UI.WebControls.TextBox txCTime;
    protected global::System.Web.UI.WebControls.TextBox txCType;
    protected global::System.Web.UI.WebControls.TextBox txGrade;
    protected global::System.Web.UI.WebControls.TextBox txName;
    protected global::System.Web.UI.WebControls.TextBox txNum;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.WebControls.TextBox txProNo;
    protected global::System.Web.UI.WebControls.TextBox txResult;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.WebControls.TextBox txSpec;
}
