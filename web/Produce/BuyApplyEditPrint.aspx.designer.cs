public partial class Produce_BuyApplyEditPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    protected global::System.Web.UI.WebControls.Label labSheetName;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblPrintTime;
    protected global::System.Web.UI.WebControls.TextBox txApplyMan;
    protected global::System.Web.UI.WebControls.TextBox txApplyTime;
    protected global::System.Web.UI.WebControls.TextBox txCheckMan;
    protected global::System.Web.UI.WebControls.TextBox txCheckTime;
    protected global::System.Web.UI.WebControls.TextBox txDept;
    protected global::System.Web.UI.WebControls.TextBox txGetGoodsDate;
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    protected global::System.Web.UI.WebControls.TextBox txReason;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txSheetNo;
    protected global::System.Web.UI.WebControls.TextBox txSupplierName;
    protected global::System.Web.UI.WebControls.TextBox txToMoney;
    protected global::System.Web.UI.WebControls.TextBox txWriteMan;
    protected global::System.Web.UI.WebControls.TextBox txWriteTime;
}
