using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for SelectBillOfBuy.
	/// </summary>
	public partial class Ascx_SelectBillOfBuy : PageBase
	{
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so handlers it wires are attached before
		/// the base class starts its own initialisation.
		/// </summary>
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
		}
		#endregion

		private void Page_Load(object sender, EventArgs e)
		{
			// Put user code to initialize the page here
			if(!this.IsPostBack) // init page control
			{
				// GoodsType is read only on the first request. A missing value throws
				// NullReferenceException, and a non-numeric one throws FormatException.
				objBuy.GoodsType = int.Parse(Request.QueryString["GoodsType"].ToString());
			}
		}
	}
