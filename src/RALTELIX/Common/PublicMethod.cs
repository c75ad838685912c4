using System;
using System.Web;

namespace RALTELIX.Common
{
	/// <summary>
	/// 页面公用方法
	/// </summary>
	public class PublicMethod
	{
		/// <summary>
		/// 检查用户是否已登录，未登录时转到登录页
		/// </summary>
		public static void CheckSession()
		{
			HttpContext ctx = HttpContext.Current;
			if (ctx.Session["EmpID"] == null)
				ctx.Response.Redirect(VirtualPathUtility.ToAbsolute("~/Default.aspx"));
		}
	}
}
