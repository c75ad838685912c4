using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
/// 货品档案查看（/Product/ProductShow.aspx?ID=货品ID&amp;GoodsType=货品类型），货品列表双击行打开：档案内容和各仓库的库存
/// </summary>
public class Product_ProductShow : PageBase
{
	protected Label lblTitle;
	protected Label lblGoodsCode;
	protected Label lblGoodsName;
	protected Label lblClass;
	protected Label lblModel;
	protected Label lblSpec;
	protected Label lblColor;
	protected Label lblUnit;
	protected Label lblProcType;
	protected Label lblStoreNums;
	protected Label lblPrice;
	protected Label lblBuyPrice;
	protected Label lblMemo;
	protected DataGrid dgStore;
	protected xImageButton.MouseImage btnClose;
	protected HtmlForm Form1;

	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		InitializeComponent();
		base.OnInit(e);
	}

	private void InitializeComponent()
	{
		this.Load += new EventHandler(this.Page_Load);
	}
	#endregion

	private void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		btnClose.Attributes.Add("onclick", "window.close();return false;");
		int goodsType, goodsID;
		int.TryParse(Request.QueryString["GoodsType"], out goodsType);
		lblTitle.Text = TGlobal.GoodsTypeName(goodsType) + "档案";
		if (!int.TryParse(Request.QueryString["ID"], out goodsID))
			return;
		DataTable tbl = DBClass.dataSetQuery("select * from tGoods where GoodsID=" + goodsID).Tables[0];
		if (tbl.Rows.Count == 0)
			return;
		DataRow dr = tbl.Rows[0];
		lblGoodsCode.Text = dr["GoodsCode"].ToString();
		lblGoodsName.Text = dr["GoodsName"].ToString();
		if (dr["GoodsTypeID"] != DBNull.Value)
			lblClass.Text = new TGoodsType(Convert.ToInt32(dr["GoodsTypeID"]), goodsType).GetTypeFullName();
		lblModel.Text = dr["Model"].ToString();
		lblSpec.Text = dr["Spec"].ToString();
		lblColor.Text = dr["Color"].ToString();
		lblUnit.Text = dr["UnitName"].ToString();
		lblProcType.Text = dr["procType"].ToString().Equals("1") ? "组件" : "套件";
		lblStoreNums.Text = Convert.ToDouble(dr["CurStoreNums"]).ToString("0.##");
		lblPrice.Text = Convert.ToDouble(dr["Price"]).ToString("0.00");
		lblBuyPrice.Text = Convert.ToDouble(dr["BuyPrice"]).ToString("0.00");
		lblMemo.Text = dr["memo"].ToString();
		dgStore.DataSource = DBClass.dataSetQuery("select " + TGlobal.GetDBFuncFullName("fnGetStoreHoueFullName(StoreHouseID)") + " as HouseName,CurStoreNums from tProductStoreNums where GoodsID=" + goodsID + " order by StoreHouseID");
		dgStore.DataBind();
	}
}
