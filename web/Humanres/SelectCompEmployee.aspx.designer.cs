public partial class Humanres_SelectCompEmployee {
    protected global::System.Web.UI.WebControls.ImageButton BtnSerch;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.Panel SelectPanel;
    protected global::Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected global::System.Web.UI.WebControls.ImageButton btnOk;
    protected global::System.Web.UI.WebControls.TextBox txEName;
    protected global::System.Web.UI.WebControls.TextBox txNO;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp2;
}
