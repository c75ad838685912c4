/*
 * Edits which sub-customers belong to a chosen root customer, keeping the working list in a
 * session DataSet under "CsrRelation" with RootCustomerID, SubCustomerID and SubCustomerName
 * columns. While a root is selected, each load first removes the sub-customer posted in
 * delCustomer. AppendData then loads saved relations into an empty list, adds IDs posted in
 * NewProList that the grid lacks, and rebinds. ImageButton1 saves by deleting the root's rows with
 * CheckinReportID 0 and inserting one row per session row. A ReportID in the query string hides
 * adding, saving and the grid's last column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
///		SetCustomerRelation 的摘要说明。
/// </summary>
public class Count_ASCX_SetCustomerRelation : UserControlBase
{
	protected System.Web.UI.WebControls.Label lblCaption;
	protected xImageButton.MouseImage miClose;
	protected System.Web.UI.WebControls.Button btnSelect;
	protected System.Web.UI.WebControls.RadioButtonList rbRootCustomerList;
	protected System.Web.UI.WebControls.TextBox txRootCustomerID;
	protected System.Web.UI.WebControls.TextBox txReportID;
	protected System.Web.UI.WebControls.DataGrid dgSubCustomerList;
	protected System.Web.UI.WebControls.ImageButton ImageButton1;

	/// <summary>
	/// 将数据输出到datagrid,返回一个新数据集
	/// </summary>
	/// <param name="DataObj"></param>
	private void AppendData(DataSet DataObj)
	{
		// On first use the session DataSet has no tables, so the CsrRelation table and its three
		// columns are created here.
		if(DataObj.Tables.Count  <= 0)
		{
			DataObj.Tables.Add("CsrRelation");
			NewColumn(DataObj.Tables["CsrRelation"].Columns);
		}
		// txRootCustomerID remembers the root the list belongs to; choosing another root empties
		// the list so the new root starts from its saved relations.
		if(!this.txRootCustomerID.Text.Equals(this.rbRootCustomerList.SelectedValue))
		{
			(Session["CsrRelation"] as DataSet).Tables["CsrRelation"].Clear();
			this.txRootCustomerID.Text=this.rbRootCustomerList.SelectedValue;
		}
		LoadSubCustomers(DataObj,rbRootCustomerList.SelectedValue);
		// NewProList holds comma-separated customer IDs: with "5,9" posted and 9 already in the
		// grid, only a row for 5 is added.
		if(!this.Request.Form["NewProList"].Equals(null) && !this.Request.Form["NewProList"].ToString().Equals(""))
		{
		    bool NewStatus = true;
			string[] NewProObj=this.Request.Form["NewProList"].ToString().Split(new char[]{','});
			for(int i=0;i<NewProObj.Length;i++)
			{
			    NewStatus = true;
			    // Duplicates are checked against the first cell of the grid as last bound, not
			    // against the table rows.
			    for(int j=0;j<this.dgSubCustomerList.Items.Count;j++)
				{
				    if(dgSubCustomerList.Items[j].Cells[0].Text.Equals(NewProObj[i]))
					{
					    NewStatus = false;
						break;
					}
				}
				if(NewStatus)
				{
					// Slots 0, 1 and 2 follow the column order NewColumn creates: root ID,
					// sub-customer ID, short name from TCustomer.
					object[] objDataValues=new object[DataObj.Tables["CsrRelation"].Columns.Count];
                    TCustomer tmpInfo=new TCustomer(int.Parse(NewProObj[i]));
					objDataValues[0]=int.Parse(this.rbRootCustomerList.SelectedValue);
					objDataValues[1]=tmpInfo.ID;
					objDataValues[2]=tmpInfo.ShortName;
					DataObj.Tables["CsrRelation"].Rows.Add(objDataValues);
				}
			}
		}
		if(!this.rbRootCustomerList.SelectedValue.Equals(""))
		{
			this.dgSubCustomerList.DataSource=DataObj.Tables["CsrRelation"];
			this.dgSubCustomerList.DataBind();
		}
	}
	
	/// <summary>
	/// 删除员工
	/// </summary>
	/// <param name="DataObj"></param>
	private void DelCustomer(DataSet DataObj)
	{
		// delCustomer carries one sub-customer ID; rows whose SubCustomerID text equals it are
		// marked deleted in the session table.
		if(!this.Request.Form["delCustomer"].ToString().Equals("") &&  DataObj.Tables.Count > 0)
		{
			for(int i=0;i < DataObj.Tables["CsrRelation"].Rows.Count;i++)
			{
				if(DataObj.Tables["CsrRelation"].Rows[i]["SubCustomerID"].ToString().Equals(Request.Form["delCustomer"].ToString()))
				{
					DataObj.Tables["CsrRelation"].Rows[i].Delete();
				}
			}
		}
	}
	private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		try
		{
			if(!this.rbRootCustomerList.SelectedValue.Equals(""))
			{
				DataSet tmpDataSet=Session["CsrRelation"] as DataSet;
				// The root's existing rows with CheckinReportID 0 are removed first, so after the
				// inserts the saved set equals the session list.
				DBClass.SQLOperation("delete from tCustomerRelation where CheckinReportID=0 and RootCustomerID="+ToSqlNumber(this.txRootCustomerID.Text));
				if(tmpDataSet.Tables.Count>0)
				{
					for(int i=0;i < tmpDataSet.Tables["CsrRelation"].Rows.Count;i++)//应该先删除，再插入
					{
						// Each session row is written with CheckinReportID 0, the set not yet tied
						// to a report.
						DBClass.SQLOperation("insert into tCustomerRelation (CheckinReportID,RootCustomerID,SubCustomerID) values(0,"+
							tmpDataSet.Tables["CsrRelation"].Rows[i]["RootCustomerID"]+","+
							tmpDataSet.Tables["CsrRelation"].Rows[i]["SubCustomerID"]+")");
					}
				}
			}

			this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"success","<script language='JavaScript' >\n"+
				"alert('保存成功！');\n"+"</script>\n");
		}
		catch(Exception ex)
		{
			// Failures are passed to TEProcess to be recorded, and the success alert is not
			// registered.
			TEProcess tmpEProcess=new TEProcess(ex.Message);
			tmpEProcess.SaveExceptionInfo();
		}
	}
	
	#region Web 窗体设计器生成的代码
	private void InitializeComponent()
	{    
		ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
	}
	
	/// <summary>
	/// 将编码转换为可安全拼入SQL语句的数字
	/// </summary>
	private static string ToSqlNumber(string value)
	{
		long number;
		return long.TryParse(value, out number) ? number.ToString() : "NULL";
	}

	/// <summary>
	/// 初始化下级客户列表
	/// </summary>
	/// <param name="DataObj">存储数据的对象</param>
	/// <param name="RootCsrID">一级分销商</param>
	private void LoadSubCustomers(DataSet DataObj,string RootCsrID)
	{
		// Loads from the database only when the table is empty and nothing is being added or
		// removed, that is, when a root is first shown.
		if(DataObj.Tables[0].Rows.Count <= 0 && this.Request.Form["NewProList"].ToString().Equals("")
			&& this.Request.Form["delCustomer"].ToString().Equals(""))
		{//只有在第一次加载数据的时候才起作用
			object[] objValues=new object[DataObj.Tables["CsrRelation"].Columns.Count];
			string sql="select a.SubCustomerID,b.ShortName as SubCustomerName,a.RootCustomerID from "+
				" tCustomerRelation a join tCustomer b " +
				" on b.CustomerID=a.SubCustomerID where b.CustType=0 and b.Type=1 " +
				" and a.RootCustomerID="+RootCsrID+" ";
			if(!txReportID.Text.Equals("0")) sql+=" and a.CheckinReportID=" + ToSqlNumber(txReportID.Text) + " ";
			SqlDataReader dr=DBClass.Query(sql+" and a.CheckinReportID=0 order by b.CustomerID asc ");
			//读取数据、生成默认的一级分销商的二级客户
			while(dr.Read())
			{
				for(int i=0;i<DataObj.Tables["CsrRelation"].Columns.Count;i++)
				{
					// Values are copied by column name, so each table column needs a reader field
					// of the same name.
					objValues[i]=dr[DataObj.Tables["CsrRelation"].Columns[i].ColumnName];
				}
				DataObj.Tables["CsrRelation"].Rows.Add(objValues);
			}
			dr.Close();
			DBClass.CloseConnection();
		}
		return;
	}
	
	private void NewColumn(DataColumnCollection tblColumns)
	{//新建一个数据列
		DataColumnCollection CsrColumns=tblColumns;
		// This order sets the positional slots AppendData fills.
		CsrColumns.Add("RootCustomerID",typeof(Int32));
		CsrColumns.Add("SubCustomerID",typeof(Int32));
		CsrColumns.Add("SubCustomerName");
	}
	#endregion
	
	protected override void OnInit(EventArgs e)
	{
		InitializeComponent();
		base.OnInit(e);
		Com.Beldador.Storage.TGlobal.CheckRight(this.Page, 17006, "Q", "");
		btnSelect.Attributes.Add("onclick","addCustomer();return false;");
		// returnValue 'ok' is handed back to the window that opened this dialog.
		miClose.Attributes.Add("onclick","window.returnValue='ok';window.close()");
	}
	
	private void Page_Load(object sender, System.EventArgs e)
	{
		try
		{
			// The DataSet lives in session, so the list persists across postbacks for this user.
			if(Session["CsrRelation"] == null)
			{
				Session["CsrRelation"]=new DataSet();
			}
			// Root customers are loaded only on the first request; the selection then survives
			// postbacks through the list's own state.
			if(!this.Page.IsPostBack)
			{
				ShowRootCustomerList(rbRootCustomerList);
			}
			
			if(!this.rbRootCustomerList.SelectedValue.Equals(""))
			{
				DelCustomer(Session["CsrRelation"] as DataSet);
				AppendData(Session["CsrRelation"] as DataSet);
			}
			if(Request.QueryString["ReportID"] !=null && !Request.QueryString["ReportID"].Equals(""))
			{
				btnSelect.Visible=false;
				ImageButton1.Visible=false;
				dgSubCustomerList.Columns[dgSubCustomerList.Columns.Count-1].Visible=false;
				this.txReportID.Text=Request.QueryString["ReportID"];
			}
		}
		catch(Exception ex)
		{
			TEProcess tmpEProcess=new TEProcess(ex.Message);
			tmpEProcess.SaveExceptionInfo();
		}
	}

private void ShowRootCustomerList(RadioButtonList DataObj)
{
  DataObj.Items.Clear();
  // Root customers are those with CustType 1 and Type 1, ordered by ID.
  string sql = "select CustomerID,ShortName from tCustomer where CustType=1 and Type=1 order by CustomerID asc ";
  SqlDataReader dr = DBClass.Query(sql);
  if (dr.HasRows)
  {
    while (dr.Read())
    {
      DataObj.Items.Add(new ListItem(dr["ShortName"].ToString(), dr["CustomerID"].ToString()));
    }
  }
  dr.Close();
  DBClass.CloseConnection();
}

	protected System.Web.Profile.DefaultProfile Profile { 
		get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
	}
	protected System.Web.HttpApplication ApplicationInstance { 
		get { return this.Context.ApplicationInstance; }
	}
}
