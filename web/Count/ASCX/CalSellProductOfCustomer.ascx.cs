/*
 * Shows sales totals per customer for a date range within the company held in Session["CompID"].
 * Results can be narrowed by department, customer and product IDs. Page_Load restores the page
 * index kept in ViewState and calls MultiPageList, which runs the stored procedure, binds the
 * grid, sets the pager counts and refills the DataSet kept in ViewState for ExportData. The pager
 * handler stores the new index before reloading, and the print button hands the current filters to
 * a separate print page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Security;
using System.IO;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
///		CalSellProductOfCustomer 的摘要说明。
/// </summary>
public class Count_ASCX_CalSellProductOfCustomer : UserControlBase
{
	protected xImageButton.MouseImage miPrint;
	protected xImageButton.MouseImage miClose;
	protected CustomControls.DatePicker DpStartDate;
	protected CustomControls.DatePicker DpEndDate;
	protected TextBox txProName;
	protected TextBox txCsrName;
	protected TextBox TextBox1;
	protected TextBox txDeptName;
	/// <summary>
	/// Holds the department ID text and is cleared when txDeptName is empty.
	/// </summary>
	protected TextBox txDeptID;
	protected ImageButton Imagebutton1;
	protected DataGrid dgProOfSell;
	protected Wuqi.Webdiyer.AspNetPager pager;
	/// <summary>
	/// Holds the product ID text and is cleared when txProName is empty.
	/// </summary>
	protected TextBox txProID;
	/// <summary>
	/// Holds the customer ID text paired with txCsrName.
	/// </summary>
	protected TextBox txCrsID;

	protected override void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		base.OnInit(e);

		// The permission check runs on every request before Page_Load; only the right code differs
		// from the area report.
		TGlobal.CheckRight(Page,17003,"Q","");
		this.miClose.Attributes.Add("onclick","window.close()");
	}
	private void Page_Load(object sender, System.EventArgs e)
	{
		if(!Page.IsPostBack)
		{
			// On first load only, the start date defaults to January 1 of the current year.
			DpStartDate.Date = System.DateTime.Parse(System.DateTime.Now.Year.ToString()+"-01-01");
		}
		string ScriptString;
		// Publishes the control's ClientID as the global JavaScript variable clientName,
		// registered once per page under a fixed key.
		ScriptString = "<script language='JavaScript' >\n clientName='" + this.ClientID + "';\n";
		ScriptString += "</script>\n";        
      
		Page.ClientScript.RegisterClientScriptBlock(Page.GetType(),"clientName",ScriptString);
		// 在此处放置用户代码以初始化页面
		if(ViewState["DataSet"] == null)		//结果集
			ViewState["DataSet"] = new DataSet();
		if(ViewState["CurrentPageIndex"]==null)
		{
			ViewState["CurrentPageIndex"]=0;
		}
		// The stored index drives the pager directly; the grid gets that value minus one, floored
		// at 0, for example stored 4 gives grid page 3.
		pager.CurrentPageIndex=int.Parse(ViewState["CurrentPageIndex"].ToString());
		dgProOfSell.CurrentPageIndex=Math.Max(0,int.Parse(ViewState["CurrentPageIndex"].ToString())-1);
		// Reloads on every request, including postbacks, before any event handler runs.
		MultiPageList();
	}

	#region Web 窗体设计器生成的代码
	
	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
    private void InitializeComponent()
	{    
		this.miPrint.Click += new ImageClickEventHandler(miPrint_Click);
	}
	#endregion

	private void btnSearch_Click(object sender, System.EventArgs e)
	{
	}

	/// <summary>
	/// 查询时初始化选择年份
	/// </summary>
	/// <param name="obj"></param>
	private void InitYear(DropDownList obj)
	{
		//初始化选择年份
		obj.Items.Clear();

		string SQLStr="select distinct year(selldate) AS YEAR from tDetailOfSell order by year(selldate) desc";

		// The years come from all sales rows; when there are none, the current year is the only
		// item.
		SqlDataReader sdr=DBClass.Query(SQLStr);
		if(sdr.HasRows)
		{
			while(sdr.Read())
			{
				obj.Items.Add(new ListItem(sdr["YEAR"].ToString(),sdr["YEAR"].ToString()));
			}
		}
		else
		{
			obj.Items.Add(new ListItem(System.DateTime.Now.Year.ToString(),System.DateTime.Now.Year.ToString()));
		}
		sdr.Close();
		// The shared DBClass connection is released after the reader is closed.
		DBClass.CloseConnection();
	}
	protected void MultiPageList()
	{
		// Uses a private connection for this query, which the finally block closes.
		SqlConnection conn = new SqlConnection(DBClass.getConnStr());
		conn.Open();

		SqlCommand cmd = new SqlCommand(TGlobal.GetDBFuncFullName("sp_CalSellProductOfCustomer"),conn);

		cmd.CommandType = CommandType.StoredProcedure; 

		try
		{
			
			// The dates are sent as culture-dependent short-date strings inside VarChar
			// parameters.
			cmd.Parameters.Add(new SqlParameter("@PstartDate",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,DpStartDate.Date.ToShortDateString()));
			cmd.Parameters.Add(new SqlParameter("@PendDate",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,DpEndDate.Date.ToShortDateString()));
			// The company ID is always sent and must be in the session as an integer. A missing or
			// non-numeric value throws inside the try and is only logged.
			cmd.Parameters.Add(new SqlParameter("@CompID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,int.Parse(Session["CompID"].ToString())));
			

			// Each name box that is empty clears its paired ID, so filters follow what the user
			// sees.
			if(this.txCsrName.Text.Equals(""))
			{
				this.txCrsID.Text="";
			}
			if(this.txProName.Text.Equals(""))
			{
				this.txProID.Text="";
			}
			if(this.txDeptName.Text.Equals(""))
			{
				this.txDeptID.Text="";
			}
			// Optional filters are added only when their ID text is present; int.Parse failures
			// end up in the catch below.
			if(!this.txDeptID.Text.Equals(""))
			{
				cmd.Parameters.Add(new SqlParameter("@PdeptID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,int.Parse(txDeptID.Text)));
			}
			if(!this.txCrsID.Text.Equals(""))
			{
				cmd.Parameters.Add(new SqlParameter("@PcustomerID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,int.Parse(this.txCrsID.Text)));
			}
			if(!this.txProID.Text.Equals(""))
			{
				cmd.Parameters.Add(new SqlParameter("@PproID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,int.Parse(this.txProID.Text)));
			}
			(ViewState["DataSet"] as DataSet).Clear();
            cmd.UpdatedRowSource = UpdateRowSource.None;

			SqlDataAdapter sda = new SqlDataAdapter();
			sda.SelectCommand=cmd;
			DataSet ds = new DataSet();
			// Two Fill calls run the procedure twice: the grid uses ds, and ExportData reads the
			// ViewState copy.
			sda.Fill(ds);

			sda.Fill(ViewState["DataSet"] as DataSet);

			pager.PageSize=TGlobal.PAGESIZE;
			// The record count is the number of rows in the full result, for example 45 rows at a
			// page size of 20 gives 3 pages.
			pager.RecordCount=ds.Tables[0].Rows.Count;

			dgProOfSell.PageSize=TGlobal.PAGESIZE;
			dgProOfSell.DataSource=ds.Tables[0];
			dgProOfSell.DataBind();

			// The pager's own values supply the page text.
			this.pager.CustomInfoText=string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条",this.pager.CurrentPageIndex,this.pager.PageCount,this.pager.RecordCount,this.pager.PageSize);

			ds.Dispose();

		}
		catch(Exception ex)
		{
			// Errors are logged by message and swallowed, leaving the grid as it was.
			TEProcess pro = new TEProcess(ex.Message);
			pro.SaveExceptionInfo();
		}
		finally
		{
			// The command and connection are disposed whether the query succeeded or not.
			cmd.Dispose();
			conn.Close();
			conn.Dispose();
		}
	}
	//分页代码
	protected void Pager_PageChanged_1(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
	{
		// Stored so the next Page_Load restores the same page; the grid index is one less than the
		// pager index.
		ViewState["CurrentPageIndex"]=e.NewPageIndex;
		pager.CurrentPageIndex = e.NewPageIndex;

		dgProOfSell.CurrentPageIndex=e.NewPageIndex-1;

		MultiPageList();
	}
	
	private void miPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// Names are URL-encoded with apostrophes turned into %27 so they cannot end the JavaScript
		// string literal; the IDs and dates are inserted as they are.
		Page.ClientScript.RegisterClientScriptBlock(Page.GetType(),"print","<script language='JavaScript' >\n" 
			+ "window.open('../BillPrint/CalSellProductOfCustomerPrint.aspx?StartDate="+this.DpStartDate.Date.ToShortDateString()
			+ "&EndDate="+this.DpEndDate.Date.ToShortDateString()
			+ "&ProName="+HttpUtility.UrlEncode(this.txProName.Text).Replace("'","%27")
			+ "&CsrName="+HttpUtility.UrlEncode(this.txCsrName.Text).Replace("'","%27")
			+ "&ProID="+this.txProID.Text
			+ "&CsrID="+this.txCrsID.Text+"','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');\n"
			+ "</script>\n");
	}

	#region 导出数据
	private void ExportData(string FileName)//导出数据
	{
		if(!Directory.Exists(Server.MapPath("/ExportReport"))) 
		{
			Directory.CreateDirectory(Server.MapPath("/ExportReport"));
		}

		// The file is created under /ExportReport at the site root in GB2312 and replaces any file
		// with the same name.
		StreamWriter objS = new StreamWriter(Server.MapPath("/ExportReport/"+FileName),false,System.Text.Encoding.GetEncoding("GB2312"));
		objS.WriteLine("客户编号,客户名称,销售量,销售金额");
		if(ViewState["DataSet"]!=null)
		{
			DataSet ds = ViewState["DataSet"] as DataSet;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Expects CustNo, shortName, sellnums and sellMoney columns in the first table of
				// the kept DataSet.
				objS.WriteLine(ds.Tables[0].Rows[i]["CustNo"]+","+ds.Tables[0].Rows[i]["shortName"]+","+ds.Tables[0].Rows[i]["sellnums"]+","+ds.Tables[0].Rows[i]["sellMoney"]);
			}
		}
		objS.Close();
		//下载导出文件
		Page.ClientScript.RegisterClientScriptBlock(Page.GetType(),"SAVE","<script language='JavaScript' >\n" 
			+ "window.open('../ASCX/downloadFile.asp?url=/ExportReport/"+FileName+"','','');\n" 
			+ "</script>\n");
	}


	#endregion

	private void IbExport_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
	}


}
