/*
 * Lists purchase bills from tBillOfBuy in a paged grid. The list can be filtered by area,
 * customer, bill number, date range, goods type, and either review status or return status. On the
 * first request, OnInit fills the status dropdown and caption according to InitType and
 * CancelType. On every request, Page_Load emits client script, rebuilds the filter SQL into
 * ViewState["BillOfBuySQL"], restores the page index and binds, so genSQL always runs before
 * MultiList reads that string. The search button and the pager only reset or change the stored
 * page index and bind again.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.SessionState;
using System.Data.SqlClient;
using Com.Beldador.Storage;
using Wuqi.Webdiyer;

namespace Com.Beldador.WebApp
{
    /// <summary>
    ///		BillOfBuy 的摘要说明。
    /// </summary>
    public partial class Buy_ASCX_BillOfBuy : UserControlBase
    {

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            //添加JavaScript引用
			GenJavaScript();
			genSQL();
			// The page index lives in ViewState so it survives postbacks, and the first request
			// starts at page 1. The pager handler stores an int and this code stores a string;
			// ToString followed by int.Parse accepts both.
			if (ViewState["CurrentPageIndex"] == null)
				ViewState["CurrentPageIndex"]="1";
			Pager.CurrentPageIndex=int.Parse(ViewState["CurrentPageIndex"].ToString());
			MultiList();


		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Runs before Page_Load, so the dropdown items and date defaults exist when genSQL reads
		/// them. Status items are added only on the first request and are kept across postbacks by
		/// view state.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

            // Returning false from the handler stops the click from also posting back.
            MIClose.Attributes.Add("onclick", "self.close();return false;");
			if (!Page.IsPostBack)
			{
				ddlStatus.Items.Clear();
				// InitType 0 shows a review-status filter, and SelectedIndex 1 preselects the item
				// with value "0", which genSQL turns into STATUS=0.
				if(this.InitType==0)
				{
					ddlStatus.Items.Add(new ListItem ("--所有--",""));
					ddlStatus.Items.Add(new ListItem ("未审核","0"));				
					ddlStatus.Items.Add(new ListItem ("已审核","1"));				
					ddlStatus.SelectedIndex =1;
					lblCaption.Text="采购管理 -> 采购单审核";
				}
				// InitType 1 or more hides the filter, because genSQL then fixes the condition to
				// STATUS>0 regardless of the list.
				if(this.InitType>=1)
				{
					ddlStatus.Visible =false;
					lblStatus.Visible=false;
                    lblCaption.Text = "采购管理 -> 已审核采购单";
				}
				// InitType -1 switches to return handling, where the list values are CancelStatus
				// codes rather than Status codes.
				if((this.CancelType==0)&&(this.InitType==-1))
				{
					ddlStatus.Items.Add(new ListItem ("--所有--",""));
					ddlStatus.Items.Add(new ListItem ("无退货","0"));	
					ddlStatus.Items.Add(new ListItem ("退货未审核","1"));
					ddlStatus.Items.Add(new ListItem ("退货已完成","2"));				
					ddlStatus.SelectedIndex =1;
                    lblCaption.Text = "采购管理 -> 采购单退货处理";
				}

				if((this.CancelType==1)&&(this.InitType==-1))
				{
					ddlStatus.Items.Add(new ListItem ("--所有--",""));
					ddlStatus.Items.Add(new ListItem ("退货未审核","1"));
					ddlStatus.Items.Add(new ListItem ("退货已审核","2"));
                    lblCaption.Text = "采购管理 -> 采购单退货处理";
				}

                if ((this.CancelType == 2) && (this.InitType == -1))
                {
					ddlStatus.Visible =false;
					lblStatus.Visible=false;
                    lblCaption.Text = "采购管理 -> 采购单退货处理";
                }

                // A non-empty PageLabel set by the host overrides whichever caption was chosen
                // above.
                if (!this.PageLabel.Equals(""))
                {
                    lblCaption.Text = this.PageLabel;
                }
				// 0001-1-1 marks "no date chosen": genSQL skips any bound whose date formats as
				// 0001-1-1.
				dpFromDate.Date=System.DateTime.Parse("0001-1-1");
				dpTillDate.Date=System.DateTime.Parse("0001-1-1");

			}

		}

        /// <summary>
        /// 1 lets rows open the edit page. Any other value adds readonly=1 to the opened URL and
        /// relabels the last grid column.
        /// </summary>
        public int AllowEdit = 1;
        /// <summary>
        /// CancelType is read only when InitType is -1 and picks the return-status variant; both
        /// fields default to 0.
        /// </summary>
        public int CancelType, InitType = 0;
        /// <summary>
        /// Target page opened by the client-side modiBillOfBuy function, with ProcType and id
        /// appended as query parameters.
        /// </summary>
        public string GotoPage = "";
        public string PageLabel = "";

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgBillOfBuyList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBillOfBuyList_ItemDataBound);
		}
		#endregion


        /// <summary>
        /// 生成JavaScript
        /// </summary>
		private void GenJavaScript()
		{
			// Builds two client functions: modiBillOfBuy, which grid rows call, and
			// showBillDetail, which opens the bill detail page by bill number.
			StringBuilder sbJscript =new StringBuilder();
			sbJscript.Append("<script language='JavaScript' >\n");
			sbJscript.Append("function modiBillOfBuy(billID,GoodsType)//修改审核采购单信息\n");
			sbJscript.Append("{\n");
			sbJscript.Append("var tmpObj;\n");
			if(AllowEdit==1)
			{
                sbJscript.Append("tmpObj=fnOpenModWinL1('" + GotoPage + "?ProcType='+GoodsType+'&id='+billID,'');\n");
			}
			else
			{
                sbJscript.Append("tmpObj=fnOpenModWinL1('" + GotoPage + "?ProcType='+GoodsType+'&id='+billID+'&readonly=1','');\n");
			}
			
			// When the dialog returns a non-empty value, the form is resubmitted so the list
			// reloads with current data.
			sbJscript.Append("if((tmpObj!='')&&(tmpObj!=undefined))\n");
			sbJscript.Append("document.forms[0].submit();\n");
			sbJscript.Append("}\n");
			sbJscript.Append("function showBillDetail(billNo)//显示采购单详细内容\n");
			sbJscript.Append("{\n");
			sbJscript.Append("var tmpObj;\n");
			sbJscript.Append("tmpObj=fnOpenModWinM1('../sell/BillOfBuyInfo.aspx?billNo='+billNo,'');\n");
			sbJscript.Append("}\n");
			sbJscript.Append("</script>\n");
			// Registered under the fixed key "GotoPage", so the block is emitted once per page.
			Page.ClientScript.RegisterStartupScript(this.GetType(),"GotoPage",sbJscript.ToString());
		}

        private void btnSearch_Click(object sender, ImageClickEventArgs e)
        {
			// Event handlers run after Page_Load, so genSQL has already built the SQL from the
			// posted filters. This handler only resets to page 1 and binds again, which means a
			// search postback binds the grid twice.
			ViewState["CurrentPageIndex"]="1";
			Pager.CurrentPageIndex=1;
			MultiList();
		}

        private void genSQL()
        {
			// Each filter appends a condition ending in " AND", and every branch of the final
			// status block appends one more condition, so the clause never ends on a bare AND. For
			// example, InitType 0, status "0" and bill number AB give "... where BillNo like 'AB%'
			// AND STATUS=0".
			StringBuilder sbSql =new StringBuilder();
			if( InitType!=-1)
			{
				sbSql.Append("Select BillOfBuyID,isnull(WriteTime,'')MakeBillDate,BillNO,CustomerName,Tel,AllMoney,FactAllMoney,WriteMan,isnull(CheckMan,'') CheckMan,isnull(CheckTime,'') CheckDate,CASE Status when 0 then '<font style=''color:red'' >未审核</font>' when 1 then '已审核' when 2 then '已送货' when 3 then '已收货' when 4 then '已质检' end Status,payMoney,nopayMoney,CASE GoodsType when 0 then '原料' when 1 then '半成品' when 3 then '配件' when 4 then '易耗品' end GoodsType From tBillOfBuy where");
			}
			else
			{
				sbSql.Append("Select BillOfBuyID,isnull(WriteTime,'')MakeBillDate,BillNO,CustomerName,Tel,AllMoney,FactAllMoney,WriteMan,isnull(CheckMan,'') CheckMan,isnull(CheckTime,'') CheckDate,CASE CancelStatus when 0 then '无退货' when 1 then '<font style='' color:red'' >退货未审核</font>' when 2 then '退货已完成' end Status,payMoney,nopayMoney,CASE GoodsType when 0 then '原料' when 1 then '半成品' when 3 then '配件' when 4 then '易耗品' end GoodsType From tBillOfBuy where");
			}
			// A blank name clears its hidden ID, so an ID left from an earlier lookup stops
			// filtering.
			if(txAreaName.Text.Equals(""))
			{
				txAreaID.Text="";
			}
			if(txCsrName.Text.Equals(""))
			{
				txCsrID.Text="";
			}
			if(!txAreaID.Text.Equals(""))
				sbSql.Append(" AreaID in ("+getAreaClassStr(txAreaID.Text) +") AND");
			if(!txCsrID.Text.Equals(""))
				sbSql.Append(" CustomerID="+SqlNumber(txCsrID.Text)+" AND");
			if(!txBillOfBuyNo.Text.Equals(""))
				sbSql.Append(" BillNo like '"+txBillOfBuyNo.Text.Replace("'", "''")+"%' AND");
			// DateTime 0001-01-01 formatted with "yyyy-M-d" gives 0001-1-1, which matches the
			// default set in OnInit.
			if(!dpFromDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
				sbSql.Append(" WriteTime>='" +dpFromDate.Date.ToShortDateString() + "' AND");
			if(!dpTillDate.Date.ToString("yyyy-M-d").Equals("0001-1-1"))
				sbSql.Append(" WriteTime<='" +dpTillDate.Date.ToShortDateString() + "' AND");
			// Skipped when the selected value is the literal 全部; any other value goes through
			// SqlNumber.
			if(ddlGoodsType.SelectedValue!="全部")
				sbSql.Append(" GoodsType=" +SqlNumber(ddlGoodsType.SelectedValue) + " AND");
			if(InitType!=-1)
			{
				if(InitType>=1)
					sbSql.Append(" STATUS>0");
				else
				{
					// An empty value is the all item, and it becomes STATUS>=0 so the clause still
					// ends on a condition.
					if(!ddlStatus.SelectedValue.Equals(""))
						sbSql.Append(" STATUS="+SqlNumber(ddlStatus.SelectedValue));
					else
						sbSql.Append(" STATUS>=0");
				}
			}
			else
			{				
				if(!ddlStatus.SelectedValue.Equals(""))
				{
					// In return mode, only bills with Status=1 are listed. CancelType below 2
					// filters on the selected CancelStatus; otherwise CancelStatus is fixed at 2.
					if(this.CancelType<2)
                        sbSql.Append(" Status=1 and CancelStatus=" + SqlNumber(ddlStatus.SelectedValue));
                    else
                        sbSql.Append(" Status=1 and CancelStatus=2");
                }
				else {
					// With the all item, CancelType 1 limits rows to return statuses 1 and 2, and
					// other types accept any CancelStatus of 0 or more.
					if(this.CancelType.Equals(1))
                        sbSql.Append(" Status=1 and (CancelStatus=1 or CancelStatus=2)");
                    else
                        sbSql.Append(" Status=1 and CancelStatus>=0");
				}
			}
			// Kept in ViewState because MultiList reads it there, including when it is called from
			// the search and pager handlers.
			ViewState["BillOfBuySQL"] = sbSql.ToString();

		}

        /// <summary>
        /// 将输入转为SQL数值，非数值时返回NULL
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            // Only text that parses as a long is passed through, in normalized form. For example,
            // "007" becomes 7, while "12a" or an out-of-range number becomes NULL, and an equality
            // with NULL matches no rows.
            if (long.TryParse(value, out number))
                return number.ToString();
            return "NULL";
        }

        /// <summary>
        /// 分页方法
        /// </summary>
        private void MultiList()
        {
            int peindex = 0;
            int prc = 0;
            DataSet ds;
            TBillOfBuy billOfBuy = new TBillOfBuy();
            if (ViewState["BillOfBuySQL"] != null)
            {
                // Passes the stored SQL, the 1-based page index and the page size; the value
                // returned through peindex is used below as the total record count.
                ds = billOfBuy.MultPageList2(ViewState["BillOfBuySQL"].ToString(), Pager.CurrentPageIndex,
            Pager.PageSize, ref peindex, ref prc);

                dgBillOfBuyList.DataSource = ds;
                dgBillOfBuyList.DataBind();
                if (AllowEdit != 1)
                {
                    // In read-only mode, the last column's text 操作 is replaced by 查看 on each bound
                    // row.
                    for (int i = 0; i < dgBillOfBuyList.Items.Count; i++)
                    {
                        dgBillOfBuyList.Items[i].Cells[dgBillOfBuyList.Columns.Count - 1].Text =
                            dgBillOfBuyList.Items[i].Cells[dgBillOfBuyList.Columns.Count - 1].Text.Replace("操作", "查看");
                    }
                }
                Pager.PageSize = Pager.PageSize;
                Pager.RecordCount = peindex;
                // Example: page 2 of 5 with 93 records at 20 per page fills the four placeholders
                // in that order.
                Pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", Pager.CurrentPageIndex,
                    Pager.PageCount, Pager.RecordCount, Pager.PageSize);
            }
        }

        /// <summary>
        /// 获取某分公司及其预算划子公司的ID串
        /// </summary>
        /// <returns></returns>
        private string getAreaClassStr(String areaID)
        {
            // Runs a scalar select of the database function whose full name comes from
            // TGlobal.GetDBFuncFullName. A non-numeric areaID is passed to it as NULL.
            return (ZDClass.DBClass.QueryScalar(" select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + SqlNumber(areaID) + ",0,0)")));

        }
        /// <summary>
        /// 设置datagrid事件触法js函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgBillOfBuyList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows get the handler; header, footer and pager rows are skipped.
            if (e.Item.ItemType.Equals(ListItemType.Item) || e.Item.ItemType.Equals(ListItemType.AlternatingItem))
            {
                TBillOfBuy billOfBuy = new TBillOfBuy();
                // Makes one TBillOfBuy.GetGoodsType call per row, keyed by the row's DataKeys
                // value.
                String GoodsType = billOfBuy.GetGoodsType(this.dgBillOfBuyList.DataKeys[e.Item.ItemIndex].ToString());
                // The generated call targets the modiBillOfBuy function emitted by GenJavaScript.
                TGlobal.DataGridBindMouseEvent(e, "modiBillOfBuy(" + this.dgBillOfBuyList.DataKeys[e.Item.ItemIndex].ToString() + "," + GoodsType + ");");
            }
        }
    protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        // Saving the index lets Page_Load restore it on the next postback before binding.
        ViewState["CurrentPageIndex"] = e.NewPageIndex;
        Pager.CurrentPageIndex = e.NewPageIndex;

        MultiList();
    }
	}
}
