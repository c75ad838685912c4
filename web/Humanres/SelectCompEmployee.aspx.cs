/*
 * Lets the user pick company employees from a paged grid and hands the choice back to the opening
 * window through window.returnValue. On first load it copies the IsSingle and CompID query values
 * into the hidden fields txTemp and txTemp2, binds the first page, and loads departments into ds
 * to build a tree. Each tree node links back to this page with DeptID, CompID and IsSingle, so
 * choosing a department reloads the grid for it. When IsSingle is "0", rows get radio buttons that
 * return a record when clicked; otherwise they get checkboxes, and OK returns the checked IDs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using IXRIRA.WebComponents;
using System.Web.Profile;
using Com.Beldador.Storage;
public partial class Humanres_SelectCompEmployee : PageBase
{
	protected kPopupWin KPopupWin1;

    /// <summary>
    /// 获取当前用户属性文件个性化信息。
    /// </summary>
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }

    /// <summary>
    /// 获取当前请求的应用程序实例。
    /// </summary>
    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }
	
	Com.Beldador.Storage.TEmployeeDoc employeeDoc=new Com.Beldador.Storage.TEmployeeDoc();
	ZDClass.Database db=new Database();
	/// <summary>
	/// Filled only by the first-load query in Page_Load; AddTree and AddTreeRoot read ds.Tables[0],
	/// so they must run after it.
	/// </summary>
	System.Data.DataSet ds = new System.Data.DataSet();

	private static string SqlText(string value)
	{
		// Doubles single quotes so the value can sit inside a quoted SQL literal; null becomes an
		// empty string.
		return value==null ? "" : value.Replace("'","''");
	}

	private static string SqlNumber(string value)
	{
		long n;
		// Only a parsed long reaches the SQL text; anything else, including null or empty, becomes
		// NULL, e.g. "12abc" gives "CompID=NULL", which matches no rows.
		return long.TryParse(value,out n) ? n.ToString() : "NULL";
	}

	/// <summary>
	/// Adds one node per department whose ParentDeptID equals ParentID, under child or at the tree
	/// root when child is null, then recurses on that node's DeptID, so nesting follows the parent
	/// chain.
	/// </summary>
	private void AddTree(int ParentID,Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
	{
		System.Data.DataView dv = new System.Data.DataView(ds.Tables[0]);
		dv.RowFilter ="ParentDeptID = " + ParentID.ToString();
		foreach(System.Data.DataRowView d in dv)
		{
			Microsoft.Web.UI.WebControls.TreeNode tn=new Microsoft.Web.UI.WebControls.TreeNode();
			tn.Text=d["DeptName"].ToString();
			string deptno=d["DeptID"].ToString();
			// A non-empty CompID is carried into the link so the reloaded page keeps its company
			// filter.
			if(txTemp2.Value!="")
			{
				tn.NavigateUrl ="SelectCompEmployee.aspx?DeptID="+deptno+"&&CompID="+txTemp2.Value+"&&IsSingle="+txTemp.Value;
			}
			else
			{
				tn.NavigateUrl ="SelectCompEmployee.aspx?DeptID="+deptno+"&&IsSingle="+txTemp.Value;
			}
			if(child==null)
			{
				Tr.Nodes.Add(tn);
				AddTree(int.Parse(d["DeptID"].ToString()),tn,Tr);
			}
			else
			{
				child.Nodes.Add(tn);
				AddTree(int.Parse(d["DeptID"].ToString()),tn,Tr);
			}
			tn.Expanded = true ;
		}
	}
	/// <summary>
	/// With child null, only rows whose ParentDeptID converts to "" (DBNull does) become top-level
	/// nodes, and AddTree fills in each one's subtree.
	/// </summary>
	private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
	{
		System.Data.DataView dv = new System.Data.DataView(ds.Tables[0]);
		foreach(System.Data.DataRowView d in dv)
		{
			Microsoft.Web.UI.WebControls.TreeNode tn=new Microsoft.Web.UI.WebControls.TreeNode();
			tn.Text=d["DeptName"].ToString();
			string deptno=d["DeptID"].ToString();
			if(txTemp2.Value!="")
			{
				tn.NavigateUrl ="SelectCompEmployee.aspx?DeptID="+deptno+"&&CompID="+txTemp2.Value+"&&IsSingle="+txTemp.Value;
			}
			else
			{
				tn.NavigateUrl ="SelectCompEmployee.aspx?DeptID="+deptno+"&&IsSingle="+txTemp.Value;
			}
			if(child==null)
			{
				if(d["ParentDeptID"].ToString()=="")
				{
					Tr.Nodes.Add(tn);
					AddTree(int.Parse(d["DeptID"].ToString()),tn,Tr);
				}
			}
			else
			{
				child.Nodes.Add(tn);
				AddTree(int.Parse(d["DeptID"].ToString()),tn,Tr);
			}
			tn.Expanded = true ;
		}
	}

	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!IsPostBack)
		{
			txTemp.Value=Request.QueryString["IsSingle"];
			txTemp2.Value=Request.QueryString["CompID"];
			KProcPage1.CurrentPageIndex=1;
			PageBind();
			if(txTemp2.Value != "")
			{
				ds=db.SelectDataBase("select * from tDepartment where CompID="+SqlNumber(txTemp2.Value));
			}
			else
			{
				ds=db.SelectDataBase("select * from tDepartment ");
			}
			AddTreeRoot(null,TreeView1);
		}
	}
	/// <summary>
	/// Joins the employee to its department and pipe-joins 12 fields, expecting at least one row.
	/// The text is encoded for a JavaScript string, then for an HTML attribute, because it ends up
	/// inside a quoted onclick.
	/// </summary>
	private string GetEmpID(string EmpID)
	{
		string empInfo=""; 
		System.Data.DataView dv = new System.Data.DataView();
		dv.Table = db.SelectDataBase("select e.*,d.DeptName from tCompanyEmployee e,tDepartment d where e.EmpID="+SqlNumber(EmpID)+"  and e.DeptID=d.DeptID").Tables[0];
		empInfo=dv[0]["EmpID"]+"|"+dv[0]["EmpNo"]+"|"+dv[0]["EmpName"]+"|"+dv[0]["Sex"]+"|"+dv[0]["Birthday"]+"|"+dv[0]["Address"]+"|"+dv[0]["Mobile"]+"|"+dv[0]["DeptID"]+
			"|"+dv[0]["TypeID"]+"|"+dv[0]["IdentyNum"]+"|"+dv[0]["Posts"]+"|"+dv[0]["DeptName"];
		return "window.returnValue=\""+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(empInfo))+"\";window.close();";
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
		this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
		this.BtnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSerch_Click);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

	}
	#endregion
	
	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		KProcPage1.CurrentPageIndex=e.NewPageIndex;
		// If either search box has text, the new page comes from the search rather than the
		// department listing.
		if(txNO.Text!="" || txEName.Text!="")
			BtnSerch_Click(sender,null);
		else
			PageBind();
	}

	/// <summary>
	/// Without DeptID it lists employees whose eType is not 2; with DeptID it lists that
	/// department's employees. Both use 15 rows per page keyed on EmpID, and ProcPages reports the
	/// page count through tmppages.
	/// </summary>
	private void PageBind()
	{
		int tmppages=1;
		if(Request.QueryString["DeptID"]==null)
			KProcPage1.ConnDs=db.ProcPages("select * from tCompanyEmployee where eType<>2","EmpID","",KProcPage1.CurrentPageIndex,15,out tmppages);
		else
			KProcPage1.ConnDs=db.ProcPages("select * from tCompanyEmployee where DeptID="+SqlNumber(Request.QueryString["DeptID"]),"EmpID","",KProcPage1.CurrentPageIndex,15,out tmppages);
		KProcPage1.Pages=tmppages; 
		KProcPage1.ControlToPaginate="KDataGrid1";
		KProcPage1.BindPager(); //重新绑定分页控件
	}
	
	private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		// Cell positions depend on the grid's column order: cell 8 holds the type ID and cell 1
		// the EmpID.
		string EmpType = e.Item.Cells[8].Text;
		string EmpID = e.Item.Cells[1].Text;
		if(e.Item.ItemIndex != -1)
		{
			// An empty cell renders as "&nbsp;"; such rows only get cell 15 cleared.
			if(EmpID !="&nbsp;")
			{
                   

				Label labchoice = (Label)e.Item.FindControl("lblchoice");
					DropDownList ddlEmpType=(DropDownList)e.Item.FindControl("ddlEmpType");
					// Runs once per bound row to fill that row's type list, then selects the row's
					// own type.
					ddlEmpType.DataSource=db.SelectDataBase("select * from tBaseData where DataType=17");
					ddlEmpType.DataTextField  = "DataValue";
					ddlEmpType.DataValueField  = "DataID";
					ddlEmpType.DataBind();
					ddlEmpType.SelectedValue = EmpType ;
				if(txTemp.Value=="0")
				{
					// Each radio carries GetEmpID's script, so a click returns at once and costs
					// one extra query per row.
					labchoice.Text ="<input type='radio' name='radID' value='"+e.Item.Cells[1].Text+"' onclick='"+GetEmpID(e.Item.Cells[1].Text)+"'>";
				}
				else
				{
					SelectPanel.Visible=true ;
	                labchoice.Text ="<input type='checkbox' name='chkID' value='"+e.Item.Cells[1].Text+"'>";
				}
			}
			else
				e.Item.Cells[15].Text="";
		}
	}
	

	private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		string EmpInfo;
		if(txTemp.Value=="0")
		{
			if(Request.Form["radID"]==null)
			{
				ZDClass.Tools.ShowMessage(KPopupWin1,"提示","请选择公司员工！",300,200); // 显示窗口
				PageBind();
				return;
			}
			EmpInfo=Request.Form["radID"].ToString();
			
			DataView dv=new DataView() ;
			// Returns only 7 fields, fewer than the 12 from GetEmpID's radio click.
			dv.Table=db.SelectDataBase("select * from tCompanyEmployee where EmpID='"+SqlText(EmpInfo)+"'").Tables[0] ;

			EmpInfo = dv[0]["EmpID"] + "|"+
				dv[0]["EmpNo"] 	+ "|"+
				dv[0]["EmpName"] + "|"+
				dv[0]["Sex"] 	+ "|"+ 
				dv[0]["Birthday"]+ "|"+
				dv[0]["Address"] + "|"+
				dv[0]["Mobile"]; 

			Response.Write ("<script language='javascript'>var proList='"+HttpUtility.JavaScriptStringEncode(EmpInfo)+"';window.returnValue=proList;window.close();</script>");  
		}
		else
		{
			if(Request.Form["chkID"]==null)
			{
				ZDClass.Tools.ShowMessage(KPopupWin1,"提示","请选择公司员工！",300,200); // 显示窗口
				PageBind();
				return; 
			}
			EmpInfo=Request.Form["chkID"].ToString();
			// Several checked boxes share the name chkID, so the form value is comma-joined, e.g.
			// "3,7".
			Response.Write ("<script language='javascript'>var proList='"+HttpUtility.JavaScriptStringEncode(EmpInfo)+"';window.returnValue=proList;window.close();</script>");
		}
	}
	private void BtnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		string sWhere="";
		// Both conditions append after "EmpID<>0 "; the name test is a prefix match, so "Li"
		// matches "Lin".
		if(txNO.Text!="") sWhere+="and EmpNO = '"+SqlText(txNO.Text)+"'";
		if(txEName.Text!="") sWhere+=" and EmpName LIKE  '"+SqlText(txEName.Text)+"%'";
		
		int tmppages=1;
		// The search ignores the DeptID and eType filters that PageBind applies.
		KProcPage1.ConnDs=db.ProcPages("select * from tCompanyEmployee where EmpID<>0 "+sWhere,"EmpID","",KProcPage1.CurrentPageIndex,15,out tmppages);
		KProcPage1.Pages=tmppages; 
		KProcPage1.BindPager(); //重新绑定分页控件
	}
}
