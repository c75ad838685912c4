/*
 * Print view filled from the in-memory TBuyApply.Dsprint rather than from a database lookup. It
 * makes a display number from the current time plus a random suffix, and the barcode image encodes
 * that number.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class QualityCheck_QualityRecordViewPrint : PageBase
{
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
            System.Random rd = new Random();
            // 17 time digits plus a two-digit random value from 10 to 98 give a 19-character
            // number; hh is the 12-hour clock.
            sheetID.Text = DateTime.Now.ToString("yyyyMMddhhmmssfff") + Convert.ToString(rd.Next(10, 99));
            imgBarCard.Src = "../BarCard.aspx?Card=" + sheetID.Text.Trim();

            labSheetName.Text = TGlobal.Name_QualityRecord;
            //相关数据
            lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
            lblCompanyName.Text = lblCompanyName.Text + ZDClass.Database.COMPANYNAME;
            lblPrintTime.Text = lblPrintTime.Text + DateTime.Now.ToString();

            //质检报告详细
            KDataGrid1.ConnDs = TBuyApply.Dsprint;
            KDataGrid1.BindGrid();
        }
    }
}
