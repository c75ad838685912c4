/*
 * Shows a searchable, paged list of purchase bills for one goods type. Each Page_Load rebuilds the
 * SQL from the filter controls and stores it in ViewState, then MultiList pages through that query
 * into the grid. A registered script function opens a bill in a modal edit window. Setting
 * GoodsType reruns Page_Load, so the label, script and query all pick up the new type.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Com.Beldador.Storage;
using ZDClass;

namespace erp.Finance
{
	/// <summary>
	/// SelectBillofSell 的摘要说明。
	/// </summary>
	public partial class SelectBillofBuy : PageBase
	{
		/// <summary>
		/// Goods type used for the type label, the stored ViewState value and the ProcType argument
		/// of the bill-detail link.
		/// </summary>
		private int _GoodsType=2;
		public string PageLabel="";

		/// <summary>
		/// Page_Load has already rebuilt the SQL from the current filters, so this only rebinds the
		/// grid.
		/// </summary>
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			MultiList();
		}
		private void dgBillOfSellList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Fills the "[data]" placeholder in the first cell's markup with the second cell's
			// text, which holds the bill ID column.
			e.Item.Cells[0].Text=e.Item.Cells[0].Text.Replace("[data]",e.Item.Cells[1].Text);
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			//设定标题
			if(!PageLabel.Equals(""))
				lblCaption.Text=PageLabel;

			if(!Page.IsPostBack)
			{
				// DateTime.MinValue marks "no date chosen"; genSQL skips the date filter while a
				// picker still holds it.
				dpFromDate.Date=DateTime.Parse("0001-1-1");
				dpTillDate.Date=DateTime.Parse("0001-1-1");
			}
			
			this.miClose.Attributes.Add("onclick","self.close();return false;");
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new ImageClickEventHandler(this.btnSearch_Click);
			this.dgBillOfSellList.ItemDataBound += new DataGridItemEventHandler(this.dgBillOfSellList_ItemDataBound);
			this.Pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.Pager_PageChanged_1);
		}

		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				lblGoodsTypeName.Text="　（" + Com.Beldador.Storage.TGlobal.GoodsTypeName(_GoodsType)  + "）";
				this.ViewState["GoodsType"] = _GoodsType.ToString();

			}

			// Exposes the page's ClientID to client script as the global clientName.
			string strScipt = "<script language='JavaScript' >\n clientName='"+this.ClientID+"';\n</script>\n";
			Page.ClientScript.RegisterClientScriptBlock(Page.GetType(),"clientName", strScipt);
			GenJavaScript();
			
			genSQL();
			
			if(ViewState["CurrentPageIndex"]==null)
			{
				ViewState["CurrentPageIndex"]="1";
			}
			Pager.CurrentPageIndex=int.Parse(ViewState["CurrentPageIndex"].ToString());
				
			MultiList();
		}

		private void Pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
		}

		/// <summary>
		/// Saves the new index in ViewState so the next Page_Load reopens the same page.
		/// </summary>
		private void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			ViewState["CurrentPageIndex"]=e.NewPageIndex;
			Pager.CurrentPageIndex=e.NewPageIndex;
			MultiList();
		}

		private void GenJavaScript()
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();	
			//显示销售单详细内容
			sb.Append("<script language='JavaScript' >\n");
			sb.Append("function showBillDetail(billID)//显示销售单详细内容\n");
			sb.Append("{\n");
			sb.Append("var tmpObj;\n");
			sb.Append("tmpObj=fnOpenModWinL1('../Buy/BillOfBuyEdit.aspx?ProcType=" + _GoodsType.ToString() +"&ID='+billID,'');\n");
			sb.Append("}\n");
			sb.Append("</script>\n");
			Page.ClientScript.RegisterStartupScript(GetType(), "GotoPage", sb.ToString());
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubles single quotes so a value stays one SQL literal, for example O'Brien becomes
			// O''Brien; null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}
		
		private void genSQL()
		{
			System.Text.StringBuilder strb=new System.Text.StringBuilder();
			// The join on distinct detail bill IDs keeps only bills that have at least one detail
			// row.
			strb.Append("Select Main.BillOfBuyID,isnull(WriteTime,'')MakeBillDate,BillNO,CustomerName,Tel,AllMoney,FactAllMoney,WriteMan,isnull(CheckMan,'') CheckMan,isnull(CheckTime,'') CheckDate,"
				+ "CASE CancelStatus when 0 then '无退货' when 1 then '<font style='' color:red'' >退货未审核</font>' when 2 then '退货已完成' end Status,paymoney "
				+ "From tBillOfBuy Main join (select distinct BillOfBuyID from tDetailOfBuy ) Sub on Main.BillOfBuyID=Sub.BillOfBuyID where");
			// Every optional filter ends in AND, and the fixed Status condition closes the chain.
			// With area and bill number "X" the query reads "where 1=1 AND AreaID in (...) AND
			// BillNo like 'X%' AND Status<>0 ...".
			strb.Append(" 1=1 AND ");
			
			// An empty name text box clears its paired ID box, so a stale ID does not keep
			// filtering after the name is erased.
			if(txAreaName.Text.Equals(""))
				txAreaID.Text="";
			if(txCsrName.Text.Equals(""))
				txCsrID.Text="";

			if(!txAreaID.Text.Equals(""))
			{
				strb.Append(" AreaID in (" +  this.getAreaClassStr(txAreaID.Text)  + ") AND ");
			}
			if(!txCsrID.Text.Equals(""))
			{
				strb.Append(" CustomerID='" + SqlText(txCsrID.Text) + "' AND");
			}
			if(!txBillOfSellNo.Text.Equals(""))
			{
				strb.Append(" BillNo like '" + SqlText(this.txBillOfSellNo.Text)  + "%' AND");
			}

			if(!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
			{
				strb.Append(" WriteTime>='" + this.dpFromDate.Date.ToShortDateString() + "' AND ");
			}
			if(!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
			{
				strb.Append(" WriteTime<='" + this.dpTillDate.Date.ToShortDateString() + "' AND ");
			}
			

			strb.Append(" Status<>0 and (fpstatus=0 or fpstatus is null)" );
			
			ViewState["BillOfSellSQL"]=strb.ToString();
		}

        private string getAreaClassStr(string areaID)
        {
            // Asks a database function for a list that is placed inside the AreaID IN (...)
            // clause.
            return ZDClass.DBClass.QueryScalar(" select " + Com.Beldador.Storage.TGlobal.GetDBFuncFullName("fnGetAreaClassStr('" + SqlText(areaID) + "',0,0)"));
        }
		private void MultiList()
		{
			int totalSize=0;
			int totalCount=0;
			
			// Nothing binds until genSQL has stored a query.
			if(ViewState["BillOfSellSQL"]!=null)
			{
				TBillOfBuy billOfBuy=new TBillOfBuy();

				// totalCount comes back by reference and sets the pager's record count.
				DataSet ds=billOfBuy.MultPageList2(ViewState["BillOfSellSQL"].ToString(),Pager.CurrentPageIndex,TGlobal.PAGESIZE,
					ref totalCount,ref totalSize);
			
				this.dgBillOfSellList.DataSource=ds;
				dgBillOfSellList.DataBind();
		
				Pager.PageSize=TGlobal.PAGESIZE;
				Pager.RecordCount=totalCount;
			}
		}

		public int GoodsType
		{
			get {return _GoodsType;}
			set {_GoodsType=value;
					// Reruns the whole load with the new type.
					Page_Load(null,null);}

		}
		
	}
}
