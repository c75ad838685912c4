/*
 * Runs a pop-up for picking worker-dispatch lines. One paged grid lists tSendWorker sheets with
 * Status above 1, and a second grid shows the tSendWorkerDetail lines of one sheet. The IsSingle
 * query value, kept in the hidden txtype, chooses the mode. With "0", each line gets a radio
 * button whose onclick returns that line at once. With any other value, lines get checkboxes, and
 * btnOk_Click returns the sheet together with the checked line keys. Clicking a sheet row only
 * stores its SheetID in txTemp on the client; btnOnClick_Click rebinds the detail grid from the
 * posted RadID1 value.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CrystalReportWeb2005.aspx
{
	/// <summary>
	/// SelectSendWorkerDetail 的摘要说明。
	/// </summary>
	public partial class Aspx_SelectSendWorkerDetail : PageBase
	{
		#region 窗体设计器生成的代码
		ZDClass.Database db = new ZDClass.Database ();

		private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (Request.Form["chkID"] == null) 
			{
				ZDClass.Tools.ShowMessage(KPopupWin1,"提示","请选择派工单！",300,200);
				// The left grid is rebound with the unfiltered listing before returning.
				PageBind();
				return;
			}
			//取主派工单信息
			int sheetID;
			// txTemp holds the SheetID stored by a row click or by btnOnClick_Click; empty text
			// gives 0, and dv[0] below needs a matching row.
			int.TryParse(this.txTemp.Value, out sheetID);
			System.Data.DataView dv = new DataView(db.SelectDataBase("select * from tSendWorker where SheetID="+sheetID).Tables[0]);
			string strTitle = dv[0]["SheetID"].ToString()+"|"+dv[0]["SheetNo"].ToString()+"|";
			//获取选中详细ID
			string strSheetNO = Request.Form["chkID"].ToString().Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\x3C").Replace("\r", "\\r").Replace("\n", "\\n");	
		
			// Returns "SheetID|SheetNo|" followed by the comma-joined checked keys, e.g.
			// "8|P-01|21,22".
			Response.Write("<script language='javascript'>"+"var proList='"+strTitle+strSheetNO+"';window.returnValue=proList;window.close();</script>");
		}
		
		protected override void OnInit(EventArgs e)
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
			this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
			this.btnOnClick.Click += new System.EventHandler(this.btnOnClick_Click);
			this.btnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSerch_Click);
			this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
			this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
			this.Kdatagrid2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.Kdatagrid2_ItemDataBound);
		}
		#endregion
		#region 事件

		private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Unlike the other grids, cell 0 holds the sheet number and cell 2 holds the SheetID.
			string strSheetNO=e.Item.Cells[0].Text;
			string strSheetID = e.Item.Cells[2].Text; 
			string strStatus=e.Item.Cells[9].Text;
		
			if (e.Item.ItemIndex != -1)
			{
				if (strSheetNO != KDataGrid1.HideText)
				{   
					//此时为状态赋值
					System.Web.UI.WebControls.Label lblStatus;
					lblStatus=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblStatus");
					//此时判断lisStatus赋给的值是哪一种，并相应的变成不同的颜色
					switch (strStatus)
					{ 
						// Codes "0" through "6" map to labels, and from "2" upward each also gets
						// a colour; any other code leaves the label as it was bound.
						case "0":
							lblStatus.Text="未审核";
							break;
						case "1":
							lblStatus.Text="已审核";
							break;
						case "2":
							lblStatus.Text="已生成领料单";
							lblStatus.ForeColor=Color.Green;
							break;
						case "3":
							lblStatus.Text="正在生产";
							lblStatus.ForeColor=Color.Pink;
							break;
						case "4":
							lblStatus.Text="已完成";
							lblStatus.ForeColor=Color.Blue;
							break;
						case "5":
							lblStatus.Text="已质检";
							lblStatus.ForeColor=Color.YellowGreen;
							break;
						case "6":
							lblStatus.Text="已生成入库单";
							lblStatus.ForeColor=Color.Plum;
							break;
					}
					// Sets txTemp without submitting; the detail grid changes only when
					// btnOnClick_Click posts RadID1.
					e.Item.Attributes.Add("onClick","document.all.txTemp.value = '"+strSheetID+"';OnGridFoucsClick( this );");
				}
			}
		}
		/// <summary>
		/// 点击确认按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		
		private void btnOnClick_Click(object sender, System.EventArgs e)
		{
			// Copied to txTemp so that btnOk_Click later looks up the same sheet.
			txTemp.Value = Request.Form["RadID1"];
			DetailGridBind(Request.Form["RadID1"]);
		}


		/// <summary>
		/// 单条查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			// A null e comes from paging and keeps the chosen page; a real click goes back to page
			// 1.
			if (e != null) this.KProcPage1.CurrentPageIndex = 1;
			string whereStr="";

			if (txWorkNo.Text != "")
			{
				// Exact matches, with single quotes doubled; each fragment starts with " AND".
				whereStr = whereStr + " AND sheetNo= '"+this.txWorkNo.Text.Replace("'", "''")+"'";
			}
			if ( txClassName.Text != "")
			{
				whereStr = whereStr + " AND ClassID = '"+this.txClassNO.Text.Replace("'", "''")+"'";
			}
			if (txPNO.Text != "")
			{ 
				whereStr = whereStr + " AND PNO = '"+this.txPNO.Text.Replace("'", "''")+"'";
			}
			// Compared by text; any unlisted value, including the unapproved entry, gives Status =
			// 0.
			if (ddlStatus.SelectedValue !="所有的")
			{//如果对状态有要求
				if (ddlStatus.SelectedValue=="已审核")
				{//已审核
					whereStr+=" AND Status = 1";
				}
				else if(ddlStatus.SelectedValue=="已生成领料单")
				{
					whereStr+=" AND Status = 2";
				}
				else if(ddlStatus.SelectedValue=="正在生产")
				{
					whereStr+=" AND Status = 3";
				}
				else if(ddlStatus.SelectedValue=="已完成")
				{
					whereStr+=" AND Status = 4";
				}
				else if(ddlStatus.SelectedValue=="已质检")
				{
					whereStr+=" AND Status = 5";
				}
				else if(ddlStatus.SelectedValue=="已生成入库单")
				{
					whereStr+=" AND Status = 6";
				}
				else
				{//未审核
					whereStr+=" AND Status = 0";
				}
			}

			// Stored even when empty, so after any search ViewState["whereStr"] is non-null and
			// paging replays the search.
			ViewState["whereStr"] = whereStr;
			int rowCount=1;
			// The search covers every status except SheetID 0, while PageBind lists only Status>1,
			// so search results can include sheets that PageBind hides.
			KProcPage1.ConnDs = db.ProcPages("select * from tSendWorker where SheetID<>0 "+whereStr,"SheetID","",this.KProcPage1.CurrentPageIndex,10,ref rowCount);
			// Assigned through the type name, so it is a static member whose value is shared by
			// every request in the application.
			Com.Beldador.Storage.TPdSendWorker.Dsprint=KProcPage1.ConnDs;
			this.KProcPage1.Pages=rowCount;
			this.KProcPage1.BindPager();		
		}


		/// <summary>
		/// 取得记录
		/// </summary>
		/// <param name="SendID"></param>
		/// <returns></returns>
		private string GetSendID(string SendID)
		{ 
			string para="";

			System.Data.DataView dv = new DataView();
			// DetailID is compared as a quoted string, with single quotes doubled.
			dv.Table = db.SelectDataBase("select * from tSendWorkerDetail where DetailID='"+SendID.Replace("'", "''")+"'").Tables[0];
			// Twelve values in a fixed order, starting with txTemp. For example, with txTemp "8"
			// and DetailID 21 the string begins "8|21|8|".
			para=txTemp.Value+"|"+dv[0]["DetailID"]+"|"+dv[0]["SheetID"]+"|"+dv[0]["ProductNo"]+"|"+dv[0]["ProductName"]+"|"
				+dv[0]["Spec"]+"|"+dv[0]["Model"]+"|"+dv[0]["Unit"]+"|"+dv[0]["Price"]+"|"+dv[0]["Number"]+
				"|"+dv[0]["PNO"]+"|"+dv[0]["Moneys"];
			// Same escaping as for a double-quoted JS literal inside a single-quoted onclick
			// attribute: backslash doubled first, quotes, & and < as \x escapes, and line breaks
			// as \r and \n.
			para=para.Replace("\\", "\\\\").Replace("'", "\\x27").Replace("\"", "\\x22").Replace("&", "\\x26").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n");
			return "window.returnValue=\""+para+"\";window.close();";			
		}
		

		private void Kdatagrid2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string strpnametext = e.Item.Cells[1].Text;
			if (e.Item.ItemIndex != -1 && strpnametext != "&nbsp;")
			{ 
				// The "&nbsp;" and -1 checks above skip filler rows and the header and footer. In
				// single mode, GetSendID runs one query per bound row.
				System.Web.UI.WebControls.Label lblchoice = (System.Web.UI.WebControls.Label)e.Item.FindControl("lblchoice");
				//单选情况
				if (this.txtype.Value == "0")
				{
					  lblchoice.Text ="<input type='radio' name='radID' value='"+e.Item.Cells[1].Text+"' onclick='"+GetSendID(e.Item.Cells[1].Text)+"'>";
					
				}
				else
				{ 
					//多选情况
					this.SelectPanel.Visible=true;
					// Any txtype other than "0", including empty when IsSingle was absent, gives
					// checkboxes and makes SelectPanel visible during binding.
					lblchoice.Text ="<input type='checkbox' name='chkID' value='"+e.Item.Cells[1].Text+"'>";
				}
				
			}
		}

		
		private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
		{
			KProcPage1.CurrentPageIndex = e.NewPageIndex;
			// Replays the stored search after any search has run; otherwise the plain listing is
			// rebound.
			if (ViewState["whereStr"] != null) btnSerch_Click(null, null); else PageBind();
		}
		#endregion

		/// <summary>
		/// 页面加载时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// Keeping IsSingle in a hidden field lets the chosen mode survive postbacks.
				this.txtype.Value = Request.QueryString["IsSingle"];
				KProcPage1.CurrentPageIndex = 1;
				PageBind();
				// The detail grid starts out bound to SheetID 0.
				DetailGridBind ("0");
			}
			
		}

		private void PageBind()
		{
			int rowCount = 1;
			// Lists only sheets with Status above 1, ten per page.
			KProcPage1.ConnDs = db.ProcPages("select * from tSendWorker where Status>1","SheetID","",this.KProcPage1.CurrentPageIndex,10,ref rowCount);
			
			this.KProcPage1.Pages = rowCount;
			this.KProcPage1.ControlToPaginate = "KDataGrid1";
			this.KProcPage1.BindPager();
			
			
		}

		private void DetailGridBind(string id)
		{
			int sheetID;
			// Empty or non-numeric text gives SheetID 0.
			int.TryParse(id, out sheetID);
			Kdatagrid2.ConnDs =db.SelectDataBase("select * from tSendWorkerDetail where SheetID = "+sheetID);
			Kdatagrid2.BindGrid();
		}


		



	}
}
