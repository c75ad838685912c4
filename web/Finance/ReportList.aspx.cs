/*
 * Lists report titles in a paged grid, optionally limited by a MakeBillDate range. WhereBind and
 * the search handler build the filter and keep it in ViewState. StartBind and page changes reuse
 * it across postbacks without re-reading the date pickers. Each data row opens its report in a
 * modal window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using CustomControls;

	public partial class Finance_ReportList : PageBase
	{
		
		protected xImageButton.MouseImage btnClose;
		protected CustomControls.DatePicker dpStartDate;
		protected CustomControls.DatePicker dpEndDate;
		protected System.Web.UI.WebControls.ImageButton bnSerach;
		protected System.Web.UI.WebControls.DataGrid dgSell;
        protected Wuqi.Webdiyer.AspNetPager anpSellPay; 
		
		private string WhereStr;
		
		#region 页面载入
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs first on every request; without query right 18008 the page either redirects or
			// stops.
			ISPower();
			if (!IsPostBack)
			{
				// Midnight on 0001-01-01 is DateTime.MinValue, used here to mean no bound set.
				dpStartDate.Date =System.DateTime.Parse("0001-1-1 0:00:00") ;
				dpEndDate.Date = System.DateTime.Parse("0001-1-1 0:00:00");
				btnClose.Attributes.Add("onclick","window.close();");
				WhereBind();
				StartBind();
			}
		}
		#endregion

		#region 搜索功能->绑定信息
		private void bnSerach_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			WhereBind();
			// Both bounds give a closed range and one bound an open-ended range. With neither set,
			// only the base 1=1 filter applies.
			if (dpStartDate.Date!=System.DateTime.Parse("0001-1-1 0:00:00")   &&  dpEndDate.Date!= System.DateTime.Parse("0001-1-1 0:00:00")  )
				WhereStr  +=" and MakeBillDate>='"+dpStartDate.Date+"' and MakeBillDate<='"+dpEndDate.Date+"'" ;				
			else if(dpStartDate.Date!=System.DateTime.Parse("0001-1-1 0:00:00") &&   dpEndDate.Date==System.DateTime.Parse("0001-1-1 0:00:00"))
				WhereStr +=" and MakeBillDate>='"+dpStartDate.Date+"'" ;				
			else if(dpStartDate.Date==System.DateTime.Parse("0001-1-1 0:00:00") && dpEndDate.Date!=System.DateTime.Parse("0001-1-1 0:00:00")  )
				WhereStr +=" and MakeBillDate<='"+dpEndDate.Date+"'" ;
				

			ViewState["WhereStr"] = WhereStr;
			// A new search always restarts at page 1.
			this.anpSellPay.CurrentPageIndex = 1;
			this.StartBind();
		}
		#endregion

		#region 数据绑定
		
		private void WhereBind()
		{
			WhereStr = "1=1";
			ViewState["WhereStr"] = WhereStr;
		}

		private void StartBind()
		{
			int RecordCount = 0;
			int Pages = 1;
			// Needs ViewState["WhereStr"] to be set first, by WhereBind or a search.
			WhereStr = ViewState["WhereStr"].ToString();;
			TSellPay t = new TSellPay(); 
			anpSellPay.PageSize = Com.Beldador.Storage.TGlobal.PAGESIZE;
			DataSet ds = t.GetReportTitleList(WhereStr,anpSellPay.CurrentPageIndex,anpSellPay.PageSize,out RecordCount,out Pages);
           
			  this.dgSell.DataSource = ds;
			  this.dgSell.DataBind();
            anpSellPay.RecordCount = RecordCount;
            // PageCount is read after RecordCount is assigned, so the text shows the new total.
            anpSellPay.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", anpSellPay.CurrentPageIndex, anpSellPay.PageCount, anpSellPay.RecordCount, anpSellPay.PageSize);
					
		}
		#endregion

	

		private void anpSellPay_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			this.anpSellPay.CurrentPageIndex = e.NewPageIndex;
			this.StartBind();
		}

		private void dgSell_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType  == ListItemType.Item    ||   e.Item.ItemType  == ListItemType.AlternatingItem   )
			{	
				// Only item and alternating rows get the click; the row's data key becomes
				// ReportID.
				TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWinM('../js/modalWin.htm?page=../Finance/ReportShow.aspx?ReportID="+ dgSell.DataKeys[e.Item.ItemIndex].ToString() +"','ServoceMod',600,450)");//如果是数据行，则绑定鼠标事件
			}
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
			this.bnSerach.Click += new System.Web.UI.ImageClickEventHandler(this.bnSerach_Click);
			this.dgSell.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgSell_ItemDataBound);
			this.anpSellPay.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpSellPay_PageChanged);

		}
		#endregion
		#region 权限

		private void ISPower()
		{
			if(!TGlobal.HaveRight(this.Page,18008,"Q","" ))
			{
				if (Session["EmpID"] == null)
				{
					// Response.Redirect ends the response, and so does Response.End after the
					// alert, so no later page code runs for a denied user.
					Response.Redirect(TGlobal.C_Error_Page);
					return;
				}
				else
				{
					Response.Write("<script language=javascript>alert('对不起！您没有权限...');window.close();</script>");
					Response.End();
					return;
				}
			}
			
		   
		}

		#endregion

		
	}
