using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

/// <summary>
/// 销售单查询列表（/Ascx/BillOfSell.ascx）：按客户、地区、单号、日期和状态查询 tBillOfSell，双击打开单据。
/// 属性（在宿主页标记中设置）：
///   InitType  0 审核（状态可选，缺省未审核）；≥1 只列已审核；-1 销售退货（只列已审核，按退货状态筛选）
///   AllowEdit 1 可编辑；0 只读打开（&amp;readonly=1）
///   GotoPage  打开单据的页面（?id=单据ID），为空时打开销售单查看页
///   PageLabel 标题
/// </summary>
public partial class Ascx_BillOfSell : UserControlBase
{
	public int AllowEdit = 1;
	public int InitType = 0;
	public string GotoPage = "";
	public string PageLabel = "";

	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		InitializeComponent();
		base.OnInit(e);

		miClose.Attributes.Add("onclick", "self.close();return false;");
		dgBillOfSellList.DataKeyField = "BillOfSellID";
		if (!Page.IsPostBack)
		{
			ddlStatus.Items.Clear();
			if (InitType == 0)
			{
				ddlStatus.Items.Add(new ListItem("--所有--", ""));
				ddlStatus.Items.Add(new ListItem("未审核", "0"));
				ddlStatus.Items.Add(new ListItem("已审核", "1"));
				ddlStatus.SelectedIndex = 1;
				lblCaption.Text = "销售管理 -> 销售单审核";
			}
			else if (InitType >= 1)
			{
				ddlStatus.Visible = false;
				lblStatus.Visible = false;
				lblCaption.Text = "销售管理 -> 已审核销售单";
			}
			else
			{
				ddlStatus.Items.Add(new ListItem("--所有--", ""));
				ddlStatus.Items.Add(new ListItem("无退货", "0"));
				ddlStatus.Items.Add(new ListItem("退货未审核", "1"));
				ddlStatus.Items.Add(new ListItem("退货已完成", "2"));
				lblCaption.Text = "销售管理 -> 销售单退货处理";
			}
			if (!PageLabel.Equals(""))
				lblCaption.Text = PageLabel;
			dpFromDate.Date = DateTime.Parse("0001-1-1");
			dpTillDate.Date = DateTime.Parse("0001-1-1");
		}
	}

	private void InitializeComponent()
	{
		this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
		this.dgBillOfSellList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBillOfSellList_ItemDataBound);
		this.Pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.Pager_PageChanged);
	}
	#endregion

	private void Page_Load(object sender, EventArgs e)
	{
		if (!TGlobal.CheckRight(this.Page, 16001, "Q", ""))
			return;
		Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "clientName", "<script language='JavaScript' >\n clientName='" + this.ClientID + "';\n</script>\n");
		GenJavaScript();
		genSQL();
		if (ViewState["CurrentPageIndex"] == null)
			ViewState["CurrentPageIndex"] = "1";
		Pager.CurrentPageIndex = int.Parse(ViewState["CurrentPageIndex"].ToString());
		MultiList();
	}

	/// <summary>
	/// 打开销售单的客户端脚本
	/// </summary>
	private void GenJavaScript()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("<script language='JavaScript' >\n");
		sb.Append("function openBillOfSell(billID)//打开销售单\n");
		sb.Append("{\n");
		sb.Append("var tmpObj;\n");
		if (GotoPage.Equals(""))
			sb.Append("tmpObj=fnOpenModWinL1('../sell/billOfSellView.aspx?ID='+billID,'');\n");
		else if (AllowEdit == 1)
			sb.Append("tmpObj=fnOpenModWinL1('" + GotoPage + "?id='+billID,'');\n");
		else
			sb.Append("tmpObj=fnOpenModWinL1('" + GotoPage + "?id='+billID+'&readonly=1','');\n");
		sb.Append("if((tmpObj!='')&&(tmpObj!=undefined))\n");
		sb.Append("document.forms[0].submit();\n");
		sb.Append("}\n");
		sb.Append("</script>\n");
		Page.ClientScript.RegisterStartupScript(this.GetType(), "GotoPage", sb.ToString());
	}

	/// <summary>
	/// 生成查询语句
	/// </summary>
	private void genSQL()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("Select BillOfSellID,isnull(MakeBillDate,'') MakeBillDate,BillNO,CustomerName,Tel,AllMoney,FactAllMoney,CountAllMoney,WriteMan,isnull(CheckMan,'') CheckMan,isnull(CheckDate,'') CheckDate,");
		if (InitType != -1)
			sb.Append("CASE Status when 0 then '<font style=''color:red'' >未审核</font>' when 1 then '已审核' end Status,");
		else
			sb.Append("CASE CancelStatus when 0 then '无退货' when 1 then '<font style=''color:red'' >退货未审核</font>' when 2 then '退货已完成' end Status,");
		sb.Append("PayMoney,NoPayMoney From tBillOfSell where");
		if (txAreaName.Text.Equals(""))
			txAreaID.Text = "";
		if (txCsrName.Text.Equals(""))
			txCsrID.Text = "";
		if (!txAreaID.Text.Equals(""))
			sb.Append(" AreaID in (" + getAreaClassStr(txAreaID.Text) + ") AND");
		if (!txCsrID.Text.Equals(""))
			sb.Append(" CustomerID=" + SqlNumber(txCsrID.Text) + " AND");
		else if (!txCsrName.Text.Equals(""))
			sb.Append(" CustomerName like '%" + txCsrName.Text.Replace("'", "''") + "%' AND");
		if (!txBillOfSellNo.Text.Equals(""))
			sb.Append(" BillNO like '" + txBillOfSellNo.Text.Replace("'", "''") + "%' AND");
		if (!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
			sb.Append(" MakeBillDate>='" + dpFromDate.Date.ToString("yyyy-MM-dd") + "' AND");
		if (!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
			sb.Append(" MakeBillDate<'" + dpTillDate.Date.AddDays(1).ToString("yyyy-MM-dd") + "' AND");
		if (InitType == -1)
		{
			if (!ddlStatus.SelectedValue.Equals(""))
				sb.Append(" Status=1 and CancelStatus=" + SqlNumber(ddlStatus.SelectedValue));
			else
				sb.Append(" Status=1");
		}
		else if (InitType >= 1)
			sb.Append(" Status=1");
		else if (!ddlStatus.SelectedValue.Equals(""))
			sb.Append(" Status=" + SqlNumber(ddlStatus.SelectedValue));
		else
			sb.Append(" Status>=0");
		ViewState["BillOfSellSQL"] = sb.ToString();
	}

	/// <summary>
	/// 将输入转为SQL数值，非数值时为NULL
	/// </summary>
	private static string SqlNumber(string value)
	{
		long number;
		return long.TryParse(value.Trim(), out number) ? number.ToString() : "NULL";
	}

	/// <summary>
	/// 地区及其下级地区的ID串
	/// </summary>
	private string getAreaClassStr(string areaID)
	{
		string ids = ZDClass.DBClass.QueryScalar("select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + SqlNumber(areaID) + ",0,0)"));
		return ids.Equals("") ? SqlNumber(areaID) : ids;
	}

	/// <summary>
	/// 分页显示
	/// </summary>
	private void MultiList()
	{
		int recordCount = 0;
		int pageCount = 0;
		if (ViewState["BillOfSellSQL"] != null)
		{
			Pager.PageSize = TGlobal.PAGESIZE;
			DataSet ds = new TBillOfSell().MultPageList(ViewState["BillOfSellSQL"].ToString(), Pager.CurrentPageIndex, Pager.PageSize, ref recordCount, ref pageCount);
			dgBillOfSellList.DataSource = ds;
			dgBillOfSellList.DataBind();
			Pager.RecordCount = recordCount;
			Pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", Pager.CurrentPageIndex, Pager.PageCount, Pager.RecordCount, Pager.PageSize);
		}
	}

	private void btnSearch_Click(object sender, ImageClickEventArgs e)
	{
		ViewState["CurrentPageIndex"] = "1";
		Pager.CurrentPageIndex = 1;
		MultiList();
	}

	private void dgBillOfSellList_ItemDataBound(object sender, DataGridItemEventArgs e)
	{
		if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
		{
			string billID = dgBillOfSellList.DataKeys[e.Item.ItemIndex].ToString();
			if (AllowEdit != 1)
				e.Item.Cells[e.Item.Cells.Count - 1].Text = e.Item.Cells[e.Item.Cells.Count - 1].Text.Replace("操作", "查看");
			TGlobal.DataGridBindMouseEvent(e, "openBillOfSell(" + billID + ");");
		}
	}

	private void Pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
	{
		ViewState["CurrentPageIndex"] = e.NewPageIndex;
		Pager.CurrentPageIndex = e.NewPageIndex;
		MultiList();
	}
}
