public partial class Produce_PdCalcEditPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
    protected global::System.Web.UI.WebControls.TextBox txCDate;
    protected global::System.Web.UI.WebControls.TextBox txCName;
    protected global::System.Web.UI.WebControls.TextBox txCPerson;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txNO;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.WebControls.TextBox txSendWorkNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.WebControls.TextBox txTFee;
    protected global::System.Web.UI.WebControls.TextBox txTableDate;
    protected global::System.Web.UI.WebControls.TextBox txTableMan;
}
