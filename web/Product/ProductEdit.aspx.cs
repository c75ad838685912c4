using System;
using System.Data;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
/// 货品档案编辑（/Product/ProductEdit.aspx?GoodsType=货品类型[&amp;objID=货品ID]），由货品列表 ucGoodsList 的"添加"、"修改"打开：
/// 编号、名称、类别、型号、规格、颜色、单位、套件/组件、单价、进价、库存上下限、备注，写入 tGoods；保存后对话框返回 "edited"。
/// </summary>
public class Product_ProductEdit : PageBase
{
	protected Label lblTitle;
	protected TextBox txGoodsCode;
	protected TextBox txGoodsName;
	protected TextBox txClassName;
	protected TextBox txClassID;
	protected DropDownList ddlModel;
	protected DropDownList ddlSpec;
	protected TextBox txColor;
	protected DropDownList ddlUnit;
	protected DropDownList ddlProcType;
	protected TextBox txPrice;
	protected TextBox txBuyPrice;
	protected TextBox txLowStore;
	protected TextBox txUpperStore;
	protected TextBox txMemo;
	protected xImageButton.MouseImage btnSave;
	protected xImageButton.MouseImage btnClose;
	protected HtmlForm Form1;

	/// <summary>
	/// 货品类型：0 原材料，1 半成品，2 产品，3 配件，4 易耗品
	/// </summary>
	protected int GoodsType
	{
		get
		{
			int type;
			return int.TryParse(Request.QueryString["GoodsType"], out type) ? type : TGlobal.C_ProcType;
		}
	}

