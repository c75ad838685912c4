/*
 * Hosts a product selection control: a "GoodsType" query value sets its integer type, and any
 * "storeRoomID" value turns on store products.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public class Buy_ASCX_SelectOnlyPro1 : PageBase
{
	protected Ascx_ProSelectDetail ProSelectDetail1;
	protected System.Web.UI.HtmlControls.HtmlForm Form1;

	protected void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if (Request.QueryString["GoodsType"] != null)
			ProSelectDetail1.InitType = int.Parse(Request.QueryString["GoodsType"]);
		ProSelectDetail1.ShowStorePro = Request.QueryString["storeRoomID"] != null;
	}
}
