public partial class Produce_PdEquipments {
    protected global::System.Web.UI.WebControls.ImageButton DelImageButton;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::System.Web.UI.HtmlControls.HtmlImage NewImageButton;
    protected global::System.Web.UI.WebControls.ImageButton SearchImageButton;
    protected global::System.Web.UI.HtmlControls.HtmlImage btnEdit;
    protected global::System.Web.UI.WebControls.DropDownList ddCurStatus;
    protected global::System.Web.UI.WebControls.DropDownList ddlDept;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected global::System.Web.UI.WebControls.TextBox txENO;
    protected global::System.Web.UI.WebControls.TextBox txEName;
    protected global::System.Web.UI.WebControls.TextBox txManger;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp2;
}
