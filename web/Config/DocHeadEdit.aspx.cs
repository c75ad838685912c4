/*
 * Edit dialog for one tDocType row. When opened with a SheetID, it loads that row's company and
 * name, and the SheetID stays in the hidden txTemp field. Saving then updates that row, or inserts
 * a new one when there is no SheetID. On success it writes a script that sets window.returnValue
 * to 1 for the opener.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Com.Beldador.Storage;
using ZDClass;
/// <summary>
/// DocHeadEdit 的摘要说明。
/// </summary>
public class Config_DocHeadEdit : PageBase
{
    protected ZDClass.Database db = new ZDClass.Database();
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Keeping the id in a hidden field lets the save postback tell an update from an
            // insert.
            txTemp.Value = Request.QueryString["SheetID"];
            if (txTemp.Value != null && txTemp.Value != "")
            {
                // dv[0] assumes the id matches a row; an id with no row fails on the next line.
                DataView dv = new DataView(db.SelectDataBase("select * from tDocType where DocHeadID=" + int.Parse(txTemp.Value)).Tables[0]);
                txCompID.Value = dv[0]["CompID"].ToString();
                txCompName.Text = GetCompName(txCompID.Value);
                txDocHeadName.Text = dv[0]["DocHeadName"].ToString();
                Response.Write(txCompID.Value);
            }
            // Without the "M" right for 11040, the save button is hidden.
            this.IsPower();
        }
    }

    /// <summary>
    /// btnSave_Click 事件。单击执行保存操作
    /// </summary>
    protected void btnSave_Click1(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        int compId;
        // Both the displayed company name and a numeric hidden company id are required; e.g. a
        // name with an empty txCompID still shows the message and stops.
        if (txCompName.Text == "" || !int.TryParse(txCompID.Value, out compId))
        {
            Tools.ShowMessage(this.KPopupWin1, "提示", "公司名称不能为空！", 145, 75);
            return;
        }
        else 
        {
            if (txTemp.Value != null && txTemp.Value != "")
            {
                // Single quotes are doubled so the name stays inside the SQL string literal, e.g.
                // O'Neil becomes O''Neil.
                db.UpdateDataBase("update tDocType set CompID=" + compId + ",DocHeadName='" + txDocHeadName.Text.Replace("'", "''") + "' where DocHeadID=" + int.Parse(txTemp.Value));
                Tools.ShowMessage(this.KPopupWin1, "提示", "修改成功！", 145, 75);
                Response.Write("<script language=javascript>window.returnValue=1;</script>");
            }
            else
            {
                db.UpdateDataBase("insert into tDocType(CompID,DocHeadName)values(" + compId + ",'" + txDocHeadName.Text.Replace("'", "''") + "')");
                Tools.ShowMessage(this.KPopupWin1, "提示", "添加成功！", 145, 75);
                Response.Write("<script language=javascript>window.returnValue=1;</script>");
            }

        }
    }

    /// <summary>
    /// Returns "" for an empty id; otherwise it returns the CompName of the first matching tCompany
    /// row, and no matching row makes dv[0] fail.
    /// </summary>
    protected string GetCompName(string CompID)
    {
        if (CompID != "")
        {
            DataView dv = new DataView(db.SelectDataBase("select * from tCompany where CompID=" + CompID).Tables[0]);
            return dv[0]["CompName"].ToString();
        }
        return "";
    }

    protected void IsPower()//判断有无权限
    {
        if (!TGlobal.HaveRight(this.Page, 11040, "M", ""))
        {
            btnSave.Visible = false;
        }

    }

    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected IXRIRA.WebComponents.xMouseImage btnSave;
    protected System.Web.UI.WebControls.TextBox txCompName;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectComp;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
    protected System.Web.UI.WebControls.TextBox txDocHeadName;
	protected System.Web.UI.HtmlControls.HtmlForm Form1;
	protected System.Web.Profile.DefaultProfile Profile {
		get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
	}
	protected System.Web.HttpApplication ApplicationInstance {
		get { return (this.Context.ApplicationInstance); }
	}
}
