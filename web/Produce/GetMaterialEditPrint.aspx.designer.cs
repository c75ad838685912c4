public partial class Produce_GetMaterialEditPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
    protected global::System.Web.UI.WebControls.TextBox txBillDate;
    protected global::System.Web.UI.WebControls.TextBox txBillMan;
    protected global::System.Web.UI.WebControls.TextBox txCheckMan;
    protected global::System.Web.UI.WebControls.TextBox txCheckTime;
    protected global::System.Web.UI.WebControls.TextBox txMoney;
    protected global::System.Web.UI.WebControls.TextBox txOutType;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.WebControls.TextBox txSendNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetNo;
}
