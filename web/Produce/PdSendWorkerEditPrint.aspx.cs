/*
 * Prints one worker-dispatch sheet identified by the SheetID query value. pw loads the master
 * record, and the header text fields and a barcode image of the sheet number are filled from it.
 * pwd supplies the detail rows, whose Number and Moneys columns are totalled. Without a SheetID,
 * nothing beyond the page's static markup is filled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;
using Com.Beldador.Storage;
using ZDClass;

public partial class Produce_PdSendWorkerEditPrint : PageBase
{
	/// <summary>
	/// Holds the master record once DataList has loaded it; its getters are read after that call.
	/// </summary>
	Com.Beldador.Storage.TPdSendWorker pw = new Com.Beldador.Storage.TPdSendWorker();
	/// <summary>
	/// Used only to fetch the detail rows for the grid.
	/// </summary>
	Com.Beldador.Storage.TPdSendWorkerDetail pwd = new Com.Beldador.Storage.TPdSendWorkerDetail();

	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!IsPostBack) 
		{
			// Kept in a field so the id is at hand for both the master and the detail lookups.
			txSheetID.Value = Request.QueryString["SheetID"];
			if( txSheetID.Value != null && txSheetID.Value != "")
			{
                //设置单据名称
		        labSheetName.Text=Com.Beldador.Storage.TGlobal.Name_PdSendWorker;

				//联系电话
				lblPhone.Text = "联系电话：" + Database.COMPANYPHONE;
				//绑定公司名称
				lblCompanyName.Text = lblCompanyName.Text + Database.COMPANYNAME;
				//绑定打印时间
				lblPrintTime.Text = lblPrintTime.Text + System.DateTime.Now.ToString();

				// Must run first: it fills the pw properties read below. Each date is shown as
				// yyyy-MM-dd, or left blank when the stored string is empty; any other text goes
				// through DateTime.Parse.
				pw.DataList(txSheetID.Value);//获得主表记录

				//单据编号
				txSheetNo.Value = pw.SheetNo;
				//单据条码
				imgBarCard.Src="../BarCard.aspx?Card="+pw.SheetNo;
			
				//即期计划单编号
				txPlanNo.Text = pw.GetPlanSheetNo();
				//领料单位
				txDeptName.Text = pw.GetDeptName();
				//产品品名
				txPdClassName.Text = pw.GetClassName();
				//开始时间
				txStartTime.Text = pw.StartTime == "" ? "" : System.DateTime.Parse(pw.StartTime).ToString("yyyy-MM-dd");
				//完结时间
				txEndTime.Text = pw.FinishTime == "" ? "" : System.DateTime.Parse(pw.FinishTime).ToString("yyyy-MM-dd");
				//工票号
				txPNO.Text = pw.PNO;
				//发出金额
				txToMoney.Text = pw.TotalMoney;
				//备注
				txMemo.Text = pw.Memo;
				//主管
				txSupperMan.Text = pw.SuperPerson;
				//审核人
				txCheckPerson.Text = pw.CheckPerson;
				//制单人
				txWritePerson.Text = pw.TablePerson;
				//审核日期
				txCheckTime.Text = pw.CheckDate == "" ? "" : System.DateTime.Parse(pw.CheckDate).ToString("yyyy-MM-dd");
				//制单日期
				txWriteTime.Text = pw.RecordTime == "" ? "" : System.DateTime.Parse(pw.RecordTime).ToString("yyyy-MM-dd");
				//质检编号
				txQcNo.Text = pw.GetQcSheetNo();


				//显示网格
				KDataGrid1.ConnDs=pwd.GetDetailPages(txSheetID.Value);
				// Both detail columns are summed into the grid's total row.
				KDataGrid1.TotalField="Number,Moneys";	//设置需要合计的列
				KDataGrid1.BindGrid();

			}
		} 
		
	}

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

	}
	#endregion
}
