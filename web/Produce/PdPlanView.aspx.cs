/*
 * List page for production plans with search, delete and paging. SelWhere keeps the search filter
 * in ViewState, and PageBind always applies it, so the filter survives paging and deletes.
 * Clicking a row writes its SheetID into the hidden inputTemp, which btnDel_Click reads.
 * Double-clicking opens the edit page in a modal window tied to txDbClick, and Page_Load rebinds
 * the grid when that field comes back as "1".
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZDClass;
using System.Data.SqlClient;
using Com.Beldador.Storage;

/// <summary>
///		Produce_PdPlanView 的摘要说明。
/// </summary>
public class Produce_PdPlanView : PageBase
{
	private TPdPlan pp=new TPdPlan();
	/// <summary>
	/// Convert.ToString turns a missing ViewState entry into an empty string, so the first load has
	/// no filter.
	/// </summary>
	public string SelWhere{get{return Convert.ToString(ViewState["SelWhere"]);}set{ViewState["SelWhere"]=value;}}
	protected System.Web.UI.HtmlControls.HtmlInputHidden txDbClick;
	protected System.Web.UI.HtmlControls.HtmlInputHidden inputTemp;
	protected System.Web.UI.HtmlControls.HtmlImage btnAdd;
	protected System.Web.UI.HtmlControls.HtmlImage btnEdit;
	protected IXRIRA.WebComponents.xMouseImage btnDel;
	protected System.Web.UI.WebControls.Label labSheetName;
	protected System.Web.UI.WebControls.TextBox txPlanNo;
	protected System.Web.UI.WebControls.TextBox txPNO;
	protected System.Web.UI.WebControls.DropDownList ddlStatus;
	protected System.Web.UI.WebControls.ImageButton btnSerch;
	protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
	protected IXRIRA.WebComponents.kProcPage KProcPage1;
	protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
	protected System.Web.UI.HtmlControls.HtmlForm Form1;

	private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		if(! TGlobal.HaveRight(this.Page,22004,"D",""))
		{
			Tools.ShowMessage(KPopupWin1,"提示","对不起！您没有权限...",340,180);	
			PageBind();
			return;
		}
		// An empty inputTemp means no row has been clicked yet.
		if(inputTemp.Value=="")
		{
			Tools.ShowMessage(KPopupWin1,"提示","请选择单据！",340,180);	
			PageBind();
			return;
		}
		try
		{
			//判断是否审核，如果审核则不能删除
			if(pp.IsCheck(inputTemp.Value))
			{
				Tools.ShowMessage(KPopupWin1,"提示","此单据已审核，不能删除！",340,180);	
				PageBind();
			}
			else
			{
				pp.DelSheet(inputTemp.Value);
				PageBind();
			}
		}
		catch                                     
		{
			Tools.ShowMessage(KPopupWin1,"提示","请选择单据！",340,180);	
			PageBind();
		}
	}
	
	private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		string Wheres="";
		if(this.txPlanNo.Text!="")
		{
			// The plan number must match exactly, unlike the prefix match on the cost page, and
			// quotes are doubled for the SQL literal.
			Wheres=Wheres+"AND SheetNo = '"+this.txPlanNo.Text.Replace("'","''")+"'";
		}
		if(this.txPNO.Text!="")
		{
			Wheres=Wheres+"AND PNO = '"+this.txPNO.Text.Replace("'","''")+"'";
		}
		// "所有的" adds no status condition; "已审核" maps to 1, "已完成" to 2, and any other choice to 0.
		if(this.ddlStatus.SelectedValue!="所有的")
		{
			if(this.ddlStatus.SelectedValue=="已审核")
			{
				Wheres+="AND Status = 1";
			}
			else if(this.ddlStatus.SelectedValue=="已完成")
			{
				Wheres+="AND Status = 2";
			}
			else
			{
				Wheres+="AND Status = 0";
			}
		}
		SelWhere=Wheres;
		// The first page is shown because the new filter may yield fewer pages.
		KProcPage1.CurrentPageIndex=1;
		PageBind();
	}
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
		this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
		this.btnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSerch_Click);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

	}
	#endregion

	#region 权限检查
	/// <summary>
	/// 权限检查
	/// </summary>
	private void IsPower()
	{
		if(! TGlobal.HaveRight(this.Page,22004,"Q",""))       //查询权限设置
		{
			this.btnSerch.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
		}
		if(! TGlobal.HaveRight(this.Page,22004,"A",""))       //新增权限设置
		{
			this.btnAdd.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
		}
		if(! TGlobal.HaveRight(this.Page,22004,"M",""))			//修改权限设置
		{
			this.btnEdit.Attributes .Add("onclick","alert('对不起！您没有权限...');return false;");
		}
		if(! TGlobal.HaveRight(this.Page,22004,"D",""))     	 //删除权限设置
		{
			this.btnDel.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");				
		}
	}
	#endregion
	
	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!IsPostBack)
		{		
			labSheetName.Text=TGlobal.Name_PdPlan;
			KProcPage1.CurrentPageIndex=1;
			PageBind();
			// The delete confirmation is attached before IsPower, which may add its own onclick
			// for users without the delete right.
			btnDel.Attributes.Add("onclick","return confirm('你确定要删除此单据吗？');");

			IsPower();
		}
		else
		{
			// The edit dialog sets txDbClick to "1" on its return; clearing it afterwards stops
			// later postbacks from rebinding again.
			if(txDbClick.Value == "1")
			{
				PageBind();
				txDbClick.Value="";
			}
		}
	}

	private void PageBind()
	{
		int pages=1; 
		
		KProcPage1.ConnDs=pp.GetPages(SelWhere,KProcPage1.CurrentPageIndex,out pages);
		// The current page's data is also handed to TPdPlan.Dsprint, a member set on the class.
		TPdPlan.Dsprint=KProcPage1.ConnDs;

		KProcPage1.Pages=pages;      
		KProcPage1.ControlToPaginate="KDataGrid1";
		KDataGrid1.TotalField="TotalMoney";
		KProcPage1.BindPager();
	}

	private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
	{
		string KeyValue=e.Item.Cells[0].Text;
		string SheetID=e.Item.Cells[1].Text;
		string Status=e.Item.Cells[8].Text;

			
		if (e.Item.ItemIndex!=-1 && KeyValue!=KDataGrid1.HideText)
		{
			Label lblTemp=(Label)e.Item.FindControl("lblStatus");
			switch (Status)
			{
				// Status 1 changes only the text; status 0 and unknown values keep the label as
				// defined in the markup.
				case "1":                                          //已审核
					lblTemp.Text="已审核";
					break;
				case "2":                                          //已完成
					lblTemp.Text="已完成";
					lblTemp.ForeColor=Color.Blue;
					break;
				default:                                           //未审核
					break;
			}	
			//鼠标移动脚本
			e.Item.Attributes.Add("onClick","document.all.inputTemp.value="+SheetID+";OnGridFoucsClick(this);");
			// Opens PdPlanEdit for this SheetID in an 820 by 530 modal window, passing txDbClick
			// as the field to flag on return.
			e.Item.Attributes.Add("onDblClick","OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdPlanEdit.aspx?SheetID="+SheetID+"',820,530,'txDbClick');");
		}
	}

	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		// The filter in SelWhere stays in force while changing pages.
		KProcPage1.CurrentPageIndex=e.NewPageIndex;
		PageBind();
	}
}