	private int ObjID
	{
		get
		{
			int id;
			return int.TryParse(Request.QueryString["objID"], out id) ? id : 0;
		}
	}

	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		InitializeComponent();
		base.OnInit(e);
	}

	private void InitializeComponent()
	{
		this.Load += new EventHandler(this.Page_Load);
		this.btnSave.Click += new ImageClickEventHandler(this.btnSave_Click);
	}
	#endregion

	private void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{
			btnClose.Attributes.Add("onclick", "window.close();return false;");
			lblTitle.Text = TGlobal.GoodsTypeName(GoodsType) + "档案";
			BindLists();
			if (ObjID > 0)
				FillData(ObjID);
		}
	}

	/// <summary>
	/// 型号、规格（按货品类型的基础数据）、单位
	/// </summary>
	private void BindLists()
	{
		int modelType, specType;
		switch (GoodsType)
		{
			case 0: modelType = TGlobal.C_MaterModel; specType = TGlobal.C_MaterSpec; break;
			case 1: modelType = TGlobal.C_MidProcModel; specType = TGlobal.C_MidProcSpec; break;
			case 3: modelType = TGlobal.C_PackModel; specType = TGlobal.C_PackSpe; break;
			case 4: modelType = TGlobal.C_OfficeModel; specType = TGlobal.C_OfficeSpe; break;
			default: modelType = TGlobal.C_ProcModel; specType = TGlobal.C_ProcSpe; break;
		}
		BindBaseData(ddlModel, modelType);
		BindBaseData(ddlSpec, specType);
		ddlUnit.DataSource = DBClass.dataSetQuery("select UnitID,UnitName from tUnit order by UnitName");
		ddlUnit.DataTextField = "UnitName";
		ddlUnit.DataValueField = "UnitID";
		ddlUnit.DataBind();
		ddlUnit.Items.Insert(0, new ListItem("", "0"));
	}

	private static void BindBaseData(DropDownList ddl, int dataType)
	{
		ddl.DataSource = DBClass.dataSetQuery("select DataID,DataValue from tBaseData where Enabled=1 and DataType=" + dataType + " order by DataID");
		ddl.DataTextField = "DataValue";
		ddl.DataValueField = "DataID";
		ddl.DataBind();
		ddl.Items.Insert(0, new ListItem("", "0"));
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

	private static string Num(object o)
	{
		return o == null || o == DBNull.Value ? "0" : Convert.ToDouble(o).ToString("0.####");
	}

	private void FillData(int goodsID)
	{
		DataTable tbl = DBClass.dataSetQuery("select * from tGoods where GoodsID=" + goodsID).Tables[0];
		if (tbl.Rows.Count == 0)
			return;
		DataRow dr = tbl.Rows[0];
		txGoodsCode.Text = dr["GoodsCode"].ToString();
		txGoodsName.Text = dr["GoodsName"].ToString();
		txClassID.Text = dr["GoodsTypeID"].ToString();
		if (!txClassID.Text.Equals(""))
			txClassName.Text = new TGoodsType(int.Parse(txClassID.Text), GoodsType).GetTypeFullName();
		SelectValue(ddlModel, dr["ModelID"].ToString());
		SelectValue(ddlSpec, dr["SpecID"].ToString());
		txColor.Text = dr["Color"].ToString();
		SelectValue(ddlUnit, dr["UnitID"].ToString());
		SelectValue(ddlProcType, dr["procType"].ToString());
		txPrice.Text = Num(dr["Price"]);
		txBuyPrice.Text = Num(dr["BuyPrice"]);
		txLowStore.Text = Num(dr["LowStoreCount"]);
		txUpperStore.Text = Num(dr["UpperStoreCount"]);
		txMemo.Text = dr["memo"].ToString();
	}

	private static string Text(string s)
	{
		return "'" + (s ?? "").Trim().Replace("'", "''") + "'";
	}

	private static string Number(string s)
	{
		double d;
		return double.TryParse((s ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d.ToString(CultureInfo.InvariantCulture) : "0";
	}

	private static string ID(string s)
	{
		int i;
		return int.TryParse(s, out i) && i > 0 ? i.ToString() : "null";
	}

	private void Alert(bool ok, string msg)
	{
		ClientScript.RegisterStartupScript(GetType(), "jsMsg", TGlobal.JavascriptAlertInfo(ok, msg));
	}

	private void btnSave_Click(object sender, ImageClickEventArgs e)
	{
		if (txGoodsCode.Text.Trim().Equals("") || txGoodsName.Text.Trim().Equals(""))
		{
			Alert(false, "请输入编号和名称。");
			return;
		}
		string model = ddlModel.SelectedValue.Equals("0") ? "" : ddlModel.SelectedItem.Text;
		string spec = ddlSpec.SelectedValue.Equals("0") ? "" : ddlSpec.SelectedItem.Text;
		string unit = ddlUnit.SelectedValue.Equals("0") ? "" : ddlUnit.SelectedItem.Text;
		struUniqueDescribe unique = new struUniqueDescribe();
		unique.pstrField = "GoodsCode";
		unique.pstrValue = txGoodsCode.Text.Trim();

		TProduct goods = new TProduct();
		int result;
		if (ObjID > 0)
		{
			goods.ID = ObjID;
			result = goods.Update("GoodsCode=" + Text(txGoodsCode.Text) + ",GoodsName=" + Text(txGoodsName.Text) + ",GoodsTypeID=" + ID(txClassID.Text)
				+ ",ModelID=" + ID(ddlModel.SelectedValue) + ",Model=" + Text(model) + ",SpecID=" + ID(ddlSpec.SelectedValue) + ",Spec=" + Text(spec)
				+ ",Color=" + Text(txColor.Text) + ",UnitID=" + ID(ddlUnit.SelectedValue) + ",UnitName=" + Text(unit) + ",procType=" + int.Parse(ddlProcType.SelectedValue)
				+ ",Price=" + Number(txPrice.Text) + ",BuyPrice=" + Number(txBuyPrice.Text) + ",LowStoreCount=" + Number(txLowStore.Text)
				+ ",UpperStoreCount=" + Number(txUpperStore.Text) + ",memo=" + Text(txMemo.Text), unique);
		}
		else
		{
			result = goods.Add("GoodsCode,GoodsName,GoodsType,GoodsTypeID,ModelID,Model,SpecID,Spec,Color,UnitID,UnitName,procType,Price,BuyPrice,LowStoreCount,UpperStoreCount,memo,DelFlag",
				Text(txGoodsCode.Text) + "," + Text(txGoodsName.Text) + "," + GoodsType + "," + ID(txClassID.Text) + "," + ID(ddlModel.SelectedValue) + "," + Text(model)
				+ "," + ID(ddlSpec.SelectedValue) + "," + Text(spec) + "," + Text(txColor.Text) + "," + ID(ddlUnit.SelectedValue) + "," + Text(unit)
				+ "," + int.Parse(ddlProcType.SelectedValue) + "," + Number(txPrice.Text) + "," + Number(txBuyPrice.Text) + "," + Number(txLowStore.Text)
				+ "," + Number(txUpperStore.Text) + "," + Text(txMemo.Text) + ",1", unique);
		}
		if (result == 0)
		{
			Alert(true, "保存成功。");
			ClientScript.RegisterStartupScript(GetType(), "jsClose", TGlobal.JavascriptCode("window.returnValue='edited';window.close();"));
		}
		else if (result == -2)
			Alert(false, "编号已经存在。");
		else
			Alert(false, "保存失败！");
	}
}
