/*
 * Runs a pop-up for picking requisition lines. The left grid shows a paged list of sheets, and the
 * right grid shows the lines of the clicked sheet, each with a checkbox. Clicking a sheet stores
 * its key in the hidden txTemp and submits the form, and Page_Load then rebinds the right grid
 * from txTemp on every request. The search filter is kept in session under a fixed key through
 * SelWhere, so PageBind applies it on every later paging postback. It also stays for the rest of
 * the session, including later visits to this page. The OK button returns the checked line values
 * to the opener.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CrystalReportWeb2005.aspx
{
	/// <summary>
	/// SelectGetMaterialDetail 的摘要说明。
	/// </summary>
	public partial class Aspx_SelectGetMaterialDetail : PageBase
	{
		#region 窗体设计器生成的代码
		Com.Beldador.Storage.TGetMaterial BA = new Com.Beldador.Storage.TGetMaterial ();
		Com.Beldador.Storage.TGetMaterialDetail BAD=new Com.Beldador.Storage.TGetMaterialDetail ();
		/// <summary>
		/// Static, but backed by the current session, so each user keeps a separate value; an unset
		/// key reads as "", which PageBind passes on.
		/// </summary>
		public static string SelWhere
		{
			get
			{
				object o = HttpContext.Current.Session["Aspx_SelectGetMaterialDetail.SelWhere"];
				return o == null ? "" : (string)o;
			}
			set { HttpContext.Current.Session["Aspx_SelectGetMaterialDetail.SelWhere"] = value; }
		}
		ZDClass.Database db = new ZDClass.Database ();
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private static string JsEncode(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in s)
			{
				if (char.IsLetterOrDigit(c) || c == ',' || c == '-' || c == '_' || c == '.' || c == ' ')
					sb.Append(c);
				else
					sb.AppendFormat("\\u{0:x4}", (int)c);
			}
			return sb.ToString();
		}

		private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// When no box is checked, no chkID field is posted at all, so the message is shown and
			// the right grid is rebound before returning.
			if (Request.Form["chkID"] == null) 
			{
				ZDClass.Tools.ShowMessage(this.KPopupWin1,"提示","请选择领料单！",400,200);
				DetailGridBind(this.txTemp.Value);
				return;
			}
			// With several boxes checked, Request.Form joins the values with commas, e.g. "12,15",
			// and JsEncode keeps those commas.
			string strSheetNO = Request.Form["chkID"].ToString();
			
			Response.Write("<script language='javascript'>" + "var proList='" + JsEncode(strSheetNO) +"';window.returnValue=proList;window.close();</script>");
			
		}

		/// <summary>
		/// 设置Kdatagrid1的属性
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string strDetailID = e.Item.Cells[0].Text; 
			string strSheetNO=e.Item.Cells[1].Text;
			// Cell positions follow the grid's column order: cell 8 is the take-out flag and cell
			// 9 is the status code.
			string strTakeout = e.Item.Cells[8].Text;//该单据是否已领出
			string strStatus = e.Item.Cells[9].Text;//该单据的状态，已审核或未审核
		
			if (e.Item.ItemIndex != -1)
			{
				// Rows whose first cell equals the grid's HideText get no labels and no click
				// handler.
				if (strDetailID != KDataGrid1.HideText)
				{
					//此时为状态赋值
					System.Web.UI.WebControls.Label lblStatus=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblStatus");
					//此时根据上面赋给的变量判断其是否已领料出库,此功能可在提示页面实现
					System.Web.UI.WebControls.Label lblTakeout=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblTakeout");         
					//此时判断lisStatus赋给的值是哪一种，并相应的变成不同的颜色
					switch (strStatus)
					{  
						// A status other than "0" or "1" leaves lblStatus as it was bound; only
						// the unapproved status is shown in red.
						case "0":
							lblStatus.Text="<font color='#ff0033'>未审核</font>";						
							break;
						case "1":
							lblStatus.Text="已审核";
							break;
					}

					// A take-out flag other than "0" or "1" leaves lblTakeout as it was bound.
					if(strTakeout=="0")
					{
						lblTakeout.Text="领料出库";
					}
					else if(strTakeout=="1")
					{
						lblTakeout.Text="<font color='#ff0033'>原料超领</font>";
					}
				// Stores the row's second cell in txTemp and submits the form; Page_Load then
				// rebinds the right grid from it.
				e.Item.Attributes.Add("onClick","document.all.txTemp.value = '"+strSheetNO+"';OnGridFoucsClick( this );document.forms[0].submit();");
				}
			}
		}
        
		/// <summary>
		/// 设置第二个Dategrid的属性
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Kdatagrid2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{ 
			string strpnametext = e.Item.Cells[1].Text;
			//生成CheckBox
			if (e.Item.ItemIndex != -1 && strpnametext != "&nbsp;")
			{
				System.Web.UI.WebControls.Label lbchoice = (System.Web.UI.WebControls.Label)e.Item.FindControl("lblchoice");
				// Every box shares the name chkID, so btnOk_Click receives all the checked values
				// together.
				lbchoice.Text ="<input type='checkbox' name='chkID' value='"+e.Item.Cells[1].Text+"'>";
			}
		}

	
		
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		
           this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
			this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
			this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
			this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
			this.Kdatagrid2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.Kdatagrid2_ItemDataBound);
		}
		#endregion

		#region 事件
		/// <summary>
		/// 页面加载时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// On first load, page 1 is bound and the right grid is bound with the id "0".
				this.KProcPage1.CurrentPageIndex = 1;

				PageBind();	
                DetailGridBind("0");	
			}
			if(this.txTemp.Value != "")
			{
				// Runs on every request, so the right grid follows the last clicked sheet through
				// paging and search postbacks.
				DetailGridBind(this.txTemp.Value);
			}
		}
		/// <summary>
		/// 分页加载时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
		{
			KProcPage1.CurrentPageIndex = e.NewPageIndex;
			// Paging only calls PageBind; the filter still applies because PageBind reads it from
			// the session.
			PageBind();
		}

		/// <summary>
		/// 向左边datageid上添加数据源
		/// </summary>
		private void PageBind()
		{
			int rowCount = 1;
			KProcPage1.ConnDs = 
				BA.GetPages( SelWhere, this.KProcPage1.CurrentPageIndex,ref rowCount );

			this.KProcPage1.Pages = rowCount;
			this.KProcPage1.ControlToPaginate = "KDataGrid1";
			this.KProcPage1.BindPager();			
		}


        /// <summary>
		/// 向右边datagrid上添加数据
		/// </summary>
		/// <param name="id"></param>
        private void DetailGridBind(string id)
		{
			// The id is passed on as text, without being parsed.
			Kdatagrid2.ConnDs =BAD.GetDetailPages(id);
			Kdatagrid2.BindGrid();
		}

		/// <summary>
		/// 根据条件查询记录
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strWhere="";
			this.KProcPage1.CurrentPageIndex = 1;
			
			//根据审核类别进行不同方式的查询
			if (this.number.Text != "")
			{
				// Prefix match on BillNO, with single quotes doubled.
				strWhere=strWhere+"AND BillNO  LIKE '"+number.Text.Replace("'", "''")+"%'";
			}

			if (ddlStatus.SelectedValue !="所有的")
			{//如果对状态有要求
				// This branch uses the selected index rather than the text: index 2 gives Status =
				// 1, and any other index whose value is not "所有的" gives Status = 0.
				if (ddlStatus.SelectedIndex==2)
				{//已审核
					strWhere+="AND  Status= 1";
				}
				else 
				{//未审核
					strWhere+="AND Status = 0";
				}
			}

			// Stored before PageBind runs, so both this bind and later paging use the new filter.
			SelWhere=strWhere;
			this.PageBind();
		}
		#endregion


	}
}
