public partial class Config_AddSetUnit {
    protected global::System.Web.UI.WebControls.DropDownList Ddl;
    protected global::IXRIRA.WebComponents.kDataGrid DgUnit;
    protected global::System.Web.UI.WebControls.Label EditID;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.TextBox R;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.ImageButton ibEdit;
    protected global::System.Web.UI.WebControls.ImageButton ibEditNew;
    protected global::System.Web.UI.WebControls.ImageButton ibSave;
    protected global::System.Web.UI.WebControls.ImageButton ibSaveNew;
    protected global::xImageButton.MouseImage ibtnDel;
    protected global::System.Web.UI.WebControls.Label lbConvID;
    protected global::System.Web.UI.WebControls.Label lblGoods;
    protected global::System.Web.UI.WebControls.TextBox tbConvUnitNum;
    protected global::System.Web.UI.WebControls.TextBox tbUnitName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txGoodsType;
}
