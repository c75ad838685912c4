public partial class Produce_PdCalcEdit {
    protected global::System.Web.UI.HtmlControls.HtmlImage Image1;
    protected global::System.Web.UI.WebControls.ImageButton ImageCheck;
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnAddDetail;
    protected global::System.Web.UI.WebControls.ImageButton btnCalc;
    protected global::System.Web.UI.WebControls.ImageButton btnCheck;
    protected global::xImageButton.MouseImage btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSendWork;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.TextBox txCDate;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txCName;
    protected global::System.Web.UI.WebControls.TextBox txCPerson;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txClassID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txDbClick;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txNO;
    protected global::System.Web.UI.WebControls.TextBox txPNO;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSendWorkID;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txSendWorkNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.WebControls.TextBox txTFee;
    protected global::System.Web.UI.WebControls.TextBox txTableDate;
    protected global::System.Web.UI.WebControls.TextBox txTableMan;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
}
