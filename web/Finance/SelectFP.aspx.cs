/*
 * Lists invoice records from tbilloffp one page at a time, with filters for source code, handler,
 * type and audit status. It also deletes rows that are ticked and not yet audited, and shows the
 * sum of the page's amount column. btnQuery_Click builds the filtered paged query and a matching
 * count. Page_Load calls it on every postback, and the pager and delete handlers call it again.
 * Passing a null sender keeps the current page, while a real click goes back to page 1.
 */
using System;
using System.Data.SqlClient;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using Com.Beldador.Storage;
using Wuqi.Webdiyer;



namespace erp.Finance
{
	/// <summary>
	/// 发票收票史
	/// </summary>
	public partial class SelectFP : PageBase
	{

		public int GoodsType
			{
			get   { return _GoodsType; }
			set   { _GoodsType = value; }
			}
		private int _GoodsType=2;
		private void _BindBtnEvent()
		{
		}

		private void _BindCondition()
		{
		}

    
		private void _BindData (int piCurPage)
		{
		}

		private void _BindTitle ()
		{
		}

		/// <summary>
		/// Rerunning the query with a null sender keeps the page index just set.
		/// </summary>
		private void AspNetPager1_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
            this.AspNetPager1.CurrentPageIndex = e.NewPageIndex;
            this.ViewState["CurPage"] = e.NewPageIndex;
            this.btnQuery_Click(null,null);
		}

        	
		#region 凭证审核
		private void btnCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
        }
		#endregion

		#region 凭证删除
		/// <summary>
		/// Deletes row by row, each as its own statement, with no transaction around the loop.
		/// </summary>
		private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sql;
			foreach(System.Web.UI.WebControls.DataGridItem di in dgBillOfTakeout.Items)
			{
				// A row is deleted only if its checkbox was posted (ticked) and its eighth cell
				// reads 未审核 (not audited).
				if(Request.Form[di.FindControl("chboxSele").UniqueID]!=null && di.Cells[7].Text=="未审核")
				{
					sql="delete tbilloffp where billfpid="+di.Cells[0].Text;
					Database.SQLOperation(sql);
				}
			}
			btnQuery_Click(null,null);
		}
		#endregion
		private void btnQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Only a real button click resets paging to page 1; internal calls pass null.
            if(sender!=null)
            {
                this.AspNetPager1.CurrentPageIndex=1;
            }
            string sql;
            // Paging by nested TOP: the inner query takes the newest PAGESIZE×page rows by
            // billfpid, and the outer one keeps the PAGESIZE lowest ids of those. With a page size
            // of 10 on page 3, the inner query takes 30 rows and rows 21–30 are shown in ascending
            // order.
            sql="select top "+TGlobal.PAGESIZE+" * from (select top "+TGlobal.PAGESIZE*this.AspNetPager1.CurrentPageIndex+" billfpid,billFPno,billofsellbuycode,makedate,fmoney,cusname,case when status=1 then '已审核' else '未审核' end status,case when type=0 then '销售开票' else '采购收票' end type,CessMoney  from tbilloffp tfp where 1=1 ";
			if(txBillNO.Text!="")
            {
                sql =sql + "and billofsellbuycode='"+txBillNO.Text.Replace("'","''")+"' ";
            }
            int jsrID;
            // The handler filter applies only when the text parses as an int.
            if(empid.Text!="" && int.TryParse(empid.Text, out jsrID))
            { 
                sql=sql + "and JSR="+jsrID+" ";
            }
			
			// Type 0 is sales invoicing and 1 is purchase receipt; any other selection adds no
			// type filter.
			if(ddlTakeoutType.SelectedItem.Text=="销售开票")
			{
				sql+="and type=0 ";
			}
			else if(ddlTakeoutType.SelectedItem.Text=="采购收票")
			{
				sql+="and type=1 ";
			}

			if(ddlStatus.SelectedItem.Text=="已审核")
			{
				sql+="and status=1 ";
			}
			else if(ddlStatus.SelectedItem.Text=="未审核")
			{
				sql+="and status=0 ";
			}
			// The count reuses everything from "where 1=1 " onward, so it has the same filters as
			// the page query.
			string countSql="select count(*) from tbilloffp tfp "+sql.Substring(sql.IndexOf("where 1=1 "));
			sql+="order by billfpid desc) as a order by billfpid";
			this.dgBillOfTakeout.DataSource=Database.dataSetQuery(sql);
			this.dgBillOfTakeout.DataBind();
			// The total covers only the rows on the current page.
			this.BindPrice();
			
			//总记录数
            string cnt = Database.QueryScalar(countSql);
            // An empty scalar result counts as zero records.
            this.AspNetPager1.RecordCount = int.Parse((cnt=="" ? "0" :cnt));

            AspNetPager1.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", this.AspNetPager1.CurrentPageIndex, this.AspNetPager1.PageCount, AspNetPager1.RecordCount,AspNetPager1.PageSize);

		}
		
		#region 绑定价格
		private void BindPrice()
		{
			double p=0;
			foreach(System.Web.UI.WebControls.DataGridItem di in dgBillOfTakeout.Items)
			{
				// double.Parse throws if a row's seventh cell is not numeric text.
				p+=double.Parse(di.Cells[6].Text);
			}
			allMoney.Text=p+"元";
		}
		#endregion

		#region DataGrid绑定事件
		private void dgBillOfTakeout_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// Each data row gets mouse handling that opens the bill whose id is in the first
				// cell.
				TGlobal.DataGridBindMouseEvent(e,"doJumpBillEdit('"+e.Item.Cells[0].Text+"')");
			}
		}
		#endregion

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
			this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
			this.btnQuery.Click += new System.Web.UI.ImageClickEventHandler(this.btnQuery_Click);
			this.dgBillOfTakeout.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBillOfTakeout_ItemDataBound);
            this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.AspNetPager1_PageChanged);
		}
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
                  // The first load is unfiltered: the count covers the whole table and page 1 is
                  // shown.
                  this.AspNetPager1.CurrentPageIndex=1;
                       //总记录数
                    this.AspNetPager1.RecordCount = int.Parse(Database.QueryScalar("select count(*) from tbilloffp"));
                    this.AspNetPager1.PageSize=TGlobal.PAGESIZE;

				this.dgBillOfTakeout.DataSource=Database.dataSetQuery("select top "+TGlobal.PAGESIZE+" * from (select top "+TGlobal.PAGESIZE*this.AspNetPager1.CurrentPageIndex+" billfpid,billFPno,billofsellbuycode,makedate,fmoney,cusname,case when status=1 then '已审核' else '未审核' end status,case when type=0 then '销售开票' else '采购收票' end type,CessMoney  from tbilloffp tfp order by billfpid desc) as a order by billfpid");
				this.dgBillOfTakeout.DataBind();
				this.BindPrice();
			}
			else
			{
				btnQuery_Click(null,null);
			}
            // Client handlers are attached on every request.
            this.btnQryPutinEmp.Attributes.Add("onclick","doGetRetValue();");
			btnClose.Attributes.Add("onclick","window.close();");
		}

        protected void ddlStatus_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
	}
}
