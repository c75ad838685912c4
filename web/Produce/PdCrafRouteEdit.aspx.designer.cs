public partial class Produce_PdCrafRouteEdit {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::System.Web.UI.HtmlControls.HtmlImage PrintButton;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnAddDetail;
    protected global::xImageButton.MouseImage btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSelectPName;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txNO;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txPName;
    protected global::System.Web.UI.WebControls.TextBox txProNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txProductID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.WebControls.TextBox txToFee;
    protected global::System.Web.UI.WebControls.TextBox txUnit;
    protected global::System.Web.UI.WebControls.TextBox txWName;
}
