/*
 * Manages the unit conversions of one product: the product ID comes from the "ID" query value, and
 * the page shows the product's name and main unit, lists its conversion rows, and lets the user
 * add, edit and delete them. The product ID and main unit ID are kept in the tbGoodsID and
 * lbUnitID labels, and every later handler reads them back from there. After each change,
 * ReallyBind reloads the grid from TProduct.GoodsUnit. The alert scripts written with
 * Response.Write report the result of each change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using ZDClass;
using Com.Beldador.Storage;
using System.Web.SessionState;
public partial class Product_UnitDeploy : PageBase, IRequiresSessionState
{
    protected Label lbGoodsName;
    protected Label tbGoodsID;
    /// <summary>
    /// Holds the product's main unit ID as text, set by StartMethod, and parsed again by
    /// ReallyBind, btnAdd_Click and the duplicate check.
    /// </summary>
    protected Label lbUnitID;
    protected xImageButton.MouseImage btnClose;
    protected Label lbGoodsName2;
    protected TextBox tbUnitName;
    protected Label lbGoodsName3;
    protected DataGrid DgUnit;
    protected TextBox tbConvUnit;
    protected DropDownList ddlUnit;
    protected xImageButton.MouseImage btnAdd;
    protected HtmlForm Form1;
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.DgUnit.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgUnit_ItemCommand);
        this.DgUnit.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgUnit_CancelCommand);
        this.DgUnit.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgUnit_EditCommand);
        this.DgUnit.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgUnit_UpdateCommand);
        this.DgUnit.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DgUnit_ItemDataBound);
        this.btnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.btnAdd_Click);

    }

	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if (!this.IsPostBack)
		{
			// The client function SaveNewClick decides whether the add postback happens at all,
			// because returning false cancels the image button's submit.
			btnAdd.Attributes.Add("onclick","return SaveNewClick();");
			btnClose.Attributes.Add("onclick","window.close();");

			// Without an ID nothing is loaded, so the labels, grid and dropdown stay empty.
			if(Request.Params["ID"]!=null)
			{
				tbGoodsID.Text=Request.Params["ID"].ToString();
				// StartMethod must run before ReallyBind, because ReallyBind converts
				// lbUnitID.Text, which is empty until StartMethod fills it.
				StartMethod();	
				ReallyBind();
				ddlBind();

			}
		}
	}
	//-----------------------------------------绑定方法
	private void ReallyBind()	//查询绑定
	{
		DataSet ds= new TProduct().GoodsUnit(Convert.ToInt32(lbUnitID.Text),Convert.ToInt32(tbGoodsID.Text));

		DgUnit.DataSource=ds;
		DgUnit.DataBind();

	}
	private void StartMethod()	//初始化
	{
		TProduct goods=new TProduct(Convert.ToInt32(tbGoodsID.Text));
		lbUnitID.Text=goods.UnitID.ToString();
		lbGoodsName.Text=goods.Name;
		lbGoodsName2.Text=goods.Name;//商品名称
		lbGoodsName3.Text=goods.Name;
		tbUnitName.Text=goods.UnitName;//主单位

	}
	//--------------------------------------添加单位
	private void btnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		int ConvUnitID=0;
		int Num=Convert.ToInt32(tbConvUnit.Text.Trim().Replace("'","''"));
		// With no unit selected, ConvUnitID stays 0 and is still written to the row.
		if(!string.IsNullOrEmpty(ddlUnit.SelectedValue))
		{
			ConvUnitID=Convert.ToInt32(ddlUnit.SelectedValue);
		}
		TCompBase Comp=new TCompBase("tUnitConversion","ConvID");
		// The value order must match the column list passed to Add. For example, main unit 3,
		// chosen unit 5, number 12 and product 40 give "3,5,12,40".
		string sValues=lbUnitID.Text+","+ConvUnitID+","+Num+","+tbGoodsID.Text;
		//添加之前找相关方法之前判断有无该换算单位
		if(Comp.HaveNum(Convert.ToInt32(lbUnitID.Text),ConvUnitID,Convert.ToInt32(tbGoodsID.Text))==-2)
		{
			Response.Write("<script language=javascript>alert('该换算计量单位已经添加！');history.go(-1);</script>");
			return;
		}
		// Add returning 0 counts as success, and any other value goes to the failure alert.
		if(Comp.Add("UnitID,ConvUnitID,Nums,GoodID",sValues)==0)
		{
			ReallyBind();
			Response.Write("<script language=javascript>alert('添加成功！');history.go(-1);</script>");
		}
		else
		{
			Response.Write("<script language=javascript>alert('添加失败！');history.go(-1);</script>");
		}
	}
	private void ddlBind()//组合换算单位
	{
		StringBuilder SQL=new StringBuilder();
		SQL.Append("select ");
		SQL.Append("UnitID,UnitName,GoodsType");
		SQL.Append(" from ");
		SQL.Append("tUnit");
		// Only units with GoodsType 2 are offered as conversion targets.
		SQL.Append(" where GoodsType=2");
		DataTable dt= DBClass.dataSetQuery(SQL.ToString()).Tables[0];
		ddlUnit.DataTextField="UnitName";//该项在下拉列表框中显示的内容
		ddlUnit.DataValueField="UnitID";//每一项的值
		ddlUnit.DataSource=dt;
		ddlUnit.DataBind();

	}
	//-----------------------------------------删除等操作
	private void DgUnit_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
		if(e.CommandName=="DEL")
		{
			//获取选中的ID属性的值
			int ID=Convert.ToInt32(DgUnit.DataKeys[e.Item.ItemIndex]);
			TCompBase Comp=new TCompBase("tUnitConversion","ConvID",ID);
			if(Comp.Delete()==0)
			{
				Response.Write("<script language=javascript>alert('删除成功！');</script>");
				ReallyBind();
			}
			else
			{
				Response.Write("<script language=javascript>alert('删除失败！');</script>");
			}
		}
	}
	private void DgUnit_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
		// Setting -1 takes the grid out of edit mode, and the grid only redraws without the edit
		// row after the rebind.
		DgUnit.EditItemIndex=-1;
		ReallyBind();

	}
	private void DgUnit_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
		DgUnit.EditItemIndex=e.Item.ItemIndex;
		ReallyBind();
	}
	private void DgUnit_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
		int ID=Convert.ToInt32(DgUnit.DataKeys[e.Item.ItemIndex].ToString());
		string Nums=((TextBox)e.Item.FindControl("tbNums")).Text.Trim().Replace("'","''");
		decimal NumsValue;
		// Parsing with the invariant culture and NumberStyles.Number accepts "." as the decimal
		// point and allows thousands separators on any server culture. For example, "1,250.5"
		// becomes 1250.5.
		if(!decimal.TryParse(Nums,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.InvariantCulture,out NumsValue))
		{
			Response.Write("<script language=javascript>alert('修改失败！');history.go(-1);</script>");
			DgUnit.EditItemIndex=-1;
			ReallyBind();
			return;
		}
		// Formatting with the invariant culture again keeps "." as the decimal point in the SET
		// text, so 1250.5 becomes "Nums=1250.5".
		string sSet="Nums="+NumsValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
		TCompBase Comp=new TCompBase("tUnitConversion","ConvID",ID);
		if(Comp.Update(sSet)==0)
		{
			Response.Write("<script language=javascript>alert('修改成功！');</script>");
			DgUnit.EditItemIndex=-1;
			ReallyBind();
		}
		else
		{
			Response.Write("<script language=javascript>alert('修改失败！');history.go(-1);</script>");
			DgUnit.EditItemIndex=-1;
			ReallyBind();
		}
	}
	//-----------------------------------------------------添加删除小脚本
	private void DgUnit_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		// Only data rows are handled, because header, footer and edit rows have no "Button1" to
		// cast.
		if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
		{
			Button btnDel=(Button)e.Item.FindControl("Button1");
			// If confirm returns false, the delete postback is cancelled, so DgUnit_ItemCommand
			// never sees the "DEL" command.
			btnDel.Attributes.Add("onclick","return confirm('确定要删除？');");
		}
	}
}
