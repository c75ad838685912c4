/*
 * Lets a user pick one line of an approved outbound bill and hand it back to the page that opened
 * this window. KDataGrid1 lists bills with Status=1, ten per page. Clicking a row puts that bill's
 * ID into the hidden txID and submits the form, and Page_Load then binds the bill's detail lines
 * into KDataGrid2. Each detail line gets a radio button whose onclick sets window.returnValue to a
 * pipe-delimited string and closes the window. A search sets ViewState "Searched", so later page
 * changes rerun the filtered query instead of the plain listing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;
using ZDClass;

public class Aspx_SelectBillOfTakeout : PageBase
{
	/// <summary>
	/// One Database instance serves every query this page makes during a request.
	/// </summary>
	private Database db = new Database();
	protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
	/// <summary>
	/// Written by the client-side row click in KDataGrid1_ItemDataBound and posted back, so the
	/// chosen bill survives the submit.
	/// </summary>
	protected System.Web.UI.HtmlControls.HtmlInputHidden txID;
	protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
	protected IXRIRA.WebComponents.kDataGrid KDataGrid2;
	protected System.Web.UI.WebControls.ImageButton btnOk;
	protected System.Web.UI.WebControls.TextBox txNO;
	protected System.Web.UI.WebControls.DropDownList ddlGoodType;
	protected System.Web.UI.WebControls.DropDownList ddlOutType;
	protected System.Web.UI.WebControls.ImageButton btnSearch;
	protected IXRIRA.WebComponents.kProcPage KProcPage1;
	protected System.Web.UI.HtmlControls.HtmlForm Form1;

	private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// radID is posted only when a radio is checked. With none checked, a message is shown and
		// the detail grid is bound again so it stays filled.
		if (Request.Form["radID"] == null)
		{
			Tools.ShowMessage(KPopupWin1, "提示", "请选择某个明细！", 300, 200);
			this.DataGridBind(txID.Value);
		}
	}
	private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// The paging handler passes a null e so the page index it just set is kept; a real button
		// click starts again at page 1.
		if (e != null) KProcPage1.CurrentPageIndex = 1;
		string strWhere = "";
		if (txNO.Text != "")
		{
			// Single quotes are doubled by SqlText. For example, txNO "A'1" becomes "and BillNO =
			// 'A''1'". The base query ends with a space, so the missing leading space here still
			// yields valid SQL.
			strWhere = strWhere + "and BillNO = '" + SqlText(txNO.Text) + "'";
		}

		if (ddlGoodType.SelectedValue != "")
		{
			// Dropdown text maps to stored codes 0, 1 and 2. Any other non-empty value adds no
			// goods-type filter.
			if (ddlGoodType.SelectedValue == "原材料")
			{
				strWhere += " and GoodsType=0";
			}
			else if (ddlGoodType.SelectedValue == "半成品")
			{
				strWhere += " and GoodsType=1";
			}
			else if (ddlGoodType.SelectedValue == "产品")
			{
				strWhere += " and GoodsType=2";
			}
		}

		if (ddlOutType.SelectedValue != "")
		{
			if (ddlOutType.SelectedValue == "正常出库")
			{
				strWhere += " and TakeoutType=0";
			}
			else if (ddlOutType.SelectedValue == "退货出库")
			{
				strWhere += " and TakeoutType=1";
			}
			else if (ddlOutType.SelectedValue == "盘亏出库")
			{
				strWhere += " and TakeoutType=2";
			}
			else if (ddlOutType.SelectedValue == "领料出库")
			{
				strWhere += " and TakeoutType=3";
			}
		}

		int pageCount = 1;
		// BillOfTakeoutID<>0 gives a fixed first condition, so every "and" fragment in strWhere
		// can simply be appended.
		string strTakeout = "select * from tBillOfTakeout where BillOfTakeoutID<>0 and Status=1 " + strWhere;
		// Makes KProcPage1_PageIndexChanged rerun this filtered search on later page changes.
		ViewState["Searched"] = true;

		// ProcPages returns one page of 10 rows ordered by BillOfTakeoutID and writes the total
		// page count back through pageCount.
		this.KProcPage1.ConnDs = db.ProcPages(strTakeout, "BillOfTakeoutID", "",
			KProcPage1.CurrentPageIndex,
			10,
			ref pageCount);
		this.KProcPage1.Pages = pageCount;
		this.KProcPage1.ControlToPaginate = "KDataGrid1";
		this.KProcPage1.BindPager();
	}

	private void DataGridBind(string id)
	{
		// SqlNumber turns a non-numeric id into NULL, and "= NULL" matches no rows, so the grid
		// comes out empty rather than failing.
		KDataGrid2.ConnDs = db.SelectDataBase("SELECT DetailID,BillOfTakeoutID,GoodsID,(select GoodsCode from tGoods where GoodsID = A.GoodsID)as GoodsCode,Model,Spec,pNo,OutNums,UnitName,GoodsType,TakeoutType FROM tDetailOfTakeout A WHERE BillOfTakeoutID=" + SqlNumber(id) + "");
		KDataGrid2.BindGrid();
	}

	private string GetDetail(string detailID)
	{
		string detail = "";
		DataTable dt = new DataTable();
		// Only the first matching row is read, and the goods code and name are then looked up in
		// tGoods by that row's GoodsID.
		dt = db.SelectDataBase("select * from tDetailOfTakeout where DetailID=" + detailID + "").Tables[0];
		string goodsCode = GetGoodsCode(dt.Rows[0]["GoodsID"].ToString());
		string goodsname = GetGoodsName(dt.Rows[0]["GoodsID"].ToString());
		// The receiver depends on field positions. In order they are: txID, goods name, DetailID,
		// BillOfTakeoutID, GoodsID, goods code, Model, Spec, pNo (twice), OutNums, UnitName and
		// GoodsType, which is 13 fields.
		detail = txID.Value + "|" + goodsname + "|" + dt.Rows[0]["DetailID"] + "|" + dt.Rows[0]["BillOfTakeoutID"] + "|" + dt.Rows[0]["GoodsID"] + "|" + goodsCode + "|" + dt.Rows[0]["Model"] + "|" + dt.Rows[0]["Spec"] + "|" + dt.Rows[0]["pNo"] + "|" + dt.Rows[0]["pNo"] + "|" + dt.Rows[0]["OutNums"] + "|" + dt.Rows[0]["UnitName"] + "|" + dt.Rows[0]["GoodsType"] + "";
		// Backslashes are escaped first so the backslashes added by later replacements are not
		// doubled. Quotes, & and < become \x escapes so the script fits both the single-quoted
		// HTML attribute and the double-quoted JavaScript string; for example, O'Neil becomes
		// O\x27Neil.
		return "window.returnValue=\"" + detail.Replace("\\", "\\\\").Replace("'", "\\x27").Replace("\"", "\\x22").Replace("&", "\\x26").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n") + "\";window.close();";
	}

	private string GetGoodsCode(string GoodsID)
	{
		DataView dv = new DataView(db.SelectDataBase("select GoodsCode from tGoods where GoodsID=" + GoodsID + "").Tables[0]);
		return dv[0]["GoodsCode"].ToString();
	}

	private string GetGoodsName(string GoodsID)
	{
		DataView dv = new DataView(db.SelectDataBase("select GoodsName from tGoods where GoodsID=" + GoodsID + "").Tables[0]);
		return dv[0]["GoodsName"].ToString();
	}

	private void Page_Load(object sender, System.EventArgs e)
	{
		// On the first request, KDataGrid1 shows page 1 of all approved bills, and the detail grid
		// is bound with "0" as its initial state.
		if (!IsPostBack)
		{
			KProcPage1.CurrentPageIndex = 1;
			this.PageBind();
			this.DataGridBind("0");//初始化表格
		}
		// Runs on postbacks too, so after a row click the detail grid shows the bill whose ID the
		// client wrote into txID.
		if (txID.Value != "")
		{
			DataGridBind(txID.Value);
		}
	}

	#region Web Form 设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		base.OnInit(e);
	}

	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{
		this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
		this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.KProcPage1.PageIndexChanged += new kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
		this.KDataGrid2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid2_ItemDataBound);

	}
	#endregion

	#region DataGrid绑定
	private void PageBind()
	{
		int pageCount = 1;
		// This is the unfiltered listing, used until a search has been made.
		string strTakeout = "select * from tBillOfTakeout where Status=1";

		this.KProcPage1.ConnDs = db.ProcPages(strTakeout, "BillOfTakeoutID", "",
			KProcPage1.CurrentPageIndex,
			10,
			ref pageCount);
		this.KProcPage1.Pages = pageCount;
		this.KProcPage1.ControlToPaginate = "KDataGrid1";
		this.KProcPage1.BindPager();
	}

	private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		// Cell positions follow the grid's column layout: 0 is the row id, 1 the bill ID, 7 the
		// goods type, 9 the takeout type and 11 the status.
		string id = e.Item.Cells[0].Text;
		string billID = e.Item.Cells[1].Text;
		string Goodstype = e.Item.Cells[7].Text;
		string outtype = e.Item.Cells[9].Text;
		string status = e.Item.Cells[11].Text;


		// ItemIndex is -1 for header and footer rows, and an empty cell renders as "&nbsp;", so
		// only real data rows are decorated.
		if (e.Item.ItemIndex != -1 && id != "&nbsp;")
		{
			Label labGoodsType = (Label)e.Item.FindControl("labGoodsType");
			Label labOutType = (Label)e.Item.FindControl("labOutType");
			Label labStatus = (Label)e.Item.FindControl("labStatus");
			// Codes other than 0, 1 and 2 leave the label unchanged.
			switch (Goodstype)
			{
				case "0":
					labGoodsType.Text = "原材料";
					labGoodsType.ForeColor = System.Drawing.Color.Gray;
					break;
				case "1":
					labGoodsType.Text = "半成品";
					labGoodsType.ForeColor = System.Drawing.Color.Blue;
					break;
				case "2":
					labGoodsType.Text = "产品";
					labGoodsType.ForeColor = System.Drawing.Color.Green;
					break;
	
			}

			if (outtype == "0")
			{
				labOutType.Text = "正常出库";
				labOutType.ForeColor = System.Drawing.Color.Black;
			}
			else if (outtype == "1")
			{
				labOutType.Text = "退货出库";
				labOutType.ForeColor = System.Drawing.Color.Blue;
			}
			else if (outtype == "2")
			{
				labOutType.Text = "盘亏出库";
				labOutType.ForeColor = System.Drawing.Color.Red;
			}
			else if (outtype == "3")
			{
				labOutType.Text = "领料出库";
				labOutType.ForeColor = System.Drawing.Color.Green;
			}

			if (status == "0")
			{
				labStatus.Text = "未审核";
				labStatus.ForeColor = System.Drawing.Color.Red;
			}
			else if (status == "1")
			{
				labStatus.Text = "已审核";
				labStatus.ForeColor = System.Drawing.Color.Blue;
			}

			// Clicking a row writes its bill ID into txID and submits the form, and Page_Load then
			// binds that bill's details.
			e.Item.Attributes.Add("onClick", "document.all.txID.value = '" + billID + "';" + "OnGridFoucsClick( this );" + "document.forms[0].submit();"); //当焦点移动到某行
		}
	}

	private void KDataGrid2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		// Cell 1 holds DetailID, which becomes the radio value and the key for GetDetail.
		string id = e.Item.Cells[1].Text;
		if (e.Item.ItemIndex != -1 && id != "&nbsp;")
		{
			Label lbchoice = (Label)e.Item.FindControl("lbchoice");
			// GetDetail runs three queries for every bound row, building the return string before
			// any radio is clicked.
			lbchoice.Text = "<input type='radio' name='radID' value='" + id + "' onclick='" + GetDetail(id) + "'>";
		}
	}
	#endregion

	#region DataGrid绑定翻页
	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		KProcPage1.CurrentPageIndex = e.NewPageIndex;
		// The page index is set first so the chosen rebind uses it. btnSearch_Click is given a
		// null e so it does not reset the index to page 1.
		if (ViewState["Searched"] != null)
		{
			btnSearch_Click(sender, null);
		}
		else
		{
			PageBind();
		}
	}
	#endregion

	private static string SqlText(string value)
	{
		// Doubling single quotes keeps text inside a quoted SQL literal, and null becomes an empty
		// string.
		return value == null ? "" : value.Replace("'", "''");
	}

	private static string SqlNumber(string value)
	{
		long number;
		// For example, "42" stays "42", while "" or "4a" becomes "NULL".
		return long.TryParse(value, out number) ? number.ToString() : "NULL";
	}
}
