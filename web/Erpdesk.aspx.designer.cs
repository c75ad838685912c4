public partial class Erpdesk {
    protected global::System.Web.UI.WebControls.DataGrid dgProc;
}
