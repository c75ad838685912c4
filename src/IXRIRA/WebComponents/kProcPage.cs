/*
 * Renders a pager with a "current page X of Y" label, a page drop-down and four link buttons for
 * first, previous, next and last. The page number, page count and data settings live in ViewState,
 * so they survive postbacks. The drop-down and each button route through GoToPage, which limits
 * the target to 1..Pages, stores it, raises PageIndexChanged with the old and new index, and then
 * calls BindPager. BindPager refills the drop-down and label, looks up the control whose ID is in
 * ControlToPaginate, and, if that control is a kDataGrid, gives it ConnDs and rebinds it. The host
 * must set Pages and call BindPager before paging shows anything useful.
 */
using System; 
using System.Data; 
using System.Web.UI; 
using System.Security.Permissions; 
using System.Web.UI.WebControls; 
using System.Drawing; 
using System.Drawing.Design; 
using System.ComponentModel; 

namespace IXRIRA.WebComponents { 
[ToolboxData("<{0}:kProcPage runat=server></{0}:kProcPage>")] 
[DefaultProperty("Text"), ToolboxBitmap(typeof(kProcPage), "kProcPage.gif")] 
public class kProcPage : System.Web.UI.WebControls.WebControl,INamingContainer 
{ 
	
	[Description("设置kProcPage文本。"),DefaultValue(""),Bindable(true),Category("外观")] 
	public string Text 
	{ 
		set{text=value;} 
		get{return text;} 
	}
 
	private string text; 

	#region 属性 
	[Category("数据"),Description("页面上绑定的控件")] 
	public string ControlToPaginate 
	{ 
		// Holds the ID that BindPager passes to Page.FindControl; when unset, Convert.ToString
		// yields an empty string.
		set{this.ViewState["ControlToPaginate"] = value;} 
		get{return Convert.ToString(this.ViewState["ControlToPaginate"]); } 
	} 
	[Description("当前页码"),Category("外观")] 
	public int CurrentPageIndex 
	{ 
		set{this.ViewState["CurrentPageIndex"] = value;} 
		// An unset value reads as 0, because Convert.ToInt32 turns null into 0.
		get{return Convert.ToInt32(this.ViewState["CurrentPageIndex"]);} 
	} 

	[Description("设置sql连接数据源。"),Category("数据")] 
	public DataSet ConnDs 
	{ 
       set{this.ViewState["ConnDs"] = value;} 
	   get{
				// Returns null when unset; the as cast also yields null if the stored value is not
				// a DataSet.
				if(this.ViewState["ConnDs"]==null)
					return null;
				else
					return this.ViewState["ConnDs"] as DataSet; } 
	} 
	
	[Description("sID字符串"),Category("数据")] 
	public string sID 
	{ 
		set{this.ViewState["sID"] = value;} 
		get{return this.ViewState["sID"].ToString();} 
	} 
	[Description("排序字段"),Category("数据")] 
	public string SortField 
	{ 
		set{this.ViewState["SortField"] = value;} 
		get{return this.ViewState["SortField"].ToString();} 
	}
	[Category("数据"),Description("总页数")] 
	public int Pages 
	{ 
		set{this.ViewState["Pages"] = value;} 
		get{return Convert.ToInt32(this.ViewState["Pages"]);} 
	} 
	[Description("页大小"),Category("数据")] 
	public int PageSize 
	{ 
		set{this.ViewState["PageSize"] = value;} 
		get{return Convert.ToInt32(this.ViewState["PageSize"]);} 
	} 
	[Description("主键字段"),Category("数据")] 
	public string PrimaryKey 
	{ 
		set{this.ViewState["PrimaryKey"] = value;} 
		get{return Convert.ToString(this.ViewState["PrimaryKey"]);} 
	} 
	[Description("排序条件"),Category("数据")] 
	public string Condition 
	{ 
		set{this.ViewState["Condition"] = value;} 
		get{return Convert.ToString(this.ViewState["Condition"]);} 
	} 
	[Description("每页显示行数"),Category("数据")] 
	public int ShowNum 
	{ 
		set{this.ViewState["ShowNum"] = value;} 
		get{return Convert.ToInt32(this.ViewState["ShowNum"]);} 
	} 
	#endregion 

	#region 事件 

	public class PageChangedEventArgs : EventArgs 
	{ 
		public int OldPageIndex; 
		public int NewPageIndex; 
	} 

	public delegate void PageChangedEventHandler( object sender, PageChangedEventArgs e ); 

	public event PageChangedEventHandler PageIndexChanged; 

	/// <summary> 
	/// DataGrid翻页改变事件 
	/// </summary> 
	/// <param name="e"></param> 
	protected virtual void OnPageIndexChanged(PageChangedEventArgs e) 
	{ 
		// Raises the event only when a handler is attached.
		if ( PageIndexChanged != null ) 
			PageIndexChanged(this, e ); 
	} 
	#endregion 


	/// <summary>
	/// Resolved again on every BindPager call rather than cached between requests.
	/// </summary>
	Control _controlToPaginate = null; 

