/*
 * Customer navigation strip of six buttons, each redirecting to a customer page with the current
 * customer id in the query string. The host sets CutID, which is copied into Label1, and BgColor,
 * which is copied into Label2. On first load BgColorBind shades the button matching the code.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
public partial class Customer_Ascx_CustInfo : UserControlBase
{
    protected string _BgColor;
    protected string _CutID;

    private void BgColorBind()
    {
        // Null or any unlisted code shades bnMessage, and "P" shades Button1, which leads to the
        // price page.
        switch (_BgColor)
        {
            case "H":
                bnHelp.BackColor = Color.WhiteSmoke;
                break;
            case "B":
                bnBack.BackColor = Color.WhiteSmoke;
                break;
            case "S":
                bnSms.BackColor = Color.WhiteSmoke;
                break;
            case "MO":
                bnMoney.BackColor = Color.WhiteSmoke;
                break;
            case "P":
                Button1.BackColor = Color.WhiteSmoke;
                break;
            default :
                bnMessage.BackColor = Color.WhiteSmoke;
                break ;
        }
    }
    private void bnBack_Click(object sender, EventArgs e)
    {
        // Reads the id from Label1 rather than _CutID, because a label keeps its text across
        // postbacks in view state while the field starts empty on each request; with CutID "42"
        // this goes to CustBackPoint.aspx?CutID=42.
        Response.Redirect("CustBackPoint.aspx?CutID=" + Label1.Text);
    }
    private void bnHelp_Click(object sender, EventArgs e)
    {
        Response.Redirect("CustHelp.aspx?CutID=" + Label1.Text);
    }
    private void bnMessage_Click(object sender, EventArgs e)
    {
        Response.Redirect("CustomerMegShow.aspx?CutID=" + Label1.Text );
    }
    private void bnMoney_Click(object sender, EventArgs e)
    {
        Response.Redirect("CustMoney.aspx?CutID=" + Label1.Text);
    }
    private void bnSms_Click(object sender, EventArgs e)
    {
        Response.Redirect("CustSms.aspx?CutID=" + Label1.Text);
    }
    private void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("CustPrice.aspx?CutID="+Label1.Text);
    }
    private void InitializeComponent()
    {
        this.bnMessage.Click += new System.EventHandler(this.bnMessage_Click);
        this.bnHelp.Click += new System.EventHandler(this.bnHelp_Click);
        this.bnBack.Click += new System.EventHandler(this.bnBack_Click);
        this.bnSms.Click += new System.EventHandler(this.bnSms_Click);
        this.bnMoney.Click += new System.EventHandler(this.bnMoney_Click);
        this.Button1.Click += new System.EventHandler(this.Button1_Click);
    }
    /// <summary>
    /// Web 窗体设计器支持所必需的方法 - 不要使用代码编辑器
    ///		修改此方法的内容。
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }
    private void Page_Load(object sender, EventArgs e)
    {
        // Shading happens only on the first request, so BgColor must be set before this runs.
        if (!IsPostBack)
        {
            this.BgColorBind();
        }
    }

    public String BgColor
    {
        get { return _BgColor; }
        set { _BgColor = value;Label2.Text=value; }
    }
    public String CutID
    {
        get { return _CutID; }
        set { _CutID = value; Label1.Text = value; }
    }
}
