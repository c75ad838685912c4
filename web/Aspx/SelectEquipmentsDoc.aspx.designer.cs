public partial class Aspx_SelectEquipmentsDoc {
    protected global::System.Web.UI.WebControls.ImageButton BtnSerch;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.ImageButton btnOk;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.TextBox txEqName;
    protected global::System.Web.UI.WebControls.TextBox txEqNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
}
