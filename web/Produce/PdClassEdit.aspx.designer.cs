public partial class Produce_PdClassEdit {
    protected global::System.Web.UI.WebControls.ImageButton BtnAddWorker;
    protected global::System.Web.UI.WebControls.ImageButton BtnSave;
    protected global::System.Web.UI.HtmlControls.HtmlImage Image1;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::System.Web.UI.HtmlControls.HtmlImage btnCalc;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.TextBox txCarName;
    protected global::System.Web.UI.WebControls.TextBox txClassNO;
    protected global::System.Web.UI.WebControls.TextBox txClassName;
    protected global::System.Web.UI.WebControls.TextBox txClassType;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp2;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txparecp;
}
