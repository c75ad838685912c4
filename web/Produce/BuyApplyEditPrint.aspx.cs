/*
 * Fills a printable purchase-application sheet on the first request. The sheet ID comes from the
 * query string, the header is loaded through ba and copied into labels and text boxes, and the
 * detail rows come from bad and are bound to a grid with column totals. Postbacks change nothing,
 * and a missing or empty SheetID leaves the page blank.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using Com.Beldador.Storage;
using ZDClass;
using IXRIRA.WebComponents;


public partial class Produce_BuyApplyEditPrint : PageBase
{
    private Com.Beldador.Storage.TBuyApply ba=new TBuyApply();
    private Com.Beldador.Storage.TBuyApplyDetail bad = new TBuyApplyDetail();

    private void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // Request.QueryString returns null when SheetID is absent, hence the null and empty
            // checks below.
            this.txSheetID.Value = this.Request.QueryString["SheetID"];
            if ((this.txSheetID.Value != null)
                && (this.txSheetID.Value != ""))
            {
                this.labSheetName.Text = TGlobal.Name_BuyApply;
                lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
                // Appends to the text already in the label markup rather than replacing it; the
                // print time below does the same.
                lblCompanyName.Text = lblCompanyName.Text + ZDClass.Database.COMPANYNAME;
                //显示打印时间
                this.lblPrintTime.Text = this.lblPrintTime.Text + System.DateTime.Now.ToString();
                // Loads the sheet by its ID before any of ba's properties are read.
                ba.DataList(this.txSheetID.Value);
                this.txSheetNo.Value = ba.SheetNo;
                this.imgBarCard.Src = "../BarCard.aspx?Card=" + ba.SheetNo;                
                this.txToMoney.Text = ba.TotalMoney;
                this.txReason.Text = ba.BuyReason;
                this.txMemo.Text = ba.Memo;
                this.txDept.Text = ba.GetDeptName();
                this.txCheckMan.Text = ba.CheckPerson;
                this.txApplyMan.Text = ba.ApplyPerson;
                // An empty stored date stays blank; any other value is parsed and shown as
                // year-month-day only, dropping the time. The same rule applies to the other three
                // dates.
                this.txApplyTime.Text = ba.ApplyTime == "" ? "" : System.DateTime.Parse(ba.ApplyTime).ToString("yyyy-MM-dd");
                this.txWriteMan.Text = ba.TablePerson;
                this.txWriteTime.Text = ba.WriteDate == "" ? "" : System.DateTime.Parse(ba.WriteDate).ToString("yyyy-MM-dd"); ;
                this.txCheckMan.Text = ba.CheckPerson;
                this.txCheckTime.Text = ba.CheckDate == "" ? "" : System.DateTime.Parse(ba.CheckDate).ToString("yyyy-MM-dd"); ;
                this.txSupplierName.Text=ba.SupplierName;
                this.txGetGoodsDate.Text = ba.GetGoodsDate == "" ? "" : System.DateTime.Parse(ba.GetGoodsDate).ToString("yyyy-MM-dd"); ;
                //绑定明细
                KDataGrid1.ConnDs = bad.GetDetailPages(this.txSheetID.Value);
                // Comma-separated detail column names given to the grid as the columns to total.
                KDataGrid1.TotalField = "UseNumber,Number,Moneys,CurStoreNums";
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
