/*
 * Serves a dialog for adding, editing or deleting a row in tEmployee. On the first request
 * Page_Load reads UpDataType, page and ComID/ComName from the request. With UpDataType "updata" it
 * switches to edit mode and loads the row named by ID through InitInput. The save and edit buttons
 * both reach Emp_save, which branches on lbType to build either an update list or an insert value
 * list, storing passwords as SHA1 hashes. On every request, a department id found in tbDeptID is
 * moved into lbDeptID and its name is looked up.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Com.Beldador.Storage;

/// <summary>
///TEmpInPut 的摘要说明。
/// </summary>
public class Config_TEmpInPut : PageBase
{
    protected Label Label1;
    protected Label lbType;
    protected Label lbEmpID;
    protected TextBox tbPage;
    protected TextBox lbComID;
    protected TextBox lbDeptID;
    protected TextBox R;
    protected xImageButton.MouseImage imgEdit;
    protected xImageButton.MouseImage IButSave;
    protected xImageButton.MouseImage ibtnDel;
    protected xImageButton.MouseImage btnClose;
    protected TextBox TxtEmpNm;
    protected TextBox tbEmpID;
    protected TextBox TxtEmpNo;
    protected TextBox TxtCompNm;
    protected TextBox TxtDeptNm;
    protected TextBox tbDeptID;
    protected TextBox TxtAccount;
    protected TextBox TxtPassWord;
    protected Label Label2;
    protected CustomControls.DatePicker DatePicker1;
    protected TextBox tbBirthday;
    protected TextBox TxtAddress;
    protected TextBox TxtMobile;
    protected TextBox TxtHomeTel;
    protected TextBox TxtPost;
    protected RadioButtonList RButSex;
    protected RadioButtonList RButEnabledFlag;
    protected HtmlInputFile ContFile1;
    protected Label lbPhoto;
    protected Label imgName;
    protected HtmlForm Form1;

    /// <summary>
    /// The page object is recreated on every request, so obj1 is assigned again in each handler
    /// that uses it.
    /// </summary>
    private TCompBase obj1;
    private string Type;
    /// <summary>
    /// Used only to check whether an account name already exists before an insert.
    /// </summary>
    private TEmployee Empobj = new TEmployee();
    // 记录上传文件名
    protected string fileName1 = "", path1 = "";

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
        this.imgEdit.Click += new System.Web.UI.ImageClickEventHandler(this.imgEdit_Click);
        this.IButSave.Click += new System.Web.UI.ImageClickEventHandler(this.IButSave_Click);
        this.ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);
    }
    #endregion

    #region 增、修
    /// <summary>
    /// 保存数据
    /// </summary>
    public void Emp_save()
    {
        // lbType holds the UpDataType request value from the first load and survives postbacks.
        // Any value other than "updata" takes the insert branch.
        if (lbType.Text == "updata")
        {
            SaveFile();
            obj1 = new TCompBase("tEmployee", "EmpID", Convert.ToInt32(lbEmpID.Text));//修改
            StringBuilder Sql = new StringBuilder();
            Sql.Append("CompID = " + Convert.ToInt32(lbComID.Text) + ",");
            Sql.Append("DeptID = " + Convert.ToInt32(lbDeptID.Text) + ",");
            Sql.Append("EmpNO = '" + TxtEmpNo.Text.Replace("'", "''") + "',");
            Sql.Append("EmpName = '" + TxtEmpNm.Text.Replace("'", "''") + "',");
            Sql.Append("Account = '" + TxtAccount.Text.Trim().Replace("'", "''") + "',");
            // 如果不是全部是空
            if (TxtPassWord.Text.Trim() != "")
            {
                // Stores the uppercase hex SHA1 hash of the trimmed text, not the text itself.
                Sql.Append("Password = '" + FormsAuthentication.HashPasswordForStoringInConfigFile(TxtPassWord.Text.Trim(), "SHA1") + "',");
            }
            Sql.Append("Sex = '" + RButSex.SelectedValue + "',");
            // The birthday is written as DateTime text in the server's current culture format.
            Sql.Append("Birthday = '" + DatePicker1.Date + "',");
            Sql.Append("Mobile = '" + TxtMobile.Text.Replace("'", "''") + "',");
            Sql.Append("Address = '" + TxtAddress.Text.Replace("'", "''") + "',");
            Sql.Append("HomeTel = '" + TxtHomeTel.Text.Replace("'", "''") + "',");
            Sql.Append("Post = '" + TxtPost.Text.Replace("'", "''") + "',");
            Sql.Append("Type = 0,");
            // EnabledFlag is written unquoted, as the selected list value.
            Sql.Append("EnabledFlag = " + RButEnabledFlag.SelectedValue + ",");
            // Convert.ToInt64 throws if tbEmpID is blank or not numeric, before any update runs.
            Sql.Append("cEmpID=" + Convert.ToInt64(tbEmpID.Text));
            Sql.Append(",Photo=''");
            // The update is limited to the row whose EmpID is held in lbEmpID.
            if (obj1.Update(Sql.ToString(), "EmpID = " + lbEmpID.Text) == 0)
            {
                R.Text = "ok";
                // On success the dialog returns ok to its opener and closes.
                Response.Write("<script language=javascript>alert('修改成功！');window.returnValue='ok';window.close();</script>");
            }
            else
            {
                Response.Write("<script language=javascript>alert('修改失败！');</script>");
            }

        }
        else
        {
            obj1 = new TCompBase("tEmployee", "EmpID");//添加
            int num = Convert.ToInt32(obj1.GetEmpCount().Tables[0].Rows[0]["num"]);
            int limitNum = 100000000;
            if (num >= limitNum)
            {
                Response.Write("<script language=javascript>alert('添加的帐号数量已超过限定数量（" + limitNum.ToString() + "）！');</script>");

            }
            // A duplicate account name stops the insert before any file or database write.
            if (Empobj.UserNameIsExists(TxtAccount.Text.ToString().Trim()) == true)
            {
                Response.Write("<script language=javascript>alert('帐号" + TxtAccount.Text.ToString().Trim() + "已经存在！');</script>");
                return;
            }
            SaveFile();
            StringBuilder Sql = new StringBuilder();
            // Each value appended here must line up with the column list passed to Add at 526,
            // ending with Photo and then cEmpID.
            Sql.Append(Convert.ToInt32(lbComID.Text) + ",");
            Sql.Append(Convert.ToInt32(lbDeptID.Text) + ",");
            Sql.Append("'" + TxtEmpNo.Text.Replace("'", "''") + "',");
            Sql.Append("'" + TxtEmpNm.Text.Replace("'", "''") + "',");
            Sql.Append("'" + TxtAccount.Text.Trim().Replace("'", "''") + "',");
            Sql.Append("'" + FormsAuthentication.HashPasswordForStoringInConfigFile(TxtPassWord.Text.Trim(), "SHA1") + "',");
            Sql.Append("'" + RButSex.SelectedValue + "',");
            Sql.Append("'" + DatePicker1.Date + "',");
            Sql.Append("'" + TxtMobile.Text.Replace("'", "''") + "',");
            Sql.Append("'" + TxtAddress.Text.Replace("'", "''") + "',");
            Sql.Append("'" + TxtHomeTel.Text.Replace("'", "''") + "',");
            Sql.Append("'" + TxtPost.Text.Replace("'", "''") + "',");
            Sql.Append("0,");
            Sql.Append(RButEnabledFlag.SelectedValue);
            Sql.Append(",'" + fileName1 + "'");
            Sql.Append("," + Convert.ToInt64(tbEmpID.Text));
            if (obj1.Add("CompID,DeptID,EmpNO,EmpName,Account,Password,Sex,Birthday,Mobile,Address,HomeTel,Post,Type,EnabledFlag,Photo,cEmpID", Sql.ToString()) == 0)
            {
                R.Text = "ok";
                // obj1 was assigned in this branch, so the GetCode call inside ReSetBind has an
                // object to use.
                ReSetBind();
                Response.Write("<script language=javascript>alert('添加成功！');</script>");
            }
            else
            {
                Response.Write("<script language=javascript>alert('添加失败！');</script>");
            }
        }
    }
    #endregion

    #region 按钮事件
    // 绑定删除
    private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The right is checked again on the server, because ISPower's alert only affects the
        // browser.
        if (TGlobal.HaveRight(Page, 11003, "D", "") == false)  //删除权限
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
            return;
        }
        obj1 = new TCompBase("tEmployee", "EmpID", Convert.ToInt32(lbEmpID.Text));
        if (obj1.Delete() == 0)
        {
            Response.Write("<script language=javascript>alert('删除成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('删除失败！可能其他地方正在使用。');</script>");
        }
    }
    // 绑定保存
    private void IButSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        Emp_save();//保存数据
    }
    // 绑定修改
    private void imgEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        //限定使用数量
        if (RButEnabledFlag.SelectedIndex == 1)
        {
            obj1 = new TCompBase("tEmployee", "EmpID");
            int num = Convert.ToInt32(obj1.GetEmpCount().Tables[0].Rows[0]["num"]);
            int limitNum = 3000;
            if (num >= limitNum)
            {
                Response.Write("<script language=javascript>alert('启用的帐号数量已超过限定数量（" + limitNum.ToString() + "）！');</script>");
                // Returning here skips Emp_save, so nothing is written while the count is at or
                // above the limit.
                return;
            }
            Emp_save();//保存数据
        }
        else
        {
            Emp_save();//保存数据
        }
    }
    #endregion

    #region 初始化数据
    // 初始化数据
    public void InitInput()
    {
        // In edit mode the account box is locked, although Emp_save still writes its value back.
        TxtAccount.ReadOnly = true;
        DataSet ds = new TCompBase("tEmployee", "EmpID", Convert.ToInt32(lbEmpID.Text)).GetEmp();
        // With no matching row, the fields keep their markup defaults.
        if (ds.Tables[0].Rows.Count > 0)
        {
            lbDeptID.Text = ds.Tables[0].Rows[0]["DeptID"].ToString();
            TxtEmpNo.Text = ds.Tables[0].Rows[0]["EmpNO"].ToString();
            TxtEmpNm.Text = ds.Tables[0].Rows[0]["EmpName"].ToString();
            TxtAccount.Text = ds.Tables[0].Rows[0]["Account"].ToString();
            TxtPassWord.Text = ds.Tables[0].Rows[0]["Password"].ToString();
            RButSex.SelectedValue = ds.Tables[0].Rows[0]["Sex"].ToString();
            DatePicker1.Date = DateTime.Parse(ds.Tables[0].Rows[0]["Birthday"].ToString());
            TxtMobile.Text = ds.Tables[0].Rows[0]["Mobile"].ToString();
            TxtAddress.Text = ds.Tables[0].Rows[0]["Address"].ToString();
            TxtHomeTel.Text = ds.Tables[0].Rows[0]["HomeTel"].ToString();
            TxtPost.Text = ds.Tables[0].Rows[0]["Post"].ToString();
            // The stored EnabledFlag number is used directly as the list index.
            RButEnabledFlag.SelectedIndex = Convert.ToInt32(ds.Tables[0].Rows[0]["EnabledFlag"].ToString());
            tbEmpID.Text = ds.Tables[0].Rows[0]["cEmpID"].ToString();//专用核算编号
            TxtDeptNm.Text = ds.Tables[0].Rows[0]["DeptName"].ToString();
        }

    }
    #endregion

    #region 判断权限
    // 判断权限函数
    private void ISPower()
    {
        if (TGlobal.HaveRight(Page, 11003, "D", "") == false)  //删除权限
        {
            ibtnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...'); return false;");
            return;
        }
        ibtnDel.Attributes.Add("onclick", "return confirm('是否确定要删除？')");
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // 事件处理
            this.btnClose.Attributes.Add("onclick", "fnClose();return false;");
            this.imgEdit.Attributes.Add("onclick", "return SaveClick()");
            this.IButSave.Attributes.Add("onclick", "return SaveClick()");

            Type = Request.Params["UpDataType"];
            lbType.Text = Type;
            // 加载传递参数
            if (Request.Params["page"] != null)
            {
                this.tbPage.Text = Request.Params["page"];
            }
            //公司ID和名称
            if (Request.Params["ComID"] != null)
            {
                // ComName is read whenever ComID is present, so a request with ComID but no
                // ComName throws NullReferenceException.
                this.lbComID.Text = Request.Params["ComID"].ToString();
                TxtCompNm.Text = Request.Params["ComName"].ToString();
            }

            // Edit mode shows the edit and delete buttons, hides save, and loads the employee
            // named by the ID parameter.
            if (lbType.Text == "updata")
            {
                Label2.Visible = true;
                Label1.Text = "修改";
                //启用控件
                imgEdit.Visible = true;
                ibtnDel.Visible = true;
                IButSave.Visible = false;

                lbEmpID.Text = Request.Params["ID"];
                InitInput();
            }
            else
            {
                obj1 = new TCompBase("tEmployee", "EmpID");
            }
            //判断权限
            ISPower();
        }
        //部门选择名
        if (tbDeptID.Text != "")
        {
            TxtDeptNm.Text = new TEmployeeDoc().GetDeptName(tbDeptID.Text);//重新获取一次，解决用户在输入页面多次调用选择员工页面

            if (tbBirthday.Text != "")
            {
                // Puts the birthday carried in tbBirthday back into the date picker during this
                // same handling.
                DatePicker1.Date = DateTime.Parse(tbBirthday.Text);//日期
            }

            lbDeptID.Text = tbDeptID.Text;
            tbDeptID.Text = "";
        }
    }

    #region 清空所有数据后重新绑定
    //清空所有数据后重新绑定
    private void ReSetBind()
    {
        /*取得编号设置公式*/
        TxtEmpNo.Text = TGlobal.GetSheetCode(Session["EmpID"].ToString(),TGlobal.C_OrgPerNO_Employee,false) + obj1.GetCode("YG");
        // The line above regenerates EmpNO from the sheet code prefix plus obj1.GetCode("YG"), so
        // obj1 must be non-null when this runs.
        TxtEmpNm.Text = "";
        TxtAccount.Text = "";
        TxtPassWord.Text = "";
        RButSex.SelectedIndex = 0;
        // Formatting and parsing back drops the time, giving today at midnight.
        DatePicker1.Date = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
        TxtMobile.Text = "";
        TxtAddress.Text = "";
        TxtHomeTel.Text = "";
        TxtPost.Text = "";
        // New entries default to the enabled choice, matching the index that imgEdit_Click counts
        // against its limit.
        RButEnabledFlag.SelectedIndex = 1;
    }
    #endregion

    /// <summary>
    /// 文件保存
    /// </summary>
    private void SaveFile()
    {
    }
}
