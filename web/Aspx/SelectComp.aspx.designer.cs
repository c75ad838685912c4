namespace CrystalReportWeb2005.aspx {
public partial class Aspx_SelectComp {
    protected global::Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected global::System.Web.UI.WebControls.Button btnCanel;
    protected global::System.Web.UI.WebControls.Button btnOK;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
}
}
