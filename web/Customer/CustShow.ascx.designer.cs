public partial class Customer_CustShow {
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.ImageButton BtnSerch;
    protected global::System.Web.UI.WebControls.DataGrid DataGrid1;
    protected global::xImageButton.MouseImage IButDel;
    protected global::System.Web.UI.WebControls.ImageButton IButOk;
    protected global::System.Web.UI.WebControls.Label LabMange1;
    protected global::System.Web.UI.WebControls.Label LabMange2;
    protected global::System.Web.UI.WebControls.Label LabMange3;
    protected global::System.Web.UI.WebControls.Label LabMange4;
    protected global::System.Web.UI.WebControls.TextBox PG;
    protected global::Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected global::xImageButton.MouseImage btnAdd;
    protected global::xImageButton.MouseImage btnClose;
    protected global::System.Web.UI.WebControls.DropDownList ddlCustType;
    protected global::System.Web.UI.WebControls.Label lbPower;
    protected global::System.Web.UI.WebControls.TextBox tbAreaID;
    protected global::System.Web.UI.WebControls.TextBox tbCoding;
    protected global::System.Web.UI.WebControls.TextBox tbCustName;
    protected global::System.Web.UI.WebControls.TextBox tbEmpID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txAreaID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txCustType;
}
