using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
/// 按供应商退货单（/BuyBack/BuyBackMaster.aspx?ProcType=0[&amp;ID=单据ID]，原料），由 BuyBackList、SelectBuyBack 打开：
/// 供应商、退货货品（经 ../Buy/ASCX/SelectOnlyPro.aspx 选择）、数量、单价、金额、原因；保存、审核（写退款记录）、删除、打印。
/// 明细保存在 ViewState["tmpProDataSet"]（TtmpBuyBackProTable 的临时表，最后一行为合计行）。
/// </summary>
public class BuyBack_BuyBackMaster : PageBase
{
	private const int RIGHT_MODULE = 13002;

	protected Label lblCaption;
	protected Label lblGoodsType;
	protected Label lblStatus;
	protected TextBox txBillNo;
	protected DropDownList ddlCustomer;
	protected TextBox txLinkMan;
	protected TextBox txTel;
	protected TextBox txMobile;
	protected TextBox txAddress;
	protected CustomControls.DatePicker dpBackDate;
	protected DropDownList ddlGatherType;
	protected TextBox txMemo;
	protected TextBox txStatus;
	protected TextBox txBillID;
	protected HtmlInputHidden txProList;
	protected HtmlInputHidden txReturn;
	protected ImageButton btnAddPro;
	protected DataGrid DgBillList;
	protected Label lblAllMoney;
	protected Label LblMakeMan;
	protected Label LblCheckMan;
	protected xImageButton.MouseImage miSave;
	protected xImageButton.MouseImage miCheck;
	protected xImageButton.MouseImage miDelete;
	protected xImageButton.MouseImage miPrint;
	protected xImageButton.MouseImage miClose;
	protected HtmlForm Form1;

	/// <summary>
	/// 货品类型：0 原料，3 配件
	/// </summary>
	protected int ProcType
	{
		get
		{
			int type;
			return int.TryParse(Request.QueryString["ProcType"], out type) ? type : 0;
		}
	}

	private DataSet TmpDataSet
	{
		get
		{
			if (ViewState["tmpProDataSet"] == null)
				ViewState["tmpProDataSet"] = new DataSet();
			return (DataSet)ViewState["tmpProDataSet"];
		}
	}

