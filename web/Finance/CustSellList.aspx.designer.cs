public partial class Finance_CustSellList {
    protected global::System.Web.UI.WebControls.TextBox R;
    protected global::Wuqi.Webdiyer.AspNetPager anpGet;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.Button btnTotalEnd;
    protected global::System.Web.UI.WebControls.DataGrid dgEndList;
    protected global::System.Web.UI.WebControls.DataGrid dgPayList;
    protected global::System.Web.UI.WebControls.DataGrid dgSell;
    protected global::CustomControls.DatePicker dpEndDate;
    protected global::CustomControls.DatePicker dpStartDate;
    protected global::System.Web.UI.WebControls.ImageButton imbSearch;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
    protected global::System.Web.UI.WebControls.TextBox tbGetCoding;
    protected global::System.Web.UI.WebControls.TextBox tbID;
}
