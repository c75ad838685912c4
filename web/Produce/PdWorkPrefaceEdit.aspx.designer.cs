public partial class Produce_PdWorkPrefaceEdit {
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::System.Web.UI.WebControls.ImageButton SaveImageButton;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txEqID;
    protected global::System.Web.UI.WebControls.TextBox txEqName;
    protected global::System.Web.UI.WebControls.TextBox txJTime;
    protected global::System.Web.UI.WebControls.TextBox txKey;
    protected global::System.Web.UI.WebControls.TextBox txLTime;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txPTime;
    protected global::System.Web.UI.WebControls.TextBox txPrefaceNO;
    protected global::System.Web.UI.WebControls.TextBox txPrefaceName;
    protected global::System.Web.UI.WebControls.TextBox txQTime;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.WebControls.TextBox txWCenter;
    protected global::System.Web.UI.WebControls.TextBox txWTime;
}
