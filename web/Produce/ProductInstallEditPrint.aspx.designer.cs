public partial class Produce_ProductInstallEditPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txNumber;
    protected global::System.Web.UI.WebControls.TextBox txProductName;
    protected global::System.Web.UI.WebControls.TextBox txProductNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetNo;
    protected global::System.Web.UI.WebControls.TextBox txSpec;
    protected global::System.Web.UI.WebControls.TextBox txUnit;
}