	private int BillID
	{
		get
		{
			int id;
			return int.TryParse(txBillID.Text, out id) ? id : 0;
		}
	}

	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		InitializeComponent();
		base.OnInit(e);
		ddlCustomer.AutoPostBack = true;
	}

	private void InitializeComponent()
	{
		this.Load += new EventHandler(this.Page_Load);
		this.miSave.Click += new ImageClickEventHandler(this.miSave_Click);
		this.miCheck.Click += new ImageClickEventHandler(this.miCheck_Click);
		this.miDelete.Click += new ImageClickEventHandler(this.miDelete_Click);
		this.ddlCustomer.SelectedIndexChanged += new EventHandler(this.ddlCustomer_SelectedIndexChanged);
		this.DgBillList.ItemDataBound += new DataGridItemEventHandler(this.DgBillList_ItemDataBound);
		this.DgBillList.DeleteCommand += new DataGridCommandEventHandler(this.DgBillList_DeleteCommand);
	}
	#endregion

	private void Page_Load(object sender, EventArgs e)
	{
		if (!TGlobal.CheckRight(this, RIGHT_MODULE, "Q", ""))
		{
			miSave.Visible = miCheck.Visible = miDelete.Visible = false;
			return;
		}
		miClose.Attributes["onclick"] = "window.returnValue=document.all." + txReturn.ClientID + ".value;self.close();return false;";
		if (!IsPostBack)
		{
			BindLists();
			lblCaption.Text = TGlobal.NAME_BILLOFCANCEL_BUY;
			lblGoodsType.Text = "[退货货品]：" + TGlobal.GoodsTypeName(ProcType);
			int id;
			if (int.TryParse(Request.QueryString["ID"], out id) && id > 0)
			{
				txBillID.Text = id.ToString();
				GetBillMainInfo(id);
				new TDetailOfBuyBack().GetProDetailList(id, TmpDataSet);
			}
			else
			{
				txBillID.Text = "0";
				txStatus.Text = "0";
				txBillNo.Text = new TBuyBack().GetNewNo(Session["EmpID"].ToString());
				dpBackDate.Date = DateTime.Today;
				LblMakeMan.Text = Convert.ToString(Session["EmpName"]);
				lblStatus.Text = "未审核";
			}
		}
		else if (TmpDataSet.Tables.Count > 0 && DgBillList.Items.Count > 0 && DgBillList.Items.Count == TmpDataSet.Tables[0].Rows.Count)
		{
			// 取回网格中输入的数量、单价、金额（非数字按0）和原因
			foreach (DataGridItem item in DgBillList.Items)
			{
				foreach (string tbID in new string[] { "tbNum", "tbPrice", "tbFactMoney" })
				{
					TextBox tb = (TextBox)item.FindControl(tbID);
					double d;
					if (!double.TryParse(tb.Text.Trim(), out d))
						tb.Text = "0";
				}
			}
			new TtmpBuyBackProTable().UpdateDataSet(TmpDataSet, DgBillList);
		}

		// 选择货品返回的ID串
		if (!txProList.Value.Equals(""))
		{
			RemoveTotalRow();
			TtmpBuyBackProTable tmp = new TtmpBuyBackProTable();
			int custID;
			int.TryParse(ddlCustomer.SelectedValue, out custID);
			tmp.CustomerID = custID;
			tmp.AppendProList(txProList.Value.Trim(',').Split(','), TmpDataSet);
			txProList.Value = "";
		}
		CalMoney();
		BindGrid();
		SetButtons();
	}

	#region 私有函数
	private void BindLists()
	{
		ddlCustomer.DataSource = DBClass.dataSetQuery("select CustomerID,FullName from tCustomer where Type=0 and DelFlag=1 order by FullName");
		ddlCustomer.DataTextField = "FullName";
		ddlCustomer.DataValueField = "CustomerID";
		ddlCustomer.DataBind();
		ddlCustomer.Items.Insert(0, new ListItem("--请选择--", ""));

		ddlGatherType.DataSource = new TGathType().getList();
		ddlGatherType.DataTextField = "DataValue";
		ddlGatherType.DataValueField = "DataID";
		ddlGatherType.DataBind();
	}

	private static void SelectValue(DropDownList ddl, string value)
	{
		ListItem li = ddl.Items.FindByValue(value ?? "");
		if (li != null)
		{
			ddl.ClearSelection();
			li.Selected = true;
		}
	}

	/// <summary>
	/// 读取退货单表头
	/// </summary>
	private void GetBillMainInfo(int billID)
	{
		TBuyBack bill = new TBuyBack(billID);
		if (!bill.Validity)
			return;
		txBillNo.Text = bill.SellBackNO;
		string custID = bill.CustomerID.ToString();
		if (ddlCustomer.Items.FindByValue(custID) == null)
			ddlCustomer.Items.Add(new ListItem(bill.CustomerName, custID));
		SelectValue(ddlCustomer, custID);
		txLinkMan.Text = bill.LinkMan;
		txTel.Text = bill.Tel;
		txMobile.Text = bill.Mobile;
		txAddress.Text = bill.Address;
		dpBackDate.Date = bill.SellBackDate;
		txMemo.Text = bill.Memo;
		txStatus.Text = bill.Status.ToString();
		LblMakeMan.Text = bill.WriteMan;
		LblCheckMan.Text = bill.CheckMan;
		lblStatus.Text = bill.Status == 1 ? "已审核" : "未审核";
	}

	private void RemoveTotalRow()
	{
		if (TmpDataSet.Tables.Count == 0 || TmpDataSet.Tables[0].Rows.Count == 0)
			return;
		DataTable tbl = TmpDataSet.Tables[0];
		DataRow last = tbl.Rows[tbl.Rows.Count - 1];
		if (last[1].ToString().Equals("合计") || last[14].ToString().Equals("合计"))
			tbl.Rows.Remove(last);
	}

	/// <summary>
	/// 每行金额 = 数量 × 单价，重算合计行
	/// </summary>
	private void CalMoney()
	{
		if (TmpDataSet.Tables.Count == 0)
			return;
		RemoveTotalRow();
		DataTable tbl = TmpDataSet.Tables[0];
		double all = 0;
		foreach (DataRow row in tbl.Rows)
		{
			double nums = ToDouble(row[9]);
			double price = ToDouble(row[10]);
			row[9] = nums;
			row[10] = price;
			row[11] = Math.Round(nums * price, 2);
			all += Math.Round(nums * price, 2);
		}
		if (tbl.Rows.Count > 0)
		{
			new TtmpBuyBackProTable().CalTotalInfo(TmpDataSet);
			tbl.Rows[tbl.Rows.Count - 1][1] = "合计";
		}
		lblAllMoney.Text = all.ToString("0.00");
	}

	private static double ToDouble(object o)
	{
		double d;
		return o == null || o == DBNull.Value || !double.TryParse(o.ToString(), out d) ? 0 : d;
	}

	private void BindGrid()
	{
		DgBillList.DataSource = TmpDataSet.Tables.Count > 0 ? TmpDataSet.Tables[0] : null;
		DgBillList.DataBind();
		if (DgBillList.Items.Count > 0)
			new TtmpBuyBackProTable().ProcessSumRow(DgBillList);
	}

	/// <summary>
	/// 未审核可保存、审核、删除；已审核只能打印和关闭
	/// </summary>
	private void SetButtons()
	{
		bool checkedBill = txStatus.Text.Equals("1");
		miSave.Visible = !checkedBill && (TGlobal.HaveRight(this, RIGHT_MODULE, "A", "") || TGlobal.HaveRight(this, RIGHT_MODULE, "M", ""));
		miCheck.Visible = !checkedBill && TGlobal.HaveRight(this, RIGHT_MODULE, "C", "");
		miDelete.Visible = !checkedBill && BillID > 0 && TGlobal.HaveRight(this, RIGHT_MODULE, "D", "");
		btnAddPro.Visible = !checkedBill;
		if (DgBillList.Columns.Count > 0)
			DgBillList.Columns[DgBillList.Columns.Count - 1].Visible = !checkedBill;
		miPrint.Visible = BillID > 0;
		if (BillID > 0)
			miPrint.Attributes["onclick"] = "window.open('../BillPrint/BuyBackPrint.aspx?id=" + BillID + "','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');return false;";
		miCheck.Attributes["onclick"] = "return confirm('真的要审核吗？');";
		miDelete.Attributes["onclick"] = "return confirm('真的要删除这张退货单吗？');";
		btnAddPro.Attributes["onclick"] = "var proList=fnOpenModWinL1('../Buy/ASCX/SelectOnlyPro.aspx?GoodsType=" + ProcType + "&storeRoomID=','');"
			+ "if(proList){document.all." + txProList.ClientID + ".value=proList;document.forms[0].submit();}return false;";
	}

	private void Alert(bool ok, string msg)
	{
		ClientScript.RegisterStartupScript(GetType(), "jsMsg", TGlobal.JavascriptAlertInfo(ok, msg));
	}

	/// <summary>
	/// 保存退货单；pStatus 为 1 时同时审核（写退款记录）
	/// </summary>
	private void SaveBill(int pStatus)
	{
		if (ddlCustomer.SelectedValue.Equals(""))
		{
			Alert(false, "请选择供应商。");
			return;
		}
		if (TmpDataSet.Tables.Count == 0 || TmpDataSet.Tables[0].Rows.Count < 2)
		{
			Alert(false, "请选择退货货品。");
			return;
		}
		DataTable cust = DBClass.dataSetQuery("select AreaID from tCustomer where CustomerID=" + int.Parse(ddlCustomer.SelectedValue)).Tables[0];
		string empName = Convert.ToString(Session["EmpName"]);
		TBuyBack bill = new TBuyBack();
		bill.SellBackNO = txBillNo.Text;
		bill.CustomerID = long.Parse(ddlCustomer.SelectedValue);
		bill.CustomerName = ddlCustomer.SelectedItem.Text;
		bill.CompID = Convert.ToString(Session["CompID"]);
		bill.AreaID = cust.Rows.Count > 0 && cust.Rows[0][0] != DBNull.Value ? Convert.ToInt64(cust.Rows[0][0]) : 0;
		bill.LinkMan = txLinkMan.Text.Trim();
		bill.Tel = txTel.Text.Trim();
		bill.Mobile = txMobile.Text.Trim();
		bill.Address = txAddress.Text.Trim();
		bill.SellBackDate = dpBackDate.Date == DateTime.MinValue ? DateTime.Today : dpBackDate.Date;
		bill.FactoryDeputy = "";
		bill.Memo = txMemo.Text.Trim();
		bill.Status = pStatus;
		bill.WriteMan = LblMakeMan.Text.Equals("") ? empName : LblMakeMan.Text;
		bill.WriteTime = DateTime.Now;
		if (pStatus == 1)
		{
			bill.CheckMan = empName;
			bill.CheckTime = DateTime.Now;
		}
		if (bill.SaveSellBack(BillID, TmpDataSet, ddlGatherType.SelectedValue, ProcType))
		{
			txBillID.Text = bill.SellBackID.ToString();
			txStatus.Text = pStatus.ToString();
			txReturn.Value = "ok";
			LblMakeMan.Text = bill.WriteMan;
			if (pStatus == 1)
			{
				lblStatus.Text = "已审核";
				LblCheckMan.Text = empName;
			}
			Alert(true, pStatus == 1 ? "退货单审核成功。" : "退货单保存成功。");
		}
		else
			Alert(false, "退货单保存失败！");
		BindGrid();
		SetButtons();
	}
	#endregion

	#region 事件处理
	private void miSave_Click(object sender, ImageClickEventArgs e)
	{
		SaveBill(0);
	}

	private void miCheck_Click(object sender, ImageClickEventArgs e)
	{
		SaveBill(1);
	}

	private void miDelete_Click(object sender, ImageClickEventArgs e)
	{
		if (BillID == 0 || !txStatus.Text.Equals("0"))
			return;
		if (new TBuyBack().Delete(BillID) == 0)
		{
			Alert(true, "退货单已删除。");
			ClientScript.RegisterStartupScript(GetType(), "jsClose", TGlobal.JavascriptCode("window.returnValue='ok';self.close();"));
			txBillID.Text = "0";
			TmpDataSet.Tables.Clear();
			BindGrid();
			SetButtons();
		}
		else
			Alert(false, "删除退货单失败！");
	}

	private void ddlCustomer_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (ddlCustomer.SelectedValue.Equals(""))
			return;
		DataTable cust = DBClass.dataSetQuery("select LinkMan,Tel1,LinkMobile,ContactAdd from tCustomer where CustomerID=" + int.Parse(ddlCustomer.SelectedValue)).Tables[0];
		if (cust.Rows.Count > 0)
		{
			txLinkMan.Text = cust.Rows[0]["LinkMan"].ToString();
			txTel.Text = cust.Rows[0]["Tel1"].ToString();
			txMobile.Text = cust.Rows[0]["LinkMobile"].ToString();
			txAddress.Text = cust.Rows[0]["ContactAdd"].ToString();
		}
	}

	private void DgBillList_ItemDataBound(object sender, DataGridItemEventArgs e)
	{
		if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
		{
			string numOnly = "javascript:return ((event.keyCode>=48&&event.keyCode<=57) || (event.keyCode==46));";
			((TextBox)e.Item.FindControl("tbNum")).Attributes["onkeypress"] = numOnly;
			((TextBox)e.Item.FindControl("tbPrice")).Attributes["onkeypress"] = numOnly;
			if (e.Item.Cells[1].Text.Equals("合计"))
				((TextBox)e.Item.FindControl("tbPrice")).ReadOnly = true;
		}
	}

	private void DgBillList_DeleteCommand(object source, DataGridCommandEventArgs e)
	{
		DataTable tbl = TmpDataSet.Tables[0];
		if (e.Item.ItemIndex < tbl.Rows.Count - 1)
		{
			tbl.Rows.RemoveAt(e.Item.ItemIndex);
			CalMoney();
			BindGrid();
			SetButtons();
		}
	}
	#endregion
}
