/*
 * Runs the stored procedure sp_CalBuyProductOfBuyer with a year, the year before it, a month
 * range, an optional buyer ID and a product ID, then shows the result in a paged DataGrid. OnInit
 * rebuilds the buyer and year dropdowns on every request. Page_Load restores the page index and
 * calls MultiPageList, which fetches the whole result and lets the grid page it. The pager counts
 * from 1 and the grid from 0, so each place that sets both converts between them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Com.Beldador.Storage;
using Wuqi.Webdiyer;

namespace Com.Beldador.WebApp
{
	/// <summary>
	///		CalBuyProductOfBuyer 的摘要说明。
	/// </summary>
	public partial class Buy_ASCX_CalBuyProductOfBuyer : UserControlBase
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			String js=@"<script language='JavaScript' >
 clientName='" + this.ClientID + @"';
</script>
";
			Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"clientName",js);
            if (ViewState["CurrentPageIndex"] == null)
                ViewState["CurrentPageIndex"] = 0;
            pager.CurrentPageIndex = int.Parse(ViewState["CurrentPageIndex"].ToString());
            dgProOfSell.CurrentPageIndex = Math.Max(int.Parse(ViewState["CurrentPageIndex"].ToString()) - 1, 0);
            // Built before MultiPageList updates RecordCount, so it shows the pager's values as
            // they stand at this point.
            pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", pager.CurrentPageIndex,
                pager.PageCount, pager.RecordCount, pager.PageSize);
            MultiPageList();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Rebound on every request, not only the first. Posted values are applied after Init,
			// so the user's selection is restored onto the new items.
			ddlSellerID.DataSource= new Com.Beldador.Storage.TBillOfBuy().GetBuyerID();
			ddlSellerID.DataBind();
			// Value "0" is the all item, and MultiPageList omits @PBuyerID for it.
			ListItem li=new ListItem("--所有--","0");
			ddlSellerID.Items.Insert(0,li);
			InitYear(ddlYear);
			// ProcType is public so the host can set it, and it is copied into txProcType on each
			// request.
			txProcType.Text=ProcType.ToString();
            Com.Beldador.Storage.TGlobal.CheckRight(this.Page,13003,"Q","");
			miClose.Attributes.Add("onclick","self.close();return false;"); 
		}

        public int ProcType;


		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);

		}
		#endregion

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
            // Search resets the stored index, and both pager and grid are set to 0, the grid's
            // first page.
            ViewState["CurrentPageIndex"] = 0;
            pager.CurrentPageIndex = int.Parse(ViewState["CurrentPageIndex"].ToString());
            dgProOfSell.CurrentPageIndex = int.Parse(ViewState["CurrentPageIndex"].ToString());
            MultiPageList();
		}

		#region 自定义方法

        /// <summary>
        /// 初始化下拉年查询条件
        /// </summary>

		private void InitYear(DropDownList obj)
		{
			// Cleared first because OnInit calls this on every request.
			obj.Items.Clear();
			string sSql="select distinct year(BuyDate) AS YEAR from tDetailOfBuy order by year(BuyDate) desc";
			SqlDataReader myReader=ZDClass.DBClass.Query(sSql);
			if(myReader.HasRows)
			{
				while(myReader.Read())
				{
					obj.Items.Add(new ListItem(myReader["YEAR"].ToString(),myReader["YEAR"].ToString()));
				}
			}
			else
			{
				// With no detail rows, the list still gets the current year, so MultiPageList can
				// always parse a selected year.
				obj.Items.Add(new ListItem(System.DateTime.Now.Year.ToString() ,System.DateTime.Now.Year.ToString()));
			}
			myReader.Close();
			ZDClass.DBClass.CloseConnection();
		}
        /// <summary>
        /// 分页查询方法
        /// </summary>
		protected void MultiPageList()
		{
			// Opens its own connection, which the finally block closes whether the query succeeds
			// or fails.
			SqlConnection myConnection=new SqlConnection(ZDClass.DBClass.getConnStr());
			myConnection.Open();
			SqlCommand myCommand = new SqlCommand(TGlobal.GetDBFuncFullName("sp_CalBuyProductOfBuyer"),myConnection);
			myCommand.CommandType= CommandType.StoredProcedure;
			try
			{
				// For a selected year Y, Y is sent as @PcurYear and Y-1 as @PlastYear, both as
				// varchar text.
				int pCurYear=int.Parse(ddlYear.SelectedValue.ToString());
				int pLastYear=pCurYear-1;
				myCommand.Parameters.Add(new SqlParameter("@PcurYear",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pCurYear.ToString() ));
				myCommand.Parameters.Add(new SqlParameter("@PlastYear",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pLastYear.ToString() ));
				// A chosen quarter takes precedence over the month list; quarter 3, for example,
				// sends months 7 to 9. With both set to all, months 1 to 12 are sent.
				if(!ddlQuarter.SelectedValue.Equals("--所有--"))
				{
					if(ddlQuarter.SelectedValue.Equals("1"))
					{
						myCommand.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,"1" ));
						myCommand.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,"3" ));
					}
					if(ddlQuarter.SelectedValue.Equals("2"))
					{
						myCommand.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,"4" ));
						myCommand.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,"6" ));
					}
					if(ddlQuarter.SelectedValue.Equals("3"))
					{
						myCommand.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,"7" ));
						myCommand.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,"9" ));
					}
					if(ddlQuarter.SelectedValue.Equals("4"))
					{
						myCommand.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,"10" ));
						myCommand.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,"12" ));
					}
				}
				else if(!ddlMonth.SelectedValue.Equals("--所有--"))
				{
					// A single month is sent as both start and end.
					myCommand.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,ddlMonth.SelectedValue));
					myCommand.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,ddlMonth.SelectedValue ));
				}
				else
				{
					myCommand.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,"1" ));
					myCommand.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,"12" ));
				}
				if(!ddlSellerID.SelectedValue.Equals("0"))
					myCommand.Parameters.Add(new SqlParameter("@PBuyerID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,int.Parse(ddlSellerID.SelectedValue)));

				// An empty product name sets the ID to "0", which is still sent as @PproID=0
				// because only an empty ID is skipped. int.Parse throws on non-numeric text, and
				// the catch below handles it.
				if(txProName.Text.Equals(""))
				{
					txProID.Text="0";
				}
					
				if(!txProID.Text.Equals(""))
					myCommand.Parameters.Add(new SqlParameter("@PproID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default ,int.Parse(txProID.Text)));
																							
				myCommand.UpdatedRowSource=UpdateRowSource.None;
				SqlDataAdapter myAdapter=new SqlDataAdapter();
				myAdapter.SelectCommand=myCommand;
				DataSet ds=new DataSet();
				// The whole result is loaded, and RecordCount is its total row count. The grid
				// then shows the page selected by dgProOfSell.CurrentPageIndex.
				myAdapter.Fill(ds);									
																			
                pager.PageSize = TGlobal.PAGESIZE;
                pager.RecordCount = ds.Tables[0].Rows.Count;
				dgProOfSell.PageSize=TGlobal.PAGESIZE;
				dgProOfSell.DataSource=ds.Tables[0];
				dgProOfSell.DataBind();
				ds.Dispose();
			}
			catch (Exception e)
			{
				// Failures are recorded through TEProcess instead of reaching the page, and the
				// grid is not rebound in that case.
				TEProcess error= new TEProcess(e.Message);
				error.SaveExceptionInfo();
			}
			finally
			{
				myCommand.Dispose();
				myConnection.Close();
				myConnection.Dispose();
			}

			
		}

		#endregion

        protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            ViewState["CurrentPageIndex"] = e.NewPageIndex;
            pager.CurrentPageIndex = e.NewPageIndex;
            // Pager pages start at 1 and grid pages at 0, so pager page 2 maps to grid index 1.
            dgProOfSell.CurrentPageIndex = e.NewPageIndex - 1;

            MultiPageList();
        }


	}
}
