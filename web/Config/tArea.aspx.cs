/*
 * Shows the hierarchy stored in table tArea as a checkbox tree, collapsed by default, and lets
 * users delete the checked nodes in one batch. On the first load, Page_Load attaches the
 * client-side button scripts, maps the tree to the AreaID, ParentAreaID and AreaName columns, and
 * calls ISPower. ISPower checks the user's rights under code 11008. The delete click is wired in
 * OnInit and passes the checked IDs to TCompBase.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;


public partial class Config_tArea : PageBase 
{

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            this.btnClose.Attributes.Add("onclick", "window.close();");
            this.btnAdd.Attributes.Add("onclick", "fnEdit('0');return false;");
            this.imbDel.Attributes.Add("onclick", "return confirm('确定要删除')");
            TreeView1.TableName = "tArea";
            TreeView1.ParentIDColName = "ParentAreaID";
            TreeView1.IDColName = "AreaID";
            TreeView1.NameColnm = "AreaName";
            TreeView1.CheckBox = true;
            TreeView1.Expanded = false;
            TreeView1.IsCreatTree = true;
            TreeView1.MyUrl = "tArea.aspx";
            ISPower();
        }
    }
    //----------权限设置
    private void ISPower()
    {
        // Without the A right, the add button's onclick is replaced by an alert that returns
        // false, so fnEdit is not reached from that button.
        if (!TGlobal.HaveRight(this.Page, 11008, "A", ""))
        {
            this.btnAdd.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
        }
        if (TGlobal.HaveRight(this.Page, 11008, "M", ""))
        {
            // With the M right the tree's links switch to JavaScript mode; without it the tree
            // keeps whatever UrlType it already had.
            TreeView1.UrlType = "JavaScript";
        }
        // Without the D right the delete button is hidden rather than disabled, so no delete
        // postback can come from it.
        if (!TGlobal.HaveRight(this.Page, 11008, "D", ""))
        {
            this.imbDel.Visible =false;
        }
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        // InitializeComponent runs before base.OnInit so that the delete handler is attached
        // before the page's later events fire.
        base.OnInit(e);
    }

    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.imbDel.Click += new System.Web.UI.ImageClickEventHandler(this.imbDel_Click);

    }
    #endregion
    //批量删除
    private void imbDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string checkedIds = TreeView1.CheckedIDs;
        if (checkedIds == "")
        {
            Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>");
            return;
        }
        if (checkedIds.Length == 0) return;

        TCompBase areaTable = new TCompBase("tArea", "AreaID");
        // Delete receives the whole checked-ID string in one call; a zero result reloads the page,
        // and any other result shows the in-use alert and steps back.
        if (areaTable.Delete(checkedIds) == 0)
            Response.Write("<script language=javascript>self.location.href=self.location.href;</script>");
        else
            Response.Write("<script language=javascript>alert('该数值正被使用！');history.go(-1);</script>");
    }

}
