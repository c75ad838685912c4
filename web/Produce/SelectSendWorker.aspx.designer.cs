public partial class Produce_SelectSendWorker {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.ImageButton btnOk;
    protected global::System.Web.UI.WebControls.ImageButton btnSerch;
    protected global::System.Web.UI.WebControls.TextBox txClassName;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.WebControls.TextBox txPlanNo;
    protected global::System.Web.UI.WebControls.TextBox txWorkNo;
}
