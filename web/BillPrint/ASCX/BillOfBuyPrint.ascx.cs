/*
 * Prints one purchase bill. Page_Load takes the numeric "id" from the query string and passes it
 * to FillBillData. FillBillData loads a TBillOfBuy, copies its header fields into the text boxes
 * and queries the bill's detail lines from tDetailOfBuy. It pads the grid with blank rows to a
 * fixed height, appends a totals row built from the bill's own amounts, and binds the grid. OnInit
 * runs before Page_Load and sets the logo, the title and the browser-side click scripts of the
 * four toolbar buttons.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using System.Data;

public class BillPrint_ASCX_BillOfBuyPrint : UserControlBase {
	#region 用户声明，自动生成
        const int PAGESIZE = 16;

	protected Label lblCaption;
	protected xImageButton.MouseImage miPreview;
	protected xImageButton.MouseImage miPrintSetup;
	protected xImageButton.MouseImage miPrint;
	protected xImageButton.MouseImage miClose;
	protected Image imgLogo;
	protected Label lblTitle;
	protected Label lblOrderNo;
	protected HtmlImage imgBarCard;
	protected TextBox txCustomerName;
	protected TextBox txTel;
	protected TextBox txBuyDate;
	protected TextBox txBuyer;
	protected TextBox txDept;
	protected TextBox txApplyer;
	protected TextBox txAppleDate;
	protected TextBox txCsrAddr;
	protected DataGrid dgList;
	protected TextBox txUpfrontMoney;
	protected TextBox txGatheringType;
	protected TextBox txPayouter;
	protected TextBox txCheckMan;
	protected TextBox txMakeBillMan;
	protected TextBox txStoreMan;
	protected TextBox txQualityMan;
	protected TextBox txMemo;

	#endregion
	protected System.Web.Profile.DefaultProfile Profile{
			get{return (System.Web.Profile.DefaultProfile)Context.Profile;}
	}
	protected System.Web.HttpApplication ApplicationInstance{
		get{return Context.ApplicationInstance;}
	}
	#region Web 窗体设计器生成的代码
	private void InitializeComponent(){
		
	}
	#endregion

	/// <summary>
	/// Does nothing for an id of zero or below. The controls are filled only when Refurbish returns
	/// 1; any other result leaves them at their markup defaults.
	/// </summary>
	private void FillBillData(int BillID)
	{
		if(BillID>0)
		{
			TBillOfBuy p=new TBillOfBuy(BillID);
			if(p.Refurbish()==1)
			{
				lblOrderNo.Text=p.BillNO.ToString();
				// The barcode is an image produced by the BarCard.aspx page, with the bill number
				// passed as the Card query value.
				imgBarCard.Src="../../BarCard.aspx?Card=" + p.BillNO.ToString();
				txCustomerName.Text=p.CustomerName;
                txTel.Text = p.Tel;
				txCsrAddr.Text=p.Address;
				txBuyDate.Text=p.BuyDate.ToShortDateString();
				txUpfrontMoney.Text=p.UpfrontMoney.ToString();

                // An empty BuyerID skips the name lookup, so the text box keeps its markup value.
                if (p.BuyerID != "")
                {
                    txBuyer.Text = p.GetEmpName(p.BuyerID);
                }
                if (p.DeptID != "")
				{
                    // DeptID is held as a string and parsed with int.Parse, so a non-numeric value
                    // throws a FormatException here.
                    txDept.Text = p.GetDeptName(int.Parse(p.DeptID));
				}
                txApplyer.Text = p.ApplyPerson;
                txAppleDate.Text = p.ApplyTime;
				if(p.GatheringTypeID!="")
				{
					// The collection type works like the department: an empty ID skips it, and
					// otherwise the displayed text is the DataValue of the loaded TGathType.
					TGathType gathtype=new TGathType(int.Parse(p.GatheringTypeID));
					txGatheringType.Text=gathtype.DataValue;
				}
				txBuyDate.Text=p.BuyDate.ToShortDateString();
				txMakeBillMan.Text=p.WriteMan;
				txCheckMan.Text=p.CheckMan;
				txPayouter.Text=p.Payouter;
				txStoreMan.Text=p.StoreMan;
				txQualityMan.Text=p.QualityMan;
				txMemo.Text=p.Memo;
				// The column order matters, because the totals row below writes by index: 6 is
				// SubMoney, 7 is Rate and 8 is FactMoney.
				DataSet ds=ZDClass.DBClass.dataSetQuery("select GoodsCode,GoodsName,Color,UnitName,Nums,Price,SubMoney,Rate,FactMoney,Memo from tDetailOfBuy where BillOfBuyID="+BillID);
				dgList.DataSource=ds.Tables[0];
				// Pads to 20 rows. For example, 3 detail rows get 17 blank rows, giving 20 plus
				// the totals row, 21 in all. With 25 detail rows nothing is added, so there are 26
				// rows.
				if(ds.Tables[0].Rows.Count<20)
				{
					for(int i=ds.Tables[0].Rows.Count;i<20;i++)
					{
						// Each blank row is an array of nulls sized to the column count, so every
						// cell becomes DBNull and renders empty.
						ds.Tables[0].Rows.Add(new object[ds.Tables[0].Columns.Count]);
					}
				}

                // The totals row is added after the padding, so it is always the last grid row.
                // Columns 6, 7 and 8 take the bill-level AllMoney, Discount and FactAllMoney
                // rather than sums of the detail rows.
                object[] row = new object[ds.Tables[0].Columns.Count];
                row[0] = "合计";
                row[6] = p.AllMoney;
                row[7] = p.Discount;
                row[8] = p.FactAllMoney;
                ds.Tables[0].Rows.Add(row);
				// DataSource references the same table, so binding after the rows are added shows
				// both the padding and the totals row.
				dgList.DataBind();
			}
		}
	}
	protected override void OnInit(EventArgs e){
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		
        base.OnInit(e);
		imgLogo.ImageUrl="../../images/" + TGlobal.C_Report_Logo;
		lblTitle.Text=TGlobal.NAME_BILLOFBUY;
		// These attributes only render onclick script into the markup, so each click runs in the
		// browser and does no server work here.
		miPreview.Attributes.Add("onclick","printview()");
		miPrintSetup.Attributes.Add("onclick","printsetup()");
		miPrint.Attributes.Add("onclick","print()");
		miClose.Attributes.Add("onclick","window.close()");
	}
	private void Page_Load(object sender, System.EventArgs e){
		// With no id, no bill is loaded. A non-integer id makes int.Parse throw.
		if(Request.QueryString["id"]!=null)
		{
			FillBillData(int.Parse(Request.QueryString["id"].ToString()));
		}
	}
}
