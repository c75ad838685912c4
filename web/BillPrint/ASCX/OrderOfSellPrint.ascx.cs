/*
 * Prints one sales order from the query-string "id". FillBillData loads a TOrderOfSell and fills
 * the header text boxes only when Refurbish returns 1. It then selects every column of
 * tDetailOfOrder for that order and pads the grid with blank rows up to PAGESIZE (10) before
 * binding. There is no totals row; the order total appears in txAllMoney.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using System.Data;

public class BillPrint_ASCX_OrderOfSellPrint : UserControlBase {
	#region 用户声明，自动生成
        const int PAGESIZE = 10;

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
	protected TextBox txCsrAddr;
	protected TextBox txGiveDate;
	protected DataGrid dgList;
	protected TextBox txAllMoney;
	protected TextBox txUpfrontMoney;
	protected TextBox txFactoryDeputy;
	#endregion
	protected System.Web.Profile.DefaultProfile Profile{
			get{return (System.Web.Profile.DefaultProfile)Context.Profile;}
	}
	protected System.Web.HttpApplication ApplicationInstance{
		get{return Context.ApplicationInstance;}
	}
	#region Web 窗体设计器生成的代码
	private void InitializeComponent(){
		
		this.dgList.SelectedIndexChanged += new System.EventHandler(this.dgList_SelectedIndexChanged);
	}
	#endregion

	/// <summary>
	/// Does nothing for an id of zero or below.
	/// </summary>
	private void FillBillData(int BillID)
	{
		if(BillID>0)
		{
			TOrderOfSell p=new TOrderOfSell(BillID);
			if(p.Refurbish()==1)
			{
				lblOrderNo.Text=p.OrderNO.ToString();
				imgBarCard.Src="../../BarCard.aspx?Card=" + p.OrderNO.ToString();
				txCustomerName.Text=p.CustomerName;
                
                txTel.Text = p.Tel;
				txCsrAddr.Text=p.Address;
				txBuyDate.Text=p.BuyDate.ToShortDateString();
				txGiveDate.Text=p.GiveDate.ToShortDateString();
				txUpfrontMoney.Text=p.UpfrontMoney.ToString();
				txFactoryDeputy.Text=p.FactoryDeputy.ToString();
				txAllMoney.Text=p.AllMoney.ToString();

				// Because every column is selected, the grid's column bindings rely on
				// tDetailOfOrder's column names rather than on a fixed order.
				DataSet ds=ZDClass.DBClass.dataSetQuery("select * from tDetailOfOrder where orderID="+BillID);
				dgList.DataSource=ds.Tables[0];
                // For example, 4 order lines get 6 blank rows, giving 10. With 12 lines nothing is
                // added and all 12 show.
                if (ds.Tables[0].Rows.Count < PAGESIZE)
				{
                    for (int i = ds.Tables[0].Rows.Count; i < PAGESIZE; i++)
					{
						ds.Tables[0].Rows.Add(new object[ds.Tables[0].Columns.Count]);
					}
				}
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
		lblTitle.Text=TGlobal.NAME_ORDER;
		miPreview.Attributes.Add("onclick","printview()");
		miPrintSetup.Attributes.Add("onclick","printsetup()");
		miPrint.Attributes.Add("onclick","print()");
		miClose.Attributes.Add("onclick","window.close()");
	}
	private void Page_Load(object sender, System.EventArgs e){
		// With no id the controls keep their defaults. A non-integer id makes int.Parse throw.
		if(Request.QueryString["id"]!=null)
		{
			FillBillData(int.Parse(Request.QueryString["id"].ToString()));
		}
	}

	#region 事件处理

	private void dgList_SelectedIndexChanged(object sender, System.EventArgs e)
	{
	}

	#endregion


}
