public partial class Produce_SelectWorkPreface {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.ImageButton OkImageButton;
    protected global::System.Web.UI.WebControls.ImageButton SearchImageButton;
    protected global::System.Web.UI.WebControls.TextBox txPrefaceNO;
    protected global::System.Web.UI.WebControls.TextBox txPrefaceName;
}
