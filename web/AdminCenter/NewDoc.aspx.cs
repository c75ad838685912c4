/*
 * Shows the signed-in employee's document receipt records in a paged grid and lets the user mark a
 * record as received. Four image buttons and the search button each set rflag, swap the button
 * images, go back to page 1 and bind KProcPage1 through a dm query keyed by the session EmpName,
 * the department name in txdep, or a saved filter string. rflag is kept in ViewState, so paging
 * and the refresh after marking rebind the same list. Clicking a row stores its revid in txTemp
 * and double-clicking opens seereceive.aspx; a later postback with txReturn equal to "2" updates
 * that tDocRS row and rebinds.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web.UI.WebControls;
using IXRIRA.WebComponents;
using ZDClass;




public partial class AdminCenter_NewDoc : PageBase,
System.Web.SessionState.IRequiresSessionState
{
	protected System.Web.UI.WebControls.ImageButton btnAllDoc;
	protected System.Web.UI.WebControls.ImageButton btnWaitRev;
	protected System.Web.UI.WebControls.ImageButton btnAlreadyRev;
	protected System.Web.UI.WebControls.ImageButton btnbmgw;
	protected System.Web.UI.WebControls.TextBox txNO;
	protected System.Web.UI.WebControls.TextBox txTitle;
	protected System.Web.UI.WebControls.TextBox txObject;
	protected System.Web.UI.WebControls.ImageButton btnSearch;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txReturn;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txdep;
	protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
	protected IXRIRA.WebComponents.kProcPage KProcPage1;
	/// <summary>
	/// Used only in Page_Load to run the two receipt updates against tDocRS.
	/// </summary>
	ZDClass.Database db=new Database();
	protected System.Web.UI.HtmlControls.HtmlForm Form1;

	#region Web 窗体设计人员生成的代码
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
		this.btnAllDoc.Click += new System.Web.UI.ImageClickEventHandler(this.btnAllDoc_Click);
		this.btnWaitRev.Click += new System.Web.UI.ImageClickEventHandler(this.btnWaitRev_Click);
		this.btnAlreadyRev.Click += new System.Web.UI.ImageClickEventHandler(this.btnAlreadyRev_Click);
		this.btnbmgw.Click += new System.Web.UI.ImageClickEventHandler(this.btnbmgw_Click);
		this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

	}
	#endregion
	/// <summary>
	/// Every list query, the department lookup and the company-name lookup go through this
	/// instance.
	/// </summary>
	private Com.Beldador.Storage.TDocMain dm=new Com.Beldador.Storage.TDocMain();
	/// <summary>
	/// Selects the list: 1 received, 2 not received, 3 all documents, 4 search results, 5
	/// department documents, as the comments in KProcPage1_PageIndexChanged label them. It reads 0
	/// until a value is set, and no branch below handles 0.
	/// </summary>
	int rflag { get { return ViewState["rflag"]==null?0:(int)ViewState["rflag"]; } set { ViewState["rflag"]=value; } }
	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!IsPostBack)
		{
			// Throws if the session has no DeptID. The name stored here is reused by btnbmgw_Click
			// and by paging in list 5.
			txdep.Value=dm.GetDepName(Session["DeptID"].ToString());
			rflag=2;
			btnWaitRev.ImageUrl="../Images/42.gif" ;
			btnAllDoc.ImageUrl="../Images/11.gif" ;
			btnAlreadyRev.ImageUrl="../Images/31.gif" ;
			// Column 10 is shown only in the all-documents and search lists (rflag 3 and 4); the
			// other handlers hide it again.
			KDataGrid1.Columns[10].Visible=false;//是否返回可见
			KProcPage1.CurrentPageIndex=1;			
			NoReceivePageBind();			

		}
		else
		{
			// The double-click handler names txReturn as its return field, and seereceive.aspx
			// writes a return value of 2. The row id comes from txTemp, which the row's onClick
			// filled in.
			if(txReturn.Value=="2")
			{
				if(rflag==3)
				{int revid=Convert.ToInt32(txTemp.Value.ToString());
				// Status and RevTime are set in two separate statements. Convert.ToInt32 above
				// throws if txTemp is empty or not a number. Only lists 3 and 2 are refreshed
				// here; in the other lists the grid is not rebound.
				db.UpdateDataBase("UPDATE tDocRS SET Status=1 WHERE RevID="+revid);//修改签收状态
				db.UpdateDataBase("UPDATE tDocRS SET RevTime='"+System.DateTime.Now.ToString()+"' WHERE RevID="+revid);//修改签收时间
				PageBind();
				}
				else if(rflag==2)
				{int revid=Convert.ToInt32(txTemp.Value.ToString());
				db.UpdateDataBase("UPDATE tDocRS SET Status=1 WHERE RevID="+revid);//修改签收状态
				db.UpdateDataBase("UPDATE tDocRS SET RevTime='"+System.DateTime.Now.ToString()+"' WHERE RevID="+revid);//修改签收时间
				NoReceivePageBind();
				
				}
				// Clearing the field stops a later unrelated postback from marking the same record
				// again.
				txReturn.Value="";
			}
		}
	}
	
	private void btnAllDoc_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		btnAllDoc.ImageUrl="../Images/12.gif" ;
		btnWaitRev.ImageUrl="../Images/41.gif" ;
		btnAlreadyRev.ImageUrl="../Images/31.gif" ;
		btnbmgw.ImageUrl="../Images/bmgw2.gif" ;
		KDataGrid1.Columns[10].Visible=true;//是否返回可见
		rflag=3;		
		// Overwritten by the out argument; the count returned is assigned to Pages.
		int totalrecords=1;		
		KProcPage1.CurrentPageIndex=1;			
		KProcPage1.ConnDs=dm.GetRevAllPages(KProcPage1.CurrentPageIndex,out totalrecords,Session["EmpName"].ToString());		
		KProcPage1.Pages=totalrecords;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KProcPage1.BindPager();
		
	}
	
	/// <summary>
	/// The filter string is built here once and saved, so paging reuses it even if the text boxes
	/// change afterwards.
	/// </summary>
	private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		rflag=4;
		btnAllDoc.ImageUrl="../Images/11.gif" ;
		btnWaitRev.ImageUrl="../Images/41.gif" ;
		btnAlreadyRev.ImageUrl="../Images/31.gif" ;
		btnbmgw.ImageUrl="../Images/bmgw2.gif" ;
		KDataGrid1.Columns[10].Visible=true;//是否返回可见
		// Each term starts with " AND " and has its quotes doubled. For example, a number of A'1
		// gives " AND DocNo LIKE '%A''1%'". The RevName term is always appended, so the result is
		// never empty.
		string sel="";
		if(txNO.Text!="")
			sel=sel+" AND DocNo LIKE '%"+txNO.Text.Replace("'","''")+"%'";
		if(txTitle.Text!="")
			sel=sel+" AND Title LIKE '%"+txTitle.Text.Replace("'","''")+"%'";	
		if(txObject.Text!="")
			sel=sel+" AND Object LIKE '%"+txObject.Text.Replace("'","''")+"%'";
		sel=sel+" AND RevName='"+Session["EmpName"].ToString().Replace("'","''")+"'";	
		int totalrecords=1;
		KProcPage1.CurrentPageIndex=1;
		// KProcPage1_PageIndexChanged reads this back when rflag is 4.
		ViewState["sel"]=sel;
		KProcPage1.ConnDs=dm.GetRSearchPages(sel,KProcPage1.CurrentPageIndex,out totalrecords);		
		KProcPage1.Pages=totalrecords;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KProcPage1.BindPager();		
	}
	
	private void btnAlreadyRev_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		btnAlreadyRev.ImageUrl="../Images/32.gif" ;
		btnWaitRev.ImageUrl="../Images/41.gif" ;
		btnAllDoc.ImageUrl="../Images/11.gif" ;
		btnbmgw.ImageUrl="../Images/bmgw2.gif" ;
		KDataGrid1.Columns[10].Visible=false;//是否返回可见
		rflag=1;
		KProcPage1.CurrentPageIndex=1;
		ReceivePageBind();
	}
	
	/// <summary>
	/// Restores the same state that the first load sets up.
	/// </summary>
	private void btnWaitRev_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		btnWaitRev.ImageUrl="../Images/42.gif" ;
		btnAllDoc.ImageUrl="../Images/11.gif" ;
		btnAlreadyRev.ImageUrl="../Images/31.gif" ;
		btnbmgw.ImageUrl="../Images/bmgw2.gif" ;
		KDataGrid1.Columns[10].Visible=false;//是否返回可见
		rflag=2;
		KProcPage1.CurrentPageIndex=1;
		NoReceivePageBind();
	}
	
	/// <summary>
	/// Lists records for the department whose name was stored in txdep on the first load.
	/// </summary>
	private void btnbmgw_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		btnbmgw.ImageUrl="../Images/bmgw1.gif" ;
		btnAllDoc.ImageUrl="../Images/11.gif" ;
		btnWaitRev.ImageUrl="../Images/41.gif" ;
		btnAlreadyRev.ImageUrl="../Images/31.gif" ;
		KDataGrid1.Columns[10].Visible=false;//是否返回可见
		rflag=5;
		int totalrecords=1;		
		KProcPage1.CurrentPageIndex=1;			
		KProcPage1.ConnDs=dm.GetDepPages(KProcPage1.CurrentPageIndex,out totalrecords,txdep.Value);		
		KProcPage1.Pages=totalrecords;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KProcPage1.BindPager();
	}
	
	/// <summary>
	/// The three bind helpers differ only in their dm query. Each one uses the current
	/// CurrentPageIndex, so callers set the page before calling.
	/// </summary>
	private void NoReceivePageBind()
	{
		int totalrecords=1;		
		KProcPage1.ConnDs=dm.GetNoRevPages(KProcPage1.CurrentPageIndex,out totalrecords,this.Session["EmpName"].ToString());		
		KProcPage1.Pages=totalrecords;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KProcPage1.BindPager();
	}
	private void PageBind()
	{
		
		int totalrecords=1;		
		KProcPage1.ConnDs=dm.GetRevAllPages(KProcPage1.CurrentPageIndex,out totalrecords,this.Session["EmpName"].ToString());		
		KProcPage1.Pages=totalrecords;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KProcPage1.BindPager();
		
	}
	private void ReceivePageBind()
	{
		
		int totalrecords=1;		
		KProcPage1.ConnDs=dm.GetReceivePages(KProcPage1.CurrentPageIndex,out totalrecords,this.Session["EmpName"].ToString());		
		KProcPage1.Pages=totalrecords;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KProcPage1.BindPager();
		
	}
	/// <summary>
	/// Only the page index changes here. The list to rebind is chosen by rflag, and the search list
	/// reuses the saved filter string.
	/// </summary>
	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{

		KProcPage1.CurrentPageIndex = e.NewPageIndex;
		if(rflag==3)//所有公文
		{
			PageBind();
		}
		else if(rflag==4)//查询结果
		{
			int totalrecords=1;
			KProcPage1.ConnDs=dm.GetRSearchPages((string)ViewState["sel"],KProcPage1.CurrentPageIndex,out totalrecords);
			KProcPage1.Pages=totalrecords;
			KProcPage1.ControlToPaginate="KDataGrid1";
			KProcPage1.BindPager();
		}
		else if(rflag==5)//部门公文
		{
			int totalrecords=1;
			KProcPage1.ConnDs=dm.GetDepPages(KProcPage1.CurrentPageIndex,out totalrecords,txdep.Value);
			KProcPage1.Pages=totalrecords;
			KProcPage1.ControlToPaginate="KDataGrid1";
			KProcPage1.BindPager();
		}
		else if(rflag==1)//已经签收
		{
			ReceivePageBind();
		}
		else if(rflag==2)//未签收
		{
			NoReceivePageBind();
		}
	}
	
	/// <summary>
	/// Cells are read by position (0, 4, 7, 9, 11), so changing the grid's column order would break
	/// these reads.
	/// </summary>
	private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		string val = e.Item.Cells[0].Text;
		string revStatus=e.Item.Cells[9].Text;
		string sendname=e.Item.Cells[4].Text;
		string revtime=e.Item.Cells[7].Text;
		string revid=e.Item.Cells[11].Text;
			// Header and footer rows (ItemIndex -1) are skipped, as are rows whose first cell
			// matches the grid's HideText.
			if (e.Item.ItemIndex != -1 && val != KDataGrid1.HideText) 
			{
				//获取状态值
				Label lab = (Label)e.Item.FindControl("labRev");
 				
				//获取单位名称
				Label labcom = (Label)e.Item.FindControl("labSendCom");
				// This makes one lookup per bound row, keyed by the sender name in cell 4.
				labcom.Text=dm.GetCompanyName(sendname);
				//获取收稿时间
				Label labtime = (Label)e.Item.FindControl("labRevTime");
				// The check compares strings, so it depends on cell 7 being formatted the same way
				// as DateTime.ToString in the current culture. If they match, the label is left
				// blank.
				if(revtime==new DateTime(1900,1,1).ToString())
				{
					labtime.Text="";
				}
				else
				{
					labtime.Text=revtime;				
				}
				
				// Any status other than "1" or "0" leaves labRev as it is.
				switch (revStatus)
				{
					case "1":
						lab.Text="已签收";
						lab.ForeColor=Color.Blue;
						break;
					case "0":
						lab.Text="未签收";
						lab.ForeColor=Color.Red;
						break;

				}
 				// Single-click stores revid in the hidden txTemp field, which the Page_Load
 				// postback reads when marking the record.
 				e.Item.Attributes.Add("onClick","document.all.txTemp.value='"+revid+"';OnGridFoucsClick( this );");
				//双击事件
				if(rflag==1 || rflag==5)
				{
					// Every branch builds the same dialog call. A row gets no double-click only
					// when rflag is outside 1–5.
					e.Item.Attributes.Add("onDblClick","OnSeeDbClick( this,'../Css/modalWin.htm?page=../AdminCenter/seereceive.aspx?revid="+revid+"',1000,640,'txReturn');");
				}
				else if(rflag==2)
				{
					e.Item.Attributes.Add("onDblClick","OnSeeDbClick( this,'../Css/modalWin.htm?page=../AdminCenter/seereceive.aspx?revid="+revid+"',1000,640,'txReturn');");
				}
				else if(rflag==3 ||rflag==4)
				{
					e.Item.Attributes.Add("onDblClick","OnSeeDbClick( this,'../Css/modalWin.htm?page=../AdminCenter/seereceive.aspx?revid="+revid+"',1000,640,'txReturn');");
				}
			}
	}
}
