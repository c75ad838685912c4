/*
 * Edits one material requisition sheet: a header of text fields and a grid of detail rows with an
 * editable out-quantity per row, plus buttons to save, check (approve), refresh stock figures and
 * raise a buy request. The mode depends on txSheetID: when it holds an ID, each edit goes straight
 * to the database through BAD and the grid is reloaded from GetDetailPages; when it is empty, rows
 * live only in dtDetail, which travels between postbacks in ViewState until the first save inserts
 * the header and all rows. Grid cells are read by fixed index (0 code, 1 detail ID, 2 goods ID,
 * 3–6 name/model/spec/price, 8 unit, 10 current stock, 11 type), and rows whose code cell equals
 * KDataGrid1.HideText are skipped everywhere.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;
using System.Data.OleDb;

using System.Text;  //得到下拉列表动态添加客户端事件所需要的类包
	
public class Produce_GetMaterialEdit : PageBase
{
	protected System.Web.UI.WebControls.Image ImaCheck;
	protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txSendWorkID;
	protected IXRIRA.WebComponents.xMouseImage btnStoreNums;
	protected IXRIRA.WebComponents.xMouseImage btnBuyApply;
	protected System.Web.UI.WebControls.ImageButton btnCheck;
	protected System.Web.UI.WebControls.ImageButton btnSave;
	protected System.Web.UI.HtmlControls.HtmlImage PrintImageButton;
	protected System.Web.UI.HtmlControls.HtmlImage btnClose;
	protected System.Web.UI.WebControls.Label labSheetName;
	protected System.Web.UI.HtmlControls.HtmlInputText txSheetNo;
	protected System.Web.UI.WebControls.TextBox txPNO;
	protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectpNo;
	protected System.Web.UI.WebControls.TextBox txClassName;
	protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectClass;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txClassID;
	protected System.Web.UI.WebControls.TextBox txOutType;
	protected System.Web.UI.WebControls.TextBox txSendNo;
	protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectSheet;
	protected System.Web.UI.WebControls.Panel plSendWork;
	protected System.Web.UI.WebControls.DropDownList ddlOutID;
	protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectOutID;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txOutID;
	protected System.Web.UI.WebControls.Panel plOutID;
	protected System.Web.UI.HtmlControls.HtmlInputButton btAddSource;
	protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
	protected System.Web.UI.WebControls.TextBox txBillMan;
	protected System.Web.UI.WebControls.TextBox txBillDate;
	protected System.Web.UI.WebControls.TextBox txCheckMan;
	protected System.Web.UI.WebControls.TextBox txCheckTime;
	protected System.Web.UI.HtmlControls.HtmlForm Form1;

	/// <summary>
	/// A new page instance is built for each request, so these objects and any values set on them
	/// during an earlier request do not carry over to a postback.
	/// </summary>
	TGetMaterial BA=new TGetMaterial();
	TGetMaterialDetail BAD=new TGetMaterialDetail();
    TBillOfBuy bb = new TBillOfBuy();
	/// <summary>
	/// TotalNumName collects the client ID of each quantity box during binding and is written into
	/// a page script in the footer, together with TotalMoneyName.
	/// </summary>
	private string TotalNumName="";
	private string TotalMoneyName="";



	/// <summary>
	/// Holds the detail rows of a sheet that is not yet saved. The DataSet is stored in ViewState
	/// so the rows survive postbacks, and after loading, dtDetail points at its first table.
	/// </summary>
	private DataSet dsDetail=new DataSet();
	private DataTable dtDetail=new DataTable();


    protected System.Web.Profile.DefaultProfile Profile
    {
        get  { return (Context.Profile as System.Web.Profile.DefaultProfile); }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }

	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(IsPostBack && ViewState["dsDetail"]!=null)
		{
			dsDetail=(DataSet)ViewState["dsDetail"];
			dtDetail=dsDetail.Tables[0];
		}
		if(!IsPostBack)
		{

		labSheetName.Text=TGlobal.Name_GetMaterial;

			// 取参数
			txSheetID.Value=Request.QueryString["SheetID"];
		
			// 显示外观设置
			if(txSheetID.Value!=null && txSheetID.Value!="")
			{
				BA.DataList(txSheetID.Value);
                

				//如果是正常领料
                if (BA.TakeoutType == "0")
                {
                    btnSelectpNo.Visible = false;
                    btnSelectClass.Visible = false;
                }

				//如果是已审核
                if (BA.Status == "1")
					{
					Tools.SetTextBoxReadOnly(this);
					btAddSource.Visible=false;
					btnCheck.Visible=false;
					
					btnSave.Visible=false;
					ImaCheck.Visible=true;
					btnStoreNums.Visible=false;
					KDataGrid1.Columns[15].Visible=false;
                    
                    btnSelectpNo.Visible = false;
                    btnSelectClass.Visible = false;
					}
					

			   //显示单据内容
					txSheetNo.Value=BA.BillNO;
					txPNO.Text=BA.pNo;
					txCheckMan.Text=BA.CheckMan;
					// An empty date stays empty; any other value goes through DateTime.Parse,
					// which throws if the stored text is not a date.
					txBillDate.Text=BA.MakeBillDate==""?"":DateTime.Parse(BA.MakeBillDate).ToString("yyyy-MM-dd");
                    txOutType.Text = BA.TakeoutType.ToString()=="0"?"正常领料":"超领原料";
					txClassID.Value=BA.ClassID;
						if(txClassID.Value!="")
						{
							txClassName.Text=BA.GetClassName(BA.ClassID);
						}
					txBillMan.Text=BA.MakeBillMan;
					txCheckTime.Text=BA.CheckTime==""?"":DateTime.Parse(BA.CheckTime).ToString("yyyy-MM-dd");
					txSendNo.Text=BA.GetSendWorkNo();
					txSendWorkID.Value=BA.SendWorkID;
					
					
					//生产工单中的数据
					txTemp.Value=txSendWorkID.Value;
					if(txSendNo.Text!="")
					{
						plSendWork.Visible=true;
						btAddSource.Visible=false;
					}

                    //出库单中的数据
                    txOutID.Value = BA.OutID;
                    if (txOutID.Value != "")
                    {
                        plOutID.Visible = true;
                    }

		   //显示单据明细


                   
                    KDataGrid1.ConnDs=BAD.GetDetailPages(txSheetID.Value);
                    // The grid totals these three fields; the footer handler later wraps the total
                    // in cell 7 in a read-only input.
                    KDataGrid1.TotalField="OutNums,AllMoney,CurStoreNums";
                    KDataGrid1.BindGrid();

			}

			//新增时加载数据，显示外观设置
			else
			{
				PrintImageButton.Visible=false;
				btAddSource.Visible=true;
				btnCheck.Visible=false;
				btnStoreNums.Visible=false;
                plOutID.Visible = false;
                btnBuyApply.Visible = false;
                // Requires Session["EmpName"] and Session["EmpID"]; if either is missing, ToString
                // throws.
                txBillMan.Text = Session["EmpName"].ToString();
				txBillDate.Text=System.DateTime.Now.ToString("yyy-MM-dd");
                txOutType.Text = "超领原料";
                txSheetNo.Value = BA.GetSheetNo(Session["EmpID"].ToString());
		
				// Copy detaches the table from the source DataSet, so rows added later stay local
				// to this page. Its columns are the names that SaveToTemp and
				// btAddSource_ServerClick write.
				dsDetail=BAD.GetDetailPages("0").Copy();
				dtDetail=dsDetail.Tables[0];
				ViewState["dsDetail"]=dsDetail;
				
				KDataGrid1.ConnDs=dsDetail;
				KDataGrid1.TotalField="OutNums,AllMoney,CurStoreNums";
				KDataGrid1.BindGrid();
				
				
			}

            btnBuyApply.Attributes.Add("onclick", "return confirm('你确定要将库存中不足的物料生成请购单吗？');");

            // Runs after all visibility settings above, so missing rights hide buttons even when
            // the sheet state would show them.
            IsPower();

		}
	}


	#region 权限管理
	 /// <summary>
	 /// Checks right 22005 twice: "M" controls saving, stock refresh and buy request, and "C"
	 /// controls checking.
	 /// </summary>
	 private void IsPower()
	{
		//修改权限
        if (!TGlobal.HaveRight(this.Page, 22005, "M", ""))
		{
			btnSave.Visible=false;
			btnStoreNums.Visible=false;
            btnBuyApply.Visible = false;
		}

		//审核权限
        if (!TGlobal.HaveRight(this.Page, 22005, "C", ""))
		{
            // The check button stays visible, but a client-side alert cancels the click.
            // btnCheck_Click tests the same right again on the server.
            btnCheck.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
		}
	}
	#endregion

	#region Web 窗体设计器生成的代码
	/// <summary>
	/// InitializeComponent attaches the event handlers before base.OnInit, so they are in place
	/// before ASP.NET raises postback events.
	/// </summary>
	override protected void OnInit(EventArgs e)
	{
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		InitializeComponent();
		base.OnInit(e);
	}
	
	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{
        this.btnStoreNums.Click += new System.Web.UI.ImageClickEventHandler(this.btnStoreNums_Click);
        this.btnBuyApply.Click += new System.Web.UI.ImageClickEventHandler(this.btnBuyApply_Click);
		this.btnCheck.Click += new System.Web.UI.ImageClickEventHandler(this.btnCheck_Click);
		this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
		this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
		this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.btnSelectOutID.ServerClick += new System.EventHandler(this.btnSelectOutID_ServerClick);
		this.btAddSource.ServerClick += new System.EventHandler(this.btAddSource_ServerClick);

	}
	#endregion

	/// <summary>
	/// Saved sheet: the database row is deleted, then SaveDetail writes the quantities still shown
	/// in the grid before it is reloaded, so edits in other rows are not lost. Unsaved sheet:
	/// SaveToTemp first copies the edited quantities into dtDetail, then the row at ItemIndex is
	/// removed.
	/// </summary>
	private void KDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
		if(txSheetID.Value!=null && txSheetID.Value!="")
		{
			string GoodsID=e.Item.Cells[0].Text;
			string DetailID=e.Item.Cells[1].Text;
			
			if(GoodsID!=KDataGrid1.HideText)
			{
				BAD.DeltGetMaterialDetail(DetailID);
			}
			SaveDetail();

            KDataGrid1.ConnDs = BAD.GetDetailPages(txSheetID.Value);
			KDataGrid1.BindGrid();
		
	
		}
		else
		{
			SaveToTemp();
			// Rows rebuilt by SaveToTemp are in the Added state, so Delete removes them from the
			// table entirely instead of marking them as deleted.
			dtDetail.Rows[e.Item.ItemIndex].Delete();
			KDataGrid1.ConnDs=dsDetail;
			KDataGrid1.BindGrid();
		}
	}







	#region 单据明细显示处理
     /// <summary>
     /// Runs once for each grid item, including header and footer. It sets up each data row's
     /// quantity box, type label and stock warning, and the footer emits the collected client IDs.
     /// </summary>
     private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
        // 说明 ：为文本框添加客户端事件 - 当数量改变后，金额也做相应的改变

       
   
		string tGoodsID=e.Item.Cells[0].Text;
        string tGoodsCurStoreQty = e.Item.Cells[10].Text.Trim();
        string tGoodsType = e.Item.Cells[11].Text.Trim();//判断是原料、半成品还是配件


		// ItemIndex is -1 for header and footer items, and placeholder rows carry HideText, so
		// only real detail rows get this setup.
		if(e.Item.ItemIndex!=-1 && tGoodsID!=KDataGrid1.HideText)
        {
            Label lbType = (Label)e.Item.FindControl("lbtype");
			TextBox wTextEdit=(TextBox)e.Item.Cells[7].FindControl("txNumberEdit");

			string wTextEditClient=wTextEdit.ClientID;
			string wOutNums=wTextEdit.Text;

            // A quantity can be edited only on an unchecked sheet of type other than "0".
            if (BA.Status == "1" || BA.TakeoutType == "0")
            {
                wTextEdit.ReadOnly = true;
            }

            //判断是原料、半成品还是配件
            Label lt = (Label)e.Item.FindControl("lblGoodsType");
            // Only codes "0", "1" and "3" are mapped; any other code leaves the label as the
            // template set it.
            switch (tGoodsType)
            {
                case "0":
                    lt.Text = "原料";
                    lt.ForeColor = System.Drawing.Color.Red;
                    break;
                case "1":
                    lt.Text = "半成品";
                    lt.ForeColor = System.Drawing.Color.Blue;
                    break;
                case "3":
                    lt.Text = "配件";
                    lt.ForeColor = System.Drawing.Color.LimeGreen;
                    break;
            }
             
               #region 判断库存量是否充足
            //说明:如果出库量大于库存量，则提示
                try
                {
                    // Example: out 5 against stock 3 shows 库存量不足 in red. If either cell cannot be
                    // parsed, for instance a blank stock cell rendered as "&nbsp;", the exception
                    // path shows 此物料未配置.
                    if (Double.Parse(wOutNums) > Double.Parse(tGoodsCurStoreQty))
                    {
                        lbType.Text = "库存量不足";
                        lbType.ForeColor = Color.Red;
                    }
                    else
                    {

                        lbType.Text = "";
                    }
                }
                catch { lbType.Text = "此物料未配置"; }         
               #endregion


            // The list ends with a comma, for example "id1,id2,".
            TotalNumName = TotalNumName + wTextEditClient + ",";

            wTextEdit.Attributes.Add("onchange", "javascript:CalMoney('" + wTextEditClient + "');");

            // Allows only key codes 48–57 (digits 0–9) and 46 (the decimal point).
            wTextEdit.Attributes.Add("onkeypress",
                "javascript:return event.keyCode>=48&&event.keyCode<=57 || event.keyCode==46;");



			//说明:在删除按钮中加入"你确定要删除此行吗？"
			e.Item.Cells[14].Attributes.Add("onclick","return confirm('你确定要删除此行吗？');");

               //说明:在DataGrid的事件被触发时的显示处理
                e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");
        }



		// The footer binds after every data row, so TotalNumName is complete at this point. The
		// fixed key "JavaScriptObj" means the block is registered only once per page.
		if(e.Item.ItemType==ListItemType.Footer)
		{
            StringBuilder str = new StringBuilder();
			str.Append("<script language='JavaScript'>\n");
			str.Append("var TotalNumName='"+TotalNumName+"';\n");
			str.Append("var TotalMoneyName='"+TotalMoneyName+"';\n");
			str.Append("</script>\n");
			this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"JavaScriptObj",str.ToString());

			e.Item.Cells[7].Text="<INPUT id='SumNum' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' "
				+" type='text' size=8 value='"+e.Item.Cells[7].Text+"'>";
		}
	}
     #endregion

     /// <summary>
     /// The page being shown is always reloaded from the database using the current sheet ID.
     /// </summary>
     private void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
     {
         KDataGrid1.CurrentPageIndex = e.NewPageIndex;
         //单据保存后
         KDataGrid1.ConnDs = BAD.GetDetailPages(txSheetID.Value);
         KDataGrid1.BindGrid();

     }


	#region 单据明细处理
	/// <summary>
	/// 保存单据明细
	/// </summary>
	public void SaveDetail()
	{
		//产品批号
        string tpNo = txPNO.Text;
	
		//循环处理
		foreach(DataGridItem myItem in KDataGrid1.Items)
		{
			string GoodsID=myItem.Cells[0].Text;
			string tDetailID=myItem.Cells[1].Text;
			
			// Writes each row's quantity box to its detail record. An empty box counts as 0, and
			// non-numeric text makes Convert.ToDecimal throw. The unit price is always passed as
			// "0".
			if(GoodsID!=KDataGrid1.HideText)
			{
                TextBox wTextEdit = (TextBox)myItem.FindControl("txNumberEdit");
                decimal OutNums = wTextEdit.Text == "" ? 0 : Convert.ToDecimal(wTextEdit.Text);
                string UnitPrice = "0";
                BAD.UpdateSheetDetail(tpNo, OutNums, UnitPrice,tDetailID);
            }
		}
	}
	#endregion

	#region 物料领用单的保存处理
	/// <summary>
	/// Before updating, the maker and date are replaced with the current session user and today's
	/// date.
	/// </summary>
	private void SaveMainTable()
	{

        BA.BillNO = txSheetNo.Value;//文本框的值是在客户端赋值的
		txBillMan.Text=Session["EmpName"].ToString();
		txBillDate.Text=System.DateTime.Now.ToString("yyy-MM-dd");
		BA.MakeBillMan=txBillMan.Text;
		BA.MakeBillDate=txBillDate.Text;
		BA.pNo=txPNO.Text;
		BA.ClassID=txClassID.Value;
		BA.SendWorkID=txSendWorkID.Value;
		BA.CheckMan=txCheckMan.Text;
		BA.CheckTime=txCheckTime.Text;
		BA.UpdateMaterial(txSheetID.Value);

	}
	#endregion

	#region 添加物料领用单信息
	/// <summary>
	/// A new sheet is always stored with TakeoutType "1" and Status "0". Only if AddMaterial
	/// returns more than 0 is the new ID looked up by bill number, and each grid row is then
	/// inserted by overwriting the properties of the single BAD instance and calling
	/// AddMaterialDetail.
	/// </summary>
	private void SaveSheetData()
	{
        BA.BillNO = txSheetNo.Value;//文本框的值是在客户端赋值的
		BA.MakeBillMan=txBillMan.Text;
		BA.MakeBillDate=txBillDate.Text;
		BA.pNo=txPNO.Text;
		BA.ClassID=txClassID.Value;
		BA.SendWorkID=txSendWorkID.Value;
        BA.TakeoutType = "1";
		BA.Status="0";
		BA.CheckMan=txCheckMan.Text;
		BA.CheckTime=txCheckTime.Text;
		
		if(BA.AddMaterial()>0)
		{
			string tSheetID=BA.GetSheetID(txSheetNo.Value);
			foreach(DataGridItem myItem in KDataGrid1.Items)
			{
				if(myItem.Cells[0].Text!=KDataGrid1.HideText)
				{
					BAD.GoodsCode=myItem.Cells[0].Text;
					BAD.BillOfTakeoutID=tSheetID ;
					BAD.GoodsID=myItem.Cells[2].Text;
					BAD.GoodsName=myItem.Cells[3].Text;
					BAD.Model=myItem.Cells[4].Text;
					BAD.Spec=myItem.Cells[5].Text;
					BAD.Price =myItem.Cells[6].Text;
					BAD.UnitName=myItem.Cells[8].Text;
					BAD.CurStoreNums =myItem.Cells[10].Text;
                    BAD.GoodsType = myItem.Cells[11].Text;
                    TextBox txOutNum = (TextBox)myItem.FindControl("txNumberEdit");
					BAD.OutNums =txOutNum.Text==""?"0":txOutNum.Text;
					BAD.AllMoney ="0";
					BAD.AddMaterialDetail();
                    
				}
			
				
			}
			
		}
	}
	#endregion

	#region 将表格的数据保存到临时表
	/// <summary>
	/// Rebuilds dtDetail from the grid as it was posted, so quantities typed by the user are kept
	/// when the grid is rebound from dsDetail.
	/// </summary>
	private void SaveToTemp()
	{
		dtDetail.Clear();

		foreach(DataGridItem myItem in KDataGrid1.Items)
		{
			if(myItem.Cells[0].Text!=KDataGrid1.HideText)
			{
				DataRow tdr=dtDetail.NewRow();
				tdr["GoodsCode" ]=myItem.Cells[0].Text;
				tdr["DetailID"]=myItem.Cells[1].Text;
				tdr["GoodsID" ]=myItem.Cells[2].Text;
				tdr["GoodsName" ]=myItem.Cells[3].Text;
				tdr["Model" ]=myItem.Cells[4].Text;
				tdr["Spec" ]=myItem.Cells[5].Text;
				tdr["Price" ]=myItem.Cells[6].Text;
				tdr["UnitName" ]=myItem.Cells[8].Text;
				tdr["CurStoreNums" ]=myItem.Cells[10].Text;
                tdr["GoodsType"] = myItem.Cells[11].Text;
                TextBox txOutNum = (TextBox)myItem.Cells[7].FindControl("txNumberEdit");
                tdr["OutNums"] = txOutNum.Text == "" ? "0" : txOutNum.Text;
				tdr["AllMoney" ]="0";
				dtDetail.Rows.Add(tdr);
			}
		}
	}
	#endregion

	#region 保存数据（按钮）
	/// <summary>
	/// Refuses to save when the grid's data source has no rows.
	/// </summary>
	private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		
		if(KDataGrid1.ConnDs.Tables[0].Rows.Count==0)
		{
			Tools.ShowMessage(KPopupWin1,"提示","单据明细为空，不能保存！",340,180);
			KDataGrid1.BindGrid();
			return;
		}

		if(txSheetID.Value!=null && txSheetID.Value!="")
		{
            if (txPNO.Text == "" || txClassID.Value == "")
            {
                Tools.ShowMessage(KPopupWin1, "提示", "产品批号和班组不能为空！", 340, 180);
                KDataGrid1.BindGrid();
                return;
            }
			// SaveDetail reads the posted text boxes, so it must run before the grid is reloaded;
			// rebinding first would replace the boxes holding the user's values.
			SaveDetail();
			KDataGrid1.ConnDs=BAD.GetDetailPages(txSheetID.Value);
			KDataGrid1.BindGrid();

			SaveMainTable();
			Tools.ShowMessage(KPopupWin1,"提示","数据保存成功！",340,180);
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
		}
		else
		{
            if (txPNO.Text == "" || txClassID.Value=="")
            {
                Tools.ShowMessage(KPopupWin1, "提示", "产品批号和班组不能为空！", 340, 180);
                KDataGrid1.BindGrid();
                return;
            }
			// SaveToTemp refreshes dtDetail, and SaveSheetData then inserts the header and the
			// rows read from the grid items.
			SaveToTemp();
			SaveSheetData();
			KDataGrid1.ConnDs=BAD.GetDetailPages(BA.GetSheetID(txSheetNo.Value));
			KDataGrid1.BindGrid();
			Tools.ShowMessage(KPopupWin1,"提示","数据保存成功！",340,180);

            btnCheck.Visible = true;
            btnStoreNums.Visible = true;
            btnBuyApply.Visible = true;
            // Once this holds the new ID, later postbacks treat the sheet as an existing one.
            txSheetID.Value = BA.GetSheetID(txSheetNo.Value);
			Page_Load(null,null);
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
	
		}
	}
	#endregion

    #region 审核（按钮）
    /// <summary>
    /// Repeats the rights check on the server, because the client-side block only cancels the
    /// click.
    /// </summary>
    private void btnCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
 		
		if (!TGlobal.HaveRight(this.Page, 22005, "C", ""))
		{
			Tools.ShowMessage(KPopupWin1,"提示","对不起！您没有权限...",340,180);
			KDataGrid1.BindGrid();
			return;
		}
		// Quantities are saved first, so they stay stored even when the stock check below rejects
		// the approval.
		SaveDetail();
        string tGoodsID;
        string tCurStoreNums;
        
        
        foreach (DataGridItem myItem in KDataGrid1.Items)
        {
            tGoodsID = myItem.Cells[0].Text; //当前的物料编码;
            tCurStoreNums = myItem.Cells[10].Text; //当前的库存量;
            if (tGoodsID != KDataGrid1.HideText)
            {
                TextBox wTextEdit = (TextBox)myItem.FindControl("txNumberEdit");
                decimal OutNums = wTextEdit.Text == "" ? 0 : Convert.ToDecimal(wTextEdit.Text);//出库数量
                decimal tCurNums = Convert.ToDecimal(tCurStoreNums);
                // Example: out 12 against stock 10 stops the approval with a message and leaves
                // the status unchanged. A stock cell that is not a number makes Convert.ToDecimal
                // throw.
                if (OutNums > tCurNums)//如果出库数量大于库存量
                {
                    Tools.ShowMessage(KPopupWin1, "提示", "此领料单中有物料领用量大于当前库存量，请修改物料领用量后再进行或填写采购申请单！", 340, 180);
                    KDataGrid1.ConnDs = BAD.GetDetailPages(txSheetID.Value);
                    KDataGrid1.BindGrid();
                    return;
                }
            }
        }
		
		// After UpStatus the page is put in the same read-only layout that Page_Load uses for
		// Status "1".
		BA.UpStatus(txSheetID.Value,Session["EmpName"].ToString());
		PrintImageButton.Visible=true;


		if(txSendWorkID.Value!="")
		{
			plSendWork.Visible=true;
		}

		ImaCheck.Visible=true;
		btnCheck.Visible=false;
		btnStoreNums.Visible=false;
		btnSave.Visible=false;
		btAddSource.Visible=false;
		btnSelectpNo.Visible=false;
		btnSelectClass.Visible=false;
		KDataGrid1.Columns[15].Visible=false;
        txCheckMan.Text = Session["EmpName"].ToString();
        txCheckTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd");

        KDataGrid1.ConnDs = BAD.GetDetailPages(txSheetID.Value);
		KDataGrid1.BindGrid();
		Tools.ShowMessage(KPopupWin1,"提示","数据审核成功！",340,180);
        Response.Write("<script language=javascript>window.returnValue=1;</script>");

	}
    #endregion

    #region 载入表格中数据
    //添加表格中的数据
    private void btAddSource_ServerClick(object sender, System.EventArgs e)
    {
        // txTemp holds the IDs chosen on the client (or the send-work ID seeded in Page_Load). For
        // a saved sheet, AddDetail writes them to the database.
        if (txSheetID.Value != null && txSheetID.Value != "")
        {

            //在此处理载入数据生成单据明细	
            if (txSheetID.Value == "" || txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
                return;
            }
            BAD.AddDetail(txTemp.Value, txSheetID.Value);
            // Cleared so a second click does not add the same source again.
            txTemp.Value = "";
            KDataGrid1.ConnDs = BAD.GetDetailPages(txSheetID.Value);
            KDataGrid1.BindGrid();
        }
        else
        {
            if (txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
                return;
            }

            DataView ldv = new DataView();
            ldv = BAD.GetGoods(txTemp.Value).Tables[0].DefaultView;

            for (int rowi = 0; rowi < ldv.Count; rowi++)
            {
                DataRow tdrBillDetail = dtDetail.NewRow();
                tdrBillDetail["GoodsID"] = ldv[rowi]["GoodsID"];
                tdrBillDetail["GoodsCode"] = ldv[rowi]["GoodsCode"];
                tdrBillDetail["GoodsName"] = ldv[rowi]["GoodsName"];
                // Unsaved rows have no detail record yet, so DetailID carries the goods ID.
                tdrBillDetail["DetailID"] = ldv[rowi]["GoodsID"];
                tdrBillDetail["Model"] = ldv[rowi]["Model"];
                tdrBillDetail["Spec"] = ldv[rowi]["Spec"];
                tdrBillDetail["Price"] = ldv[rowi]["Price"];
                tdrBillDetail["OutNums"] = "0";
                tdrBillDetail["UnitName"] = ldv[rowi]["UnitName"];
                tdrBillDetail["AllMoney"] = "0";
                tdrBillDetail["CurStoreNums"] = ldv[rowi]["CurStoreNums"];
                tdrBillDetail["GoodsType"] = ldv[rowi]["GoodsType"];
                dtDetail.Rows.Add(tdrBillDetail);
            }
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
        }
    }
    #endregion

    #region 绑定出库单信息
    private void BinOutIDNos(string IDs)
    {
        ddlOutID.DataTextField = "BillNO";
        ddlOutID.DataValueField = "BillOfTakeoutID";
        ddlOutID.DataBind();
    }
    #endregion

    #region 弹出出库单信息
    private void btnSelectOutID_ServerClick(object sender, System.EventArgs e)
    {
        // Opens the out-bill query page in a modal dialog, passing the ID selected in the
        // drop-down list.
        ClientScript.RegisterStartupScript(GetType(), "dialog", "<script language='JavaScript'>window.showModalDialog('../Css/modalWin.htm?page=../Storeroom/BillOfTakeoutMateQuery.aspx?SheetID=" + ddlOutID.SelectedValue + "','Order','dialogWidth:800px;dialogHeight:480px;center=yes;help:no;status:no');</script>");
        KDataGrid1.BindGrid();
    }
    #endregion

    #region 更新库存量（按钮）
    /// <summary>
    /// Calls GetCurStoreNums for each row. The first failure shows a message and ends the loop, so
    /// rows processed before it keep their update. The grid is then reloaded from the database.
    /// </summary>
    private void btnStoreNums_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        foreach (DataGridItem myItem in KDataGrid1.Items)
        {
            string tGoodsCode = myItem.Cells[0].Text;//当前的物料编码;
            string tDetailID = myItem.Cells[1].Text;
            string tGoodsID = myItem.Cells[2].Text;
            if (tGoodsCode != KDataGrid1.HideText)
            {
                try
                {
                    BA.GetCurStoreNums(tGoodsID, tDetailID);
                }
                catch
                {
                    Tools.ShowMessage(KPopupWin1, "提示", "此领料单中有库存中不存在的物料，请添加此物料后再进行！", 340, 180);
                    break;

                }
            }
        }
        KDataGrid1.ConnDs = BAD.GetDetailPages(txSheetID.Value);
        KDataGrid1.BindGrid();
    }
    #endregion

    #region 生成请购单（按钮）
    private void btnBuyApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // int.Parse throws if the sheet ID is empty. This button is hidden for new sheets until
        // the first save sets the ID.
        int tSheetID = int.Parse(txSheetID.Value);
        string tSheetNo = bb.GetNewNo(Session["EmpID"].ToString());
        // A new buy-request number is made first; the buy page opens only if GetMaterialBuyApply
        // returns more than 0.
        if (BA.GetMaterialBuyApply(tSheetID, tSheetNo, Session["EmpName"].ToString(), Session["EmpName"].ToString())>0)
        {
            bb.GetBuyID(tSheetNo);
            ClientScript.RegisterStartupScript(GetType(), "dialog", "<script language='JavaScript'>window.showModalDialog('../Css/modalWin.htm?page=../Buy/BillOfBuy.aspx','BillOfBuyEdit','dialogWidth:850px;dialogHeight:600px;center=yes;help:no;status:no');</script>");
        }

        //绑定dataGrid数据
        KDataGrid1.BindGrid();
    }
    #endregion

}
