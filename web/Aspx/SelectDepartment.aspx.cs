/*
 * Department picker popup. A company tree built from tCompany links back to this page with that
 * company's CompID, and KDataGrid1 lists that company's departments 15 per page, filtered by
 * optional number and name-prefix boxes. In single mode (IsSingle "0") each row has a radio whose
 * onclick returns "DeptID|DeptNO|DeptName" and closes the window. In other modes rows have
 * checkboxes, and btnOk returns the posted department IDs. The hidden fields txTemp and txCompID
 * carry the mode and company across postbacks.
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

public class Aspx_SelectDepartment : PageBase
{
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    /// <summary>
    /// Holds the IsSingle query value: "0" means single selection, and any other value means
    /// multiple selection.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    /// <summary>
    /// Holds the company whose departments are listed. PageBind and BtnSerch_Click both read it.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected System.Web.UI.WebControls.ImageButton btnOk;
    protected IXRIRA.WebComponents.kProcPage KProcPage1;
    protected System.Web.UI.WebControls.TextBox txDepNo;
    protected System.Web.UI.WebControls.TextBox txDepName;
    protected System.Web.UI.WebControls.ImageButton BtnSerch;
    private Database db = new Database();
    /// <summary>
    /// Holds the tCompany rows. It is filled only on the first request, just before AddTreeRoot,
    /// which together with AddTree reads Tables[0].
    /// </summary>
    DataSet ds = new DataSet();
	
	#region 增加组织树结构
    private void AddTree(int ParentID, Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);
        // Selects the direct children of ParentID, and each child then recurses into its own
        // children. ParentCompID links must form a tree, because a cycle would keep recursing.
        dv.RowFilter = "ParentCompID = " + ParentID.ToString();

        foreach (System.Data.DataRowView rowv in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode tn = new Microsoft.Web.UI.WebControls.TreeNode();
            tn.Text = rowv["CompName"].ToString();
            string CompID = rowv["CompID"].ToString();
            // Each node reloads this page for its company and passes the current single or
            // multiple mode on.
            tn.NavigateUrl = "SelectDepartment.aspx?CompID=" + CompID + "&&IsSingle=" + txTemp.Value;
            if (child == null)
            {
                Tr.Nodes.Add(tn);
                // int.Parse requires CompID to be numeric.
                this.AddTree(int.Parse(rowv["CompID"].ToString()), tn, Tr);
            }
            else
            {
                child.Nodes.Add(tn);
                this.AddTree(int.Parse(rowv["CompID"].ToString()), tn, Tr);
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
            tn.Text = rowv["CompName"].ToString();
            string CompID = rowv["CompID"].ToString();
            tn.NavigateUrl = "SelectDepartment.aspx?CompID=" + CompID + "&&IsSingle=" + txTemp.Value;
            if (child == null)
            {
                // With no parent node given, only rows whose ParentCompID is empty (a database
                // null prints as empty) become roots. AddTree then reaches all other rows through
                // their parents.
                if (rowv["ParentCompID"].ToString() == "")
                {
                    Tr.Nodes.Add(tn);
                    this.AddTree(int.Parse(rowv["CompID"].ToString()), tn, Tr);
                }
            }
            else
            {
                child.Nodes.Add(tn);
                this.AddTree(int.Parse(rowv["CompID"].ToString()), tn, Tr);
            }

            tn.Expanded = true;
        }
    }
    #endregion
	
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // Query values are copied into hidden fields so they are still available on postbacks,
            // when the query string is not read again.
            txTemp.Value = Request.QueryString["IsSingle"];    //判断是单选还是全选
            txCompID.Value = Request.QueryString["CompID"];

            // Without a company in the URL, the page falls back to the company of the employee in
            // the session.
            if (txCompID.Value == "")
            {
                txCompID.Value = GetCompID(this.Session["cEmpID"].ToString());
            }
            KProcPage1.CurrentPageIndex = 1;

            // PageBind does not use ds, so it can run before ds is loaded. ds must, however, be
            // loaded before AddTreeRoot.
            this.PageBind();
            ds = db.SelectDataBase("select * from tCompany ");
            this.AddTreeRoot(null, TreeView1);
        }
    }

    #region web form 生成代码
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
        this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
        this.BtnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSerch_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

    }
    #endregion
	
    #region DataGrid绑定

    private void PageBind()
    {
        int pageCount = 1;
        // An empty or non-numeric company ID becomes NULL, which matches no departments.
        string strDept = "select * from tDepartment where CompID=" + SqlNumber(txCompID.Value) + "";
        if (txDepNo.Text != "")
        {
            strDept = strDept + " and DeptNO = '" + SqlText(txDepNo.Text) + "'";
        }
        if (txDepName.Text != "")
        {
            // This is a prefix match: "Sal" matches "Sales".
            strDept = strDept + " and DeptName LIKE  '" + SqlText(this.txDepName.Text) + "%'";
        }

        this.KProcPage1.ConnDs = db.ProcPages(strDept, "DeptID", "",
            KProcPage1.CurrentPageIndex,
            15,
            ref pageCount);
        this.KProcPage1.Pages = pageCount;
        this.KProcPage1.ControlToPaginate = "KDataGrid1";
        this.KProcPage1.BindPager();
    }

    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    { 
        // Cell 2 is compared against the grid's HideText to skip blank rows, and cell 1 holds the
        // DeptID used for the choice control.
        string id = e.Item.Cells[2].Text;
        if (e.Item.ItemIndex != -1 && id != this.KDataGrid1.HideText)
        {
            Label lblchoice = (Label)e.Item.FindControl("lblchoice");

            // Radios return immediately through onclick. Checkboxes share the name chkID so all
            // checked values post together.
            if (txTemp.Value == "0")
            {
                lblchoice.Text = "<input type='radio' name='radID' value='" + e.Item.Cells[1].Text + "' onclick='" + GetDeptID(e.Item.Cells[1].Text) + "'>";
            }
            else
            {
                lblchoice.Text = "<input type='checkbox' name='chkID' value='" + e.Item.Cells[1].Text + "'>";
            }            
        }
    }
    #endregion
	
    #region DataGrid绑定翻页
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        // PageBind reads the search boxes itself, so paging keeps any filter that is typed in.
        PageBind();
    }
    #endregion
	
    #region 取得登陆用户的公司编码
    public string GetCompID(string EmpID)
    {
        if (EmpID != "")
        {
            // Only the first row is read; an employee with no tCompanyEmployee row leaves no row 0
            // to read.
            DataView dv = new DataView(db.SelectDataBase("select CompID from tCompanyEmployee where EmpID =" + EmpID).Tables[0]);
            return dv.Table.Rows[0][0].ToString();
        }
        else
        {
            return "";
        }
    }
    #endregion

    #region 获取部门详细信息
    private string GetDeptID(string DeptID)
    {
        string deptList;
        DataView dv = new DataView();
        dv.Table = db.SelectDataBase("select * from tDepartment where DeptID='" + DeptID + "'").Tables[0];
        // Builds "DeptID|DeptNO|DeptName", for example "7|D01|Sales".
        deptList = dv[0]["DeptID"] + "|" + dv[0]["DeptNO"] + "|" + dv[0]["DeptName"] + "";
        // Applies the same escaping as in GetDetail on the takeout page, so the value can sit
        // inside the onclick attribute.
        return "window.returnValue=\"" + deptList.Replace("\\", "\\\\").Replace("'", "\\x27").Replace("\"", "\\x22").Replace("&", "\\x26").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n") + "\";window.close();";
    }
    #endregion

    #region 部门选择
    private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (txTemp.Value == "0") //如果IsSingle为0是单选  部门
        {
            if (Request.Form["radID"] == null)
            {
                Tools.ShowMessage(KPopupWin1, "提示", "请选择某个部门！", 300, 200);
                PageBind();
            }
            else
            {
                // A radio group posts exactly one value, the DeptID of the checked row.
                string strDeptID = Request.Form["radID"].ToString();

                DataView dv = new DataView();
                dv.Table = db.SelectDataBase("select * from tDepartment where DeptID='" + SqlText(strDeptID) + "'").Tables[0];
                string deptList = dv[0]["DeptID"] + "|" + dv[0]["DeptNO"] + "|" + dv[0]["DeptName"] + "";
                // JsText escapes the value for the single-quoted JavaScript string built here.
                this.Response.Write("<script language='javascript'>var proList='" + JsText(deptList) + "';window.returnValue=proList;window.close();</script>");
            }
        }
        else
        {
            if (Request.Form["chkID"] == null)
            {
                Tools.ShowMessage(KPopupWin1, "提示", "请选择某些部门！", 300, 200);
                PageBind();
            }
            else
            {
                // Several checked boxes with the same name arrive as one comma-separated string,
                // for example "3,7,9", which is returned without further lookup.
                string strDeptIDs = Request.Form["chkID"].ToString();
                this.Response.Write("<script language='javascript'>var proList='" + JsText(strDeptIDs) + "';window.returnValue=proList;window.close();</script>");
            }
        }
    }
    #endregion

    #region 查询
    private void BtnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strWhere = "";


        if (txDepNo.Text != "")
        {
            strWhere = strWhere + " and DeptNO = '" + SqlText(txDepNo.Text) + "'";
        }

        if (txDepName.Text != "")
        {
            strWhere = strWhere + " and DeptName LIKE  '" + SqlText(this.txDepName.Text) + "%'";
        }

        int pageCount = 1;
        string strBrand = "select * from tDepartment where CompID=" + SqlNumber(this.txCompID.Value) + strWhere;    //查找
        // Each search starts again at page 1. Later paging goes through PageBind, which rebuilds
        // the same filter from the boxes.
        this.KProcPage1.CurrentPageIndex = 1;
        this.KProcPage1.ConnDs = db.ProcPages(strBrand, "DeptID", "",
            this.KProcPage1.CurrentPageIndex,
            15,
            ref pageCount);
        this.KProcPage1.Pages = pageCount;
        this.KProcPage1.BindPager();
    }
    #endregion

    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    private static string SqlNumber(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "NULL";
    }

    private static string JsText(string value)
    {
        // Backslashes are escaped first so the escapes added afterwards are not doubled; for
        // example, a'b becomes a\'b.
        return value == null ? "" : value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
            .Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("\r", "\\r").Replace("\n", "\\n");
    }
}
