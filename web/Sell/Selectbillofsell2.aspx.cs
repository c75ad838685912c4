/*
 * Shows a paged grid of sales bills limited to bills that have at least one detail row with no
 * TakeOutBillID. The rows are filtered by area, customer, bill number prefix and a date range. On
 * each Page_Load, genSQL turns the filter controls into SQL text kept in ViewState. MultiList runs
 * that text for the page index kept beside it. A "buy" request parameter switches which status
 * column must be zero. Search and pager events reset or move the page index and list again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace erp.Sell
{
	/// <summary>
	/// "选择销售单"窗口主页面。
	/// </summary>
	public partial class SelectBillofSell2 : PageBase
	{
		/// <summary>
		/// When this is non-empty before OnInit, it overrides the caption label text.
		/// </summary>
		public string PageLabel="";
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			if(!PageLabel.Equals(""))lblCaption.Text=PageLabel;
			if(! Page.IsPostBack)
			{
				// DateTime.MinValue marks a picker as unset; genSQL skips any bound still holding
				// it.
				dpFromDate.Date=DateTime.Parse("0001-1-1");
				dpTillDate.Date=DateTime.Parse("0001-1-1");
			}
			// The script closes the window and returns false, so no postback follows the click.
			miClose.Attributes.Add("onclick","self.close();return false;");
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgBillOfSellList.ItemDataBound+=new DataGridItemEventHandler(dgBillOfSellList_ItemDataBound);
		}
		#endregion

		#region private method
		/// <summary>
		/// 产生js部分脚本
		/// </summary>
		private void GenJavaScript()
		{
			System.Text.StringBuilder tmpSB=new System.Text.StringBuilder();
			tmpSB.Append("<script language='JavaScript' >\n");
			tmpSB.Append("function showBillDetail(billID)//显示销售单详细内容\n");
			tmpSB.Append("{\n");
			tmpSB.Append("var tmpObj;\n");
			tmpSB.Append("tmpObj=fnOpenModWinL1('../sell/billOfSellView.aspx?ID='+billID,'');\n");
			tmpSB.Append("}\n");
			tmpSB.Append("</script>\n");
			// The key "GotoPage" keeps this block from being emitted twice for the same page type.
			Page.ClientScript.RegisterStartupScript(this.GetType(),"GotoPage",tmpSB.ToString());
		}
		/// <summary>
		/// 生成SQL语句
		/// </summary>
		private void genSQL()
		{
			System.Text.StringBuilder tmpSB=new System.Text.StringBuilder();
			// The join on distinct bill IDs keeps only bills with a detail row whose TakeOutBillID
			// is null; distinct stops a bill with several such rows from showing more than once.
			// Every filter below ends in AND, which the closing status clause completes.
			tmpSB.Append("Select Main.BillOfSellID,isnull(MakeBillDate,'')MakeBillDate,BillNO,CustomerName,Tel,AllMoney,FactAllMoney,WriteMan,isnull(CheckMan,'') CheckMan,isnull(CheckDate,'') CheckDate,CASE CancelStatus when 0 then '无退货' when 1 then '<font style='' color:red'' >退货未审核</font>' when 2 then '退货已完成' end Status,paymoney,nopaymoney From tBillOfSell Main join (select distinct BillOfSellID from tDetailOfSell where (TakeOutBillID is null)) Sub on Main.BillOfSellID=Sub.BillOfSellID where");
			// Clearing the ID when its name box is empty stops a leftover ID from filtering after
			// the user erases the name.
			if(txAreaName.Text.Equals(""))
			{
				txAreaID.Text="";
			}
			if(txCsrName.Text.Equals(""))
			{
				txCsrID.Text="";
			}
			if(! txAreaID.Text.Equals(""))
			{
				tmpSB.Append(" AreaID in ("+getAreaClassStr(txAreaID.Text)+") AND");
			}
			if(! txCsrID.Text.Equals(""))
			{
				// A non-numeric customer ID becomes NULL through toSqlNumber rather than being
				// pasted in as typed.
				tmpSB.Append(" CustomerID="+toSqlNumber(txCsrID.Text)+" AND");
			}
			if(! txBillOfSellNo.Text.Equals(""))
			{
				// Quotes are doubled before the trailing % wildcard, so X'Y matches bill numbers
				// starting with X'Y.
				tmpSB.Append(" BillNo like '"+txBillOfSellNo.Text.Replace("'","''")+"%' AND");
			}
			// Because DateTime.MinValue renders as "0001-1-1" with this format, the lower bound is
			// only added once a date is picked.
			if(!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
			{
				tmpSB.Append(" MakeBillDate>='"+dpFromDate.Date.ToShortDateString()+"' AND");
			}
			if(!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
			{
				tmpSB.Append(" MakeBillDate<='"+dpTillDate.Date.ToShortDateString()+"' AND");
			}
			// Any value of "buy", even an empty one, selects the CGstatus check; without the
			// parameter, fpstatus must be 0.
			if (Request["buy"] != null)
			{
				tmpSB.Append(" Status=1 and CGstatus=0");
			}
			else
			{
				tmpSB.Append(" Status=1 and fpstatus=0");
			}
			// Kept in ViewState because MultiList reads the query only from there.
			ViewState["BillOfSellSQL"]=tmpSB.ToString();
		}
		/// <summary>
		/// 取得地区种类
		/// </summary>
		/// <param name="areaID"></param>
		/// <returns></returns>
		private string getAreaClassStr(string areaID)
		{
			// The database function's scalar result is returned as text and used directly as the
			// contents of an IN list.
			return ZDClass.DBClass.QueryScalar(" select "+Com.Beldador.Storage.TGlobal.GetDBFuncFullName("fnGetAreaClassStr("+toSqlNumber(areaID)+",0,0)"));
		}

		/// <summary>
		/// 转换为SQL数字，非数字时为NULL
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string toSqlNumber(string value)
		{
			long number;
			// " 7 " becomes "7", and text that does not parse as a long, including an overflowing
			// number, becomes "NULL".
			return long.TryParse(value.Trim(),out number)?number.ToString():"NULL";
		}

		/// <summary>
		/// 多条记录输出到网格里
		/// </summary>
		private void MultiList()
		{
			int recordCount=0;
			int totalPage=0;
			// Nothing is queried or bound until genSQL has stored a query.
			if(ViewState["BillOfSellSQL"]!=null)
			{	
				DataSet ds=new Com.Beldador.Storage.TBillOfSell().MultPageList(ViewState["BillOfSellSQL"].ToString(),this.Pager.CurrentPageIndex,Com.Beldador.Storage.TGlobal.PAGESIZE,ref recordCount,ref totalPage);
				this.dgBillOfSellList.DataSource=ds;
				dgBillOfSellList.DataBind();
				this.Pager.PageSize=Com.Beldador.Storage.TGlobal.PAGESIZE;
				// RecordCount is filled by the ref argument of MultPageList, so it can only be set
				// after the call.
				this.Pager.RecordCount=recordCount;
			}
		}
		#endregion

		#region event handler
		/// <summary>
		/// 过滤查询函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// This runs after Page_Load has listed the stored page, and shows page 1 of the
			// current filter instead.
			ViewState["CurrentPageIndex"]="1";
			this.Pager.CurrentPageIndex=1;
			MultiList();
		}

		private void dgBillOfSellList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Applies to every row type: the "[data]" token in the first cell is replaced by the
			// second cell's text.
			e.Item.Cells[0].Text=e.Item.Cells[0].Text.Replace("[data]",e.Item.Cells[1].Text); 
			// Header and footer rows are skipped; each data row's key from DataKeys becomes the
			// argument to showBillDetail.
			if(e.Item.ItemType.Equals(ListItemType.Item)||e.Item.ItemType.Equals(ListItemType.AlternatingItem))
			{
				//增加事件代码
				Com.Beldador.Storage.TGlobal.DataGridBindMouseEvent(e,"showBillDetail("+dgBillOfSellList.DataKeys[e.Item.ItemIndex].ToString()+");");
			}
		}

		/// <summary>
		/// 响应Pager控件事件，Pager控件事件优于Page_Load，此函数也是优于页面事件函数的
		/// </summary>
		/// <param name="src"></param>
		/// <param name="e"></param>
		protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The next request's Page_Load reads this index back, so paging survives later
			// postbacks.
			this.ViewState["CurrentPageIndex"]=e.NewPageIndex;
			this.Pager.CurrentPageIndex=e.NewPageIndex;
			MultiList();
		}
		/// <summary>
		/// 页面装载事件响应函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Publishes the page's ClientID to client script under the name clientName.
			string clientScript = "<script language='JavaScript' >\n clientName='"+this.ClientID+"';\n</script>\n";
			
			Page.ClientScript.RegisterClientScriptBlock(Page.GetType(),"clientName",clientScript);
			GenJavaScript();//产生客户端添加脚本

			// The query is regenerated on every request from the current control values, before
			// the page index is restored.
			genSQL();
			if(ViewState["CurrentPageIndex"]==null)
			{
				ViewState["CurrentPageIndex"]="1";
			}
			// The ViewState value is either the string "1" or the pager's int, and both survive
			// ToString and int.Parse.
			this.Pager.CurrentPageIndex=int.Parse(ViewState["CurrentPageIndex"].ToString());
			MultiList();
		}

		#endregion

	}
}
