public partial class Aspx_SelectCarProject {
    protected global::Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected global::System.Web.UI.WebControls.Button btnCanel;
    protected global::System.Web.UI.WebControls.Button btnOK;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
}
