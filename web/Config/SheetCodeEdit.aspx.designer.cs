public partial class Config_SheetCodeEdit {
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::System.Web.UI.WebControls.ImageButton SaveImageButton;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSelect;
    protected global::System.Web.UI.WebControls.TextBox txCode;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txSheetName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetType;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
}
