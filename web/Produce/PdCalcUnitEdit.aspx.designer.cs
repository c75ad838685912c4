public partial class Produce_PdCalcUnitEdit {
    protected global::System.Web.UI.WebControls.ImageButton SaveImageButton;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSelect;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.TextBox txCalcFee;
    protected global::System.Web.UI.WebControls.TextBox txGoodsCode;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txGoodsID;
    protected global::System.Web.UI.WebControls.TextBox txGoodsName;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txModel;
    protected global::System.Web.UI.WebControls.TextBox txNumber;
    protected global::System.Web.UI.WebControls.TextBox txSpec;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.WebControls.TextBox txUnit;
}
