/*
 * Builds a TreeView from a self-referencing database table whose table, columns, filters and link
 * targets the host sets through properties before Page_Load. On the first request, and only when
 * IsCreatTree is set, InitTree creates the roots and then fills each level recursively. The roots
 * are either one fixed RootName node or the rows with no parent. addNode asks getRoot for a node's
 * children, and getRoot returns them packed as "ids;names". InitNode builds each node and chooses
 * its link from IsParent, IsChild, UsingUrlLink and UrlType. CheckedIDs walks the finished tree
 * and collects the ids of checked nodes.
 */
using System;
using System.Data;
using System.Web;
using System.Text;

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using Microsoft.Web.UI.WebControls;

public class Config_TreeView : UserControlBase
{
	protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
	/// <summary>
	/// Applied to every node InitNode creates.
	/// </summary>
	protected bool _CheckBox ;
	protected bool _Expanded ;
	protected string _IDColName ;
	protected int _IDValue ;
	protected bool _IsChild ;
	/// <summary>
	/// Page_Load builds the tree only when the host has set this to true.
	/// </summary>
	protected bool _IsCreatTree ;
	/// <summary>
	/// Page_Load sets this when InitTree finds no root rows and IsChild is false.
	/// </summary>
	protected	bool _IsNew ;
	protected bool _IsParent ;
	protected string _MyUrl ; 
	protected string _NameColnm ; 
	protected string _ParentIDColName ;
	/// <summary>
	/// In IsChild mode, getRoot adds "and &lt;this column&gt; = &lt;ParentTableColValue&gt;" to
	/// every query. The value is appended as-is, so string values must carry their own quotes.
	/// </summary>
	protected string _ParentTableColName ;
	protected string _ParentTableColTxt ;
	protected string _ParentTableColValue ;
	/// <summary>
	/// When not null, InitTree adds a single root with this caption and node data "null", and rows
	/// with a null parent become its children.
	/// </summary>
	protected string _RootName ;
	/// <summary>
	/// Appended right after the parent-id condition with no space or "and" added, so a filter must
	/// start with something like " and ...".
	/// </summary>
	protected string _Swhere ;
	protected string _TableName;
	
	/// <summary>
	/// Only "JAVASCRIPT", in any letter case, changes behaviour: it makes non-parent nodes call
	/// fnEdit with their id.
	/// </summary>
	protected string _UrlType = "FILE" ;
	/// <summary>
	/// True gives nodes plain query-string links. False gives script that sets fields in the page's
	/// first form and submits it to MyUrl.
	/// </summary>
	protected bool _UsingUrlLink = true ;

