/*
 * User control on UserControlBase; its only code is an empty load handler, so it adds no runtime
 * logic of its own.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for ucSelectDept.
	/// </summary>
	public partial class Ascx_ucSelectDept : UserControlBase
	{

		protected void Page_Load(object sender, System.EventArgs e)
		{

		}
	}
