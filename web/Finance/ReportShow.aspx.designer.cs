public partial class Finance_ReportShow {
    protected global::Wuqi.Webdiyer.AspNetPager anpSellPay;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.HtmlControls.HtmlImage btnPrint;
    protected global::System.Web.UI.WebControls.DataGrid dgSell;
    protected global::System.Web.UI.WebControls.Label lbReportID;
}
