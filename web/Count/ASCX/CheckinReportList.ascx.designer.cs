public partial class Count_ASCX_CheckinReportList {
    protected global::System.Web.UI.WebControls.DataGrid dgProOfSell;
    protected global::xImageButton.MouseImage miClose;
}
