namespace CrystalReportWeb2005.aspx {
public partial class Aspx_SelectBuyApplyDetail {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid2;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.ImageButton tbSerch;
    protected global::System.Web.UI.WebControls.TextBox txDate;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txID;
    protected global::System.Web.UI.WebControls.TextBox txSheetNo;
}
}
