/*
 * Pop-up page that lists the detail lines behind one cost figure for a batch. It reads the batch
 * number and CostType from the query string, picks a heading for types 0 to 3, and loads the
 * matching rows through CostOfProductDetail. It also hands the same data to
 * TPdCostOfProduct.Dsprint, a member set on the class rather than on an instance.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

/// <summary>
///		Produce_PdCostOfProductStat 的摘要说明。
/// </summary>
public class Produce_PdCostOfProductStat : PageBase
{
	private TPdCostOfProduct pop=new TPdCostOfProduct();
	protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txpNo;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txCostType;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
	protected System.Web.UI.HtmlControls.HtmlImage btnPrint;
	protected System.Web.UI.HtmlControls.HtmlImage btnClose;
	protected System.Web.UI.WebControls.Label labSheetName;
	protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
	protected System.Web.UI.HtmlControls.HtmlForm Form1;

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
		this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);

	}
	#endregion

	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!IsPostBack)
		{
			this.txpNo.Value=Request.QueryString["pNo"];
			this.txCostType.Value=Request.QueryString["CostType"];
			// int.Parse throws if CostType is missing or not a number.
			int CostType=int.Parse(this.txCostType.Value);
			// Values of 4 or more leave the grid unbound; a negative value passes the check but
			// sets no heading.
			if(CostType<4)
			{
				if(CostType==0)
				{
					this.labSheetName.Text=TGlobal.Name_PdCostOfProductStat+"(原料总计,批次:"+txpNo.Value+")";
				}
				if(CostType==1)
				{
					this.labSheetName.Text=TGlobal.Name_PdCostOfProductStat+"(原料,批次:"+txpNo.Value+")";
				}
				if(CostType==2)
				{
					this.labSheetName.Text=TGlobal.Name_PdCostOfProductStat+"(配件,批次:"+txpNo.Value+")";
				}
				if(CostType==3)
				{
					this.labSheetName.Text=TGlobal.Name_PdCostOfProductStat+"(超领原料,批次:"+txpNo.Value+")";
				}
				// The heading is kept unencoded in txTemp, while the label receives the
				// HTML-encoded form.
				this.txTemp.Value=this.labSheetName.Text;
				this.labSheetName.Text=HttpUtility.HtmlEncode(this.labSheetName.Text);
				this.KDataGrid1.ConnDs=pop.CostOfProductDetail(txpNo.Value,txCostType.Value);
				TPdCostOfProduct.Dsprint=KDataGrid1.ConnDs;
				// The grid totals the quantity and amount columns, named in one comma-separated
				// string.
				this.KDataGrid1.TotalField="数量,金额";
				this.KDataGrid1.BindGrid();
			}
		}
	}
	private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
	{
		//绑定行内数据
		string KeyValue=e.Item.Cells[0].Text;	
		if (e.Item.ItemIndex!=-1 && KeyValue!=KDataGrid1.HideText)
		{
			//鼠标移动脚本
			e.Item.Attributes .Add("onClick","OnGridFoucsClick(this);");
		}
	}

	private void KDataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
	{
		// The grid is rebound after the page index changes, using the data source set at first
		// load.
		this.KDataGrid1.CurrentPageIndex=e.NewPageIndex;
		KDataGrid1.BindGrid();
	
	}
}
