/*
 * Renders a printable sell bill, with every detail line of the bill whose id comes from the query
 * string. FillBillData fills the header labels, sums the Nums column, pads the grid to PageSize
 * rows and adds a totals row. It also writes the bill total in capital form through
 * TGlobal.ConvertMoneyToCapStr. dgList_ItemDataBound then wraps each data cell in a fixed-width
 * table, and it splits the amount column into one cell per digit through GenerateCurrency.
 * Page_Load also publishes the control's ClientID to page script and restores the address option
 * after a postback.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Com.Beldador.Storage;

public class BillPrint_ASCX_BillOfSellPrint : UserControlBase
{
    #region 控件
    protected System.Web.UI.WebControls.Label lblCaption;
    protected xImageButton.MouseImage miPreview;
    protected xImageButton.MouseImage miPrintSetup;
    protected xImageButton.MouseImage miPrint;
    protected xImageButton.MouseImage miClose;
    protected System.Web.UI.WebControls.TextBox TextBox1;
    protected System.Web.UI.WebControls.Image imgLogo;
    protected System.Web.UI.WebControls.Label lblTitle;
    protected System.Web.UI.WebControls.Label lblOrderNo;
    protected System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    protected System.Web.UI.WebControls.TextBox txSellDate;
    protected System.Web.UI.WebControls.TextBox txCustomerName;
    protected System.Web.UI.WebControls.TextBox txAddress;
    protected System.Web.UI.WebControls.DataGrid dgList;
    protected System.Web.UI.WebControls.Label lblCapTotal;
    protected System.Web.UI.WebControls.Label lblMemo;
    protected System.Web.UI.WebControls.Label lblStoreMan;
    protected System.Web.UI.WebControls.Label lblSeller;
    protected System.Web.UI.WebControls.Label lblWriteMan;
    #endregion

    #region 内部变量
    private const double COLSPAN = 5;
    /// <summary>
    /// Lets the hosting page change how many rows the grid is padded to. It must be set before
    /// Page_Load runs FillBillData to take effect.
    /// </summary>
    public int PageSize
    {
        get { return PAGESIZE; }
        set { PAGESIZE = value; }
    }
    private int PAGESIZE = 10;
    /// <summary>
    /// Being an instance field, it starts at 0 for each control instance and collects the Nums
    /// total in FillBillData.
    /// </summary>
    private float _TotalNums;
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #endregion
    #region 事件处理
    private void dgList_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // ItemIndex is -1 for header and footer items. These get the noprint class and skip the
        // width formatting.
        if (e.Item.ItemIndex.Equals(-1))
        {
            e.Item.Attributes.Add("class", "noprint");
            return;
        }
        // The widths are in millimetres, so every printed row lines up at 60, 10, 25 and 19 mm for
        // the first four columns.
        e.Item.Cells[0].Text = GenerateOtherStr(e.Item.Cells[0].Text, 60);
        e.Item.Cells[1].Text = GenerateOtherStr(e.Item.Cells[1].Text, 10);
        e.Item.Cells[2].Text = GenerateOtherStr(e.Item.Cells[2].Text, 25);
        e.Item.Cells[3].Text = GenerateOtherStr(e.Item.Cells[3].Text, 19);

        // Blank padding rows render as &nbsp; and are left alone. Other values lose their decimal
        // point, so 12.50 becomes 1250 and each digit lands in its own cell.
        if (!e.Item.Cells[4].Text.EndsWith("&nbsp;"))
        {
            e.Item.Cells[4].Text = GenerateCurrency(e.Item.Cells[4].Text.Replace(".", ""), 36);
        }
    }
    #endregion

    #region 自定义方法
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
                // txSellDate is written again below with SellDate, and that later value is what
                // prints.
                txSellDate.Text = oBillOfSell.CheckTime.ToShortDateString();
                txAddress.Text = oBillOfSell.Address + " " + oBillOfSell.Tel;
                lblCapTotal.Text = "";
                lblMemo.Text = oBillOfSell.Memo;
                lblStoreMan.Text = oBillOfSell.StoreMan;
             
                // The seller's name is looked up through TEmployee from SellerID, not read from
                // the bill itself.
                TEmployee oEmployee = new TEmployee(oBillOfSell.SellerID);
                lblSeller.Text = oEmployee.Name;
                lblWriteMan.Text = oBillOfSell.WriteMan;
                txSellDate.Text = oBillOfSell.SellDate.ToShortDateString();
                
                TGathType oGather = new TGathType(oBillOfSell.GatheringType);
                DataSet ds = ZDClass.DBClass.dataSetQuery("select GoodsCode,GoodsName,Color,UnitName,Nums,Price,SubMoney,Rate,FactMoney,Memo from tDetailOfSell where BillOfSellID=" + BillID.ToString());
                // Sums Nums over the real rows only, before any padding rows exist.
                for (int ls_row = 0; ls_row < ds.Tables[0].Rows.Count; ls_row++)
                {
                    this._TotalNums += float.Parse(ds.Tables[0].Rows[ls_row]["Nums"].ToString());
                }
                dgList.DataSource = ds.Tables[0];
                // Pads with null rows up to PAGESIZE; with the default of 10 and 4 lines, 6 blank
                // rows are added.
                if (ds.Tables[0].Rows.Count < PAGESIZE)
                {
                    for (int ls_row = ds.Tables[0].Rows.Count; ls_row < PAGESIZE; ls_row++)
                    {
                        ds.Tables[0].Rows.Add(new Object[ds.Tables[0].Columns.Count]);
                    }
                }
                // The totals row puts its label in GoodsName (index 1), the summed Nums in index 4
                // and the bill's FactAllMoney in index 8. The amount total comes from the bill,
                // not from adding up the rows.
                Object[] ls_data = new Object[ds.Tables[0].Columns.Count];
                ls_data[1] = "合计";
                ls_data[4] = this._TotalNums.ToString("n");
                ls_data[8] = oBillOfSell.FactAllMoney.ToString("n");
                // Strips the currency character, spaces and group commas from the "n" formatted
                // total before converting it. For example, "1,234.50" becomes "1234.50".
                string ls_str = oBillOfSell.FactAllMoney.ToString("n").Replace("元", "").Replace(" ", "").Replace(",", "");
                this.lblCapTotal.Text = TGlobal.ConvertMoneyToCapStr(ls_str);
                ds.Tables[0].Rows.Add(ls_data);
                dgList.DataBind();
            }
        }
    }

    /// <summary>
    /// 生成金额列显示字符串(分格显示)
    /// </summary>
    /// <param name="CurrencyStr">金额串(不含小数点)</param>
    private string GenerateCurrency(string CurrencyStr, int LetterSpacing)
    {
        
        // Returns an empty string for empty input. Otherwise it builds an outer table
        // LetterSpacing mm wide, holding a right-aligned inner table with one 5 mm cell per
        // character and a 2.5 mm spacer. For example, "1250" fills 22.5 mm of a 36 mm column.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (CurrencyStr.Length > 0)
        {
              sb.Append("<table align=center border=0 cellpadding=0 cellspacing=0 style='width:" + LetterSpacing.ToString() + "mm' ><tr>");   
            sb.Append("<td align=right ><table border=0 cellpadding=0 cellspacing=0  ><tr>");
            for (int ls_i = 0; ls_i < CurrencyStr.Length; ls_i++)
            {
                sb.Append("<td align=center style='width:" + 5.0 + "mm' >" + CurrencyStr.Substring(ls_i, 1) + "</td>");
            }
            // 增加一个空列做间距调整
            sb.Append("<td style='width:" + 2.5 + "mm' ></td></tr></table></td></tr></table>");
        }
        return sb.ToString();
    }
    /// <summary>
    /// Wraps the text in a single-cell table of the given width in millimetres. Empty text gives an
    /// empty string.
    /// </summary>
    private string GenerateOtherStr(string OtherStr,int LetterSpacing)
    {

        string ls_val = "";
        if (OtherStr.Length > 0)
        {
            ls_val = "<table border='0' cellpadding=0 cellspacing=0 style='width:" + LetterSpacing.ToString() + "mm' ><tr><td>" + OtherStr + "</td></tr></table>";
        }
        return ls_val;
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
        this.lblTitle.Text = TGlobal.NAME_BILLOFSELL;
        miPreview.Attributes.Add("onclick", "printview()");
        miPrintSetup.Attributes.Add("onclick", "printsetup()");
        miPrint.Attributes.Add("onclick", "print()");
        miClose.Attributes.Add("onclick", "window.close()");
    }
    
    #endregion

    #region 页面加载
    private void Page_Load(object sender, EventArgs e)
    {
        // Defines a global clientName variable holding this control's ClientID for page scripts.
        // The fixed key means it is registered only once per page.
        string ls_js = "<script language='JavaScript' >\n " +
                       "clientName='" + this.ClientID + "';\n</script>\n";
        this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "clientName", ls_js);

      
        // 修改订单则取出订单内容
        if (this.Request.QueryString["id"] != null)
        {
            FillBillData(int.Parse(this.Request.QueryString["id"].ToString()));
        }
        // When the posted PrintAddress value is "1", a startup script checks the second
        // PrintAddress radio button and shows DivAddress. This keeps the address choice after a
        // postback.
        if (this.Request.Form["PrintAddress"] != null && this.Request.Form["PrintAddress"].ToString().Trim() == "1")
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "Key", "<script language=javascript>document.forms[0].PrintAddress[1].checked=true;document.getElementById('DivAddress').style.display = '';</script>");
        }
    }
    #endregion
}
