using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

/// <summary>
/// 客户管理－借款登记
/// </summary>
public class Customer_KeepFee : PageBase, IRequiresSessionState
{
    protected Label Label1;
    protected Label lblMessage;
    protected TextBox R;
    protected Label lbID;
    protected xImageButton.MouseImage ibnEdit;
    protected xImageButton.MouseImage btnCheck;
    protected xImageButton.MouseImage ibnSave;
    protected xImageButton.MouseImage ibtnDel;
    protected xImageButton.MouseImage btnClose;
    protected TextBox tbCustName;
    protected TextBox tbCustID;
    protected TextBox tbEmpName;
    protected TextBox tbEmpID;
    protected DropDownList ddlTypeName;
    protected TextBox tbKeepMoney;
    protected DropDownList ddlPayType;
    protected CustomControls.DatePicker tbTime;
    protected TextBox tbContent;
    protected HtmlForm Form1;
    protected TKeepFee KFExp;

    #region 页属性

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile) Context.Profile; }
    }

    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #endregion
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }
    #endregion

    #region 方法

    /// <summary>
    /// 审核
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        KFExp = new TKeepFee(Convert.ToInt32(lbID.Text));
        //修改支付信息中的信息
        string CustomerID, CustomerName, RecvedMan, PayMoney, Memo, sql, eMan;
        int PayType;
        TSellPay touffExp;
        string sqlFileds, sqlValues;

        CustomerID = KFExp.CustomerID1.ToString();
        CustomerName = KFExp.CustomerName.ToString();
        RecvedMan = KFExp.UserMan.ToString();
        PayMoney = KFExp.UseMoney.ToString();
        Memo = KFExp.Memo;
        eMan = "";
        PayType = KFExp.PayType;
        if (Session["EmpName"] != null)
        {
            eMan = Session["EmpName"].ToString();
        }
        touffExp = new TSellPay();
        sqlFileds = "PayMan,PayMoney,PayTime,RecvedMan,Memo,PayTypeID,Type,WriteMan,WriteTime,CustomerID";
        sqlValues = "'{0}',{1},'{2}','{3}','{4}',{5},{6},'{7}','{8}',{9}";
        sqlValues = string.Format(sqlValues, SqlText(RecvedMan), PayMoney, KFExp.UseDate.ToString(), SqlText(CustomerName), SqlText(Memo), PayType, 4, SqlText(eMan), DateTime.Now.ToString(),
                                  CustomerID);
        //    增加支付信息
        if (touffExp.Add(sqlFileds, sqlValues) == 0)
        {
            //审核状态
            KFExp = new TKeepFee(Convert.ToInt32(lbID.Text));
            if (KFExp.Update("States=1") == 0)
            {
                Response.Write("<script langauge=javascript>alert('审核成功！');window.returnValue='ok';window.close();</script>");
            }
            else
            {
                Response.Write("<script langauge=javascript>alert('[错误信息]审核失败！');history.go(-1);</script>");
            }
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('[错误信息]审核失败！');history.go(-1);</script>");
        }
    }
    /// <summary>
    /// 修改状态
    /// </summary>
    private void EditState()
    {
        if (Request.Params["FeeID"] != null)
        {
            //还原明细按钮
            ibnSave.Visible = false;
            ibnEdit.Visible = true;
            btnCheck.Visible = true;
            ibtnDel.Visible = true;
            lblMessage.Text = "修改";
            lbID.Text = Request.Params["FeeID"];
            KFExp = new TKeepFee(Convert.ToInt32(lbID.Text));
            //绑定信息
            ValueMethod();
        }
        else
        {
            KFExp = new TKeepFee();
        }
    }
    /// <summary>
    /// 修改保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ibnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        KFExp = new TKeepFee(Convert.ToInt32(lbID.Text));

        System.Text.StringBuilder Str = new System.Text.StringBuilder();

        Str.Append("CustomerID=" + SqlNumber(tbCustID.Text) + ",");
        Str.Append("UseEmpID=" + SqlNumber(tbEmpID.Text) + ",");
        Str.Append("UseMan='" + SqlText(tbEmpName.Text) + "',");
        Str.Append("FeeTypeID=" + ddlTypeName.SelectedValue + ",");
        Str.Append("UseMoney='" + SqlText(tbKeepMoney.Text) + "',");
        Str.Append("Memo='" + tbContent.Text.Replace("'", "''") + "',");
        Str.Append("UseDate='" + tbTime.Date + "',");
        Str.Append("PayType=" + ddlPayType.SelectedValue);

        if (KFExp.Update(Str.ToString()) == 0)
        {
            R.Text = "ok";
            Response.Write("<script language=javascript>alert('修改成功！');history.go(-1);</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('修改失败！');history.go(-1);</script>");
        }
    }

    /// <summary>
    /// 添加保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        KFExp = new TKeepFee();

        string sqlFileds, sqlValues;

        sqlFileds = "CustomerID,UseEmpID,UseMan,FeeTypeID,UseMoney,Memo,UseDate,PayType";
        sqlValues = "{0},{1},'{2}',{3},'{4}','{5}','{6}',{7}";
        sqlValues = string.Format(sqlValues, SqlNumber(tbCustID.Text), SqlNumber(tbEmpID.Text), SqlText(tbEmpName.Text), ddlTypeName.SelectedValue, SqlText(tbKeepMoney.Text),
                                  tbContent.Text.Replace("'", "''"), tbTime.Date, ddlPayType.SelectedValue);

        if (KFExp.Add(sqlFileds, sqlValues) == 0)
        {
            R.Text = "ok";
            ReSetBind();
            Response.Write("<script language=javascript>alert('添加成功！');history.go(-1);</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('添加失败！');history.go(-1);</script>");
        }
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(Page, 19003, "D", ""))
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
            return;
        }
        KFExp = new TKeepFee(Convert.ToInt32(lbID.Text));

        if (KFExp.Delete() == 0)
        {
            Response.Write("<script language=javascript>alert('删除成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('删除失败！可能其他地方正在使用。');</script>");
        }
    }

    /// <summary>
    /// 文本值转义
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// 数字值校验
    /// </summary>
    private static string SqlNumber(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "NULL";
    }
    #endregion

    #region 自动邦定

    /// <summary>
    /// 权限控制
    /// </summary>
    private void ISPower()
    {
        if (!TGlobal.HaveRight(Page, 19003, "D", ""))
        {
            ibtnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...'); return false;");
        }
        else
        {
            ibtnDel.Attributes.Add("onclick", "return confirm('是否确定要删除？')");
        }
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void NameMethod()
    {
        KFExp = new TKeepFee();
        ddlTypeName.DataSource = KFExp.GetListClass(TGlobal.C_FeeType);
        ddlTypeName.DataTextField = "DataValue";
        ddlTypeName.DataValueField = "DataID";
        ddlTypeName.DataBind();

        ddlPayType.DataSource = KFExp.GetListClass(TGlobal.C_GathType);
        ddlPayType.DataTextField = "DataValue";
        ddlPayType.DataValueField = "DataID";
        ddlPayType.DataBind();
    }

    private void InitializeComponent()
    {
        ibnEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEdit_Click);
        btnCheck.Click += new System.Web.UI.ImageClickEventHandler(this.btnCheck_Click);
        ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
        ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);
    }

    /// <summary>
    /// 页面装载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            //取消窗口
            btnClose.Attributes.Add("onclick", "javascript:var proList=document.all.R.value;window.returnValue=proList;window.close();return false;");
            btnCheck.Attributes.Add("onclick", "return confirm('确定要审核吗？');");
            ibnSave.Attributes.Add("onclick", "return SaveClick()");
            ibnEdit.Attributes.Add("onclick", "return SaveClick()");
            NameMethod();
            EditState();
            ISPower();
        }
    }

    /// <summary>
    /// 重置绑定
    /// </summary>
    private void ReSetBind()
    {
        tbCustID.Text = "";
        tbCustName.Text = "";
        tbEmpID.Text = "";
        tbEmpName.Text = "";
        ddlTypeName.SelectedIndex = 0;
        tbKeepMoney.Text = "";
        tbTime.Date = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
        tbContent.Text = "";
        ddlPayType.SelectedIndex = 0;
    }

    /// <summary>
    /// 修改绑定
    /// </summary>
    private void ValueMethod()
    {
        tbCustID.Text = KFExp.CustomerID1.ToString();
        tbCustName.Text = KFExp.CustomerName.ToString();
        tbEmpID.Text = KFExp.UserEmpID.ToString();
        tbEmpName.Text = KFExp.UserMan.ToString();
        ddlTypeName.SelectedValue = KFExp.FeeTypeID.ToString();
        tbKeepMoney.Text = KFExp.UseMoney.ToString();
        tbTime.Date = DateTime.Parse(KFExp.UseDate.ToString());
        tbContent.Text = KFExp.Memo;
        ddlPayType.SelectedValue = KFExp.PayType.ToString();
    }
    #endregion
}
