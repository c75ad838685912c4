/*
 * Navigation strip of four buttons, each redirecting to a fixed list page. A host sets BgColor to
 * a short code, and on first load BgColorBind shades the matching button WhiteSmoke to mark the
 * current section.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;

public partial class Customer_Ascx_BackInfo : UserControlBase
{
    protected string _BgColor;

    private void BgColorBind()
    {
        // Codes are case-sensitive. Null or any unmatched code falls to the default, so bnCommTask
        // is shaded when nothing is set.
        switch (_BgColor)
        {
            case "CR":
                bnCommRake.BackColor = Color.WhiteSmoke;
                break;
            case "T":
                bnTask.BackColor = Color.WhiteSmoke;
                break;
            case "R":
                bnRake.BackColor = Color.WhiteSmoke;
                break;
            default :
                bnCommTask.BackColor = Color.WhiteSmoke;
                break ;
        }
    }

    private void bnCommRake_Click(object sender, EventArgs e)
    {
        Response.Redirect("CommRakeList.aspx");
    }
    private void bnCommTask_Click(object sender, EventArgs e)
    {
        Response.Redirect("CommTaskList.aspx");
    }
    private void bnRake_Click(object sender, EventArgs e)
    {
        Response.Redirect("CustRakeList.aspx");
    }
    private void bnTask_Click(object sender, EventArgs e)
    {
        Response.Redirect("CustTaskList.aspx");
    }
    /// <summary>
    /// Web 窗体设计器所必需的。
    /// </summary>
    private void InitializeComponent()
    {
        this.bnCommTask.Click += new System.EventHandler(this.bnCommTask_Click);
        this.bnCommRake.Click += new System.EventHandler(this.bnCommRake_Click);
        this.bnTask.Click += new System.EventHandler(this.bnTask_Click);
        this.bnRake.Click += new System.EventHandler(this.bnRake_Click);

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
        // Shading runs only on the first request, so BgColor must be assigned before this handler
        // fires.
        if (!IsPostBack)
        {
            this.BgColorBind();
        }
    }

    public String BgColor
    {
        get { return _BgColor; }
        // Also writes the code into Label1 so it is rendered on the page.
        set { _BgColor = value; Label1.Text = value; }
    }

}
