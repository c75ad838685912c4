/*
 * Maintains a hierarchy of classes shown as a tree, built recursively from rows of
 * TPdClass.GetDataSet that have no parent. The selected node's ClassID lives in the hidden txID,
 * its ParentID in txParentID, and the pending action in txStatus ("0", "1" or "2" for adding
 * above, beside or below; "ok" to rebuild). Handlers that change data set txStatus to "ok" and
 * call Page_Load again, whose postback branch reloads ds and redraws the tree within the same
 * request. Add, modify and delete are gated both on the server and by client-side onclick blocks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;
using Microsoft.Web.UI.WebControls;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;
using TreeView = Microsoft.Web.UI.WebControls.TreeView;

public partial class Produce_PdCar : PageBase
{
    /// <summary>
    /// Holds every class row; it must be filled before AddTreeRoot or AddTree runs, since both read
    /// it.
    /// </summary>
    DataSet ds = new DataSet();
    TPdClass pc = new TPdClass();

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }
    
    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnMove.Click += new ImageClickEventHandler(this.btnMove_Click);
        this.btnEditTop.Click += new ImageClickEventHandler(this.btnEditTop_Click);
        this.btnEditUp.Click += new ImageClickEventHandler(this.btnEditUp_Click);
        this.btnEditDown.Click += new ImageClickEventHandler(this.btnEditDown_Click);
        this.btnSave.Click += new ImageClickEventHandler(this.btnSave_Click);
        this.btnDel.Click += new ImageClickEventHandler(this.btnDel_Click);
        this.TreeView1.SelectedIndexChange += new SelectEventHandler(this.TreeView1_SelectedIndexChange);
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        // 在此处放置使用代码以初始化页面
        if(!IsPostBack)
        {
            // PageBind runs before the tree exists and before txID is set, so on a first visit it
            // shows the first class row, if there is one.
            PageBind();
            ds = pc.GetDataSet(true, "");
            AddTreeRoot(null, TreeView1);
            // With at least one class, the first root is selected; with none, only Save stays
            // usable, and it then creates a top-level class.
            if (IsRoot())
                txID.Value = TreeView1.Nodes[0].NodeData;
            else
            {
                btnEditTop.Visible = false;
                btnEditUp.Visible = false;
                btnEditDown.Visible = false;
            }
            btnMove.Attributes.Add("onClick", "SelectCar();");
            btnDel.Attributes.Add("onClick", "return confirm('确定要删除吗？')");
            IsPower();

        }
        else
        {
            // On a postback Page_Load runs before the click handlers, so this branch fires when
            // txStatus arrives as ok, or when a handler sets it and calls Page_Load again.
            if (txStatus.Value == "ok")
            {
                TreeView1.Nodes.Clear();
                ds = pc.GetDataSet(true, "");
                AddTreeRoot(null, TreeView1);
                txStatus.Value = "";
            }
        }
    }

    /// <summary>
    /// Only called with child null here: each row whose ParentID is empty (a database null) becomes
    /// a root, and AddTree adds its subtree. With a non-null child, every row would be attached
    /// under that child.
    /// </summary>
    private void AddTreeRoot(TreeNode child, TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);
       
        TreeNode node;

        foreach (DataRowView drv in dv)
        {
            node = new TreeNode();
            node.Text = drv["ClassName"].ToString();
            node.NodeData = drv["ClassID"].ToString(); // 事件触发用参数
            if (child == null)
            {
                if (drv["ParentID"].ToString() == "")
                {
                    Tr.Nodes.Add(node);
                    AddTree(int.Parse(drv["ClassID"].ToString()), node, Tr);
                }

            }
            else
            {
                child.Nodes.Add(node);
                AddTree(int.Parse(drv["ClassID"].ToString()), node, Tr);
            }
            node.Expanded = true;   // 节点全部展开
        }
    }

    /// <summary>
    /// Adds the rows whose ParentID equals the given ID under child, then recurses on each,
    /// building the subtree depth first. For example, with rows 1 (root), 3 (parent 1) and 7
    /// (parent 3), AddTree(1) adds 3 and AddTree(3) adds 7.
    /// </summary>
    private void AddTree(int ParentID, TreeNode child, TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);
        dv.RowFilter = "ParentID = " + ParentID.ToString();
        TreeNode node;
        foreach (DataRowView drv in dv)
        {
            node = new TreeNode();
            node.Text = drv["ClassName"].ToString();
            node.NodeData = drv["ClassID"].ToString(); // 事件触发用参数
            if (child == null)
            {
                Tr.Nodes.Add(node);
                AddTree(int.Parse(drv["ClassID"].ToString()), node, Tr);
            }
            else
            {
                child.Nodes.Add(node);
                AddTree(int.Parse(drv["ClassID"].ToString()), node, Tr);
            }
            node.Expanded = true;   // 节点全部展开
        }
    }


    private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
    {
        // Stores the picked node's ClassID and reloads the edit fields for it.
        TreeNode node = TreeView1.GetNodeFromIndex(e.NewNode);
        txID.Value = node.NodeData;   // 将该结点数据保存到HiddenField中
        PageBind();
    }

    private void PageBind()
    {
        DataView dv;
        int classID;
        if (txID.Value != "" && int.TryParse(txID.Value, out classID))
        {
            // The class must still exist, since the first row is read without checking the count.
            dv = new DataView(pc.GetDataSet(true, " and ClassID=" + classID.ToString()).Tables[0]);
            txParentID.Value = dv[0]["ParentID"].ToString();
            txCarName.Text = dv[0]["ClassName"].ToString();
            txManger.Text = dv[0]["ClassType"].ToString();
            txMemo.Text = dv[0]["Memo"].ToString();
        }
        else
        {
            // Without a valid txID, the first row of the whole list fills the fields; an empty
            // list leaves them as they are.
            dv = new DataView(pc.GetDataSet(true, "").Tables[0]);
            if (dv.Count > 0)
            {
                txParentID.Value = dv[0]["ParentID"].ToString();
                txCarName.Text = dv[0]["ClassName"].ToString();
                txManger.Text = dv[0]["ClassType"].ToString();
                txMemo.Text = dv[0]["Memo"].ToString();
            }
        }
    }

    

    private void btnMove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        int moveID, moveTo;
        // txMove is a hidden value posted with the form. Both IDs must be integers, and
        // MoveCarData must report at least one changed row, before the tree is rebuilt.
        if (int.TryParse(txID.Value, out moveID) && int.TryParse(txMove.Value, out moveTo) && pc.MoveCarData(txID.Value, txMove.Value) > 0)
        {
            txStatus.Value = "ok";
            Page_Load(null, null);
        }
    }

    private void btnEditTop_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // 增加上一级
        if (GetParentID(txID.Value) == "")
        {
            Tools.ShowMessage(KPopupWin1, "提示", "不能在顶级添加上一级！",200,150);
            return;
        }
        // The fields are cleared for the new class; the status code tells btnSave_Click which kind
        // of insert to perform.
        txCarName.Text = "";
        txManger.Text = "";
        txMemo.Text = "";
        txStatus.Value = "0";  // 表示在些添加上一级
    }

    private void btnEditUp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        //增加同一级
        txCarName.Text = "";
        txManger.Text = "";
        txMemo.Text = "";
        txStatus.Value = "1";  // 表示在些添加同一级
       
    }

    private void btnEditDown_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // 添加下一级
        txCarName.Text = "";
        txManger.Text = "";
        txMemo.Text = "";
        txStatus.Value = "2";
    }

    private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // 添加分类
        if (!TGlobal.HaveRight(this.Page,22010,"A","") || !TGlobal.HaveRight(this.Page,22010,"M",""))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...",200,150);
            return;
        }
        if (txCarName.Text == "")
        {
            Tools.ShowMessage(KPopupWin1, "提示", "名称不能为空！",200,150);
            return;
        }
        int n;
        // Non-numeric IDs stop the save without any message.
        if ((txID.Value != "" && !int.TryParse(txID.Value, out n)) || (txParentID.Value != "" && !int.TryParse(txParentID.Value, out n)))
            return;
        if (IsRoot())
        {
            if (txStatus.Value == "0")
            {
                // Status 0 adds above: the new class takes the parent of the current parent. For
                // example, if current 7 has ParentID 3 and class 3 has ParentID 1, the new class
                // gets parent 1; a root parent yields "", which becomes "null" for a top-level
                // class.
                string ParentID = GetParentID(txParentID.Value);
                if (ParentID == "") ParentID = "null";
                pc.UpdateCarData(true, "", ParentID, txCarName.Text, txManger.Text, txMemo.Text);

                txStatus.Value = "ok";
                Page_Load(null, null);
            }
            else if (txStatus.Value == "1")
            {
                // Status 1 adds a sibling that shares the current class's parent, or a top-level
                // class when there is no parent.
                string ParentID = txParentID.Value == "" ? "null" : txParentID.Value;
                pc.UpdateCarData(true, "", ParentID, txCarName.Text, txManger.Text, txMemo.Text);
                txStatus.Value = "ok";
                Page_Load(null, null);
            }
            else if (txStatus.Value == "2")
            {
                // Status 2 adds a child under the current class.
                pc.UpdateCarData(true, "", txID.Value, txCarName.Text, txManger.Text, txMemo.Text);
                txStatus.Value = "ok";
                Page_Load(null, null);
            }
            else
            {
                // Any other status, including empty after a rebuild, updates the current class's
                // name, type and memo in place.
                pc.UpdateCarData(false, txID.Value, "", txCarName.Text, txManger.Text, txMemo.Text);
                txStatus.Value = "ok";
                Page_Load(null, null);
            }
        }
        else
        {
            // With no classes yet, the new class is inserted as top-level. On success the add
            // buttons reappear and the first root becomes the selection.
            if (pc.UpdateCarData(true, "", "null", txCarName.Text, txManger.Text, txMemo.Text) > 0)
            {
                btnEditTop.Visible = true;
                btnEditUp.Visible = true;
                btnEditDown.Visible = true;
                txStatus.Value = "ok";
                Page_Load(null, null);
                txID.Value = TreeView1.Nodes[0].NodeData;
            }
        }
    }

    /// <summary>
    /// Returns the stored ParentID as text, "" when that column is null, and "null" when ID is not
    /// an integer or no row matches.
    /// </summary>
    private string GetParentID(string ID)
    {
        int classID;
        if (!int.TryParse(ID, out classID))
            return "null";
        DataView dv = new DataView(pc.GetDataSet(true, " and ClassID=" + classID.ToString()).Tables[0]);
        if (dv.Count != 0)
            return dv[0]["ParentID"].ToString();
        else
            return "null";

    }

    private bool IsRoot()
    {
        // True when the tree holds at least one node, meaning at least one class exists.
        return TreeView1.Nodes.Count > 0;
    }

    private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // 删除当前级
        if (!TGlobal.HaveRight(this.Page,22010,"D",""))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...",200,150);
            return;
        }
        int delID;
        // A non-numeric txID and a delete that changes no rows both end in the refusal message of
        // the else branch.
        if (int.TryParse(txID.Value, out delID) && pc.DelCarData(txID.Value) > 0)
        {
            txStatus.Value = "ok";
            Page_Load(null, null);
            if (IsRoot())
            {
                TreeNode node = TreeView1.GetNodeFromIndex(TreeView1.SelectedNodeIndex);
                // After the rebuild, the selection falls back to the first root when no node is
                // selected.
                txID.Value = node != null ? node.NodeData : TreeView1.Nodes[0].NodeData;
            }
            if (IsRoot())
            {
                // The fields are then filled from the first row of the whole list, not from the
                // node chosen above.
                DataView dv = new DataView(pc.GetDataSet(true, "").Tables[0]);
                txParentID.Value = dv[0]["ParentID"].ToString();
                txCarName.Text = dv[0]["ClassName"].ToString();
                txManger.Text = dv[0]["ClassType"].ToString();
                txMemo.Text = dv[0]["Memo"].ToString();
            }
            else
            {
                // When the last class is gone the add buttons are hidden, as on a first load with
                // an empty tree.
                btnEditTop.Visible = false;
                btnEditUp.Visible = false;
                btnEditDown.Visible = false;
            }
        }
        else
            Tools.ShowMessage(KPopupWin1, "提示", "此级有下一级或下在使用！",200,150);
    }
	#region  权限设置函数
	/// <summary>
	/// Adds client-side onclick handlers that alert and cancel the postback; the server handlers
	/// still check the same rights. Save is blocked when either right A or right M is missing,
	/// matching btnSave_Click.
	/// </summary>
	private void IsPower()
	{
		if (!TGlobal.HaveRight(this.Page,22010,"A",""))  
        {//保存
            this.btnSave.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            
        }
		if (!TGlobal.HaveRight(this.Page,22010,"M",""))  
        {//修改
            this.btnSave.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            
        }
		if (!TGlobal.HaveRight(this.Page,22010,"D",""))  
        {//删除
            this.btnDel.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            
        }
	}
	#endregion
}
