/*
 * Builds and shows a check-in sales report. Without a ReportID in the query string, a search runs
 * a stored procedure for a date range and product class, then takes the newest report row. With a
 * ReportID, LoadHistoryData reloads an existing report's header fields instead. Both paths end in
 * ListDate, which fills the sales grid from TCalCheckinReportData and the relation grid from
 * tCustomerRelation for one report ID, and keeps the sales DataSet in ViewState. The export
 * handler writes that ViewState DataSet to a GB2312 CSV under /ExportReport, and the delete
 * handler removes the report's rows from all three tables.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using System.IO;

/// <summary>
///		NewCheckinReport 的摘要说明。
/// </summary>
public class Count_ASCX_NewCheckinReport : UserControlBase
{
	protected xImageButton.MouseImage miPrint;
	protected xImageButton.MouseImage miDel;
	protected xImageButton.MouseImage miBtn;
	protected System.Web.UI.WebControls.TextBox txProClassName;
	protected System.Web.UI.WebControls.TextBox Textbox1;
	protected System.Web.UI.WebControls.TextBox txProClassID;
	protected CustomControls.DatePicker dpBeginDate;
	protected CustomControls.DatePicker dpEndDate;
	protected System.Web.UI.WebControls.Button btnSetRelation;
	protected System.Web.UI.WebControls.Button btnSearch;
	protected System.Web.UI.WebControls.DataGrid dgProOfSell;
	protected System.Web.UI.WebControls.TextBox txProID;
	protected System.Web.UI.WebControls.TextBox txRelationSign;
	protected System.Web.UI.WebControls.DataGrid dgRelationList;
	protected System.Web.UI.WebControls.TextBox txCheckinReportID;
	protected System.Web.UI.WebControls.TextBox SetRelation;

	protected System.Web.Profile.DefaultProfile Profile { 
		get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
	}
	protected System.Web.HttpApplication ApplicationInstance { 
		get { return this.Context.ApplicationInstance; }
	}

	private void btnSearch_Click(object sender, System.EventArgs e)//增加执行一个销售情况列表
	{
		// Without a ReportID a new report is computed here; with one, the report already shown by
		// LoadHistoryData is only listed again by its ID.
		if(Request.QueryString["ReportID"]==null)
		{
			//1、执行记录计算存储过程
            ArrayList spParams = new ArrayList();
            // Both dates go to the procedure as VarChar strings in the server culture's short date
            // format, not as date parameters.
            spParams.Add(new SqlParameter("@pBeginDate", SqlDbType.VarChar, 400, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Default, dpBeginDate.Date.ToShortDateString()));
            spParams.Add(new SqlParameter("@pEndDate", SqlDbType.VarChar, 400, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Default, dpEndDate.Date.ToShortDateString()));
            // int.Parse throws if txProClassID is empty or not a whole number, so the class ID
            // field must be filled before a search posts back.
            spParams.Add(new SqlParameter("@pProClassID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Default, int.Parse(txProClassID.Text)));
            DBClass.ProcedureNOQuery(Com.Beldador.Storage.TGlobal.GetDBFuncFullName("sp_CalCheckinProList"), ref spParams);
		

			btnSetRelation.Enabled=false;
			btnSearch.Enabled=false;
			// The report just produced is taken to be the row with the highest CheckinReportID;
			// its ID then drives ListDate and later deletes.
			txCheckinReportID.Text = DBClass.QueryScalar("select CheckinReportID from tCheckinReport order by CheckinReportID Desc");
		}
		ListDate(txCheckinReportID.Text);
	}

	/// <summary>
	/// 导出数据到csv文件
	/// </summary>
	/// <param name="FileName">文件名称</param>
	void ExportData(string FileName)
	{
		if(!Directory.Exists(Server.MapPath("/ExportReport"))) 
		{
			Directory.CreateDirectory(Server.MapPath("/ExportReport"));
		}
		// Passing false overwrites any earlier file of the same name; GB2312 is used so the
		// Chinese header and values are written in that encoding.
		StreamWriter f=new StreamWriter(Server.MapPath("/ExportReport/"+FileName),false,System.Text.Encoding.GetEncoding("GB2312"));
		
		//写内容
		f.WriteLine("业务代表,订货日期,客户名称,产品名称,数量,单价,金额,生产批号");
		// Rows come from the DataSet that ListDate stored in ViewState, so the file holds the
		// report listed last, one line per row in the header's column order.
		if(this.ViewState["DataSet"]!=null)
		{
			DataSet DataObj=this.ViewState["DataSet"] as DataSet;
			for (int i = 0; i < DataObj.Tables[0].Rows.Count; i++)
			{
				f.WriteLine(DataObj.Tables[0].Rows[i]["SellerName"]+","+
					DataObj.Tables[0].Rows[i]["CheckInDate"]+","+
					DataObj.Tables[0].Rows[i]["CustomerName"]+","+
					DataObj.Tables[0].Rows[i]["GoodsName"]+","+
					DataObj.Tables[0].Rows[i]["BuyNums"]+","+
					DataObj.Tables[0].Rows[i]["BuyPrice"]+","+
					DataObj.Tables[0].Rows[i]["BuyMoney"]+","+
					DataObj.Tables[0].Rows[i]["BatchNO"]);
			}
		}
		f.Close();
		// The script opens the written file by a path relative to the page, so the browser fetches
		// it straight from /ExportReport.
		this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"SAVE","<script language='JavaScript' >\n"+
			"window.open('../ExportReport/"+FileName+"','','');\n"+
			"</script>\n");
	}
	private void IbExport_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{}

	#region Web 窗体设计器生成的代码
	protected override void OnInit(EventArgs e)
	{
		// setCustomerRelation() runs in the browser and the return false stops a postback;
		// btnSearch posts back only when searchReport() returns true.
		btnSetRelation.Attributes.Add("onclick","setCustomerRelation();return false;");
		btnSearch.Attributes.Add("onclick","return searchReport();");
		// The right check for code 17006 with "Q" runs before any handlers are wired.
		Com.Beldador.Storage.TGlobal.CheckRight(this.Page, 17006, "Q", "");
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		base.OnInit(e);
		this.miBtn.Attributes.Add("onclick","window.close()");
	}
	
	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
		miPrint.Click += new System.Web.UI.ImageClickEventHandler(this.MouseImage1_Click);
		miDel.Click += new System.Web.UI.ImageClickEventHandler(this.miDel_Click);
		btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
	}
	#endregion

	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		string CsrIDScript="<script language='JavaScript' >\n clientName='"+this.ClientID+"';\n</script>\n";
		this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"clientName",CsrIDScript);
		// Keeps a DataSet in ViewState on every request so ExportData always finds one, even
		// before a report is listed.
		if(this.ViewState["DataSet"] == null)
		{
			this.ViewState["DataSet"]=new DataSet();
		}
		LoadHistoryData();
	}

	/// <summary>
	/// 将编码转换为可安全拼入SQL语句的数字
	/// </summary>
	private static string ToSqlNumber(string value)
	{
		long number;
		// Text that is not a whole number within long range becomes the literal NULL: "12" gives
		// "12", while "" or "12a" gives "NULL", and a comparison with NULL matches no rows.
		return long.TryParse(value, out number) ? number.ToString() : "NULL";
	}

	private void ListDate(string CheckinReportID)
	{
		// The ID is normalized once here and used unchanged in both queries below.
		CheckinReportID = ToSqlNumber(CheckinReportID);
		string sql="select CalCheckinID,CheckinReportID,SellerName,convert(varchar(10),CheckInDate,120)CheckInDate,CustomerName,GoodsName,BuyNums,BuyPrice,BuyMoney,BatchNO from TCalCheckinReportData where CheckinReportID="+CheckinReportID;
		// Storing the result in ViewState makes it round-trip with the page, which is what
		// ExportData reads later.
		this.ViewState["DataSet"]=DBClass.dataSetQuery(sql);
		dgProOfSell.DataSource=this.ViewState["DataSet"] as DataSet;
		dgProOfSell.DataBind();
		// Customer names are produced by a database function whose full name GetDBFuncFullName
		// builds; the reader is bound, then closed along with the connection.
		SqlDataReader dr=DBClass.Query("select "+Com.Beldador.Storage.TGlobal.GetDBFuncFullName("fnGeCustomerName(RootCustomerID)")+
			"rootCustomerName,"+Com.Beldador.Storage.TGlobal.GetDBFuncFullName("fnGeCustomerName(SubCustomerID)")+
			"subCustomerName from tCustomerRelation where CheckinReportID="+CheckinReportID);
		dgRelationList.DataSource=dr;
		dgRelationList.DataBind();
		dr.Close();     
		DBClass.CloseConnection();
	}

	private void LoadHistoryData()
	{
		// A ReportID puts the control in view mode: search and relation buttons are disabled, and
		// delete and CSV export become visible.
		if(Request.QueryString["ReportID"]!=null)//装载历史数据
		{
			btnSetRelation.Enabled=false;
			btnSearch.Enabled=false;
			this.miDel.Visible=true;//查询形式统计报表时，删除图标可见
			this.miPrint.Visible=true;//查询形式统计报表是，生成CSV文件可见

			this.miDel.Attributes.Add("onclick","return delReport()");

			txCheckinReportID.Text=Request.QueryString["ReportID"].ToString();
			string sql="select CheckinDate,ProClassID,BeginDate,EndDate from tCheckinReport where CheckinReportID="+ToSqlNumber(txCheckinReportID.Text);
			SqlDataReader dr=DBClass.Query(sql);//根据报表编码读取报表结果
			if(dr.HasRows)
			{
				dr.Read();
				if(txProClassName.Text.Equals(""))
				{
					txProClassID.Text="0";
				}
				// A ProClassID of 0 means no specific class, so the name lookup in tBaseDataTree
				// is skipped.
				if(!dr["ProClassID"].ToString().Equals("0"))//读取具体品类
				{
					sql="select datavalue from tBaseDataTree where dataID="+dr["ProClassID"].ToString();
					txProClassName.Text=DBClass.QueryScalar(sql);
				}
				txProClassID.Text=dr["ProClassID"].ToString();
				// Stored dates are read back through DateTime.Parse in the current culture.
				dpBeginDate.Date=DateTime.Parse(dr["BeginDate"].ToString());
				dpEndDate.Date=DateTime.Parse(dr["EndDate"].ToString());
			}
			dr.Close();
			DBClass.CloseConnection();
			ListDate(txCheckinReportID.Text);
		}
	}

	private void miDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		if(!txCheckinReportID.Text.Equals(""))
		{
			// Detail and relation rows are deleted before the header row in tCheckinReport. The
			// script then tells the opener 'ok' through returnValue and closes the window.
			DBClass.SQLOperation("delete from TCalCheckinReportData where CheckinReportID="+ToSqlNumber(txCheckinReportID.Text));
			DBClass.SQLOperation("delete from tCustomerRelation where CheckinReportID="+ToSqlNumber(txCheckinReportID.Text));
			DBClass.SQLOperation("delete from tCheckinReport where CheckinReportID="+ToSqlNumber(txCheckinReportID.Text));
			this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"Del","<script language='JavaScript'>\n"+
				"alert('删除成功!');\n"+
				"window.returnValue='ok';\n"+
				"window.close();\n"+
				"</script>\n");
		}
	}
	private void MouseImage1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		//文件制作
		string FileName="销售情况上报统计.csv";
		// The file name is fixed, so each export replaces the previous file.
		ExportData(FileName);
	}
}
