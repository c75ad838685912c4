public partial class Finance_SellReport {
    protected global::Wuqi.Webdiyer.AspNetPager anpSellPay;
    protected global::System.Web.UI.WebControls.ImageButton bnSerach;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.HtmlControls.HtmlImage btnPrint;
    protected global::System.Web.UI.WebControls.DataGrid dgSell;
    protected global::CustomControls.DatePicker dpEndDate;
    protected global::CustomControls.DatePicker dpStartDate;
    protected global::System.Web.UI.WebControls.Label lbReportID;
    protected global::System.Web.UI.WebControls.TextBox tbAreaID;
    protected global::System.Web.UI.WebControls.TextBox tbEmpID;
}
