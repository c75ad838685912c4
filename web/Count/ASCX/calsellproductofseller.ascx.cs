/*
 * Lists sales totals per seller from tbillofsell, joined to employee and department, counting
 * bills with nonzero status and customer other than '零售'. Page_Load lists the session employee's
 * row on every request, and the search button resets paging and lists the chosen seller or
 * everyone. MultiPageList also stores grand totals of CountAllmoney and PayMoney in static fields,
 * and dgProOfSell_ItemDataBound divides row values by them to show percentage shares. Print opens
 * a print page, passing dates, customer and seller in the query string.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
///		calsellproductofseller 的摘要说明。
/// </summary>
public class Count_ASCX_calsellproductofseller : UserControlBase
{
	#region 类的共用变量
	/// <summary>
	/// Static, so these totals persist between requests and are shared by every instance of this
	/// control in the application.
	/// </summary>
	private static double sumAllmoney = 0; 
	private static double sumPaymoney = 0; 
	#endregion
	protected xImageButton.MouseImage miPrint;
	protected xImageButton.MouseImage miClose;
	protected CustomControls.DatePicker DpStartDate;
	protected CustomControls.DatePicker DpEndDate;
	protected System.Web.UI.WebControls.TextBox txCsrName;
	protected System.Web.UI.WebControls.DropDownList ddlSellerID;
	protected System.Web.UI.WebControls.TextBox txDeptID;
	protected System.Web.UI.WebControls.TextBox txDeptName;
	protected System.Web.UI.WebControls.ImageButton btnSearch;
	protected System.Web.UI.WebControls.DataGrid dgProOfSell;
	protected Wuqi.Webdiyer.AspNetPager pager;
	protected System.Web.UI.WebControls.TextBox txProID;
	protected System.Web.UI.WebControls.TextBox txProClassID;
	protected System.Web.UI.WebControls.TextBox txCrsID;

	private void btnSearch_Click(object sender, System.EventArgs e)
	{
	}
	private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
        // A new search starts both pager and grid at index 0, stored in ViewState so Page_Load
        // restores it.
        this.ViewState["CurrentPageIndex"] = 0;
        pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());
        dgProOfSell.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());

		// "0" is the "--所有--" item OnInit inserts and means no seller filter; otherwise " and
		// sellerid=N" narrows the list.
		if(this.ddlSellerID.SelectedValue != "0")
		{
            MultiPageList(" and sellerid=" + ddlSellerID.SelectedValue);
		}
		else
		{
            MultiPageList("");
		}
	}
	/*
	 *导出文件
	 */
	void ExportData(string FileName)
	{
		if(!System.IO.Directory.Exists(Server.MapPath("/ExportReport")))
		{
			System.IO.Directory.CreateDirectory(Server.MapPath("/ExportReport"));
		}
		System.IO.StreamWriter f=new System.IO.StreamWriter(Server.MapPath("/ExportReport/"+FileName),false, System.Text.Encoding.GetEncoding("GB2312"));
		// One line per row of the ViewState DataSet with empNo, empName and sellMoney; an existing
		// file is overwritten.
		f.WriteLine("员工编号,员工名称,销售金额");
		if(this.ViewState["DataSet"]!=null)
		{
			DataSet DataObj=this.ViewState["DataSet"] as DataSet;
			for (int i = 0; i < DataObj.Tables[0].Rows.Count; i++)
			{
				f.WriteLine(DataObj.Tables[0].Rows[i]["empNo"]+","+
					DataObj.Tables[0].Rows[i]["empName"]+","+
					DataObj.Tables[0].Rows[i]["sellMoney"]);
			}
		}
		f.Close();
		// The file is opened through downloadFile.asp with its server path as the url parameter.
		this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"SAVE","<script language='JavaScript' >\n"+
			"window.open('../ASCX/downloadFile.asp?url=/ExportReport/"+FileName+"','','');\n"+
			"</script>\n");
	}
	private void IbExport_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{}
	

	#region Web 窗体设计器生成的代码
	private void InitializeComponent()
	{
		this.miPrint.Click += new System.Web.UI.ImageClickEventHandler(this.miPrint_Click);
		btnSearch.Click += new ImageClickEventHandler(btnSearch_Click);
		this.dgProOfSell.ItemDataBound+=new DataGridItemEventHandler(dgProOfSell_ItemDataBound);
	}

	private void InitYear(DropDownList obj)
	{
		obj.Items.Clear();
		// Fills a list with each distinct year of selldate, newest first, falling back to the
		// current year when there are no rows.
		string sql="select distinct year(selldate) AS YEAR from tDetailOfSell order by year(selldate) desc";
		SqlDataReader dr=DBClass.Query(sql);	  
		if(dr.HasRows)
		{
			while(dr.Read()) 
			{
				obj.Items.Add(new ListItem(dr["YEAR"].ToString(),dr["YEAR"].ToString()));
			}  
		}
		else
		{
			obj.Items.Add(new ListItem(System.DateTime.Now.Year.ToString(),System.DateTime.Now.Year.ToString()));
		}
		dr.Close();
		DBClass.CloseConnection();
	}

	private void miPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// Text values are URL-encoded and single quotes replaced with %27 so they stay inside the
		// script's quoted URL; dates are passed as short date strings.
		this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"print","<script language='JavaScript' >"+
			"\nwindow.open('../BillPrint/CalSellProductOfSellerPrint.aspx?StartDate="+
			this.DpStartDate.Date.ToShortDateString()+"&EndDate="+this.DpEndDate.Date.ToShortDateString()+
			"&CsrID="+HttpUtility.UrlEncode(this.txCrsID.Text).Replace("'","%27")+"&CsrName="+HttpUtility.UrlEncode(this.txCsrName.Text).Replace("'","%27")+"&SellerID="+HttpUtility.UrlEncode(this.ddlSellerID.SelectedValue).Replace("'","%27")+
			"','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');\n</script>\n");
	} 
	
	protected void MultiPageList(string  id)
	{
	  DataSet tempDS;
	  // The inner query sums both amounts per seller; the id argument is appended as given, so it
	  // must be empty or a complete " and ..." condition.
	  tempDS=ZDClass.Database.dataSetQuery("select te.empNo,tb.*,te.empname,td.DeptName from (select sellerid,sum(countallmoney) allmoney,sum(paymoney) paymoney from tbillofsell where status!=0 and customername<>'零售' group by sellerid) tb,tEmployee te,tDepartment td where te.empid=tb.sellerid and td.deptid=te.deptid "+id);
		this.dgProOfSell.DataSource=tempDS;
		this.dgProOfSell.DataBind();

		this.pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条" 
			, pager.CurrentPageIndex
			, pager.PageCount
			, pager.RecordCount
			, pager.PageSize);

		// isnull turns an empty match into 0, so double.Parse gets "0" rather than an empty value.
		sumAllmoney = double.Parse(ZDClass.Database.QueryScalar("select  isnull(sum(CountAllmoney),0) from tbillofsell where status!=0 and customername<>'零售'"));
		sumPaymoney = double.Parse(ZDClass.Database.QueryScalar("select  isnull(sum(PayMoney),0) from tbillofsell where status!=0 and customername<>'零售'"));//刷新数据.
	}

	#endregion
	
	protected override void OnInit(EventArgs e)
	{
		InitializeComponent();
		base.OnInit(e);
		//初始化员工下拉列表框
		TBillOfSell objTBillOfSell=new TBillOfSell();
		this.ddlSellerID.DataSource=objTBillOfSell.GetSellerID();
		this.ddlSellerID.DataBind();
		ListItem list = new ListItem("--所有--", "0");
		ddlSellerID.Items.Insert(0, list);
		TGlobal.CheckRight(this.Page, 17004, "Q", "");
		miClose.Attributes.Add("onclick","window.close()");
	}

	private void Page_Load(object sender, System.EventArgs e)
	{
		if(!this.Page.IsPostBack)
		{				
			// On first load the start date defaults to January 1 of the current year.
			DpStartDate.Date = DateTime.Parse(DateTime.Now.Year.ToString() + "-01-01");//默认是当年的第一天
		}
        if (this.ViewState["DataSet"] == null)
        {
            this.ViewState["DataSet"] = new DataSet();
        }
		string CsrIDScript="<script language='JavaScript' >\n clientName='"+this.ClientID+"';\n</script>\n";
		this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"clientName",CsrIDScript);

        if (this.ViewState["CurrentPageIndex"] == null)
        {
            this.ViewState["CurrentPageIndex"] = 0;
        }
        // The page index saved in ViewState is restored to pager and grid on every request.
        pager.CurrentPageIndex=int.Parse(this.ViewState["CurrentPageIndex"].ToString());
        dgProOfSell.CurrentPageIndex=int.Parse(this.ViewState["CurrentPageIndex"].ToString());

	    // Each request lists the figures filtered by the employee ID kept in session.
	    MultiPageList(" and sellerid="+Session["EmpID"].ToString());
	}


 protected void Pager_PageChanged_1(Object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
 {
    this.ViewState["CurrentPageIndex"]= e.NewPageIndex;
    pager.CurrentPageIndex = e.NewPageIndex;
    // The pager numbers pages from 1 and the grid from 0, so the grid gets NewPageIndex minus 1.
    dgProOfSell.CurrentPageIndex = e.NewPageIndex-1;
  }

	private void dgProOfSell_ItemDataBound(Object sender,DataGridItemEventArgs e)
	{
   // Header, footer and pager items have ItemIndex -1 and are left as they are.
   if(e.Item.ItemIndex == -1)
     return;

		// Cell 3 is divided by sumAllmoney and cell 4 by sumPaymoney: a value of 250 with a total
		// of 1000 shows "250 占总额的 25%".
		e.Item.Cells[3].Text = e.Item.Cells[3].Text+" 占总额的 "+double.Parse(e.Item.Cells[3].Text)*100/sumAllmoney+"%";
		e.Item.Cells[4].Text = e.Item.Cells[4].Text+" 占总额的 "+double.Parse(e.Item.Cells[4].Text)*100/sumPaymoney+"%";
	}

	protected System.Web.Profile.DefaultProfile Profile { 
		get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
	}
	protected System.Web.HttpApplication ApplicationInstance { 
		get { return this.Context.ApplicationInstance; }
	}
}
