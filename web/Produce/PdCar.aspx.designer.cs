public partial class Produce_PdCar {
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected global::xImageButton.MouseImage btnDel;
    protected global::System.Web.UI.WebControls.ImageButton btnEditDown;
    protected global::System.Web.UI.WebControls.ImageButton btnEditTop;
    protected global::System.Web.UI.WebControls.ImageButton btnEditUp;
    protected global::System.Web.UI.WebControls.ImageButton btnMove;
    protected global::xImageButton.MouseImage btnSave;
    protected global::System.Web.UI.WebControls.TextBox txCarName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txID;
    protected global::System.Web.UI.WebControls.TextBox txManger;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txMove;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txParentID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txStatus;
}
