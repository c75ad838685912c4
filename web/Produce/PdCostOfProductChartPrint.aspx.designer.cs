public partial class Produce_PdCostOfProductChartPrint {
    protected global::C1.Web.C1WebChart.C1WebChart C1WebChart1;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
}
