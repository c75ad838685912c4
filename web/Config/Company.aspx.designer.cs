public partial class Config_Company {
    protected global::System.Web.UI.WebControls.ImageButton Butdel;
    protected global::System.Web.UI.WebControls.DataGrid Dgcompany;
}
