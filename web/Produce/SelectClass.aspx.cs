/*
 * A modal picker for a 班组 record from tClassDoc, with a class tree, a paged grid and a number and
 * name search. The grid shows one of three row sets: every row with ParentID of at least 1, the
 * children of the tree node held in txClassID, or search results. ViewState["Search"] decides
 * which one a page change rebinds. Each row's radio button runs script from GetClassID that
 * returns "ClassID|ClassNo|ClassName|ClassType" through window.returnValue and closes the window;
 * ConfirmImageButton_Click does the same for the posted chkID value.
 */
using System;
using System.Data;
using System.Data.SqlClient ;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass ;

public partial class Produce_SelectClass : PageBase
{
    Database db = new Database();
    /// <summary>
    /// ds is filled only on the first load, by pc.GetDataSet. AddTreeRoot and AddTree read
    /// ds.Tables[0], so tree building must follow that fill.
    /// </summary>
    DataSet ds = new DataSet();
    Com.Beldador.Storage.TPdClass pc = new Com.Beldador.Storage.TPdClass();

    #region Web 窗体设计器生成的代码

    override protected void OnInit(EventArgs e)
    {

        InitializeComponent();
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
        this.ConfirmImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.ConfirmImageButton_Click);
        this.KProcPage1.PageIndexChanged +=new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(KProcPage1_PageIndexChanged);
        this.KDataGrid1.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(KDataGrid1_ItemDataBound);
        this.TreeView1.SelectedIndexChange+=new Microsoft.Web.UI.WebControls.SelectEventHandler(TreeView1_SelectedIndexChange);
    }

    #endregion

    /// <summary>
    /// When pare is true, every row with ParentID of at least 1 is bound; otherwise only the
    /// children of txClassID are bound. Both use 15 rows per page with ClassID as the key column.
    /// </summary>
    private void PageBind(bool pare)
    {

        Int32 iPageCount=1;
        //绑定DataGrid
        //通过选择节点获取的ID相等，获得记录！
        if (pare == true)
        {
            KProcPage1.ConnDs = db.ProcPages("SELECT * FROM tClassDoc where  ParentID>=1", "ClassID", "", KProcPage1.CurrentPageIndex, 15, ref iPageCount);
        }
        else {
            // Single quotes in the selected ID are doubled before it is placed in the quoted
            // literal.
            KProcPage1.ConnDs = db.ProcPages("SELECT * FROM tClassDoc where ParentID='" + txClassID.Value.Replace("'", "''") + "'", "ClassID", "", KProcPage1.CurrentPageIndex, 15, ref iPageCount);
        }
        KProcPage1.Pages = iPageCount;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        KProcPage1.BindPager();
    }

    /// <summary>
    /// 添加Tree节点
    /// </summary>
    /// <param name="ParentID"></param>
    /// <param name="child"></param>
    private void AddTree(int ParentID, Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
    {
    //将源数据源转换为DataView

        DataView dv = new DataView(ds.Tables[0]);
        

        //显示条件为父ID
        dv.RowFilter = "ParentID = " + ParentID;
        // AddTree keeps only rows whose ParentID equals the given ID and recurses depth first into
        // each row it adds. A node goes under child only when pc.IsChildTree returns nonzero for
        // its ClassID, so a row where it returns 0 is left out together with its descendants.
        Microsoft.Web.UI.WebControls.TreeNode node;
        foreach (DataRowView drv in dv)
        {
            //为每个节点赋值
            node = new Microsoft.Web.UI.WebControls.TreeNode();
            node.Text = drv["ClassName"].ToString();
            node.NodeData = drv["ClassID"].ToString();
            if (child == null)
            //如果没有子节点则添加子节点
            {
                Tr.Nodes.Add(node);
                // int.Parse expects ClassID as integer text. For example, a node with ClassID 3
                // next collects the rows whose ParentID is 3.
                AddTree(int.Parse(drv["ClassID"].ToString()), node,Tr);
            }
            else if (pc.IsChildTree(node.NodeData)!=0)
            //如果不是没有添加子节点的情况
            {
                child.Nodes.Add(node);
                AddTree(int.Parse(drv["ClassID"].ToString()), node,Tr);
            }
            node.Expanded = true;
        }
    }

    /// <summary>
    /// 添加Tree根节点
    /// </summary>
    /// <param name="child"></param>
    private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        //将源数据源转换为DataView
        DataView dv = new DataView(ds.Tables[0]);


        Microsoft.Web.UI.WebControls.TreeNode node;
        foreach (DataRowView drv in dv)
        {
            //为每个节点赋值
            node = new Microsoft.Web.UI.WebControls.TreeNode();
            node.Text = drv["ClassName"].ToString();
            node.NodeData = drv["ClassID"].ToString();
            if (child == null)
            //如果没有子节点则添加子节点
            {
                // With a null child, only rows with an empty ParentID become top-level nodes;
                // DBNull.ToString() also gives "".
                if (drv["ParentID"].ToString() == "")
                {
                    Tr.Nodes.Add(node);
                    AddTree(int.Parse(drv["ClassID"].ToString()), node, Tr);
                }

            }
            else 
            //如果不是没有添加子节点的情况
            {
                child.Nodes.Add(node);
                AddTree(int.Parse(drv["ClassID"].ToString()), node, Tr);
            }
            node.Expanded = true;
        }
        
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            //设置页号初始序号
            KProcPage1.CurrentPageIndex = 1;
            //绑定
            if (txClassID.Value == "")
            {
                PageBind(true);//绑定所有记录
            }
            else
            {
                PageBind(false);//绑定所选择的记录！
            }


            // The tree data is loaded after the grid is bound and before AddTreeRoot reads it.
            ds = pc.GetDataSet(true, "");

            AddTreeRoot(null, TreeView1);
        }
    }



    //返回所选班组并关闭模式窗口
    public string GetClassID(string ClassID)
    {
        // Looks up the row for ClassID, joins four columns with "|" and wraps the JsEncode result
        // in script that sets window.returnValue and closes the window. For example, 7, A1, name
        // and type give "7|A1|name|type". dv[0] expects at least one matching row. The query runs
        // once for each bound grid row.
        string ClassIDs = "";
        DataView dv = new DataView();
        dv.Table = db.SelectDataBase("select * from tClassDoc where ClassID='" + ClassID.Replace("'", "''") + "'").Tables[0];

        ClassIDs = dv[0]["ClassID"] + "|" + dv[0]["ClassNo"] + "|" + dv[0]["ClassName"] + "|" + dv[0]["ClassType"];
        return "window.returnValue=\"" + JsEncode(ClassIDs) + "\";window.close();";
    }

    private static string JsEncode(string value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in value)
        {
            if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ')
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            else
                sb.Append(c);
        }
        return sb.ToString();
    }

    //返回所选班组
    private void ConfirmImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // With no chkID field posted, the user gets a message and nothing is returned.
        if (Request.Form["chkID"] == null)
        {
            Tools.ShowMessage(KPopupWin1,"提示","请选择班组！",300,240);
            return;
        }

        // Request.Form joins repeated chkID values with commas, so a single ID is expected here.
        String ClassIDs = Request.Form["chkID"].ToString();

        DataView dv = new System.Data.DataView();
        dv.Table =db.SelectDataBase("select * from tClassDoc where ClassID='" + ClassIDs.Replace("'", "''") + "'").Tables[0];

        ClassIDs = dv[0]["ClassID"] + "|" + dv[0]["ClassNo"] + "|" + dv[0]["ClassName"] + "|" + dv[0]["ClassType"];
        //关闭
        this.Response.Write("<script language='javascript'>var proList='" + JsEncode(ClassIDs) + "';window.returnValue=proList;window.close();</script>");

    }

    //查询
    private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strWhere = "";

        if (txClassNO.Text != "")
        {
            strWhere = strWhere + " AND ClassNo LIKE '" + txClassNO.Text.Replace("'", "''") + "%'";
        }

        if (txClassName.Text != "")
        {
            strWhere = strWhere + " AND ClassName LIKE '" + txClassName.Text.Replace("'", "''") + "%'";

        }


        // This flag makes later page changes repeat the search instead of the tree or all-rows
        // binding.
        ViewState["Search"] = true;
        // A null e means the call came from KProcPage1_PageIndexChanged, which keeps the chosen
        // page; a real click starts again at page 1.
        if (e != null) KProcPage1.CurrentPageIndex = 1;
        Int32 iPageCount = 1;
        //绑定DataGrid
        KProcPage1.ConnDs =db.ProcPages("SELECT * FROM tClassDoc where ClassID<>0 " + strWhere, "ClassID", "", KProcPage1.CurrentPageIndex, 15, ref iPageCount);

        KProcPage1.Pages = iPageCount;

        KProcPage1.BindPager();
    }

    //DataGrid双击事件
    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Column 1 holds the ClassID. It is compared with HideText so that rows showing that text
        // get no radio button.
        String ClassID = e.Item.Cells[1].Text;
        if (e.Item.ItemIndex != -1 && ClassID != KDataGrid1.HideText)//判断解决分页点击记录出错
        {
            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");
            ((System.Web.UI.WebControls.Label)e.Item.FindControl("lblchoice")).Text = "<input type='radio' name='radID' value='" + e.Item.Cells[1].Text + "' onclick='" + GetClassID(e.Item.Cells[1].Text) + "'>";
        }
    }

    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        //页号改为所选的新页号
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        //从新绑定
        if (ViewState["Search"] != null)
            SearchImageButton_Click(null, null);
        else
            PageBind(txClassID.Value == "");
    }

    //点击tree节点
    private void TreeView1_SelectedIndexChange(object sender,Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
    {
        //根据用户对Tree的选择，获取相应的ClassID
        Microsoft.Web.UI.WebControls.TreeNode node = TreeView1.GetNodeFromIndex(e.NewNode);
        // NodeData holds the ClassID that AddTree stored. Clearing the search flag makes later
        // paging follow this tree selection.
        txClassID.Value = node.NodeData;
        ViewState["Search"] = null;

        //将ClassID作为查询条件，绑定数据
        PageBind(false);
    }
}
