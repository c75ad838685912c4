/*
 * Renders a printable stock-check bill. When the query string carries an id, Page_Load parses it
 * and FillBillData loads the bill with its checking employee, department and storehouse into the
 * header boxes, then binds the detail rows to the grid. OnInit first sets the logo, a default
 * title and the client-side click scripts of the buttons; a loaded bill then replaces that title.
 */
using Com.Beldador.Storage;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public class BillPrint_ASCX_StoreRoomCheck : UserControlBase
{
	private const int PAGESIZE = 10;

	protected Label lblCaption;
	protected xImageButton.MouseImage miPreview;
	protected xImageButton.MouseImage miPrintSetup;
	protected xImageButton.MouseImage miPrint;
	protected xImageButton.MouseImage miClose;
	protected Image imgLogo;
	protected Label lblTitle;
	protected Label lblBillNO;
	protected HtmlImage imgBarCard;
	protected TextBox txCheckEmpName;
	protected TextBox txDeptName;
	protected TextBox txStoreroomName;
	protected TextBox txCheckDate;
	protected DataGrid dgList;
	protected TextBox txMakeBillEmp;
	protected TextBox txCheckMan;
	protected TextBox txStorer;

	private void FillBillData(int BillID)
	{
		// 如果指定了单据id，则显示单据明细
		if (BillID > 0)
		{
			TCheck bill = new TCheck(BillID);
			lblTitle.Text = bill.Title;
			lblBillNO.Text = bill.NO;
			imgBarCard.Src = "../../BarCard.aspx?Card=" + bill.NO.ToString();

			TEmployee emp = new TEmployee(bill.CheckEmpID);
			txCheckEmpName.Text = emp.Name;
			TDept dept = new TDept(emp.DeptID);
			txDeptName.Text = dept.GetFullName();

			TStoreHouse houes = new TStoreHouse(bill.StoreHouseID);
			txStoreroomName.Text = houes.HouseFullName;
			txCheckDate.Text = bill.CheckTime.Date.ToShortDateString();

			txMakeBillEmp.Text = bill.WriteMan;
			txCheckMan.Text = bill.AuditingMan;
			txStorer.Text = bill.Storer;

			DataSet ds = bill.GetDetail();
			dgList.DataSource = ds.Tables[0];
			// The four columns are summed before the padding below, so the blank rows, whose cells
			// are all null, never reach double.Parse.
			double totalcurr = 0, totalfactcheck = 0, totalloss = 0, totalmoney = 0;
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				totalcurr += double.Parse(ds.Tables[0].Rows[i]["CurstoreNums"].ToString());
				totalfactcheck += double.Parse(ds.Tables[0].Rows[i]["FactCheckNums"].ToString());
				totalloss += double.Parse(ds.Tables[0].Rows[i]["DisNums"].ToString());
				totalmoney += double.Parse(ds.Tables[0].Rows[i]["DisMoney"].ToString());
			}
			// Pads the grid to 24 rows so the printed form keeps a fixed height. For example, 5
			// detail rows get 19 blank rows, and the totals row then makes 25; with 24 or more
			// rows nothing is added.
			if (ds.Tables[0].Rows.Count < 24)
			{
				for (int i = ds.Tables[0].Rows.Count; i < 24; i++)
				{
					ds.Tables[0].Rows.Add(new object[ds.Tables[0].Columns.Count]);
				}
			}
			// The sums go into column positions 6, 7, 8 and 10, so they depend on the column order
			// returned by GetDetail; the other cells stay empty.
			object[] totalrow = new object[ds.Tables[0].Columns.Count];
			totalrow[0] = "合计";
			totalrow[6] = totalcurr.ToString();
			totalrow[7] = totalfactcheck.ToString();
			totalrow[8] = totalloss.ToString();
			totalrow[10] = totalmoney.ToString();
			ds.Tables[0].Rows.Add(totalrow);
			dgList.DataBind();
		}
	}


	#region Web 窗体设计器生成的代码
	override protected void OnInit(System.EventArgs e)
	{
		InitializeComponent();
		base.OnInit(e);
		imgLogo.ImageUrl = "../../images/" + TGlobal.C_Report_Logo;
		lblTitle.Text = TGlobal.NAME_CHECKTABLE;
		miPreview.Attributes.Add("onclick", "printview()");
		miPrintSetup.Attributes.Add("onclick", "printsetup()");
		miPrint.Attributes.Add("onclick", "print()");
		miClose.Attributes.Add("onclick", "window.close()");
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
		// A non-numeric id makes int.Parse throw, and an id of zero or less leaves the form
		// unfilled.
		if (Request.QueryString["id"] != null)
			FillBillData(int.Parse(Request.QueryString["id"].ToString()));
	}

}
