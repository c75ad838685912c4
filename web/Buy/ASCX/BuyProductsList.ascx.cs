/*
 * Lists purchase detail lines from tDetailOfBuy joined to tBillOfBuy in a paged grid. Rows can be
 * filtered by product, customer, bill number and buy date, and are always limited to bills with
 * b.Status=1. Page_Load exposes the control's client ID to script, rebuilds the SQL into
 * ViewState["BillOfSellSQL"], restores the page index and binds through MultiList. Search and
 * paging only change that index and bind again.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using Wuqi.Webdiyer;

namespace Com.Beldador.WebApp
{

	/// <summary>
	///		BuyProductsList 的摘要说明。
	/// </summary>
	public partial class Buy_ASCX_BuyProductsList : UserControlBase
	{


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			String js = @"<script language='JavaScript' >
 clientName='" + this.ClientID + @"';
</script>
";
			// Sets a global client variable clientName to this control's ClientID. The fixed key
			// keeps the block from being emitted more than once per page.
			Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"clientName",js);
			
			genSQL();
			if (ViewState["CurrentPageIndex"] == null)
				ViewState["CurrentPageIndex"]="1";
			Pager.CurrentPageIndex=int.Parse(ViewState["CurrentPageIndex"].ToString());
			MultiList();


		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            if (!Page.IsPostBack)
            {
                // Both dates start at 0001-1-1, which genSQL treats as no bound.
                dpFromDate.Date = System.DateTime.Parse("0001-1-1");
                dpTillDate.Date = System.DateTime.Parse("0001-1-1");
            }
			miClose.Attributes.Add("onclick","self.close();return false;"); 

		
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);

		}
		#endregion

		private void btnSearch_Click(object sender, ImageClickEventArgs e)
		{
            // Page_Load has already rebuilt the SQL from the posted filters, so only the page
            // index needs resetting here.
            ViewState["CurrentPageIndex"] = "1";
            Pager.CurrentPageIndex = 1;
            MultiList();
		}



		/// <summary>
		/// 分页方法
		/// </summary>
		private void MultiList()
		{
			int peindex=0;
			int prc=0;
			DataSet ds;
			TBillOfBuy billOfBuy = new TBillOfBuy();
			if (ViewState["BillOfSellSQL"] != null)
			{
				// Uses TGlobal.PAGESIZE for both the query and the pager. The count returned
				// through peindex becomes RecordCount.
				ds=billOfBuy.MultPageList( ViewState["BillOfSellSQL"].ToString(), Pager.CurrentPageIndex,
					TGlobal.PAGESIZE,ref peindex,ref prc);
			
				dgBillOfSellList.DataSource = ds;
				dgBillOfSellList.DataBind();
				Pager.PageSize = TGlobal.PAGESIZE;
				Pager.RecordCount=peindex;
                Pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", Pager.CurrentPageIndex,
                    Pager.PageCount, Pager.RecordCount, Pager.PageSize);

			}
		}


        private void genSQL()
        {
            // An empty product name sets the ID to "0", the value that skips the product filter.
            // An empty customer name clears that ID instead.
            if (txProName.Text.Equals(""))
            {
                txProID.Text = "0";
            }
            if (txCsrName.Text.Equals(""))
            {
                txCsrID.Text = "";
            }
            StringBuilder sbSql = new StringBuilder();
            // Each optional filter ends in " AND", and the fixed b.Status=1 appended last closes
            // the clause. For example, choosing only customer 12 gives "... where b.CustomerID=12
            // AND b.Status=1 ".
            sbSql.Append("select a.DetailID,a.goodsID,b.BillNO,b.CustomerName,isnull(a.goodsCode,'')goodsCode,a.GoodsName,a.Price,a.Nums,a.SubMoney,a.rate,a.FactMoney,a.buyDate,a.BillOfBuyID from tDetailOfBuy a join tBillOfBuy b on a.BillOfBuyID=b.BillOfBuyID where");
            if (!txProID.Text.Equals("0"))
                sbSql.Append(" a.GoodsID=" + SqlNumber(txProID.Text) + " AND");
            if (!txCsrID.Text.Equals(""))
                sbSql.Append(" b.CustomerID=" + SqlNumber(txCsrID.Text) + " AND");
            if (!txBillOfBuyNo.Text.Equals(""))
                sbSql.Append(" b.BillNo like '" + txBillOfBuyNo.Text.Replace("'", "''") + "%' AND");
            if (!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
                sbSql.Append(" a.BuyDate>='" + dpFromDate.Date.ToShortDateString() + "' AND");
            if (!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
                sbSql.Append(" a.BuyDate<='" + dpTillDate.Date.ToShortDateString() + "' AND");
            sbSql.Append(" b.Status=1 ");

            ViewState["BillOfSellSQL"] = sbSql.ToString();

        }

        /// <summary>
        /// 将输入转为SQL数值，非数值时返回NULL
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            // Non-numeric input becomes NULL, so a condition such as a.GoodsID=NULL matches no
            // rows.
            if (long.TryParse(value, out number))
                return number.ToString();
            return "NULL";
        }

        /// <summary>
        /// 获取某分公司及其预算划子公司的ID串
        /// </summary>
        /// <returns></returns>
        private string getAreaClassStr(String areaID)
        {
            return (ZDClass.DBClass.QueryScalar(" select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + SqlNumber(areaID) + ",0,0)")));

        }

        protected void Pager_PageChanged1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // Stored so Page_Load can restore it on the next postback.
            ViewState["CurrentPageIndex"] = e.NewPageIndex;
            Pager.CurrentPageIndex = e.NewPageIndex;

            MultiList();
        }
	}
}
