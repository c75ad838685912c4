public partial class Aspx_SelectProduct {
    protected global::System.Web.UI.WebControls.ImageButton BtnSerch;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.WebControls.Panel SelectPanel;
    protected global::Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected global::System.Web.UI.WebControls.ImageButton btnOk;
    protected global::System.Web.UI.WebControls.DropDownList ddlGoodsType;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txGoodsType;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txGoodsTypeID;
    protected global::System.Web.UI.WebControls.TextBox txProductName;
    protected global::System.Web.UI.WebControls.TextBox txProductNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
}
