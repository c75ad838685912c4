using System;
using System.Web.UI;

/// <summary>
/// 业务页面的基类：会话中没有登录的员工时转到登录页
/// </summary>
public class PageBase : Page
{
	protected override void OnInit(EventArgs e)
	{
		if (Session["EmpID"] == null)
			Response.Redirect(ResolveUrl("~/Default.aspx"));
		base.OnInit(e);
	}
}

/// <summary>
/// 用户控件的基类
/// </summary>
public class UserControlBase : UserControl
{
}

/// <summary>
/// 主框架页的基类
/// </summary>
public class MainPageBase : PageBase
{
}
