using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

/// <summary>
/// 售后服务记录（只读）：SelledHelpList、CustHelp 双击打开 SelledHelpShow.aspx?ServiceID=
/// </summary>
public partial class Customer_SelledHelpShow : PageBase
{
    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            if (Request.Params["ServiceID"] != null)
            {
                TAfterService TService = new TAfterService(Convert.ToInt32(Request.Params["ServiceID"]));
                tbCustName.Text = TService.CustName;
                tbTitle.Text = TService.ServeTitle;
                tbTime.Text = TService.ServeTime == "" ? "" : DateTime.Parse(TService.ServeTime).ToString("yyyy-MM-dd");
                tbJoinMan.Text = TService.ServeJoinMan;
                tbLogMan.Text = TService.ServeLogMan;
                tbContent.Text = TService.ServeContent;
            }
        }
    }
}
