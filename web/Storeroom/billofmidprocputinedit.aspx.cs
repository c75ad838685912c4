/*
 * On its first request the page only calls RALTELIX.Common.PublicMethod.CheckSession; postbacks do
 * nothing here.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Storeroom_billofmidprocputinedit : PageBase
{

	protected void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!IsPostBack)
		{
			// 检查用户是否合法
			RALTELIX.Common.PublicMethod.CheckSession();
		}
	}
}
