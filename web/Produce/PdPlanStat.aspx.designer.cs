public partial class Produce_PdPlanStat {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.xMouseImage btnBuyApply;
    protected global::System.Web.UI.WebControls.DropDownList ddlDept;
    protected global::System.Web.UI.WebControls.Label lbTitle;
    protected global::System.Web.UI.WebControls.TextBox txBuyDate;
    protected global::System.Web.UI.WebControls.TextBox txBuyMan;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.WebControls.TextBox txSheetNo;
    protected global::System.Web.UI.WebControls.TextBox txTableDate;
    protected global::System.Web.UI.WebControls.TextBox txTableMan;
}
