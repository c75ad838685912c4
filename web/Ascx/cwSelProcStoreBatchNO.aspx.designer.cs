public partial class Ascx_cwSelProcStoreBatchNO {
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DataGrid dgBatchNO;
    protected global::System.Web.UI.WebControls.Label lblGoodsName;
    protected global::System.Web.UI.WebControls.Label lblSpec;
    protected global::System.Web.UI.WebControls.Label lblStoreHouse;
    protected global::System.Web.UI.WebControls.Label lblStoreNums;
}
