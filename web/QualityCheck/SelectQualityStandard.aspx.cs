/*
 * Lets the user tick quality check standards and hand them back to the window that opened this
 * one. Database.ProcPages pages the grid over tQuantityCheckstandard, 15 rows at a time. The grid
 * is either unfiltered, filtered by GoodsTypeID (from the DataID query value or a tree node), or
 * filtered by a CheckProject prefix search. ViewState["SearchMode"] tells
 * KProcPage1_PageIndexChanged whether to repeat the search or call PageBind; choosing a tree node
 * clears it. btnOK escapes the posted chkID values into a script that sets window.returnValue and
 * closes the window.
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
/// QualityCheck_SelectQualityStandard 的摘要说明。
/// </summary>
public class QualityCheck_SelectQualityStandard : PageBase
{
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected HtmlInputHidden txProjectID;
    protected ImageButton btnOK;
    protected TextBox txInputCP;
    protected ImageButton SearchImageButton;
    protected TreeView TreeView1;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected IXRIRA.WebComponents.kProcPage KProcPage1;
    protected Panel SelectPanel;
    protected HtmlForm Form1;

	#region 变量
    Database db = new Database();
    /// <summary>
    /// Loaded only on first load; on a postback it has no tables, so the tree builders must not run
    /// before it is loaded again.
    /// </summary>
    DataSet ds = new DataSet();
    TQualityCheckStandard qcs = new TQualityCheckStandard();
    #endregion //End 变量

    #region 方法

    /// <summary>
    /// Same recursive build as the standard list uses: rows whose ParentDataID equals ParentID go
    /// under child, each one followed by its own subtree.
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
            node.Expanded = true;
        }
    }

    /// <summary>
    /// With child null, rows whose ParentDataID prints as empty become top-level nodes, and AddTree
    /// fills in below them.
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

    private void btnOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string proList;
        // Form values are null when no chkID box was ticked; when several are ticked, their values
        // arrive joined by commas.
        if (Request.Form["chkID"] == null)
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择质检标准！", 300, 200);
            return;
        }
        // Backslashes are doubled first, so the backslashes added by the later replacements are
        // not doubled again. The other replacements keep the value inside a single-quoted
        // JavaScript string and stop < and > from forming tags. For example, a'b becomes a\'b.
        proList = Request.Form["chkID"].ToString().Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
        Response.Write("<script language='javascript'>var proList='" + proList + "';window.returnValue=proList;window.close();</script>"); //返回值
    }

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
		this.btnOK.Click += new System.Web.UI.ImageClickEventHandler(this.btnOK_Click);
        this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
        this.TreeView1.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeView1_SelectedIndexChange);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
    }

    #endregion
    private void Page_Load(object sender, System.EventArgs e)
	{
        if (!Page.IsPostBack)
        {
            // The DataID query value is applied as a GoodsTypeID filter in PageBind.
            txProjectID.Value = Request.QueryString["DataID"];
            KProcPage1.CurrentPageIndex = 1;
            if (txProjectID.Value == "")
            {
                PageBind(true);
            }
            else
            {
                PageBind(false);
            }
            // ds is loaded only here, so the tree is built only on first load.
            ds = qcs.GetDataSet();
            AddTreeRoot(null, TreeView1);
        }
	}

    #region KProcPage1_PageIndexChanged
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        this.KProcPage1.CurrentPageIndex=e.NewPageIndex ;
        // In search mode the search is rerun with a null event argument, so the new page index is
        // kept.
        if (ViewState["SearchMode"] != null)
        {
            SearchImageButton_Click(sender, null);
        }
        else
        {
            PageBind(string.IsNullOrEmpty(txProjectID.Value)); //bind  dataTable
        }
    }
    #endregion

    #region PageBind
    private void PageBind(bool pare)
    {
        int pages=1;
        if (pare)
        {
            // ProcPages receives the base query, the key column ProjectID and 15 rows per page,
            // and sets pages through ref.
            KProcPage1.ConnDs=db.ProcPages("SELECT ProjectID,CheckProject,CheckStandard,Memo FROM tQuantityCheckstandard","ProjectID","",KProcPage1.CurrentPageIndex,15,ref pages);
        }
        else
        {
            int goodsTypeID;
            // A non-numeric value leaves goodsTypeID at 0, so the query always gets a number; for
            // example, "12" gives where GoodsTypeID=12.
            int.TryParse(this.txProjectID.Value, out goodsTypeID);
            KProcPage1.ConnDs=db.ProcPages("SELECT ProjectID,CheckProject,CheckStandard,Memo FROM tQuantityCheckstandard where GoodsTypeID="+goodsTypeID.ToString(),"ProjectID","",KProcPage1.CurrentPageIndex,15,ref pages);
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
        // e is null only when paging calls this method, and paging must keep its page index.
        if (e != null) KProcPage1.CurrentPageIndex = 1;
        ViewState["SearchMode"] = true;
        // Uses the textbox's current text, so editing it before paging changes the search. Single
        // quotes are doubled; for example, ab gives LIKE 'ab%'.
        KProcPage1.ConnDs=db.ProcPages("SELECT ProjectID,CheckProject,CheckStandard,Memo FROM tQuantityCheckstandard WHERE CheckProject LIKE '"+txInputCP.Text.Replace("'", "''")+"%'","ProjectID","",KProcPage1.CurrentPageIndex,15,ref pages);
        KProcPage1.Pages=pages;
        KProcPage1.BindPager();
    }
    #endregion

    //树形菜单点击事件
    private void TreeView1_SelectedIndexChange(object sender, TreeViewSelectEventArgs e)
    {
        TreeNode tn = TreeView1.GetNodeFromIndex(e.NewNode);
        this.txProjectID.Value = tn.NodeData;
        // Leaves search mode, so later paging follows the tree filter.
        ViewState.Remove("SearchMode");
        PageBind(false);
    }
}
