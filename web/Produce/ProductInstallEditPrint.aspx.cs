/*
 * Renders a print view of one product install sheet named by the SheetID query value. The header
 * labels get the company name, phone and print time, the sheet's fields come from ps.DataList, and
 * psd supplies the detail grid with a Number total. Nothing is filled when SheetID is missing or
 * empty, and no events are wired.
 */
using System;
using System.Data;
using IXRIRA.WebComponents;
using ZDClass;

public partial class Produce_ProductInstallEditPrint : PageBase
{
    Com.Beldador.Storage.TProductInstall ps = new Com.Beldador.Storage.TProductInstall();
    Com.Beldador.Storage.TProductInstallDetail psd = new Com.Beldador.Storage.TProductInstallDetail();
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            txSheetID.Value = Request.QueryString["SheetID"];
            if (txSheetID.Value != null && txSheetID.Value != "")
            {
                labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_ProductInstall;
                lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
                // The company name and print time are appended to the labels' existing text, while
                // the phone label text is replaced.
                lblCompanyName.Text += ZDClass.Database.COMPANYNAME;
                lblPrintTime.Text += System.DateTime.Now.ToString();
                ps.DataList(txSheetID.Value);
                txSheetNo.Value= ps.SheetNo;
                // The barcode image is requested from BarCard.aspx with the sheet number as the
                // Card value.
                imgBarCard.Src = "../BarCard.aspx?Card=" + ps.SheetNo;
                txProductNo.Text= ps.ProductNo;
                txProductName.Text = ps.ProductName;
                txSpec.Text = ps.Spec;
                txUnit.Text = ps.Unit;
                txNumber.Text = ps.Number;
                txMemo.Text=ps.Memo;
                KDataGrid1.ConnDs = psd.GetDetailPages(txSheetID.Value);
                KDataGrid1.TotalField = "Number";
                KDataGrid1.BindGrid();
                
            }
        }
    }
}
