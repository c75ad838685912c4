/*
 * Adds or edits one tModel row. On first load CodingBind proposes the next code. EditBind then
 * switches to edit mode when a nonzero id is passed, filling the form from that row and
 * overwriting the proposed code. Save builds an insert through Add, and Edit builds a SET clause
 * through Update. Both pass a uniqueness description on ModelID, so a result of -2 is reported as
 * a duplicate code. Both buttons run the client function SaveClick before posting, and R is set to
 * "ok" after a successful write.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Power_ModelEdit : PageBase
{
    protected System.Web.UI.WebControls.TextBox tbUpName;
    protected System.Web.UI.WebControls.TextBox tbID;
    protected System.Web.UI.WebControls.TextBox tbCoding;
    protected System.Web.UI.WebControls.TextBox tbName;
    protected System.Web.UI.WebControls.ImageButton ibnEdit;
    protected System.Web.UI.WebControls.ImageButton ibnSave;
    protected System.Web.UI.WebControls.TextBox R;
    protected System.Web.UI.WebControls.Label lbID;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    /// <summary>
    /// Takes NO from GetCustMax2 and adds 1, or starts at 1 when no table comes back. It left-pads
    /// the number to three digits and prefixes "1". For example, NO 6 gives 7 and "1007", NO 41
    /// gives "1042", and NO 123 gives "1124" with no padding.
    /// </summary>
    private void CodingBind()
    {
        int No = 1;
        TCompBase _BaseObjectComp = new TCompBase("tModel", "ModelID");
        DataSet ds = _BaseObjectComp.GetCustMax2();
        if (ds.Tables.Count > 0)
        {
            No = Convert.ToInt32(ds.Tables[0].Rows[0]["NO"]) + 1;
        }
        string sNo = No.ToString();
        string zeros = "";
        if (No.ToString().Length < 3)
        {
            for (int i = 0; i < 3 - No.ToString().Length; i++)
            {
                zeros = zeros + "0";
            }
        }
        tbCoding.Text = "1" + zeros + sNo;
    }
    /// <summary>
    /// Request.Params covers the query string, form, cookies and server variables. With no id, or
    /// with "0", the page stays in add mode as the markup sets it. Otherwise lbID keeps the id for
    /// ibnEdit_Click.
    /// </summary>
    private void EditBind()
    {
        if (Request.Params["id"] != null)
        {
            if (Request.Params["id"].ToString() != "0")
            {
                ibnEdit.Visible = true;
                ibnSave.Visible = false;
                this.lbID.Text = Request.Params["id"];
                EditPage();
            }
        }
    }

    //修改
    private void EditPage()
    {
        // RefurbishP loads the row for the id in lbID. A parent name stored as the text NULL is
        // shown as empty. tbCoding receives the id itself, so the code and ModelID are one value.
        TCompBase _BaseObjectComp = new TCompBase("tModel", "ModelID", System.Convert.ToInt32(this.lbID.Text));
        _BaseObjectComp.RefurbishP();
        if (_BaseObjectComp.PModelName == "NULL")
        {
            this.tbUpName.Text = "";
        }
        else
        {
            this.tbUpName.Text = _BaseObjectComp.PModelName;
        }
        this.tbID.Text = _BaseObjectComp.PModelID;
        this.tbName.Text = _BaseObjectComp.ModelName;
        this.tbCoding.Text = this.lbID.Text;
    }

    /// <summary>
    /// Rejects the edit when tbID is neither empty nor an integer, or when the trimmed tbCoding is
    /// not an integer.
    /// </summary>
    private void ibnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strMessage;
        TCompBase _BaseObjectComp = new TCompBase("tModel", "ModelID", System.Convert.ToInt32(this.lbID.Text));
        // The "NULL" defaults differ in use. PModelID is written unquoted, giving SQL NULL for an
        // empty parent. PModelName is wrapped in quotes, storing the text NULL, which EditPage
        // maps back to empty.
        string strPModelID = "NULL";
        string strPModelName = "NULL";
        int iCheck;
        if ((tbID.Text != "" && !int.TryParse(tbID.Text, out iCheck)) || !int.TryParse(tbCoding.Text.Trim(), out iCheck))
        {
            Response.Write("<script language=javascript>alert('修改失败！');</script>");
            return;
        }
        if (tbID.Text != "")
        {
            strPModelID = tbID.Text;
        }
        if (tbUpName.Text != "")
        {
            strPModelName = tbUpName.Text.Replace("'", "''");
        }
        // For example, an empty tbID, code 1007 and name Sales give
        // "PModelID=NULL,ModelID=1007,ModelName='Sales',PModelName='NULL'". Single quotes in the
        // text values are doubled. Because ModelID is in the SET clause, an edit can renumber the
        // row identified by lbID.
        string pstrSet = "PModelID=" + strPModelID + ",ModelID=" + tbCoding.Text.Trim().Replace("'", "''") + ",ModelName='" + tbName.Text.Trim().Replace("'", "''") + "',PModelName='" + strPModelName + "'";
        struUniqueDescribe MyStruUD1 = new struUniqueDescribe();
        MyStruUD1.pstrID = "ModelID";
        MyStruUD1.pstrField = "ModelID";
        MyStruUD1.pstrValue = tbCoding.Text.Trim().Replace("'", "''");
        MyStruUD1.pstrErrorDescribe = "添加失败！";
        // Update returns -2 for a duplicate code and 0 for success; any other result shows the
        // failure message.
        switch (_BaseObjectComp.Update(pstrSet, MyStruUD1))
        {
            case -2:
                strMessage = "该编号已存在！";
                break;
            case 0:
                R.Text = "ok";
                strMessage = "修改成功！";
                break;
            default:
                strMessage = "修改失败！";
                break;
        }
        Response.Write("<script language=javascript>alert('" + strMessage + "');</script>");
    }

    /// <summary>
    /// Inserts a new row after the same validation as ibnEdit_Click. The values follow the column
    /// order of pstrProperty; for example, code 1007 and name Sales with no parent give
    /// "NULL,1007,'Sales','NULL'".
    /// </summary>
    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strMessage;
        TCompBase _BaseObjectComp = new TCompBase("tModel", "ModelID");
        //保存
        string pstrProperty = "PModelID,ModelID,ModelName,PModelName";
        string pstrContent;
        string strPModelID = "NULL";
        string strPModelName = "NULL";
        int iCheck;
        if ((tbID.Text != "" && !int.TryParse(tbID.Text, out iCheck)) || !int.TryParse(tbCoding.Text.Trim(), out iCheck))
        {
            Response.Write("<script language=javascript>alert('添加失败！');</script>");
            return;
        }
        if (tbID.Text != "")
        {
            strPModelID = tbID.Text;
        }
        if (tbUpName.Text != "")
        {
            strPModelName = tbUpName.Text.Replace("'", "''");
        }
        pstrContent = strPModelID + "," + tbCoding.Text.Trim().Replace("'", "''") + ",'" + tbName.Text.Trim().Replace("'", "''") + "','" + strPModelName + "'";
        struUniqueDescribe MyStruUD = new struUniqueDescribe();
        MyStruUD.pstrID = "ModelID";
        MyStruUD.pstrField = "ModelID";
        MyStruUD.pstrValue = tbCoding.Text.Trim().Replace("'", "''");
        MyStruUD.pstrErrorDescribe = "添加失败！";
        // Add's results are read like Update's: -2 means the code already exists, and 0 means
        // success.
        switch (_BaseObjectComp.Add(pstrProperty, pstrContent, MyStruUD))
        {
            case -2:
                strMessage = "该编号已存在！";
                break;
            case 0:
                R.Text = "ok";
                strMessage = "添加成功！";
                break;
            default:
                strMessage = "添加失败！";
                break;
        }
        Response.Write("<script language=javascript>alert('" + strMessage + "');</script>");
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
        this.ibnEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEdit_Click);
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
    }
    #endregion

    /// <summary>
    /// CodingBind runs before EditBind, so in edit mode the row's own ID replaces the proposed
    /// code.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            CodingBind();
            this.ibnSave.Attributes.Add("onclick", "return SaveClick()");
            this.ibnEdit.Attributes.Add("onclick", "return SaveClick()");
            EditBind();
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
