#region
/*
    方案研发管理:区域信息页面
*/
#endregion

using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;


public partial class Config_tAreaEdit : PageBase
{
	private void Page_Load(object sender, System.EventArgs e)
	{
        if (!this.IsPostBack)
        {
            // Closing the dialog returns R's text to the opener through window.returnValue; R
            // holds "ok" after a successful add or edit, which tells the caller to refresh.
            btnClose.Attributes.Add("onclick", "javascript:var proList=document.all.R.value;window.returnValue=proList;window.close();");
            // Both buttons post back only when the client function SaveClick returns true.
            ibnSave.Attributes.Add("onclick", "return SaveClick()");
            ibnEdit.Attributes.Add("onclick", "return SaveClick()");
            EditBind();
            ISPower();  //权限控制
        }
    }
    #region 属性
    protected System.Web.UI.WebControls.TextBox R;
    protected System.Web.UI.WebControls.Label lbID;
    protected System.Web.UI.WebControls.TextBox tbEditID;
    protected xImageButton.MouseImage ibnEdit;
    protected xImageButton.MouseImage ibnSave;
    protected xImageButton.MouseImage ibtnDel;
    protected xImageButton.MouseImage btnClose;
    protected System.Web.UI.WebControls.TextBox tbUpName;
    protected System.Web.UI.WebControls.TextBox tbID;
    protected System.Web.UI.WebControls.TextBox tbName;
    #endregion

    #region 方法
    //绑定页面信息
    private void EditBind()
    {
        // An id other than "0" switches the page to edit mode: the edit and delete buttons show,
        // the save button hides, and lbID keeps the id for the handlers below. A missing id or "0"
        // leaves the controls as declared.
        if (Request.Params["id"] != null && Request.Params["id"].ToString() != "0")
        {
            ibnEdit.Visible = true; ibnSave.Visible = false;
            lbID.Text = Request.Params["id"]; tbEditID.Text = Request.Params["id"];

            ibtnDel.Visible = true;

            EditPage();
        }
    }

    private void EditPage()
    {
        // Reads one tArea row by AreaID; after Refurbish5, the parent's name and ID and the area's
        // own name are copied into the inputs.
        TCompBase area = new TCompBase("tArea", "AreaID", Convert.ToInt32(lbID.Text));
        area.Refurbish5();
                
        tbUpName.Text = area.ParentAreaName;
        tbID.Text = area.ParentAreaID;
        tbName.Text = area.AreaName;
    }

    //编辑操作---------------------------------
    private void ibnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string message = "";
        TCompBase area = new TCompBase("tArea", "AreaID", Convert.ToInt32(lbID.Text));

        // The parent stays the SQL literal NULL unless tbID holds an integer: "7" gives 7, while
        // "x" or "" gives NULL.
        string ParentAreaID = "NULL";
        int parentId;
        if (tbID.Text != "" && int.TryParse(tbID.Text, out parentId))
        {
            ParentAreaID = parentId.ToString();
        }

        // The name is trimmed and its single quotes are doubled before it goes inside the quoted
        // value.
        string setClause = "ParentAreaID=" + ParentAreaID + ",AreaName='" + tbName.Text.Trim().Replace("'", "''") + "'";

        // unique carries the AreaID and AreaName columns and the same escaped name; a -2 result
        // from Update is reported as a value that already exists.
        struUniqueDescribe unique = new struUniqueDescribe();
        unique.pstrID = "AreaID";
        unique.pstrField = "AreaName";
        unique.pstrValue = tbName.Text.Trim().Replace("'", "''");
            unique.pstrErrorDescribe = "添加失败！";
           // 0 means success and sets R so the opener refreshes; -1 and any other code are
           // reported as failure.
           switch (area.Update(setClause, unique))
            {
                case -2:
                    message = "该数值已存在！";
                    break;
                case 0:
                    R.Text = "ok"; //刷新页面标志
                    message = "修改成功！";
                    break;
                case -1:
                default:
                    message = "修改失败！";
                    break;
            }
            Response.Write("<script language=javascript>alert('" + message + "');</script>");
    }

    //添加操作--------------------------------
    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string message = "";
        TCompBase area = new TCompBase("tArea", "AreaID");
        string strField = "ParentAreaID,AreaName";

        string ParentAreaID = "NULL";
        int parentId;
        if (tbID.Text != "" && int.TryParse(tbID.Text, out parentId))
        {
            ParentAreaID = parentId.ToString();
        }

        string strValue = ParentAreaID + ",'" + tbName.Text.Trim().Replace("'", "''") + "'";


        struUniqueDescribe unique = new struUniqueDescribe();
        unique.pstrID = "AreaID";
        unique.pstrField = "AreaName";
        unique.pstrValue = tbName.Text.Trim().Replace("'", "''");
        unique.pstrErrorDescribe = "添加失败！";

        // On success ReSetBind clears the inputs so another area can be entered while the dialog
        // stays open.
        switch (area.Add(strField, strValue, unique))
        {
            case -2:
                message = "该数值已存在！";
                break;
            case 0:
                R.Text = "ok"; //刷新页面标志
                ReSetBind();
                message = "添加成功！";
                break;
            case -1:
            default:
                message = "添加失败！";
                break;
        }
        Response.Write("<script language=javascript>alert('" + message + "');</script>");
    }

    //删除------------------------------
    private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The D right is checked again on the server, because ISPower only changes the client
        // handler.
        if (!TGlobal.HaveRight(this.Page, 11008, "D", ""))
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
            return;
        }
        TCompBase area = new TCompBase("tArea", "AreaID", Convert.ToInt32(lbID.Text));
        if (area.Delete() == 0)
        {
            // On success the script sets returnValue to 'ok' and closes the dialog, telling the
            // opener to refresh.
            Response.Write("<script language=javascript>alert('删除成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('删除失败！可能其他地方正在使用。');</script>");
        }
    }

    //权限控制
    private void ISPower()
    {

        // Without the D right the delete button alerts and cancels its postback; with it, the user
        // must confirm first.
        if (!TGlobal.HaveRight(this.Page, 11008, "D", ""))
        {
            ibtnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...'); return false;");
        }
        else
        {
            ibtnDel.Attributes.Add("onclick", "return confirm('是否确定要删除？')"); // 加确定提示
        }

    }

    #endregion
    #region Web 窗体设计器生成的代码
    /// <summary>
    /// InitializeComponent wires the click handlers before base.OnInit runs.
    /// </summary>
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
        this.ibnEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEdit_Click);
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
        this.ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);

    }
    #endregion



    /// <summary>
    /// Clears the parent name, parent ID and area name inputs after a successful add.
    /// </summary>
    private void ReSetBind()
    {
        tbUpName.Text = "";  tbID.Text = ""; tbName.Text = "";
    }


}
