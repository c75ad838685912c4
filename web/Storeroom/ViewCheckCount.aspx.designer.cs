public partial class Storeroom_ViewCheckCount {
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DataGrid dgCheckCount;
    protected global::System.Web.UI.WebControls.Label lblGoodsTypeName;
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.TextBox txBeginDate;
    protected global::System.Web.UI.WebControls.TextBox txBillNO;
    protected global::System.Web.UI.WebControls.TextBox txCheckDate;
    protected global::System.Web.UI.WebControls.TextBox txCheckEmpName;
    protected global::System.Web.UI.WebControls.TextBox txCheckMan;
    protected global::System.Web.UI.WebControls.TextBox txDeptName;
    protected global::System.Web.UI.WebControls.Label txEndDate;
    protected global::System.Web.UI.WebControls.TextBox txMakeBillEmp;
    protected global::System.Web.UI.WebControls.TextBox txStorer;
    protected global::System.Web.UI.WebControls.TextBox txStoreroomName;
}
