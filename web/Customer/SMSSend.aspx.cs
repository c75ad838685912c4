using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

/// <summary>
/// 客户短信：SMSSend.aspx?CustID= 记录一条发给该客户的短信（tSmsCust，CustSms 的列表）；
/// SMSSend.aspx?SMSID= 查看一条已记录的短信。没有短信网关：短信只记录，不发送。
/// </summary>
public partial class Customer_SMSSend : PageBase
{
    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
    }
    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            if (Request.Params["SMSID"] != null)
            {
                DataTable dt = new TSmsCust().GetSMS(Convert.ToInt32(Request.Params["SMSID"])).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    tbCustName.Text = dt.Rows[0]["FullName"].ToString();
                    tbMobile.Text = dt.Rows[0]["LinkMobile"].ToString();
                    tbContent.Text = dt.Rows[0]["SMSContent"].ToString();
                }
                tbContent.ReadOnly = true;
                ibnSave.Visible = false;
            }
            else if (Request.Params["CustID"] != null)
            {
                lbCustID.Text = Convert.ToInt32(Request.Params["CustID"]).ToString();
                TCustomer cust = new TCustomer(Convert.ToInt32(lbCustID.Text));
                tbCustName.Text = cust.FullName;
                tbMobile.Text = cust.LinkMobile;
            }
        }
    }

    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (lbCustID.Text == "" || tbContent.Text.Trim() == "")
        {
            Response.Write("<script language=javascript>alert('请输入短信内容！');history.go(-1);</script>");
            return;
        }
        if (new TSmsCust().Add(Convert.ToInt32(lbCustID.Text), tbContent.Text.Trim()) == 0)
        {
            Response.Write("<script language=javascript>alert('短信已记录！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('记录失败！');history.go(-1);</script>");
        }
    }
}
