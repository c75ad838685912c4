/*
 * Print view of one saved quality-check record. It reads SheetID from the query string, loads the
 * header through qcr.DataList and the detail lines through qcrd.GetDetailPages, and fills
 * read-only labels. The barcode image is pointed at BarCard.aspx with the sheet number. Nothing is
 * filled on a postback or when SheetID is missing or empty.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class QualityCheck_QualityRecordEditPrint : PageBase
{
    TQualityCheckRecord qcr = new TQualityCheckRecord();
    TQualityCheckRecordDetail qcrd = new TQualityCheckRecordDetail();

    #region Web 窗体设置器生成的代码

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

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            txSheetID.Value = Request.QueryString["SheetID"];
            if (txSheetID.Value != null && txSheetID.Value != "")
            {
                labSheetName.Text = TGlobal.Name_QualityRecord;
                //相关数据
                lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
                // Company name and print time are appended to whatever text the labels already
                // carry in the markup.
                lblCompanyName.Text = lblCompanyName.Text + ZDClass.Database.COMPANYNAME;
                lblPrintTime.Text = lblPrintTime.Text + DateTime.Now.ToString();

                qcr.DataList(txSheetID.Value);


                txCReportNO.Value = qcr.SheetNo;
                imgBarCard.Src = "../BarCard.aspx?Card=" + qcr.SheetNo;
                txCType.Text = qcr.QCType;
                txProNo.Text = qcr.ProductNo;
                txPNO.Text = qcr.pNO;
                txName.Text = qcr.ProductName;
                txSpec.Text = qcr.Spec;
                txNum.Text = qcr.SelectNumber;
                txResult.Text = qcr.QCResult;
                txGrade.Text = qcr.Grade;
                txCP.Text = qcr.CheckPerson;
                // An empty QC time stays empty; any other value is parsed and shown as yyyy-MM-dd.
                txCTime.Text = qcr.QCTime == "" ? "" : DateTime.Parse(qcr.QCTime).ToString("yyyy-MM-dd");
                txCCP.Text = qcr.QCPerson;

                //质检报告详细
                KDataGrid1.ConnDs = qcrd.GetDetailPages(txSheetID.Value);
                KDataGrid1.BindGrid();
            }
        }
    }
}
