/*
 * Lists the sheets returned by TPdCalc.GetPages in a paged grid, filtered by a WHERE fragment kept
 * in view state so the filter survives postbacks and page changes. Search builds that fragment,
 * returns to page one and rebinds. Every rebind also stores the bound DataSet in the static
 * TPdCalc.Dsprint, which the print page reads. Clicking a grid row writes its sheet id into
 * inputTemp, which delete relies on. Double-clicking opens the edit page, and Page_Load rebinds
 * when txDbClick comes back as "1". Right code 22006 gates query, add, edit and delete.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;
using Com.Beldador.Storage;
using ZDClass;

public partial class Produce_PdCalcView : PageBase
{
	/// <summary>
	/// One TPdCalc per request serves paging, the checked test and deletion.
	/// </summary>
	Com.Beldador.Storage.TPdCalc pc=new Com.Beldador.Storage.TPdCalc();

	#region ===================变量说明==============
	/// <summary>
	/// Kept in ViewState so paging postbacks reuse the last search; the ?? turns a missing entry
	/// into an empty filter rather than null.
	/// </summary>
	public string SelWhere
	{
		get { return ViewState["SelWhere"] as string ?? ""; }
		set { ViewState["SelWhere"] = value; }
	}
	#endregion

	#region===============删除记录========================
   
	private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// The client-side alert from IsPower can be bypassed by posting directly, so the delete
		// right is checked again on the server.
		if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,22006,"D",""))
		{
			Tools.ShowMessage(KPopupWin1,"提示","对不起！您没有权限...",300,240);
			PageBind();
			return;
		}
		// inputTemp is filled only by the row onClick script, so it is empty until a row has been
		// clicked.
		if(inputTemp.Value == "")
		{
			Tools.ShowMessage(KPopupWin1,"提示","请选择单据！",300,240);	
			PageBind();
			return;
		}
		try
		{
			// A checked (approved) sheet is never deleted; the grid is rebound in both branches so
			// the page still shows data.
			if( pc.IsChecked (inputTemp.Value))
			{
			
				Tools.ShowMessage(KPopupWin1,"提示","此单据已审核，不能删除！",300,240);
				PageBind();
			}
			else
			{
				pc.DelSheet(inputTemp.Value);
				PageBind();
			}
			
		}
		catch
		{
			// Any exception from IsChecked or DelSheet is reported with the same prompt as a
			// missing selection.
			Tools.ShowMessage(KPopupWin1,"提示","请选择单据！",300,240);
			PageBind();
			return;
		}
	}
    #endregion

	#region===============组合条件===============
    private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// Each condition begins with AND and is appended in turn; with no fields filled the
		// fragment stays empty and nothing is filtered.
		string strWhere = "";

		//单据编号
		if( txNO.Text != "" )
		{
			// Prefix match with single quotes doubled, e.g. input A1 gives SheetNo LIKE 'A1%'.
			strWhere += " AND SheetNo LIKE '"+txNO.Text.Replace("'", "''")+"%'";
		}
		//单位名称
		int classId;
		// A non-numeric class id is ignored instead of raising an error.
		if( txClassID.Value != "" && int.TryParse(txClassID.Value, out classId) )
		{
			strWhere += " AND ClassID =" + classId + "";
		}

		if (ddlStatus.SelectedValue != "所有的")
		{
			// Any status other than 已审核 selects unchecked sheets (Status = 0).
			if (ddlStatus.SelectedValue == "已审核")
			{
				strWhere += "AND Status = 1";
			}
			else
			{
				strWhere += "AND Status = 0";
			}
		}

		SelWhere = strWhere;
		// Back to page one, because the new filter may yield fewer pages than the current index.
		KProcPage1.CurrentPageIndex=1;
		PageBind();
	}
    #endregion
	
	#region ====================网格绑定事件===============
	private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		string hideText;
		string sheetid;
        string status;
        
		// Cell 0 holds the hide marker, cell 1 the sheet id and cell 6 the raw status value.
		hideText = e.Item.Cells[0].Text;
		sheetid = e.Item.Cells[1].Text;
        status = e.Item.Cells[6].Text;
		// ItemIndex is -1 for header and footer rows, and rows whose first cell equals
		// KDataGrid1.HideText are skipped too.
		if (e.Item.ItemIndex != -1 && hideText != KDataGrid1.HideText) 
		{
			Label lbCol = (Label)e.Item.FindControl("lblCheck");
			if(status == "1")
			{
				lbCol.Text = "已审核";
			}
			
			// The sheet id is placed into the script as-is, then the row is highlighted.
			e.Item.Attributes.Add("onClick","document.all.inputTemp.value=" + sheetid +";" + "OnGridFoucsClick(this);"); 
			// Opens PdCalcEdit for this sheet through modalWin.htm at 900×580, passing the name of
			// the txDbClick field.
			e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdCalcEdit.aspx?SheetID=" + sheetid + "',900,580," + "'txDbClick');"); 
		}
	}
	#endregion
		
	# region===================分页控件事件================
	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		// The new index must be set before PageBind, which reads CurrentPageIndex together with
		// SelWhere.
		KProcPage1.CurrentPageIndex=e.NewPageIndex;		
		this.PageBind();
	}
	#endregion 
	
	#region====================页面初始化===================
  
	/// <summary>
	/// Only changes client behaviour: a missing right replaces the button's onclick with an alert
	/// that cancels the click. Because it runs after Page_Load attaches the delete confirm, that
	/// alert replaces the confirm.
	/// </summary>
	private void IsPower()
	{
		if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,22006,"Q",""))
		{
			btnSerch.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
		}
		if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,22006,"A",""))
		{
			btnAdd.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
		}
		if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,22006,"M",""))
		{
			btnEdit.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
		}
		if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,22006,"D",""))
		{
			btnDel.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
		}
	}

	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!IsPostBack) 
		{
            //设置单据名称
		    labSheetName.Text=Com.Beldador.Storage.TGlobal.Name_PdCalc;

			KProcPage1.CurrentPageIndex=1;
			// A ClassID in the query string preselects one class; otherwise the stored filter is
			// used.
			txClass.Value = Request.QueryString["ClassID"]; 
			if(txClass.Value != "")
			{
				PageBind(txClass.Value);
			}
			else
			{
				PageBind();  
			}
			//删除单据时的提示
			btnDel.Attributes.Add("onclick","return confirm('你确定要删除此单据吗？');");	
      
			IsPower();
		} 
		// Rebinds once and clears the flag, so later postbacks do not rebind again.
		if(txDbClick.Value == "1")
		{
			PageBind(); 
			txDbClick.Value = "";
		}
		
	}
	#endregion

	#region=====================绑定网格=========================
	private void PageBind() 
	{
		int i=1;
		// GetPages returns the current page's rows and passes back the total page count through i.
		KProcPage1.ConnDs =pc.GetPages(SelWhere,KProcPage1.CurrentPageIndex,out i);
        // Static, so the print page sees the DataSet of the most recent bind from any request.
        Com.Beldador.Storage.TPdCalc.Dsprint = KProcPage1.ConnDs;
		KProcPage1.Pages=i;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KDataGrid1.TotalField="ToManFee";	//设置需要合计的列
		KProcPage1.BindPager();
	}

	//绑定网格
	private void PageBind(string ClassID)
	{
		int i=1;
		int classId;
		// A non-numeric value parses to 0, giving the filter ClassID=0. SelWhere is also set, so
		// paging keeps the class filter until a new search replaces it.
		int.TryParse(txClass.Value, out classId);
		SelWhere = " and ClassID=" + classId;

		KProcPage1.ConnDs =pc.GetPages(" and ClassID="+classId,KProcPage1.CurrentPageIndex,out i);
        Com.Beldador.Storage.TPdCalc.Dsprint = KProcPage1.ConnDs;
		KProcPage1.Pages=i;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KDataGrid1.TotalField="ToManFee";	//设置需要合计的列
		KProcPage1.BindPager();
	}
	#endregion

	#region ============================WEB 窗体设计器生成的代码=========================
	protected override void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		base.OnInit(e);
	}
		
	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{   
		this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
		this.btnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSerch_Click);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

	}
	#endregion
}
