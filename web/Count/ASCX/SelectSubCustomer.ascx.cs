/*
 * Lists customers page by page with filters for area, customer type, number and name, and returns
 * the checked customers' IDs. StartPage sets a base SQL condition, ImageButton1_Click appends the
 * filters to it, and the result is stored in ViewState["WhereStr"]. CutBind reads that back on
 * first load and on every page change and asks TCustomer for one page. miDel_Click keeps only the
 * checked IDs that still match a customer, sets them as window.returnValue and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
///		SelectSubCustomer 的摘要说明。
/// </summary>
public class Count_ASCX_SelectSubCustomer : UserControlBase
{
	/// <summary>
	/// Per-request copy of the condition; ViewState["WhereStr"] carries it between posts, and
	/// CutBind overwrites this field from ViewState.
	/// </summary>
	protected string WhereStr;
	protected xImageButton.MouseImage miDel;
	protected xImageButton.MouseImage miClose;
	protected TextBox tbAreaName;
	protected TextBox tbAreaID;
	protected Label LabMange1;
	protected DropDownList ddlCustType;
	protected TextBox tbCoding;
	protected Label LabMange2;
	protected TextBox tbCustName;
	protected ImageButton ImageButton1;
	protected DataGrid DataGrid1;
	protected Wuqi.Webdiyer.AspNetPager anpCust;

	protected override void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		base.OnInit(e);
		this.miClose.Attributes.Add("onclick","window.close()");
	}
	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if (!IsPostBack)
		{
			// StartPage must come first because CutBind reads ViewState["WhereStr"]. Postbacks do
			// not rebind here, so the grid keeps its view state.
			StartPage();
			CutBind(1);
			ddlBind();
		}
	}

	#region Web 窗体设计器生成的代码
	
	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
		this.miDel.Click+=new ImageClickEventHandler(miDel_Click);
		this.ImageButton1.Click+=new ImageClickEventHandler(ImageButton1_Click);
		this.DataGrid1.SelectedIndexChanged+=new EventHandler(DataGrid1_SelectedIndexChanged);
		this.anpCust.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(anpCust_PageChanged);

	}
	#endregion


	private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// Resets to the base condition so filters from an earlier search do not pile up.
		StartPage();

		if(tbAreaName.Text.Equals(""))
		{
			tbAreaID.Text="";
		}

		int areaNo;
		// The area filter applies only when the ID text parses as an integer.
		if(tbAreaID.Text!="" && int.TryParse(tbAreaID.Text.Trim(), out areaNo))
		{
			TCustomer objList=new TCustomer();
			string StrArea="";
			SqlDataReader sdr=objList.GetListArea(areaNo);

			while(sdr.Read())
			{
				StrArea+=sdr["AreaID"]+",";
			}

			sdr.Close();
			DBClass.CloseConnection();

			// Area rows 3 and 7 build "3,7," and then "3,7". No rows gives "NULL", so "AreaID
			// in(NULL)" matches no customer.
			StrArea=StrArea==""?"NULL":StrArea.Substring(0,StrArea.Length-1);
			WhereStr=WhereStr+" and AreaID in("+StrArea+")";
		}

		//客户类别
		if(ddlCustType.SelectedValue!="")
		{
			// The empty value is the inserted no-limit item, so only a real type adds a filter.
			WhereStr=WhereStr+" and CustomerTypeID="+ddlCustType.SelectedValue;
		}

		//客户编号
		if(tbCoding.Text.Trim()!="")
		{
			// Single quotes are doubled for the SQL literal, so a'b becomes a''b, and the number
			// is matched anywhere in CustNo.
			WhereStr=WhereStr+" and CustNo like '%"+tbCoding.Text.Replace("'","''")+"%'";
		}

		//客户名称
		if(tbCustName.Text!="")
		{
			WhereStr=WhereStr+" and FullName like '%"+tbCustName.Text.Replace("'","''")+"%'";
		}
		// Stored so CutBind and later page changes reuse this search.
		ViewState["WhereStr"]=WhereStr;

		CutBind(1);
	}

	/// <summary>
	/// 客户列表数据绑定
	/// </summary>
	/// <param name="iCurPage">记录数</param>
	private void CutBind(int iCurPage)
	{
		int iCount=0;

		int fl=1;

		WhereStr=ViewState["WhereStr"].ToString();

		TCustomer objCust = new TCustomer();
		anpCust.PageSize=TGlobal.PAGESIZE;
		// Asks for one page by number and size; iCount comes back with the total number of
		// matches, not just this page's rows.
		DataSet ds=objCust.GetCustList(WhereStr,iCurPage,anpCust.PageSize,ref iCount,ref fl);

		DataGrid1.DataSource=ds;
		DataGrid1.DataBind();

		// The pager's record count is set from that total after the data is fetched.
		anpCust.RecordCount=iCount;
	}

	/// <summary>
	/// 客户分页代码
	/// </summary>
	/// <param name="src"></param>
	/// <param name="e"></param>
	private void anpCust_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
	{
		anpCust.CurrentPageIndex = e.NewPageIndex;
		// The pager's index is passed as the page number, which starts at 1 as on first load.
		CutBind(e.NewPageIndex);
	}

	private void miDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		string strID="";
		string strAdd="";

		// If no box is checked, an alert is shown and the browser goes back one step.
		if(Request.Form["chkID"]==null) 
		{
			Response.Write("<script language=javascript>alert('请选择某个客户！');history.go(-1);</script>");
			return ;
		}
		string strDel=Request.Form["chkID"].ToString();
		// For example "5, 9,x," is trimmed to "5, 9,x", split into "5", " 9" and "x", and kept as
		// "5,9".
		foreach(string sID in strDel.TrimEnd(',').Split(','))
		{
			int iID;
			if(int.TryParse(sID.Trim(),out iID))
				strID+=(strID==""?"":",")+iID;
		}
		// If no value was numeric, the method returns without writing a script, so the window
		// stays open.
		if(strID.Length==0)
			return;

		TCustomer objCust=new TCustomer();
		// Re-querying returns only the checked IDs that CustList still finds.
		SqlDataReader sdr=objCust.CustList(1," and CustomerID in("+strID+")");
		while (sdr.Read())
		{
			strAdd+=sdr["CustomerID"]+",";
		}
		sdr.Close();
		DBClass.CloseConnection();
		
		if(strAdd!="")	strAdd=strAdd.Substring(0,strAdd.Length-1);

		// Hands the comma-separated IDs back through window.returnValue and closes the window.
		Response.Write("<script language=javascript>var proList='"+strAdd+"';window.returnValue=proList;window.close();</script>");
	}




	private void ddlBind()
	{
		int iClassType = TGlobal.C_CustomerType;
		TCustomer objClient=new TCustomer();
		this.ddlCustType.DataSource=objClient.GetListClass(iClassType);
		this.ddlCustType.DataTextField="DataValue";
		this.ddlCustType.DataValueField="DataID";
		this.ddlCustType.DataBind();
		// An item with an empty value is put first and selected, so the default search applies no
		// type filter.
		this.ddlCustType.Items.Insert(0,new ListItem("不限",""));
		this.ddlCustType.SelectedValue="";
	}

	private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
	{

	}

	/// <summary>
	/// 设置查询条件的初始值
	/// </summary>
	private void StartPage()
	{
		// Base condition that every search extends with " and ..." clauses.
		WhereStr="Type=1 and CustType=0 ";
		ViewState["WhereStr"]=WhereStr;
	}
}
