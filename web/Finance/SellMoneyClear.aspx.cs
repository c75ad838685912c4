/*
 * Lists audited sales payment records in a paged grid, filtered by customer name and CheckTime
 * range, and deletes the rows ticked in the grid. The filter and the current page live in
 * ViewState, so paging, searching and deleting all rebind the same view. After a successful
 * delete, a startup script puts "ok" into the PG text box and resubmits the form. Page_Load sees
 * that flag and rebinds at the remembered page.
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

	public partial class Finance_SellMoneyClear : PageBase
	{
		protected System.Web.UI.WebControls.TextBox PG;
		protected xImageButton.MouseImage IButDel;
		protected xImageButton.MouseImage btnClose;
		protected System.Web.UI.WebControls.TextBox tbCustName;
		protected CustomControls.DatePicker dpStartDate;
		protected CustomControls.DatePicker dpEndDate;
		protected System.Web.UI.WebControls.ImageButton bnSerach;
		protected System.Web.UI.WebControls.DataGrid dgSell;
		protected Wuqi.Webdiyer.AspNetPager anpSellPay; 
		
		private string WhereStr;
		
		#region 页面载入
		private void Page_Load(object sender, System.EventArgs e)
		{
			btnClose.Attributes.Add("onclick","window.close();");
			IButDel.Attributes.Add("onclick","return confirm('确定要删除吗？');");
			// Runs after the confirm script is attached. For users without delete right, its
			// onclick then replaces the confirm with a refusal.
			ISPower();
			if (!IsPostBack)
			{
							
			
				WhereMethod();
				SellPayBind();
				// Pickers are set to DateTime.MinValue, meaning no date bound, after the first
				// bind; SellPayBind does not read them.
				dpStartDate.Date =System.DateTime.Parse("0001-1-1 0:00:00") ;
				dpEndDate.Date = System.DateTime.Parse("0001-1-1 0:00:00");
			}

			// Flag set by the resubmit after a delete. It is cleared at once so that a later
			// postback does not rebind again.
			if (PG.Text =="ok")
			{
				PG.Text="";
				if (this.ViewState["Page"] != null)
				{
					this.anpSellPay.CurrentPageIndex = Convert.ToInt32(this.ViewState["Page"]);
					this.SellPayBind();
				}
				else
				{
					SellPayBind();
				}
			}
		}
		#endregion

		#region 搜索功能->绑定信息
		private void bnSerach_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			WhereMethod();
			// Surrounding spaces are trimmed and quotes doubled before the name goes into the LIKE
			// pattern.
			if(tbCustName.Text.Trim() !="")
				WhereStr +=" and FullName like '%"+tbCustName.Text.Trim().Replace("'","''")+"%'" ;

			if (dpStartDate.Date!=System.DateTime.Parse("0001-1-1 0:00:00")   &&  dpEndDate.Date!= System.DateTime.Parse("0001-1-1 0:00:00")  )
				WhereStr  +=" and CheckTime>='"+dpStartDate.Date+"' and CheckTime<='"+dpEndDate.Date+"'" ;				
			else if(dpStartDate.Date!=System.DateTime.Parse("0001-1-1 0:00:00") &&   dpEndDate.Date==System.DateTime.Parse("0001-1-1 0:00:00"))
				WhereStr +=" and CheckTime>='"+dpStartDate.Date+"'" ;				
			else if(dpStartDate.Date==System.DateTime.Parse("0001-1-1 0:00:00") && dpEndDate.Date!=System.DateTime.Parse("0001-1-1 0:00:00")  )
				WhereStr +=" and CheckTime<='"+dpEndDate.Date+"'" ;
				

			ViewState["WhereStr"] = WhereStr;
			// Page 1 is also stored, so a later delete refresh returns to the start of the new
			// results.
			ViewState["Page"] = 1;
			this.anpSellPay.CurrentPageIndex = 1;
			this.SellPayBind();
		}
		#endregion

		#region 数据绑定
		
		private void WhereMethod()
		{
			// Each search restarts from this base, so earlier name or date conditions are dropped.
			WhereStr = "S.Status=1 and C.DelFlag=1";
			ViewState["WhereStr"] = WhereStr;
		}

		private void SellPayBind()
		{
			int RecordCount = 0;
			int Pages = 1;
			TSellPay t = new TSellPay();
			
			anpSellPay.PageSize = Com.Beldador.Storage.TGlobal.PAGESIZE;
			WhereStr = ViewState["WhereStr"].ToString();;
			DataSet ds = t.GetSellClear(WhereStr,anpSellPay.CurrentPageIndex,anpSellPay.PageSize,out RecordCount,out Pages);
			TGlobal.SortDataSet(ds,"FullName");
			this.dgSell.DataSource = ds;
			this.dgSell.DataBind();
            anpSellPay.RecordCount = RecordCount;
  
		}
		#endregion

		#region 付款类型显示
		/// <summary>
		/// Maps a payment type code to coloured label markup. Only refunds (1) are red, and codes
		/// outside 0–5 give an empty string.
		/// </summary>
		public string PayType(int Type)
		{
			switch (Type)
			{
				case 0:
					return "<font color=#006633>收款</font>";
				case 1:
					return "<font color=red>退款</font>";
				case 2:
					return "<font color=#006633>返点</font>";
				case 3:
					return "<font color=#006633>调整项目</font>";
				case 4:
					return "<font color=#006633>维护费用</font>";
				case 5:
					return "<font color=#006633>托运费用</font>";
				default:
					return "";
			}
		
		}
		#endregion


		#region 权限
		
		private void ISPower()
		{
			if(!TGlobal.HaveRight(this.Page,18001,"Q","" ))
			{
				if (Session["EmpID"] == null)
				{
					// Response.Redirect ends the response by default, so the delete-right check
					// below is not reached without a session.
					Response.Redirect(TGlobal.C_Error_Page);
					
				}
				else
				{
					Response.Write("<script language=javascript>alert('对不起！您没有权限...');window.close();</script>");
					Response.End();
					return;
				}
			}
			
			// Without delete right, the button's onclick becomes a refusal alert.
			if(!TGlobal.HaveRight(this.Page,18001,"D",""))
			{
				IButDel.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}
		   
		}
		#endregion

		private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string ids ="";
			// Repeats the delete-right check on the server, independent of the button's client
			// script.
			if(!TGlobal.HaveRight(this.Page,18001,"D",""))
			{
				Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
				return;
			}
			if(Request.Form ["chkID"]==null)
			{
				Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>"); 
				return;
			}

			// Ticked checkboxes named chkID arrive as one comma-joined value. TrimEnd drops
			// trailing commas, so "3,7," becomes "3,7".
			string checkedIDs  =Request.Form["chkID"].ToString();
			
			ids =checkedIDs.TrimEnd(',');
		
			if( ids.Length  !=0 )
			{
				TSellPay sellPay = new TSellPay();
				// A return value of 0 from Delete is treated as success.
				if (sellPay.Delete(ids)==0)
				{
					Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "LoginSuccess",TGlobal.JavascriptAlertInfo(true,"删除成功！"));
					
					// Sets PG to ok and resubmits, and Page_Load turns that into a rebind at the
					// saved page.
					Page.ClientScript.RegisterStartupScript(this.GetType(),"eee","<script language=javascript>document.all."+this.PG.ClientID+".value='ok';document.forms[0].submit();</script>");
					return;
				}
				else
				{
					Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "LoginError",TGlobal.JavascriptAlertInfo(false,"[错误信息]删除失败！"));
					return ;
				}
			}
		}

		private void dgSell_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType  == ListItemType.Item    ||   e.Item.ItemType  == ListItemType.AlternatingItem   )
			{	
				// The first cell's text goes to the edit page as PayID, and the row's data key as
				// LookID.
				string ID =e.Item.Cells[0].Text;
				string LookID = dgSell.DataKeys[e.Item.ItemIndex].ToString();
                TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWin('../js/modalWin.htm?page=../Finance/SellBackEdit.aspx?LookID=" + LookID + "&PayID=" + ID + "','ServoceMod',600,450)");
			}
		}

		private void anpSellPay_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Remembering the page lets the rebind after a delete stay on it.
			this.ViewState["Page"] = e.NewPageIndex;
			this.anpSellPay.CurrentPageIndex = e.NewPageIndex;
			this.SellPayBind();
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
			this.IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
			this.bnSerach.Click += new System.Web.UI.ImageClickEventHandler(this.bnSerach_Click);
			this.dgSell.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgSell_ItemDataBound);
			this.anpSellPay.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpSellPay_PageChanged);

		}
		#endregion
	}
