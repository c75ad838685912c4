public partial class AdminCenter_DocMain {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.ImageButton btnAllDoc;
    protected global::xImageButton.MouseImage btnDel;
    protected global::System.Web.UI.WebControls.ImageButton btnDraft;
    protected global::System.Web.UI.WebControls.ImageButton btnSearch;
    protected global::System.Web.UI.WebControls.ImageButton btnSendDoc;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txDocHead;
    protected global::System.Web.UI.WebControls.TextBox txNO;
    protected global::System.Web.UI.WebControls.TextBox txObject;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSend;
    protected global::System.Web.UI.WebControls.TextBox txTitle;
}