	/// <summary>
	/// Initializes the web form.
	/// </summary>
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: This call is required by the ASP+ Web Form Designer.
		//
		InitializeComponent();
		base.OnInit(e);
	}
    private void InitializeComponent()
    {    
	}
	/// <summary>
	/// InitTree returns 0 only when RootName is null and no root rows exist.
	/// </summary>
	private void Page_Load(object sender, System.EventArgs e)
	{
		if( _IsCreatTree==true )
		{
			if (Page.IsPostBack==false)
			{ 
				if (InitTree(TreeView1.Nodes)==0)
				{
					if (_IsChild==false)
					{
						//IsNew ==true ：说明是最新添加的节点
						_IsNew = true ;
					}
				}
			}
		}
	}

	/// <summary>
	/// Expanded nodes are marked Expandable Always, and the rest CheckOnce. IsParent takes
	/// precedence over IsChild. For example, with IsParent set, UsingUrlLink true and MyUrl
	/// "List.aspx", node 5 named "A" links to "List.aspx?pid=5&amp;pname=A". The form-post variants
	/// need form fields named pid and pname, plus id and cname in IsChild mode.
	/// </summary>
	public Microsoft.Web.UI.WebControls.TreeNode InitNode(string sNodeData,string sNodeTxt,bool BCheckBox,bool BExpanded)
	{
		Microsoft.Web.UI.WebControls.TreeNode TreeNode1 = new Microsoft.Web.UI.WebControls.TreeNode();

		TreeNode1.NodeData = sNodeData;
		TreeNode1.Text = sNodeTxt;
		if ( BCheckBox == true)
		{
			TreeNode1.CheckBox = true;
		}
		if (BExpanded == true)
		{
			TreeNode1.Expanded = true ;
			TreeNode1.Expandable = Microsoft.Web.UI.WebControls.ExpandableValue.Always;  
		}
		else
		{
			TreeNode1.Expanded = false ;
			TreeNode1.Expandable = Microsoft.Web.UI.WebControls.ExpandableValue.CheckOnce;   
		}

		if (_IsParent == true)
		{
			if (_UsingUrlLink == false)
			{
				TreeNode1.NavigateUrl = "javascript:document.forms[0].action='" + _MyUrl +"';document.forms[0].pid.value='" + sNodeData + "';document.forms[0].pname.value='" + sNodeTxt + "';document.forms[0].submit();" ;
			}
			else
			{
				TreeNode1.NavigateUrl = _MyUrl +"?pid=" +  sNodeData +"&pname=" + sNodeTxt ;
			}
		}else if ( _IsChild == true)
		{
			if (_UsingUrlLink == false)
			{
				TreeNode1.NavigateUrl = "javascript:document.forms[0].action='" + _MyUrl +"';document.forms[0].pid.value='" + _ParentTableColValue + "';document.forms[0].id.value='" + sNodeData + "';document.forms[0].pname.value='" + _ParentTableColTxt + "';document.forms[0].cname.value='" + sNodeTxt + "';document.forms[0].submit();" ;
			}
			else
			{
				TreeNode1.NavigateUrl = _MyUrl +"?pid=" +  _ParentTableColValue+
							"&id=" + sNodeData + "&pname=" + _ParentTableColTxt + "&cname=" + sNodeTxt;
			}
			if ( _UrlType.ToUpper().Equals("JAVASCRIPT") == true)
			{
				TreeNode1.NavigateUrl = "javascript:fnEdit(" + sNodeData + ")";
			}
			// The ID is assigned only in the IsChild and default branches, and CheckedIDs reports
			// node.ID.
			TreeNode1.ID = sNodeData;
		}
		else
		{	
			if (_UsingUrlLink == false)
			{
				TreeNode1.NavigateUrl = "javascript:document.forms[0].action='" + _MyUrl +"';document.forms[0].id.value='" + sNodeData + "';document.forms[0].submit();" ;
			}
			else
			{
				TreeNode1.NavigateUrl = _MyUrl + "?id=" +  sNodeData;
			}
			if ( _UrlType.ToUpper().Equals("JAVASCRIPT") == true)
			{
				TreeNode1.NavigateUrl = "javascript:fnEdit(" + sNodeData + ")";
			}
			TreeNode1.ID = sNodeData;
        }
		return TreeNode1;
	}			
	/// <summary>
	/// When the collection is empty, it first adds the roots. It then walks each node: a node with
	/// no children gets them through addNode and is walked further unless addNode found none. A
	/// node that already has children is walked twice. No node is duplicated, because addNode runs
	/// only for nodes without children.
	/// </summary>
	public int InitTree(Microsoft.Web.UI.WebControls.TreeNodeCollection Nnodes)
	{	
		if(Nnodes.Count == 0)
		{
			if ( _RootName != null)   //创建根节点
			{
				Microsoft.Web.UI.WebControls.TreeNode node1 = new Microsoft.Web.UI.WebControls.TreeNode();
				node1 = InitNode("null",_RootName,_CheckBox,_Expanded);
				Nnodes.Add(node1);
			}
			else
			{//  添加根节点
				// Passing "null" lets getRoot fall back to an "is null" parent test.
				string idsAndNames = getRoot("null");
				if(idsAndNames=="")
				{
					return 0;
				}
				string[] parts=idsAndNames.Split(';');
				string[] ids=parts[0].Split(','),names=parts[1].Split(',');
				for(int i=0;i<ids.Length;i++)
				{
					Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode();
					node = InitNode(ids[i],names[i],_CheckBox,_Expanded);
					Nnodes.Add(node);
					addNode(ids[i],node);
				}
			}
		}
		for (int j=0;j<Nnodes.Count;j++)
		{
			Microsoft.Web.UI.WebControls.TreeNode node = Nnodes[j];
			if (node.Nodes.Count != 0)
			{
				InitTree(node.Nodes); 
			}
			else
			{   // 添加子节点
				if(addNode(node.NodeData.ToString(),node) == 0) //无子节点，说明是最后一级
					continue;
			}
			InitTree(node.Nodes); 
		}		
		return 1;
	} 

	/// <summary>
	/// Appends one child under PNode for each row whose parent column equals IDValue. It returns 0
	/// when there are none and 1 otherwise.
	/// </summary>
	public int addNode(string IDValue,Microsoft.Web.UI.WebControls.TreeNode PNode)
	{
		string idsAndNames = getRoot(IDValue);
		if(idsAndNames=="")
			return 0;
		string[] parts=idsAndNames.Split(';');
		string[] ids=parts[0].Split(','),names=parts[1].Split(',');
		for(int i=0;i<ids.Length;i++)
		{
			Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode();
			node = InitNode(ids[i],names[i],_CheckBox,_Expanded);
			PNode.Nodes.Add(node);
		}
		return 1;
	}

	/// <summary>
	/// Builds a query such as "select Id,Name from T where ParentId = 7", then adds Swhere and, in
	/// IsChild mode, the parent-table condition. It returns the ids and names joined by commas,
	/// with a semicolon between the two lists, for example "1,2;A,B", or an empty string when no
	/// rows match. Ids and names must not contain ',' or ';', because callers split on these and
	/// pair the results by index.
	/// </summary>
	public string getRoot(string ID)
	{
		DataSet Ds= new DataSet();
		StringBuilder Sb = new StringBuilder();
		string ids = "";
		string names = "";
		Sb.Append("select ");
		Sb.Append(_IDColName + "," + _NameColnm);
		Sb.Append(" from ");
		Sb.Append(_TableName);
		Sb.Append(" where ");
		Sb.Append(_ParentIDColName);
		Sb.Append(" = ");

		Sb.Append(ID);
		if (_Swhere!= null || _Swhere!="" )
		{
			Sb.Append(_Swhere);
		}
		if (_IsChild == true)
		{
			Sb.Append(" and ");
			Sb.Append(_ParentTableColName);
			Sb.Append(" = ");
			Sb.Append(_ParentTableColValue);
		}

		Ds = DBClass.dataSetQuery(Sb.ToString());

		System.Data.DataTable table = Ds.Tables[0];				
		// Under standard SQL null rules, "= null" matches no rows, so for the root request the
		// query is repeated with "is null".
		if((table.Rows.Count==0)&&(ID=="null"))//查找根节点
		{
			Sb=new StringBuilder();
			Sb.Append("select ");
			Sb.Append(_IDColName + "," + _NameColnm);
			Sb.Append(" from ");
			Sb.Append(_TableName);
			Sb.Append(" where ");
			Sb.Append(_ParentIDColName);
			Sb.Append(" is ");
			Sb.Append(ID);
			if (_Swhere!= null || _Swhere!="" )
			{
				Sb.Append(_Swhere);
			}
			if (_IsChild == true)
			{
				Sb.Append(" and ");
				Sb.Append(_ParentTableColName);
				Sb.Append(" = ");
				Sb.Append(_ParentTableColValue);
			}
			Ds=DBClass.dataSetQuery(Sb.ToString());
			table = Ds.Tables[0];				
			if(table.Rows.Count == 0)
				return "";
		}
		else if(table.Rows.Count == 0)  // 当此根节点下无其它节点返回
			return "";
		for(int i=0;i<table.Rows.Count;i++)
		{
			if(i==table.Rows.Count-1)
			{
				ids+=table.Rows[i][0].ToString();
				names+=table.Rows[i][1].ToString();
			}
			else
			{
				ids+=table.Rows[i][0].ToString()+",";
				names+=table.Rows[i][1].ToString()+",";
			}
		}	
		Ds.Dispose();
		table.Dispose();
		return ids+";"+names;	
	}

	private string _CheckedIDs="";  
