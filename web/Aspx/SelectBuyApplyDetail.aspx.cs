/*
 * Runs a pop-up picker for purchase-application lines. The left grid shows a paged list of
 * application sheets, and the right grid shows the detail rows of the sheet that was clicked.
 * Clicking a sheet row writes its second cell into the hidden txID field and submits the form, and
 * Page_Load then rebinds the right grid from txID on every request. Each detail row gets a radio
 * button whose onclick script sets window.returnValue to a pipe-joined string of the row's fields
 * and closes the window. After a search, a ViewState flag makes paging replay that search instead
 * of the plain listing.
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
	/// SelectBuyApplyDetail 的摘要说明。
	/// </summary>
	public partial class Aspx_SelectBuyApplyDetail : PageBase
	{
		#region 窗体设计器生成的代码

		Com.Beldador.Storage.TBuyApply BA=new Com.Beldador.Storage.TBuyApply ();
		ZDClass.Database db = new ZDClass.Database ();		
		System.Data.DataSet ds = new System.Data.DataSet ();

        /// <summary>
		/// 向datagrid2上添加数据
		/// </summary>
		/// <param name="id"></param>
		private void DataGridBind(string id)
		{					
			int sheetID;
			// TryParse leaves sheetID at 0 for empty or non-numeric text, so the SQL is always
			// built from an integer; Page_Load passes "0" on first load to bind the grid with
			// SheetID=0.
			int.TryParse(id, out sheetID);
			this.KDataGrid2.ConnDs = db.SelectDataBase("SELECT * FROM tBuyApplyDetail WHERE SheetID="+sheetID);
			this.KDataGrid2.BindGrid();
		}

		/// <summary>
		/// 根据物品详细ID返回所需要的数据
		/// </summary>
		/// <param name="detailID"></param>
		/// <returns></returns>
		private string GetDetail(string detailID)
		{
			// Convert.ToInt32 throws on non-numeric text; the caller passes the second cell of a
			// row that has already passed the "&nbsp;" check.
			int detailIntID=System.Convert.ToInt32(detailID);
			string strGoodsInfo="";//物品信息

			System.Data.DataTable tableGoodsInfo=new System.Data.DataTable ();
			//根据物品详细ID取到tBuyApplyDetail表中的些数应物品
			tableGoodsInfo=db.SelectDataBase("SELECT * FROM tBuyApplyDetail WHERE DetailID="+detailIntID).Tables[0];			

			// Only the first matching row is read. Its thirteen columns are joined with '|' in a
			// fixed order, so anything that splits the returned string depends on this position
			// order. A DBNull column becomes an empty field, e.g. "7|3||...".
			strGoodsInfo=(tableGoodsInfo.Rows[0]["DetailID"]+"|"+tableGoodsInfo.Rows[0]["SheetID"]
				+"|"+tableGoodsInfo.Rows[0]["GoodsID"]+"|"+tableGoodsInfo.Rows[0]["GoodsNo"]+"|"+tableGoodsInfo.Rows[0]["Goodsname"]+
				"|"+tableGoodsInfo.Rows[0]["Model"]+"|"+tableGoodsInfo.Rows[0]["Spec"]+"|"+tableGoodsInfo.Rows[0]["UnitName"]+
				"|"+tableGoodsInfo.Rows[0]["Price"]+"|"+tableGoodsInfo.Rows[0]["UseNumber"]+"|"+tableGoodsInfo.Rows[0]["Number"]+
				"|"+tableGoodsInfo.Rows[0]["CurStoreNums"]+"|"+tableGoodsInfo.Rows[0]["Moneys"]);
			// Escapes the text for a double-quoted JS literal that sits inside a single-quoted
			// onclick attribute. Backslash is doubled first so the later escapes are not doubled
			// again; quotes, & and < become \x escapes and line breaks become \r and \n. For
			// example, O'Neil becomes O\x27Neil.
			strGoodsInfo=strGoodsInfo.Replace("\\", "\\\\").Replace("'", "\\x27").Replace("\"", "\\x22").Replace("&", "\\x26").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n");
			// Returned as script text for the radio button's onclick; window.returnValue is what a
			// modal dialog hands back to its opener.
			return "window.returnValue=\""+strGoodsInfo+"\";window.close();";			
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
			this.KDataGrid2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid2_ItemDataBound);
			this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
			this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
			this.tbSerch.Click += new System.Web.UI.ImageClickEventHandler(this.tbSerch_Click);
		
		}
		#endregion

		#region 事件

		/// <summary>
		/// 设置Datagrid1的属性
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string strSheetNO=e.Item.Cells[1].Text;
			string strDetailID = e.Item.Cells[0].Text; 
			// ItemIndex -1 excludes the header and footer, and "&nbsp;" is what a DataGrid renders
			// for an empty cell, so filler rows get no click handler.
			if (e.Item.ItemIndex != -1)
			{
				if(strDetailID!="&nbsp;")
				{
					// The script stores the row's second cell in txID and submits the form;
					// Page_Load then passes that value to DataGridBind.
					e.Item.Attributes.Add("onClick","document.all.txID.value = '"+strSheetNO+"';OnGridFoucsClick( this );document.forms[0].submit();");
				}
				
			}
		}
        
		/// <summary>
		/// 设置右面datagrid2的属性
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void KDataGrid2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string strpnametext = e.Item.Cells[1].Text;
			//生成CheckBox
			if (e.Item.ItemIndex != -1 && strpnametext != "&nbsp;")
			{
				System.Web.UI.WebControls.Label lbchoice = (System.Web.UI.WebControls.Label)e.Item.FindControl("lbchoice");
				// GetDetail runs one query per bound row to build each onclick script, so binding
				// N rows issues N extra queries.
				lbchoice.Text="<input type='radio' name='radID' value='"+strpnametext+"' onclick='"+GetDetail(strpnametext)+"'>";				
			}
		}

		/// <summary>
		/// 页面加载时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On first load, page 1 of the sheet list is bound and the detail grid is bound for
			// SheetID 0.
			if(!Page.IsPostBack)
			{
				KProcPage1.CurrentPageIndex = 1;
				PageBind();
                DataGridBind("0");
			}
			// This check runs on every request, not only on postbacks, so the detail grid follows
			// the last clicked sheet through paging and search postbacks as well.
			if(txID.Value != "")
			{
				DataGridBind (txID.Value);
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
			// ViewState["Searched"] is set by tbSerch_Click. Passing null for e tells
			// tbSerch_Click to keep the new page index instead of resetting it to 1.
			if (ViewState["Searched"] != null) tbSerch_Click(null, null); else PageBind();
		}

		/// <summary>
		/// 向datagrid1中添加数据
		/// </summary>
		private void PageBind()
		{
			int rowCount = 1;			
			// The value that comes back through the out parameter rowCount is assigned to Pages as
			// it is.
			KProcPage1.ConnDs = BA.GetPages1(this.KProcPage1.CurrentPageIndex,out rowCount );
			
			this.KProcPage1.Pages = rowCount;
			this.KProcPage1.ControlToPaginate = "KDataGrid1";
			this.KProcPage1.BindPager();			
		}

		
		/// <summary>
		/// 根据查询条件进行查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			 
			// A real click has a non-null e and starts again at page 1; the paging handler passes
			// null so the chosen page stays.
			if (e != null) this.KProcPage1.CurrentPageIndex = 1;
			ViewState["Searched"] = true;
			string strWhere="";
			//如果有编码要求
			if (txSheetNo.Text != "")
			{
				// Each fragment begins with AND, so it only works when appended after an existing
				// condition. Single quotes are doubled to keep the input inside the literal, e.g.
				// A'1 gives AND SheetNo LIKE'A''1%', which is a prefix match.
				strWhere=strWhere+"AND SheetNo LIKE'"+txSheetNo.Text.Replace("'", "''")+"%'";
			}    
			if (txDate.Text != "")
			{
				// Matches ApplyTime exactly against the typed text.
				strWhere=strWhere+"AND ApplyTime = '"+txDate.Text.Replace("'", "''")+"'";
			}
			//如果有审核要求
			if (ddlStatus.SelectedValue !="所有的")
			{//如果对状态有要求
				// Any value other than "所有的" or "已审核" maps to Status = 0.
				if (ddlStatus.SelectedValue=="已审核")
				{//已审核
					strWhere+="AND  Status= 1";
				}
				else 
				{//未审核
					strWhere+="AND Status = 0";
				}
			}
			//执行SQL语句

			int rowCount=1;

			// The filter is rebuilt from the text boxes on each call, including paging replays, so
			// edits made after the search change the result on the next page.
			KProcPage1.ConnDs=BA.GetSerchPages(strWhere,this.KProcPage1.CurrentPageIndex,out rowCount);
			KProcPage1.Pages=rowCount;
			this.KProcPage1.BindPager();			
		}
		#endregion
	}
}
