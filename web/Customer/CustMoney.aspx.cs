using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

/// <summary>
/// 客户档案的标签页（CustInfo）：往来款：该客户的应收合计、已收合计和收款记录（tCustPay、tSellPay）
/// </summary>
public partial class Customer_CustMoney : PageBase
{
    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.anpPay.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpPay_PageChanged);
    }
    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            if (Request.Params["CutID"] != null)
            {
                CustInfo1.BgColor = "MO";
                CustInfo1.CutID = Convert.ToInt32(Request.Params["CutID"]).ToString();
                ViewState["CustID"] = CustInfo1.CutID;
                System.Data.SqlClient.SqlDataReader dr = new TCustomer().SelectCustPay(Convert.ToInt32(CustInfo1.CutID));
                if (dr.Read())
                {
                    lbAllMoney.Text = Convert.ToDouble(dr["CountAllMoney"]).ToString();
                    lbPayMoney.Text = Convert.ToDouble(dr["PayMoney"]).ToString();
                    lbBalance.Text = (Convert.ToDouble(dr["CountAllMoney"]) - Convert.ToDouble(dr["PayMoney"])).ToString();
                }
                dr.Close();
                ZDClass.DBClass.CloseConnection();
                ListBind(1);
            }
        }
    }

    private void anpPay_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        anpPay.CurrentPageIndex = e.NewPageIndex;
        ListBind(e.NewPageIndex);
    }

    private void ListBind(int iCurPage)
    {
        int iRecNums = 0, iRecPages = 1;
        anpPay.PageSize = TGlobal.PAGESIZE;
        dgPay.DataSource = new TSellPay().GetSellList("CustomerID=" + ViewState["CustID"], iCurPage, anpPay.PageSize, ref iRecNums, ref iRecPages);
        dgPay.DataBind();
        anpPay.RecordCount = iRecNums;
    }

    // 收款记录类型（tSellPay.Type）
    protected string PayTypeName(object oType)
    {
        switch (oType.ToString())
        {
            case "0": return "收款";
            case "1": return "退款";
            case "2": return "返点";
            case "3": return "调整";
            case "4": return "维护费用";
            case "5": return "托运费用";
            default: return "";
        }
    }
}
