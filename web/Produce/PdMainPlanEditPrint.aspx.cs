/*
 * Prints one main-plan sheet chosen by the SheetID query value. On the first request with a
 * non-empty SheetID, pp loads the header into the form fields and a barcode image, and ppd
 * supplies the detail rows, bound with pNumber, fNumber and Moneys totalled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Com.Beldador.Storage;
using ZDClass;

public partial class Produce_PdMainPlanEditPrint :PageBase
{
    TPdMainPlan pp = new TPdMainPlan();
    TPdMainPlanDetail ppd = new TPdMainPlanDetail();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            txSheetID.Value = Request.QueryString["SheetID"];
            if (txSheetID.Value != null && txSheetID.Value != "")
            {
                labSheetName.Text = TGlobal.Name_PdMainPlan;
                lblPhone.Text = "联系电话：" + Database.COMPANYPHONE;
                lblCompanyName.Text = lblCompanyName.Text + Database.COMPANYNAME;
                lblPrintTime.Text = lblPrintTime.Text + DateTime.Now.ToString();
                pp.DataList(txSheetID.Value);
                txSheetNo.Text = pp.SheetNo;
                // The barcode image is requested from BarCard.aspx, with the sheet number as its
                // Card value.
                imgBarCard.Src = "../BarCard.aspx?Card=" + pp.SheetNo;
                // PlanType must match one of ddPlanType's item values for the selection to take.
                ddPlanType.SelectedValue = pp.PlanType;
                txPlanDate.Text = pp.PlanDate;
                txPNO.Text = pp.pNo;
                txMemo.Text = pp.Memo;
                txTotalMoney.Text = pp.TotalMoney;
                txTableMan.Text = pp.TableMan;
                // DateTime.Parse throws if RecordTime is empty or not a date; CheckDate is tested
                // for empty first.
                txRecordTime.Text = DateTime.Parse(pp.RecordTime).ToString("yyyy-MM-dd");
                txCheckMan.Text = pp.CheckMan;
                // The "yyy" format prints the year with at least three digits, so a four-digit
                // year reads the same as with "yyyy".
                txCheckDate.Text = pp.CheckDate == "" ? "" : DateTime.Parse(pp.CheckDate).ToString("yyy-MM-dd");

                KDataGrid1.ConnDs = ppd.GetDetailPages(txSheetID.Value);
                KDataGrid1.TotalField = "pNumber,fNumber,Moneys";
                KDataGrid1.BindGrid();
            }
        }
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {

    }
    #endregion

}
