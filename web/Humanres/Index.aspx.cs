/*
 * Code-behind for the human resources index page. Its Page_Load is empty, so the markup alone
 * defines what is shown.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using BusinessClass;

	/// <summary>
	/// Index 的摘要说明。
	/// </summary>
	public partial class Humanres_Index : System.Web.UI.Page
	{

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
