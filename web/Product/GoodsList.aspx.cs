using System;

/// <summary>
/// 货品档案列表（/Product/GoodsList.aspx?GoodsType=货品类型[&amp;VisibleD=1 价格修改][&amp;UnitDep=1 单位换算]），宿主 Product/Ascx/ucGoodsList.ascx
/// </summary>
public class Product_GoodsList : PageBase
{
	protected Product_Ascx_ucGoodsList ucGoodsList1;
	protected System.Web.UI.HtmlControls.HtmlForm Form1;

	protected void Page_Load(object sender, EventArgs e)
	{
		int goodsType;
		ucGoodsList1.InitType = int.TryParse(Request.QueryString["GoodsType"], out goodsType) ? goodsType : Com.Beldador.Storage.TGlobal.C_ProcType;
		if (Request.QueryString["VisibleD"] == "1")
			ucGoodsList1.VisibleD = 1;
		if (Request.QueryString["UnitDep"] == "1")
			ucGoodsList1.UnitDep = 1;
	}
}
