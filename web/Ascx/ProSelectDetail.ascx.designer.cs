/// <summary>
/// Ascx_ProSelectDetail 类
/// </summary>
/// <remarks>
/// 自动生成的类。
/// </remarks>
public partial class Ascx_ProSelectDetail {
    protected global::System.Web.UI.WebControls.Label lblProInfo;
    protected global::xImageButton.MouseImage miOk;
    protected global::xImageButton.MouseImage miClose;
    protected global::System.Web.UI.WebControls.Label LblClass;
    protected global::Config_TreeView TvproClassList;
    protected global::System.Web.UI.WebControls.Label lblClassName;
    protected global::System.Web.UI.WebControls.Label lblProCode;
    protected global::System.Web.UI.WebControls.TextBox tbGoodsCode;
    protected global::System.Web.UI.WebControls.TextBox txGoodsName;
    protected global::System.Web.UI.WebControls.DropDownList DdlProType;
    protected global::System.Web.UI.WebControls.DropDownList DdlProSpec;
    protected global::System.Web.UI.WebControls.Label lblProcType;
    protected global::System.Web.UI.WebControls.DropDownList ddlProcType;
    protected global::System.Web.UI.WebControls.Label lblStroom;
    protected global::System.Web.UI.WebControls.TextBox txStoreroomName;
    protected global::System.Web.UI.WebControls.ImageButton btnQueryStoreroom;
    protected global::System.Web.UI.WebControls.TextBox txStoreroomID;
    protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    protected global::System.Web.UI.WebControls.DataGrid DgProList;
    protected global::System.Web.UI.WebControls.Panel plSelectAll;
    protected global::System.Web.UI.WebControls.TextBox TbPageSize;
    protected global::Wuqi.Webdiyer.AspNetPager Pager;
}
