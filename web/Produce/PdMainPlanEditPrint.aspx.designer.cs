public partial class Produce_PdMainPlanEditPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.WebControls.DropDownList ddPlanType;
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
    protected global::System.Web.UI.WebControls.TextBox txCheckDate;
    protected global::System.Web.UI.WebControls.TextBox txCheckMan;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.WebControls.TextBox txPlanDate;
    protected global::System.Web.UI.WebControls.TextBox txRecordTime;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.WebControls.TextBox txSheetNo;
    protected global::System.Web.UI.WebControls.TextBox txTableMan;
    protected global::System.Web.UI.WebControls.TextBox txTotalMoney;
}
