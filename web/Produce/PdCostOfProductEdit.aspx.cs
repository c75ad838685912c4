/*
 * Calculates and saves a product cost sheet for a single selected sales-outbound record, and shows
 * a paged grid of existing cost sheets. btnCost_Click loads the sale through the shared
 * TPdCostOfProduct object, costs its batch with PdCost, and derives total cost and profit into the
 * text boxes. It also copies the raw material figures into hidden inputs, because the visible
 * labels hold link markup. A new page instance serves each request, so btnSave_Click rebuilds the
 * object from those controls before calling SaveCost. A search stores its WHERE fragment in
 * ViewState so paging can reuse it, while PageBind lists without a filter.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZDClass;
using Com.Beldador.Storage;

/// <summary>
///		Produce_PdCostOfProductEdit 的摘要说明。
/// </summary>
public class Produce_PdCostOfProductEdit : PageBase
{
	protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
	/// <summary>
	/// Filled either by GetSaleData/PdCost or GetStatDataList before its properties are read; it
	/// holds nothing across postbacks on its own.
	/// </summary>
	private TPdCostOfProduct cost=new TPdCostOfProduct();
	protected System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
	protected System.Web.UI.HtmlControls.HtmlInputHidden lblMat;
	protected System.Web.UI.HtmlControls.HtmlInputHidden lblMat1;
	protected System.Web.UI.HtmlControls.HtmlInputHidden lblMat2;
	protected System.Web.UI.HtmlControls.HtmlInputHidden lblMat3;
	protected IXRIRA.WebComponents.xMouseImage btnCost;
	protected System.Web.UI.WebControls.ImageButton btnSave;
	protected System.Web.UI.WebControls.Label labSheetName;
	protected System.Web.UI.WebControls.TextBox txSheetNo;
	protected System.Web.UI.WebControls.TextBox txPNO;
	protected System.Web.UI.WebControls.DropDownList ddlStatus;
	protected System.Web.UI.WebControls.ImageButton btnSerch;
	protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
	protected IXRIRA.WebComponents.kProcPage KProcPage1;
	protected System.Web.UI.WebControls.Label labSheetName1;
	protected System.Web.UI.WebControls.TextBox txCostNo;
	protected System.Web.UI.WebControls.TextBox txEq;
	protected System.Web.UI.WebControls.TextBox txStatMan;
	protected System.Web.UI.WebControls.TextBox txCostpNo;
	protected System.Web.UI.WebControls.TextBox txAllCost;
	protected System.Web.UI.WebControls.TextBox txStatDate;
	protected System.Web.UI.WebControls.Label lblMaterial;
	protected System.Web.UI.WebControls.Label lblMaterial1;
	protected System.Web.UI.WebControls.Label lblMaterial2;
	protected System.Web.UI.WebControls.Label lblMaterial3;
	protected System.Web.UI.WebControls.TextBox txSale;
	protected System.Web.UI.WebControls.TextBox txSaleTime;
	protected System.Web.UI.WebControls.TextBox txCalc;
	protected System.Web.UI.WebControls.TextBox txCost;
	protected System.Web.UI.WebControls.TextBox txMemo;
	protected System.Web.UI.HtmlControls.HtmlForm Form1;

	private void btnCost_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// Server-side check of the same right that IsPower only enforces with a client-side alert.
		if(! TGlobal.HaveRight(this.Page,22007,"A",""))
		{
			Tools.ShowMessage(KPopupWin1,"提示","对不起！您没有权限...",300,240);
			PageBind();
			return;
		}
		// A missing chkID means no row was ticked; a comma means several ticked boxes were posted
		// under the same name and joined, so exactly one record must be chosen.
		if(Request.Form["chkID"]==null || Request.Form["chkID"].IndexOf(",")>=0)
		{
			Tools.ShowMessage(KPopupWin1,"提示","请选择一个销售出库单据！",300,240);
			PageBind();
			return;
		}
		string SheetID=Request.Form["chkID"].ToString();
		// Loads the sale whose SalepNo and SaleTime are read next; DateTime.Parse throws if
		// SaleTime is not a parseable date.
		cost.GetSaleData(SheetID);
		string pNo=cost.SalepNo;
		this.txSaleTime.Text=DateTime.Parse(cost.SaleTime).ToString("yyyy-MM-dd");
		// Costs the batch number taken from the sale, filling Material, Material1 to Material3,
		// Calc and Eq on the same object.
		cost.PdCost(pNo);
		// The new cost sheet number is built from the logged-in employee's EmpID in Session.
		this.txCostNo.Text=cost.GetSheetNo(Session["EmpID"].ToString());
		this.txCostpNo.Text=cost.pNo;
		// Each link opens the detail page in a modal window for CostType 0 to 3, reading the batch
		// number from txCostpNo in the browser when clicked, not when rendered.
		this.lblMaterial.Text="<a href=javascript:Openmform('../Css/modalWin.htm?page=../Produce/PdCostOfProductStat.aspx?pNo='+document.all.txCostpNo.value+'&&CostType=0',800,500)>"+cost.Material+"</a>";
		this.lblMaterial1.Text="<a href=javascript:Openmform('../Css/modalWin.htm?page=../Produce/PdCostOfProductStat.aspx?pNo='+document.all.txCostpNo.value+'&&CostType=1',800,500)>"+cost.Material1+"</a>";
		this.lblMaterial2.Text="<a href=javascript:Openmform('../Css/modalWin.htm?page=../Produce/PdCostOfProductStat.aspx?pNo='+document.all.txCostpNo.value+'&&CostType=2',800,500)>"+cost.Material2+"</a>";
		this.lblMaterial3.Text="<a href=javascript:Openmform('../Css/modalWin.htm?page=../Produce/PdCostOfProductStat.aspx?pNo='+document.all.txCostpNo.value+'&&CostType=3',800,500)>"+cost.Material3+"</a>";
		this.txCalc.Text=cost.Calc;
		this.txEq.Text=cost.Eq;
		// Total cost is Material plus Calc plus Eq; Material1 to Material3 are not added. For
		// example, 100 + 20 + 5 gives 125. Any non-numeric figure makes double.Parse throw.
		this.txAllCost.Text=Convert.ToString(double.Parse(cost.Material)+double.Parse(this.txCalc.Text)+double.Parse(this.txEq.Text));
		this.txSale.Text=cost.Sale;
		// Profit is sale amount minus total cost; a sale of 200 against the total of 125 gives 75,
		// and a negative result is kept as is.
		this.txCost.Text=Convert.ToString(double.Parse(cost.Sale)-double.Parse(this.txAllCost.Text));
		this.txStatDate.Text=DateTime.Today.ToString("yyyy-MM-dd");
		// Raw numbers kept here so btnSave_Click can read them without the anchor markup in the
		// labels.
		lblMat.Value=cost.Material;
		lblMat1.Value=cost.Material1;
		lblMat2.Value=cost.Material2;
		lblMat3.Value=cost.Material3;
		PageBind();
	}

	private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// An empty batch number means no costing has been run or loaded yet.
		if(txCostpNo.Text=="")
		{
			Tools.ShowMessage(KPopupWin1,"提示","你还没有进行成本核算！",300,240);
			PageBind();
			return;
		}
		// Refuses to save a second cost sheet for a batch number that IspNo reports as already
		// present.
		if(cost.IspNo(this.txCostpNo.Text))
		{
			Tools.ShowMessage(KPopupWin1,"提示","成本核算报表中已存在此批号的产品成本核算报表了！",300,240);
			PageBind();
			return;
		}

		// Every value comes back from the posted controls, so edits the user made to the text
		// boxes are saved as typed.
		cost.CostSheet=txCostNo.Text;
		cost.pNo=txCostpNo.Text;
		cost.Material1=lblMat1.Value;
		cost.Material2=lblMat2.Value;
		cost.Material3=lblMat3.Value;
		cost.Material=lblMat.Value;
		cost.Calc=txCalc.Text;
		cost.Eq=txEq.Text;
		cost.AllCost=txAllCost.Text;
		cost.Sale=txSale.Text;
		cost.Cost=txCost.Text;
		cost.StatMan=txStatMan.Text;
		cost.StatDate=txStatDate.Text;
		cost.SaleTime=txSaleTime.Text;
		cost.Memo=txMemo.Text;
		// On a positive result, returnValue is set to 1 for the window that opened this page as a
		// modal dialog. A zero or negative result shows no message.
		if(cost.SaveCost()>0)
		{
			Response.Write("<script language=javascript>window.returnValue =1;</script>");
			Tools.ShowMessage(KPopupWin1,"提示","数据保存成功！",300,240);
		}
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
		this.btnCost.Click += new System.Web.UI.ImageClickEventHandler(this.btnCost_Click);
		this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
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
		// Only decorates the button on the client; btnCost_Click repeats the check on the server.
		if(! TGlobal.HaveRight(this.Page,22007,"A",""))       //审核单据权限设置
		{
			this.btnCost.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");				
		}
	}
	#endregion

	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!IsPostBack)
		{	
			labSheetName.Text=TGlobal.Name_PdCostOfProduct;
			labSheetName1.Text=TGlobal.Name_PdCostOfProduct1;
			KProcPage1.CurrentPageIndex=1;
			PageBind();
			// An edit is requested with a SheetID in the query string; without one, the form
			// starts empty with the current user as the person who did the costing.
			this.txSheetID.Value=Request.QueryString["SheetID"];
			if(this.txSheetID.Value!="")
			{
				cost.GetStatDataList(txSheetID.Value);
				this.txCostNo.Text=cost.SheetNo;
				this.txCostpNo.Text=cost.pNo;
				this.lblMaterial.Text="<a href=javascript:Openmform('../Css/modalWin.htm?page=../Produce/PdCostOfProductStat.aspx?pNo='+document.all.txCostpNo.value+'&&CostType=0',800,500)>"+cost.Material+"</a>";
				this.lblMaterial1.Text="<a href=javascript:Openmform('../Css/modalWin.htm?page=../Produce/PdCostOfProductStat.aspx?pNo='+document.all.txCostpNo.value+'&&CostType=1',800,500)>"+cost.Material1+"</a>";
				this.lblMaterial2.Text="<a href=javascript:Openmform('../Css/modalWin.htm?page=../Produce/PdCostOfProductStat.aspx?pNo='+document.all.txCostpNo.value+'&&CostType=2',800,500)>"+cost.Material2+"</a>";
				this.lblMaterial3.Text="<a href=javascript:Openmform('../Css/modalWin.htm?page=../Produce/PdCostOfProductStat.aspx?pNo='+document.all.txCostpNo.value+'&&CostType=3',800,500)>"+cost.Material3+"</a>";
				this.txCalc.Text=cost.Calc;
				this.txEq.Text=cost.Eq;
				// Totals and profit are shown as stored rather than recalculated as in
				// btnCost_Click.
				this.txAllCost.Text=cost.AllCost;
				this.txSale.Text=cost.Sale;
				this.txCost.Text=cost.Cost;
				// An empty stored date stays empty; otherwise it is reformatted to yyyy-MM-dd.
				txStatDate.Text=(cost.StatDate==""?"":DateTime.Parse(cost.StatDate).ToString("yyyy-MM-dd"));
				txSaleTime.Text=(cost.SaleTime==""?"":DateTime.Parse(cost.SaleTime).ToString("yyyy-MM-dd"));
				txStatMan.Text=cost.StatMan;
				txMemo.Text=cost.Memo;
			}
			else
			{
				txStatMan.Text=Session["EmpName"].ToString();
			}
			IsPower();
		}
	}

	/// <summary>
	/// 分页设置
	/// </summary>
	private void PageBind()
	{
		int pages=1; 

		// GetPages returns the rows for the current page and reports the page count through pages.
		KProcPage1.ConnDs=cost.GetPages(KProcPage1.CurrentPageIndex,out pages);
		
		KProcPage1.Pages=pages;      
		KProcPage1.ControlToPaginate="KDataGrid1";
		KDataGrid1.TotalField="AllMoney";
		KProcPage1.BindPager();

	}

	private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
	{
		string KeyValue=e.Item.Cells[0].Text;
		string pno=e.Item.Cells[1].Text;
		string Status=e.Item.Cells[8].Text;

			
		// ItemIndex is -1 for header and footer rows, and rows whose key equals HideText are also
		// skipped.
		if (e.Item.ItemIndex!=-1 && KeyValue!=KDataGrid1.HideText)
		{
			Label lblTemp=(Label)e.Item.FindControl("lblStatus");
			// Status "0" is shown in red as not reviewed; any other value is shown in blue as
			// reviewed.
			if(Status=="0")
			{
				lblTemp.Text="未审核";
				lblTemp.ForeColor=Color.Red;				
			}
			else
			{
				lblTemp.Text="已审核";
				lblTemp.ForeColor=Color.Blue;
			}	
			//鼠标移动脚本
			e.Item.Attributes.Add("onClick","OnGridFoucsClick(this);");
		}
	}

	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		KProcPage1.CurrentPageIndex=e.NewPageIndex;
		// Reuses the filter saved by the last search; without one, it falls back to the unfiltered
		// list.
		if(ViewState["Wheres"]!=null)
		{
			int pages=1;
			KProcPage1.ConnDs=cost.GetSerchPages(ViewState["Wheres"].ToString(), KProcPage1.CurrentPageIndex, out pages);
			KProcPage1.Pages=pages;
			KProcPage1.BindPager();
		}
		else
		{
			PageBind();
		}
	}

	private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		string Wheres="";
		if(txSheetNo.Text!="")
		{
			// The sheet number is matched as a prefix, and single quotes are doubled so they stay
			// inside the SQL literal.
			Wheres=Wheres+"AND SheetNo LIKE '"+this.txSheetNo.Text.Replace("'","''")+"%'";
		}
		if(this.txPNO.Text!="")
		{
			Wheres=Wheres+"AND pNo = '"+this.txPNO.Text.Replace("'","''")+"'";
		}
		// Value "1" selects Status 0, "2" selects Status 1, and anything else selects Status >= 0,
		// so the fragment always ends with a status condition.
		if(ddlStatus.SelectedValue=="1")
		{
			Wheres=Wheres+"AND Status = 0";
		}
			//已审核
		else if(ddlStatus.SelectedValue=="2")
		{
			Wheres=Wheres+"AND Status = 1";
		}
		else
		{
			Wheres=Wheres+"AND Status >= 0";
		}

		int pages=1;

		ViewState["Wheres"]=Wheres;

		//查询结果保存到KDataGrid1和KProcPage1
		KProcPage1.CurrentPageIndex=1;
		KProcPage1.ConnDs=cost.GetSerchPages(Wheres, KProcPage1.CurrentPageIndex, out pages);
		KProcPage1.Pages=pages;
		KProcPage1.BindPager();

	}
}
