/*
 * Shows the paged sell-pay rows of one report, whose ID comes from the query string. The first
 * load keeps the ID in a label so paging postbacks can reread it, then binds the grid and pager.
 * SetName is called from the grid markup to label detail, subtotal and total rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Finance_ReportShow : PageBase
{
    #region 变量
    string WhereStr;
    #endregion

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }
		
    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.anpSellPay.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpSellPay_PageChanged);
    }
    #endregion

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if(!IsPostBack)
        {
            // Without ReportID nothing is bound and neither button gets a client handler.
            if(Request.QueryString["ReportID"]!=null)
            {
                this.btnClose.Attributes.Add("onclick", "window.close();");
                lbReportID.Text=Request.QueryString["ReportID"].ToString();
                DataBind(Convert.ToInt32(lbReportID.Text));
                // Returning false stops the print button from posting back after it calls
                // ReportPrint with the ID.
                btnPrint.Attributes.Add("onclick","ReportPrint('"+lbReportID.Text+"');return false;");
            }
        }
    }

    #region 装载数据
    private void DataBind(int ReportID)
    {
        int icount=0;
        int pcount=1;
        WhereStr=" and ReportID="+ReportID;
        TSellPay tSell=new TSellPay();
        anpSellPay.PageSize=TGlobal.PAGESIZE;
        // GetReportList reports the total row count through icount, and that count drives the
        // pager.
        DataSet ds=tSell.GetReportList(WhereStr,anpSellPay.CurrentPageIndex,anpSellPay.PageSize,ref icount, ref pcount);
        this.dgSell.DataSource=ds;
        this.dgSell.DataBind();
        anpSellPay.RecordCount=icount;
        // PageCount is read after RecordCount is set, so it reflects the new total.
        this.anpSellPay.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", this.anpSellPay.CurrentPageIndex, anpSellPay.PageCount, anpSellPay.RecordCount, anpSellPay.PageSize);
    }
	#endregion

    /// <summary>
    /// Example: a named row shows its name, a nameless row with an EmpID shows 小计, and a row with
    /// neither shows 合计.
    /// </summary>
    public string SetName(string Name,string EmpID,string AreaID)
    {
        if(Name!="")
            return Name;
        if(EmpID!="")
            return "<font color='DodgerBlue'>小计</font>";
        return "<font color=red>合计</font>";
    }

    private void anpSellPay_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        anpSellPay.CurrentPageIndex=e.NewPageIndex;
        // The label's text survives postbacks, so the report ID is reread from it here.
        int ReportID=Convert.ToInt32(lbReportID.Text);
        DataBind(ReportID);
    }
}
