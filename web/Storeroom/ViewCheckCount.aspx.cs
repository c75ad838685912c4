/*
 * Shows one check table read-only. On first request Page_Load reads CheckTableID from the query
 * string and passes it to _BindData. That method loads a TCheck, copies its header fields into the
 * page's controls along with names looked up through TEmployee, TDept and TStoreHouse, and binds
 * the ViewCheckCount rows to the grid.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Storeroom_ViewCheckCount : PageBase
{
	
	#region 用户自定义函数
	#region 显示盘点表
	/// <summary>
	/// 显示盘点表
	/// </summary>
	/// <param name="pCheckTableID"></param>
	private void _BindData(int pCheckTableID)
	{
		TCheck _CheckTable=new TCheck(pCheckTableID);
		
		lblGoodsTypeName.Text=TGlobal.GoodsTypeName(_CheckTable.GoodsType);
		txCheckDate.Text =_CheckTable.CheckTime.ToShortDateString();
		txBeginDate.Text=_CheckTable.BeginDate.ToShortDateString();
		txEndDate.Text=_CheckTable.EndDate.ToShortDateString();
		txBillNO.Text=_CheckTable.NO;
		txMakeBillEmp.Text=_CheckTable.WriteMan;
		txStorer.Text=_CheckTable.Storer;
		// The checking employee is loaded once and used twice: for the name, and for the
		// department ID whose full name is shown.
		TEmployee _CheckEmp=new TEmployee(_CheckTable.CheckEmpID);
		txCheckEmpName.Text=_CheckEmp.Name;
		txDeptName.Text=new TDept(_CheckEmp.DeptID).GetFullName();
		txStoreroomName.Text=new TStoreHouse(_CheckTable.StoreHouseID).HouseFullName;
		txCheckMan.Text = _CheckTable.AuditingMan;
		lblTitle.Text = _CheckTable.Title;
		//dg绑定
		dgCheckCount.DataSource = _CheckTable.ViewCheckCount();
		dgCheckCount.DataBind();
	}
	#endregion
	#endregion
	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		//
		// ASP.NET Web 窗体设计器所必需的。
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

	}
	#endregion

	#region 页面设置
	private void Page_Load(object sender, System.EventArgs e)
	{
		if(!IsPostBack)
		{
			this.btnClose.Attributes.Add("OnClick","self.close();");
			
			// CheckTableID must be present and hold an integer, or ToString or int.Parse throws
			// before anything is bound.
			string strCheckTableID=this.Request.QueryString["CheckTableID"].ToString();
			this._BindData(int.Parse(strCheckTableID));
		}
	}
	#endregion	
}
