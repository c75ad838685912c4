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
	#region 领料情况汇总
	/// <summary>
	/// GetMaterialStat 的摘要说明。
	/// </summary>
	public class Produce_GetMaterialStat : PageBase
	{
		#region 定义控件
		protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp,txDbClick;
		protected System.Web.UI.WebControls.Label labSheetName;
		protected System.Web.UI.WebControls.TextBox txSheetNo;
		protected System.Web.UI.WebControls.TextBox txpNo;
		protected System.Web.UI.WebControls.TextBox txClassName;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectClass;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txClassID;
		protected System.Web.UI.WebControls.DropDownList ddlOutType;
		protected kCalendar kcCheckData1;
		protected kCalendar kcCheckData2;
		protected System.Web.UI.WebControls.ImageButton SearchImageButton;
		protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion
		TGetMaterial gm = new TGetMaterial();

		#region 页面函数
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				///总表函数
				KDataGrid1.ConnDs = gm.MaterialStat("");
				TGetMaterial.DsprintStat=KDataGrid1.ConnDs;
				KDataGrid1.TotalField = "OutNums,AllMoney";
				KDataGrid1.BindGrid();
			}
		}

		#endregion
		#region 定义相关操作函数
		private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string ID=e.Item.Cells[0].Text;
			string GoodsType = e.Item.Cells[11].Text;
			if(e.Item.ItemIndex != -1 && ID !=KDataGrid1.HideText) 
			{
				System.Web.UI.WebControls.Label lblGoodsType;//出库类型
				lblGoodsType=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblGoodsType");
				lblGoodsType.Text=TGlobal.GoodsTypeName(Int32.Parse(GoodsType));
			}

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
			this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
			this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);

		}
		#endregion
		//搜索按扭
		private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string SelWhere="";
			if(txSheetNo.Text != "")
				SelWhere +=" and BillNo='"+txSheetNo.Text.Replace("'","''")+"'";
			if(txpNo.Text != "")
				SelWhere +=" and pNo='"+txpNo.Text.Replace("'","''")+"'";
			int classID;
			if(txClassID.Value != "" && int.TryParse(txClassID.Value, out classID))
				SelWhere +=" and ClassID="+classID;
			if(ddlOutType.SelectedValue != "全部")
				SelWhere += " and TakeOutType="+ddlOutType.SelectedValue;
			if(kcCheckData1.Text !="" && kcCheckData2.Text!="")
				SelWhere += " and CheckTime between '"+kcCheckData1.Text.Replace("'","''")+"' and '"+kcCheckData2.Text.Replace("'","''")+"'";
			///总表
			KDataGrid1.ConnDs = gm.MaterialStat(SelWhere);
			TGetMaterial.DsprintStat=KDataGrid1.ConnDs;
			KDataGrid1.TotalField = "OutNums,AllMoney";
			KDataGrid1.BindGrid();
		}
	}
	#endregion

}
