using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public class Customer_ContractShow : PageBase, IRequiresSessionState
{
    protected xImageButton.MouseImage btnClose;
    protected TextBox tbCustName;
    protected TextBox tbContCoding;
    protected TextBox tbContName;
    protected TextBox tbContMoney;
    protected TextBox tbStartTime;
    protected TextBox tbEndTime;
    protected TextBox tbManName;
    protected TextBox tbBodyNo;
    protected TextBox tbContAddress;
    protected TextBox tbContTel;
    protected TextBox tbSureTime;
    protected TextBox tbContent;
    protected TextBox tbMone;
    protected Label lbSlave1;
    protected Label lbSlave2;
    protected HtmlForm Form1;

    #region 页属性

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #endregion
    #region 方法

    /// <summary>
    /// 绑定合同信息
    /// </summary>
    private void EditMethod()
    {
        if (Request.Params["ContID"] != null)
        {
            TContract contExp = new TContract(Convert.ToInt32(Request.Params["ContID"]));

            tbCustName.Text = contExp.CustomerName;
            tbContCoding.Text = contExp.NO;
            tbContName.Text = contExp.Title;
            tbContMoney.Text = contExp.AllMoney.ToString();
            tbStartTime.Text = DateTime.Parse(contExp.StartDate).ToString("yyyy-MM-dd");
            tbEndTime.Text = DateTime.Parse(contExp.EndDate).ToString("yyyy-MM-dd");
            tbManName.Text = contExp.Name;
            tbBodyNo.Text = contExp.Identity;
            tbContAddress.Text = contExp.Address;
            tbContTel.Text = contExp.Tel;
            tbSureTime.Text = DateTime.Parse(contExp.UnderwriteDate).ToString("yyyy-MM-dd");
            tbContent.Text = contExp.Content;
            tbMone.Text = contExp.Memo;

            if (contExp.Adjunct1 != "")
                lbSlave1.Text = "附件1：<a href='Slave/" + HttpUtility.HtmlAttributeEncode(contExp.Adjunct1).Replace("'", "&#39;") + "' target=_blank>" + HttpUtility.HtmlEncode(contExp.Adjunct1) + "</a>";

            if (contExp.Adjunct2 != "")
                lbSlave2.Text = "附件2：<a href='Slave/" + HttpUtility.HtmlAttributeEncode(contExp.Adjunct2).Replace("'", "&#39;") + "' target=_blank>" + HttpUtility.HtmlEncode(contExp.Adjunct2) + "</a>";

        }
    }
    #endregion

    #region Web Form 设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        
    }
    #endregion
    #region 自动邦定
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            //取消窗口
            btnClose.Attributes.Add("onclick", "window.close();");
            EditMethod();
        }
    }
    #endregion
}
