/*
 * Lists production wage calculations page by page for the employee given by the EmpID query
 * string, and lets the user switch to a filtered search. Both binding paths fetch one page and the
 * page count from TPdCalcWage, copy that dataset into the static TPdCalcWage.Dsprint, and total
 * the ManFee column. ViewState["Serch"] records that a search has run, so later page changes
 * repeat the search instead of the plain employee listing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using System.Data.SqlClient;

public partial class Produce_PdCalcWage : PageBase
{
    private TPdCalcWage pcw = new TPdCalcWage();

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }
    
    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.btnSerch.Click += new ImageClickEventHandler(this.btnSerch_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        // 在此处放置使用代码以初始化页面
        if(!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_PdCalcWork;
            txEmpID.Value = Request.QueryString["EmpID"];
            // Requires the session to hold cEmpID, because ToString() on a missing key throws.
            txCompID.Value = pcw.GetCompID(Session["cEmpID"].ToString());
            KProcPage1.CurrentPageIndex = 1;
            PageBind();
        }
    }

    private void PageBind()
    {
        int PageCount = 1;
        KProcPage1.ConnDs = pcw.GetPages(txEmpID.Value, KProcPage1.CurrentPageIndex, out PageCount);
        // Dsprint is static, so it is shared by every request in the application rather than kept
        // per user.
        Com.Beldador.Storage.TPdCalcWage.Dsprint = KProcPage1.ConnDs;
        KProcPage1.Pages = PageCount;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        KDataGrid1.TotalField = "ManFee";
        KProcPage1.BindPager();
    }

    private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Each filter starts with " AND " and single quotes are doubled. The date range is added
        // only when both ends are filled. For example, pNo A'1 and name Li give " AND pNo = 'A''1'
        // AND EmpName LIKE 'Li%'".
        string strsql = "";
        if (txpNo.Text!="")
        {
            strsql = strsql + " AND pNo = '" + txpNo.Text.Replace("'", "''") + "'";
		}
		if (txEmpName.Value!="")
		{
            strsql = strsql + " AND EmpName LIKE '" + txEmpName.Value.Replace("'", "''") + "%'";
		}
		if(kcStart.Text!="" && kcEnd.Text!="")
		{
            strsql = strsql + " AND CalcDate Between '" + kcStart.Text.Replace("'", "''") + "' and '" + kcEnd.Text.Replace("'", "''") +"'";
		}
      	int PageCount=1;
        // A null e means the call came from the pager, which has already set the page; a real
        // click restarts at page 1.
        if (e != null) KProcPage1.CurrentPageIndex = 1;
        ViewState["Serch"] = true;
        KProcPage1.ConnDs = pcw.GetSerchPages(strsql, KProcPage1.CurrentPageIndex, out PageCount);
        TPdCalcWage.Dsprint = KProcPage1.ConnDs;
        KProcPage1.Pages = PageCount;
        KDataGrid1.TotalField = "ManFee";
        KProcPage1.BindPager();        
    }
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        if (ViewState["Serch"] != null)
            btnSerch_Click(sender, null);
        else
            PageBind();
    }
    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        string ID = e.Item.Cells[0].Text;
        //初始化LABEL数据
        if (e.Item.ItemIndex != -1 && ID != KDataGrid1.HideText)
        {
            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");
        }
    }
}
