public partial class AdminCenter_ReInfo {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.Button btnAnswer;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txDocID;
    protected global::System.Web.UI.WebControls.TextBox txDocTitle;
    protected global::System.Web.UI.WebControls.TextBox txNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txReturn;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txRevID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
}
