public partial class Produce_PdCostOfProductStatPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
}
