namespace CrystalReportWeb2005.aspx {
public partial class Aspx_SelectGetMaterialDetail {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::IXRIRA.WebComponents.kDataGrid Kdatagrid2;
    protected global::System.Web.UI.WebControls.ImageButton SearchImageButton;
    protected global::System.Web.UI.WebControls.ImageButton btnOk;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.TextBox number;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
}
}
