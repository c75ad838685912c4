/*
 * Edits a purchase return against an existing purchase bill. On first load the bill named by the
 * "id" query value fills the header fields, and its detail rows go into a DataSet kept in
 * ViewState. Every request binds that DataSet to the grid, and each postback first copies the
 * grid's edits back into it. While rows bind, the client IDs of each row's quantity and money
 * boxes are gathered into comma lists, which the total row turns into JavaScript variables for the
 * client-side total functions. Permission checks then choose which buttons show, and check reuses
 * the save path with the status set to 1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using xImageButton;

using Com.Beldador.Storage;
using ZDClass;


public class Buy_ASCX_BillOfBuyBackEdit : UserControlBase
{
	#region 局部变量
	/// <summary>
	/// Per-request accumulators of client IDs: the non-Sum fields collect comma lists across data
	/// rows, and the Sum fields hold the total row's box IDs; ClearVarObj resets them and
	/// DgBillList_ItemDataBound fills them.
	/// </summary>
	private string Script_CancelMoneyName;
	private string Script_CancelNumsName;
	private string Script_FactMoneyName;
	private string Script_NumName;
	private string Script_SumCancelMoneyName;
	private string Script_SumCancelNumsName;
	private string Script_SumFactMoneyName;
	private string Script_SumNumName;
	protected MouseImage miPrint;
	protected MouseImage miCheck;
	protected MouseImage miSave;
	protected MouseImage miClose;
	protected Label lblSellCaption;
	protected Label lblGoodsType;
	protected TextBox txBillNo;
	protected TextBox txCsrName;
	protected TextBox txCsrPhone;
	protected TextBox txCsrAddr;
	protected TextBox txSellDate;
	protected TextBox txGatherType;
	protected TextBox txSellerName;
	protected TextBox txTransType;
	protected Label lblStatus;
	protected DropDownList ddlGatherType;
	protected DataGrid DgBillList;
	protected Label LblMakelMan;
	protected Label LblCheckMan;
	protected TextBox txPayouter;
	protected TextBox txStoreMan;
	protected TextBox txQualityMan;
	protected TextBox txMemo;
	protected TextBox txStatus;
	protected TextBox txBillID;
	protected Label lblPutIn;
	protected DataList dlPutInNo;
	protected Panel lblRelative;
	protected System.Web.UI.WebControls.Image imgCheck;
	#endregion

	#region 私有函数
	/// <summary>
	/// Reads the hidden status box, where "1" means checked, so it must run after GetBillMainInfo
	/// has set that box.
	/// </summary>
	private void checkRight()
	{
		if ( txStatus.Text.Equals( "1" ) )  //已审核
		{
			imgCheck.Visible = true;
		}
		//检查浏览单据权限，无查看权限用户无法浏览单据
		TGlobal.CheckRight( this.Page, 13002, "Q", "" );
		//检查单据审核权限，无审核权限无法审核单据
		if ( TGlobal.HaveRight( this.Page, 13002, "C", "" ) )
		{
			if ( !txStatus.Text.Equals( "1" ) )    //未审核
			{
				miCheck.Visible = true;
				// The client handler builds the status box ID from the global clientName that
				// Page_Load registers plus "_txStatus", and sets it to 1 before posting back;
				// returning false on cancel stops the postback.
				miCheck.Attributes.Add( "onclick", "if(confirm('真的要审核吗？'))\n" +
					"{eval('document.all.'+clientName+'_txStatus.value=1;');\n" +
					"return true;\n" +
					"}\n" +
					"else\n" +
					"return false;\n" );
			}
		}

		//检查单据修改或增加权限，无修改或增加权限无法保存单据
		if ( TGlobal.HaveRight( this.Page, 13002, "M", "" ) ||
			TGlobal.HaveRight( this.Page, 13002, "A", "" ) )
		{
			if ( !txStatus.Text.Equals( "1" ) )    //未审核
			{
				miSave.Visible = true;
				// Any status other than "1" is normalised to "0" here, so a later save treats it
				// as unchecked.
				txStatus.Text = "0";//未审核
			}
		}
	}

	/// <summary>
	/// Sets every accumulator to an empty string; otherwise a total row bound with no data rows
	/// before it would call IndexOf on a null field.
	/// </summary>
	private void ClearVarObj()
	{
		Script_NumName = "";
		Script_FactMoneyName = "";
		Script_CancelNumsName = "";
		Script_CancelMoneyName = "";
		Script_SumNumName = "";
		Script_SumFactMoneyName = "";
		Script_SumCancelNumsName = "";
		Script_SumCancelMoneyName = "";
	}

	/// <summary>
	/// Header and footer rows are skipped, so only data rows and the total row, which is recognised
	/// by the text in cell 1, take part.
	/// </summary>
	private void DgBillList_ItemDataBound( Object sender, System.Web.UI.WebControls.DataGridItemEventArgs e )
	{
		if ( ( e.Item.ItemType == ListItemType.Item ) ||
			( e.Item.ItemType == ListItemType.AlternatingItem ) )  //数据项
		{
			TextBox tbNum = (TextBox)( e.Item.Cells[7].FindControl( "tbNum" ) );
			// Key codes 48 to 57 are the digits and 46 is the period; returning false drops any
			// other key.
			tbNum.Attributes.Add( "onkeypress", "javascript:return ((event.keyCode>=48&&event.keyCode<=57) || (event.keyCode==46));" );

			TextBox tbFactMoney = (TextBox)( e.Item.Cells[9].FindControl( "tbFactMoney" ) );
			tbFactMoney.Attributes.Add( "onkeypress", "javascript:return ((event.keyCode>=48&&event.keyCode<=57) || (event.keyCode==46));" );

			TextBox tbCancelNums = (TextBox)( e.Item.Cells[10].FindControl( "tbCancelNums" ) );
			TextBox tbCancelMoney = (TextBox)( e.Item.Cells[11].FindControl( "tbCancelMoney" ) );
			#region 获得客户端标识名
			String Script_NumID = tbNum.ClientID;
			String Script_FactMoneyID = tbFactMoney.ClientID;
			String Script_CancelNumsID = tbCancelNums.ClientID;
			String Script_CancelMoneyID = tbCancelMoney.ClientID;
			#endregion
			// Example: data rows with quantity box IDs a and b and a total row t leave NumName as
			// "a,b," until the total row, and SumNumName as "t".
			if ( ( e.Item.Cells[1].Text ) == "合计" )
			{
				#region 合计行数值
				Script_SumNumName = Script_NumID;
				Script_SumFactMoneyName = Script_FactMoneyID;
				Script_SumCancelNumsName = Script_CancelNumsID;
				Script_SumCancelMoneyName = Script_CancelMoneyID;
				#endregion
			}
			else
			{
				#region 积累列名
				Script_NumName += Script_NumID + ",";
				Script_FactMoneyName += Script_FactMoneyID + ",";
				Script_CancelNumsName += Script_CancelNumsID + ",";
				Script_CancelMoneyName += Script_CancelMoneyID + ",";
				#endregion
			}

			if ( ( e.Item.Cells[1].Text ) != "合计" )//非合计行
			{
				#region 设置客户端事件
				//数量计算并累加客户端函数
				tbCancelNums.Attributes.Add( "onchange", "javascript:calMoney('" + Script_NumID + "','" + Script_FactMoneyID + "','" + Script_CancelNumsID + "','" + Script_CancelMoneyID + "');" );
				// calMoney receives this row's four box IDs, so the row's money is worked out from
				// its own boxes only.
				tbCancelNums.Attributes.Add( "onkeypress", "javascript:return ((event.keyCode>=48&&event.keyCode<=57) || (event.keyCode==46));" );

				//金额计算并累加客户端函数
				tbCancelMoney.Attributes.Add( "onchange", "javascript:SumMoney(NumName,FactMoneyName,CancelNumsName,CancelMoneyName,SumNumName,SumFactMoneyName,SumCancelNumsName,SumCancelMoneyName);" );

				// A period is accepted only while the value has none yet, so "12.5" refuses a
				// second period.
				tbCancelMoney.Attributes.Add( "onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57||(this.value.indexOf('.')<0?event.keyCode==46:false);" );
				#endregion
			}
			else //合计行
			{
				//关闭合计行退货人和原因输入编辑框
				( (TextBox)( e.Item.Cells[9].FindControl( "tbCancelMan" ) ) ).Visible = false;
				( (TextBox)( e.Item.Cells[9].FindControl( "tbCancelReason" ) ) ).Visible = false;
				( (TextBox)( e.Item.Cells[9].FindControl( "tbCancelNums" ) ) ).ReadOnly = true;
				( (TextBox)( e.Item.Cells[9].FindControl( "tbCancelMoney" ) ) ).ReadOnly = true;
				//把4个列名去掉最后的逗号
				if ( Script_NumName.IndexOf( "," ) > 0 )
					Script_NumName = Script_NumName.Substring( 0, Script_NumName.Length - 1 );
				if ( Script_FactMoneyName.IndexOf( "," ) > 0 )
					Script_FactMoneyName = Script_FactMoneyName.Substring( 0, Script_FactMoneyName.Length - 1 );
				if ( Script_CancelNumsName.IndexOf( "," ) > 0 )
					Script_CancelNumsName = Script_CancelNumsName.Substring( 0, Script_CancelNumsName.Length - 1 );
				if ( Script_CancelMoneyName.IndexOf( "," ) > 0 )
					Script_CancelMoneyName = Script_CancelMoneyName.Substring( 0, Script_CancelMoneyName.Length - 1 );
				//生成js脚本--数值
				System.Text.StringBuilder Script_Obj = new System.Text.StringBuilder();
				Script_Obj.Append( "<script language='JavaScript' >\n" );
				Script_Obj.Append( "var NumName='" + Script_NumName + "';\n" );
				Script_Obj.Append( "var FactMoneyName='" + Script_FactMoneyName + "';\n" );
				Script_Obj.Append( "var CancelNumsName='" + Script_CancelNumsName + "';\n" );
				Script_Obj.Append( "var CancelMoneyName='" + Script_CancelMoneyName + "';\n" );
				Script_Obj.Append( "var SumNumName='" + Script_SumNumName + "';\n" );
				Script_Obj.Append( "var SumFactMoneyName='" + Script_SumFactMoneyName + "';\n" );
				Script_Obj.Append( "var SumCancelNumsName='" + Script_SumCancelNumsName + "';\n" );
				Script_Obj.Append( "var SumCancelMoneyName='" + Script_SumCancelMoneyName + "';\n" );
				Script_Obj.Append( "</script>\n" );
				// ClientScriptManager ignores a second block with the same type and key, so a
				// second total row in one request adds no new script.
				Page.ClientScript.RegisterClientScriptBlock( Page.GetType(), "JavaScriptObj", Script_Obj.ToString() );
			}
		}
	}

	private void DgBillList_SelectedIndexChanged( object sender, EventArgs e )
	{
	}

	/// <summary>
	/// Runs only on first load and passes the ViewState DataSet and bill ID to AppendProDetail;
	/// Page_Load binds that same DataSet afterwards.
	/// </summary>
	private void GetBillDetailInfo( DataSet DataObj, int BillID )
	{
		if ( !Page.IsPostBack )
		{
			TtmpBuyCancelTable TmpDataObj = new TtmpBuyCancelTable();
			TmpDataObj.AppendProDetail( this.ViewState[ "tmpProDataSet" ] as DataSet, BillID );
		}
	}

	/// <summary>
	/// Returns false only when the bill loads and its Status is 0, which stops Page_Load from
	/// loading details; if Refurbish does not return 1, it returns true with the fields left blank.
	/// </summary>
	private bool GetBillMainInfo( int BillID )
	{
		lblSellCaption.Text = TGlobal.NAME_BILLOFCANCEL_BUY;
		TBillOfBuy ABill = new TBillOfBuy( BillID );
		if ( ABill.Refurbish() == 1 )
		{
			if ( ABill.Status == 0 )
				return false;
			txBillNo.Text = ABill.BillNO;
			txCsrName.Text = ABill.CustomerName;
			txCsrPhone.Text = ABill.Tel;
			txCsrAddr.Text = ABill.Address;
			txSellDate.Text = ABill.BuyDate.ToShortDateString();
			LblMakelMan.Text = ABill.WriteMan;
			LblCheckMan.Text = ABill.CheckMan;
			lblGoodsType.Text = "[采购货品]：" + TGlobal.GoodsTypeName( int.Parse( ABill.GoodsType ) );
			//付款人
			txPayouter.Text = ABill.Payouter;
			//仓管员
			txStoreMan.Text = ABill.StoreMan;
			//质检员
			txQualityMan.Text = ABill.QualityMan;
			//备注
			txMemo.Text = ABill.Memo;
			// A CancelStatus of 2 preselects the payment type stored for this bill with type=1, or
			// leaves the selection as it is when no item matches, and locks the form. Because the
			// status box now holds "1", checkRight will not show save or check again.
			if ( ABill.CancelStatus == 2 )
			{
				string paytypeid = ZDClass.DBClass.QueryScalar( "select paytypeID from tBuyPay where type=1 and BillOfBuyID=" + BillID.ToString() );
				for ( int i = 0; i < this.ddlGatherType.Items.Count; i++ )
				{
					if ( this.ddlGatherType.Items[ i ].Value.Equals( paytypeid ) )
					{
						( this.ddlGatherType.Items[ i ] ).Selected = true;
						break;
					}
				}
				this.txStatus.Text = "1";
				this.miSave.Visible = false;
				this.miCheck.Visible = false;
				// The grid's last column is shown only in this locked case.
				this.DgBillList.Columns[ DgBillList.Columns.Count - 1 ].Visible = true;
			}
			//状态
			switch ( ABill.Status )
			{
				case 0:
					this.lblStatus.Text = "未审核";
					break;
				case 1:
					this.lblStatus.Text = "已审核";
					break;
				case 2:
					this.lblStatus.Text = "已送货";
					break;
				case 3:
					this.lblStatus.Text = "已收货";
					break;

			}
			//采购人员名
			if ( ABill.BuyerID != "" )
			{
				// An empty BuyerID skips the lookup; any other value must parse as an integer.
				TEmployee AEmp = new TEmployee( int.Parse( ABill.BuyerID ) );
				txSellerName.Text = AEmp.Name;
			}

			//结算方式
			TGathType AGathType = new TGathType( int.Parse( ABill.GatheringTypeID ) );
			txGatherType.Text = AGathType.DataValue;
			//运输方式
			TTransType ATransType = new TTransType( int.Parse( ABill.TransTypeID.ToString() ) );
			txTransType.Text = ATransType.DataValue;
			//已审核:显示退货后空出的入仓单号
			if ( int.Parse( txStatus.Text ).Equals( 1 ) )
			{
				this.lblRelative.Visible = true;
				this.dlPutInNo.Visible = true;
				this.lblPutIn.Visible = true;
				this.dlPutInNo.DataSource = ABill.getBillNoOfTakeOut();
				this.dlPutInNo.DataBind();
			}
		}
		return true;
	}

	#endregion

	#region 系统函数
	/// <summary>
	/// A readonly=1 query value hides save during Init, before Page_Load's checkRight can show it
	/// again.
	/// </summary>
	protected override void OnInit( EventArgs e )
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
		//
		InitializeComponent();
		base.OnInit( e );

		if ( Request.QueryString[ "readonly" ] != null )
		{
			if ( Request.QueryString[ "readonly" ].ToString().Equals( "1" ) )
			{
				this.miSave.Visible = false;
				this.miSave.Visible = false;
			}
		}
		miClose.Attributes.Add( "onclick", "self.close();return false;" );
	}
	#endregion

	/// <summary>
	/// Registers a global clientName so the check button's script can reach this control's status
	/// box.
	/// </summary>
	private void Page_Load( object sender, System.EventArgs e )
	{
		// Put user code to initialize the page here
		string sClientName;
		sClientName = "<script language='JavaScript' >\n" +
			" clientName='" + this.ClientID + "';\n" +
			"</script>\n";
		Page.ClientScript.RegisterClientScriptBlock( Page.GetType(), "clientName", sClientName );

		if ( !Page.IsPostBack )
		{
			this.ddlGatherType.DataSource = ( new TGathType() ).getList();
			this.ddlGatherType.DataBind();
		}

		// Must run before the DataBind below, because the accumulators are filled during binding.
		ClearVarObj();
		TBuytmpProTable TmpObjj = new TBuytmpProTable();
		// The DataSet survives postbacks in ViewState, and every later step reads and writes this
		// one object.
		if ( this.ViewState[ "tmpProDataSet" ] == null )
			this.ViewState[ "tmpProDataSet" ] = new DataSet();
		if ( !Page.IsPostBack )
		{
			if ( Request.QueryString[ "id" ] != null )
			{
				this.txBillID.Text = Request.QueryString[ "id" ].ToString();
				int billID = int.Parse( Request.QueryString[ "id" ].ToString() );

				if ( GetBillMainInfo( billID ) )
				{
					GetBillDetailInfo( this.ViewState[ "tmpProDataSet" ] as DataSet, billID );
				}
			}
		}
		else  //postback
		{
			// Load runs before click handlers, so copying the grid's edits here means miSave_Click
			// saves what the user typed.
			TtmpBuyCancelTable cancelTable = new TtmpBuyCancelTable();
			cancelTable.UpdateDataSet( this.ViewState[ "tmpProDataSet" ] as DataSet, DgBillList );
		}
		if ( Request.QueryString[ "id" ] != null )
		{
			// Rebinding on every request rebuilds the client ID lists and the total row's script.
			DgBillList.DataSource = this.ViewState[ "tmpProDataSet" ] as DataSet;
			DgBillList.DataBind();
		}
		// Print shows only when the bill ID box holds a non-zero integer.
		if ( !int.Parse( this.txBillID.Text ).Equals( 0 ) )
		{
			this.miPrint.Visible = true;
			this.miPrint.Attributes.Add( "onclick", "window.open('../BillPrint/BillOfBuyBackPrint.aspx?id=" + txBillID.Text + "','printWin','width=960,height=700,menubar=no,scrollbars=yes,left=0,top=0');return false;" );
		}
		checkRight();

	}

	#region Web 窗体设计器生成的代码
	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{
		this.miCheck.Click += new System.Web.UI.ImageClickEventHandler( this.miCheck_Click );
		this.miSave.Click += new System.Web.UI.ImageClickEventHandler( this.miSave_Click );
		this.DgBillList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler( this.DgBillList_ItemDataBound );
	}
	#endregion

	/// <summary>
	/// Sets the status to "1" and then saves; it is stored as checked only if the save handler's
	/// right check passes.
	/// </summary>
	private void miCheck_Click( object sender, System.Web.UI.ImageClickEventArgs e )
	{
		this.txStatus.Text = "1";
		miSave_Click( sender, e );
	}

	private void miSave_Click( object sender, System.Web.UI.ImageClickEventArgs e )
	{
		bool bStatus;
		// Example: status "1" with the check right gives true; status "0" gives false whatever the
		// rights.
		if ( txStatus.Text.Equals( "0" ) || !TGlobal.HaveRight( this.Page, 13002, "C", "" ) )
			bStatus = false;
		else
			bStatus = true;
		TBillOfBuyCancel ABill = new TBillOfBuyCancel();
		string sName = "";
		//取操作员姓名
		if ( Page.Session[ "EmpName" ] != null )
			sName = Page.Session[ "EmpName" ].ToString();
		// The DataSet passed here already holds this postback's grid edits from Page_Load.
		if ( ABill.SaveCancelInfo( int.Parse( txBillID.Text ), bStatus, this.ViewState[ "tmpProDataSet" ] as DataSet, sName, this.txCsrName.Text, ddlGatherType.SelectedValue ) )
		{
			Page.ClientScript.RegisterClientScriptBlock( Page.GetType(), "jsError", TGlobal.JavascriptAlertInfo( true, "退货单信息保存成功。" ) );
			// On success it sets returnValue to 'ok' and closes the window. Failure reuses the
			// "jsError" key for its own alert.
			Page.ClientScript.RegisterClientScriptBlock( Page.GetType(), "jsClose", TGlobal.JavascriptCode( "window.returnValue='ok';self.close();" ) );
		}
		else
			Page.ClientScript.RegisterClientScriptBlock( Page.GetType(), "jsError", TGlobal.JavascriptAlertInfo( false, "退货单信息保存失败！" ) );
	}

}
