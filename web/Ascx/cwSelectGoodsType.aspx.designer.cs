public partial class Ascx_cwSelectGoodsType {
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::Config_TreeView tvGoodsType;
}
