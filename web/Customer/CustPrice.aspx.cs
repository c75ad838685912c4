using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

/// <summary>
/// 客户档案的标签页（CustInfo）：价格：该客户的产品价格（tCustomerProductPrice）
/// </summary>
public partial class Customer_CustPrice : PageBase
{
    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.anpPrice.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpPrice_PageChanged);
    }
    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            if (Request.Params["CutID"] != null)
            {
                CustInfo1.BgColor = "P";
                CustInfo1.CutID = Convert.ToInt32(Request.Params["CutID"]).ToString();
                ViewState["CustID"] = CustInfo1.CutID;
                ListBind(1);
            }
        }
    }

    private void anpPrice_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        anpPrice.CurrentPageIndex = e.NewPageIndex;
        ListBind(e.NewPageIndex);
    }

    private void ListBind(int iCurPage)
    {
        int iRecNums = 0, iRecPages = 1;
        anpPrice.PageSize = TGlobal.PAGESIZE;
        dgPrice.DataSource = ZDClass.DBClass.procedurePageQuery("SELECT P.PriceID,G.GoodsCode,G.GoodsName,G.Spec,P.Price FROM tCustomerProductPrice as P INNER JOIN tGoods as G ON P.GoodsID=G.GoodsID WHERE P.CustomerID=" + ViewState["CustID"],
            "PriceID", "PriceID", iCurPage, anpPrice.PageSize, ref iRecNums, ref iRecPages);
        dgPrice.DataBind();
        anpPrice.RecordCount = iRecNums;
    }
}
