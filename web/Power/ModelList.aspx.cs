/*
 * Shows tModel as an expanded tree with checkboxes through Config_TreeView, and deletes the
 * checked nodes. The tree's table and column mapping is set only on the first load. The delete
 * button first asks for browser confirmation. On postback the checked IDs are read from the tree
 * and passed to Delete. Success reloads the page through script; any other result shows an in-use
 * alert and goes back.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Power_ModelList : PageBase
{
    protected Config_TreeView TreeView1;
    protected System.Web.UI.WebControls.ImageButton imbDel;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    /// <summary>
    /// An empty CheckedIDs means nothing was checked. A nonzero result from Delete is reported as
    /// the value being in use. A zero result reassigns the window location to itself, so the tree
    /// is redrawn without the deleted nodes.
    /// </summary>
    private void imbDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strConfigID = TreeView1.CheckedIDs;
        if (strConfigID == "")
        {
            Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>");
            return;
        }
        if (strConfigID.Length > 0)
        {


            TCompBase _BaseObjectComp = new TCompBase("tModel", "ModelID");
            int iResult = _BaseObjectComp.Delete(strConfigID);
            if (iResult != 0)
            {
                Response.Write("<script language=javascript>alert('该数值正被使用！');history.go(-1);</script>");
                return;
            }
            else
            {//回调HTML MAIN WINDOW刷新现在页面                       
                Response.Write("<script language=javascript>self.location.href=self.location.href;</script>");
            }
        }
    }

    #region Web Form 设计器生成的代码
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
        this.imbDel.Click += new System.Web.UI.ImageClickEventHandler(this.imbDel_Click);
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // When the confirm returns false, the click handler returns false and the postback
            // does not happen.
            this.imbDel.Attributes.Add("onclick", "return confirm('确定要删除')");
            //属性设置
            TreeView1.TableName = "tModel";
            TreeView1.ParentIDColName = "PModelID";
            TreeView1.IDColName = "ModelID";
            TreeView1.NameColnm = "ModelName";
            TreeView1.CheckBox = true;
            TreeView1.Expanded = true;
            TreeView1.IsCreatTree = true;
            TreeView1.MyUrl = "ModelList.aspx";
        }
    }

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
