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
/// 销售订单编辑（/Order/OrderEdit.aspx[?ID=订单ID][&amp;readonly=1]），订单审核、查询、待处理订单列表双击打开。
/// 客户、联系信息、订购/交货日期、业务员、运输方式、订金、厂方代表；货品明细（数量、单价、金额）与合计；
/// 保存、审核、删除、打印。明细保存在 ViewState["tmpProDataSet"]（TtmpOrderProTable 的临时表，最后一行为合计行）。
/// </summary>
public partial class Order_OrderEdit : PageBase
{
	private const int RIGHT_MODULE = 15001;

	private DataSet TmpDataSet
	{
		get
		{
			if (ViewState["tmpProDataSet"] == null)
				ViewState["tmpProDataSet"] = new DataSet();
			return (DataSet)ViewState["tmpProDataSet"];
		}
	}

	private int OrderID
	{
		get
		{
			int id;
			return int.TryParse(txOrderID.Text, out id) ? id : 0;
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
		this.Load += new System.EventHandler(this.Page_Load);
		this.miSave.Click += new System.Web.UI.ImageClickEventHandler(this.miSave_Click);
		this.miCheck.Click += new System.Web.UI.ImageClickEventHandler(this.miCheck_Click);
		this.miDelete.Click += new System.Web.UI.ImageClickEventHandler(this.miDelete_Click);
		this.ddlCustomer.SelectedIndexChanged += new System.EventHandler(this.ddlCustomer_SelectedIndexChanged);
		this.DgBillList.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgBillList_DeleteCommand);
	}
	#endregion

