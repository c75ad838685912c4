public partial class Customer_ContractEdit {
    protected global::xImageButton.MouseImage btnClose;
    protected global::CustomControls.DatePicker dpEndTime;
    protected global::CustomControls.DatePicker dpStartTime;
    protected global::CustomControls.DatePicker dpSureTime;
    protected global::System.Web.UI.HtmlControls.HtmlInputFile fileSlave1;
    protected global::System.Web.UI.HtmlControls.HtmlInputFile fileSlave2;
    protected global::xImageButton.MouseImage ibnSave;
    protected global::System.Web.UI.WebControls.Label lbID;
    protected global::System.Web.UI.WebControls.Label lbSlave1;
    protected global::System.Web.UI.WebControls.Label lbSlave2;
    protected global::System.Web.UI.WebControls.TextBox tbBodyNo;
    protected global::System.Web.UI.WebControls.TextBox tbContAddress;
    protected global::System.Web.UI.WebControls.TextBox tbContCoding;
    protected global::System.Web.UI.WebControls.TextBox tbContMoney;
    protected global::System.Web.UI.WebControls.TextBox tbContName;
    protected global::System.Web.UI.WebControls.TextBox tbContTel;
    protected global::System.Web.UI.WebControls.TextBox tbContent;
    protected global::System.Web.UI.WebControls.TextBox tbCustID;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
    protected global::System.Web.UI.WebControls.TextBox tbManName;
    protected global::System.Web.UI.WebControls.TextBox tbMone;
}
