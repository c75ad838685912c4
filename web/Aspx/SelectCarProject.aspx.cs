/*
 * Shows a tree of class rows and sends the chosen class back to the opening dialog window as a
 * script that sets window.returnValue and closes it. Page_Load fills ds on the first request, then
 * AddTreeRoot and AddTree build the tree from it. The chosen ClassID is kept in the hidden txTemp
 * field, and btnOK_Click looks up that row and writes the script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using Com.Beldador.Storage;

public partial class Aspx_SelectCarProject : PageBase
{
	DataSet ds = new DataSet();
	TPdClass pc=new TPdClass();

	/// <summary>
	/// Adds each row whose ParentID equals ParentID under child (or at the top when child is null),
	/// then recurses with the new node's ClassID, so the walk is depth-first and nodes render
	/// expanded.
	/// </summary>
	private void AddTree(int ParentID,Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
	{	
		DataView dvtt=new DataView(ds.Tables[0]);
		dvtt.RowFilter="ParentID = " + ParentID; 

		foreach(DataRowView dr in dvtt)
		{	
			Microsoft.Web.UI.WebControls.TreeNode node =new Microsoft.Web.UI.WebControls.TreeNode();
			node.Text = dr["ClassName"].ToString();
			node.NodeData = dr["ClassID"].ToString();
	
			if (child == null)
			{		
				Tr.Nodes.Add(node) ;			
				AddTree(Convert.ToInt32(dr["ClassID"]),node,Tr);			
			}  
			else 
			{
				child.Nodes.Add(node);
				AddTree(Convert.ToInt32(dr["ClassID"]),node,Tr);
			}

            node.Expanded = true;
		}
	}

	/// <summary>
	/// With a null child, only rows whose ParentID is empty, which includes DBNull, become roots;
	/// rows (1, empty), (2, 1) and (3, 2) give 1 at the top, 2 under it and 3 under 2.
	/// </summary>
	private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
	{	
		DataView dvtt=new DataView(ds.Tables[0]);

		foreach(DataRowView dr in dvtt)
		{	
			Microsoft.Web.UI.WebControls.TreeNode node =new Microsoft.Web.UI.WebControls.TreeNode();
			node.Text = dr["ClassName"].ToString();
			node.NodeData = dr["ClassID"].ToString();
	
			if (child == null)
			{
                if (dr["ParentID"].ToString() == "")
                {
                    Tr.Nodes.Add(node);
                    AddTree(Convert.ToInt32(dr["ClassID"]), node, Tr);
                }
			}  
			else 
			{
				child.Nodes.Add(node);
				AddTree(Convert.ToInt32(dr["ClassID"]),node,Tr);
			}

            node.Expanded = true;
		}
	}

	private void btnCanel_Click(object sender, System.EventArgs e)
	{
		Response.Write("<script language=javascript>window.close();</script>");}

	private void btnOK_Click(object sender, System.EventArgs e)
	{
		Database db=new Database();
		DataView dv=new DataView();

		if(txTemp.Value!="")
		{
			dv.Table=db.SelectDataBase("SELECT * FROM tClassDoc where ClassID='" + txTemp.Value.Replace("'", "''") + "'").Tables[0];

			string strAdd;
			strAdd=dv[0]["ClassID"]+"|"+dv[0]["ParentID"]+"|"+dv[0]["ClassName"];
			// Backslashes are doubled first so that the escapes added after them are not doubled
			// again; for example ClassID 7, no parent and name Body give 7||Body.
			Response.Write("<script language='javascript'>var proList='"+ strAdd.Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n")+"';window.returnValue=proList;window.close();</script>");
		}
		else
			Response.Write("<script language='javascript'>alert('请选择一条数据。');</script>");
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

	private void Page_Load(object sender, System.EventArgs e)
	{
		if (!IsPostBack)
		{
			txID.Value=Request.QueryString["ID"];
			txTemp.Value=Request.QueryString["ClassID"];
			// Leaving out the row with this ID also drops its whole subtree, because AddTree only
			// reaches children through a parent that is present.
			if (txID.Value!="")
				ds=pc.GetDataSet(true," and ClassID<>'"+txID.Value.Replace("'", "''")+"'");
			else
				ds=pc.GetDataSet(true,"");

            AddTreeRoot(null, TreeView1);

			if(txTemp.Value==""&& TreeView1.Nodes.Count > 0)
			{
				txTemp.Value=TreeView1.Nodes[0].NodeData;
			}
        }
	}

	private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
	{
		Microsoft.Web.UI.WebControls.TreeNode GroupNode = TreeView1.GetNodeFromIndex(e.NewNode) ;
		txTemp.Value = GroupNode.NodeData;
        // Selecting a node returns it at once; btnOK_Click does not read its arguments, so null is
        // passed for both.
        btnOK_Click(null, null);
	}
}
