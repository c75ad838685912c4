/*
 * Shows the quality-check base data from qcs as a tree and returns the chosen entry to the opening
 * window through window.returnValue. The hidden txTemp holds the selected DataID. That value comes
 * from the query string, defaults to the first root node, or is the node just clicked. Selecting a
 * node calls btnOK_Click directly, which looks up that DataID in tBaseDataTree, returns
 * DataID|ParentDataID|DataValue and closes the window. btnCanel closes it without a value.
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

public partial class Aspx_SelectQcProject : PageBase
{
	Com.Beldador.Storage.TQualityCheckStandard qcs = new Com.Beldador.Storage.TQualityCheckStandard();
	DataSet ds = new DataSet();
	protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		base.OnInit(e);
	}
	#endregion
	/// <summary>
	/// Builds the tree depth first, keyed by ParentDataID. Each node keeps its DataID in NodeData
	/// for the later lookup.
	/// </summary>
	private void AddTree(int ParentID,TreeNode child,TreeView Tr)
	{
		DataView dv = new DataView(ds.Tables[0]);
		dv.RowFilter = "ParentDataID = "+ParentID;
		foreach(DataRowView drv in dv)
		{
			TreeNode t = new TreeNode();
			t.Text = drv["DataValue"].ToString();
			t.NodeData = drv["DataID"].ToString();
			if( child == null)
			{
				Tr.Nodes.Add(t);
				AddTree(int.Parse(drv["DataID"].ToString()),t,Tr);
			}
			else
			{
				child.Nodes.Add(t);
				AddTree(int.Parse(drv["DataID"].ToString()),t,Tr);
			}
			t.Expanded = true;
		}
	}
	/// <summary>
	/// When child is null, only rows with an empty ParentDataID start a branch, and AddTree adds
	/// the rest beneath them.
	/// </summary>
	private void AddTreeRoot(TreeNode child,TreeView Tr)
	{
		DataView dv = new DataView(ds.Tables[0]);
		foreach(DataRowView drv in dv)
		{
			TreeNode t = new TreeNode();
			t.Text = drv["DataValue"].ToString();
			t.NodeData = drv["DataID"].ToString();
			if( child == null)
			{
				if (drv["ParentDataID"].ToString()=="")
				{
					Tr.Nodes.Add(t);
					AddTree(int.Parse(drv["DataID"].ToString()),t,Tr);
				}
			}
			else
			{
				child.Nodes.Add(t);
				AddTree(int.Parse(drv["DataID"].ToString()),t,Tr);
			}
			t.Expanded = true;
		}
	}
	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if (!IsPostBack)
		{
			txTemp.Value = Request.QueryString["DataID"] ;
			// ds must be loaded before AddTreeRoot, which reads ds.Tables[0].
			ds = qcs.GetDataSet();
			AddTreeRoot(null,TreeView1);
			if(txTemp.Value=="")
			{
				// At least one root node must exist. Nodes[0] is the first root that AddTreeRoot
				// added.
				txTemp.Value = TreeView1.Nodes[0].NodeData;
			}
		}
	}
	private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
	{
		TreeNode tn = TreeView1.GetNodeFromIndex(e.NewNode);
		txTemp.Value = tn.NodeData;
		// btnOK_Click reads only txTemp and not its arguments, so selecting a node returns that
		// entry at once.
		btnOK_Click(null,null);
	}

	private void InitializeComponent()
	{    
		this.TreeView1.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeView1_SelectedIndexChange);
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		this.btnCanel.Click += new System.EventHandler(this.btnCanel_Click);

	}
	protected System.Web.UI.WebControls.Button btnOK;
	protected System.Web.UI.WebControls.Button btnCanel;
	private void btnCanel_Click(object sender, System.EventArgs e)
	{
		Response.Write("<script language=javascript>window.close();</script>");
	}

	protected kPopupWin KPopupWin1;

	private void btnOK_Click(object sender, System.EventArgs e)
	{
		Database db = new Database();
		DataView dv = new DataView();
		int dataID;
		// A non-numeric value leaves dataID at 0, and the lookup then asks for DataID=0.
		int.TryParse(txTemp.Value,out dataID);
		dv.Table = db.SelectDataBase("select * from tBaseDataTree where DataID="+dataID).Tables[0];
		// Only row 0 is read, so the DataID must match a row. The text is escaped for a
		// single-quoted literal: backslashes first, then single quotes, < and line breaks.
		string pro = dv[0]["DataID"] + "|" + dv[0]["ParentDataID"] + "|" + dv[0]["DataValue"];
		//触发子窗体.
		Response.Write("<script language='javascript'>var proList='" + pro.Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n") + "';window.returnValue=proList;window.close();</script>");
	}
}
