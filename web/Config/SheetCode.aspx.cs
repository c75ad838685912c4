/*
 * Manages sheet codes per company. A tree built from tCompany selects the company, KDataGrid1
 * shows that company's tSheetCode rows, and KDataGrid2 shows template entries read from
 * SheetCode.xml. Add inserts one tSheetCode row per checked template ID for the selected company;
 * delete removes the checked rows by CodeID. The selected company ID is kept in the hidden
 * txCompID field, and every rebind filters on it through SqlNumber. Double-clicking a row opens
 * SheetCodeEdit in a modal window, and a txDbClick value of 1 makes the next load refresh the
 * grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Com.Beldador.Storage;
using System.Xml.XPath;

public partial class Config_SheetCode : PageBase
{

    #region GlobalVars
    /// <summary>
    /// ds holds the tCompany rows and is filled only on the first request; AddTreeRoot and AddTree
    /// read nothing else.
    /// </summary>
    private ZDClass.Database db=new ZDClass.Database();																															   
    private System.Data.DataSet ds=new DataSet();
    /// <summary>
    /// xds holds the SheetCode.xml template table, read with its inline schema.
    /// </summary>
    private System.Data.DataSet xds=new DataSet();
    #endregion

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.TreeView1.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeView1_SelectedIndexChange);
        this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.btnAddCode.Click += new System.EventHandler(this.btnAddCode_Click);
        this.btnDelCode.Click += new System.EventHandler(this.btnDelCode_Click);
        this.KDataGrid2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid2_PageIndexChanged);
    }
    #endregion

    #region 页面载入
    private void Page_Load(object sender, System.EventArgs e)
    {
        if(!this.IsPostBack)
        {
            ds=db.SelectDataBase("select * from tCompany ");
            // Must follow the tCompany query above, because the tree methods read only ds.
            AddTreeRoot(null,this.TreeView1);
            if(txCompID.Value!="")
            {			
                PageBind("where CompID="+SqlNumber(txCompID.Value));
            }
            else
            {
                // With no company chosen, the first tCompany row's ID becomes the selection, but
                // the grid still binds all rows unfiltered.
                DataView dv= new DataView(ds.Tables[0]);					
                this.txCompID.Value=dv[0]["CompID"].ToString();					
                PageBind("");
            }				
            XmlPageBind();
            this.btnDelCode.Attributes.Add("onclick","return confirm('你确定要删除此项吗？');");
            ISPower();
        }	
        // The double-click script is given the name txDbClick. A value of 1 here rebinds the grid
        // to show the edit, and the flag is then cleared so the rebind happens once.
        if(txDbClick.Value=="1")
        {
            if(txCompID.Value!="")
            {			
                PageBind("where CompID="+SqlNumber(txCompID.Value));
            }
            else
            {
                PageBind("");
            }	
            txDbClick.Value="";
        }
    }
    #endregion

    #region 权限
    /// <summary>
    /// Only replaces each button's client click with an alert that cancels the click; the add and
    /// delete handlers and the edit page's save repeat the check on the server.
    /// </summary>
    private void ISPower()
    {
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,11007,"A",""))
        {
            this.btnAddCode.Attributes.Add("onclick","alert('对不起!您没有权限...');return false;");
        }
        if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,11007,"M",""))
        {
            this.btnEdit.Attributes.Add("onclick","alert('对不起!您没有权限...');return false;");
        }
        if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,11007,"D",""))
        {
            this.btnDelCode.Attributes.Add("onclick","alert('对不起!您没有权限...');return false;");
        }
    }
    #endregion

    #region 添加项
    private void btnAddCode_Click(object sender, System.EventArgs e)
    {
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,11007,"A",""))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1,"提示","对不起!您没有权限...",180,150);
            return;
        }
        // Checked template rows post as one comma-separated ChkID2 value, for example 3,7 for two
        // boxes.
        if(Request.Form["ChkID2"]==""||Request.Form["ChkID2"]==null)
        {
            ZDClass.Tools.ShowMessage(KPopupWin1,"提示","请选择项！",180,150);
            return;
        }

        //变量
        string XMLID=Request.Form["ChkID2"];
        string[] Arr_XMLID;
        int a;

        //数据集
        DataView dv;
        //变量
        string Code;
        string CompID;
        string SheetType;
        string SheetName;

        //数组
        Arr_XMLID=XMLID.Split(',');

        //循环
        for(a=0;a<Arr_XMLID.Length;a++)
        {
            //重载XML数据集
            xds.ReadXml(Server.MapPath("../Config/SheetCode.xml"),XmlReadMode.ReadSchema);

            //创建试图
            dv=new DataView(xds.Tables[0]);
            // Keeps only the template row whose ID equals the checked value, so dv[0] is that row.
            dv.RowFilter="ID="+Arr_XMLID[a];

            //赋值
            Code=dv[0]["DefaultCode"].ToString();
            // A non-numeric hidden value becomes NULL through SqlNumber.
            CompID=SqlNumber(txCompID.Value);
            SheetType=dv[0]["SheetType"].ToString();
            SheetName=dv[0]["SheetName"].ToString();
            // IDs are handled in order, and the loop returns at the first insert that affects no
            // row. Rows inserted for earlier IDs stay, and the grid is not rebound.
            if(db.UpdateDataBase("insert into tSheetCode(Code,CompID,SheetType,SheetName)values('"+Code+"',"+CompID+","+SheetType+",'"+SheetName+"')")<1)
            {
                ZDClass.Tools.ShowMessage(KPopupWin1,"提示","你选择的项已存在！",180,150);
                return;
            }
        }
        if(txCompID.Value!="")
        {			
            PageBind("where CompID="+SqlNumber(txCompID.Value));
        }
        else
        {
            PageBind("");
        }
    }

    #endregion
    #region 删除项
    private void btnDelCode_Click(object sender, System.EventArgs e)
    {
        if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,11007,"D",""))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1,"提示","对不起!您没有权限...",180,150);
            return;
        }
        if(Request.Form["ChkID1"]==""||Request.Form["ChkID1"]==null)
        {
            ZDClass.Tools.ShowMessage(KPopupWin1,"提示","请选择项！",180,150);
            return;
        }
        // SqlNumberList keeps only integer entries, so a posted "4, x,9" becomes 4,9. If none
        // parse, the list is NULL, and IN(NULL) matches no row.
        db.UpdateDataBase("delete from tSheetCode where CodeID in("+SqlNumberList(Request.Form["ChkID1"])+")");
        if(txCompID.Value!="")
        {			
            PageBind("where CompID="+SqlNumber(txCompID.Value));
        }
        else
        {
            PageBind("");
        }
    }
    #endregion

    #region 绑定列
    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        string strText=e.Item.Cells[0].Text;
        string strCodeID=e.Item.Cells[1].Text;

        // ItemIndex is -1 for header and footer items, and rows whose first cell equals the grid's
        // HideText are skipped too, so only data rows get click handlers.
        if(e.Item.ItemIndex!=-1&&strText!=this.KDataGrid1.HideText)  
        {
            // Cell 1 holds the CodeID; a click copies it into txTemp, and a double-click passes it
            // to the edit page as SheetID.
            e.Item.Attributes.Add("onClick","document.all.txTemp.value='"+strCodeID+"';OnGridFoucsClick(this);");
            //图行编辑				
            e.Item.Attributes.Add("onDblClick","OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Config/SheetCodeEdit.aspx?SheetID="+strCodeID+"&&CompID="+txCompID.Value+"',600,320,'txDbClick');");

        }
    }
    #endregion
    
    #region 页内数据集
    /// <summary>
    /// Reads the XML template into xds and hands it to KDataGrid2 for binding.
    /// </summary>
    private void XmlPageBind()
    {
        xds.ReadXml(Server.MapPath("../Config/SheetCode.xml"),XmlReadMode.ReadSchema);
        this.KDataGrid2.ConnDs =xds;
        this.KDataGrid2.BindGrid();
    }
    private void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        this.KDataGrid1.CurrentPageIndex=e.NewPageIndex;
        if(txCompID.Value!="")
        {			
            PageBind("where CompID="+SqlNumber(txCompID.Value));
        }
        else
        {
            PageBind("");
        }
    }
    private void KDataGrid2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        // Only moves the page index and rebinds; this handler does not read the XML again.
        this.KDataGrid2.CurrentPageIndex=e.NewPageIndex;
        this.KDataGrid2.BindGrid();
    }
    #endregion

    #region 方法

    // ****************
    // 数据集绑定
    // ---------------- 
    // ****************
    private void PageBind(string where)
    {
        // where is appended as given, so callers pass either an empty string or a full where
        // clause built with SqlNumber.
        this.KDataGrid1.ConnDs=db.SelectDataBase("select * from tSheetCode "+where);
        this.KDataGrid1.BindGrid();
    }
    // ****************
    // treeview 树形结构
    // ---------------- 
    // **************** 
    private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        // Page_Load calls this with child null, so only rows with an empty ParentCompID become
        // top-level nodes, and AddTree fills in their descendants. If child is given, every
        // company row is added beneath it, whatever its parent.
        DataView dv= new DataView(ds.Tables[0]);
        foreach(DataRowView rv in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode tn=new Microsoft.Web.UI.WebControls.TreeNode();
            tn.Text= rv["CompName"].ToString();
            tn.NodeData=rv["CompID"].ToString();
            if(child==null)
            {
                // An empty ParentCompID marks a root company; DBNull also gives an empty string
                // here.
                if(rv["ParentCompID"].ToString()=="")
                {
                    Tr.Nodes.Add(tn);
                    // int.Parse expects CompID to be an integer; a non-numeric value throws.
                    AddTree(int.Parse(rv["CompID"].ToString()),tn,Tr); 						
                }					
            }
            else
            {
                child.Nodes.Add(tn);
                AddTree(int.Parse(rv["CompID"].ToString()),tn,Tr); 
            }	
            tn.Expanded=true;
        }
    }
    // ****************
    // 递归 
    // ---------------- 
    // ****************
    private void AddTree(int ParentID,Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        DataView dv= new DataView(ds.Tables[0]);
        // Selects the direct children of ParentID, and each child recurses with its own ID, so the
        // tree is built depth first. Example: company 1 with child 5 and grandchild 8 yields the
        // chain 1, 5, 8.
        dv.RowFilter="ParentCompID = "+ParentID.ToString();
        foreach(DataRowView rv in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode tn=new Microsoft.Web.UI.WebControls.TreeNode();
            tn.Text=rv["CompName"].ToString();
            tn.NodeData=rv["CompID"].ToString();
            if(child==null)
            {
                Tr.Nodes.Add(tn);
                AddTree(int.Parse(rv["CompID"].ToString()),tn,Tr); 
            }
            else
            {
                child.Nodes.Add(tn);
                AddTree(int.Parse(rv["CompID"].ToString()),tn,Tr);  
            }
            // Every node is expanded, so the whole tree shows at once.
            tn.Expanded=true;
        }
    }
    // ****************
    // treeView
    // ---------------- 
    // ****************
    private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
    {
        // NodeData holds the CompID set when the node was built. Storing it in txCompID makes
        // later paging, adds and deletes use this company.
        Microsoft.Web.UI.WebControls.TreeNode tn=TreeView1.GetNodeFromIndex(e.NewNode);
        txCompID.Value=tn.NodeData;
        PageBind("where CompID="+SqlNumber(txCompID.Value));
    }

    private static string SqlNumber(string value)
    {
        int n;
        // Returns the parsed integer's text, or the literal NULL for null, blank or non-numeric
        // input: " 12 " gives 12, and "abc" gives NULL.
        return int.TryParse(value==null?"":value.Trim(),out n)?n.ToString():"NULL";
    }

    private static string SqlNumberList(string values)
    {
        System.Collections.Generic.List<string> ids=new System.Collections.Generic.List<string>();
        foreach(string v in (values==null?"":values).Split(','))
        {
            int n;
            if(int.TryParse(v.Trim(),out n))
            {
                ids.Add(n.ToString());
            }
        }
        // An empty list becomes NULL so the IN clause stays valid SQL.
        return ids.Count==0?"NULL":string.Join(",",ids.ToArray());
    }
    #endregion
}
