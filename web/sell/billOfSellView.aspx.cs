using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
/// 销售单查看（/sell/billOfSellView.aspx?ID=销售单ID[&amp;readonly=1]），销售单查询、退货查询和各选择销售单窗口双击打开。
/// 表头与货品明细；未审核的销售单选出货仓库后审核（TBillOfSell.SaveBillOfSell，按明细扣减该仓库和货品的库存）；
/// 已审核的销售单可按明细申请退货、审核退货（TBillOfSellCancel）；打印销售单和退货单。
/// </summary>
public partial class sell_billOfSellView : PageBase
{
	private const int RIGHT_MODULE = 16001;

	private int BillID
	{
		get
		{
			int id;
			return int.TryParse(txBillID.Text, out id) ? id : 0;
		}
	}

	private bool ReadOnlyView
	{
		get { return Request.QueryString["readonly"] != null && Request.QueryString["readonly"].Equals("1"); }
	}

	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		InitializeComponent();
		base.OnInit(e);
	}

	private void InitializeComponent()
	{
		this.Load += new System.EventHandler(this.Page_Load);
		this.miCheck.Click += new System.Web.UI.ImageClickEventHandler(this.miCheck_Click);
		this.miApplyBack.Click += new System.Web.UI.ImageClickEventHandler(this.miApplyBack_Click);
		this.miCheckBack.Click += new System.Web.UI.ImageClickEventHandler(this.miCheckBack_Click);
	}
	#endregion

	private void Page_Load(object sender, EventArgs e)
	{
		if (!TGlobal.CheckRight(this.Page, RIGHT_MODULE, "Q", ""))
		{
			miCheck.Visible = miApplyBack.Visible = miCheckBack.Visible = false;
			return;
		}
		miClose.Attributes["onclick"] = "window.returnValue=document.getElementById('" + txReturn.ClientID + "').value;self.close();return false;";
		if (!IsPostBack)
		{
			int id;
			int.TryParse(Request.QueryString["ID"] ?? Request.QueryString["id"], out id);
			txBillID.Text = id.ToString();
			lblCaption.Text = TGlobal.NAME_BILLOFSELL;
			BindLists();
			ShowBill();
		}
	}

	#region 私有函数
	/// <summary>
	/// 出货仓库、收款方式（退款）下拉框
	/// </summary>
	private void BindLists()
	{
		ddlStoreHouse.DataSource = DBClass.dataSetQuery("select StoreHouseID,HouseName from tStoreHouse order by StoreHouseID");
		ddlStoreHouse.DataTextField = "HouseName";
		ddlStoreHouse.DataValueField = "StoreHouseID";
		ddlStoreHouse.DataBind();

		ddlGatherType.DataSource = new TGathType().getList();
		ddlGatherType.DataTextField = "DataValue";
		ddlGatherType.DataValueField = "DataID";
		ddlGatherType.DataBind();
	}

	/// <summary>
	/// 显示销售单表头、明细、退货明细和按钮
	/// </summary>
	private void ShowBill()
	{
		TBillOfSell bill = new TBillOfSell(BillID);
		if (!bill.Validity)
		{
			lblBillNo.Text = "销售单不存在";
			miCheck.Visible = miApplyBack.Visible = miCheckBack.Visible = miPrint.Visible = miPrintBack.Visible = false;
			plCheck.Visible = plBack.Visible = false;
			return;
		}
		lblBillNo.Text = bill.BillNO;
		lblCustomerName.Text = bill.CustomerName;
		lblTel.Text = bill.Tel;
		lblAddress.Text = bill.Address;
		lblSellDate.Text = bill.SellDate.ToString("yyyy-MM-dd");
		lblSeller.Text = new TEmployee(bill.SellerID).Name;
		lblDept.Text = bill.DeptName;
		lblGatherType.Text = bill.GatheringType > 0 ? new TGathType(bill.GatheringType).DataValue : "";
		lblOrderNo.Text = bill.OrderNo;
		lblWriteMan.Text = bill.WriteMan;
		lblCheckMan.Text = bill.CheckMan;
		lblAllMoney.Text = bill.AllMoney.ToString("0.00");
		lblFactAllMoney.Text = bill.FactAllMoney.ToString("0.00");
		lblCountAllMoney.Text = bill.CountAllMoney.ToString("0.00");
		lblPayMoney.Text = bill.PayMoney.ToString("0.00");
		lblMemo.Text = bill.Memo;
		lblStatus.Text = bill.Status == 1 ? "已审核" : "未审核";
		switch (bill.CancelStatus)
		{
			case 1: lblCancelStatus.Text = "退货未审核"; break;
			case 2: lblCancelStatus.Text = "退货已完成"; break;
			default: lblCancelStatus.Text = "无退货"; break;
		}
		txStatus.Text = bill.Status.ToString();
		txCancelStatus.Text = bill.CancelStatus.ToString();

		DgBillList.DataSource = DBClass.dataSetQuery("select GoodsCode,GoodsName,Model,Spec,UnitName,Nums,Price,Rate,SubMoney,FactMoney,Memo,CancelNums,CancelMoney,case isnull(TakeOutBillID,0) when 0 then '未出库' else '已出库' end PutInStatus from tDetailOfSell where BillOfSellID=" + BillID + " order by DetailID");
		DgBillList.DataBind();

		if (bill.Status == 1)
		{
			DataSet ds = new DataSet();
			new TtmpSellCancelTable().AppendProDetail(ds, BillID);
			ViewState["tmpCancelDataSet"] = ds;
			DgCancelList.DataSource = ds.Tables.Count > 0 ? ds.Tables[0] : null;
			DgCancelList.DataBind();
		}
		SetButtons(bill);
	}

	private void SetButtons(TBillOfSell bill)
	{
		bool checkedBill = bill.Status == 1;
		bool backDone = bill.CancelStatus == 2;
		imgCheck.Visible = checkedBill;
		plCheck.Visible = !checkedBill && !ReadOnlyView && TGlobal.HaveRight(this.Page, RIGHT_MODULE, "C", "");
		miCheck.Attributes["onclick"] = "return confirm('审核后按明细从所选仓库出库，真的要审核吗？');";
		plBack.Visible = checkedBill;
		bool canBack = checkedBill && !backDone && !ReadOnlyView;
		miApplyBack.Visible = canBack && TGlobal.HaveRight(this.Page, RIGHT_MODULE, "M", "");
		miCheckBack.Visible = canBack && bill.CancelStatus == 1 && TGlobal.HaveRight(this.Page, RIGHT_MODULE, "C", "");
		ddlGatherType.Visible = miCheckBack.Visible;
		miCheckBack.Attributes["onclick"] = "return confirm('真的要审核退货吗？');";
		foreach (DataGridItem item in DgCancelList.Items)
		{
			foreach (string tbID in new string[] { "tbCancelNums", "tbCancelMoney", "tbCancelMan", "tbCancelReason" })
			{
				TextBox tb = item.FindControl(tbID) as TextBox;
				if (tb != null)
					tb.ReadOnly = !canBack || item.ItemIndex == DgCancelList.Items.Count - 1;
			}
		}
		miPrint.Attributes["onclick"] = "window.open('../BillPrint/BillOfSellPrint.aspx?id=" + BillID + "','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');return false;";
		miPrintBack.Visible = bill.CancelStatus > 0;
		miPrintBack.Attributes["onclick"] = "window.open('../BillPrint/BillOfSellBackPrint.aspx?id=" + BillID + "','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');return false;";
	}

	private void Alert(bool ok, string msg)
	{
		Page.ClientScript.RegisterStartupScript(Page.GetType(), "jsMsg", TGlobal.JavascriptAlertInfo(ok, msg));
	}

	private static double ToDouble(string s)
	{
		double d;
		return double.TryParse((s ?? "").Trim(), out d) ? d : 0;
	}

	/// <summary>
	/// 退货明细：网格中填写的退货数量、金额、经办人、原因写回临时表，合计行重新合计
	/// </summary>
	private DataSet CancelDataSet()
	{
		DataSet ds = ViewState["tmpCancelDataSet"] as DataSet;
		if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count != DgCancelList.Items.Count)
			return null;
		foreach (DataGridItem item in DgCancelList.Items)
		{
			foreach (string tbID in new string[] { "tbNum", "tbFactMoney", "tbCancelNums", "tbCancelMoney" })
			{
				TextBox tb = item.FindControl(tbID) as TextBox;
				if (tb != null && tb.Text.Trim() != "" && ToDouble(tb.Text) == 0)
					tb.Text = "0";
			}
		}
		new TtmpSellCancelTable().UpdateDataSet(ds, DgCancelList);
		DataTable tbl = ds.Tables[0];
		double nums = 0, money = 0;
		for (int i = 0; i < tbl.Rows.Count - 1; i++)
		{
			nums += ToDouble(tbl.Rows[i][10].ToString());
			money += ToDouble(tbl.Rows[i][11].ToString());
		}
		tbl.Rows[tbl.Rows.Count - 1][10] = nums;
		tbl.Rows[tbl.Rows.Count - 1][11] = money;
		return ds;
	}

	/// <summary>
	/// 申请退货（bCheck 为 false）或审核退货
	/// </summary>
	private void SaveCancel(bool bCheck)
	{
		TBillOfSell bill = new TBillOfSell(BillID);
		DataSet ds = CancelDataSet();
		if (!bill.Validity || bill.Status != 1 || bill.CancelStatus == 2 || ds == null)
			return;
		string empName = Convert.ToString(Session["EmpName"]);
		string payType = ddlGatherType.SelectedValue.Equals("") ? null : ddlGatherType.SelectedValue;
		if (new TBillOfSellCancel().SaveCancelInfo(BillID, bCheck, ds, empName, bill.CustomerName, bill.CustomerID.ToString(), payType))
		{
			txReturn.Value = "ok";
			Alert(true, bCheck ? "退货审核成功。" : "退货申请已保存。");
		}
		else
			Alert(false, bCheck ? "退货审核失败！" : "退货申请保存失败（退货数量不能超过未退数量）！");
		ShowBill();
	}
	#endregion

	#region 事件处理
	/// <summary>
	/// 审核销售单：按明细从所选仓库出库
	/// </summary>
	private void miCheck_Click(object sender, ImageClickEventArgs e)
	{
		TBillOfSell bill = new TBillOfSell(BillID);
		if (!bill.Validity || bill.Status != 0 || !TGlobal.HaveRight(this.Page, RIGHT_MODULE, "C", ""))
		{
			ShowBill();
			return;
		}
		if (ddlStoreHouse.SelectedValue.Equals(""))
		{
			Alert(false, "请选择出货仓库。");
			ShowBill();
			return;
		}
		DataSet ds = new DataSet();
		new TDetailOfSell().GetProDetailList(BillID, ds);
		if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
		{
			Alert(false, "销售单没有货品明细。");
			ShowBill();
			return;
		}
		new TtmpProTable().CalTotalInfo(ds);
		bill.GatheringTypeID = bill.GatheringType;
		bill.Status = 1;
		bill.CheckMan = Convert.ToString(Session["EmpName"]);
		bill.CheckTime = DateTime.Now;
		if (bill.SaveBillOfSell(BillID, ds, ddlStoreHouse.SelectedValue))
		{
			txReturn.Value = "ok";
			Alert(true, "销售单审核成功，货品已从" + ddlStoreHouse.SelectedItem.Text + "出库。");
		}
		else
			Alert(false, "销售单审核失败（所选仓库库存不足）！");
		ShowBill();
	}

	private void miApplyBack_Click(object sender, ImageClickEventArgs e)
	{
		SaveCancel(false);
	}

	private void miCheckBack_Click(object sender, ImageClickEventArgs e)
	{
		SaveCancel(true);
	}
	#endregion
}
