/*
 * Lists production dispatch sheets page by page, filtered either by a ClassID from the query
 * string or by a search clause kept in the session, and lets the user delete the selected sheet.
 * Clicking a row writes its SheetID into the hidden txTemp, which btnDel_Click reads.
 * Double-clicking opens the edit page in a modal window, and txDbClick then triggers a rebind on
 * the next postback. When paging, refreshing or after a delete, a valid txClassID takes precedence
 * over the search clause. Each binding stores the page dataset in the static
 * TPdSendWorker.Dsprint.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;
using System.Data.SqlClient;

public partial class Produce_PdSendWorkerView : PageBase
{
    TPdSendWorker pw = new TPdSendWorker();
    /// <summary>
    /// Although the property is static, its value lives in the current user's session, so each user
    /// keeps their own search clause across postbacks and later visits; it reads as "" when unset.
    /// </summary>
    public static string SelWhere { get { return (HttpContext.Current.Session["PdSendWorkerView_SelWhere"] as string) ?? ""; } set { HttpContext.Current.Session["PdSendWorkerView_SelWhere"] = value; } }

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
        this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
        this.btnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSerch_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        // 在此处放置使用代码以初始化页面
        if (!IsPostBack)
        {
            txClassID.Value = Request.QueryString["ClassID"];
            // Blanks a non-integer ClassID, so only a number is ever appended to the where clause.
            CheckClassID();
            labSheetName.Text = TGlobal.Name_PdSendWorker;
            if (txClassID.Value != "")
            {
                KProcPage1.CurrentPageIndex = 1;
                PageBind(" and ClassID=" + txClassID.Value);
            }
            else
            {
                KProcPage1.CurrentPageIndex = 1;
                // Without a class, the first page uses whatever search clause the session still
                // holds from an earlier search.
                PageBind();
            }
            btnDel.Attributes.Add("onclick", "return confirm('你确定要删除此单据吗？');");

            IsPower();

        }
        else
        {
            CheckClassID();
            // 双击刷新
            if (txDbClick.Value == "1")
            {
                // txDbClick is the field name passed to OnGridFoucsDbClick in each row's
                // double-click script. When it arrives as 1, the grid is rebound and the flag is
                // cleared so later postbacks don't rebind again.
                if (txClassID.Value != "")
                {
                    PageBind(" and ClassID=" + txClassID.Value);
                }
                else
                {
                    PageBind();
                }
                txDbClick.Value = "";
            }
        }
    }

    private void CheckClassID()
    {
        int classID;
        if (!int.TryParse(txClassID.Value, out classID))
            txClassID.Value = "";
    }

    private void PageBind()
    {
        int PageCount = 1;
        // Binds with the session search clause, while PageBind(string) binds with an explicit
        // clause instead. Both set the page count, point the pager at KDataGrid1 and total
        // TotalMoney.
        KProcPage1.ConnDs = pw.GetPages(SelWhere, KProcPage1.CurrentPageIndex, out PageCount);
        Com.Beldador.Storage.TPdSendWorker.Dsprint = KProcPage1.ConnDs;
        KProcPage1.Pages = PageCount;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        KDataGrid1.TotalField = "TotalMoney";
        KProcPage1.BindPager();
    }

    private void PageBind(string WhereClass)
    {
        int PageCount = 1;
     	KProcPage1.ConnDs = pw.GetPages(WhereClass, KProcPage1.CurrentPageIndex, out PageCount);
		Com.Beldador.Storage.TPdSendWorker.Dsprint = KProcPage1.ConnDs;
		KProcPage1.Pages = PageCount;
		KProcPage1.ControlToPaginate="KDataGrid1";
        KDataGrid1.TotalField = "TotalMoney";
     	KProcPage1.BindPager();
    }


    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        if (txClassID.Value != "")
        {
            PageBind(" and ClassID="+txClassID.Value);
        }
        else
        {
            PageBind();
        }
    }

    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {	
		string hideText = e.Item.Cells[0].Text;
        // Cell 1 holds the SheetID and cell 11 the numeric status code.
        string SheetID = e.Item.Cells[1].Text;
        string Status = e.Item.Cells[11].Text;
        
		//初始化LABEL数据
		if ( e.Item.ItemIndex!=-1 && hideText!=KDataGrid1.HideText )
		{
            Label lblStatus = (Label)e.Item.FindControl("lblStatus");
            // Codes 1 to 6 set the status text, and 2 to 6 also set a color; any other code leaves
            // the label as the template rendered it.
            switch (Status)
            {
                case "1": lblStatus.Text = "已审核"; break;
                case "2": lblStatus.Text = "已生成领料单"; lblStatus.ForeColor = System.Drawing.Color.Green; break;
                case "3": lblStatus.Text = "正在生产"; lblStatus.ForeColor = System.Drawing.Color.Pink; break;
                case "4": lblStatus.Text = "已完成"; lblStatus.ForeColor = System.Drawing.Color.Blue; break;
                case "5": lblStatus.Text = "已质检"; lblStatus.ForeColor = System.Drawing.Color.YellowGreen; break;
                case "6": lblStatus.Text = "已生成入库单"; lblStatus.ForeColor = System.Drawing.Color.Plum; break;
                default: break;
            }

			// SheetID is written into the script unquoted, so it is expected to be numeric; txTemp
			// then carries it to btnDel_Click.
			e.Item.Attributes.Add("onClick","document.all.txTemp.value="+SheetID+";OnGridFoucsClick(this);");
            e.Item.Attributes.Add("onDblClick","OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdSendWorkerEdit.aspx?SheetID="+SheetID+"',850,560,'txDbClick');");
		}	
    }

    private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Clauses are appended in order, each beginning with AND, and text values have single
        // quotes doubled. The plan number is matched through a subquery on tProductPlan that
        // refers to the outer table as A. The class filter needs both a class name and a numeric
        // txClassID2.
        string strsql = "";
        int classID2;
        if(txWorkNo.Text!="")
		{
            strsql = strsql + "AND SheetNo = '" + txWorkNo.Text.Replace("'", "''") + "'";
		}
		if(txPlanNo.Text!="")
		{
            strsql = strsql + "AND (select SheetNo from tProductPlan where SheetID=A.PlanID) = '" + txPlanNo.Text.Replace("'", "''") + "'";
		}
		if(txClassName.Text!="" && int.TryParse(txClassID2.Value, out classID2))
		{
            strsql = strsql + "AND ClassID = " + classID2.ToString();
		}
		if(txPNO.Text!="")
		{
            strsql = strsql + "AND PNO = '" + txPNO.Text.Replace("'", "''") + "'";
		}
		// The all-statuses entry adds no filter; the named statuses map to codes 1 to 6 and
		// anything else to 0.
		if(ddlStatus.SelectedValue!="所有的")
		{
            if(ddlStatus.SelectedValue=="已审核")
                strsql +="AND Status = 1";
			else if(ddlStatus.SelectedValue=="已生成领料单")
                strsql +="AND Status = 2";	
			else if(ddlStatus.SelectedValue=="正在生产")
                strsql +="AND Status = 3";	
			else if(ddlStatus.SelectedValue=="已完成")
                strsql +="AND Status = 4";	
			else if(ddlStatus.SelectedValue=="已质检")
                strsql +="AND Status = 5";	
			else if(ddlStatus.SelectedValue=="已生成入库单")
                strsql +="AND Status = 6";	
			else
                strsql +="AND Status = 0";
		}	
		// Saving the clause to the session makes paging and refreshes reuse it; here results are
		// bound through PageBind() even if txClassID is set.
		SelWhere = strsql;
		KProcPage1.CurrentPageIndex = 1;
		PageBind();
    }

    #region 删除单据

    private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(this.Page,22002,"D",""))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 380, 180);
            return;
        }
        // txTemp stays empty until a row has been clicked on the client.
        if (txTemp.Value != "")
        {
            try
            {
                //判断不能有分配进度、不能已生成领料单
                if (pw.IsCheck(txTemp.Value))
                {
                    // When IsCheck returns true the delete is refused and the grid is only
                    // rebound.
                    Tools.ShowMessage(KPopupWin1, "提示", "此单据已审核或生成领料单了，不能删除！", 380, 180);
                    if (txClassID.Value != "")
                    {
                        PageBind(" and ClassID=" + txClassID.Value);
                    }
                    else
                    {
                        PageBind();
                    }
                }
                else
                {
                    // The sheet is deleted only when SendToPlan reports at least one affected row;
                    // otherwise nothing is deleted and the grid is just rebound.
                    if (pw.SendToPlan(txTemp.Value) > 0)
                    {
                        pw.DelSheet(txTemp.Value);
                    }

                    if (txClassID.Value != "")
                    {
                        PageBind(" and ClassID=" + txClassID.Value);
                    }
                    else
                    {
                        PageBind();
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Any exception from the check or the delete is written to the page trace and
                // reported, then the grid is rebound; every branch of this method rebinds with the
                // current class filter.
                Trace.Warn("PdSendWorkerView", "删除单据失败", ex);
                Tools.ShowMessage(KPopupWin1, "提示", "删除单据失败！", 380, 180);
                if (txClassID.Value != "")
                {
                    PageBind(" and ClassID=" + txClassID.Value);
                }
                else
                {
                    PageBind();
                }
            }
        }
        else
        {
            Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 380, 180);
            if (txClassID.Value != "")
            {
                PageBind(" and ClassID=" + txClassID.Value);
            }
            else
            {
                PageBind();
            }
        }
    }
    #endregion
	#region  权限设置函数
	/// <summary>
	/// Client-side blocks for missing rights Q, M and D on the search, edit and delete buttons.
	/// btnDel_Click also checks D on the server, while the search handler has no server-side check.
	/// </summary>
	private void IsPower()
	{
		if (!TGlobal.HaveRight(this.Page,22002,"Q",""))  
        {
            this.btnSerch.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            
        }
		if (!TGlobal.HaveRight(this.Page,22002,"M",""))  
        {
            this.btnEdit.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
		}
		if (!TGlobal.HaveRight(this.Page,22002,"D",""))  
        {
            this.btnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
		}
	}
	#endregion
}
