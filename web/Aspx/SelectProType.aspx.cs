/*
 * Popup that shows the base-data tree of one goods type and returns the DataID of the node the
 * user selects. The goods type and the DataID to leave out both come from the query string. The
 * tree is built recursively from tBaseDataTree, and each node's DataID is stored in NodeData.
 * Selecting a node writes a script that sets window.returnValue to that DataID and closes the
 * window. If no root node results, an alert is shown and the window closes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;
using ZDClass;
using Microsoft.Web.UI.WebControls;

public class Aspx_SelectProType : PageBase
{
	
    protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    /// <summary>
    /// Holds the GoodsType query value, which selects the tree's DataType.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden txGoodsType;
    /// <summary>
    /// Holds the DataID passed in, which is left out of the tree.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden txDataID;
    protected System.Web.UI.WebControls.Button btnCanel;
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    private Database db = new Database();
    DataSet ds = new DataSet();

    #region 增加组织树结构
    private void AddTree(int ParentID, Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);
        // Selects the rows whose ParentDataID equals ParentID, and each one recurses into its own
        // children, so the rows must form a tree.
        dv.RowFilter = "ParentDataID = " + ParentID.ToString();

        foreach (System.Data.DataRowView rowv in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode tn = new Microsoft.Web.UI.WebControls.TreeNode();
            tn.Text = rowv["DataValue"].ToString();
            // Stores the DataID that TreeView1_SelectedIndexChange returns when this node is
            // chosen.
            tn.NodeData = rowv["DataID"].ToString();

            if (child == null)
            {
                Tr.Nodes.Add(tn);
                this.AddTree(int.Parse(rowv["DataID"].ToString()), tn, Tr);
            }
            else
            {
                child.Nodes.Add(tn);
                this.AddTree(int.Parse(rowv["DataID"].ToString()), tn, Tr);
            }

            tn.Expanded = true;
        }
    }
    #endregion

    #region 增加根节点
    private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);

        foreach (System.Data.DataRowView rowv in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode tn = new Microsoft.Web.UI.WebControls.TreeNode();
            tn.Text = rowv["DataValue"].ToString();
            tn.NodeData = rowv["DataID"].ToString();

            if (child == null)
            {
                // Only rows with an empty ParentDataID become roots.
                if (rowv["ParentDataID"].ToString() == "")
                {
                    Tr.Nodes.Add(tn);
                    this.AddTree(int.Parse(rowv["DataID"].ToString()), tn, Tr);
                }
            }
            else
            {
                child.Nodes.Add(tn);
                this.AddTree(int.Parse(rowv["DataID"].ToString()), tn, Tr);
            }

            tn.Expanded = true;
        }
    }
    #endregion

    #region 判断是否为根节点
    /// <summary>
    /// True once AddTreeRoot has added at least one top-level node.
    /// </summary>
    private bool IsRoot()
    {
        if (TreeView1.Nodes.Count > 0)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 返回
    private void btnCanel_Click(object sender, System.EventArgs e)
    {
        Response.Write("<script language=javascript>window.close();</script>");
    }
    #endregion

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
        this.btnCanel.Click += new System.EventHandler(this.btnCanel_Click);
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            txGoodsType.Value = Request.QueryString["GoodsType"]; //产品类型
            txDataID.Value = Request.QueryString["DataID"];          //产品类型ID

            // The excluded DataID takes its whole subtree with it, because AddTree reaches rows
            // only through their parent, so neither that node nor any of its descendants can be
            // picked. A non-numeric value becomes NULL, and a comparison with NULL matches no
            // rows.
            ds = db.SelectDataBase("select * from tBaseDataTree where DataType=" + SqlNumber(txGoodsType.Value) + " and DataID<>" + SqlNumber(txDataID.Value) + "");
            this.AddTreeRoot(null, TreeView1);

            if (IsRoot())
            {
                // txTemp keeps the DataID of the first root node.
                txTemp.Value = TreeView1.Nodes[0].NodeData;
            }
            else
            {
                // With no root node there is nothing to choose, so the user is alerted and the
                // window closes.
                this.Response.Write("<script language='javascript'>alert('根节点不能移动！请选择下级名称。');window.close();</script>");
            }
        }
    }
	
    #region 产品类型选择
    private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
    {
        // e.NewNode is an index string that GetNodeFromIndex resolves to the node; its NodeData
        // holds the numeric DataID.
        string strProTypeName = this.TreeView1.GetNodeFromIndex(e.NewNode).NodeData;
        this.Response.Write("<script language='javascript'>var proList='" + strProTypeName + "';window.returnValue=proList;window.close();</script>");
    }
    #endregion

    private static string SqlNumber(string value)
    {
        long number;
        // For example, "15" stays "15", while null or "" becomes "NULL".
        return long.TryParse(value, out number) ? number.ToString() : "NULL";
    }
}
