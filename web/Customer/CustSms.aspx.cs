namespace Com.Beldador.Control
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Com.Beldador.Storage;

	/// <summary>
	///		CustSms 的摘要说明。
	/// </summary>
	public partial class Customer_CustSms : PageBase
	{
		protected System.Web.UI.WebControls.Label LabMange1;
		// 自定义属性
		protected System.Web.UI.WebControls.TextBox PG;
		protected System.Web.UI.WebControls.Label lbCustID;
		protected xImageButton.MouseImage ImageButton1;
		protected xImageButton.MouseImage btnClose;

		protected Customer_Ascx_CustInfo CustInfo1;
		protected System.Web.UI.WebControls.DataGrid dgSMSCust;
		protected Wuqi.Webdiyer.AspNetPager anpSMSCust;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				btnClose.Attributes.Add("onclick", "window.close();");

				if(Request.Params["CutID"]!=null)
				{
					CustInfo1.BgColor = "S";
					CustInfo1.CutID = HttpUtility.HtmlEncode(Request.Params["CutID"].ToString());
					lbCustID.Text = HttpUtility.HtmlEncode(Request.Params["CutID"].ToString());
							
					ImageButton1.Attributes.Add("onclick", "fnOpenModWinM('../Customer/SMSSend.aspx?CustID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.Params["CutID"].ToString())) + "','CustEditModl1');self.location.href=self.location.href;");
				}

			
				WhereMethod();
				SMSCustBind();
		
			}
		}

		protected string WhereStr;
		protected TSmsCust SMSCustExp;

		//Where的条件，默认为 WhereStr = “1=1”

		private void WhereMethod()
		{
			WhereStr = "1=1";
			
			if(Request.Params["CutID"]!=null)
			{
				int custID;
				int.TryParse(Request.Params["CutID"].ToString(), out custID);
				WhereStr = WhereStr + " and CustomerID=" + custID.ToString();
			}			
			
			
			this.ViewState["WhereStr"] = WhereStr;
		}

		//显示列表
		private void SMSCustBind()
		{
			int RecordCount = 0,PageCount = 1;
			
			WhereStr = ViewState["WhereStr"].ToString();
			SMSCustExp = new TSmsCust();
			anpSMSCust.PageSize = TGlobal.PAGESIZE;
			DataSet ds1 = SMSCustExp.GetSMSCustList(WhereStr, anpSMSCust.CurrentPageIndex, anpSMSCust.PageSize, out RecordCount, out PageCount);
			TGlobal.SortDataSet(ds1,"SMSContent");
			dgSMSCust.DataSource = ds1;
			dgSMSCust.DataBind();
			anpSMSCust.RecordCount = RecordCount;
				

		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgSMSCust.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgSMSCust_ItemDataBound);
			this.anpSMSCust.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpSMSCust_PageChanged);

		}
		#endregion
		
		private void dgSMSCust_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			//鼠标悬浮事件
			if (e.Item.ItemType == ListItemType.Item || 
				e.Item.ItemType == ListItemType.AlternatingItem)
			{
                TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWinM('../js/modalWin.htm?page=../Customer/SMSSend.aspx?SMSID=" + this.dgSMSCust.DataKeys[e.Item.ItemIndex].ToString() + "','ServoceMod')");
			}
		}
		private void anpSMSCust_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			anpSMSCust.CurrentPageIndex = e.NewPageIndex;
			SMSCustBind();
		}
	}
}
