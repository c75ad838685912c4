/*
 * Shows a tree of companies beside a paged grid of the tDocType document heads for one company,
 * and returns the chosen heads to the opening window through window.returnValue. Each tree node
 * links back to this page with CompID and IsSingle in the query string, so picking a company is a
 * fresh request. When CompID is empty, the company of the employee in Session["cEmpID"] is used.
 * The company ID sits in the hidden txCompID and the mode in txTemp. PageBind and BtnSerch_Click
 * both read these together with the two search boxes. As on the other selectors, "0" means one
 * head chosen by radio button; any other value means several chosen by checkbox.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using ZDClass;
using IXRIRA.WebComponents;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;
using TreeView = Microsoft.Web.UI.WebControls.TreeView;

/// <summary>
/// 功能：选择公文头;
/// </summary>
public partial class Aspx_SelectDocHead : System.Web.UI.Page
{
	protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
	Database db = new Database();
	/// <summary>
	/// The DataSet stays empty until Page_Load fills it from tCompany. AddTree and AddTreeRoot read
	/// its first table, so they must not run before that.
	/// </summary>
	DataSet ds = new DataSet();
	protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
	protected System.Web.UI.WebControls.ImageButton btnOk;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
	protected System.Web.UI.WebControls.TextBox txDepNo;
	protected System.Web.UI.WebControls.TextBox txDepName;
	protected System.Web.UI.WebControls.ImageButton BtnSerch;
	protected Microsoft.Web.UI.WebControls.TreeView TreeView1;

	/// <summary>
	/// Each company whose ParentCompID equals ParentID is added under child, or at the top level
	/// when child is null. The method then recurses into that company's own children, building the
	/// tree depth first. The parent links must form no cycle, or the recursion does not end.
	/// </summary>
	private void AddTree(int ParentID,TreeNode child,TreeView Tr)
	{
		DataView dv = new DataView(ds.Tables[0]);
		dv.RowFilter = "ParentCompID = "+ParentID;
		foreach(DataRowView drv in dv)
		{
			TreeNode t = new TreeNode();
			t.Text = drv["CompName"].ToString();
			string CompID=drv["CompID"].ToString();
			// The link reloads this page for that company and keeps the current single or multiple
			// mode.
			t.NavigateUrl=Request.Path+"?CompID="+CompID+"&&IsSingle="+txTemp.Value;
			if( child == null)
			{
				Tr.Nodes.Add(t);
				AddTree(int.Parse(drv["CompID"].ToString()),t,Tr);
			}
			else
			{
				child.Nodes.Add(t);
				AddTree(int.Parse(drv["CompID"].ToString()),t,Tr);
			}
			t.Expanded = true;
		}
	}
	/// <summary>
	/// A row whose ParentCompID gives "" through ToString, as a database null does, becomes a root,
	/// and AddTree fills its branch. Rows that have a parent are skipped here because the recursion
	/// reaches them. When child is given, every row is added under it instead.
	/// </summary>
	private void AddTreeRoot(TreeNode child,TreeView Tr)
	{
		DataView dv = new DataView(ds.Tables[0]);
		foreach(DataRowView drv in dv)
		{
			TreeNode t = new TreeNode();
			t.Text = drv["CompName"].ToString();
			string CompID=drv["CompID"].ToString();
			t.NavigateUrl=Request.Path+"?CompID="+CompID+"&&IsSingle="+txTemp.Value;
			if( child == null)
			{
				if (drv["ParentCompID"].ToString()=="") 
				{
					Tr.Nodes.Add(t);
					AddTree(int.Parse(drv["CompID"].ToString()),t,Tr);
				}
			}
			else
			{
				child.Nodes.Add(t);
				AddTree(int.Parse(drv["CompID"].ToString()),t,Tr);
			}
			t.Expanded = true;
		}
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
	/// 设计器支援所需的方法 - 不要使用程序代码编辑器修改
	/// 这个方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
		this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
		this.BtnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSerch_Click);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

	}
	#endregion

	private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		if(txTemp.Value=="0")
		{
			// With no radio button checked, radID is not posted at all.
			if(Request.Form["radID"]==null)
			{
				Tools.ShowMessage(KPopupWin1,"提示","请选择某个公文头！",300,200);
				PageBind();
				return;
			}
			string pro;
			pro=Request.Form["radID"].ToString();
			DataView dv = new DataView();
			dv.Table = db.SelectDataBase("select * from tDocType where DocHeadID='"+pro.Replace("'","''")+"'").Tables[0];
			// The first two fields are both DocHeadID, giving a three-field string.
			pro = dv[0]["DocHeadID"] + "|" + dv[0]["DocHeadID"] + "|" + dv[0]["DocHeadName"]; 
			pro=JsEscape(pro);
	
			//触发子窗体.
			Response.Write("<script language='javascript'>var proList='" + pro + "';window.returnValue=proList;window.close();</script>");
		}
		else
		{
			if(Request.Form["chkID"]==null)
			{
				Tools.ShowMessage(KPopupWin1,"提示","请选择某些部门！",300,200);
				PageBind();
				return;
			}
			string pro;
			// The value is the ticked IDs joined by commas, escaped for a single-quoted literal.
			pro=JsEscape(Request.Form["chkID"].ToString());
			//触发子窗体.
			Response.Write("<script language='javascript'>var proList='" + pro + "';window.returnValue=proList;window.close();</script>");
		}
	}

	private static string JsEscape(string s)
	{
		// Backslashes are doubled first so that the escapes added afterwards keep a single
		// backslash. Quotes, angle brackets, CR and LF become escapes that a single-quoted literal
		// inside a script block can hold. Example: a'b becomes a\'b.
		return s.Replace("\\","\\\\").Replace("'","\\'").Replace("\"","\\\"").Replace("<","\\x3c").Replace(">","\\x3e").Replace("\r","\\r").Replace("\n","\\n");
	}

	private void BtnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// The conditions are the same as in PageBind. A search differs only in restarting at page
		// 1.
		KProcPage1.CurrentPageIndex = 1;
		string wherein="";
		if(txDepNo.Text !="")
		{
			wherein +=" and DocHeadID = '" + txDepNo.Text.Replace("'","''") +"'" ;
		}
		if(txDepName.Text !="")
		{
			wherein +=" and DocHeadName LIKE  '" + txDepName.Text.Replace("'","''") +"%'" ;
		}

		int pages=1;
		int compID;
		// An empty or non-numeric value leaves compID at 0, so the query asks for CompID=0.
		int.TryParse(txCompID.Value,out compID);
		KProcPage1.ConnDs=db.ProcPages("select * from tDocType where CompID="+compID+wherein,"DocHeadID","",KProcPage1.CurrentPageIndex,15,out pages);
		KProcPage1.Pages=pages;
		KProcPage1.BindPager();
	}
	/// <summary>
	/// Returns the first column of the employee's first tCompanyEmployee row, so a non-empty EmpID
	/// needs a matching row. An empty EmpID returns "".
	/// </summary>
	public string GetCompID(string EmpID)
	{
		if(EmpID!="")
		{
			DataView dv = new DataView(db.SelectDataBase("select CompID from tCompanyEmployee where EmpID ="+EmpID).Tables[0]);
			return dv.Table.Rows[0][0].ToString();

		}
		return "";
	}

	private string GetDeptID(string DocHeadID)
	{
		string rtn = "";
		DataView dv = new DataView();
		// Builds the onclick script for one radio button. Quotes, &, < and line breaks become
		// escapes because the script sits inside a single-quoted attribute.
		dv.Table = db.SelectDataBase("select * from tDocType where DocHeadID="+DocHeadID).Tables[0];
		rtn = dv[0]["DocHeadID"] +"|"+dv[0]["DocHeadID"] + "|" + dv[0]["DocHeadName"];
		return "window.returnValue=\""+rtn.Replace("\\", "\\\\").Replace("'", "\\x27").Replace("\"", "\\x22").Replace("&", "\\x26").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n")+"\";window.close();";
	}

	private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{

		string n = e.Item.Cells[1].Text;
		// HideText is the grid's own marker for a cell without data, so header, footer and such
		// rows get no selector.
		if (e.Item.ItemIndex!=-1 && n!= KDataGrid1.HideText)
		{
			Label theChkbox = (Label)e.Item.FindControl("lblchoice");
			if (txTemp.Value=="0")
			{
				theChkbox.Text = "<input type='radio' name='radID' value='"+e.Item.Cells[1].Text+"' onclick='"+GetDeptID(e.Item.Cells[1].Text)+"'>";
				
			}
			else
			{
				theChkbox.Text = "<input type='checkbox' name='chkID' value='"+e.Item.Cells[1].Text+"'>";
			}	
		}
	}

	protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
	protected IXRIRA.WebComponents.kProcPage KProcPage1;
	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		KProcPage1.CurrentPageIndex = e.NewPageIndex;
		// PageBind re-reads the search boxes, so paging keeps the current filter.
		PageBind();
	}
	private void Page_Load(object sender, System.EventArgs e)
	{
		if (!IsPostBack)
		{
			txTemp.Value = Request.QueryString["IsSingle"];
			txCompID.Value = Request.QueryString["CompID"];
			// A CompID from a tree link is used as given. Only when it is empty does the session
			// employee's company apply, so Session["cEmpID"] must hold a value then.
			if(txCompID.Value=="")
			{
				txCompID.Value=GetCompID(Session["cEmpID"].ToString());
			}
			KProcPage1.CurrentPageIndex = 1;
			// PageBind needs txCompID, which is set just above.
			PageBind();

			// The tree is built only on the first request, and ds must be filled before
			// AddTreeRoot reads it.
			ds=db.SelectDataBase("select * from tCompany ");
			AddTreeRoot(null,TreeView1);
		}
	}

	private void PageBind() 
	{
		int pages=1;
		int compID;
		int.TryParse(txCompID.Value,out compID);
		string wherein="";
		if(txDepNo.Text !="")
		{
			wherein +=" and DocHeadID = '" + txDepNo.Text.Replace("'","''") +"'" ;
		}
		if(txDepName.Text !="")
		{
			wherein +=" and DocHeadName LIKE  '" + txDepName.Text.Replace("'","''") +"%'" ;
		}
		KProcPage1.ConnDs=db.ProcPages("select * from tDocType where CompID="+compID+wherein,"DocHeadID","",KProcPage1.CurrentPageIndex,15,out pages);
		KProcPage1.Pages=pages;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KProcPage1.BindPager();
	}
}
