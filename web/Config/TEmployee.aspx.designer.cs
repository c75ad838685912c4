public partial class Config_TEmployee {
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::xImageButton.MouseImage IButDel;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.DataGrid MyDg;
    protected global::System.Web.UI.WebControls.TextBox PG;
    protected global::Config_TreeView TreeView1;
    protected global::Config_TreeView TreeView2;
    protected global::System.Web.UI.WebControls.ImageButton bnSerach;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.TextBox lbComID;
    protected global::System.Web.UI.WebControls.Label lbComName;
    protected global::System.Web.UI.WebControls.Label lbEmpID;
    protected global::System.Web.UI.WebControls.Label lbEmpName;
    protected global::System.Web.UI.WebControls.TextBox tbEmpName;
}
