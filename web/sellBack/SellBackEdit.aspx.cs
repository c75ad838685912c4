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
/// 客户退货单编辑（/sellBack/SellBackEdit.aspx[?ID=退货单ID]），客户退货单列表和选择客户退货单窗口双击打开。
/// 客户、联系信息、退货日期；退货货品明细（数量、单价、金额、原因）与合计；保存、审核（退款记入客户收款 tSellPay）、删除、打印。
/// 明细保存在 ViewState["tmpProDataSet"]（TtmpSellBackProTable 的临时表，列序见 TDetailOfSellBack.TableCols，最后一行为合计行）。
/// </summary>
public partial class sellBack_SellBackEdit : PageBase
{
	private const int RIGHT_MODULE = 16002;
	private const int COL_CODE = (int)TDetailOfSellBack.TableCols.GoodsCode;
	private const int COL_PRICE = (int)TDetailOfSellBack.TableCols.Price;
	private const int COL_NUMS = (int)TDetailOfSellBack.TableCols.Nums;
	private const int COL_RATE = (int)TDetailOfSellBack.TableCols.Rate;
	private const int COL_MONEY = (int)TDetailOfSellBack.TableCols.SubMoney;

	private DataSet TmpDataSet
	{
		get
		{
			if (ViewState["tmpProDataSet"] == null)
				ViewState["tmpProDataSet"] = new DataSet();
			return (DataSet)ViewState["tmpProDataSet"];
		}
	}

	private int SellBackID
	{
		get
		{
			int id;
			return int.TryParse(txSellBackID.Text, out id) ? id : 0;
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
			if (int.TryParse(Request.QueryString["ID"] ?? Request.QueryString["id"], out id) && id > 0)
			{
				txSellBackID.Text = id.ToString();
				GetSellBackInfo(id);
				new TDetailOfSellBack().GetProDetailList(id, TmpDataSet);
			}
			else
			{
				txSellBackID.Text = "0";
				txStatus.Text = "0";
				txSellBackNo.Text = new TSellBack().GetNewNo(Session["EmpID"].ToString());
				dpSellBackDate.Date = DateTime.Today;
				lblWriteMan.Text = Convert.ToString(Session["EmpName"]);
				lblStatus.Text = "未审核";
			}
			lblCaption.Text = TGlobal.NAME_BILLOFCANCEL_SELL;
		}
		else if (TmpDataSet.Tables.Count > 0 && DgBillList.Items.Count > 0 && DgBillList.Items.Count == TmpDataSet.Tables[0].Rows.Count)
			UpdateDataSet();

		GenJavaScript();

		// 选择货品返回的ID串
		if (!txProList.Value.Equals(""))
		{
			AppendProList(txProList.Value.Trim(',').Split(','));
			txProList.Value = "";
		}
		CalMoney();
		BindGrid();
		SetButtons();
	}

