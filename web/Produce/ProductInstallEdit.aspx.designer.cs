public partial class Produce_ProductInstallEdit {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid2;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btAddPack;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btAddSource;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSelect;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.ImageButton tbSave;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txInsID;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txNumber;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txProductID;
    protected global::System.Web.UI.WebControls.TextBox txProductName;
    protected global::System.Web.UI.WebControls.TextBox txProductNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetNo;
    protected global::System.Web.UI.WebControls.TextBox txSpec;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.WebControls.TextBox txUnit;
}
