/*
 * Serves a dialog for adding, editing or deleting one row of tDepartment. On the first request
 * CodingBind fills in a proposed department number. EditBind then switches to edit mode when a
 * nonzero id is passed and loads that row through EditPage, overwriting the proposed number, and
 * ISPower sets the delete button's script. The save, edit and delete handlers write to the row
 * through TCompBase and answer with alert scripts. A successful add or edit puts "ok" into R, and
 * btnClose hands R's value back to the opener as window.returnValue.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Com.Beldador.Storage;

public class Config_TDepartmentEdit : PageBase
{
    protected TextBox R;
    protected Label lbID;
    protected xImageButton.MouseImage ibnEdit;
    protected xImageButton.MouseImage ibnSave;
    protected xImageButton.MouseImage ibtnDel;
    protected xImageButton.MouseImage btnClose;
    protected TextBox tbComName;
    protected TextBox tbComID;
    protected TextBox tbDeptUpName;
    protected TextBox tbDeptUpID;
    protected TextBox tbDeptName;
    protected TextBox TbDeptNo;
    protected TextBox tbDeptMan;
    protected TextBox tbDeptTel;
    protected HtmlForm Form1;

    #region   代码设计器生成的

    #region Web 窗体设计器生成的代码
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

    #region 自动编码
    /// <summary>
    /// 自动编码
    /// </summary>
    private void CodingBind()
    {
        // Numbering starts at 1 when GetCustMax2 returns no table. Otherwise it is the stored
        // maximum "NO" plus 1.
        int SerieNum = 1;
        DataSet ds = new TCompBase("tDepartment", "DeptID").GetCustMax2();
        if (ds.Tables.Count > 0)
        {
            SerieNum = Convert.ToInt32(ds.Tables[0].Rows[0]["NO"]) + 1;
        }
        string serialText = SerieNum.ToString();
        string padding = "";
        string codes = "";
        //如果是一位数则前面加0 
        if (SerieNum.ToString().Length < 5)
        {
            // Left-pads the number with zeros to five digits. For example 42 gets three zeros and
            // becomes "00042", while 123456 already has six digits and gets no padding.
            for (int i = 0; i < 5 - SerieNum.ToString().Length; i++)
            {
                padding += "0";
            }
        }
        codes = padding + serialText;
        /*取得编号设置公式*/
        TbDeptNo.Text = TGlobal.GetSheetCode( Session["EmpID"].ToString(),TGlobal.C_OrgPerNO_Dept,false) + codes;
    }
    #endregion
    #endregion
    #region 编辑

    /// <summary>
    /// 如果有参数id编辑页面
    /// </summary>
    private void EditBind()
    {
        // An id that is absent or equal to "0" leaves the page in add mode.
        if ((Request.Params["id"] != null) && (Request.Params["id"].ToString() != "0"))
        {
            //如果是传过来的值，则显示编辑和删除
            ibnEdit.Visible = true;
            ibtnDel.Visible = true;

            ibnSave.Visible = false;
            // lbID keeps the record id across postbacks. The edit and delete handlers parse their
            // key from it.
            lbID.Text = Request.Params["id"];

            EditPage();
        }
    }


    private void EditPage()
    {
        TCompBase obj = new TCompBase("tDepartment", "DeptID", Convert.ToInt32(lbID.Text));
		// Refurbish3 loads the row, and the properties read below come from it.
		obj.Refurbish3();
        tbDeptUpID.Text = obj.ParentDeptID;
        tbComName.Text = obj.DeptCompName;
        tbDeptUpName.Text = obj.ParentDeptName;
        tbComID.Text = obj.DeptCompID;
        TbDeptNo.Text = obj.DeptNO;
        tbDeptName.Text = obj.DeptName;
        tbDeptMan.Text = obj.DeptPrincipal;
        tbDeptTel.Text = obj.DeptTel;
    }
    #endregion

    #region 各按钮事件

    #region 修改事件
    private void ibnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strMSG;
        TCompBase obj = new TCompBase("tDepartment", "DeptID", Convert.ToInt32(lbID.Text));
        // The literal NULL goes into the SQL when no parent is chosen. Otherwise the text is
        // parsed as an int, which throws FormatException on non-numeric input.
        string UpDeptID = "NULL";
        if (tbDeptUpID.Text != "")
        {
            UpDeptID = Convert.ToInt32(tbDeptUpID.Text).ToString();
        }
		StringBuilder lxSql = new StringBuilder();
        // These lines build a column=value list for the update. Text values are trimmed and single
        // quotes are doubled, so O'Neil is written as 'O''Neil'.
        lxSql.Append("ParentDeptID=" + UpDeptID + ",");
        lxSql.Append("CompID=" + Convert.ToInt32(tbComID.Text) + ",");
        lxSql.Append("DeptNO='" + TbDeptNo.Text.Trim().Replace("'", "''") + "',");
        lxSql.Append("DeptName='" + tbDeptName.Text.Trim().Replace("'", "''") + "',");
        lxSql.Append("Principal='" + tbDeptMan.Text.Trim().Replace("'", "''") + "',");
        lxSql.Append("Tel='" + tbDeptTel.Text.Trim().Replace("'", "''") + "'");

        // Update returning 0 is treated as success. Any other value reports failure.
        if (obj.Update(lxSql.ToString()) == 0)
        {
            // R becomes "ok" so that closing the dialog tells the opener something changed.
            R.Text = "ok";
            strMSG = "修改成功！";
        }
        else
        {
            strMSG = "修改失败！";
        }
        Response.Write("<script language=javascript>alert('" + strMSG + "');</script>");
    }
    #endregion


    #region 保存事件
    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strMSG;
        // Built without an id, so Add inserts a new row.
        TCompBase obj = new TCompBase("tDepartment", "DeptID");
        string strField = "ParentDeptID,CompID,DeptNO,DeptName,Principal,Tel";
        string UpDeptID = "NULL";
        if (tbDeptUpID.Text != "")
        {
            UpDeptID = Convert.ToInt32(tbDeptUpID.Text).ToString();
        }

        // The values follow the column order of strField one for one, and the four text columns
        // are quoted and quote-escaped.
        string strValue = string.Format("{0},{1},'{2}','{3}','{4}','{5}'",
                UpDeptID,
                Convert.ToInt32(tbComID.Text),
                TbDeptNo.Text.Trim().Replace("'", "''"),
                tbDeptName.Text.Trim().Replace("'", "''"),
                tbDeptMan.Text.Trim().Replace("'", "''"),
                tbDeptTel.Text.Trim().Replace("'", "''"));

        if (obj.Add(strField, strValue) == 0)
        {
            R.Text = "ok";
            // After a successful insert the form is cleared and a fresh number is generated, ready
            // for the next department.
            ReSetBind();
            strMSG = "添加成功！";
        }
        else
        {
            strMSG = "添加失败！";
        }

        Response.Write("<script language=javascript>alert('" + strMSG + "');</script>");
    }
    #endregion


    #region 删除
    private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The same right ISPower checks is checked again, because the browser alert alone does not
        // stop a posted click.
        if (TGlobal.HaveRight(Page, 11002, "D", "") == false)  //删除权限
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
            return;
        }
        TCompBase obj = new TCompBase("tDepartment", "DeptID", Convert.ToInt32(lbID.Text));
        if (obj.Delete() == 0)
        {
            // On success the script sets returnValue to ok and closes the dialog, so the opener
            // can refresh.
            Response.Write("<script language=javascript>alert('删除成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('删除失败！可能其他地方正在使用。');</script>");
        }
    }
    #endregion
    #endregion
    #region 判断权限
    // 判断权限函数
    private void ISPower()
    {
        if (TGlobal.HaveRight(Page, 11002, "D", "") == false)  //删除权限
        {
            ibtnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...'); return false;");
            return;
        }
		// With the right present, the user must confirm before the delete posts back.
		ibtnDel.Attributes.Add("onclick", "return confirm('是否确定要删除？')");
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // 事件处理
            this.btnClose.Attributes.Add("onclick", "javascript:var proList=document.all.R.value;window.returnValue=proList;window.close();");
            // Both buttons post back only when SaveClick returns true.
            this.ibnEdit.Attributes.Add("onclick", "return SaveClick()");
            this.ibnSave.Attributes.Add("onclick", "return SaveClick()");
            // 自动编码
            CodingBind();
            // 如果有参数id编辑页面
            EditBind();
            //判断权限
            ISPower();
        }
    }
    #region 清空所有数据后重新绑定
    /// <summary>
    /// 清空所有数据后重新绑定
    /// </summary>
    private void ReSetBind()
    {
        tbDeptUpID.Text = "";
        tbComName.Text = "";
        tbDeptUpName.Text = "";
        tbComID.Text = "";
        // CodingBind reads the stored maximum again, so the next proposed number follows the row
        // just inserted.
        CodingBind();
        tbDeptName.Text = "";
        tbDeptMan.Text = "";
        tbDeptTel.Text = "";
    }
    #endregion
}