	private void Page_Load(object sender, EventArgs e)
	{
		if (!TGlobal.CheckRight(this.Page, RIGHT_MODULE, "Q", ""))
		{
			miSave.Visible = miCheck.Visible = miDelete.Visible = btnAddPro.Visible = false;
			return;
		}
		miClose.Attributes["onclick"] = "window.returnValue=document.getElementById('" + txReturn.ClientID + "').value;self.close();return false;";

		if (!IsPostBack)
		{
			BindLists();
			int id;
			if (Request.QueryString["ID"] != null && int.TryParse(Request.QueryString["ID"], out id) && id > 0)
			{
				txOrderID.Text = id.ToString();
				GetOrderInfo(id);
				LoadDetail(id);
			}
			else
			{
				txOrderID.Text = "0";
				txStatus.Text = "0";
				txOrderNo.Text = new TOrderOfSell().GetNewNo(Session["EmpID"].ToString());
				dpBuyDate.Date = DateTime.Today;
				dpGiveDate.Date = DateTime.Today;
				lblWriteMan.Text = Convert.ToString(Session["EmpName"]);
				lblStatus.Text = "未审核";
			}
			lblCaption.Text = TGlobal.NAME_ORDER;
		}
		else if (TmpDataSet.Tables.Count > 0 && DgBillList.Items.Count > 0 && DgBillList.Items.Count == TmpDataSet.Tables[0].Rows.Count)
		{
			// 取回网格中输入的数量、单价、金额、备注（非数字按0）
			foreach (DataGridItem item in DgBillList.Items)
			{
				foreach (string tbID in new string[] { "tbNum", "tbPrice", "tbFactMoney" })
				{
					TextBox tb = item.FindControl(tbID) as TextBox;
					double d;
					if (tb != null && !double.TryParse(tb.Text.Trim(), out d))
						tb.Text = "0";
				}
			}
			new TtmpOrderProTable().UpdateDataSet(TmpDataSet, DgBillList);
		}
		GenJavaScript();

		// 选择货品返回的ID串
		if (!txProList.Value.Equals(""))
		{
			TtmpOrderProTable tmp = new TtmpOrderProTable();
			int custID;
			int.TryParse(ddlCustomer.SelectedValue, out custID);
			tmp.CustomerID = custID;
			string[] ids = txProList.Value.Trim(',').Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
				int goodsID;
				ids[i] = int.TryParse(ids[i].Trim(), out goodsID) ? goodsID.ToString() : "undefined";
			}
			RemoveTotalRow();
			tmp.AppendProList(ids, TmpDataSet);
			txProList.Value = "";
		}
		CalMoney();
		BindGrid();
		SetButtons();
	}

	#region 私有函数
	/// <summary>
	/// 选择货品的客户端脚本（产品）
	/// </summary>
	private void GenJavaScript()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append("<script language='JavaScript' >\n");
		sb.Append("function selectOrderPro()//选择订购产品\n");
		sb.Append("{\n");
		sb.Append("var proList=fnOpenModWinL1('../Buy/ASCX/SelectOnlyPro.aspx?GoodsType=" + TGlobal.C_ProcType + "','');\n");
		sb.Append("if((proList!='')&&(proList!=undefined)&&(proList!=null))\n");
		sb.Append("{document.getElementById('" + txProList.ClientID + "').value=proList;document.forms[0].submit();}\n");
		sb.Append("return false;\n");
		sb.Append("}\n");
		sb.Append("</script>\n");
		Page.ClientScript.RegisterStartupScript(this.GetType(), "selectOrderPro", sb.ToString());
	}

	/// <summary>
	/// 客户、业务员、运输方式下拉框
	/// </summary>
	private void BindLists()
	{
		ddlCustomer.DataSource = DBClass.dataSetQuery("select CustomerID,ShortName from tCustomer where Type=1 and DelFlag=1 order by ShortName");
		ddlCustomer.DataTextField = "ShortName";
		ddlCustomer.DataValueField = "CustomerID";
		ddlCustomer.DataBind();
		ddlCustomer.Items.Insert(0, new ListItem("--请选择--", ""));

		SqlDataReader dr = new TOrderOfSell().GetSellerID();
		ddlSeller.DataSource = dr;
		ddlSeller.DataTextField = "empName";
		ddlSeller.DataValueField = "empID";
		ddlSeller.DataBind();
		if (dr != null) dr.Close();
		DBClass.CloseConnection();
		ddlSeller.Items.Insert(0, new ListItem("", "0"));

		ddlTransType.DataSource = new TTransType().getList();
		ddlTransType.DataTextField = "DataValue";
		ddlTransType.DataValueField = "DataID";
		ddlTransType.DataBind();
		ddlTransType.Items.Insert(0, new ListItem("", "0"));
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
	/// 读取订单表头
	/// </summary>
	private void GetOrderInfo(int id)
	{
		TOrderOfSell order = new TOrderOfSell(id);
		if (!order.Validity)
			return;
		txOrderNo.Text = order.OrderNO;
		string custID = order.CustomerID.ToString();
		SelectValue(ddlCustomer, custID);
		if (ddlCustomer.SelectedValue != custID)
		{
			ddlCustomer.Items.Add(new ListItem(order.CustomerName, custID));
			SelectValue(ddlCustomer, custID);
		}
		txAreaID.Text = order.AreaID.ToString();
		txLinkMan.Text = order.LinkMan;
		txTel.Text = order.Tel;
		txMobile.Text = order.Mobile;
		txAddress.Text = order.Address;
		dpBuyDate.Date = order.BuyDate;
		dpGiveDate.Date = order.GiveDate;
		SelectValue(ddlSeller, order.SellerID.ToString());
		SelectValue(ddlTransType, order.TransTypeID.ToString());
		txUpfrontMoney.Text = order.UpfrontMoney.ToString();
		txFactoryDeputy.Text = order.FactoryDeputy;
		txOrderType.Text = order.OrderType;
		txMemo.Text = order.Memo;
		txStatus.Text = order.Status.ToString();
		lblWriteMan.Text = order.WriteMan;
		lblCheckMan.Text = order.CheckMan;
		lblStatus.Text = StatusName(order.Status);
	}

	private static string StatusName(int status)
	{
		switch (status)
		{
			case 0: return "未审核";
			case 1: return "已审核";
			case 3: return "正生产";
			case 4: return "正生产";
			case 6: return "已计划";
		}
		return status.ToString();
	}

	/// <summary>
	/// 读取订单明细到临时表（列序见 OrderTableCols）
	/// </summary>
	private void LoadDetail(int id)
	{
		DataSet ds = TmpDataSet;
		if (ds.Tables.Count == 0)
		{
			ds.Tables.Add("tmpProList");
			new TtmpOrderProTable().NewColumns(ds.Tables["tmpProList"].Columns);
		}
		DataTable tbl = ds.Tables["tmpProList"];
		DataTable lines = DBClass.dataSetQuery("select a.ProcID,a.GoodsName,a.Model,a.Spec,a.Color,a.UnitID,a.UnitName,case a.procType when 1 then '组件' else '套件' end as ProcType,b.CurStoreNums,a.Nums,a.Price,a.FactMoney,a.Memo,a.BuyPrice,a.GoodsCode from tDetailOfOrder a left join tGoods b on a.ProcID=b.GoodsID where a.OrderID=" + id + " order by a.DetailID").Tables[0];
		foreach (DataRow dr in lines.Rows)
		{
			DataRow row = tbl.NewRow();
			foreach (DataColumn col in lines.Columns)
				if (tbl.Columns.Contains(col.ColumnName) && dr[col] != DBNull.Value)
					row[col.ColumnName] = dr[col];
			tbl.Rows.Add(row);
		}
	}

	/// <summary>
	/// 去掉合计行（添加货品前）
	/// </summary>
	private void RemoveTotalRow()
	{
		if (TmpDataSet.Tables.Count == 0 || TmpDataSet.Tables[0].Rows.Count == 0)
			return;
		DataTable tbl = TmpDataSet.Tables[0];
		DataRow last = tbl.Rows[tbl.Rows.Count - 1];
		if (last[(int)OrderTableCols.GoodsName].ToString().Equals("合计") || last[(int)OrderTableCols.GoodsCode].ToString().Equals("合计"))
			tbl.Rows.Remove(last);
	}

	/// <summary>
	/// 计算每行金额（数量×单价）和合计行
	/// </summary>
	private void CalMoney()
	{
		if (TmpDataSet.Tables.Count == 0 || TmpDataSet.Tables[0].Rows.Count == 0)
			return;
		DataTable tbl = TmpDataSet.Tables[0];
		int last = tbl.Rows.Count - 1;
		bool hasTotal = tbl.Rows[last][(int)OrderTableCols.GoodsCode].ToString().Equals("合计") || tbl.Rows[last][(int)OrderTableCols.GoodsName].ToString().Equals("合计");
		if (hasTotal)
			tbl.Rows[last][(int)OrderTableCols.GoodsName] = "合计";
		int lines = hasTotal ? last : tbl.Rows.Count;
		for (int i = 0; i < lines; i++)
		{
			DataRow row = tbl.Rows[i];
			double nums = ToDouble(row[(int)OrderTableCols.Nums]);
			double price = ToDouble(row[(int)OrderTableCols.Price]);
			row[(int)OrderTableCols.CurStoreNums] = ToDouble(row[(int)OrderTableCols.CurStoreNums]);
			row[(int)OrderTableCols.Nums] = nums;
			row[(int)OrderTableCols.Price] = price;
			row[(int)OrderTableCols.AllMoney] = Math.Round(nums * price, 2);
			if (row[(int)OrderTableCols.BuyPrice] == DBNull.Value)
				row[(int)OrderTableCols.BuyPrice] = 0;
		}
		if (hasTotal && lines == 0)
		{
			tbl.Rows.RemoveAt(last);
			return;
		}
		new TtmpOrderProTable().CalTotalInfo(TmpDataSet);
		DataRow total = tbl.Rows[tbl.Rows.Count - 1];
		total[(int)OrderTableCols.GoodsName] = "合计";
		lblAllMoney.Text = ToDouble(total[(int)OrderTableCols.AllMoney]).ToString("0.00");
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
			if (DgBillList.Items.Count > 0 && TmpDataSet.Tables[0].Rows[TmpDataSet.Tables[0].Rows.Count - 1][(int)OrderTableCols.GoodsName].ToString().Equals("合计"))
				new TtmpOrderProTable().ProcessSumRow(DgBillList);
		}
		else
		{
			DgBillList.DataSource = null;
			DgBillList.DataBind();
		}
	}

	/// <summary>
	/// 按状态和权限显示按钮：未审核可保存、审核、删除；只读时只能关闭和打印
	/// </summary>
	private void SetButtons()
	{
		bool checkedOrder = !txStatus.Text.Equals("0");
		bool readOnly = Request.QueryString["readonly"] != null && Request.QueryString["readonly"].Equals("1");
		imgCheck.Visible = checkedOrder;
		miSave.Visible = !checkedOrder && !readOnly && (TGlobal.HaveRight(this.Page, RIGHT_MODULE, "A", "") || TGlobal.HaveRight(this.Page, RIGHT_MODULE, "M", ""));
		miCheck.Visible = !checkedOrder && !readOnly && TGlobal.HaveRight(this.Page, RIGHT_MODULE, "C", "");
		miDelete.Visible = !checkedOrder && !readOnly && OrderID > 0 && TGlobal.HaveRight(this.Page, RIGHT_MODULE, "D", "");
		btnAddPro.Visible = !checkedOrder && !readOnly;
		if (DgBillList.Columns.Count > 0)
			DgBillList.Columns[DgBillList.Columns.Count - 1].Visible = !checkedOrder && !readOnly;
		miPrint.Visible = OrderID > 0;
		if (OrderID > 0)
			miPrint.Attributes["onclick"] = "window.open('../BillPrint/OrderOfSellPrint.aspx?id=" + OrderID + "','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');return false;";
		miCheck.Attributes["onclick"] = "return confirm('真的要审核吗？');";
		miDelete.Attributes["onclick"] = "return confirm('真的要删除这张订单吗？');";
		btnAddPro.Attributes["onclick"] = "return selectOrderPro();";
	}

	private void Alert(bool ok, string msg)
	{
		Page.ClientScript.RegisterStartupScript(Page.GetType(), "jsMsg", TGlobal.JavascriptAlertInfo(ok, msg));
	}

	/// <summary>
	/// 保存订单；pStatus 为 1 时同时审核
	/// </summary>
	private void SaveOrder(int pStatus)
	{
		if (ddlCustomer.SelectedValue.Equals(""))
		{
			Alert(false, "请选择客户。");
			return;
		}
		if (TmpDataSet.Tables.Count == 0 || TmpDataSet.Tables[0].Rows.Count < 2)
		{
			Alert(false, "请选择订购产品。");
			return;
		}
		double upfront = 0;
		if (txUpfrontMoney.Text.Trim() != "" && !double.TryParse(txUpfrontMoney.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out upfront))
		{
			Alert(false, "订金应为数字。");
			return;
		}
		string empName = Convert.ToString(Session["EmpName"]);
		int custID = int.Parse(ddlCustomer.SelectedValue);
		long areaID;
		if (!long.TryParse(DBClass.QueryScalar("select AreaID from tCustomer where CustomerID=" + custID), out areaID))
			long.TryParse(txAreaID.Text, out areaID);

		TOrderOfSell order = new TOrderOfSell();
		order.OrderNO = txOrderNo.Text;
		order.CustomerID = custID;
		order.CustomerName = ddlCustomer.SelectedItem.Text;
		order.AreaID = areaID;
		order.TransTypeID = ddlTransType.SelectedValue.Equals("") ? 0 : long.Parse(ddlTransType.SelectedValue);
		order.SellerID = ddlSeller.SelectedValue.Equals("") ? 0 : int.Parse(ddlSeller.SelectedValue);
		order.LinkMan = txLinkMan.Text.Trim();
		order.Tel = txTel.Text.Trim();
		order.Mobile = txMobile.Text.Trim();
		order.Address = txAddress.Text.Trim();
		order.BuyDate = dpBuyDate.Date == DateTime.MinValue ? DateTime.Today : dpBuyDate.Date;
		order.GiveDate = dpGiveDate.Date == DateTime.MinValue ? order.BuyDate : dpGiveDate.Date;
		order.UpfrontMoney = upfront;
		order.FactoryDeputy = txFactoryDeputy.Text.Trim();
		order.OrderType = txOrderType.Text.Trim();
		order.Memo = txMemo.Text.Trim();
		order.WriteMan = lblWriteMan.Text.Equals("") ? empName : lblWriteMan.Text;
		order.WriteTime = DateTime.Now;
		order.Status = pStatus;
		if (pStatus == 1)
		{
			order.CheckMan = empName;
			order.CheckTime = DateTime.Now;
		}
		if (order.SaveOrderOfSell(OrderID, TmpDataSet))
		{
			txOrderID.Text = order.OrderID.ToString();
			txStatus.Text = pStatus.ToString();
			txReturn.Value = "ok";
			lblStatus.Text = StatusName(pStatus);
			if (pStatus == 1)
				lblCheckMan.Text = empName;
			lblWriteMan.Text = order.WriteMan;
			Alert(true, pStatus == 1 ? "订单审核成功。" : "订单保存成功。");
		}
		else
			Alert(false, "订单保存失败！");
	}
	#endregion

	#region 事件处理
	private void miSave_Click(object sender, ImageClickEventArgs e)
	{
		SaveOrder(0);
		BindGrid();
		SetButtons();
	}

	private void miCheck_Click(object sender, ImageClickEventArgs e)
	{
		SaveOrder(1);
		BindGrid();
		SetButtons();
	}

	private void miDelete_Click(object sender, ImageClickEventArgs e)
	{
		if (OrderID == 0 || !txStatus.Text.Equals("0"))
			return;
		if (new TOrderOfSell().Delete(OrderID) == 0)
		{
			Alert(true, "订单已删除。");
			Page.ClientScript.RegisterStartupScript(Page.GetType(), "jsClose", TGlobal.JavascriptCode("window.returnValue='ok';self.close();"));
		}
		else
			Alert(false, "删除订单失败！");
	}

	private void ddlCustomer_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (ddlCustomer.SelectedValue.Equals(""))
			return;
		TCustomer cust = new TCustomer(int.Parse(ddlCustomer.SelectedValue));
		txLinkMan.Text = cust.LinkMan;
		txTel.Text = cust.Tel1;
		txMobile.Text = cust.LinkMobile;
		txAddress.Text = cust.SendGoodsAdd.Equals("") ? cust.ContactAdd : cust.SendGoodsAdd;
		txAreaID.Text = DBClass.QueryScalar("select AreaID from tCustomer where CustomerID=" + int.Parse(ddlCustomer.SelectedValue));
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
