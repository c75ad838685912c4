/*
 * Shows purchase totals from the stored procedure sp_CalBuyProductOfProvider for a chosen year and
 * the year before it. The period within the year is a quarter, a month or the whole year, and
 * optional customer and product IDs narrow the results. The year list comes from the distinct
 * years in tDetailOfBuy each time the control initialises. The page index lives in ViewState
 * "CurrentPageIndex" as the pager's index, and the grid's index is derived from it. Page_Load runs
 * the query on every request, and search or a page change run it again after updating the index.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ZDClass;
using xImageButton;
using Com.Beldador.Storage;

public class Buy_ASCX_CalBuyProductOfProvider : UserControlBase
{
	/// <summary>
	/// Copied as text into txProcType during OnInit, so a value assigned after OnInit does not
	/// reach that box.
	/// </summary>
	public int ProcType;

	protected System.Web.UI.WebControls.Label lblCaption;
	protected MouseImage miClose;

	protected System.Web.UI.WebControls.DropDownList ddlYear;
	protected System.Web.UI.WebControls.DropDownList ddlQuarter;
	protected System.Web.UI.WebControls.DropDownList ddlMonth;
	protected System.Web.UI.WebControls.TextBox txProName;
	protected System.Web.UI.WebControls.TextBox txCsrName;
	protected System.Web.UI.WebControls.Button btnSearch;

	protected System.Web.UI.WebControls.DataGrid dgProOfSell;
	protected Wuqi.Webdiyer.AspNetPager pager;
	protected System.Web.UI.WebControls.TextBox txProID;
	protected System.Web.UI.WebControls.TextBox txCrsID;
	protected System.Web.UI.WebControls.TextBox txProcType;

	private void btnSearch_Click(object sender, System.EventArgs e)
	{		
		// Resets both the pager and the grid to index 0 before querying with the current filters.
		this.ViewState["CurrentPageIndex"] = 0;
		pager.CurrentPageIndex = int.Parse( this.ViewState["CurrentPageIndex"].ToString() );
		this.dgProOfSell.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());

	    MultiPageList();						
	}

	//初始化年份
	private void InitYear(System.Web.UI.WebControls.DropDownList obj)
	{						
		//初始化销售年的下拉列表框
		obj.Items.Clear();
		// Years are listed newest first; when no rows exist, only the current year is offered.
		string strQry = "select distinct year(BuyDate) AS YEAR from tDetailOfBuy order by year(BuyDate) desc";
		System.Data.SqlClient.SqlDataReader dr = DBClass.Query( strQry );
        if( dr.HasRows )
        {
            while (dr.Read())
            {
                obj.Items.Add(new ListItem((dr["YEAR"]).ToString(),(dr["YEAR"]).ToString()));			
            }//endwhile
        }//endif
        else
        {
            obj.Items.Add( new ListItem( DateTime.Now.Year.ToString(),DateTime.Now.Year.ToString() ) );
        }
	    dr.Close();
		// Closes the shared DBClass connection after the reader, separate from the connection
		// MultiPageList opens for itself.
		DBClass.CloseConnection();
	}

	protected void MultiPageList()
	{
		//连接数据库
		SqlConnection con=new SqlConnection(DBClass.getConnStr());
		con.Open();

		SqlCommand cmd;
		cmd = new SqlCommand(TGlobal.GetDBFuncFullName("sp_CalBuyProductOfProvider"), con );
		cmd.CommandType = CommandType.StoredProcedure;

		try
		{
			// A selected year Y is sent as the string Y and Y-1 as @PlastYear.
			int curYear		   = int.Parse(ddlYear.SelectedValue.ToString());
			int lastYear	   = curYear-1;

			cmd.Parameters.Add(new SqlParameter("@PcurYear",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, curYear.ToString()));
			cmd.Parameters.Add(new SqlParameter("@PlastYear",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, lastYear.ToString()));

			// A quarter choice wins over a month choice. Example: quarter "3" sends months 7 to 9,
			// month "5" alone sends 5 to 5, and neither sends 1 to 12.
			if(!ddlQuarter.SelectedValue.Equals("--所有--"))//季
			{
				if(ddlQuarter.SelectedValue.Equals("1"))
				{
					cmd.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, "1"));
					cmd.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, "3"));
				}
				if(ddlQuarter.SelectedValue.Equals("2"))
				{
					cmd.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, "4"));
					cmd.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, "6"));
				}
				if(ddlQuarter.SelectedValue.Equals("3"))
				{
					cmd.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, "7"));
					cmd.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, "9"));
				}
				if(ddlQuarter.SelectedValue.Equals("4"))
				{
					cmd.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, "10"));
					cmd.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, "12"));
				}
			}
			else if(!ddlMonth.SelectedValue.Equals("--所有--"))//月
			{
				cmd.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, ddlMonth.SelectedValue));
				cmd.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, ddlMonth.SelectedValue));
			}
			else//全年
			{
				cmd.Parameters.Add(new SqlParameter("@PstartMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, "1"));
				cmd.Parameters.Add(new SqlParameter("@PendMonth",SqlDbType.VarChar,400,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, "12"));
			}


			// An empty product name clears the product ID, so @PproID is left out.
			if(txProName.Text.Equals(""))
			{
				this.txProID.Text = "";
			}

			// An empty customer name sets the customer ID to "0", so @PcustomerID 0 is still sent.
			if(txCsrName.Text.Equals(""))
			{
				this.txCrsID.Text="0";
			}

			if( !this.txCrsID.Text.Equals("") )
			{
				cmd.Parameters.Add( new SqlParameter("@PcustomerID",SqlDbType.Int,0,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, int.Parse(this.txCrsID.Text)));
			}

			if( !this.txProID.Text.Equals("") )
			{
				cmd.Parameters.Add( new SqlParameter("@PproID",SqlDbType.Int,0,ParameterDirection.Input,false, 0, 0, "", DataRowVersion.Default, int.Parse(this.txProID.Text)));
			}

			cmd.UpdatedRowSource=UpdateRowSource.None;
			
			//创建适配器
			SqlDataAdapter adapter  = new SqlDataAdapter();	
			adapter.SelectCommand  = cmd;
			DataSet ds = new DataSet();			
			// The whole result set is fetched, so RecordCount is the full row count and the grid's
			// CurrentPageIndex picks the rows shown.
			adapter.Fill(ds);
			
			pager.PageSize = TGlobal.PAGESIZE;
			pager.RecordCount = ds.Tables[0].Rows.Count;

			this.dgProOfSell.PageSize = TGlobal.PAGESIZE;
			// Set as the DataGrid DataSource.
			this.dgProOfSell.DataSource = ds.Tables[0];
		    this.dgProOfSell.DataBind();

			ds.Dispose();
		}
		catch(Exception ex)
		{
			// Errors are logged through TEProcess; the grid is then left unbound for this call,
			// and finally still releases the command and connection.
			new TEProcess( ex.Message ).SaveExceptionInfo();
		}
		finally
		{
			cmd.Dispose();
			con.Close();
			con.Dispose();
		}
	}

	#region 系统函数
	/// <summary>
	/// InitYear refills the year list on every Init, including postbacks, before posted data
	/// restores the user's selection.
	/// </summary>
	protected override void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
		//
		InitializeComponent();
		base.OnInit(e);

		//计算年份初始化
        InitYear(ddlYear);

		this.txProcType.Text = this.ProcType.ToString();
		TGlobal.CheckRight(this.Page, 13003, "Q", "");
		miClose.Attributes.Add( "onclick", "self.close();return false;" );
	}
	#endregion

	private void Page_Load(object sender, System.EventArgs e)
	{
		// Put user code to initialize the page here
		string sClientName;
		sClientName = "<script language='JavaScript' >\n" +
			" clientName='"+this.ClientID+"';\n" +
			"</script>\n";
		Page.ClientScript.RegisterClientScriptBlock( Page.GetType(), "clientName", sClientName );

		//初始化页码
		if ( this.ViewState["CurrentPageIndex"] == null)
			this.ViewState["CurrentPageIndex"] = 0;

		pager.CurrentPageIndex = int.Parse( this.ViewState["CurrentPageIndex"].ToString() );
		// The grid index is one less than the stored pager index but never below 0; a stored 3
		// gives grid page 2, and 0 or 1 give page 0.
		this.dgProOfSell.CurrentPageIndex = Math.Max( int.Parse(this.ViewState["CurrentPageIndex"].ToString()) - 1, 0 );

		// Built before MultiPageList updates the record count and page size in this request, so it
		// shows the pager's values as they stand at this point.
		pager.CustomInfoText = string.Format( "当前第{0}/{1}页 共{2}条记录 每页{3}条", pager.CurrentPageIndex, pager.PageCount, pager.RecordCount, pager.PageSize );

		//多页显示
		MultiPageList();
	}

	/// <summary>
	/// Stores the pager's new index and gives the grid that index minus one before querying again.
	/// </summary>
	protected void Pager_PageChanged_1( Object src, Wuqi.Webdiyer.PageChangedEventArgs e )
	{
		this.ViewState["CurrentPageIndex"] = e.NewPageIndex;
		pager.CurrentPageIndex = e.NewPageIndex;

		this.dgProOfSell.CurrentPageIndex = e.NewPageIndex - 1;

		MultiPageList();
	}

	#region Web 窗体设计器生成的代码
	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{
		this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
	}
	#endregion
}
