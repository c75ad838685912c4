namespace erp.Finance {
public partial class SelectFP {
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.Label allMoney;
    protected global::xImageButton.MouseImage btnClose;
    protected global::xImageButton.MouseImage btnDel;
    protected global::System.Web.UI.WebControls.Button btnQryPutinEmp;
    protected global::System.Web.UI.WebControls.ImageButton btnQuery;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.DropDownList ddlTakeoutType;
    protected global::System.Web.UI.WebControls.DataGrid dgBillOfTakeout;
    protected global::System.Web.UI.WebControls.TextBox empid;
    protected global::System.Web.UI.WebControls.TextBox txBillNO;
}
}
