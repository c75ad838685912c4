using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IXRIRA.WebComponents;
using ZDClass;
using Com.Beldador.Storage;
namespace WebApplication2
{
	#region 标准成本卡浏览
	/// <summary>
	/// PdCostOfProductView 的摘要说明。
	/// </summary>
	public class Produce_PdCostOfProductView : PageBase
	{
		#region 定义控件
		protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txDbClick;
		protected System.Web.UI.HtmlControls.HtmlImage btnAdd;
		protected System.Web.UI.WebControls.Label labSheetName;
		protected System.Web.UI.WebControls.TextBox txSheetNo;
		protected System.Web.UI.WebControls.TextBox txPNO;
		protected IXRIRA.WebComponents.kCalendar txSTime;
		protected IXRIRA.WebComponents.kCalendar txETime;
		protected System.Web.UI.WebControls.ImageButton btnSerch;
		protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
		protected IXRIRA.WebComponents.kProcPage KProcPage1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion
		TPdCostOfProduct cost = new TPdCostOfProduct();
		public static string SelWhere="";

		#region 页面函数
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				labSheetName.Text = TGlobal.Name_PdCostOfProduct1;
				KProcPage1.CurrentPageIndex = 1;
				PageBind();
				IsPower();
			}
			if(txDbClick.Value =="1")
			{
				PageBind();
				txDbClick.Value="";
			}
		}
		private void PageBind()
		{
			int Pages=1;
			KProcPage1.ConnDs = cost.GetCostPages(ViewState["SelWhere"] as string ?? "",KProcPage1.CurrentPageIndex, out Pages);
			TPdCostOfProduct.Dsprint=KProcPage1.ConnDs;
			KProcPage1.Pages = Pages;
			KProcPage1.ControlToPaginate="KDataGrid1";
			KDataGrid1.TotalField = "CostMaterial,PayPerson,MakePay,CostTotal,SaleTotal,SaleBenifit";
			KProcPage1.BindPager();
		}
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSerch_Click);
			this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
			this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

		}
		#endregion

		#region 查询
		private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string WhereStr="";
			if(txSheetNo.Text != "")
				WhereStr += "AND SheetNo LIKE '"+txSheetNo.Text.Replace("'","''")+"%'";
			if(txPNO.Text !="")
				WhereStr +="AND PNO = '"+txPNO.Text.Replace("'","''")+"'";
			if(txSTime.Text != "" && txETime.Text != "")
				WhereStr += "AND SaleTime between '" +txSTime.Text.Replace("'","''")+ "' and '" +txETime.Text.Replace("'","''")+ "'";
			SelWhere = WhereStr;
			ViewState["SelWhere"] = WhereStr;
			KProcPage1.CurrentPageIndex = 1;
			PageBind();
		}
		#endregion
		#region 绑定Grid
		private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string hideText = e.Item.Cells[0].Text;
			string ID = e.Item.Cells[1].Text;
			if(e.Item.ItemIndex != -1 && hideText !=KDataGrid1.HideText ) 
			{
				e.Item.Attributes.Add("onClick","OnGridFoucsClick(this);");
				e.Item.Attributes.Add("onDblClick","OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdCostOfProductEdit.aspx?SheetID="+ID+"',900,600,'txDbClick');");
			}
		}
		private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
		{
			KProcPage1.CurrentPageIndex = e.NewPageIndex;//获得新页数
			PageBind();
		}
		#endregion
		#region 操作权限
		private void IsPower()
		{
			//增加
			if(!TGlobal.HaveRight(this.Page,22007,"A",""))
				btnAdd.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
		}
		#endregion
	}
	#endregion

}
