/*
 * Runs a sales payment statistics job over a date range, optionally narrowed by salesperson and
 * area, and then shows the resulting report rows one page at a time. The job needs permission
 * 18008 "A". TSellPay.ReportList returns 0 for no data, -1 for failure and -2 for a range already
 * counted. Any other value is taken as the new report id, which is bound to the grid, wired to
 * printing and kept in lbReportID so paging can rebind the same report.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Com.Beldador.Storage;
using ZDClass;

public partial class Finance_SellReport : PageBase
{

	private void anpSellPay_PageChanged(object src, PageChangedEventArgs e)
	{
		anpSellPay.CurrentPageIndex = e.NewPageIndex;
		// Paging rereads the report id from the label; Convert.ToInt32 throws if it is empty or
		// not numeric.
		int ReportID = Convert.ToInt32(lbReportID.Text);
		this.DataBind(ReportID);
	}

	private void bnSerach_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// The server checks the right again, since the client-side block from ISPower can be
		// bypassed.
		if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,18008,"A",""))
		{
			Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
			return;
		}
		int EmpID = 0;
		int AreaID = 0;	
		// Blank ids stay 0; only the area id is checked before conversion.
		if(tbEmpID.Text!="")
			EmpID = Convert.ToInt32(tbEmpID.Text);
		if(tbAreaID.Text!="" && !int.TryParse(tbAreaID.Text.Trim(), out AreaID))
		{
			Response.Write("<script language=javascript>alert('请输入正确的地区编号！');</script>");
			return;
		}
		string StartDate,EndDate,CreateTaker;
		int intReturnCode;
		string PrompStr;

		StartDate= this.dpStartDate.Date.ToString("yyyy-MM-dd");
		EndDate = this.dpEndDate.Date.ToString("yyyy-MM-dd");
		// 管理员 (administrator) is the creator name when the session has no EmpName.
		CreateTaker="管理员";
		if(base.Session["EmpName"]!=null)
			CreateTaker=base.Session["EmpName"].ToString();

		Com.Beldador.Storage.TSellPay mySellPay = new Com.Beldador.Storage.TSellPay();
		intReturnCode = mySellPay.ReportList(EmpID,AreaID,StartDate,EndDate,CreateTaker);
		switch(intReturnCode)
		{
			case 0:
				base.Response.Write("<script language=javascript>alert('对不起！没有统计的相关数据！');</script>");
				break;
			case -1:
				Response.Write("<script language=javascript>alert('[错误信息]统计失败！');</script>");
				break;
			// Later checks override earlier ones, so with both salesperson and area given, the
			// combined message is shown.
			case -2:
				 PrompStr="[错误信息]该时间段的数据已经进行了统计！";
				
				if(tbAreaID.Text!="")
					PrompStr="[错误信息]该地区、该时间段的数据已经进行了统计！";

				if(tbEmpID.Text!="")
					PrompStr="[错误信息]该业务员、该时间段的数据已经进行了统计！";

				if(tbAreaID.Text!="" && tbEmpID.Text!="")  
					PrompStr="[错误信息]该地区、该业务员、该时间段的数据已经进行了统计！";

				 Response.Write("<script language=javascript>alert(\""+PrompStr+"\");</script>");
				break;
			// Any other return value, negative or positive, is treated as a report id.
			default:
				this.DataBind(intReturnCode);
				this.lbReportID.Text=intReturnCode.ToString();
				this.btnPrint.Visible=true;
				this.btnPrint.Attributes.Add("onclick","ReportPrint('"+intReturnCode+"');return false;");
				break;
		}
	}
	 private string WhereStr="";
	
	/// <summary>
	/// Uses the pager's current page and size, and receives the total record count through the ref
	/// parameter.
	/// </summary>
	private void DataBind(int ReportID)
	{
		int RecourdCount=0;
		int CurrentIndex = 1;
		this.WhereStr=" and ReportID="+ReportID;
		Com.Beldador.Storage.TSellPay myStore = new Com.Beldador.Storage.TSellPay();
		this.anpSellPay.PageSize=Com.Beldador.Storage.TGlobal.PAGESIZE;
		System.Data.DataSet ds =myStore.GetReportList(this.WhereStr,this.anpSellPay.CurrentPageIndex,this.anpSellPay.PageSize,ref RecourdCount,ref CurrentIndex);
		this.dgSell.DataSource = ds;
		this.dgSell.DataBind();
		this.anpSellPay.RecordCount=RecourdCount;
		this.anpSellPay.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", this.anpSellPay.CurrentPageIndex, this.anpSellPay.PageCount,this.anpSellPay.RecordCount,this.anpSellPay.PageSize);
	}

	private void InitializeComponent()
	{    
		this.bnSerach.Click += new System.Web.UI.ImageClickEventHandler(this.bnSerach_Click);
		this.anpSellPay.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpSellPay_PageChanged);

	}
	#region 权限检测
	/// <summary>
	/// Without the right, the search button's click only alerts and returns false, so no postback
	/// happens.
	/// </summary>
	private void ISPower()
	{
		if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,18008,"A",""))
		{
			this.bnSerach.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
		}
	}
	#endregion
	#region Load事件
	protected override void OnInit(EventArgs e)
	{
		InitializeComponent();
		base.OnInit(e);
	}
	private void Page_Load(object sender, System.EventArgs e)
	{
		if(!this.IsPostBack)
		{
			// ISPower runs next; for a user without the right, its onclick replaces this confirm,
			// because adding the same attribute key overwrites it.
			this.bnSerach.Attributes.Add("onclick","return confirm('确定要进行统计吗？');");
			btnClose.Attributes.Add("onclick","window.close();");
			this.ISPower();
		}
	}
	#endregion
	#region 设置统计名称
	/// <summary>
	/// A non-empty name is returned as is. Otherwise, a row with EmpID is labelled 小计 (subtotal) in
	/// blue, and a row without one is labelled 合计 (total) in red.
	/// </summary>
	public string SetName(string Name,string EmpID,string AreaID)
	{
		if(Name!="")
			return Name;
		
		if(EmpID!="")
			return "<font color='DodgerBlue'>小计</font>";
		

		 return "<font color=red>合计</font>";
	}
	#endregion
}
