public partial class Produce_PdCrafRouteEditPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txNO;
    protected global::System.Web.UI.WebControls.TextBox txPName;
    protected global::System.Web.UI.WebControls.TextBox txProNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.WebControls.TextBox txToFee;
    protected global::System.Web.UI.WebControls.TextBox txWName;
    protected global::System.Web.UI.WebControls.TextBox txunit;
}
