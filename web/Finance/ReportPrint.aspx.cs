/*
 * Shows a printable report, chosen by the ReportID query value, in a grid filled from
 * TSellPay.GetReportList, with the print time above it. On first load with a ReportID it stamps
 * the time, keeps the ID in a label, and wires the view, setup and print buttons to the client
 * functions printview, printsetup and print. SetName turns a row's name fields into its label,
 * falling back to subtotal or total labels.
 */
using System;
using System.Drawing.Design;
using System.Web;
using System.Web.Caching;
using System.Web.Compilation;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BusinessClass;
using ZDClass;
using System.Data.SqlClient;
using IXRIRA.WebComponents;


public class Finance_ReportPrint : PageBase, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// DataBindOne reads the report ID from this label, so it must be set before binding.
    /// </summary>
    protected System.Web.UI.WebControls.Label lbReportID;
    
    protected xImageButton.MouseImage btnView;
    
    protected xImageButton.MouseImage btnSet;
    
    protected xImageButton.MouseImage btnPrint;
    
    protected xImageButton.MouseImage btnClose;
    
    protected System.Web.UI.WebControls.Label lbTime;
    
    protected System.Web.UI.WebControls.DataGrid dgSell;
    
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    
    
    #region 属性声明
    
    protected new System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion

    
    #region 方法声明
    
    public void DataBindOne() {
        Com.Beldador.Storage.TSellPay ss = new Com.Beldador.Storage.TSellPay();
        System.Data.DataSet ds = ss.GetReportList(this.lbReportID.Text);
        this.dgSell.DataSource = ds;
        this.dgSell.DataBind();
    }
    
    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
        //
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        InitializeComponent();
        base.OnInit(e);
    }
    
    /// <summary>
    ///		Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
    }
    #endregion
    #endregion
    
    private void Page_Load(object sender, System.EventArgs e) {
        // The close script is attached on every request, not only on first load.
        this.btnClose.Attributes.Add("onclick", "window.close()");
        if (((!this.IsPostBack) && (this.Request.QueryString["ReportID"] != null))) {
            // hh is the 12-hour clock with no AM/PM marker, so 14:05 shows as 02:05.
            this.lbTime.Text = DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss");
            this.lbReportID.Text = this.Request.QueryString["ReportID"].ToString();
            this.btnView.Attributes.Add("onclick", "printview()");
            this.btnSet.Attributes.Add("onclick", "printsetup()");
            this.btnPrint.Attributes.Add("onclick", "print()");
            // Without a ReportID on first load nothing is bound, and the grid stays empty.
            this.DataBindOne();
        }
    }
    
    /// <summary>
    /// A non-empty Name is returned as is, and a null Name also counts as non-empty. Otherwise a
    /// non-empty EmpID gives 小计, and anything else gives 合计. AreaID is not consulted. For example,
    /// ("", "7", "3") gives 小计.
    /// </summary>
    public string SetName(string Name, string EmpID, string AreaID) {
        if ((Name != "")) {
            return Name;
        }
        if ((EmpID != "")) {
            return "小计";
        }
        return "合计";
    }
}
