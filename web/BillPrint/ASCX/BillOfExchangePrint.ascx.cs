/*
 * Renders a printable exchange bill for the bill id given in the query string. OnInit sets the
 * logo, the title and the client-side print, preview, setup and close handlers. Page_Load then
 * passes the parsed id to FillBillData, which loads the bill, fills the header fields and a
 * barcode image, and binds the exchange detail lines to DgBillList. No postback handling is
 * present, so every request rebuilds the page from the id.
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
///BillPrint_ASCX_BillOfExchangePrint 的类</summary>
public class BillPrint_ASCX_BillOfExchangePrint : UserControlBase {
    
    private const int PAGESIZE = 10;
    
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
    ///lbBillNO 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.Label lbBillNO;
    
    /// <summary>
    ///imgBarCard 控件。
    ///</summary>
    protected global::System.Web.UI.HtmlControls.HtmlImage imgBarCard;
    
    /// <summary>
    ///txExchangeEmpName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txExchangeEmpName;
    
    /// <summary>
    ///txFromStoreHouseName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txFromStoreHouseName;
    
    /// <summary>
    ///txToStoreHouseName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txToStoreHouseName;
    
    /// <summary>
    ///txCheckDate 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txCheckDate;
    
    /// <summary>
    ///DgBillList 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.DataGrid DgBillList;
    
    /// <summary>
    ///txMakeBillEmp 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txMakeBillEmp;
    
    /// <summary>
    ///txCheckMan 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txCheckMan;
    
    /// <summary>
    ///txStorer 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txStorer;
    
    /// <summary>
    ///Profile 属性。
    ///</summary>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        // Casts the request's profile to DefaultProfile; the new modifier hides the inherited
        // Profile member so this typed version is used in the control.
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance 属性。
    ///</summary>
    protected System.Web.HttpApplication ApplicationInstance {
        // Returns the HttpApplication that is handling the current request, taken from the
        // control's HttpContext.
        get {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion
    
    /// <summary>
    /// Fills every field of the printed bill from the database; with an id of zero or less nothing
    /// is loaded and all fields keep their markup values.
    /// </summary>
    private void FillBillData(int BillID) {
        if (BillID > 0) {
            // Constructing the bill with its id supplies the number, employee and store house ids,
            // check time and names read below.
            Com.Beldador.Storage.TBillOfExchange bill = new Com.Beldador.Storage.TBillOfExchange(BillID);
            lbBillNO.Text = bill.NO;
            // The barcode image is drawn by BarCard.aspx from the bill number, relative to this
            // control's folder two levels up.
            imgBarCard.Src = "../../BarCard.aspx?Card=" + bill.NO;
            // The exchange employee and both store houses are separate lookups by the ids held on
            // the bill, so one bill print makes several database reads.
            Com.Beldador.Storage.TEmployee exchangeEmp = new Com.Beldador.Storage.TEmployee(bill.ExchangeEmpID);
            txExchangeEmpName.Text = exchangeEmp.Name;
            Com.Beldador.Storage.TStoreHouse fromHouse = new Com.Beldador.Storage.TStoreHouse(bill.FromStoreHouseID);
            txFromStoreHouseName.Text = fromHouse.HouseFullName;
            Com.Beldador.Storage.TStoreHouse toHouse = new Com.Beldador.Storage.TStoreHouse(bill.ToStoreHouseID);
            txToStoreHouseName.Text = toHouse.HouseFullName;
            // Takes the date part of the check time and formats it with the server culture's short
            // date pattern.
            txCheckDate.Text = bill.CheckTime.Date.ToShortDateString();
            txMakeBillEmp.Text = bill.WriteMan;
            txCheckMan.Text = bill.CheckMan;
            // Each detail row is joined to tGoods for code and name. UnitID and procType are fixed
            // constants, and CurStoreNums comes from the database function named by
            // GetDBFuncFullName, called per goods with the source store house id. ExchangeNums and
            // AllMoney are aliased to Nums and SubMoney.
            string sql = "select d.GoodsID,g.GoodsCode,g.GoodsName,d.Model,d.Spec,d.Color,0 as UnitID,d.UnitName,'套件' as procType,"
                + Com.Beldador.Storage.TGlobal.GetDBFuncFullName("fnGetGoodsStoreNums")
                + "(g.GoodsID," + bill.FromStoreHouseID.ToString()
                + ") CurStoreNums,d.ExchangeNums as Nums,d.Price,d.AllMoney as SubMoney,d.Memo,d.BatchNO from tDetailOfExchange d,tGoods g where BillOfExchangeID = "
                + BillID + " and d.GoodsID = g.GoodsID";
            DataSet ds = ZDClass.DBClass.dataSetQuery(sql);
            // A DataGrid bound to a DataSet with no DataMember shows the set's first table.
            DgBillList.DataSource = ds;
            DgBillList.DataBind();
        }
    }
    
    private void InitializeComponent() {
    }
    
    /// <summary>
    /// InitializeComponent runs before base.OnInit, and the remaining setup only touches controls
    /// and static values, so it does not depend on query data.
    /// </summary>
    protected override void OnInit(EventArgs e) {
        InitializeComponent();
        base.OnInit(e);
        imgLogo.ImageUrl = "../../images/" + Com.Beldador.Storage.TGlobal.C_Report_Logo;
        lblTitle.Text = Com.Beldador.Storage.TGlobal.NAME_BILLOFEXCHANGE;
        // These attributes call client-side script functions that the hosting page must define;
        // without a trailing return false, the elements keep their default click behaviour.
        miPreview.Attributes.Add("onclick", "printview()");
        miPrintSetup.Attributes.Add("onclick", "printsetup()");
        miPrint.Attributes.Add("onclick", "print()");
        miClose.Attributes.Add("onclick", "window.close()");
    }
    
    private void Page_Load(object sender, EventArgs e) {
        // A missing id skips loading entirely; a present but non-numeric id makes int.Parse throw
        // a FormatException.
        if (Request.QueryString["id"] != null) {
            FillBillData(int.Parse(Request.QueryString["id"].ToString()));
        }
    }
    
    public BillPrint_ASCX_BillOfExchangePrint() {
    }
}

#pragma warning restore 1591