	#region 私有函数
	/// <summary>
	/// 选择退货产品的客户端脚本
	/// </summary>
	private void GenJavaScript()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append("<script language='JavaScript' >\n");
		sb.Append("function selectBackPro()//选择退货产品\n");
		sb.Append("{\n");
		sb.Append("var proList=fnOpenModWinL1('../Buy/ASCX/SelectOnlyPro.aspx?GoodsType=" + TGlobal.C_ProcType + "','');\n");
		sb.Append("if((proList!='')&&(proList!=undefined)&&(proList!=null))\n");
		sb.Append("{document.getElementById('" + txProList.ClientID + "').value=proList;document.forms[0].submit();}\n");
		sb.Append("return false;\n");
		sb.Append("}\n");
		sb.Append("</script>\n");
		Page.ClientScript.RegisterStartupScript(this.GetType(), "selectBackPro", sb.ToString());
	}

	/// <summary>
	/// 客户、退款方式下拉框
	/// </summary>
	private void BindLists()
	{
		ddlCustomer.DataSource = DBClass.dataSetQuery("select CustomerID,ShortName from tCustomer where Type=1 and DelFlag=1 order by ShortName");
		ddlCustomer.DataTextField = "ShortName";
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
	private void GetSellBackInfo(int id)
	{
		TSellBack bill = new TSellBack(id);
		if (!bill.Validity)
			return;
		txSellBackNo.Text = bill.SellBackNO;
		string custID = bill.CustomerID.ToString();
		SelectValue(ddlCustomer, custID);
		if (ddlCustomer.SelectedValue != custID)
		{
			ddlCustomer.Items.Add(new ListItem(bill.CustomerName, custID));
			SelectValue(ddlCustomer, custID);
		}
		txAreaID.Text = bill.AreaID.ToString();
		txLinkMan.Text = bill.LinkMan;
		txTel.Text = bill.Tel;
		txMobile.Text = bill.Mobile;
		txAddress.Text = bill.Address;
		dpSellBackDate.Date = bill.SellBackDate;
		txFactoryDeputy.Text = bill.FactoryDeputy;
		txMemo.Text = bill.Memo;
		txStatus.Text = bill.Status.ToString();
		lblWriteMan.Text = bill.WriteMan;
		lblCheckMan.Text = bill.CheckMan;
		lblStatus.Text = bill.Status == 1 ? "已审核" : "未审核";
	}

	private static double ToDouble(object o)
	{
		double d;
		return o == null || o == DBNull.Value || !double.TryParse(o.ToString(), out d) ? 0 : d;
	}

	private bool IsTotalRow(DataRow row)
	{
		return row[COL_CODE].ToString().Equals("合计");
	}

	/// <summary>
	/// 取回网格中输入的数量、单价、原因（非数字按0）
	/// </summary>
	private void UpdateDataSet()
	{
		DataTable tbl = TmpDataSet.Tables[0];
		for (int i = 0; i < DgBillList.Items.Count; i++)
		{
			if (IsTotalRow(tbl.Rows[i]))
				continue;
			TextBox tbNum = (TextBox)DgBillList.Items[i].FindControl("tbNum");
			TextBox tbPrice = (TextBox)DgBillList.Items[i].FindControl("tbPrice");
			TextBox tbMemo = (TextBox)DgBillList.Items[i].FindControl("tbMemo");
			tbl.Rows[i][COL_NUMS] = ToDouble(tbNum.Text.Trim());
			tbl.Rows[i][COL_PRICE] = ToDouble(tbPrice.Text.Trim());
			tbl.Rows[i][(int)TDetailOfSellBack.TableCols.Memo] = tbMemo.Text;
		}
	}

	/// <summary>
	/// 添加退货产品（已在明细中的不再添加）
	/// </summary>
	private void AppendProList(string[] proIDList)
	{
		DataSet ds = TmpDataSet;
		if (ds.Tables.Count == 0)
		{
			ds.Tables.Add("tmpProList");
			new TtmpSellBackProTable().NewColumns(ds.Tables["tmpProList"].Columns);
		}
		DataTable tbl = ds.Tables["tmpProList"];
		TDetailOfSellBack detail = new TDetailOfSellBack();
		int custID;
		int.TryParse(ddlCustomer.SelectedValue, out custID);
		detail.CustomerID = custID;
		foreach (string s in proIDList)
		{
			int goodsID;
			if (!int.TryParse(s.Trim(), out goodsID) || tbl.Select("ProcID=" + goodsID).Length > 0)
				continue;
			SqlDataReader dr = detail.GetProDetailInfo(goodsID);
			if (dr == null)
			{
				DBClass.CloseConnection();
				continue;
			}
			if (dr.Read())
			{
				DataRow row = tbl.NewRow();
				for (int i = 0; i < dr.FieldCount; i++)
					if (tbl.Columns.Contains(dr.GetName(i)) && dr[i] != DBNull.Value)
						row[dr.GetName(i)] = dr[i];
				row[COL_RATE] = 100;
				int at = tbl.Rows.Count > 0 && IsTotalRow(tbl.Rows[tbl.Rows.Count - 1]) ? tbl.Rows.Count - 1 : tbl.Rows.Count;
				tbl.Rows.InsertAt(row, at);
			}
			dr.Close();
			DBClass.CloseConnection();
		}
	}

	/// <summary>
	/// 计算每行金额（数量×单价）和合计行
	/// </summary>
	private void CalMoney()
	{
		if (TmpDataSet.Tables.Count == 0)
			return;
		DataTable tbl = TmpDataSet.Tables[0];
		DataRow total = null;
		double nums = 0, money = 0;
		foreach (DataRow row in tbl.Rows)
		{
			if (IsTotalRow(row))
			{
				total = row;
				continue;
			}
			double n = ToDouble(row[COL_NUMS]), p = ToDouble(row[COL_PRICE]);
			row[COL_NUMS] = n;
			row[COL_PRICE] = p;
			row[COL_MONEY] = Math.Round(n * p, 2);
			nums += n;
			money += Math.Round(n * p, 2);
		}
		if (total == null && tbl.Rows.Count > 0)
		{
			total = tbl.NewRow();
			total[COL_CODE] = "合计";
			tbl.Rows.Add(total);
		}
		else if (total != null && tbl.Rows.Count == 1)
		{
			tbl.Rows.Remove(total);
			total = null;
		}
		if (total != null)
		{
			total[COL_NUMS] = nums;
			total[COL_MONEY] = money;
		}
		lblAllMoney.Text = money.ToString("0.00");
	}

	private void BindGrid()
	{
		DgBillList.DataSource = TmpDataSet.Tables.Count > 0 ? TmpDataSet.Tables[0] : null;
		DgBillList.DataBind();
		if (DgBillList.Items.Count > 0)
		{
			DataGridItem last = DgBillList.Items[DgBillList.Items.Count - 1];
			((TextBox)last.FindControl("tbNum")).ReadOnly = true;
			last.FindControl("tbPrice").Visible = false;
			last.FindControl("tbMemo").Visible = false;
			last.Cells[last.Cells.Count - 1].Text = "";
		}
	}

	/// <summary>
	/// 按状态和权限显示按钮：未审核可保存、审核、删除；已审核只能打印、关闭
	/// </summary>
	private void SetButtons()
	{
		bool checkedBill = !txStatus.Text.Equals("0");
		imgCheck.Visible = checkedBill;
		miSave.Visible = !checkedBill && (TGlobal.HaveRight(this.Page, RIGHT_MODULE, "A", "") || TGlobal.HaveRight(this.Page, RIGHT_MODULE, "M", ""));
		miCheck.Visible = !checkedBill && TGlobal.HaveRight(this.Page, RIGHT_MODULE, "C", "");
		ddlGatherType.Visible = miCheck.Visible;
		miDelete.Visible = !checkedBill && SellBackID > 0 && TGlobal.HaveRight(this.Page, RIGHT_MODULE, "D", "");
		btnAddPro.Visible = !checkedBill;
		if (DgBillList.Columns.Count > 0)
			DgBillList.Columns[DgBillList.Columns.Count - 1].Visible = !checkedBill;
		miPrint.Visible = SellBackID > 0;
		if (SellBackID > 0)
			miPrint.Attributes["onclick"] = "window.open('../BillPrint/SellBackPrint.aspx?id=" + SellBackID + "','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');return false;";
		miCheck.Attributes["onclick"] = "return confirm('审核后退款记入客户帐，真的要审核吗？');";
		miDelete.Attributes["onclick"] = "return confirm('真的要删除这张退货单吗？');";
		btnAddPro.Attributes["onclick"] = "return selectBackPro();";
	}

	private void Alert(bool ok, string msg)
	{
		Page.ClientScript.RegisterStartupScript(Page.GetType(), "jsMsg", TGlobal.JavascriptAlertInfo(ok, msg));
	}

	/// <summary>
	/// 保存退货单；pStatus 为 1 时同时审核
	/// </summary>
	private void SaveSellBack(int pStatus)
	{
		if (ddlCustomer.SelectedValue.Equals(""))
		{
			Alert(false, "请选择客户。");
			return;
		}
		if (TmpDataSet.Tables.Count == 0 || TmpDataSet.Tables[0].Rows.Count < 2)
		{
			Alert(false, "请选择退货产品。");
			return;
		}
		string empName = Convert.ToString(Session["EmpName"]);
		int custID = int.Parse(ddlCustomer.SelectedValue);
		long areaID;
		if (!long.TryParse(DBClass.QueryScalar("select AreaID from tCustomer where CustomerID=" + custID), out areaID))
			long.TryParse(txAreaID.Text, out areaID);

		TSellBack bill = new TSellBack();
		bill.SellBackNO = txSellBackNo.Text;
		bill.CompID = Convert.ToString(Session["CompID"]);
		bill.CustomerID = custID;
		bill.CustomerName = ddlCustomer.SelectedItem.Text;
		bill.AreaID = areaID;
		bill.LinkMan = txLinkMan.Text.Trim();
		bill.Tel = txTel.Text.Trim();
		bill.Mobile = txMobile.Text.Trim();
		bill.Address = txAddress.Text.Trim();
		bill.SellBackDate = dpSellBackDate.Date == DateTime.MinValue ? DateTime.Today : dpSellBackDate.Date;
		bill.FactoryDeputy = txFactoryDeputy.Text.Trim();
		bill.Memo = txMemo.Text.Trim();
		bill.UpfrontMoney = 0;
		bill.WriteMan = lblWriteMan.Text.Equals("") ? empName : lblWriteMan.Text;
		bill.WriteTime = DateTime.Now;
		bill.Status = pStatus;
		if (pStatus == 1)
		{
			bill.CheckMan = empName;
			bill.CheckTime = DateTime.Now;
		}
		string gatherType = ddlGatherType.SelectedValue.Equals("") ? null : ddlGatherType.SelectedValue;
		if (bill.SaveSellBack(SellBackID, TmpDataSet, gatherType))
		{
			txSellBackID.Text = bill.SellBackID.ToString();
			txStatus.Text = pStatus.ToString();
			txReturn.Value = "ok";
			lblStatus.Text = pStatus == 1 ? "已审核" : "未审核";
			if (pStatus == 1)
				lblCheckMan.Text = empName;
			lblWriteMan.Text = bill.WriteMan;
			Alert(true, pStatus == 1 ? "退货单审核成功。" : "退货单保存成功。");
		}
		else
			Alert(false, "退货单保存失败！");
	}
	#endregion

	#region 事件处理
	private void miSave_Click(object sender, ImageClickEventArgs e)
	{
		SaveSellBack(0);
		BindGrid();
		SetButtons();
	}

	private void miCheck_Click(object sender, ImageClickEventArgs e)
	{
		SaveSellBack(1);
		BindGrid();
		SetButtons();
	}

	private void miDelete_Click(object sender, ImageClickEventArgs e)
	{
		if (SellBackID == 0 || !txStatus.Text.Equals("0"))
			return;
		if (new TSellBack().Delete(SellBackID) == 0)
		{
			Alert(true, "退货单已删除。");
			Page.ClientScript.RegisterStartupScript(Page.GetType(), "jsClose", TGlobal.JavascriptCode("window.returnValue='ok';self.close();"));
		}
		else
			Alert(false, "删除退货单失败！");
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
		if (e.Item.ItemIndex < tbl.Rows.Count && !IsTotalRow(tbl.Rows[e.Item.ItemIndex]))
		{
			tbl.Rows.RemoveAt(e.Item.ItemIndex);
			CalMoney();
			BindGrid();
			SetButtons();
		}
	}
	#endregion
}
