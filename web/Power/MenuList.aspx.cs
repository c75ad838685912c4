/*
 * Lets the user pick a top-level menu in ddlModel and see its child menus in KDataGrid1. Checked
 * menus can be copied into, or removed from, the tMenuOfPerson rows for the session's EmpID, which
 * KDataGrid2 lists. The first load binds the dropdown, then the child grid for its selection, then
 * the personal grid. Each later change rebinds only the grid it affects. Checked IDs arrive as
 * comma-separated form values, chkID for the first grid and chkID1 for the second. They go through
 * ToIdList before being placed in SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using IXRIRA.WebComponents;
using Com.Beldador.Storage;

public partial class Power_MenuList : PageBase
{
    protected System.Web.UI.WebControls.DropDownList ddlModel;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button Button2;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid2;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    /// <summary>
    /// One Database instance per page object, used by both button handlers for writes to
    /// tMenuOfPerson.
    /// </summary>
    private Database db = new Database();

    /// <summary>
    /// Splits on commas, trims each piece and keeps only pieces that parse as int, written back in
    /// canonical form. For example, " 3, x,04" becomes "3,4". Duplicates are kept, and input with
    /// no valid numbers yields "".
    /// </summary>
    private static string ToIdList(string ids)
    {
        List<string> list = new List<string>();
        foreach (string s in ids.Split(','))
        {
            int id;
            if (int.TryParse(s.Trim(), out id))
            {
                list.Add(id.ToString());
            }
        }
        return string.Join(",", list.ToArray());
    }

    private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strConfigID = "";
        if (Request.Form["chkID"] == null) { Response.Write("<script language=javascript>alert('[错误信息]请选择相应的模块。');history.go(-1);</script>"); return; }
        if (Request.Form["chkID"].ToString() != "")
        {
            strConfigID = ToIdList(Request.Form["chkID"].ToString());
            TCompBase _base = new TCompBase("tMenu", "MENUID");
            if (_base.Update("Stauts=1", "MenuID in (" + strConfigID + ")") == 0)
            {
                if (_base.Update("Stauts=0", "MenuID not in (" + strConfigID + ") and PMenuID=" + this.ddlModel.SelectedValue) == 0)
                {
                    Response.Write("<script language=javascript>alert('保存成功。');</script>");
                }
                else
                {
                    Response.Write("<script language=javascript>alert('[错误信息]保存失败。');</script>");
                }
            }
            else
            {
                Response.Write("<script language=javascript>alert('[错误信息]保存失败。');</script>");
            }
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "Menu", "<script language=javascript>alert('[错误信息]请选择相应的模块。');</script>");
        }
        MenuListBind();
    }

    /// <summary>
    /// Adds the checked child menus to the session user's personal list. It uses insert-select from
    /// tMenu, so only IDs that exist in tMenu produce rows. Session["EmpID"] is read before the
    /// form checks, so it must already be set.
    /// </summary>
    private void Button1_Click(object sender, System.EventArgs e)
    {
        string strConfigID = "";
        string strEmpID = Session["EmpID"].ToString();
        // Browsers send no value for a checkbox group with nothing checked. A null chkID therefore
        // means no selection, and the written script alerts the user and steps back in history.
        if (Request.Form["chkID"] == null) { Response.Write("<script language=javascript>alert('[错误信息]请选择相应的模块。');history.go(-1);</script>"); return; }
        if (Request.Form["chkID"].ToString() != "")
        {
            strConfigID = ToIdList(Request.Form["chkID"].ToString());
            // Any exception from the insert is discarded, and the personal grid is rebound either
            // way.
            try
            {
                db.UpdateDataBase("insert into tMenuOfPerson(MenuID,EmpID) select MenuID," + strEmpID + " from tMenu where MenuID in(" + strConfigID + ")");
            }
            catch
            {
            }
        }
        UserMenuBind();
    }

    /// <summary>
    /// Mirrors Button1_Click for removal. It reads chkID1, the second grid's checkboxes, and
    /// deletes only the rows whose EmpID matches the session user.
    /// </summary>
    private void Button2_Click(object sender, System.EventArgs e)
    {
        string strConfigID = "";
        string strEmpID = Session["EmpID"].ToString();
        if (Request.Form["chkID1"] == null) { Response.Write("<script language=javascript>alert('[错误信息]请选择相应的模块。');history.go(-1);</script>"); return; }
        if (Request.Form["chkID1"].ToString() != "")
        {
            strConfigID = ToIdList(Request.Form["chkID1"].ToString());
            try
            {
                db.UpdateDataBase("delete from tMenuOfPerson where MenuID in(" + strConfigID + ") and EmpID=" + strEmpID);
            }
            catch
            {
            }
        }
        UserMenuBind();
    }

    private void ddlModel_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        MenuListBind();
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
        this.ddlModel.SelectedIndexChanged += new System.EventHandler(this.ddlModel_SelectedIndexChanged);
        this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
        this.Button1.Click += new System.EventHandler(this.Button1_Click);
        this.Button2.Click += new System.EventHandler(this.Button2_Click);
        this.KDataGrid2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid2_PageIndexChanged);
    }
    #endregion

    /// <summary>
    /// Stores the requested page index and then rebinds through BindGrid, so the grid shows that
    /// page.
    /// </summary>
    private void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        KDataGrid1.CurrentPageIndex = e.NewPageIndex;
        KDataGrid1.BindGrid();
    }

    private void KDataGrid2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        KDataGrid2.CurrentPageIndex = e.NewPageIndex;
        KDataGrid2.BindGrid();
    }

    /// <summary>
    /// Falls back to model 1 when the dropdown has no selected value, which happens when it has no
    /// items. Otherwise it uses the selected MenuID.
    /// </summary>
    private void MenuListBind()
    {
        int iModelID = 1;
        TCompBase _base = new TCompBase("tMenu", "MENUID");
        if (this.ddlModel.SelectedValue != "") { iModelID = Convert.ToInt32(this.ddlModel.SelectedValue); }
        KDataGrid1.ConnDs = _base.getMenuList(iModelID);
        KDataGrid1.BindGrid();
    }

    /// <summary>
    /// Top-level menus are the tMenu rows whose PMenuID is null. MenuName is displayed and MenuID
    /// is kept as the value.
    /// </summary>
    private void ModelBind()
    {
        ddlModel.DataSource = DBClass.dataSetQuery("select * from tMenu where PMenuID is null");
        ddlModel.DataTextField = "MenuName";
        ddlModel.DataValueField = "MenuID";
        ddlModel.DataBind();
    }

    /// <summary>
    /// ModelBind must come first. After DataBind the dropdown's first item is selected, and
    /// MenuListBind reads that value.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            ModelBind();
            MenuListBind();
            UserMenuBind();
        }
    }

    /// <summary>
    /// Lists the user's menus, with each name taken from tMenu by a subquery per row. If BindGrid
    /// throws while the grid is past its first page, the index moves back one page and DataBind is
    /// called. On the first page the failure is dropped.
    /// </summary>
    private void UserMenuBind()
    {
        KDataGrid2.ConnDs = DBClass.dataSetQuery("select MenuID,(select MenuName from tMenu where MenuID=A.MenuID)as MenuName from tMenuOfPerson A where EmpID =" + Session["EmpID"].ToString());
        try { KDataGrid2.BindGrid(); }
        catch
        {
            if (KDataGrid2.CurrentPageIndex > 0)
            {
                KDataGrid2.CurrentPageIndex -= 1;
                KDataGrid2.DataBind();
            }
        }
    }
    /// <summary>
    /// Same profile accessor as the sibling pages.
    /// </summary>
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
