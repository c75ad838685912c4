public partial class Produce_PdMainPlanEdit {
    protected global::System.Web.UI.WebControls.Image ImaCheck;
    protected global::System.Web.UI.HtmlControls.HtmlImage Image1;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnAddDetail;
    protected global::System.Web.UI.WebControls.ImageButton btnCheck;
    protected global::xImageButton.MouseImage btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddPlanType;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.TextBox txCheckDate;
    protected global::System.Web.UI.WebControls.TextBox txCheckMan;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.WebControls.TextBox txPlanDate;
    protected global::System.Web.UI.WebControls.TextBox txRecordTime;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.WebControls.TextBox txSheetNo;
    protected global::System.Web.UI.WebControls.TextBox txTableMan;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.WebControls.TextBox txTotalMoney;
}
