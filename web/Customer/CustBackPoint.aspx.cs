using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

/// <summary>
/// 客户档案的标签页（CustInfo）：返点：该客户各年的返点记录（tPayRakeOff）
/// </summary>
public partial class Customer_CustBackPoint : PageBase
{
    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.anpBack.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpBack_PageChanged);
    }
    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            if (Request.Params["CutID"] != null)
            {
                CustInfo1.BgColor = "B";
                CustInfo1.CutID = Convert.ToInt32(Request.Params["CutID"]).ToString();
                ViewState["CustID"] = CustInfo1.CutID;
                ListBind(1);
            }
        }
    }

    private void anpBack_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        anpBack.CurrentPageIndex = e.NewPageIndex;
        ListBind(e.NewPageIndex);
    }

    private void ListBind(int iCurPage)
    {
        int iRecNums = 0, iRecPages = 1;
        anpBack.PageSize = TGlobal.PAGESIZE;
        dgBack.DataSource = new TPayRakeOff().GetBackList("P.CustomerID=" + ViewState["CustID"], iCurPage, anpBack.PageSize, ref iRecNums, ref iRecPages);
        dgBack.DataBind();
        anpBack.RecordCount = iRecNums;
    }
}