/// <summary>
/// CheckBox Property
/// </summary>
public bool CheckBox
{
 get
 {
  return _CheckBox;
 }
 set
 {
  _CheckBox = value;
 }
}

/// <summary>
/// CheckedIDs Property
/// </summary>
public string CheckedIDs
{
 // Walks the tree, then drops the trailing comma: for example, nodes 3 and 8 checked give "3,8,"
 // and then "3,8".
 get
 {
				_SearchTree(TreeView1.Nodes);
				if(_CheckedIDs.Trim()!="")
					return _CheckedIDs.Substring(0,_CheckedIDs.Length-1);
				return _CheckedIDs;
 }
}
/// <summary>
/// Visits nodes depth-first, each parent before its children, and appends the ID of every checked
/// node followed by a comma.
/// </summary>
private void _SearchTree(Microsoft.Web.UI.WebControls.TreeNodeCollection nodes) 
{
	foreach(Microsoft.Web.UI.WebControls.TreeNode node in nodes)
	{
		if(node.Checked==true)
            _CheckedIDs += node.ID + ",";
		_SearchTree(node.Nodes);
	}

}
/// <summary>
/// Expanded Property
/// </summary>
public bool Expanded
{
 get
 {
  return _Expanded;
 }
 set
 {
  _Expanded = value;
 }
}
/// <summary>
/// IDColName Property
/// </summary>
public string IDColName
{
 get
 {
  return _IDColName;
 }
 set
 {
  _IDColName = value;
 }
}

