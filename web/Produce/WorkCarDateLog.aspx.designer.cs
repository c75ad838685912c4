public partial class Produce_WorkCarDateLog {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.WebControls.ImageButton SaveImageButton;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.TextBox txCallDate;
    protected global::System.Web.UI.WebControls.TextBox txEmpNo;
    protected global::System.Web.UI.WebControls.TextBox txReadme;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
}
