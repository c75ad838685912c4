/*
 * Maintains department records for a company. The page shows a company tree and, for the selected
 * company, a department tree, and edits one department in the text boxes. Tree node links reload
 * the page with cID and ID query values, and the first load turns these into the selected company
 * and department. The hidden field txStatus carries the pending action across postbacks: the two
 * new-record buttons set it to 0 or 1, while save and delete set it to ok and then call Page_Load
 * again. The postback branch of Page_Load rebuilds the department tree only when that value is ok.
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
using xImageButton;
using IXRIRA.WebComponents;
using Microsoft.Web.UI.WebControls;
using Com.Beldador.Storage;
using TreeView = Microsoft.Web.UI.WebControls.TreeView;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;
public class Config_DeptDoc : PageBase
{
    protected kPopupWin KPopupWin1;
    protected System.Web.UI.WebControls.TextBox R;
    /// <summary>
    /// Hidden fields keep the selected department, its parent and its company across postbacks; an
    /// empty value means none.
    /// </summary>
    protected HtmlInputHidden txID;
    protected HtmlInputHidden txParentID;
    /// <summary>
    /// Pending save mode: 0 adds a sibling of the current department, 1 adds a child of it, and
    /// anything else updates it. The value ok also makes the postback branch of Page_Load rebuild
    /// the department tree.
    /// </summary>
    protected HtmlInputHidden txStatus;
    protected HtmlInputHidden txCompID;
    protected xMouseImage ibnEditUp;
    protected xMouseImage ibnEditDown;
    protected xMouseImage ibnSave;
    protected xMouseImage ibtnDel;
    protected TreeView TreeView1;
    protected TreeView TreeView2;
    protected System.Web.UI.WebControls.TextBox tbDeptName;
    protected System.Web.UI.WebControls.TextBox TbDeptNo;
    protected System.Web.UI.WebControls.TextBox tbDeptMan;
    protected System.Web.UI.WebControls.TextBox tbDeptTel;
    protected System.Web.UI.WebControls.Label lblCompName;
    protected HtmlForm Form1;

    /// <summary>
    /// companyDs and deptDs must be filled before the tree builders run, because the builders
    /// filter these sets instead of querying.
    /// </summary>
    Database db = new Database();
    DataSet companyDs = new DataSet();
    DataSet deptDs = new DataSet();
    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            txCompID.Value = Request.QueryString["cID"];
            txID.Value = Request.QueryString["ID"];
            // An explicit department wins, and its row also overrides the company id from the
            // query, so the department tree shows that department's company.
            if (txID.Value != "")
            {
                DataView dv = new DataView(db.SelectDataBase("select * from tDepartment where DeptID=" + SqlId(txID.Value)).Tables[0]);
                txParentID.Value = dv[0]["ParentDeptID"].ToString();
                txCompID.Value = dv[0]["CompID"].ToString();
                TbDeptNo.Text = dv[0]["DeptNO"].ToString();
                tbDeptName.Text = dv[0]["DeptName"].ToString();
                tbDeptMan.Text = dv[0]["principal"].ToString();
                tbDeptTel.Text = dv[0]["Tel"].ToString();
            }
            else
            {
                // Without a department id, the first department row becomes the selection: from
                // the given company, or from any company when cID is empty. With no rows the
                // fields stay blank.
                DataView dv = new DataView(db.SelectDataBase("select * from tDepartment" + (txCompID.Value == "" ? "" : " where CompID=" + SqlId(txCompID.Value))).Tables[0]);
                if (dv.Count > 0)
                {
                    txID.Value = dv[0]["DeptID"].ToString();
                    txParentID.Value = dv[0]["ParentDeptID"].ToString();
                    if (txCompID.Value == "") txCompID.Value = dv[0]["CompID"].ToString();
                    TbDeptNo.Text = dv[0]["DeptNO"].ToString();
                    tbDeptName.Text = dv[0]["DeptName"].ToString();
                    tbDeptMan.Text = dv[0]["principal"].ToString();
                    tbDeptTel.Text = dv[0]["Tel"].ToString();
                }
            }
            companyDs = db.SelectDataBase("select * from tCompany");
            // Passing null as the parent makes the builder add only top-level companies and then
            // descend from them.
            AddTreeRoot1(null, TreeView1);
            if (txCompID.Value != "")
            {
                deptDs = db.SelectDataBase("select * from tDepartment where CompID=" + SqlId(txCompID.Value));
                AddTreeRoot2(null, TreeView2);
                lblCompName.Text = "当前公司是：" + GetCompName(txCompID.Value);
            }
            else
            {
                // When no company is known, this falls back to the first row of tCompany, which
                // must exist because dv[0] is read without a count check.
                DataView dv = new DataView(db.SelectDataBase("select * from tCompany").Tables[0]);
                string CompID = dv[0]["CompID"].ToString();
                lblCompName.Text = "当前公司是：" + dv[0]["CompName"].ToString();
                deptDs = db.SelectDataBase("select * from tDepartment where CompID=" + CompID);
                AddTreeRoot2(null, TreeView2);
            }
            // The browser confirm returns false on cancel, which stops the postback so
            // ibtnDel_Click does not run.
            ibtnDel.Attributes.Add("onClick", "return confirm('确定要删除吗？')");
            ISPower();
        }
        else
        {
            // Only a finished save or delete sets ok, so other postbacks leave the tree as it
            // stands.
            if (txStatus.Value == "ok")
            {
                // Clearing first keeps the rebuild from appending a second copy of every node.
                TreeView2.Nodes.Clear();
                if (txCompID.Value != "")
                {
                    deptDs = db.SelectDataBase("select * from tDepartment where CompID=" + SqlId(txCompID.Value));
                    AddTreeRoot2(null, TreeView2);
                    lblCompName.Text = "当前公司是：" + GetCompName(txCompID.Value);
                }
                else
                {
                    DataView dv = new DataView(db.SelectDataBase("select * from tCompany").Tables[0]);
                    string CompID = dv[0]["CompID"].ToString();
                    lblCompName.Text = "当前公司是：" + dv[0]["CompName"].ToString();
                    deptDs = db.SelectDataBase("select * from tDepartment where CompID=" + CompID);
                    AddTreeRoot2(null, TreeView2);
                }
            }
        }
    }

    /// <summary>
    /// Adds every company whose ParentCompID equals ParentID, under child or at the top level when
    /// child is null, and recurses on each, so the subtree is built depth first. Example: companies
    /// 1 (no parent) and 3 (parent 1): AddTreeRoot1 adds 1, AddTree1(1) adds 3 under it, and
    /// AddTree1(3) finds no rows and stops. Parent links must form a tree, because a cycle would
    /// recurse without end.
    /// </summary>
    private void AddTree1(int ParentID, TreeNode child, TreeView Tr)
    {
        DataView dv = new DataView(companyDs.Tables[0]);
        dv.RowFilter = "ParentCompID = " + ParentID.ToString();

        string strName, strID;
        foreach (DataRowView drv in dv)
        {
            strName = drv["CompName"].ToString();

            TreeNode NewNode = new TreeNode();
            NewNode.Text = strName;
            strID = drv["CompID"].ToString();
            // Company links carry only cID, so following one selects that company's first
            // department.
            NewNode.NavigateUrl = "DeptDoc.aspx?cID=" + strID;
            if (child == null)
            {
                Tr.Nodes.Add(NewNode);
                AddTree1(int.Parse(drv["CompID"].ToString()), NewNode, Tr);
            }
            else
            {
                child.Nodes.Add(NewNode);
                AddTree1(int.Parse(drv["CompID"].ToString()), NewNode, Tr);
            }
            NewNode.Expanded = true;
        }
    }

    /// <summary>
    /// Department counterpart of AddTree1 that filters deptDs by ParentDeptID, with the same
    /// depth-first order and the same no-cycle requirement.
    /// </summary>
    private void AddTree2(int ParentID, TreeNode child, TreeView Tr)
    {
        DataView dv = new DataView(deptDs.Tables[0]);
        dv.RowFilter = "ParentDeptID = " + ParentID.ToString();
        string strName, strID;
        foreach (DataRowView drv in dv)
        {
            strName = drv["DeptName"].ToString();

            TreeNode NewNode = new TreeNode();
            NewNode.Text = strName;
            strID = drv["DeptID"].ToString();
            // Links carry the current company and the department id, so the next load selects that
            // department.
            NewNode.NavigateUrl = "DeptDoc.aspx?cID=" + txCompID.Value + "&&ID=" + strID;
            if (child == null)
            {
                Tr.Nodes.Add(NewNode);
                AddTree2(int.Parse(drv["DeptID"].ToString()), NewNode, Tr);
            }
            else
            {
                child.Nodes.Add(NewNode);
                AddTree2(int.Parse(drv["DeptID"].ToString()), NewNode, Tr);
            }
            NewNode.Expanded = true;
        }
    }

    /// <summary>
    /// Walks every company row, but with child null (as the only caller passes) it adds only rows
    /// whose ParentCompID is empty, which a database null also yields through ToString. AddTree1
    /// then fills in their descendants.
    /// </summary>
    private void AddTreeRoot1(TreeNode child, TreeView Tr)
    {
        DataView dv = new DataView(companyDs.Tables[0]);
        string strName, strID;
        foreach (DataRowView drv in dv)
        {
            strName = drv["CompName"].ToString();

            TreeNode NewNode = new TreeNode();
            NewNode.Text = strName;
            strID = drv["CompID"].ToString();
            NewNode.NavigateUrl = "DeptDoc.aspx?cID=" + strID;
            if (child == null)
            {
                if (drv["ParentCompID"].ToString() == "")
                {
                    Tr.Nodes.Add(NewNode);
                    AddTree1(int.Parse(drv["CompID"].ToString()), NewNode, Tr);
                }
            }
            else
            {
                child.Nodes.Add(NewNode);
                AddTree1(int.Parse(drv["CompID"].ToString()), NewNode, Tr);
            }
            NewNode.Expanded = true;
        }
    }

    /// <summary>
    /// Same root selection as AddTreeRoot1, applied to the current company's departments in deptDs.
    /// </summary>
    private void AddTreeRoot2(TreeNode child, TreeView Tr)
    {
        DataView dv = new DataView(deptDs.Tables[0]);
        string strName, strID;
        foreach (DataRowView drv in dv)
        {
            strName = drv["DeptName"].ToString();

            TreeNode NewNode = new TreeNode();
            NewNode.Text = strName;
            strID = drv["DeptID"].ToString();
            NewNode.NavigateUrl = "DeptDoc.aspx?cID=" + txCompID.Value + "&&ID=" + strID;
            if (child == null)
            {
                if (drv["ParentDeptID"].ToString() == "")
                {
                    Tr.Nodes.Add(NewNode);
                    AddTree2(int.Parse(drv["DeptID"].ToString()), NewNode, Tr);
                }
            }
            else
            {
                child.Nodes.Add(NewNode);
                AddTree2(int.Parse(drv["DeptID"].ToString()), NewNode, Tr);
            }
            NewNode.Expanded = true;
        }
    }

    /// <summary>
    /// Returns an empty string for an empty id. Otherwise the company row must exist, because the
    /// first row is read without a count check.
    /// </summary>
    private string GetCompName(string CompID)
    {
        if (CompID != "")
        {
            DataView dv = new DataView(db.SelectDataBase("select * from tCompany where CompID=" + SqlId(CompID)).Tables[0]);
            return dv[0]["CompName"].ToString();
        }
        else
        {
            return "";
        }
    }
    /// <summary>
    /// Prepares a new department at the same level as the current one. It clears the inputs,
    /// proposes a number from Tools.RowCountsDoc using the sheet code for the session's EmpID, and
    /// sets mode 0 for ibnSave_Click.
    /// </summary>
    private void ibnEditUp_Click(object sender, ImageClickEventArgs e)
    {
        TbDeptNo.Text = Tools.RowCountsDoc("tDepartment", "DeptID", "DeptNo", TGlobal.GetSheetCode(Session["EmpID"].ToString(), TGlobal.C_OrgPerNO_Dept, false));
        tbDeptName.Text = "";
        tbDeptMan.Text = "";
        tbDeptTel.Text = "";
        txStatus.Value = "0";
    }
    /// <summary>
    /// Same preparation as ibnEditUp_Click, but mode 1 makes the saved row a child of the current
    /// department.
    /// </summary>
    private void ibnEditDown_Click(object sender, ImageClickEventArgs e)
    {
        TbDeptNo.Text = Tools.RowCountsDoc("tDepartment", "DeptID", "DeptNo", TGlobal.GetSheetCode(Session["EmpID"].ToString(), TGlobal.C_OrgPerNO_Dept, false));
        tbDeptName.Text = "";
        tbDeptMan.Text = "";
        tbDeptTel.Text = "";
        txStatus.Value = "1";
    }
    private void ibnSave_Click(object sender, ImageClickEventArgs e)
    {
        // Repeats the modify-right check on the server, because the block that ISPower sets acts
        // only in the browser.
        if (!TGlobal.HaveRight(this.Page, 11002, "M", ""))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "对不起!您没有权限...", 200, 150);
            return;
        }
        if (tbDeptName.Text == "")
        {
            Tools.ShowMessage(KPopupWin1, "提示", "部门名称不能为空！", 200, 150);
            return;
        }
        if (txStatus.Value == "0")
        {
            // A root department has an empty parent, so the text null is passed on; it fails to
            // parse in SqlId and is written as SQL NULL. Example: current department 7 with parent
            // 3 gives a new row with parent 3.
            string ParentDeptID = txParentID.Value == "" ? "null" : txParentID.Value;
            UpdateDept(true, "", ParentDeptID, txCompID.Value, TbDeptNo.Text, tbDeptName.Text, tbDeptMan.Text, tbDeptTel.Text);
            txStatus.Value = "ok";
            // Setting ok before this call sends Page_Load, which sees a postback, down the branch
            // that rebuilds the department tree with the new row.
            Page_Load(null, null);
        }
        else if (txStatus.Value == "1")
        {
            // The current department becomes the parent, so with department 7 selected the new row
            // gets ParentDeptID 7.
            UpdateDept(true, "", txID.Value, txCompID.Value, TbDeptNo.Text, tbDeptName.Text, tbDeptMan.Text, tbDeptTel.Text);
            txStatus.Value = "ok";
            Page_Load(null, null);
        }
        else
        {
            // Any other mode, including ok left from an earlier save, updates the current row and
            // leaves its company and parent unchanged.
            UpdateDept(false, txID.Value, "", "", TbDeptNo.Text, tbDeptName.Text, tbDeptMan.Text, tbDeptTel.Text);
            txStatus.Value = "ok";
            Page_Load(null, null);
        }
    }
    private void ibtnDel_Click(object sender, ImageClickEventArgs e)
    {
        // After the delete, the first department in the whole table, not just the current company,
        // is selected, and its company becomes current. The table must still hold a row.
        db.UpdateDataBase("delete from tDepartment where DeptID=" + SqlId(txID.Value));
        DataView dv = new DataView(db.SelectDataBase("select * from tDepartment").Tables[0]);
        txID.Value = dv[0]["DeptID"].ToString();
        txParentID.Value = dv[0]["ParentDeptID"].ToString();
        txCompID.Value = dv[0]["CompID"].ToString();
        TbDeptNo.Text = dv[0]["DeptNO"].ToString();
        tbDeptName.Text = dv[0]["DeptName"].ToString();
        tbDeptMan.Text = dv[0]["principal"].ToString();
        tbDeptTel.Text = dv[0]["Tel"].ToString();
        txStatus.Value = "ok";
        Page_Load(null, null);
    }

    /// <summary>
    /// Builds one insert or update statement, sending ids through SqlId and text through SqlText.
    /// Inserts use ParentDeptID and CompID and ignore DeptID; updates use DeptID and change only
    /// the number, name, principal and tel.
    /// </summary>
    private int UpdateDept(bool IsAdd,string DeptID, string ParentDeptID,string CompID, string DeptNO, string DeptName, string Principal, string Tel)
    {
        if (IsAdd)
        {
            return db.UpdateDataBase("insert into tDepartment(ParentDeptID,CompID,DeptNO,DeptName,Principal,Tel)values(" + SqlId(ParentDeptID) + "," + SqlId(CompID) + ",'" + SqlText(DeptNO) + "','" + SqlText(DeptName) + "','" + SqlText(Principal) + "','" + SqlText(Tel) + "')");
        }
        else
        {
            return db.UpdateDataBase("update tDepartment set DeptNO='" + SqlText(DeptNO) + "',DeptName='" + SqlText(DeptName) + "',Principal='" + SqlText(Principal) + "',Tel='" + SqlText(Tel) + "' where DeptID=" + SqlId(DeptID));
        }
    }

    /// <summary>
    /// Renders an id as digits or the literal null. Example: 42 gives 42, while an empty or
    /// non-numeric value gives null.
    /// </summary>
    private static string SqlId(string value)
    {
        long id;
        return long.TryParse(value, out id) ? id.ToString() : "null";
    }

    /// <summary>
    /// Doubles single quotes so the text stays inside its quoted literal: O'Neil becomes O''Neil,
    /// and null becomes empty text.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    #region 对页面上所有控件的使用权限

    /// <summary>
    /// Applies the rights of function 11002. Without A the two new-record buttons alert and return
    /// false, which cancels their postback; without M save does the same; without D the delete
    /// button is not rendered.
    /// </summary>
    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 11002, "A", ""))
        {
            ibnEditUp.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
            ibnEditDown.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
        }

        if (!TGlobal.HaveRight(this.Page, 11002, "M", ""))
        {
            ibnSave.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
        }

        if (!TGlobal.HaveRight(this.Page, 11002, "D", ""))
        {
            ibtnDel.Visible = false;
        }
    }
    #endregion
    #region geted/seted
    /// <summary>
    /// Typed access to the request's profile, cast to DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion
    #region Web 窗体设计器生成的代码
    /// <summary>
    /// Handlers are wired before base.OnInit, so they are attached before any click events are
    /// raised.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.ibnEditUp.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEditUp_Click);
        this.ibnEditDown.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEditDown_Click);
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
        this.ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);
    }
    #endregion
}
