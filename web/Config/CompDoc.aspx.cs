/*
 * Maintains company records in tCompany. The form shows one company's fields, and a TreeView built
 * from ParentCompID lists every company, with each node linking back to this page with its CompID
 * in the query string. Choosing a node reloads the page from scratch, and the ID query value
 * decides which record fills the form. The add buttons clear the form and set txStatus to 0 or 1,
 * ibnSave_Click inserts or updates, and ibtnDel_Click deletes; both end by setting txStatus to
 * "ok" and calling Page_Load so the tree is rebuilt. Rights are checked against the fixed right
 * code 11001.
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
public partial class Config_CompDoc : PageBase
{
    /// <summary>
    /// ds holds every tCompany row for the current tree build and is refilled before each rebuild.
    /// </summary>
    Database db = new Database();
    DataSet ds = new DataSet();


    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // With an ID in the query string, that company is shown; without one, the first row
            // tCompany returns is shown, and with no companies the form stays empty. The type list
            // is bound first so SelectedValue can match CompTypeID.
            txID.Value = Request.QueryString["ID"];
            ComTypeBind();
            if (txID.Value != "")
            {
                DataView dv = new DataView(db.SelectDataBase("select * from tCompany where CompID=" + SqlNum(txID.Value)).Tables[0]);
                txParentID.Value = dv[0]["ParentCompID"].ToString();
                ddlComType.SelectedValue = dv[0]["CompTypeID"].ToString();
                tbComNewName.Text = dv[0]["CompName"].ToString();
                tbComNo.Text = dv[0]["CompNO"].ToString();
                tbComAddress.Text = dv[0]["Address"].ToString();
                tbComMan.Text = dv[0]["Corporation"].ToString();
                tbComModel.Text = dv[0]["CorpMobile"].ToString();
                tbComTel.Text = dv[0]["CorpTel"].ToString();
                tbComTel1.Text = dv[0]["Tel1"].ToString();
                tbComTel2.Text = dv[0]["Tel2"].ToString();
                tbComFax.Text = dv[0]["Fax"].ToString();
            }
            else if (db.SelectDataBase("select * from tCompany").Tables[0].Rows.Count > 0)
            {
                DataView dv = new DataView(db.SelectDataBase("select * from tCompany").Tables[0]);
                txID.Value = dv[0]["CompID"].ToString();
                txParentID.Value = dv[0]["ParentCompID"].ToString();
                ddlComType.SelectedValue = dv[0]["CompTypeID"].ToString();
                tbComNewName.Text = dv[0]["CompName"].ToString();
                tbComNo.Text = dv[0]["CompNO"].ToString();
                tbComAddress.Text = dv[0]["Address"].ToString();
                tbComMan.Text = dv[0]["Corporation"].ToString();
                tbComModel.Text = dv[0]["CorpMobile"].ToString();
                tbComTel.Text = dv[0]["CorpTel"].ToString();
                tbComTel1.Text = dv[0]["Tel1"].ToString();
                tbComTel2.Text = dv[0]["Tel2"].ToString();
                tbComFax.Text = dv[0]["Fax"].ToString();


            }
            // The tree is built on the first request. Later requests rebuild it only when txStatus
            // is "ok".
            ds = db.SelectDataBase("select * from tCompany");
            AddTreeRoot(null, TreeView1);

            ibtnDel.Attributes.Add("onClick", "return confirm('确定要删除吗？')");
            ISPower();
        }
        else
        {

            // txStatus is left at "ok" after the rebuild, so every later postback rebuilds too,
            // until an add button sets it to 0 or 1.
            if (txStatus.Value == "ok")
            {
                TreeView1.Nodes.Clear();
                ds = db.SelectDataBase("select * from tCompany");
                AddTreeRoot(null, TreeView1);
            }
        }
    }
    /// <summary>
    /// Adds each row whose ParentCompID equals ParentID under child, or at the top of Tr, and
    /// recurses into it. NavigateUrl reopens this page for that CompID, which is how a selection
    /// reaches the server.
    /// </summary>
    private void AddTree(int ParentID, Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);
        dv.RowFilter = "ParentCompID = " + ParentID.ToString();

        foreach (DataRowView drv in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode();
            node.Text = drv["CompName"].ToString();
            string strCompID = drv["CompID"].ToString();
            node.NavigateUrl = "CompDoc.aspx?ID=" + strCompID;
            if (child == null)
            {
                Tr.Nodes.Add(node);
                AddTree(int.Parse(drv["CompID"].ToString()), node, Tr);
            }
            else
            {
                child.Nodes.Add(node);

                AddTree(int.Parse(drv["CompID"].ToString()), node, Tr);

            }
            node.Expanded = true; //true 顶级自动展开
        }
    }
    /// <summary>
    /// Starts the tree from companies whose ParentCompID is null, which prints as "". Every node,
    /// including the top-level ones, is expanded.
    /// </summary>
    private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        DataView dv = new DataView(ds.Tables[0]);


        foreach (DataRowView drv in dv)
        {
            Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode();
            node.Text = drv["CompName"].ToString();

            string strCompID = drv["CompID"].ToString();
            node.NavigateUrl = "CompDoc.aspx?ID=" + strCompID;

            if (child == null)
            {
                if (drv["ParentCompID"].ToString() == "")
                {
                    Tr.Nodes.Add(node);
                    AddTree(int.Parse(drv["CompID"].ToString()), node, Tr);
                }

            }
            else
            {
                child.Nodes.Add(node);

                AddTree(int.Parse(drv["CompID"].ToString()), node, Tr);

            }
            node.Expanded = true; //true 顶级自动展开

        }

    }
    #region Web 窗体设计器生成的代码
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
        this.ibnEditUp.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEditUp_Click);
        this.ibnEditDown.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEditDown_Click);
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
        this.ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);

    }
    #endregion
    /// <summary>
    /// Missing A makes both add buttons alert and cancel the click. Missing M does the same for
    /// save, and missing D hides delete.
    /// </summary>
    private void ISPower()
    {
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 11001, "A", ""))
        {
            ibnEditUp.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
            ibnEditDown.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
        }
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 11001, "M", ""))
        {
            ibnSave.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
        }
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 11001, "D", ""))
        {
            ibtnDel.Visible = false;
        }

    }

    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected System.Web.UI.WebControls.TextBox R;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txID;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txParentID;
    protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
    protected System.Web.UI.WebControls.DropDownList ddlComType;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txStatus;
    protected IXRIRA.WebComponents.xMouseImage ibnEditUp;
    protected IXRIRA.WebComponents.xMouseImage ibnEditDown;
    protected IXRIRA.WebComponents.xMouseImage ibnSave;
    protected IXRIRA.WebComponents.xMouseImage ibtnDel;
    protected System.Web.UI.WebControls.TextBox tbComNewName;
    protected System.Web.UI.WebControls.TextBox tbComNo;
    protected System.Web.UI.WebControls.TextBox tbComAddress;
    protected System.Web.UI.WebControls.TextBox tbComMan;
    protected System.Web.UI.WebControls.TextBox tbComModel;
    protected System.Web.UI.WebControls.TextBox tbComTel;
    protected System.Web.UI.WebControls.TextBox tbComTel1;
    protected System.Web.UI.WebControls.TextBox tbComTel2;
    protected System.Web.UI.WebControls.TextBox tbComFax;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    /// <summary>
    /// Prepares a new sibling of the shown company. The fields are cleared, and the number is
    /// prefilled by Tools.RowCountsDoc from tCompany and the sheet code for the session's EmpID.
    /// Status 0 makes ibnSave_Click insert under txParentID. Session["EmpID"] must be set, or
    /// ToString throws.
    /// </summary>
    private void ibnEditUp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        tbComNewName.Text = "";

        tbComNo.Text = Tools.RowCountsDoc("tCompany", "CompID", "CompNo", Com.Beldador.Storage.TGlobal.GetSheetCode(Session["EmpID"].ToString(), Com.Beldador.Storage.TGlobal.C_OrgPerNO_Company, false));



        tbComAddress.Text = "";
        tbComMan.Text = "";
        tbComModel.Text = "";
        tbComTel.Text = "";
        tbComTel1.Text = "";
        tbComTel2.Text = "";
        tbComFax.Text = "";
        txStatus.Value = "0";
    }

    /// <summary>
    /// Same preparation as ibnEditUp_Click, except that status 1 makes the new company a child of
    /// the shown one.
    /// </summary>
    private void ibnEditDown_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        tbComNewName.Text = "";

        tbComNo.Text = Tools.RowCountsDoc("tCompany", "CompID", "CompNo", Com.Beldador.Storage.TGlobal.GetSheetCode(Session["EmpID"].ToString(), Com.Beldador.Storage.TGlobal.C_OrgPerNO_Company, false));



        tbComAddress.Text = "";
        tbComMan.Text = "";
        tbComModel.Text = "";
        tbComTel.Text = "";
        tbComTel1.Text = "";
        tbComTel2.Text = "";
        tbComFax.Text = "";
        txStatus.Value = "1";
    }
    /// <summary>
    /// Status 0 or 1 inserts, and any other value updates txID, including the "ok" left by an
    /// earlier save. Rights are checked before the name, so a user without M gets the rights
    /// message even when the name is empty.
    /// </summary>
    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        bool isAdd = txStatus.Value == "0" || txStatus.Value == "1";
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 11001, "M", "") || (isAdd && !Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 11001, "A", "")))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "对不起!您没有权限...", 200, 150);
            return;
        }
        if (tbComNewName.Text == "")
        {
            Tools.ShowMessage(KPopupWin1, "提示", "公司名称不能为空！", 200, 150);
            return;
        }
        if (txStatus.Value == "0")
        {
            // A top-level company has an empty txParentID, which is stored as null, so its new
            // sibling is also top-level.
            string sPID = (txParentID.Value == "") ? "null" : txParentID.Value;
            UpdateCompany(true, "", sPID, ddlComType.SelectedValue, tbComNo.Text, tbComNewName.Text, tbComMan.Text, tbComModel.Text, tbComTel.Text, tbComAddress.Text, tbComTel1.Text, tbComTel2.Text, tbComFax.Text);
            txStatus.Value = "ok";
            Page_Load(null, null);
            return;
        }
        if (txStatus.Value == "1")
        {
            UpdateCompany(true, "", txID.Value, ddlComType.SelectedValue, tbComNo.Text, tbComNewName.Text, tbComMan.Text, tbComModel.Text, tbComTel.Text, tbComAddress.Text, tbComTel1.Text, tbComTel2.Text, tbComFax.Text);
            txStatus.Value = "ok";
            Page_Load(null, null);
            return;
        }
        // The update keeps ParentCompID and CompNO; only the type, name and contact fields change.
        UpdateCompany(false, txID.Value, "", ddlComType.SelectedValue, tbComNo.Text, tbComNewName.Text, tbComMan.Text, tbComModel.Text, tbComTel.Text, tbComAddress.Text, tbComTel1.Text, tbComTel2.Text, tbComFax.Text);
        txStatus.Value = "ok";
        Page_Load(null, null);
    }
    /// <summary>
    /// Whatever the delete affects, the form then shows the first remaining company. When no
    /// company remains, txID is cleared and only the tree is rebuilt, so the old field text stays
    /// on screen.
    /// </summary>
    private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        db.UpdateDataBase("delete from tCompany where CompID=" + SqlNum(txID.Value));
        DataView dv = new DataView(db.SelectDataBase("select * from tCompany").Tables[0]);
        if (dv.Count == 0)
        {
            txID.Value = "";
            txStatus.Value = "ok";
            Page_Load(null, null);
            return;
        }
        txID.Value = dv[0]["CompID"].ToString();
        txParentID.Value = dv[0]["ParentCompID"].ToString();
        ddlComType.SelectedValue = dv[0]["CompTypeID"].ToString();
        tbComNewName.Text = dv[0]["CompName"].ToString();
        tbComNo.Text = dv[0]["CompNO"].ToString();
        tbComAddress.Text = dv[0]["Address"].ToString();
        tbComMan.Text = dv[0]["Corporation"].ToString();
        tbComModel.Text = dv[0]["CorpMobile"].ToString();
        tbComTel.Text = dv[0]["CorpTel"].ToString();
        tbComTel1.Text = dv[0]["Tel1"].ToString();
        tbComTel2.Text = dv[0]["Tel2"].ToString();
        tbComFax.Text = dv[0]["Fax"].ToString();
        txStatus.Value = "ok";
        Page_Load(null, null);
    }

    /// <summary>
    /// Builds one INSERT or UPDATE from the fields, passing numeric values through SqlNum and
    /// quoting text through SqlText. It returns UpdateDataBase's count. A ParentCompID of "null" or
    /// "" becomes SQL null.
    /// </summary>
    private int UpdateCompany(bool IsAdd, string CompID, string ParentCompID, string CompTypeID, string CompNO, string CompName, string Corporation, string CorpMobile, string CorpTel, string Address, string Tel1, string Tel2, string Fax)
    {
        if (IsAdd)
        {
            return db.UpdateDataBase("insert into tCompany(ParentCompID,CompTypeID,CompNO,CompName,Corporation,CorpMobile,CorpTel,Address,Tel1,Tel2,Fax)values(" + SqlNum(ParentCompID) + "," + SqlNum(CompTypeID) + ",'" + SqlText(CompNO) + "','" + SqlText(CompName) + "','" + SqlText(Corporation) + "','" + SqlText(CorpMobile) + "','" + SqlText(CorpTel) + "','" + SqlText(Address) + "','" + SqlText(Tel1) + "','" + SqlText(Tel2) + "','" + SqlText(Fax) + "')");
        }
        else
        {
            return db.UpdateDataBase("update tCompany set CompTypeID=" + SqlNum(CompTypeID) + ",CompName='" + SqlText(CompName) + "',Corporation='" + SqlText(Corporation) + "',CorpMobile='" + SqlText(CorpMobile) + "',CorpTel='" + SqlText(CorpTel) + "',Address='" + SqlText(Address) + "',Tel1='" + SqlText(Tel1) + "',Tel2='" + SqlText(Tel2) + "',Fax='" + SqlText(Fax) + "' where CompID=" + SqlNum(CompID));
        }
    }
    /// <summary>
    /// Fills the type list from enabled tBaseData rows with DataType 9. DataValue is shown, and
    /// DataID is posted and saved as CompTypeID.
    /// </summary>
    private void ComTypeBind()
    {
        ddlComType.DataSource = db.SelectDataBase("select * from tBaseData where DataType = 9 and Enabled = 1");
        ddlComType.DataTextField = "DataValue";
        ddlComType.DataValueField = "DataID";
        ddlComType.DataBind();
    }
    /// <summary>
    /// Returns numeric text as a long literal, so "12" gives 12, and anything else, such as "",
    /// gives the keyword null.
    /// </summary>
    private static string SqlNum(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "null";
    }
    /// <summary>
    /// Doubles single quotes so the text stays inside its quoted SQL literal. A null value becomes
    /// empty text.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
}
