/*
 * Prints one stock-in bill from the query-string "id". FillBillData loads a TBillOfPutin without a
 * Refurbish check. It resolves the employee, department and storehouse names, reads the detail
 * rows from GetDetail and sums columns 6 and 8. It then pads the grid to PageSize rows and appends
 * a totals row holding those sums. Because PageSize can be set, a host can change the padding
 * height before Page_Load runs.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using System.Data;

public class BillPrint_ASCX_BillOfPutinPrint : UserControlBase {
	#region 用户声明，自动生成
        /// <summary>
        /// The padding height, 16 by default and changeable through PageSize.
        /// </summary>
        private int PAGESIZE = 16;

        public int PageSize
        {
            get { return PAGESIZE; }
            set { PAGESIZE = value; }
        }

	protected Label lblCaption;
	protected xImageButton.MouseImage miPreview;
	protected xImageButton.MouseImage miPrintSetup;
	protected xImageButton.MouseImage miPrint;
	protected xImageButton.MouseImage miClose;
	protected Image imgLogo;
	protected Label lblTitle;
	protected Label lblOrderNo;
	protected HtmlImage imgBarCard;
	protected TextBox txPutinEmpName;
	protected TextBox txDeptName;
	protected TextBox txStoreroomName;
	protected TextBox txWriteDate;
	protected DataGrid dgList;
	protected TextBox txMakeBillEmp;
	protected TextBox txCheckMan;
	protected TextBox txStorer;
	protected TextBox txQualityMan;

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

	private void FillBillData(int BillID)
	{
		if(BillID>0)
		{
			TBillOfPutin p=new TBillOfPutin(BillID);
			lblOrderNo.Text=p.NO;
			imgBarCard.Src="../../BarCard.aspx?Card=" + p.NO.ToString();
			// The department shown is the department of the stock-in employee, taken from
			// emp.DeptID, not a field of the bill.
			TEmployee emp=new TEmployee(p.PutinEmpID);
			txWriteDate.Text=p.PutinTime.ToShortDateString();
			txPutinEmpName.Text=emp.Name;
			txDeptName.Text=new TDept(emp.DeptID).GetFullName();
			txStoreroomName.Text=new TStoreHouse(p.StoreHouseID).HouseFullName;
			txMakeBillEmp.Text=p.WriteMan;
			txCheckMan.Text=p.CheckMan;
			txStorer.Text=p.Storer;
			txQualityMan.Text=p.QualityMan;
			DataSet ds=p.GetDetail();
			dgList.DataSource=ds.Tables[0];
			double allmoney=0,realmoney=0;
			// The sums run before padding is added. Padded rows hold DBNull, whose ToString is "",
			// and double.Parse would throw on it. For example, detail rows with 100 and 50 in
			// column 6 give allmoney = 150. A real detail row with an empty cell in column 6 or 8
			// also throws.
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
                allmoney += double.Parse(ds.Tables[0].Rows[i][6].ToString());
				realmoney+=double.Parse(ds.Tables[0].Rows[i][8].ToString());
			}
			// With PageSize 16 and 5 detail rows, 11 blank rows are added, giving 16 plus the
			// totals row, 17 in all.
			if(ds.Tables[0].Rows.Count< PAGESIZE)
			{
                for (int i = ds.Tables[0].Rows.Count; i < PAGESIZE; i++)
				{
					ds.Tables[0].Rows.Add(new object[ds.Tables[0].Columns.Count]);
				}
			}
			// The totals row takes the computed sums in columns 6 and 8. Column 7 stays empty,
			// unlike the purchase bill.
			object[] row=new object[ds.Tables[0].Columns.Count];
			row[0]="合计";
            row[6] = allmoney;
            row[8] = realmoney;
			ds.Tables[0].Rows.Add(row);
			
			dgList.DataBind();
		}
	}
	protected override void OnInit(EventArgs e){
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		
        base.OnInit(e);
		imgLogo.ImageUrl="../../images/" + TGlobal.C_Report_Logo;
		lblTitle.Text=TGlobal.NAME_BILLOFPUTIN;
		miPreview.Attributes.Add("onclick","printview()");
		miPrintSetup.Attributes.Add("onclick","printsetup()");
		miPrint.Attributes.Add("onclick","print()");
		miClose.Attributes.Add("onclick","window.close()");
	}
	private void Page_Load(object sender, System.EventArgs e){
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
