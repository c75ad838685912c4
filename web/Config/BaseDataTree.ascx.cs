/*
 * Edits one category of the hierarchical lookup table tBaseDataTree as a tree. The rows whose
 * DataType matches the control's DataType are loaded into a DataSet and turned into TreeView
 * nodes, and hidden fields plus a text box hold the selected node's ID, parent ID and name. The
 * three add buttons only clear the name and set txStatus to pick a save mode. ibnSave_Click,
 * ibtnDel_Click and ibtnMove_Click write to the table, set txStatus to "ok" and call Page_Load
 * again so the tree is rebuilt from the database. The host page sets DataType, Qxdata and Url,
 * which are kept in ViewState; Qxdata is the right code passed to TGlobal.HaveRight.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using ZDClass;
public partial class Config_BaseDataTree : UserControlBase
{
    /// <summary>
    /// db runs every query. ds holds the current DataType's rows that AddTreeRoot and AddTree read,
    /// and it is refilled before each rebuild.
    /// </summary>
    Database db = new Database();
    DataSet ds = new DataSet();
    /// <summary>
    /// Backing fields for the public properties. On a postback they start empty and Page_Load
    /// refills them from ViewState.
    /// </summary>
    string _DataType;
    int _Qxdata;
    string _Url;

    private void Page_Load(object sender, EventArgs e)
    {
        // Values the host page assigns only reach the first request directly, so postbacks take
        // them from ViewState. The Qxdata line tests for null because unboxing a missing entry to
        // int would throw.
        if (_DataType == null) _DataType = (string)ViewState["DataType"];
        if (_Qxdata == 0 && ViewState["Qxdata"] != null) _Qxdata = (int)ViewState["Qxdata"];
        if (_Url == null) _Url = (string)ViewState["Url"];
        if (!IsPostBack)
        {

            // The labels are indexed by DataType, so DataType must parse to a number from 0 to 6,
            // or int.Parse or the index throws.
            string[] typeNames = new string[7];
            typeNames[0] = "原料";
            typeNames[1] = "半成品";
            typeNames[2] = "产品";
            typeNames[3] = "配件";
            typeNames[4] = "易耗用品";
            typeNames[5] = "费用类别";
            typeNames[6] = "帐户";



            Label1.Text = typeNames[int.Parse(_DataType)];
            Label2.Text = typeNames[int.Parse(_DataType)];
            txGoodsType.Value = _DataType;
            // txID is still empty here, so this fills the name and parent fields from the type's
            // first row before the tree exists.
            PageBind();
            ds = db.SelectDataBase("select * from tBaseDataTree where DataType=" + _DataType);
            AddTreeRoot(null, TreeView1);
            // IsRoot only means the tree has at least one node, and in that case the first
            // top-level node becomes the selection. With an empty tree the add buttons are hidden,
            // which leaves adding a first top-level row as the only save path.
            if (IsRoot())
            {
                txID.Value = TreeView1.Nodes[0].NodeData;
                PageBind();
            }
            else
            {
                ibnEditTop.Visible = false;
                ibnEditUp.Visible = false;
                ibnEditDown.Visible = false;

            }

            // SelectProc runs in the browser; the move itself happens in ibtnMove_Click on the
            // postback.
            this.ibtnMove.Attributes.Add("onClick", "SelectProc();");
            ibtnDel.Attributes.Add("onClick", "return confirm('确定要删除吗？')");

            ISPower();
        }
        else
        {
            // Handlers set txStatus to "ok" before they call Page_Load. When it sees that value,
            // this branch rebuilds the tree from fresh rows and clears the flag, so other
            // postbacks run no query here.
            if (txStatus.Value == "ok")
            {
                TreeView1.Nodes.Clear();
                ds = db.SelectDataBase("select * from tBaseDataTree where DataType=" + _DataType);
                AddTreeRoot(null, TreeView1);
                txStatus.Value = "";
            }
        }

    }
    /// <summary>
    /// Adds each row whose ParentDataID equals ParentID under child, or at the top of Tr when child
    /// is null, then recurses into that row. Each call filters the whole table, so a three-level
    /// branch takes three nested calls, and every node added here is expanded.
    /// </summary>
    private void AddTree(int ParentID, Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);
        dv.RowFilter = "ParentDataID = " + ParentID.ToString();

        foreach (DataRowView drv in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode();
            node.Text = drv["DataValue"].ToString();
            node.NodeData = drv["DataID"].ToString();
            if (child == null)
            {
                Tr.Nodes.Add(node);
                AddTree(int.Parse(drv["DataID"].ToString()), node, Tr);
            }
            else
            {
                child.Nodes.Add(node);

                AddTree(int.Parse(drv["DataID"].ToString()), node, Tr);
            }
            node.Expanded = true; //true 顶级自动展开
        }
    }
    /// <summary>
    /// Starts the tree from rows with a null ParentDataID, since DBNull prints as "". Each such row
    /// goes to AddTree for its children, and top-level nodes are left collapsed.
    /// </summary>
    private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);


        foreach (DataRowView drv in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode();
            node.Text = drv["DataValue"].ToString();
            node.NodeData = drv["DataID"].ToString();
            if (child == null)
            {
                if (drv["ParentDataID"].ToString() == "")
                {
                    Tr.Nodes.Add(node);
                    AddTree(int.Parse(drv["DataID"].ToString()), node, Tr);
                }

            }
            else
            {
                child.Nodes.Add(node);

                AddTree(int.Parse(drv["DataID"].ToString()), node, Tr);
            }
            node.Expanded = false;
        }

    }
    /// <summary>
    /// NodeData carries the DataID, so picking a node stores that ID in txID and reloads the fields
    /// for it.
    /// </summary>
    private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
    {
        Microsoft.Web.UI.WebControls.TreeNode selectNode = TreeView1.GetNodeFromIndex(e.NewNode);
        txID.Value = selectNode.NodeData;
        PageBind();
    }
    /// <summary>
    /// Returns the row's ParentDataID as text. A top-level row gives "" because DBNull prints
    /// empty, and an unknown or non-numeric ID gives the string "null".
    /// </summary>
    private string GetParentID(string ID)
    {
        DataView dvData = new DataView(db.SelectDataBase("select * from tBaseDataTree where DataID=" + SqlNum(ID)).Tables[0]);
        if (dvData.Count != 0)
        {
            return dvData[0]["ParentDataID"].ToString();
        }
        return "null";
    }
    /// <summary>
    /// Fills the parent ID and name fields for txID within the current DataType. With no ID it uses
    /// the type's first row instead, and it leaves the fields unchanged when the type has no rows.
    /// </summary>
    private void PageBind()
    {

        if (txID.Value != "")
        {
            DataView dvData = new DataView(db.SelectDataBase("select * from tBaseDataTree where DataType=" + _DataType + " and DataID=" + SqlNum(txID.Value)).Tables[0]);
            txParentID.Value = dvData[0]["ParentDataID"].ToString();
            txDataName.Text = dvData[0]["DataValue"].ToString();

        }
        else
        {
            DataView dvData = new DataView(db.SelectDataBase("select * from tBaseDataTree where DataType=" + _DataType).Tables[0]);
            if (dvData.Count != 0)
            {
                txParentID.Value = dvData[0]["ParentDataID"].ToString();
                txDataName.Text = dvData[0]["DataValue"].ToString();
            }

        }



    }

    #region 网页生成代码
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.ibtnMove.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnMove_Click);
        this.ibnEditTop.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEditTop_Click);
        this.ibnEditUp.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEditUp_Click);
        this.ibnEditDown.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEditDown_Click);
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
        this.ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);
        this.TreeView1.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeView1_SelectedIndexChange);

    }
    #endregion
    /// <summary>
    /// Each missing right turns off a button. Without A, the add buttons get a script that alerts
    /// and returns false, which cancels the click. Without M, the save button gets the same script,
    /// and without D, delete is hidden.
    /// </summary>
    private void ISPower()
    {
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, _Qxdata, "A", ""))
        {
            ibnEditUp.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
            ibnEditDown.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
        }

        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, _Qxdata, "M", ""))
        {
            ibnSave.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");

        }
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, _Qxdata, "D", ""))
        {
            ibtnDel.Visible = false;
        }

    }

    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txID;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txParentID;
    protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txStatus;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txMove;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txGoodsType;
    protected IXRIRA.WebComponents.xMouseImage ibtnMove;
    protected IXRIRA.WebComponents.xMouseImage ibnEditTop;
    protected IXRIRA.WebComponents.xMouseImage ibnEditUp;
    protected IXRIRA.WebComponents.xMouseImage ibnEditDown;
    protected IXRIRA.WebComponents.xMouseImage ibnSave;
    protected IXRIRA.WebComponents.xMouseImage ibtnDel;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.TextBox txDataName;

    /// <summary>
    /// txStatus picks the save mode. 0 inserts under the selected node's grandparent, 1 inserts
    /// beside the selected node, 2 inserts under it, and any other value renames txID. An empty
    /// tree instead inserts a top-level row.
    /// </summary>
    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (txDataName.Text == "")
        {
            Tools.ShowMessage(KPopupWin1, "提示", "名称不能为空！", 200, 150);
            return;
        }
        // M is always required. A is also needed for every insert, meaning an empty tree or
        // txStatus 0, 1 or 2, so a rename with status "" on a non-empty tree needs only M.
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, _Qxdata, "M", "")
            || ((!IsRoot() || txStatus.Value == "0" || txStatus.Value == "1" || txStatus.Value == "2")
                && !Com.Beldador.Storage.TGlobal.HaveRight(this.Page, _Qxdata, "A", "")))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "对不起!您没有权限...", 200, 150);
            return;
        }

        if (IsRoot())
        {
            if (txStatus.Value == "0")
            {
                // txParentID holds the selected node's parent, and that parent's own parent
                // becomes the new row's parent. When that parent is top-level, GetParentID returns
                // "", which is mapped to null so the row lands at the top.
                string sPID = GetParentID(txParentID.Value);
                if (sPID == "")
                {
                    sPID = "null";
                }
                UpdateData(true, "", sPID, txDataName.Text, _DataType);
                txStatus.Value = "ok";
                // Calling Page_Load here shows the insert in this same response. It rebuilds only
                // because txStatus was set to "ok" first.
                Page_Load(null, null);

                return;
            }
            if (txStatus.Value == "1")
            {
                string sPID = (txParentID.Value == "") ? "null" : txParentID.Value;
                UpdateData(true, "", sPID, txDataName.Text, _DataType);
                txStatus.Value = "ok";
                Page_Load(null, null);
                return;
            }
            if (txStatus.Value == "2")
            {
                UpdateData(true, "", txID.Value, txDataName.Text, _DataType);
                txStatus.Value = "ok";
                Page_Load(null, null);
                return;
            }
            UpdateData(false, txID.Value, "", txDataName.Text, "");
            txStatus.Value = "ok";
            Page_Load(null, null);

            return;
        }
        // This inserts the first row of an empty tree. txID is set after the rebuild and PageBind
        // is not called, so the form keeps the name that was typed.
        if (UpdateData(true, "", "null", txDataName.Text, _DataType) > 0)
        {
            ibnEditTop.Visible = true;
            ibnEditUp.Visible = true;
            ibnEditDown.Visible = true;
            txStatus.Value = "ok";
            Page_Load(null, null);

            txID.Value = TreeView1.Nodes[0].NodeData;
        }

    }
    private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {

        int iDel;
        // A delete that throws SqlException or affects no rows is reported as a row that has
        // children or is in use, and the tree and fields stay as they were.
        try { iDel = db.UpdateDataBase("delete from tBaseDataTree where DataID=" + SqlNum(txID.Value)); }
        catch (System.Data.SqlClient.SqlException) { iDel = 0; }
        if (iDel <= 0)
        {
            Tools.ShowMessage(KPopupWin1, "提示", "此级有下一级或下在使用！", 200, 150);
            return;
        }
        txStatus.Value = "ok";
        Page_Load(null, null);
        // After the rebuild, the previously selected node is kept if its index still resolves;
        // otherwise the first top-level node is used. Its fields are then read back directly
        // rather than through PageBind.
        if (IsRoot())
        {
            Microsoft.Web.UI.WebControls.TreeNode selectNode = TreeView1.GetNodeFromIndex(TreeView1.SelectedNodeIndex) ?? TreeView1.Nodes[0];
            txID.Value = selectNode.NodeData;
        }




        if (IsRoot())
        {
            DataView dvData = new DataView(db.SelectDataBase("select * from tBaseDataTree where DataType=" + _DataType + " and DataID=" + SqlNum(txID.Value)).Tables[0]);
            txParentID.Value = dvData[0]["ParentDataID"].ToString();
            txDataName.Text = dvData[0]["DataValue"].ToString();

        }
        else
        {
            ibnEditTop.Visible = false;
            ibnEditUp.Visible = false;
            ibnEditDown.Visible = false;
        }

    }
    /// <summary>
    /// A top-level node, whose parent ID reads as "", has no level above it to insert into, so
    /// status 0 is refused.
    /// </summary>
    private void ibnEditTop_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (GetParentID(txID.Value) == "")
        {
            Tools.ShowMessage(KPopupWin1, "提示", "不能在顶级添加上一级！", 200, 150);
            return;
        }
        txDataName.Text = "";
        txStatus.Value = "0";

    }

    /// <summary>
    /// The add buttons write nothing. They only clear the name and leave a mode in txStatus for
    /// ibnSave_Click.
    /// </summary>
    private void ibnEditUp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        txDataName.Text = "";
        txStatus.Value = "1";
    }

    private void ibnEditDown_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        txDataName.Text = "";
        txStatus.Value = "2";

    }
    /// <summary>
    /// Each setter writes both the field and ViewState, which is how Page_Load recovers the values
    /// on postbacks.
    /// </summary>
    public string DataType
    {
        get { return _DataType; }
        set { _DataType = value; ViewState["DataType"] = value; }
    }
    public int Qxdata
    {
        get { return this._Qxdata; }
        set { this._Qxdata = value; ViewState["Qxdata"] = value; }
    }
    public string Url
    {
        get { return this._Url; }
        set { this._Url = value; ViewState["Url"] = value; }
    }
    /// <summary>
    /// When IsAdd is true this inserts a row under ParentDataID with type sDataType; otherwise it
    /// renames DataID. It returns UpdateDataBase's count. A ParentDataID of "null" or "" becomes
    /// SQL null through SqlNum, and sDataType is inserted as given.
    /// </summary>
    private int UpdateData(bool IsAdd, string DataID, string ParentDataID, string DataValue, string sDataType)
    {
        if (IsAdd)
        {
            return db.UpdateDataBase("insert into tBaseDataTree(ParentDataID,DataValue,DataType)values(" + SqlNum(ParentDataID) + ",'" + SqlText(DataValue) + "'," + sDataType + ")");
        }
        else
        {
            return db.UpdateDataBase("update tBaseDataTree set DataValue='" + SqlText(DataValue) + "' where DataID=" + SqlNum(DataID));
        }

    }
    /// <summary>
    /// txMove carries the chosen new parent ID. An empty value does nothing, and an update that
    /// affects zero rows skips the rebuild.
    /// </summary>
    private void ibtnMove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (txMove.Value == "" || txMove.Value == null)
        {
            return;
        }
        if (db.UpdateDataBase("update tBaseDataTree set ParentDataID=" + SqlNum(txMove.Value) + " where DataID=" + SqlNum(txID.Value)) > 0)
        {
            txStatus.Value = "ok";
            Page_Load(null, null);
        }
    }
    private bool IsRoot()
    {
        if (TreeView1.Nodes.Count > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Renders text as an SQL number. "42" gives 42, " 7" gives 7 because TryParse accepts
    /// surrounding whitespace, and "", "null" or "abc" give the keyword null.
    /// </summary>
    private static string SqlNum(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "null";
    }
    /// <summary>
    /// Doubles single quotes so the text stays inside its quoted SQL literal; for example, it's
    /// becomes it''s. A null value becomes empty text.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
}
