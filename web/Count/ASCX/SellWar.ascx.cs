/*
 * Shows a paged grid of sale warnings from TProduct.WaringForSell, with an AspNetPager deciding
 * which page is fetched. The first load starts at page 1, and later pages come through
 * Pager_PageChanged_1, which sets the new index and calls MultiPageList again. MultiPageList takes
 * the record count from its ref argument and gives pager and grid the same TGlobal.PAGESIZE.
 */
using System;
using System.Data;

using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

using Wuqi.Webdiyer;

/// <summary>
///		SellWar 的摘要说明。
/// </summary>
public class Count_ASCX_SellWar : UserControlBase
{
	
	protected xImageButton.MouseImage miClose;
	protected System.Web.UI.WebControls.DataGrid dgProOfSell;

	protected System.Web.Profile.DefaultProfile Profile { 
		get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
	}
	protected System.Web.HttpApplication ApplicationInstance { 
		get { return this.Context.ApplicationInstance; }
	}
	protected AspNetPager Pager;
	protected void Pager_PageChanged_1(Object src, PageChangedEventArgs e) 
	{
		Pager.CurrentPageIndex = e.NewPageIndex;
		MultiPageList();
	}
	#region Web 窗体设计器生成的代码

	private void InitializeComponent()
	{    
	}

	#endregion
	protected void MultiPageList()
	{
		int iRecCount = 0;
		int iPageCount = 0;
		//得到生产批次的数据集
		DataSet tempDS = new TProduct().WaringForSell(Pager.CurrentPageIndex, ref iRecCount, ref iPageCount);
		Pager.PageSize = TGlobal.PAGESIZE;
		Pager.RecordCount = iRecCount;
		dgProOfSell.PageSize = TGlobal.PAGESIZE;
		dgProOfSell.DataSource = tempDS;
		dgProOfSell.DataBind();

		// Page size and record count are set above, so this text shows current page, page count,
		// records and page size from this call.
		this.Pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条" 
			, Pager.CurrentPageIndex
			, Pager.PageCount
			, Pager.RecordCount
			, Pager.PageSize);
	}  
	
	protected override void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		base.OnInit(e);
		// Access requires right 16003 with "Q"; the close button only closes the window in the
		// browser.
		TGlobal.CheckRight(this.Page, 16003, "Q", "");
		miClose.Attributes.Add("onclick","window.close()");
	}

	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!this.Page.IsPostBack)
		{
			//只有第一次访问页面的时候再读取数据
			Pager.CurrentPageIndex=1;
			MultiPageList();
		}
	}
}