	public kProcPage() 
	{
		// Builds the child controls here, so the drop-down and label exist before any postback
		// event is dispatched to them.
		Controls.Clear(); 

		//初始化sID,SortField 
		sID=""; 
		// Both start empty because their getters call ToString on the stored value.
		SortField=""; 
		this.BackColor = Color.SkyBlue; 
		Table mainTable=new Table(); 
mainTable.HorizontalAlign = HorizontalAlign.Left; 
		TableRow mainTableRow=new TableRow(); 
		
		TableCell labelCell=new TableCell(); 
		
		lb = new Label(); 
		// At construction Pages and CurrentPageIndex are unset and read as 0, so the label shows
		// page 0 of 0 until BindPager runs.
		lb.Text = "当前页：" + CurrentPageIndex + " 共 " + Pages + " 页";
		lb.Font.Size = 9; 
		labelCell.Controls.Add(lb); 
		
		mainTableRow.Cells.Add(labelCell); 
		mainTable.Rows.Add(mainTableRow); 
		
		// These texts also act as command keys in IndexButtonClick, so changing one means changing
		// the matching case there.
		string[] buttonTexts = {"首页","上一页","下一页","末页"}; 
		
		
		Table subTable=new Table(); 
subTable.HorizontalAlign = HorizontalAlign.Right; 
		dd = new DropDownList(); 
		dd.AutoPostBack = true; 
		dd.SelectedIndexChanged += new EventHandler(ddSelectedIndexChanged); 

		
		// Runs exactly once, building a single row: the drop-down cell followed by four
		// link-button cells.
		for(int i=0;i<1;i++) 
		{ 
			TableRow tmpRow=new TableRow();
			
			TableCell tmpDD=new TableCell(); 
			tmpDD.Controls.Add(dd); 
			tmpRow.Cells.Add(tmpDD); 
			for(int j=0;j<4;j++) 
			{ 
				TableCell tmpCell=new TableCell(); 
				LinkButton lbutton = new LinkButton(); 
				lbutton.Text=buttonTexts[j]; 
				lbutton.Click+=new EventHandler(IndexButtonClick); 
				tmpCell.Controls.Add(lbutton); 
				tmpRow.Cells.Add(tmpCell); 
			} 
			subTable.Rows.Add(tmpRow); 
		} 
		Controls.Add(mainTable); 
		Controls.Add(subTable); 
	} 


	/// <summary> 
	/// 页面起始显示数据 
	/// </summary> 
	private void GoToPage(int pageIndex) 
	{ 

		// Clamps the target page; with Pages = 5, a request for 6 becomes 5 and a request for 0
		// becomes 1.
		if ( pageIndex < 1 ) pageIndex = 1; 
		if ( pageIndex > Pages ) pageIndex = Pages; 
		PageChangedEventArgs e = new PageChangedEventArgs(); 
		e.OldPageIndex = CurrentPageIndex; 
		e.NewPageIndex = pageIndex; 
		// Stored before the event fires, so handlers that read CurrentPageIndex already see the
		// new page.
		CurrentPageIndex = pageIndex; 
		OnPageIndexChanged(e); 
		BindPager(); 
	} 


	/// <summary> 
	/// 下拉列表选择改动事件 
	/// </summary> 
	private void ddSelectedIndexChanged(object sender, EventArgs e) 
	{ 
		DropDownList ddl = (DropDownList)sender; 
		// Each item's value is its page number, as added in BindPager.
		int tmpIndex = Convert.ToInt32(ddl.SelectedItem.Value); 
		GoToPage(tmpIndex); 
	} 

	private void IndexButtonClick(object sender, EventArgs e) 
	{ 
		string bText = ((LinkButton)sender).Text; 
		switch(bText) 
		{ 
			case "首页": GoToPage(1); break; 
			// On page 1 this asks for page 0, which GoToPage raises to 1.
			case "上一页": GoToPage(CurrentPageIndex - 1); break; 
			case "下一页": GoToPage(CurrentPageIndex + 1); break; 
			case "末页": GoToPage(Pages); break; 
		} 
	} 

	/// <summary> 
	/// 绑定下拉列表和控件 
	/// </summary> 
	public void BindPager() 
	{ 
		dd.Items.Clear(); 
		// Item i sits at index i - 1, which is why SelectedIndex is set to CurrentPageIndex - 1
		// (page 3 selects index 2).
		for(int i=1; i<=Pages; i++) dd.Items.Add(i.ToString()); 
		// Handles a page count that shrank; on page 7 when Pages drops to 5, the index is moved
		// back to 5.
		if ( CurrentPageIndex > Pages ) 
		{ 
			CurrentPageIndex = Pages; 
			dd.SelectedIndex = CurrentPageIndex - 1; 
		} 
		else 
			dd.SelectedIndex = CurrentPageIndex - 1; 
		lb.Text = "当前页：" + CurrentPageIndex + " 共 " + Pages + " 页"; 
		_controlToPaginate = Page.FindControl(ControlToPaginate); 
		// Other control types are found but not rebound.
		if(_controlToPaginate is kDataGrid) 
		{ 
			kDataGrid kdg=(kDataGrid)_controlToPaginate; 
			kdg.ConnDs=this.ConnDs; 
			kdg.BindGrid(); 
		} 
	} 
	private Label lb; 
	private DropDownList dd; 
} 
} 
