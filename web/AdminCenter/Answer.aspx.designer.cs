public partial class AdminCenter_Answer {
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TDDep1;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TDDep2;
    protected global::System.Web.UI.WebControls.ImageButton btcolse;
    protected global::System.Web.UI.WebControls.ImageButton btnSend;
    protected global::System.Web.UI.WebControls.Button btnUpfile;
    protected global::System.Web.UI.HtmlControls.HtmlInputFile file;
    protected global::System.Web.UI.WebControls.Label lbImg;
    protected global::System.Web.UI.WebControls.TextBox txAnswerContent;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txAttach;
    protected global::System.Web.UI.WebControls.TextBox txDocNO;
    protected global::System.Web.UI.WebControls.TextBox txName;
    protected global::System.Web.UI.WebControls.TextBox txReTime;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected global::System.Web.UI.WebControls.TextBox txTitle;
    protected global::System.Web.UI.WebControls.TextBox txUnit;
}
