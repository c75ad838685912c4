/*
 * Shows quality check standards in a paged grid beside a tree of categories, with search and
 * delete. The tree is rebuilt into the ds field from TQualityCheckStandard.GetDataSet by
 * AddTreeRoot and the recursive AddTree. Selecting a node puts its DataID in txProjectID and binds
 * the grid filtered by it. PageBind covers both the unfiltered and the filtered list and clears
 * search mode. SearchImageButton_Click stores its text in ViewState["SearchText"], so
 * KProcPage1_PageIndexChanged can keep paging through the search results. Deleting, or a dialog
 * that reports "1" in txTemp2, rebinds the unfiltered list and rebuilds the tree.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using ZDClass;
using Com.Beldador.Storage;
using TreeView = Microsoft.Web.UI.WebControls.TreeView;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;

/// <summary>
/// QualityCheck_QualityStandard 的摘要说明。
/// </summary>
public class QualityCheck_QualityStandard : PageBase
{
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected HtmlInputHidden txTemp;
    protected HtmlInputHidden txTemp2;
    protected HtmlInputHidden txProjectID;
    protected HtmlImage NewImageButton;
    protected HtmlImage btnEdit;
    protected ImageButton DelImageButton;
    protected Label labSheetName;
    protected TextBox txInputCP;
    protected ImageButton SearchImageButton;
    protected TreeView TreeView1;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected IXRIRA.WebComponents.kProcPage KProcPage1;
    protected HtmlForm Form1;

	#region 变量
    /// <summary>
    /// Empty on every request until GetDataSet is assigned; AddTree and AddTreeRoot read
    /// ds.Tables[0], so it must be loaded before either is called.
    /// </summary>
    DataSet ds = new DataSet();
    TQualityCheckStandard qcs = new TQualityCheckStandard();
	#endregion

    #region 方法

    /// <summary>
    /// Adds every row whose ParentDataID equals ParentID, under child or at the tree's top if child
    /// is null, then recurses on each new node's DataID. For example, rows 1 (no parent), 2 (parent
    /// 1) and 3 (parent 2) nest as 1 &gt; 2 &gt; 3. DataID must parse as an int, and parent links
    /// must form a tree, since a cycle would recurse without end.
    /// </summary>
    private void AddTree(int ParentID, TreeNode child, TreeView Tr)
    {
        DataView view = new DataView(ds.Tables[0]);
        view.RowFilter = "ParentDataID = " + ParentID.ToString();
        TreeNode node;
        foreach (DataRowView v in view)
        {
            node = new TreeNode();
            node.Text = v["DataValue"].ToString();
            node.NodeData = v["DataID"].ToString();
            if (child == null)
            {
                Tr.Nodes.Add(node);
                AddTree(int.Parse(v["DataID"].ToString()), node, Tr);
            }
            else
            {
                child.Nodes.Add(node);
                AddTree(int.Parse(v["DataID"].ToString()), node, Tr);
            }
            // Set after the children are added, so every node in the tree shows opened.
            node.Expanded = true;
        }
    }

    /// <summary>
    /// With child null, only rows whose ParentDataID prints as empty become top-level nodes; this
    /// includes DBNull, whose ToString gives "". AddTree then fills their subtrees. With a node
    /// given, every row is appended under that node.
    /// </summary>
    private void AddTreeRoot(TreeNode child, TreeView Tr)
    {
        DataView view = new DataView(ds.Tables[0]);
        TreeNode node;
        foreach (DataRowView v in view)
        {
            node = new TreeNode();
            node.Text = v["DataValue"].ToString();
            node.NodeData = v["DataID"].ToString();
            if (child == null)
            {
                if (v["ParentDataID"].ToString() == "")
                {
                    Tr.Nodes.Add(node);
                    AddTree(int.Parse(v["DataID"].ToString()), node, Tr);
                }
            }
            else
            {
                child.Nodes.Add(node);
                AddTree(int.Parse(v["DataID"].ToString()), node, Tr);
            }
            node.Expanded = true;
        }
    }

    #endregion

    #region Web 窗体设计器生成的代码
    protected new System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		}
	}

	protected new System.Web.HttpApplication ApplicationInstance
	{
		get
		{
			return this.Context.ApplicationInstance;
		}
	}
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
        this.DelImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.DelImageButton_Click);
        this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
        this.TreeView1.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeView1_SelectedIndexChange);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
    }

    #endregion
    /// <summary>
    /// Same browser-only gating as the record list, under right id 21001; the search button gets no
    /// check.
    /// </summary>
    private void IsPower()
    {
        //在这里设计权限
        if (!TGlobal.HaveRight(this.Page, 21001, "A", ""))
        {
            NewImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;"); //禁用新增按钮
        }
        if (!TGlobal.HaveRight(this.Page, 21001, "M", ""))
        {
            btnEdit.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;"); //禁用修改按钮
        }
        if (!TGlobal.HaveRight(this.Page, 21001, "D", ""))
        {
            DelImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;"); //禁用删除按钮
        }
    }
	private void Page_Load(object sender, System.EventArgs e)
	{
        if (!Page.IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_QualityStandard;
            // The GoodsTypeID query value preselects a category; when txProjectID is empty the
            // unfiltered list is bound instead.
            this.txProjectID.Value = Request.QueryString["GoodsTypeID"];
            KProcPage1.CurrentPageIndex = 1;
            if (this.txProjectID.Value == "")
            {
                PageBind(true);
            }
            else
            {
                PageBind(false);
            }
            // The grid is bound first and does not depend on ds; ds is loaded just before the tree
            // is built from it.
            ds = qcs.GetDataSet();
            AddTreeRoot(null, TreeView1);
            DelImageButton.Attributes.Add("onclick", "return confirm('你确定要删除该项记录吗？');");
            IsPower();
        }
        else
        {
            // After the edit dialog reports "1", the list goes back to unfiltered and drops any
            // tree filter. The tree is cleared before rebuilding so nodes are not added twice.
            if (txTemp2.Value == "1")
            {
                PageBind(true);
                TreeView1.Nodes.Clear();
                ds = qcs.GetDataSet();
                AddTreeRoot(null, TreeView1);
                txTemp2.Value = ""; //重置标记变量
            }
        }
	}

    //删除按钮
    private void DelImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Server-side repeat of the delete right, since the onclick alert only acts in the
        // browser.
        if (!TGlobal.HaveRight(this.Page, 21001, "D", ""))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 300, 200);
            return;
        }
        // txTemp holds the ProjectID that the last row click wrote.
        if ((this.txTemp.Value == "") || (this.txTemp.Value == null))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择质检标准！", 300, 200);
            return;
        }
        try
        {
            // A negative result leaves the page as it is, with no message. Zero or more rebinds
            // the unfiltered list and rebuilds the tree the same way Page_Load does.
            if (qcs.DelSheet(this.txTemp.Value) >= 0)
            {
                PageBind(true);
                //更新树
                TreeView1.Nodes.Clear();
                ds = qcs.GetDataSet();
                AddTreeRoot(null, TreeView1);
            }
        }
        catch
        {
            // Any exception, including one from the rebind or the rebuild, shows the in-use
            // message.
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "删除数据出错，可能此质检标准已在使用！", 300, 200);
        }
    }

    #region KDataGrid1_ItemDataBound
    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string hideText = e.Item.Cells[0].Text;
        string projectID = e.Item.Cells[1].Text;
        // Header and footer rows (ItemIndex -1), and rows whose key cell equals the grid's
        // HideText, get no scripts.
        if(e.Item.ItemIndex!=-1 && hideText!=KDataGrid1.HideText)
        {
            // A row click copies projectID into txTemp for the delete button; a double-click opens
            // QualityStandardEdit.aspx with it in a 600x320 modal.
            e.Item.Attributes.Add("onClick","document.all.txTemp.value="+projectID+";OnGridFoucsClick(this);");
            e.Item.Attributes.Add("onDblClick","OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../QualityCheck/QualityStandardEdit.aspx?projectid="+projectID+"',600,320,'txTemp2');");
        }
    }
    #endregion

    #region KProcPage1_PageIndexChanged
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        this.KProcPage1.CurrentPageIndex=e.NewPageIndex ;
        // SearchText is non-null only between a search and the next PageBind. In that window,
        // paging repeats the stored text rather than whatever the textbox now holds.
        if (ViewState["SearchText"] != null)
        {
            int pages=1;
            KProcPage1.ConnDs = qcs.GetSerchPages((string)ViewState["SearchText"], KProcPage1.CurrentPageIndex, out pages);
            KProcPage1.Pages=pages;
            KProcPage1.BindPager();
            return;
        }
        // Otherwise the filter is worked out again from txProjectID: empty means unfiltered.
        this.PageBind(string.IsNullOrEmpty(this.txProjectID.Value));
    }
    #endregion

    #region PageBind
    private void PageBind(bool pare)
    {
        // Clearing SearchText ends search mode, so later paging goes through this method.
        ViewState["SearchText"] = null;
        int pages=1;
        if (pare)
        {
            // pare true asks GetPages for every standard with an empty id; false passes the
            // selected category id.
            KProcPage1.ConnDs = qcs.GetPages(pare, "", KProcPage1.CurrentPageIndex, out pages);
        }
        else
        {
            KProcPage1.ConnDs = qcs.GetPages(pare, txProjectID.Value, KProcPage1.CurrentPageIndex, out pages);
        }
        KProcPage1.Pages=pages;
        KProcPage1.ControlToPaginate="KDataGrid1";
        KProcPage1.BindPager();

    }
    #endregion

    #region SearchImageButton_Click
    private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        int pages=1;
        // Stored so KProcPage1_PageIndexChanged can page through the same search.
        ViewState["SearchText"] = txInputCP.Text;
        KProcPage1.CurrentPageIndex = 1;
        KProcPage1.ConnDs = qcs.GetSerchPages(txInputCP.Text, KProcPage1.CurrentPageIndex, out pages);
        KProcPage1.Pages=pages;
        KProcPage1.BindPager();
    }
    #endregion

    private void TreeView1_SelectedIndexChange(object sender, TreeViewSelectEventArgs e)
    {
        // NewNode is an index string that the tree resolves back to the node; its NodeData is the
        // DataID set when the tree was built.
        TreeNode tn = TreeView1.GetNodeFromIndex(e.NewNode);
        this.txProjectID.Value = tn.NodeData;
        PageBind(false);
    }
}
