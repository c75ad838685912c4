/*
 * Renders a printable take-out bill for the id in the query string and pads its detail grid to a
 * fixed height with a totals row. OnInit sets the logo, title and client-side print buttons, and
 * wires the grid's selection event. Page_Load parses the id and calls FillBillData, which loads
 * the bill, its employee, department and store house, fills the header and signature fields, and
 * then reshapes the detail table before binding it. The PAGESIZE field, settable through PageSize,
 * controls how many rows the grid reaches before the totals row.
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
///BillPrint_ASCX_BillOfTakeOutPrint 的类</summary>
public class BillPrint_ASCX_BillOfTakeOutPrint : UserControlBase {
    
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
    ///txTakeoutEmpName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txTakeoutEmpName;
    
    /// <summary>
    ///txDeptName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txDeptName;
    
    /// <summary>
    ///txStoreroomName 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txStoreroomName;
    
    /// <summary>
    ///txWriteDate 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txWriteDate;
    
    /// <summary>
    ///dgList 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.DataGrid dgList;
    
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
    ///txQualityMan 控件。
    ///</summary>
    protected global::System.Web.UI.WebControls.TextBox txQualityMan;
    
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
    /// The minimum number of detail rows shown before the totals row; unlike the other bill prints
    /// this is a mutable field so PageSize can change it.
    /// </summary>
    private int PAGESIZE = 10;
    
    /// <summary>
    /// Setting this before Page_Load runs changes how many blank rows FillBillData adds; a value at
    /// or below the real row count adds none.
    /// </summary>
    public int PageSize {
        get {
            return PAGESIZE;
        }
        set {
            PAGESIZE = value;
        }
    }
    
    private void dgList_SelectedIndexChanged(object sender, EventArgs e) {
    }
    
    /// <summary>
    /// With an id of zero or less nothing is loaded. Otherwise the bill, its employee and that
    /// employee's department are looked up in turn, and the detail table is padded and totalled
    /// before binding.
    /// </summary>
    private void FillBillData(int BillID) {
        if (BillID > 0) {
            Com.Beldador.Storage.TBillOfTakeout bill = new Com.Beldador.Storage.TBillOfTakeout(BillID);
            lblOrderNo.Text = bill.NO;
            imgBarCard.Src = "../../BarCard.aspx?Card=" + bill.NO.ToString();
            Com.Beldador.Storage.TEmployee takeoutEmp = new Com.Beldador.Storage.TEmployee(bill.TakeoutEmpID);
            txWriteDate.Text = bill.TakeoutTime.ToShortDateString();
            txTakeoutEmpName.Text = takeoutEmp.Name;
            // The department comes from the take-out employee's DeptID, not from the bill itself.
            txDeptName.Text = new Com.Beldador.Storage.TDept(takeoutEmp.DeptID).GetFullName();
            txStoreroomName.Text = new Com.Beldador.Storage.TStoreHouse(bill.StoreHouseID).HouseFullName;
            txMakeBillEmp.Text = bill.WriteMan;
            txCheckMan.Text = bill.CheckMan;
            txStorer.Text = bill.Storer;
            txQualityMan.Text = bill.QualityMan;
            // GetDetail's first table is bound, and the same table object is changed below.
            // DataBind reads it only at the end, so the added rows are displayed.
            DataSet ds = bill.GetDetail();
            DataTable table = ds.Tables[0];
            dgList.DataSource = table;
            // Columns 6 and 8 are summed by parsing each cell's text, so a null cell (empty text)
            // makes double.Parse throw a FormatException.
            double totalNums = 0d;
            double totalMoney = 0d;
            for (int i = 0; i < table.Rows.Count; i++) {
                totalNums += double.Parse(table.Rows[i][6].ToString());
                totalMoney += double.Parse(table.Rows[i][8].ToString());
            }
            // The rows are padded only after the sums are taken, so the empty rows are never
            // parsed. For example, 3 detail rows with PAGESIZE 10 get 7 empty rows, giving 10
            // rows.
            if (table.Rows.Count < PAGESIZE) {
                for (int i = table.Rows.Count; i < PAGESIZE; i++) {
                    table.Rows.Add(new object[table.Columns.Count]);
                }
            }
            // The totals row carries a label in column 0 and the two sums in columns 6 and 8; all
            // other cells stay empty. It is always appended last, so 3 detail rows produce 11 rows
            // and 12 detail rows produce 13.
            object[] totalRow = new object[table.Columns.Count];
            totalRow[0] = "合计";
            totalRow[6] = totalNums;
            totalRow[8] = totalMoney;
            table.Rows.Add(totalRow);
            dgList.DataBind();
        }
    }
    
    /// <summary>
    /// Attaches the grid's SelectedIndexChanged to the empty handler above; it runs from OnInit
    /// before base.OnInit.
    /// </summary>
    private void InitializeComponent() {
        dgList.SelectedIndexChanged += new EventHandler(dgList_SelectedIndexChanged);
    }
    
    protected override void OnInit(EventArgs e) {
        InitializeComponent();
        base.OnInit(e);
        imgLogo.ImageUrl = "../../images/" + Com.Beldador.Storage.TGlobal.C_Report_Logo;
        lblTitle.Text = Com.Beldador.Storage.TGlobal.NAME_BILLOFTAKEOUT;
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
    
    public BillPrint_ASCX_BillOfTakeOutPrint() {
    }
}

#pragma warning restore 1591
