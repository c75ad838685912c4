/*
 * On first load, reads the sheet id from the query string, loads that material requisition header,
 * fills the printable labels and fields from it, and then binds its detail rows to the grid with
 * column totals; postbacks change nothing.
 */
using Com.Beldador.Storage;
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;

/// <summary>
/// 领料单打印
/// </summary>
public partial class Produce_GetMaterialEditPrint : PageBase
{
    private TGetMaterial BA = new TGetMaterial();
    private TGetMaterialDetail BAD = new TGetMaterialDetail();

    protected override void OnInit(EventArgs e)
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

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            txSheetID.Value = Request.QueryString["SheetID"];
            if (txSheetID.Value != null && txSheetID.Value != "")
            {
                labSheetName.Text = TGlobal.Name_GetMaterial;
                lblPhone.Text = "联系电话：" + Database.COMPANYPHONE;
                lblCompanyName.Text = lblCompanyName.Text + Database.COMPANYNAME;
                lblPrintTime.Text = lblPrintTime.Text + DateTime.Now.ToString(); ;

                // DataList must run first, because every field below is read from the properties
                // it fills on BA.
                BA.DataList(txSheetID.Value);
                txSheetNo.Value = BA.BillNO;
                imgBarCard.Src = "../BarCard.aspx?Card=" + BA.BillNO;
                txPNO.Text = BA.pNo;
                txCheckMan.Text = BA.CheckMan;
                // An empty date stays empty; any other value is parsed and cut to its date part,
                // so a stored "2024-03-05 14:20:00" prints as "2024-03-05".
                txBillDate.Text = BA.MakeBillDate == "" ? "" : DateTime.Parse(BA.MakeBillDate).ToString("yyyy-MM-dd");
                // Only the value "0" reads as a normal requisition; every other value is shown as
                // an over-quota requisition.
                txOutType.Text = BA.TakeoutType.ToString() == "0" ? "正常领料" : "超领原料";
                txMoney.Text = BA.AllMoney.ToString();
                txBillMan.Text = BA.MakeBillMan;
                txCheckTime.Text = BA.CheckTime == "" ? "" : DateTime.Parse(BA.CheckTime).ToString("yyyy-MM-dd");
                txSendNo.Text = BA.GetSendWorkNo();

                //重新连接数据源
                KDataGrid1.ConnDs = BAD.GetDetailPages(txSheetID.Value);

                //定义合计
                KDataGrid1.TotalField = "OutNums,CurStoreNums";
                // The footer totals the OutNums and CurStoreNums columns named just above.
                KDataGrid1.BindGrid();
            }
        }
    }
}