/// <summary>
/// IDValue Property
/// </summary>
public int IDValue
{
 get
 {
  return _IDValue;
 }
 set
 {
  _IDValue = value;
 }
}
/// <summary>
/// IsChild Property
/// </summary>
public bool IsChild
{
 get
 {
  return _IsChild;
 }
 set
 {
  _IsChild = value;
 }
}
/// <summary>
/// IsCreatTree Property
/// </summary>
public bool IsCreatTree
{
 get
 {
  return _IsCreatTree;
 }
 set
 {
  _IsCreatTree = value;
 }
}

/// <summary>
/// IsNew Property
/// </summary>
public bool IsNew
{
 get
 {
  return _IsNew;
 }
 set
 {
  _IsNew = value;
 }
}

/// <summary>
/// IsParent Property
/// </summary>
public bool IsParent
{
 get
 {
  return _IsParent;
 }
 set
 {
  _IsParent = value;
 }
}

/// <summary>
/// MyUrl Property
/// </summary>
public string MyUrl
{
 get
 {
  return _MyUrl;
 }
 set
 {
  _MyUrl = value;
 }
}

/// <summary>
/// NameColnm Property
/// </summary>
public string NameColnm
{
 get
 {
  return _NameColnm;
 }
 set
 {
  _NameColnm = value;
 }
}
/// <summary>
/// ParentIDColName Property
/// </summary>
public string ParentIDColName
{
 get
 {
  return _ParentIDColName;
 }
 set
 {
  _ParentIDColName = value;
 }
}

/// <summary>
/// ParentTableColName Property
/// </summary>
public string ParentTableColName
{
 get
 {
  return _ParentTableColName;
 }
 set
 {
  _ParentTableColName = value;
 }
}

/// <summary>
/// ParentTableColTxt Property
/// </summary>
public string ParentTableColTxt
{
 get
 {
  return _ParentTableColTxt;
 }
 set
 {
  _ParentTableColTxt = value;
 }
}

/// <summary>
/// ParentTableColValue Property
/// </summary>
public string ParentTableColValue
{
 get
 {
  return _ParentTableColValue;
 }
 set
 {
  _ParentTableColValue = value;
 }
}

/// <summary>
/// RootName Property
/// </summary>
public string RootName
{
 get
 {
  return _RootName;
 }
 set
 {
  _RootName = value;
 }
}

/// <summary>
/// Swhere Property
/// </summary>
public string Swhere
{
 get
 {
  return _Swhere;
 }
 set
 {
  _Swhere = value;
 }
}

/// <summary>
/// UsingUrlLink Property
/// </summary>
public bool UsingUrlLink
{
 // Write-only. InitNode reads the field directly.
 set
 {
  _UsingUrlLink = value;
 }
}
/// <summary>
/// TableName Property
/// </summary>
public string TableName
{
 get
 {
  return _TableName;
 }
 set
 {
  _TableName = value;
 }
}

/// <summary>
/// UrlType Property
/// </summary>
public string UrlType
{
 get
 {
  return _UrlType;
 }
 set
 {
  _UrlType = value;
 }
}



}
