public partial class Produce_PdCostOfProductChart {
    protected global::C1.Web.C1WebChart.C1WebChart C1WebChart1;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::IXRIRA.WebComponents.xMouseImage XImaQxBtn;
    protected global::IXRIRA.WebComponents.xMouseImage XImaZxBtn;
    protected global::IXRIRA.WebComponents.xMouseImage XImaYbBtn;
}
