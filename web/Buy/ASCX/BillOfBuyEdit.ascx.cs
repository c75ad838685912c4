using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
/// 采购单编辑（/Buy/ASCX/BillOfBuyEdit.ascx），宿主 /Buy/BillOfBuyEdit.aspx?ProcType=货品类型[&amp;id=单据ID][&amp;readonly=1]
/// 表头、供货单位、货品明细（数量、单价、折扣、金额）、合计；保存、审核、删除、入库、打印。
/// 明细保存在 ViewState["tmpProDataSet"]（TBuytmpProTable 的临时表，最后一行为合计行）。
/// </summary>
public partial class Buy_ASCX_BillOfBuyEdit : UserControlBase
{
	private const int RIGHT_MODULE = 13001;
	private int _ProcType;

	/// <summary>
	/// 货品类型（新单据的 GoodsType）：0 原材料，1 半成品，3 配件，4 易耗品
	/// </summary>
	public int ProcType
	{
		get { return _ProcType; }
		set { _ProcType = value; ViewState["ProcType"] = value; }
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
		this.miSave.Click += new System.Web.UI.ImageClickEventHandler(this.miSave_Click);
		this.miCheck.Click += new System.Web.UI.ImageClickEventHandler(this.miCheck_Click);
		this.miDelete.Click += new System.Web.UI.ImageClickEventHandler(this.miDelete_Click);
		this.miPutIn.Click += new System.Web.UI.ImageClickEventHandler(this.miPutIn_Click);
		this.ddlCustomer.SelectedIndexChanged += new System.EventHandler(this.ddlCustomer_SelectedIndexChanged);
		this.DgBillList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DgBillList_ItemDataBound);
		this.DgBillList.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgBillList_DeleteCommand);
	}
	#endregion

	private void Page_Load(object sender, EventArgs e)
	{
		if (!TGlobal.CheckRight(this.Page, RIGHT_MODULE, "Q", ""))
		{
			miSave.Visible = miCheck.Visible = miDelete.Visible = miPutIn.Visible = false;
			return;
		}
		if (ViewState["ProcType"] != null)
			_ProcType = (int)ViewState["ProcType"];
		Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "clientName", "<script language='JavaScript' >\n clientName='" + this.ClientID + "';\n</script>\n");
		miClose.Attributes["onclick"] = "window.returnValue=document.all." + txReturn.ClientID + ".value;self.close();return false;";

		if (!IsPostBack)
		{
			BindLists();
			if (Request.QueryString["id"] != null && Request.QueryString["id"] != "" && Request.QueryString["id"] != "0")
			{
				txBillID.Text = int.Parse(Request.QueryString["id"]).ToString();
				GetBillMainInfo(BillID);
				new TDetailOfBuy().GetProDetailList(BillID, TmpDataSet);
			}
			else
			{
				txBillID.Text = "0";
				txStatus.Text = "0";
				txBillNo.Text = new TBillOfBuy().GetNewNo(Session["EmpID"].ToString());
				dpBuyDate.Date = DateTime.Today;
				LblMakeMan.Text = Convert.ToString(Session["EmpName"]);
				lblStatus.Text = "未审核";
			}
			lblGoodsType.Text = "[采购货品]：" + TGlobal.GoodsTypeName(_ProcType);
			lblCaption.Text = TGlobal.NAME_BILLOFBUY;
		}
		else if (TmpDataSet.Tables.Count > 0 && DgBillList.Items.Count > 0 && DgBillList.Items.Count == TmpDataSet.Tables[0].Rows.Count)
		{
			// 取回网格中输入的数量、单价、折扣、备注（非数字按0）
			foreach (DataGridItem item in DgBillList.Items)
			{
				foreach (string id in new string[] { "tbNum", "tbPrice", "tbRate", "tbSubMoney", "tbFactMoney" })
				{
					TextBox tb = item.FindControl(id) as TextBox;
					double d;
					if (tb != null && !double.TryParse(tb.Text.Trim(), out d))
						tb.Text = "0";
				}
			}
			new TBuytmpProTable().UpdateDataSet(TmpDataSet, DgBillList);
		}
		GenJavaScript();

		// 选择货品返回的ID串
		if (!txProList.Value.Equals(""))
		{
			TBuytmpProTable tmp = new TBuytmpProTable();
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
	/// <summary>
	/// 选择货品、确认删除的客户端脚本
	/// </summary>
	private void GenJavaScript()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append("<script language='JavaScript' >\n");
		sb.Append("function selectBuyPro()//选择采购货品\n");
		sb.Append("{\n");
		sb.Append("var proList=fnOpenModWinL1('ASCX/SelectOnlyPro.aspx?GoodsType=" + _ProcType + "','');\n");
		sb.Append("if((proList!='')&&(proList!=undefined)&&(proList!=null))\n");
		sb.Append("{document.all." + txProList.ClientID + ".value=proList;document.forms[0].submit();}\n");
		sb.Append("return false;\n");
		sb.Append("}\n");
		sb.Append("</script>\n");
		Page.ClientScript.RegisterStartupScript(this.GetType(), "selectBuyPro", sb.ToString());
	}

	/// <summary>
	/// 供货单位、采购员、结算方式、运输方式、仓库下拉框
	/// </summary>
	private void BindLists()
	{
		ddlCustomer.DataSource = DBClass.dataSetQuery("select CustomerID,FullName from tCustomer where Type=0 and DelFlag=1 order by FullName");
		ddlCustomer.DataTextField = "FullName";
		ddlCustomer.DataValueField = "CustomerID";
		ddlCustomer.DataBind();
		ddlCustomer.Items.Insert(0, new ListItem("--请选择--", ""));

		SqlDataReader dr = new TBillOfBuy().GetBuyerID();
		ddlBuyer.DataSource = dr;
		ddlBuyer.DataTextField = "empName";
		ddlBuyer.DataValueField = "empID";
		ddlBuyer.DataBind();
		if (dr != null) dr.Close();
		DBClass.CloseConnection();
		ddlBuyer.Items.Insert(0, new ListItem("", ""));

		ddlGatherType.DataSource = new TGathType().getList();
		ddlGatherType.DataTextField = "DataValue";
		ddlGatherType.DataValueField = "DataID";
		ddlGatherType.DataBind();

		ddlTransType.DataSource = new TTransType().getList();
		ddlTransType.DataTextField = "DataValue";
		ddlTransType.DataValueField = "DataID";
		ddlTransType.DataBind();

		ddlStoreHouse.DataSource = DBClass.dataSetQuery("select StoreHouseID,HouseName from tStoreHouse order by StoreHouseID");
		ddlStoreHouse.DataTextField = "HouseName";
		ddlStoreHouse.DataValueField = "StoreHouseID";
		ddlStoreHouse.DataBind();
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
	/// 读取采购单表头
	/// </summary>
	private void GetBillMainInfo(int billID)
	{
		TBillOfBuy bill = new TBillOfBuy(billID);
		if (!bill.Validity)
			return;
		txBillNo.Text = bill.BillNO;
		if (bill.GoodsType != "")
			ProcType = int.Parse(bill.GoodsType);
		SelectValue(ddlCustomer, bill.CustomerID);
		if (ddlCustomer.SelectedValue != bill.CustomerID && bill.CustomerID != "")
		{
			ddlCustomer.Items.Add(new ListItem(bill.CustomerName, bill.CustomerID));
			SelectValue(ddlCustomer, bill.CustomerID);
		}
		txLinkMan.Text = bill.LinkMan;
		txCsrPhone.Text = bill.Tel;
		txCsrAddr.Text = bill.Address;
		txAreaID.Text = bill.AreaID;
		dpBuyDate.Date = bill.BuyDate;
		SelectValue(ddlBuyer, bill.BuyerID);
		SelectValue(ddlGatherType, bill.GatheringTypeID);
		SelectValue(ddlTransType, bill.TransTypeID);
		txUpfrontMoney.Text = bill.UpfrontMoney.ToString();
		txPayouter.Text = bill.Payouter;
		txStoreMan.Text = bill.StoreMan;
		txQualityMan.Text = bill.QualityMan;
		txMemo.Text = bill.Memo;
		txStatus.Text = bill.Status.ToString();
		txPayMoney.Text = bill.PayMoney.ToString();
		LblMakeMan.Text = bill.WriteMan;
		LblCheckMan.Text = bill.CheckMan;
		switch (bill.Status)
		{
			case 0: lblStatus.Text = "未审核"; break;
			case 1: lblStatus.Text = "已审核"; break;
			case 2: lblStatus.Text = "已送货"; break;
			case 3: lblStatus.Text = "已收货"; break;
			case 4: lblStatus.Text = "已质检"; break;
		}
	}

	/// <summary>
	/// 计算每行金额（数量×单价）、折后金额（×折扣%）和合计行
	/// </summary>
	private void CalMoney()
	{
		if (TmpDataSet.Tables.Count == 0 || TmpDataSet.Tables[0].Rows.Count == 0)
			return;
		DataTable tbl = TmpDataSet.Tables[0];
		int last = tbl.Rows.Count - 1;
		bool hasTotal = tbl.Rows[last][15].ToString().Equals("合计") || tbl.Rows[last][1].ToString().Equals("合计");
		if (hasTotal)
			tbl.Rows[last][1] = "合计";
		int lines = hasTotal ? last : tbl.Rows.Count;
		for (int i = 0; i < lines; i++)
		{
			DataRow row = tbl.Rows[i];
			double nums = ToDouble(row[8]);
			double price = ToDouble(row[9]);
			double rate = row[10] == DBNull.Value ? 100 : ToDouble(row[10]);
			row[8] = nums;
			row[9] = price;
			row[10] = rate;
			row[11] = Math.Round(nums * price, 2);
			row[12] = Math.Round(nums * price * rate / 100, 2);
		}
		if (hasTotal && lines == 0)
		{
			tbl.Rows.RemoveAt(last);
			return;
		}
		new TBuytmpProTable().CalTotalInfo(TmpDataSet);
		DataRow total = tbl.Rows[tbl.Rows.Count - 1];
		total[1] = "合计";
		total[9] = 0;
		// 合计行的折扣 = 折后金额/金额
		double sub = ToDouble(total[11]);
		total[10] = sub == 0 ? 100 : Math.Round(ToDouble(total[12]) * 100 / sub, 2);
		lblAllMoney.Text = ToDouble(total[11]).ToString("0.00");
		lblFactAllMoney.Text = ToDouble(total[12]).ToString("0.00");
	}

	private static double ToDouble(object o)
	{
		double d;
		return o == null || o == DBNull.Value || !double.TryParse(o.ToString(), out d) ? 0 : d;
	}

	private void BindGrid()
	{
		if (TmpDataSet.Tables.Count > 0)
		{
			DgBillList.DataSource = TmpDataSet.Tables[0];
			DgBillList.DataBind();
			if (DgBillList.Items.Count > 0 && TmpDataSet.Tables[0].Rows[TmpDataSet.Tables[0].Rows.Count - 1][1].ToString().Equals("合计"))
				new TBuytmpProTable().ProcessSumRow(DgBillList);
		}
		else
		{
			DgBillList.DataSource = null;
			DgBillList.DataBind();
		}
		if (BillID > 0 && txStatus.Text.Equals("1"))
		{
			TBillOfBuy bill = new TBillOfBuy();
			bill.BillOfBuyID = BillID;
			SqlDataReader dr = bill.getBillNoOfPutIn();
			dlPutInNo.DataSource = dr;
			dlPutInNo.DataBind();
			if (dr != null) dr.Close();
			DBClass.CloseConnection();
			lblRelative.Visible = dlPutInNo.Items.Count > 0;
		}
		else
			lblRelative.Visible = false;
	}

	/// <summary>
	/// 按状态和权限显示按钮：未审核可保存、审核、删除；已审核可入库；只读时只能关闭和打印
	/// </summary>
	private void SetButtons()
	{
		bool checkedBill = !txStatus.Text.Equals("0");
		bool readOnly = Request.QueryString["readonly"] != null && Request.QueryString["readonly"].Equals("1");
		imgCheck.Visible = checkedBill;
		miSave.Visible = !checkedBill && !readOnly && (TGlobal.HaveRight(this.Page, RIGHT_MODULE, "A", "") || TGlobal.HaveRight(this.Page, RIGHT_MODULE, "M", ""));
		miCheck.Visible = !checkedBill && !readOnly && TGlobal.HaveRight(this.Page, RIGHT_MODULE, "C", "");
		miDelete.Visible = !checkedBill && !readOnly && BillID > 0 && TGlobal.HaveRight(this.Page, RIGHT_MODULE, "D", "");
		btnAddPro.Visible = !checkedBill && !readOnly;
		bool canPutIn = false;
		if (checkedBill && !readOnly && BillID > 0)
			canPutIn = DBClass.QueryScalar("select count(*) from tDetailOfBuy where BillOfBuyID=" + BillID + " and PutInBillID is null") != "0";
		miPutIn.Visible = canPutIn;
		ddlStoreHouse.Visible = canPutIn;
		if (DgBillList.Columns.Count > 0)
			DgBillList.Columns[DgBillList.Columns.Count - 1].Visible = !checkedBill && !readOnly;
		miPrint.Visible = BillID > 0;
		if (BillID > 0)
			miPrint.Attributes["onclick"] = "window.open('../BillPrint/BillOfBuyPrint.aspx?id=" + BillID + "','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');return false;";
		miCheck.Attributes["onclick"] = "return confirm('真的要审核吗？');";
		miDelete.Attributes["onclick"] = "return confirm('真的要删除这张采购单吗？');";
		miPutIn.Attributes["onclick"] = "return confirm('将未入库的货品入库到所选仓库？');";
		btnAddPro.Attributes["onclick"] = "return selectBuyPro();";
	}

	private void Alert(bool ok, string msg)
	{
		Page.ClientScript.RegisterStartupScript(Page.GetType(), "jsMsg", TGlobal.JavascriptAlertInfo(ok, msg));
	}

	/// <summary>
	/// 保存采购单；pStatus 为 1 时同时审核
	/// </summary>
	private void SaveBill(int pStatus)
	{
		if (ddlCustomer.SelectedValue.Equals(""))
		{
			Alert(false, "请选择供货单位。");
			return;
		}
		if (TmpDataSet.Tables.Count == 0 || TmpDataSet.Tables[0].Rows.Count < 2)
		{
			Alert(false, "请选择采购货品。");
			return;
		}
		double upfront = 0;
		if (txUpfrontMoney.Text.Trim() != "" && !double.TryParse(txUpfrontMoney.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out upfront))
		{
			Alert(false, "定金应为数字。");
			return;
		}
		DataTable cust = DBClass.dataSetQuery("select * from tCustomer where CustomerID=" + int.Parse(ddlCustomer.SelectedValue)).Tables[0];
		DataRow total = TmpDataSet.Tables[0].Rows[TmpDataSet.Tables[0].Rows.Count - 1];
		string empName = Convert.ToString(Session["EmpName"]);

		TBillOfBuy bill = new TBillOfBuy();
		bill.BillOfBuyID = BillID;
		bill.ProcType = _ProcType;
		bill.BillNO = txBillNo.Text;
		bill.CustomerID = ddlCustomer.SelectedValue;
		bill.CustomerName = ddlCustomer.SelectedItem.Text;
		bill.AreaID = cust.Rows.Count > 0 && cust.Columns.Contains("AreaID") ? cust.Rows[0]["AreaID"].ToString() : txAreaID.Text;
		bill.LinkMan = txLinkMan.Text.Trim();
		bill.Tel = txCsrPhone.Text.Trim();
		bill.Address = txCsrAddr.Text.Trim();
		bill.BuyDate = dpBuyDate.Date == DateTime.MinValue ? DateTime.Today : dpBuyDate.Date;
		bill.BuyerID = ddlBuyer.SelectedValue;
		bill.GatheringTypeID = ddlGatherType.SelectedValue;
		bill.TransTypeID = ddlTransType.SelectedValue;
		bill.UpfrontMoney = upfront;
		bill.Payouter = txPayouter.Text.Trim();
		bill.StoreMan = txStoreMan.Text.Trim();
		bill.QualityMan = txQualityMan.Text.Trim();
		bill.Memo = txMemo.Text.Trim();
		bill.OrderType = "";
		bill.OrderNo = "";
		bill.ApplyTime = "";
		bill.BuyReason = "";
		bill.ApplyPerson = "";
		bill.DeptID = Session["DeptID"] == null ? "" : Session["DeptID"].ToString();
		bill.GoodsType = _ProcType.ToString();
		bill.WriteMan = LblMakeMan.Text.Equals("") ? empName : LblMakeMan.Text;
		bill.WriteTime = DateTime.Now;
		bill.Status = pStatus;
		bill.CancelStatus = 0;
		bill.PayMoney = ToDouble(txPayMoney.Text);
		bill.NoPayMoney = Math.Max(ToDouble(total[12]) - bill.PayMoney, 0);
		bill.IsPayAllMoney = bill.NoPayMoney <= 0 && pStatus == 1 ? 1 : 0;
		if (pStatus == 1)
		{
			bill.CheckMan = empName;
			bill.CheckTime = DateTime.Now;
		}
		if (bill.SaveBillOfBuy(BillID, TmpDataSet))
		{
			txBillID.Text = bill.BillOfBuyID.ToString();
			txStatus.Text = pStatus.ToString();
			txReturn.Value = "ok";
			if (pStatus == 1)
			{
				lblStatus.Text = "已审核";
				LblCheckMan.Text = empName;
			}
			LblMakeMan.Text = bill.WriteMan;
			Alert(true, pStatus == 1 ? "采购单审核成功。" : "采购单保存成功。");
		}
		else
			Alert(false, "采购单保存失败！");
	}
	#endregion

	#region 事件处理
	private void miSave_Click(object sender, ImageClickEventArgs e)
	{
		SaveBill(0);
		BindGrid();
		SetButtons();
	}

	private void miCheck_Click(object sender, ImageClickEventArgs e)
	{
		SaveBill(1);
		BindGrid();
		SetButtons();
	}

	private void miDelete_Click(object sender, ImageClickEventArgs e)
	{
		if (BillID == 0 || !txStatus.Text.Equals("0"))
			return;
		if (new TBillOfBuy().Delete(BillID) == 0)
		{
			Page.ClientScript.RegisterStartupScript(Page.GetType(), "jsMsg", TGlobal.JavascriptAlertInfo(true, "采购单已删除。"));
			Page.ClientScript.RegisterStartupScript(Page.GetType(), "jsClose", TGlobal.JavascriptCode("window.returnValue='ok';self.close();"));
		}
		else
			Alert(false, "删除采购单失败！");
	}

	/// <summary>
	/// 已审核采购单中未入库的货品生成入库单，入到所选仓库
	/// </summary>
	private void miPutIn_Click(object sender, ImageClickEventArgs e)
	{
		if (BillID == 0 || ddlStoreHouse.SelectedValue.Equals(""))
			return;
		DataTable lines = DBClass.dataSetQuery("select GoodsID,Model,Spec,Color,UnitName,Nums,Price,FactMoney,Memo from tDetailOfBuy where BillOfBuyID=" + BillID + " and PutInBillID is null").Tables[0];
		if (lines.Rows.Count == 0)
			return;
		string empID = Session["EmpID"].ToString();
		string empName = Convert.ToString(Session["EmpName"]);
		TDetailOfPutin[] items = new TDetailOfPutin[lines.Rows.Count];
		double allMoney = 0;
		for (int i = 0; i < lines.Rows.Count; i++)
		{
			DataRow dr = lines.Rows[i];
			TDetailOfPutin item = new TDetailOfPutin();
			item.GoodsID = int.Parse(dr["GoodsID"].ToString());
			item.Model = dr["Model"].ToString();
			item.Spec = dr["Spec"].ToString();
			item.Color = dr["Color"].ToString();
			item.UnitName = dr["UnitName"].ToString();
			item.Nums = ToDouble(dr["Nums"]);
			item.Price = ToDouble(dr["Price"]);
			item.AllMoney = ToDouble(dr["FactMoney"]);
			item.Memo = dr["Memo"].ToString();
			item.CustomerID = ddlCustomer.SelectedValue.Equals("") ? 0 : int.Parse(ddlCustomer.SelectedValue);
			item.GoodsType = _ProcType;
			item.PutinType = TGlobal.C_PutinType_Normal;
			items[i] = item;
			allMoney += item.AllMoney;
		}
		TBillOfPutin putin = new TBillOfPutin();
		putin.GoodsType = _ProcType;
		putin.DetailItems = items;
		putin.NO = putin.GetNewNo(empID);
		putin.StoreHouseID = int.Parse(ddlStoreHouse.SelectedValue);
		putin.PutinEmpID = int.Parse(empID);
		putin.PutinEmpName = empName;
		putin.WriteMan = empName;
		putin.StorerID = int.Parse(empID);
		putin.Storer = txStoreMan.Text.Trim().Equals("") ? empName : txStoreMan.Text.Trim();
		putin.QualityMan = txQualityMan.Text.Trim();
		putin.AllMoney = allMoney;
		putin.PutinType = TGlobal.C_PutinType_Normal;
		putin.PutinTime = DateTime.Now;
		putin.FromBillID = BillID;
		int putinID = putin.SaveDetail(this.Page);
		if (putinID > 0)
		{
			DBClass.SQLOperation("update tDetailOfBuy set PutInBillID=" + putinID + " where BillOfBuyID=" + BillID + " and PutInBillID is null");
			txReturn.Value = "ok";
			Alert(true, "成功生成入库单（单据号：" + putin.NO + "）。");
			TmpDataSet.Tables.Clear();
			new TDetailOfBuy().GetProDetailList(BillID, TmpDataSet);
			CalMoney();
		}
		BindGrid();
		SetButtons();
	}

	private void ddlCustomer_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (ddlCustomer.SelectedValue.Equals(""))
			return;
		DataTable cust = DBClass.dataSetQuery("select * from tCustomer where CustomerID=" + int.Parse(ddlCustomer.SelectedValue)).Tables[0];
		if (cust.Rows.Count > 0)
		{
			DataRow dr = cust.Rows[0];
			if (cust.Columns.Contains("LinkMan")) txLinkMan.Text = dr["LinkMan"].ToString();
			if (cust.Columns.Contains("Tel")) txCsrPhone.Text = dr["Tel"].ToString();
			if (cust.Columns.Contains("Address")) txCsrAddr.Text = dr["Address"].ToString();
			if (cust.Columns.Contains("AreaID")) txAreaID.Text = dr["AreaID"].ToString();
		}
	}

	private void DgBillList_ItemDataBound(object sender, DataGridItemEventArgs e)
	{
		if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
		{
			string numOnly = "javascript:return ((event.keyCode>=48&&event.keyCode<=57) || (event.keyCode==46));";
			foreach (string id in new string[] { "tbNum", "tbPrice", "tbRate" })
			{
				TextBox tb = e.Item.FindControl(id) as TextBox;
				if (tb != null) tb.Attributes["onkeypress"] = numOnly;
			}
			if (e.Item.Cells[1].Text.Equals("合计"))
			{
				foreach (string id in new string[] { "tbPrice", "tbRate", "tbSubMoney", "tbFactMoney" })
				{
					TextBox tb = e.Item.FindControl(id) as TextBox;
					if (tb != null) tb.ReadOnly = true;
				}
			}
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
