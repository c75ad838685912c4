/*
 * Creates and edits a work sheet with a header (plan, department, team class, product batch
 * number, dates, total) and a grid of product lines with price, number and money. On the first
 * request, a SheetID query value selects edit mode: the header and detail lines are loaded from
 * storage, and a status above zero locks the page. With no SheetID the page is in add mode: the
 * detail lines live in a DataSet kept in Session between postbacks, rebuilt from the posted grid
 * by SaveToTemp, and written out by SaveSheetData only when the sheet is first saved. In edit
 * mode, grid edits go straight to storage through SaveDetail. The check and material buttons then
 * move the sheet on through its later statuses.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

/// <summary>
/// PdSendWorkerEdit 的摘要说明。
/// </summary>
public class Produce_PdSendWorkerEdit : PageBase
{
	protected System.Web.Profile.DefaultProfile Profile{get{return (System.Web.Profile.DefaultProfile)this.Context.Profile;}}
	protected System.Web.HttpApplication ApplicationInstance{get{return this.Context.ApplicationInstance;}}

	private Com.Beldador.Storage.TGetMaterial gm = new Com.Beldador.Storage.TGetMaterial();//领料单
	private Com.Beldador.Storage.TPdSendWorker pw = new Com.Beldador.Storage.TPdSendWorker();        //委外加工单（主表）
	private Com.Beldador.Storage.TPdSendWorkerDetail pwd = new Com.Beldador.Storage.TPdSendWorkerDetail();//委外加工单（明细表）
	private DataSet dsDetail = new DataSet();    //明细表（直接从数据库中取出来的）
	private DataTable dtDetail = new DataTable();//明细表（添加了几行空行）
	/// <summary>
	/// Comma-separated client IDs of the number and money boxes, built row by row in
	/// KDataGrid1_ItemDataBound and written to page script when the footer binds. A new page
	/// instance is made for each request, so they start empty each time.
	/// </summary>
	string TotalMoneyName ="";
	string TotalNumName = "";
	
	protected System.Web.UI.WebControls.Image ImaCheck;
	protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp2;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txCompID;
	protected System.Web.UI.WebControls.ImageButton btnCheck;
	protected System.Web.UI.WebControls.ImageButton btnSave;
	protected IXRIRA.WebComponents.xMouseImage btnMaterialNeed;
	protected System.Web.UI.HtmlControls.HtmlImage Image1;
	protected System.Web.UI.WebControls.Label labSheetName;
	protected System.Web.UI.WebControls.TextBox txSheetNo;
	protected System.Web.UI.WebControls.TextBox txPlanNo;
	protected System.Web.UI.HtmlControls.HtmlInputButton btnPlanSelect;
	protected System.Web.UI.HtmlControls.HtmlInputButton btnSeePlan;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txPlanID;
	protected System.Web.UI.WebControls.TextBox txPdClassName;
	protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectClass;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txClassID;
	protected System.Web.UI.WebControls.TextBox txPNO;
	protected IXRIRA.WebComponents.kCalendar txStartTime;
	protected IXRIRA.WebComponents.kCalendar txEndTime;
	protected System.Web.UI.WebControls.TextBox txToMoney;
	protected System.Web.UI.WebControls.TextBox txDeptName;
	protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectDept;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txDeptID;
	protected System.Web.UI.WebControls.TextBox txQcNo;
	protected System.Web.UI.HtmlControls.HtmlInputButton btnSee;
	protected System.Web.UI.WebControls.Panel plQc;
	protected System.Web.UI.HtmlControls.HtmlInputButton btAddSource;
	protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
	protected System.Web.UI.WebControls.TextBox txCheckPerson;
	protected System.Web.UI.WebControls.TextBox txWritePerson;
	protected System.Web.UI.WebControls.TextBox txSupperMan;
	protected System.Web.UI.WebControls.TextBox txCheckTime;
	protected System.Web.UI.WebControls.TextBox txWriteTime;
	protected System.Web.UI.WebControls.TextBox txMemo;
	protected System.Web.UI.HtmlControls.HtmlForm Form1;

	/// <summary>
	/// Only the first request fills the form; postbacks just restore the session detail set,
	/// because the controls keep their own values through view state.
	/// </summary>
	private void Page_Load(object sender, System.EventArgs e)
	{
		if(!IsPostBack)
		{
			labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdSendWorker;

			#region 判断进入模式：有SheetID没有SheetID编辑模式：有SheetID时候为编辑模式，没SheetID为增加模式
			// This hidden field carries the mode to later postbacks: every handler treats a
			// non-empty txSheetID as an already saved sheet.
			txSheetID.Value = Request.QueryString[ "SheetID" ];
			
			if ((txSheetID.Value != null)&&(txSheetID.Value != ""))//修改
			{//编辑时，不允许进行加料操作
				btnPlanSelect.Visible = false ;
				btnMaterialNeed.Visible = false;
				btnSee.Visible = false;
				pw.DataList(txSheetID.Value);

				txSheetNo.Text = pw.SheetNo ;
				
				txPlanID.Value = pw.PlanID;
				txTemp2.Value = pw.PlanID;
				txPlanNo.Text = pw.GetPlanSheetNo();

				txDeptID.Value = pw.DeptID ;
				txDeptName.Text = pw.GetDeptName();
				
				txClassID.Value = pw.ClassID ;
				txPdClassName.Text = pw.GetClassName();

				// Stored dates are reformatted as yyyy-MM-dd for the calendar boxes, and an empty
				// value stays empty instead of being parsed.
				txStartTime.Text = pw.StartTime == "" ? "" : DateTime.Parse(pw.StartTime).ToString("yyyy-MM-dd");
				txEndTime.Text = pw.FinishTime == "" ? "" : DateTime.Parse(pw.FinishTime).ToString("yyyy-MM-dd");
				
				txPNO.Text = pw.PNO ;
				txMemo.Text = pw.Memo;
				txCheckPerson.Text = pw.CheckPerson ;
				txCheckTime.Text = pw.CheckDate == "" ? "" : DateTime.Parse(pw.CheckDate).ToString("yyyy-MM-dd");
				txQcNo.Text = pw.GetQcSheetNo();
				if(txQcNo.Text != "")
				{
					plQc.Visible = true;
				}
									
				txToMoney.Text = pw.TotalMoney ;

				txWritePerson.Text = pw.TablePerson ;
				txSupperMan.Text = pw.SuperPerson ;
				txWriteTime.Text =  pw.RecordTime == "" ? "" : DateTime.Parse(pw.RecordTime).ToString("yyyy-MM-dd");
				
				// Any status above zero makes the sheet read-only; each specific status then picks
				// the stamp image and which follow-up button shows.
				if ((pw.status != "") && (int.Parse(pw.status) > 0))
				{
					 ZDClass.Tools.SetTextBoxReadOnly(this);
					btnCheck.Visible = false;
					btnSave.Visible = false;
					btAddSource.Visible = false;
					btnSelectClass.Visible = false;

					ImaCheck.Visible = true;
					if (pw.status == "1")//已审核，可生成领料单
					{
						btnMaterialNeed.Visible = true;   //领料按钮
					}
					if (pw.status == "2")//生成领料单
					{
						ImaCheck.ImageUrl = "../Images/ysclld.gif";
					}
					if (pw.status == "3")//生成生产工单
					{
						ImaCheck.ImageUrl = "../Images/zzsc.gif";
					}
					if (pw.status == "4")//已收货
					{
						ImaCheck.ImageUrl = "../Images/ywc.gif";
					}
					if (pw.status == "5")//已生成质检单
					{
						btnSee.Visible = true;
						ImaCheck.ImageUrl = "../Images/yzj.gif";
						txTemp.Value = pw.QcID;
					}
					if (pw.status == "6")//已生成货单
					{
						btnSee.Visible = true;
						ImaCheck.ImageUrl = "../Images/yscrkd.gif";
						txTemp.Value = pw.QcID;
					}
					// Hides the grid column that holds the per-row action, so lines can no longer
					// be changed once the sheet is locked.
					KDataGrid1.Columns[12].Visible = false;
				}

				// In edit mode the grid always reads from storage, and the footer totals the
				// Number and Moneys columns.
				KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
				KDataGrid1.TotalField = "Number,Moneys";
				KDataGrid1.BindGrid();


			}
			else //增加
			{
				Image1.Visible = false;
				btnPlanSelect.Visible = true;
				btnMaterialNeed.Visible=false;
				btnCheck.Visible = false;
				btnSeePlan.Visible = false;
				btnSee.Visible = false;

				// A new sheet number is drawn from the current employee's ID before anything is
				// saved; SaveSheetData stores it and later uses it to look the new sheet up.
				txSheetNo.Text = pw.GetSheetNo(Session["EmpID"].ToString());
				txToMoney.Text = "0.00";

				txWritePerson.Text = Session["EmpName"].ToString();
				txWriteTime.Text = DateTime.Now.ToString("yyyy-MM-dd") ;
				
				// Copy gives the page its own DataSet, so rows added in add mode change this set
				// and not the one returned by the call.
				dsDetail = pwd.GetDetailPages("0").Copy();
				dtDetail = dsDetail.Tables[0];
				// Add mode keeps the detail set in Session; the postback branch below restores it,
				// and later handlers add rows to it or remove them.
				Session["PdSendWorkerDetail"] = dsDetail;
				KDataGrid1.ConnDs = dsDetail;
				KDataGrid1.TotalField = "Number,Moneys";
				KDataGrid1.BindGrid();
			}
			
			#endregion
			 
			// Reads Session["cEmpID"] with ToString, so that session value must be set before the
			// page loads.
			txCompID.Value = pw.GetCompID(Session["cEmpID"].ToString());				
			btnCheck.Attributes.Add("onclick","return confirm('你要审核此单据吗？');"); //审核按钮

			// Runs after the confirm prompt is attached, so a user without the check right gets
			// the refusal handler on btnCheck instead.
			IsPower();	
		}
		else if (Session["PdSendWorkerDetail"] != null)
		{
			// dtDetail is the first table of this same DataSet object, so rows added or deleted
			// through dtDetail change the session-held set.
			dsDetail = (DataSet)Session["PdSendWorkerDetail"];
			dtDetail = dsDetail.Tables[0];
		}
	}
    #region KpowerWeb自动生成的代码
	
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
		this.btnCheck.Click += new System.Web.UI.ImageClickEventHandler(this.btnCheck_Click);
		this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
		this.btnMaterialNeed.Click += new System.Web.UI.ImageClickEventHandler(this.btnMaterialNeed_Click);
		this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
		this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.btAddSource.ServerClick += new System.EventHandler(this.btAddSource_ServerClick);

	}
	#endregion

	#region 控件事件
	
	#region  表格--增加空白行按钮
	/// <summary>
	/// Adds lines chosen into txTemp: a saved sheet gets them through CreateWork on the stored
	/// sheet, while an unsaved sheet gets new rows appended to the session table.
	/// </summary>
	private void btAddSource_ServerClick(object sender, System.EventArgs e)
	{
		if ((txSheetID.Value != null)&&(txSheetID.Value != ""))
		{
            // Without a selection in txTemp there is nothing to add, so the grid is only rebound.
            if (txSheetID.Value == "" || txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
                return;
            }
			pw.CreateWork(txTemp.Value, txSheetID.Value);
			// Clearing txTemp stops the same selection from being added again on the next
			// postback.
			txTemp.Value= "";
			KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
			KDataGrid1.BindGrid();
		}
		else
		{
			if (txTemp.Value=="")
            {
                KDataGrid1.BindGrid();
                return;
            }

			DataView dv;
			dv = new DataView();
			// Each goods row from GetGoods becomes one detail row; the GoodsID, GoodsCode and
			// UnitName columns map onto ProductID, ProductNo and Unit.
			dv = pwd.GetGoods(txTemp.Value).Tables[0].DefaultView;
			for(int i=0;i<dv.Count;i++)
			{
				DataRow dr;
				dr = dtDetail.NewRow();
                dr["ProductID"] = dv[i]["GoodsID"];
                dr["ProductNo"] = dv[i]["GoodsCode"];
                dr["ProductName"] = dv[i]["GoodsName"];
				dr["Model"] = dv[i]["Model"];
				dr["Spec"] = dv[i]["Spec"];
				dr["Unit"] = dv[i]["UnitName"];
				dr["Price"] = dv[i]["Price"];
                // New lines start with number and money at zero, so they add nothing to the footer
                // totals until the user enters values.
                dr["Number"] = "0";
				dr["Moneys"] = "0";
				dtDetail.Rows.Add(dr);
			}
            txTemp.Value = "";
			KDataGrid1.ConnDs = dsDetail;
			KDataGrid1.BindGrid();

		}
	}
	#endregion
	
	#region 审核
	/// <summary>
	/// Checking requires the check right, a plan number, a batch number and a team class; any
	/// failure only rebinds the grid from storage and returns.
	/// </summary>
	private void btnCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{	
		if(!Com.Beldador.Storage.TGlobal.HaveRight( this.Page,22008,"C",""))
		{
			KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
			KDataGrid1.BindGrid();
			return;
		}
		if((txPlanNo.Text == "")||(txPNO.Text=="")||(string.IsNullOrEmpty(txClassID.Value)))
		{
			ZDClass.Tools.ShowMessage(KPopupWin1,"提示","计划单,班组或产品批号不能为空！",300,240);
			KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
			KDataGrid1.BindGrid();
			return;
		}
		txCheckPerson.Text = Session["EmpName"].ToString();
		txCheckTime.Text = DateTime.Now.ToString("yyyy-MM-dd") ;

		// Typed prices and numbers are saved before CheckSheet, because after the check the grid
		// boxes become read-only and the values can no longer be edited.
		SaveDetail();			
		pw.CheckSheet(txSheetID.Value,Session["EmpName"].ToString(),txCheckTime.Text);
		ImaCheck.Visible = true;
		btnMaterialNeed.Visible = true;
		KDataGrid1.Columns[12].Visible = false;

		btnSave.Visible = false;
		btnSelectClass.Visible = false;
		btAddSource.Visible = false;
		btnCheck.Visible = false;	
		
		 //修改当前加工计划的状态
		pw.SetPlanSend(txPlanNo.Text);

		// The grid is rebound after the status change, so ItemDataBound now sees a checked status
		// and makes the price and number boxes read-only.
		KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
		KDataGrid1.BindGrid();

		ZDClass.Tools.ShowMessage(KPopupWin1,"提示","审核成功！",300,240);
		// Sets window.returnValue to 1 so the window that opened this page as a dialog can tell
		// that something changed.
		Response.Write("<script language=javascript>window.returnValue=1;</script>" );
	}
	#endregion

	#region 生成领料单
	/// <summary>
	/// A sheet can produce at most one material sheet: IsMaterial is asked first, and a second
	/// request is refused with a message.
	/// </summary>
	private void btnMaterialNeed_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		//检查此单据是否生成过领料单
		if(pw.IsMaterial(txSheetID.Value) == true)
		{	
			ZDClass.Tools.ShowMessage(KPopupWin1,"提示","你选择的单据已生成领料单了，不能再生成领料单！",300,240);
			KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
			KDataGrid1.BindGrid();
			return;
		}
		// The material sheet's number is drawn the same way as this sheet's, from the current
		// employee's ID.
		string strSheetNo = gm.GetSheetNo(Session["EmpID"].ToString());

		// The UI switches to the material-issued stamp only when CreateGetMaterial returns true.
		if (pw.CreateGetMaterial(strSheetNo,txWritePerson.Text,txSheetID.Value,"11") == true)
		{
			KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
			KDataGrid1.BindGrid();
			btnMaterialNeed.Visible=false;
			ImaCheck.Visible=false;
			ImaCheck.Visible=true;
			ImaCheck.ImageUrl = "../Images/ysclld.gif";	
			ZDClass.Tools.ShowMessage(KPopupWin1,"提示","领料单已生成成功，现在可以打开领料单进行编辑！",300,240);
			Response.Write("<script language=javascript>window.returnValue=1;</script>" );
		}
	}

	#endregion

	#region  保存
	/// <summary>
	/// Saving splits by mode: a saved sheet updates its lines, then its header; an unsaved sheet is
	/// inserted with all its lines and then switched to edit mode.
	/// </summary>
	private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// An empty detail set blocks the save in both modes.
		if (KDataGrid1.ConnDs.Tables[0].Rows.Count == 0 )
		{
			ZDClass.Tools.ShowMessage(KPopupWin1,"提示","单据明细为空，不能保存！",340,180);
			KDataGrid1.BindGrid();
			return;
		}		
		if ((txSheetID.Value != null)&&(txSheetID.Value != ""))
		{//修改单据，back回来的单据ID
			// Edit mode checks the displayed class name, while add mode checks the hidden class
			// ID.
			if((txPlanNo.Text == "")||(txPNO.Text == "")||(string.IsNullOrEmpty(txPdClassName.Text.Trim()))){
				ZDClass.Tools.ShowMessage(KPopupWin1,"提示","计划单,班组或产品批号不能为空！",300,240);
				KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
				KDataGrid1.BindGrid();
				return;
			}
			// Lines are saved before the header, and the header total is taken from txToMoney as
			// posted.
			SaveDetail();//修改
			btnCheck.Visible = true;
			KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
			KDataGrid1.BindGrid();

			SaveMainTable();		
			ZDClass.Tools.ShowMessage(KPopupWin1,"提示","数据保存成功！",300,240);
			Response.Write("<script language=javascript>window.returnValue=1;</script>" );

		}			
		else//没有明细编辑
		{
			if((txPlanNo.Text == "")||(txPNO.Text == ""))
			{
				ZDClass.Tools.ShowMessage(KPopupWin1,"提示","计划单或产品批号不能为空！",300,240);
				KDataGrid1.ConnDs = dsDetail;
				KDataGrid1.BindGrid();
				return;
			}	
			// The first check above already covers the plan and batch numbers, so this one only
			// adds the team class condition.
			if((txPlanNo.Text == "")||(txPNO.Text == "")||(string.IsNullOrEmpty(txClassID.Value.Trim()))){
				ZDClass.Tools.ShowMessage(KPopupWin1,"提示","计划单,班组或产品批号不能为空2！",300,240);
				KDataGrid1.ConnDs = dsDetail;
				KDataGrid1.BindGrid();
				return;
			}	
			// SaveToTemp copies the posted grid into the session table, so the rebind below still
			// shows what the user typed after SaveSheetData has inserted the rows.
			SaveToTemp();	
			SaveSheetData();
			KDataGrid1.ConnDs = dsDetail;
			KDataGrid1.BindGrid();

			ZDClass.Tools.ShowMessage(KPopupWin1,"提示","数据保存成功！",300,240);
			Response.Write("<script language=javascript>window.returnValue=1;</script>" );
			
			btnCheck.Visible = true;
			Image1.Visible = true;
			// The new sheet ID is found by its sheet number; once txSheetID is set, later
			// postbacks treat the page as edit mode.
			txSheetID.Value= pw.GetSheetID(txSheetNo.Text);

			Page_Load(null,null);
		}

	}
	#endregion	
	

	#endregion
	#region 表格事件		
	#region  删除行
	/// <summary>
	/// Deleting a line: a saved sheet deletes it in storage and saves the other rows' typed values,
	/// while an unsaved sheet removes the row from the session table.
	/// </summary>
	private void KDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
		if((txSheetID.Value != null)&&(txSheetID.Value != ""))//如果单据已经保存的删除
		{
			// Cell 1 holds the detail ID; rows whose cell shows the grid's HideText are skipped
			// because they have no stored line.
			string strDetailID = e.Item.Cells[1].Text;
			if(strDetailID != KDataGrid1.HideText)
			{
				pwd.DelSheetDetail(strDetailID);
			}
			SaveDetail();
			KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
			KDataGrid1.BindGrid();
			// The money column's footer total becomes the new sheet total after the rebind.
			txToMoney.Text = KDataGrid1.Columns[10].FooterText;
		}
		else
		{
			// The table is rebuilt from the posted grid first, so edits to the other rows are kept
			// and the event's row index matches the rebuilt rows.
			SaveToTemp();
			// These rows were added in this request and are in the Added state, so Delete removes
			// them from the table at once.
			dtDetail.Rows[e.Item.ItemIndex].Delete();
			
			KDataGrid1.ConnDs = dsDetail;
			KDataGrid1.BindGrid();
			txToMoney.Text = KDataGrid1.Columns[10].FooterText;
		}			
	}
	#endregion

	#region 当产生事件的时候
	/// <summary>
	/// For each real data row, wires the client-side money calculation and adds the row's box IDs
	/// to the total lists; the footer then writes those lists out as script.
	/// </summary>
	private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
        string strHide = e.Item.Cells[0].Text; //获取此行的物料Code
        // ItemIndex is -1 for the header and footer, and a first cell equal to HideText marks a
        // blank row, so neither gets the client wiring.
        if (e.Item.ItemIndex != -1 && strHide != KDataGrid1.HideText)
        {
            TextBox TxBoxPrice = (TextBox)e.Item.Cells[7].FindControl("txPrice");
            string txPriceClientID = TxBoxPrice.ClientID;
            TextBox TxBoxNum = (TextBox)e.Item.Cells[7].FindControl("txNumber");
            string txNumClientID = TxBoxNum.ClientID;
            TextBox TxBoxMoney = (TextBox)e.Item.Cells[7].FindControl("txMoneys");
            string txMoneyClientID = TxBoxMoney.ClientID;


            // Statuses 1 to 6 lock the line values, matching the locked page set up in Page_Load.
            if ((pw.status == "1") || (pw.status == "2") || (pw.status == "3") || (pw.status == "4") || (pw.status == "5") || (pw.status == "6"))
            {
                TxBoxPrice.ReadOnly = true;
                TxBoxNum.ReadOnly = true;
                TxBoxMoney.ReadOnly = true;
            }

            // Each row adds its ID plus a comma, so two rows give "idA,idB," with a trailing
            // comma.
            TotalNumName = TotalNumName + txNumClientID + ",";
            TotalMoneyName = TotalMoneyName + txMoneyClientID + ",";

            TxBoxPrice.Attributes.Add("onchange", "javascript:CalMoney(" + "'" + txPriceClientID + "'" + "," + "'" + txNumClientID + "'" + "," + "'" + txMoneyClientID + "'" + ");");
            TxBoxNum.Attributes.Add("onchange", "javascript:CalMoney(" + "'" + txPriceClientID + "'" + "," + "'" + txNumClientID + "'" + "," + "'" + txMoneyClientID + "'" + ");");
            // Key codes 48 to 57 are the digits and 46 is the period, so only digits and a decimal
            // point can be typed into price and number.
            TxBoxPrice.Attributes.Add("onkeypress", "javascript:return ((event.keyCode>=48&&event.keyCode<=57)||(event.keyCode==46));");
            TxBoxNum.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57 || event.keyCode==46;");
            e.Item.Cells[11].Attributes.Add("onclick", "return confirm('你确定要删除此行吗？');");

            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");
        }
        // The footer binds after every data row, so the ID lists are complete by the time they are
        // emitted here.
        if (e.Item.ItemType == ListItemType.Footer)
        {
            System.Text.StringBuilder strB = new System.Text.StringBuilder();
            strB.Append("<script language='JavaScript'>\n");
            strB.Append("var TotalNumName='" + TotalNumName + "';\n");
            strB.Append("var TotalMoneyName='" + TotalMoneyName + "';\n");
            strB.Append("</script>\n");
            // The block is registered under a fixed key, so it is written to the page at most once
            // per request.
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "JavaScriptObj", strB.ToString());
            // Replaces the footer totals with read-only inputs named SumNum and SumMoney that keep
            // the server-side totals as their starting values.
            e.Item.Cells[9].Text = "<INPUT id='SumNum' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[9].Text + "'>";
            e.Item.Cells[10].Text = "<INPUT id='SumMoney' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[10].Text + "'>";
        }
	}
	#endregion
	
	#region  翻页
	/// <summary>
	/// Page changes always reload from storage using txSheetID.
	/// </summary>
	private void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
		KDataGrid1.CurrentPageIndex = e.NewPageIndex;
		KDataGrid1.ConnDs = pwd.GetDetailPages(txSheetID.Value);
		KDataGrid1.BindGrid();
	}
	#endregion
	#endregion
	#region 自定义函数
	
	#region  IsPower()/权限
	/// <summary>
	/// Without the modify right (M), saving and material creation are hidden; without the check
	/// right (C), the check button shows an alert and cancels the postback.
	/// </summary>
	private void IsPower()
	{
		if(!Com.Beldador.Storage.TGlobal.HaveRight( this.Page,22008,"M",""))
		{
			btnSave.Visible = false;
			btnMaterialNeed.Visible = false;
		}
		if(!Com.Beldador.Storage.TGlobal.HaveRight( this.Page,22008,"C",""))
		{//审核功能
			btnCheck.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
		}
	}
	#endregion
	
	#region SaveDetail()/保存
	/// <summary>
	/// SaveDetail()/保存明细的单价、数量和金额
	/// </summary>
	private void SaveDetail()
	{
		string strGoodsSheetNo;
		string strDetailID;			
		TextBox PriceDataBox;
		decimal dePrice;
		TextBox NumDataBox;
		decimal deNum;
		string deTotalMoney;
		string strPNO; 

		// Every line takes the header's current batch number when it is saved.
		strPNO = txPNO.Text;
		
						
		foreach (DataGridItem item in KDataGrid1.Items) 
		{
			// Cell 0 holds the product number and cell 1 the detail ID that UpdateSheetDetail uses
			// as its key.
			strGoodsSheetNo = item.Cells[0].Text;
			strDetailID = item.Cells[1].Text;

			if(strGoodsSheetNo != KDataGrid1.HideText)
			{
				try
				{
					PriceDataBox = (TextBox) item.FindControl("txPrice");
					// An empty box counts as zero; text Convert.ToDecimal cannot read throws an
					// exception, which the catch below turns into skipping that row.
					dePrice = PriceDataBox.Text == "" ? 0 : Convert.ToDecimal(PriceDataBox.Text);

					NumDataBox = (TextBox) item.FindControl("txNumber");
					deNum = NumDataBox.Text == "" ? 0 : Convert.ToDecimal(NumDataBox.Text);

					//总价			
					deTotalMoney = Convert.ToString(dePrice * deNum);//金额

					// The amount is recomputed here from price times number, so a price of 2.5 and
					// a number of 4 store "10.0", whatever the money box showed.
					pwd.UpdateSheetDetail(dePrice,strPNO,deNum,deTotalMoney,strDetailID);
				}
				catch
				{
					// Any failure on one row skips only that row; the others are still saved, and
					// no message is shown.
					continue;
				}
			}
		}
	}
	/// <summary>
	/// 保存主表内容
	/// </summary>
	private void SaveMainTable()
	{
		// Copies the form into the header fields and writes them with UpdateSheet; a blank
		// department becomes "0" and a blank supervisor becomes an empty string.
		pw.PlanID =txPlanID.Value ;
		if(!string.IsNullOrEmpty(txDeptID.Value)){
			pw.DeptID = txDeptID.Value;
		}else{
			pw.DeptID = "0";
		}
		pw.ClassID =txClassID.Value ;
		if(!string.IsNullOrEmpty(txSupperMan.Text)){
			pw.SuperPerson = txSupperMan.Text;				
		}else{
			pw.SuperPerson = "";
		}
		pw.StartTime = txStartTime.Text ;
		pw.FinishTime = txEndTime.Text ;
		pw.PNO =txPNO.Text;

		pw.TotalMoney =txToMoney.Text;

		// The writer and write date are reset to the current user and today on each update, so
		// they show who last saved the sheet.
		txWritePerson.Text = Session["EmpName"].ToString();
		txWriteTime.Text = DateTime.Now.ToString("yyyy-MM-dd") ;
		pw.CheckPerson =txCheckPerson.Text ;
		pw.CheckDate =txCheckTime.Text;

		pw.TablePerson = txWritePerson.Text;
		pw.RecordTime = txWriteTime.Text ;
		pw.Memo =txMemo.Text;


		pw.UpdateSheet(txSheetID.Value); //更新单据表

	}
	#endregion	

	#region SaveSheetData()/表保存
	/// <summary>
	/// 保存主单和明细
	/// </summary>
	private void SaveSheetData()
	{
		//获取值
		
		
		pw.SheetNo =txSheetNo.Text;
		
		// Same field mapping as SaveMainTable, apart from the date fields and the starting status.
		pw.PlanID =txPlanID.Value ;
		if(!string.IsNullOrEmpty(txDeptID.Value)){
			pw.DeptID = txDeptID.Value;
		}else{
			pw.DeptID = "0";
		}
		pw.ClassID =txClassID.Value ;
		if(!string.IsNullOrEmpty(txSupperMan.Text)){
			pw.SuperPerson = txSupperMan.Text;				
		}else{
			pw.SuperPerson = "";
		}
		// Dates are passed here as quoted text, or as the word null when empty, unlike
		// SaveMainTable, which passes the raw box text.
		pw.StartTime = txStartTime.Text == "" ? "null" : "'" + txStartTime.Text + "'" ;
		pw.FinishTime = txEndTime.Text == "" ? "null" : "'" + txEndTime.Text + "'";
		pw.PNO =txPNO.Text;

		pw.TotalMoney =txToMoney.Text;
		pw.TablePerson = txWritePerson.Text;
		pw.RecordTime = txWriteTime.Text == "" ? "null" : "'" + txWriteTime.Text + "'";
		
		// A new sheet starts at status 0, the only state in which the page stays editable.
		pw.status = "0";

		pw.Memo =txMemo.Text;

		//新增
		if(pw.AddSheet() > 0)//返回为0 则表示没有执行成功
		{
			//再保存从表
			string txtSheetID=pw.GetSheetID(txSheetNo.Text); //单据ID

			// Detail rows are inserted only after AddSheet reports success, each one linked by the
			// sheet ID found from the sheet number.
			foreach (DataGridItem item in KDataGrid1.Items) 
			{
				if( item.Cells[0].Text != KDataGrid1.HideText )
				{
					pwd.SheetID = txtSheetID ;

					pwd.ProductNo  = item.Cells[0].Text;
                    pwd.ProductID = item.Cells[2].Text;
					pwd.ProductName = item.Cells[3].Text;
					pwd.PNO =txPNO.Text;
					pwd.Model = item.Cells[5].Text;
					pwd.Spec = item.Cells[6].Text;
					pwd.Unit = item.Cells[7].Text;
					
					TextBox PriceDataBox = ( TextBox ) item.FindControl("txPrice");
					// Empty price, number or money boxes are stored as "0"; the money is taken as
					// typed here, not recomputed as in SaveDetail.
					pwd.Price = PriceDataBox.Text == "" ? "0" : PriceDataBox.Text ;

					TextBox NumDataBox = ( TextBox ) item.FindControl("txNumber");
					pwd.Number = NumDataBox.Text == "" ? "0" : NumDataBox.Text ;

					TextBox MoneyDataBox = ( TextBox ) item.FindControl("txMoneys");
					pwd.Moneys = MoneyDataBox.Text == "" ? "0" : MoneyDataBox.Text ;

					pwd.AddSheetDetail(); //新增明细表
				}
			}
		}
	}
	#endregion
	#region SaveToTemp()/保存
	/// <summary>
	/// SaveToTemp()/保存
	/// </summary>
	private void SaveToTemp()
	{
		// Clears the table and rebuilds it from the posted grid, so the session table always
		// matches what the user last saw and typed.
		dtDetail.Clear();

		foreach (DataGridItem item in KDataGrid1.Items) 
		{
            // Blank rows marked with HideText are left out, so the rebuilt table holds only real
            // lines.
            if (item.Cells[0].Text != KDataGrid1.HideText)
            {
                DataRow dr;
                dr = dtDetail.NewRow();
                dr["ProductNo"] = item.Cells[0].Text;
                dr["ProductID"] = item.Cells[2].Text;
                dr["ProductName"] = item.Cells[3].Text;
                dr["PNO"] = item.Cells[4].Text;
                dr["Model"] = item.Cells[5].Text;
                dr["Spec"] = item.Cells[6].Text;
                dr["Unit"] = item.Cells[7].Text;

                TextBox PriceDataBox = (TextBox)item.FindControl("txPrice");
                dr["Price"] = PriceDataBox.Text == "" ? "0" : PriceDataBox.Text;

                TextBox NumDataBox = (TextBox)item.FindControl("txNumber");
                dr["Number"] = NumDataBox.Text == "" ? "0" : NumDataBox.Text;

                TextBox MoneyDataBox = (TextBox)item.FindControl("txMoneys");
                dr["Moneys"] = MoneyDataBox.Text == "" ? "0" : MoneyDataBox.Text;

                dtDetail.Rows.Add(dr);
            }
		}

	}
	#endregion	
	
	
	#endregion
}
