using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

using Com.Beldador.Storage;
using ZDClass;

/// <summary>
/// 客户收款单（tSellPay）：按客户应收帐期（tCustPay）登记、修改、审核收款，EditCheck 的销售版。
/// 参数：PayID 应收帐期（tCustPay.CPayID）；LookID 收款记录（tSellPay.PayID）；Check=1 审核。
/// 审核时收款记入帐期的实收（Type 0 收款），其它类型（退款、返点、调整、维护费用、托运费用）冲减帐期的应收；
/// 帐期收清后结清（Status=1）。
/// </summary>
public class Finance_SellBackEdit : PageBase
{
    protected System.Web.UI.WebControls.TextBox R;
    protected System.Web.UI.WebControls.Label PayID;
    protected System.Web.UI.WebControls.Label LookID;
    protected System.Web.UI.WebControls.Label lbCustID;
    protected System.Web.UI.WebControls.Label lbCustName;
    protected System.Web.UI.WebControls.Label lbCountMoney;
    protected System.Web.UI.WebControls.Label lbPay;
    protected System.Web.UI.WebControls.Label lbNoPay;
    protected System.Web.UI.WebControls.Label lbStatus;
    protected System.Web.UI.WebControls.Label LabTitle;
    protected xImageButton.MouseImage EditButton;
    protected xImageButton.MouseImage tbLook;
    protected xImageButton.MouseImage SaveButton;
    protected xImageButton.MouseImage btnClose;
    protected System.Web.UI.WebControls.DropDownList ddlType;
    protected System.Web.UI.WebControls.DropDownList ddlPayType;
    protected System.Web.UI.WebControls.TextBox tbSMan;
    protected System.Web.UI.WebControls.TextBox tbFMan;
    protected System.Web.UI.WebControls.TextBox tbAllMoney;
    protected CustomControls.DatePicker dtpTime;
    protected System.Web.UI.WebControls.TextBox tbMan;
    protected System.Web.UI.WebControls.TextBox tbMome;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.EditButton.Click += new System.Web.UI.ImageClickEventHandler(this.EditButton_Click);
        this.tbLook.Click += new System.Web.UI.ImageClickEventHandler(this.tbLook_Click);
        this.SaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.SaveButton_Click);
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "javascript:var proList=document.all.R.value;window.returnValue=proList;window.close();");
            if (Session["EmpName"] != null)
            {
                tbMan.Text = Session["EmpName"].ToString();
            }
            TypeBind();
            int period;
            if (int.TryParse(Request.Params["PayID"], out period))
            {
                PayID.Text = period.ToString();
            }
            EditTheBill();
            PeriodBind();
            SaveButton.Attributes.Add("onclick", "return SaveClick()");
            EditButton.Attributes.Add("onclick", "return SaveClick()");
            tbLook.Attributes.Add("onclick", "if(!confirm('您确定要审核吗？')){return false;};return SaveClick()");
            ISPower();
        }
    }

    #region 绑定

    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 18001, "A", ""))
        {
            SaveButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 18001, "M", ""))
        {
            EditButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 18001, "C", ""))
        {
            tbLook.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }

    private void TypeBind()
    {
        DataSet ds = new TBaseData().GetDataType(TGlobal.C_GathType);
        ddlType.DataSource = ds.Tables[0].DefaultView;
        ddlType.DataTextField = "DataValue";
        ddlType.DataValueField = "DataID";
        ddlType.DataBind();
    }

    /// <summary>
    /// 新增（只有帐期）、修改或审核（有收款记录）
    /// </summary>
    private void EditTheBill()
    {
        int lookID;
        if (!int.TryParse(Request.Params["LookID"], out lookID))
        {
            LabTitle.Text = "收款信息";
            SaveButton.Visible = true;
            EditButton.Visible = false;
            tbLook.Visible = false;
            dtpTime.Date = DateTime.Today;
            return;
        }
        LookID.Text = lookID.ToString();
        DataTable dt = DBClass.dataSetQuery("select * from tSellPay where PayID=" + LookID.Text).Tables[0];
        if (dt.Rows.Count == 0)
        {
            return;
        }
        DataRow dr = dt.Rows[0];
        tbFMan.Text = dr["PayMan"].ToString();
        tbAllMoney.Text = dr["PayMoney"].ToString();
        if (dr["PayTime"] != DBNull.Value)
            dtpTime.Date = Convert.ToDateTime(dr["PayTime"]);
        tbSMan.Text = dr["RecvedMan"].ToString();
        tbMome.Text = dr["Memo"].ToString();
        tbMan.Text = dr["WriteMan"].ToString();
        if (ddlType.Items.FindByValue(dr["PayTypeID"].ToString()) != null)
            ddlType.SelectedValue = dr["PayTypeID"].ToString();
        ddlPayType.SelectedValue = dr["Type"].ToString();
        LabTitle.Text = ddlPayType.SelectedItem.Text + "信息";
        if (PayID.Text == "" && dr["CPayID"] != DBNull.Value)
            PayID.Text = dr["CPayID"].ToString();
        bool isChecked = dr["Status"].ToString() == "1";
        lbStatus.Text = isChecked ? "已审核" : "未审核";
        SaveButton.Visible = false;
        EditButton.Visible = !isChecked && Request.Params["Check"] != "1";
        tbLook.Visible = !isChecked && Request.Params["Check"] == "1";
        if (isChecked || Request.Params["Check"] == "1")
        {
            tbFMan.ReadOnly = true;
            tbAllMoney.ReadOnly = true;
            tbSMan.ReadOnly = true;
            tbMome.ReadOnly = true;
            ddlType.Enabled = false;
            ddlPayType.Enabled = false;
        }
    }

    /// <summary>
    /// 帐期的客户、应收、实收、未收
    /// </summary>
    private void PeriodBind()
    {
        if (PayID.Text == "")
            return;
        SqlDataReader dr = new TCustomer().PayRe(Convert.ToInt32(PayID.Text));
        if (dr.Read())
        {
            lbCustID.Text = dr["CustomerID"].ToString();
            lbCustName.Text = dr["FullName"].ToString();
            double all = Convert.ToDouble(dr["CountAllMoney"]);
            double pay = Convert.ToDouble(dr["PayMoney"]);
            lbCountMoney.Text = "应收：" + all + "元";
            lbPay.Text = "实收：" + pay + "元";
            lbNoPay.Text = "未收：" + (all - pay) + "元";
        }
        dr.Close();
        DBClass.CloseConnection();
    }

    #endregion

    private bool IsMoney(string value)
    {
        double money;
        return double.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out money);
    }

    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    #region 事件

    /// <summary>
    /// 新增收款记录（未审核）
    /// </summary>
    private void SaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(this.Page, 18001, "A", ""))
        {
            Response.Write("<script langauge=javascript>alert('对不起！您没有权限...');history.go(-1);</script>");
            return;
        }
        if (!IsMoney(tbAllMoney.Text) || PayID.Text == "" || lbCustID.Text == "")
        {
            Response.Write("<script langauge=javascript>alert('添加失败！');history.go(-1);</script>");
            return;
        }
        TSellPay pay = new TSellPay();
        string colName = "CPayID,CustomerID,PayMan,PayMoney,PayTime,RecvedMan,Memo,PayTypeID,Type,WriteMan,WriteTime,Status";
        string colValue = string.Format("{0},{1},'{2}',{3},'{4}','{5}','{6}',{7},{8},'{9}','{10}',0",
            PayID.Text, lbCustID.Text, SqlText(tbFMan.Text), tbAllMoney.Text.Trim(), dtpTime.Date.ToString("yyyy-MM-dd"),
            SqlText(tbSMan.Text), SqlText(tbMome.Text), ddlType.SelectedValue == "" ? "null" : ddlType.SelectedValue,
            ddlPayType.SelectedValue, SqlText(tbMan.Text), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        if (pay.Add(colName, colValue) == 0)
        {
            R.Text = "ok";
            Response.Write("<script langauge=javascript>alert('添加成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('添加失败！');history.go(-1);</script>");
        }
    }

    /// <summary>
    /// 修改未审核的收款记录
    /// </summary>
    private void EditButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(this.Page, 18001, "M", ""))
        {
            Response.Write("<script langauge=javascript>alert('对不起！您没有权限...');history.go(-1);</script>");
            return;
        }
        if (!IsMoney(tbAllMoney.Text) || LookID.Text == "")
        {
            Response.Write("<script langauge=javascript>alert('修改失败！');history.go(-1);</script>");
            return;
        }
        if (DBClass.QueryScalar("select Status from tSellPay where PayID=" + LookID.Text) == "1")
        {
            Response.Write("<script langauge=javascript>alert('该单据已被审核！');history.go(-1);</script>");
            return;
        }
        TSellPay pay = new TSellPay();
        pay.ID = Convert.ToInt32(LookID.Text);
        string str = string.Format("PayMan='{0}',PayMoney={1},PayTime='{2}',RecvedMan='{3}',Memo='{4}',PayTypeID={5},Type={6}",
            SqlText(tbFMan.Text), tbAllMoney.Text.Trim(), dtpTime.Date.ToString("yyyy-MM-dd"), SqlText(tbSMan.Text),
            SqlText(tbMome.Text), ddlType.SelectedValue == "" ? "null" : ddlType.SelectedValue, ddlPayType.SelectedValue);
        if (pay.Update(str) == 0)
        {
            R.Text = "ok";
            Response.Write("<script langauge=javascript>alert('修改成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('修改失败！');history.go(-1);</script>");
        }
    }

    /// <summary>
    /// 审核：收款记入帐期实收，其它类型冲减帐期应收；收清后帐期结清
    /// </summary>
    private void tbLook_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(this.Page, 18001, "C", ""))
        {
            Response.Write("<script langauge=javascript>alert('对不起！您没有权限...');history.go(-1);</script>");
            return;
        }
        DataTable dt = DBClass.dataSetQuery("select * from tSellPay where PayID=" + Convert.ToInt32(LookID.Text)).Tables[0];
        if (dt.Rows.Count == 0 || dt.Rows[0]["Status"].ToString() == "1")
        {
            Response.Write("<script langauge=javascript>alert('该单据已被审核！');history.go(-1);</script>");
            return;
        }
        DataRow pay = dt.Rows[0];
        int period = PayID.Text != "" ? Convert.ToInt32(PayID.Text) : Convert.ToInt32(pay["CPayID"]);
        double money = Convert.ToDouble(pay["PayMoney"]);
        string amount = money.ToString(CultureInfo.InvariantCulture);
        SqlConnection connection = new SqlConnection(Database.connString);
        connection.Open();
        SqlTransaction tran = connection.BeginTransaction();
        SqlCommand cmd = connection.CreateCommand();
        cmd.Transaction = tran;
        try
        {
            cmd.CommandText = "update tSellPay set Status=1,CPayID=" + period + ",CheckMan='" + SqlText(Convert.ToString(Session["EmpName"]))
                + "',CheckTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where PayID=" + Convert.ToInt32(LookID.Text)
                + " and isnull(Status,0)<>1";
            if (cmd.ExecuteNonQuery() == 0)
            {
                tran.Rollback();
                Response.Write("<script langauge=javascript>alert('该单据已被审核！');history.go(-1);</script>");
                return;
            }
            if (pay["Type"].ToString() == "0")
                cmd.CommandText = "update tCustPay set PayMoney=PayMoney+" + amount + " where CPayID=" + period;
            else
                cmd.CommandText = "update tCustPay set CountAllMoney=CountAllMoney-" + amount + " where CPayID=" + period;
            cmd.ExecuteNonQuery();
            cmd.CommandText = "update tCustPay set Status=1 where CPayID=" + period + " and CountAllMoney-PayMoney<=0";
            cmd.ExecuteNonQuery();
            tran.Commit();
            Response.Write("<script langauge=javascript>alert('审核成功！');window.returnValue='ok';window.close();</script>");
        }
        catch (Exception ex)
        {
            tran.Rollback();
            new TEProcess(ex).SaveExceptionInfo();
            Response.Write("<script langauge=javascript>alert('审核失败！');history.go(-1);</script>");
        }
        finally
        {
            connection.Close();
        }
    }

    #endregion
}
