public partial class Humanres_EmployeeView {
    protected global::System.Web.UI.WebControls.TextBox KC1;
    protected global::System.Web.UI.WebControls.TextBox KC2;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::IXRIRA.WebComponents.kProcPage KProcPage1;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::xImageButton.MouseImage btnDel;
    protected global::System.Web.UI.HtmlControls.HtmlImage btnEdit;
    protected global::System.Web.UI.WebControls.ImageButton btnFZ;
    protected global::System.Web.UI.WebControls.ImageButton btnLZ;
    protected global::System.Web.UI.WebControls.DropDownList ddDeptID;
    protected global::System.Web.UI.WebControls.DropDownList ddType;
    protected global::System.Web.UI.WebControls.DropDownList ddlSex;
    protected global::System.Web.UI.WebControls.DropDownList drpBirthMonth;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.ImageButton tbSerch;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txDbClick;
    protected global::System.Web.UI.WebControls.TextBox txEmpNO;
    protected global::System.Web.UI.WebControls.TextBox txEmpName;
}
