public partial class Produce_PdCostOfProductChart {
    protected global::C1.Web.MiviTo.MiviTo MiviTo1;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::IXRIRA.WebComponents.xMouseImage XImaQxBtn;
    protected global::IXRIRA.WebComponents.xMouseImage XImaZxBtn;
    protected global::IXRIRA.WebComponents.xMouseImage XImaYbBtn;
}
