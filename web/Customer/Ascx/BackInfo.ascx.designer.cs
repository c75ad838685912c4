public partial class Customer_Ascx_BackInfo {
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Button bnCommRake;
    protected global::System.Web.UI.WebControls.Button bnCommTask;
    protected global::System.Web.UI.WebControls.Button bnRake;
    protected global::System.Web.UI.WebControls.Button bnTask;
}
