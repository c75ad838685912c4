/*
 * Shows the company table as a tree in a pop-up and returns the chosen company to the opener. On
 * first load every row of tCompany is read once into ds. AddTreeRoot adds the rows with an empty
 * ParentCompID as roots, and AddTree then attaches, recursively, the rows whose ParentCompID
 * equals each node's CompID. Selecting a node copies its CompID into the hidden txTemp and calls
 * btnOK_Click. That method reads the company again and writes a script that returns
 * "CompID|CompNo|CompName" and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CrystalReportWeb2005.aspx
{
	/// <summary>
	/// SelectComp 的摘要说明。
	/// </summary>
	public partial class Aspx_SelectComp : PageBase
	{
		#region 窗体设计器生成的代码

		ZDClass.Database db = new ZDClass.Database ();
		/// <summary>
		/// Filled only in Page_Load on first load; on postbacks it stays empty, so AddTree and
		/// AddTreeRoot can only run after that fill.
		/// </summary>
		System.Data.DataSet ds = new System.Data.DataSet ();
		
		/// <summary>
		/// 显示所有的
		/// </summary>
		/// <param name="ParentID"></param>
		/// <param name="child"></param>
		/// <param name="Tr"></param>
		private void AddTree(int ParentID,Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
		{
			// Filters the whole table again at every level; the recursion ends only if the
			// ParentCompID links contain no cycle.
			System.Data.DataView dv=new DataView(ds.Tables[0]);
			// A null ParentCompID never matches this filter, so roots come only from AddTreeRoot.
			dv.RowFilter="ParentCompID = "+ParentID.ToString();

			Microsoft.Web.UI.WebControls.TreeNode childrenNode;
			foreach(System.Data.DataRowView  drv in dv)
			{
				childrenNode = new Microsoft.Web.UI.WebControls.TreeNode ();
				childrenNode.Text = drv["CompName"].ToString ();
				// CompID is kept as text in NodeData; TreeView1_SelectedIndexChange reads it back
				// into txTemp.
				childrenNode.NodeData = drv["CompID"].ToString ();
				// Both branches recurse in the same way. A null child adds the node at the top
				// level of Tr; otherwise it is added under child.
				if (child == null)
				{ 
				    Tr.Nodes.Add (childrenNode);
					AddTree(int.Parse(drv["CompID"].ToString()),childrenNode,Tr);
				}
				else
				{ 
					child.Nodes.Add (childrenNode);
					AddTree(int.Parse(drv["CompID"].ToString()),childrenNode,Tr);
				}
				childrenNode.Expanded = true;
			}
			
		}
		
		/// <summary>
		/// 显示父公司
		/// </summary>
		/// <param name="child"></param>
		/// <param name="Tr"></param>
		private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
		{ 
			// Walks every row of the table without a filter.
			System.Data.DataView dv=new DataView(ds.Tables[0]);

			Microsoft.Web.UI.WebControls.TreeNode childrenNode;
			foreach(System.Data.DataRowView  drv in dv)
			{ 
				childrenNode = new Microsoft.Web.UI.WebControls.TreeNode ();
				childrenNode.Text = drv["CompName"].ToString ();
				childrenNode.NodeData = drv["CompID"].ToString ();

			    if (child == null)
				{ 
					// DBNull renders as "", so only rows with no parent become roots. For rows A
					// (no parent) and B (parent A), A is added here and B is added under A by
					// AddTree.
					if (drv["ParentCompID"].ToString() == "")
					{
				 	   Tr.Nodes.Add (childrenNode);
					   AddTree(int.Parse(drv["CompID"].ToString()),childrenNode,Tr);
					}
				}
				else
				{ 
					child.Nodes.Add (childrenNode);
					AddTree(int.Parse(drv["CompID"].ToString()),childrenNode,Tr);
				}
				childrenNode.Expanded = true;
			}
		}

		/// <summary>
		/// 点击取消
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCanel_Click(object sender, System.EventArgs e)
		{
			// Closes the window without setting window.returnValue.
			Response.Write("<script language=javascript>"+
				"window.close();"+
				"</script>");
		}

		/// <summary>
		/// 点击确认公司
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//取所选的公司信息
			int compID;
			// Empty or non-numeric txTemp gives compID 0.
			int.TryParse(txTemp.Value, out compID);
			System.Data.DataView dv = new System.Data.DataView ();
			// dv[0] requires a row with that CompID.
			dv.Table = db.SelectDataBase("select * from tCompany where CompID="+
				compID).Tables[0];
			string para;
			para=dv[0]["CompID"]+"|"+dv[0]["CompNo"]+"|"+dv[0]["CompName"];
			// Escapes for a single-quoted JS literal. Backslash is doubled first, a quote becomes
			// \', and < becomes \x3c so a "</script>" in the data cannot end the script block.
			Response.Write("<script language='javascript'>"+"var proList='"+para.Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n")+"';window.returnValue=proList;window.close();</script>");
		}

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
			this.TreeView1.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeView1_SelectedIndexChange);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCanel.Click += new System.EventHandler(this.btnCanel_Click);
		}
		#endregion

		#region 事件
		/// <summary>
		/// 初加载时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// Preselects from the CompID query value. Absent or empty, it falls back to the
				// first root node's CompID, which needs at least one root to exist.
				txTemp.Value = Request.QueryString["CompID"];
				ds = db.SelectDataBase("select * from tCompany ");
				this.AddTreeRoot(null,this.TreeView1);
				if (txTemp.Value == "")
				{
					txTemp.Value = this.TreeView1.Nodes[0].NodeData;
				}
			}
		}

		/// <summary>
		/// 树节点改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
		{ 
			Microsoft.Web.UI.WebControls.TreeNode newNode = this.TreeView1.GetNodeFromIndex(e.NewNode);
			txTemp.Value = newNode.NodeData;
			// Selecting a node returns the company at once, so no OK click is needed; null
			// arguments work because btnOK_Click reads neither of them.
			btnOK_Click(null,null);
		}
		#endregion

	}
}
