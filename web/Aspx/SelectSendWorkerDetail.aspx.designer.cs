namespace CrystalReportWeb2005.aspx {
public partial class Aspx_SelectSendWorkerDetail {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::IXRIRA.WebComponents.kDataGrid Kdatagrid2;
    protected global::System.Web.UI.WebControls.Panel SelectPanel;
    protected global::System.Web.UI.WebControls.ImageButton btnOk;
    protected global::System.Web.UI.WebControls.Button btnOnClick;
    protected global::System.Web.UI.WebControls.ImageButton btnSerch;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.TextBox txClassNO;
    protected global::System.Web.UI.WebControls.TextBox txClassName;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.WebControls.TextBox txWorkNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtype;
}
}
