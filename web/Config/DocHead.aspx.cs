/*
 * Lists the document types stored in tDocType in a grid, filtered by the CompID query-string
 * value, beside a tree of companies whose nodes link back to this page with their own CompID. The
 * ds field holds the tCompany rows, and it must be filled before AddTreeRoot runs, because
 * AddTreeRoot and the recursive AddTree build the whole tree from that one table. The hidden
 * txCompID keeps the filter across postbacks, so paging, deleting and the reload after an edit all
 * rebuild the same query from it. The double-click script passes txDbClick to the edit dialog, and
 * a postback carrying "1" in that field reloads the grid and the tree.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Microsoft.Web.UI.WebControls;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
/// DocHead 的摘要说明。
/// </summary>
public class Config_DocHead : PageBase
{
    protected ZDClass.Database db = new ZDClass.Database();
    /// <summary>
    /// Each request gets a new page instance, so this table starts empty every time; each path that
    /// draws the tree queries tCompany into it first.
    /// </summary>
    DataSet ds = new DataSet();

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // The value stays in the hidden field, so later postbacks reuse this filter after the
            // query string is no longer read.
            txCompID.Value = Request.QueryString["CompID"];
            if (txCompID.Value != "")
            {
                // int.Parse turns the value into a number before it is joined into the SQL, e.g.
                // "5" gives "where CompID = 5"; a non-numeric value throws here.
                KDataGrid1.ConnDs = db.SelectDataBase("select * from tDocType where CompID = " + int.Parse(txCompID.Value));
            }
            else
            {
                KDataGrid1.ConnDs = db.SelectDataBase("select * from tDocType");
            }
            KDataGrid1.BindGrid();
            // Must come before AddTreeRoot, which reads ds.Tables[0].
            ds = db.SelectDataBase("select * from tCompany ");
            AddTreeRoot(null, TreeView1);
            this.IsPower();
        }
        else
        {
            // "1" is the value the edit dialog flow leaves in txDbClick; it is cleared below so a
            // later postback does not trigger another reload.
            if (txDbClick.Value == "1")
            {
                KDataGrid1.ConnDs = db.SelectDataBase("select * from tDocType" + (txCompID.Value != "" ? " where CompID = " + int.Parse(txCompID.Value) : ""));
                KDataGrid1.BindGrid();
                txDbClick.Value = "";
                // AddTreeRoot only adds nodes, so the old ones are removed first to avoid a
                // duplicated tree.
                TreeView1.Nodes.Clear();
                ds = db.SelectDataBase("select * from tCompany ");
                AddTreeRoot(null, TreeView1);
            }
        }
    }
    #region 功能函数
    /// <summary>
    /// Adds every company whose ParentCompID equals ParentID, either under child or at the tree
    /// root when child is null, then recurses with the new node as parent, depth first. For
    /// example, a company with ParentCompID 1 is placed under the node of company 1, and recursion
    /// stops at a company that has no matching children.
    /// </summary>
    private void AddTree(int ParentID, Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);
        // Builds a filter such as "ParentCompID = 1" over the same company table on every call.
        dv.RowFilter = "ParentCompID = " + ParentID.ToString();
        foreach (DataRowView orow in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode tn = new Microsoft.Web.UI.WebControls.TreeNode();
            tn.Text = orow["CompName"].ToString();
            string CompID = orow["CompID"].ToString();
            tn.NavigateUrl = "DocHead.aspx?CompID=" + CompID;
            if (child == null)
            {
                Tr.Nodes.Add(tn);
                this.AddTree(int.Parse(orow["CompID"].ToString()), tn, Tr);
            }
            else
            {
                child.Nodes.Add(tn);
                this.AddTree(int.Parse(orow["CompID"].ToString()), tn, Tr);
            }
            // Set after the children are added, so the whole hierarchy shows open.
            tn.Expanded = true;
        }
    }

    /// <summary>
    /// When child is null, as in all calls here, only rows with an empty ParentCompID become roots,
    /// and AddTree fills in their descendants. When child is given, every row is added under it
    /// without that check.
    /// </summary>
    private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);
        foreach (DataRowView orow in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode tn = new Microsoft.Web.UI.WebControls.TreeNode();
            tn.Text = orow["CompName"].ToString();
            string CompID = orow["CompID"].ToString();
            tn.NavigateUrl = "DocHead.aspx?CompID=" + CompID;
            if (child == null)
            {
                // A database NULL converts to "" with ToString(), so companies with no parent
                // count as top-level.
                if (orow["ParentCompID"].ToString() == "")
                {
                    Tr.Nodes.Add(tn);
                    this.AddTree(int.Parse(orow["CompID"].ToString()), tn, Tr);
                }
            }
            else
            {
                child.Nodes.Add(tn);
                this.AddTree(int.Parse(orow["CompID"].ToString()), tn, Tr);
            }
            tn.Expanded = true;
        }
    }

    /// <summary>
    /// Checks right 11040 for the "A" and "D" codes: without "A" the add button is hidden, and
    /// without "D" grid column 2 is hidden, the same cell that carries the delete confirmation.
    /// </summary>
    protected void IsPower()//判断有无权限
    {
        if (!TGlobal.HaveRight(this.Page, 11040, "A", ""))
        {
            btnAdd.Visible = false;
        }
        if (!TGlobal.HaveRight(this.Page, 11040, "D", ""))
        {
            KDataGrid1.Columns[2].Visible = false;
        }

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
        this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
        this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);

    }
    #endregion

   

    private void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        // The index is set before rebinding so the grid renders the requested page of the
        // re-queried rows.
        this.KDataGrid1.CurrentPageIndex = e.NewPageIndex;
        KDataGrid1.ConnDs = db.SelectDataBase("select * from tDocType" + (txCompID.Value != "" ? " where CompID = " + int.Parse(txCompID.Value) : ""));
        KDataGrid1.BindGrid();
    }

    private void KDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        // Cell 1 holds the DocHeadID, the same cell ItemDataBound reads for the row's id.
        string DocHeadID = e.Item.Cells[1].Text;
        try
        {
            // A return value of zero or more counts as success, and only then are the grid and the
            // tree reloaded with the current filter.
            if (db.UpdateDataBase("delete from tDocType where DocHeadID=" + DocHeadID) >= 0)
            {
                KDataGrid1.ConnDs = db.SelectDataBase("select * from tDocType" + (txCompID.Value != "" ? " where CompID = " + int.Parse(txCompID.Value) : ""));
                KDataGrid1.BindGrid();
                TreeView1.Nodes.Clear();
                ds = db.SelectDataBase("select * from tCompany ");
                AddTreeRoot(null, TreeView1);
            }
        }
        catch
        {
            // Any exception from the delete or the reload ends up here and shows the message that
            // the header may be in use.
            Tools.ShowMessage(this.KPopupWin1, "提示", "删除数据出错，可能此公文头已在使用！", 350, 180);
        }
    }

    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        string docHeadName = e.Item.Cells[0].Text;
        string docHeadId = e.Item.Cells[1].Text;
        // ItemIndex is -1 for header and footer items, and "&nbsp;" is what an empty bound cell
        // renders, so only real data rows get scripts.
        if (e.Item.ItemIndex != -1 && docHeadName != "&nbsp;")
        {
            // A click copies the row id into the hidden txTemp field; a double click opens
            // DocHeadEdit in a modal window with that id as SheetID.
            e.Item.Attributes.Add("onClick", "document.all.txTemp.value=" + docHeadId + ";OnGridFoucsClick(this);");
            e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Config/DocHeadEdit.aspx?SheetID=" + docHeadId + "',500,300,'txDbClick');");
            // Cell 2 is the delete cell; a false answer to the confirm cancels the delete
            // postback.
            e.Item.Cells[2].Attributes.Add("onclick", "return confirm('你确定要删除此行吗？');");
        }
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return (this.Context.ApplicationInstance); }
    }

    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    /// <summary>
    /// Hidden input that carries the company filter between postbacks.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    /// <summary>
    /// Set to "1" by the dialog flow to request a reload; emptied by Page_Load after the reload.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden txDbClick;
    protected System.Web.UI.HtmlControls.HtmlImage btnAdd;
    protected System.Web.UI.HtmlControls.HtmlImage btnEdit;
    protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
    protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
}
