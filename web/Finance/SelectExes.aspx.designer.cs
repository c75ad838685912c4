namespace erp.Finance {
public partial class SelectExes {
    protected global::System.Web.UI.WebControls.DataGrid DgProList;
    protected global::System.Web.UI.WebControls.Label LblClass;
    protected global::Wuqi.Webdiyer.AspNetPager Pager;
    protected global::System.Web.UI.WebControls.TextBox TbPageSize;
    protected global::Config_TreeView TvproClassList;
    protected global::System.Web.UI.WebControls.Label lblProInfo;
    protected global::xImageButton.MouseImage miClose;
    protected global::xImageButton.MouseImage miOk;
    protected global::System.Web.UI.WebControls.Panel plSelectAll;
    protected global::System.Web.UI.WebControls.TextBox tbGoodsCode;
    protected global::System.Web.UI.WebControls.TextBox txGoodsName;
}
}
