/*
 * Renders a printable sell-back bill for the id in the query string. OnInit sets the logo, title
 * and client-side print buttons. Page_Load parses the id and calls FillBillData, which reloads the
 * bill and continues only when that reload returns 1. It then fills customer, phone, date and
 * amount, queries tDetailOfSellBack for the bill's lines, and pads the grid with empty rows up to
 * PAGESIZE before binding.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Web;
using System.Web.Caching;
using System.Web.Handlers;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


/// <summary>
///BillPrint_ASCX_SellBackPrint 的类</summary>
public class BillPrint_ASCX_SellBackPrint : UserControlBase {
    
    /// <summary>
    /// Minimum number of grid rows, reached by appending empty rows when the bill has fewer detail
    /// lines.
    /// </summary>
    private const int PAGESIZE = 16;
    
    #region 字段
    
    /// <summary>
    ///lblCaption 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label lblCaption;
    
    /// <summary>
    ///miPreview 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miPreview;
    
    /// <summary>
    ///miPrintSetup 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miPrintSetup;
    
    /// <summary>
    ///miPrint 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miPrint;
    
    /// <summary>
    ///miClose 控件。
    ///</summary>
    protected global::xImageButton.MouseImage miClose;
    
    /// <summary>
    ///imgLogo 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Image imgLogo;
    
    /// <summary>
    ///lblTitle 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label lblTitle;
    
    /// <summary>
    ///lblOrderNo 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label lblOrderNo;
    
    /// <summary>
    ///imgBarCard 控件。
    ///</summary>
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    
    /// <summary>
    ///txCustomerName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txCustomerName;
    
    /// <summary>
    ///txTel 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txTel;
    
    /// <summary>
    ///txBuyDate 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txBuyDate;
    
    /// <summary>
    ///dgList 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.DataGrid dgList;
    
    /// <summary>
    ///txAllMoney 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txAllMoney;
    
    /// <summary>
    ///Profile 属性。
    ///</summary>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        // Casts the request's profile to DefaultProfile; new hides the inherited Profile member.
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance 属性。
    ///</summary>
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion
    
    /// <summary>
    /// Ids of zero or less, or a Refurbish result other than 1, leave every field at its markup
    /// value and the grid unbound.
    /// </summary>
    private void FillBillData(int BillID) {
        if (BillID > 0) {
            Com.Beldador.Storage.TSellBack bill = new Com.Beldador.Storage.TSellBack(BillID);
            if (bill.Refurbish() == 1) {
                lblOrderNo.Text = bill.SellBackNO.ToString();
                // The barcode image URL is built from SellBackNO and points at BarCard.aspx two
                // folders up.
                imgBarCard.Src = "../../BarCard.aspx?Card=" + bill.SellBackNO.ToString();
                txCustomerName.Text = bill.CustomerName;
                txTel.Text = bill.Tel;
                // Formatted with the server culture's short date pattern.
                txBuyDate.Text = bill.SellBackDate.ToShortDateString();
                txAllMoney.Text = bill.AllMoney.ToString();
                // Detail lines are matched by tDetailOfSellBack's SellBackID column against the
                // bill id passed in.
                DataSet ds = ZDClass.DBClass.dataSetQuery("select * from tDetailOfSellBack where SellBackID=" + BillID.ToString());
                DataTable table = ds.Tables[0];
                // The grid holds a reference to this table, so rows added before DataBind are
                // bound too.
                dgList.DataSource = table;
                // For example, 9 lines get 7 empty rows, giving 16. Bills with 16 or more lines
                // are bound unchanged, and no totals row is added.
                if (table.Rows.Count < PAGESIZE) {
                    for (int i = table.Rows.Count; i < PAGESIZE; i++) {
                        table.Rows.Add(new object[table.Columns.Count]);
                    }
                }
                dgList.DataBind();
            }
        }
    }
    
    private void InitializeComponent() {
    }
    
    protected override void OnInit(EventArgs e) {
        InitializeComponent();
        base.OnInit(e);
        imgLogo.ImageUrl = "../../images/" + Com.Beldador.Storage.TGlobal.C_Report_Logo;
        // The heading is a global constant shared by all sell-back prints.
        lblTitle.Text = Com.Beldador.Storage.TGlobal.NAME_BILLOFCANCEL_SELL;
        miPreview.Attributes.Add("onclick", "printview()");
        miPrintSetup.Attributes.Add("onclick", "printsetup()");
        miPrint.Attributes.Add("onclick", "print()");
        miClose.Attributes.Add("onclick", "window.close()");
    }
    
    private void Page_Load(object sender, EventArgs e) {
        // A missing id skips loading; a non-numeric id makes int.Parse throw a FormatException.
        if (Request.QueryString["id"] != null) {
            FillBillData(int.Parse(Request.QueryString["id"].ToString()));
        }
    }
    
    public BillPrint_ASCX_SellBackPrint() {
    }
}

#pragma warning restore 1591
