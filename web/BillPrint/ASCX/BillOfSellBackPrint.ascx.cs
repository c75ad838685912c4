/*
 * Renders a printable return sheet for one sell bill, whose id comes from the "id" query string
 * value. OnInit sets the logo, the title and the client-side scripts of the print buttons.
 * Page_Load calls FillBillData when an id is present. FillBillData fills the header from the sell
 * bill and lists its detail lines that have a cancelled quantity. It pads the grid to twenty rows,
 * adds a totals row and binds the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Com.Beldador.Storage;

public class BillPrint_ASCX_BillOfSellBackPrint : UserControlBase
{
    #region 内部变量
    private const int PAGESIZE = 10;
    #endregion

    #region 控件
    protected System.Web.UI.WebControls.Label lblCaption;
    protected xImageButton.MouseImage miPreview;
    protected xImageButton.MouseImage miPrintSetup;
    protected xImageButton.MouseImage miPrint;
    protected xImageButton.MouseImage miClose;
    protected System.Web.UI.WebControls.Image imgLogo;
    protected System.Web.UI.WebControls.Label lblTitle;
    protected System.Web.UI.WebControls.Label lblOrderNo;
    protected System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    protected System.Web.UI.WebControls.TextBox txCustomerName;
    protected System.Web.UI.WebControls.TextBox txTel;
    protected System.Web.UI.WebControls.TextBox txBuyDate;
    protected System.Web.UI.WebControls.TextBox txCsrAddr;
    protected System.Web.UI.WebControls.DataGrid dgList;
    protected System.Web.UI.WebControls.TextBox txMakeBillMan;
    protected System.Web.UI.WebControls.TextBox txCheckMan;
    protected System.Web.UI.WebControls.TextBox txPayouter;
    protected System.Web.UI.WebControls.TextBox txStoreMan;
    protected System.Web.UI.WebControls.TextBox txQualityMan;
    #endregion

    #region 自定义方法
    /// <summary>
    /// Skips all work for ids of zero or less, or when Refurbish does not return 1.
    /// </summary>
    private void FillBillData(int BillID)
    {
        if (BillID > 0)
        {
            TBillOfSell oBillOfSell = new TBillOfSell(BillID);
            if (oBillOfSell.Refurbish() == 1)
            {
                lblOrderNo.Text = oBillOfSell.BillNO.ToString();
                imgBarCard.Src = "../../BarCard.aspx?Card=" + oBillOfSell.BillNO.ToString();
                txCustomerName.Text = oBillOfSell.CustomerName;
                txTel.Text = oBillOfSell.Tel;
                txCsrAddr.Text = oBillOfSell.Address;
                // The sell date is shown in the text box named for the buy date, because the
                // markup shares its layout with the buy-back sheet.
                txBuyDate.Text = oBillOfSell.SellDate.ToShortDateString();
                TGathType oGathering = new TGathType((int)oBillOfSell.GatheringTypeID);
                txMakeBillMan.Text = oBillOfSell.WriteMan;
                txCheckMan.Text = oBillOfSell.CheckMan;
                txPayouter.Text = oBillOfSell.Payouter;
                txStoreMan.Text = oBillOfSell.StoreMan;
                txQualityMan.Text = oBillOfSell.QualityMan;
                // Only lines with CancelNums above zero are listed. CancelStatus takes one of two
                // labels, depending on whether BackBillID is null or 0.
                DataSet ds = ZDClass.DBClass.dataSetQuery("select GoodsCode,GoodsName,Color,UnitName,Nums,Price,SubMoney,Rate,FactMoney,Memo,CancelNums,CancelDate,CancelReason,CancelMan,CancelMoney, case isnull(BackBillID,0) when 0 then '未入库' else '已入库' end CancelStatus  from tDetailOfSell where CancelNums>0 and BillOfSellID=" + BillID.ToString());
                dgList.DataSource = ds.Tables[0];
                double ls_CancelNum=0.0, ls_cancelmoney=0.0;
                // Columns are read by position: 10 is CancelNums and 14 is CancelMoney in the
                // select list above. Reordering that list would change what is summed.
                for (int ls_i = 0; ls_i < ds.Tables[0].Rows.Count; ls_i++)
                {
                    ls_CancelNum += double.Parse(ds.Tables[0].Rows[ls_i][10].ToString());
                    ls_cancelmoney += double.Parse(ds.Tables[0].Rows[ls_i][14].ToString());
                }
                // Pads with all-null rows to a fixed 20 rows; for example, 5 detail lines get 15
                // blank rows. PAGESIZE does not take part in this.
                if (ds.Tables[0].Rows.Count < 20)
                {
                    for (int ls_row = ds.Tables[0].Rows.Count; ls_row < 20; ls_row++)
                    {
                        ds.Tables[0].Rows.Add(new Object[ds.Tables[0].Columns.Count]);
                    }
                }
                // Added after the padding so the totals row is always the final row. The label
                // goes in GoodsCode, and the two sums sit under their own columns.
                Object[] ls_data = new Object[ds.Tables[0].Columns.Count];
                ls_data[0] = "合计";
                ls_data[10] = ls_CancelNum;
                ls_data[14] = ls_cancelmoney;
                ds.Tables[0].Rows.Add(ls_data);
                // Bound only after the extra rows are appended, because the grid reads the same
                // DataTable object.
                dgList.DataBind();
            }
        }
    }
    #endregion

    #region Web 窗体设计器生成的代码
    private void InitializeComponent()
    {

    }
    protected override void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        base.OnInit(e);
        this.imgLogo.ImageUrl = "../../images/" + TGlobal.C_Report_Logo;
        // The title comes from the cancel-of-sell name in TGlobal, which tells this sheet apart
        // from the buy-back one.
        this.lblTitle.Text = TGlobal.NAME_BILLOFCANCEL_SELL;
        miPreview.Attributes.Add("onclick", "printview()");
        miPrintSetup.Attributes.Add("onclick", "printsetup()");
        miPrint.Attributes.Add("onclick", "print()");
        miClose.Attributes.Add("onclick", "window.close()");
    }

    #endregion

    #region 页面加载
    private void Page_Load(object sender, EventArgs e)
    {
        // 修改订单则取出订单内容
        if (this.Request.QueryString["id"] != null)
        {
            // int.Parse throws on a non-numeric id, and FillBillData ignores ids of zero or less.
            FillBillData(int.Parse(this.Request.QueryString["id"].ToString()));
        }
    }
    #endregion
    #region 页面页脚
    /// <summary>
    /// Exposes the request's profile, cast to DefaultProfile, and the application instance.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #endregion
}
