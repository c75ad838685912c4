	/*
	 * Lists the units of measure for one goods type, 0 to 4, chosen by the GoodsType query string
	 * and kept in the hidden txGoodsType. The tree offers one link per goods type that reloads
	 * this page with that index. UnitBind then queries tUnit for that type, adding a column
	 * computed by a database function. Deletion uses the checked chkID boxes, and ISPower applies
	 * the rights stored under code 11005.
	 */
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using ZDClass;
	using Com.Beldador.Storage;
	using IXRIRA.WebComponents;

	/// <summary>
	///		tUnit 的摘要说明。
	/// </summary>
	public class Config_tUnit :PageBase,System.Web.SessionState.IRequiresSessionState
	{

		protected System.Web.UI.HtmlControls.HtmlInputHidden txGoodsType;
		protected IXRIRA.WebComponents.xMouseImage btnAdd;
		protected IXRIRA.WebComponents.xMouseImage IButDel;
		protected IXRIRA.WebComponents.xMouseImage btnClose;
		protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
		protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
		protected System.Web.UI.WebControls.Label lblGoods;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		#region  初始化树控件
		/// <summary>
		/// Each child's URL passes its array position as GoodsType, the same index that Page_Load
		/// uses to pick the label.
		/// </summary>
		private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeView Tr)
		{
			Microsoft.Web.UI.WebControls.TreeNode RootNode = new Microsoft.Web.UI.WebControls.TreeNode();
			RootNode.Text = "货物类别";  //树上显示的文本
			string[] GoodsType={"原料","半成品","产品","配件","易耗品"};
			for(int k=0;k<GoodsType.Length;k++)
			{
				Microsoft.Web.UI.WebControls.TreeNode sonNode = new Microsoft.Web.UI.WebControls.TreeNode(); 
				sonNode.Text=GoodsType[k] ;
				string sValue=k.ToString();
				sonNode.NavigateUrl="tUnit.aspx?GoodsType="+sValue   ;
				RootNode.Nodes.Add(sonNode ); 
			}
			Tr.Nodes.Add(RootNode) ;
			RootNode.Expanded=true ;
		}
		#endregion

		#region 获得货物类型
		/// <summary>
		/// IDs "0" to "4" map to names; any other string yields an empty string.
		/// </summary>
		public string GoodsTypeBind(string ID)
		{
			string name="";
			if(ID=="0")name="原材料"  ;
			if(ID=="1")name="半成品"  ;
			if(ID=="2")name="产品(成品)"  ;
			if(ID=="3")name="配件"  ;
			if(ID=="4")name="易耗品"  ;

			return name;
		}

		#endregion
		private Com.Beldador.Storage.TCompBase unitTable;
		/// <summary>
		/// With no boxes checked, the page alerts and goes back one step in history. Ids are
		/// trimmed of their trailing comma and passed to TCompBase for table tUnit, key UnitID. A
		/// result of 0 reloads the page; any other result shows an alert that the unit is in use.
		/// </summary>
		private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strId="" ;
			if(Request.Form["chkID"]==null)
			{
				Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>") ;
				return ;
			}
			strId=Request.Form["chkID"].ToString().TrimEnd(',');
			if(strId.Length>0)
			{
				unitTable=new TCompBase("tUnit","UnitID") ;
				if(unitTable.Delete(strId)==0) 
				{
					Response.Write("<script language=javascript>" +
						"window.location.href=window.location.href;" +
						"window.location.reload;" +
						"</script>" ) ;
				}
				else
				{
					Response.Write("<script language=javascript>alert('该单位已被使用不能删除！');</script>") ;	
				}
			}
		}


		#region 获得货物类所有信息绑定到DataGrid1上
		private void UnitBind()
		{
			string sql;
			DataSet ds;
			// The function name goes through TGlobal.GetDBFuncFullName before it is embedded. For
			// example, txGoodsType "2" ends the query with "where GoodsType=2".
			sql="select UnitID,UnitName,GoodsType," + TGlobal.GetDBFuncFullName("fnUnitConversion(UnitID)")+ " as Count  from tUnit where GoodsType="+txGoodsType.Value;

			ds=DBClass.dataSetQuery(sql);
			KDataGrid1.ConnDs=ds;
			KDataGrid1.BindGrid() ;
		}

		#endregion



		#region 绑定类型名称到数据集
		/// <summary>
		/// Unlike GoodsTypeBind, any value other than 0 to 3 falls through to the last name.
		/// </summary>
		public string TypeName(int TypeID)
		{
			if(TypeID==0)return "原材料";
			if(TypeID==1) return "半成品";
			if(TypeID==2) return "产品(成品)";
			if(TypeID==3) return "配件";
			return "易耗品";
		}
		#endregion

		#region 权限管理
		private void ISPower()
		{
			//为按钮添加JavaScript对话框
			if(!TGlobal.HaveRight(this.Page,11005,"A","" ))	this.btnAdd.Attributes.Add("onclick","alert('对不起!您没有权限...');return false;");
			//查看权限没有给按钮
			if(!TGlobal.HaveRight(this.Page,11005,"M","" ))	
			{
				// Hides the first column whose header text matches exactly, so renaming that
				// header in markup disables this check.
				foreach(DataGridColumn dgColumn in KDataGrid1.Columns)
				{
					if(dgColumn.HeaderText=="添加换算计量单位操作"){dgColumn.Visible=false;break;} 
				}
			}
			// Without the delete right, the button is hidden rather than given an alert.
			if(!TGlobal.HaveRight(this.Page,11005,"D","" ))	this.IButDel.Visible=false;
		}

		#endregion
		protected System.Web.Profile.DefaultProfile Profile 
		{ 
			get { return (System.Web.Profile.DefaultProfile) Context.Profile; } 
		} 
		protected System.Web.HttpApplication ApplicationInstance
		{
			get { return this.Context.ApplicationInstance; }
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
			this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
		}
		#endregion
		#region  页面初始化加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				txGoodsType.Value=Request.QueryString["GoodsType"];
				// An empty value falls back to 2. int.Parse and the array lookup below throw on
				// anything other than "0" to "4".
				if(txGoodsType.Value=="")txGoodsType.Value="2";

				string[] GoodsType={"原料","半成品","产品","配件","易耗品"};
				lblGoods.Text="当前货物类别："+GoodsType[int.Parse(txGoodsType.Value)];

				btnClose.Attributes.Add("onclick","window.close();");
				btnAdd.Attributes.Add("onclick","JumpAdd('0');return false;"); //添加按钮
				IButDel.Attributes.Add("onclick","return confirm('确定要删除？')");//添加删除确认
				AddTreeRoot(TreeView1);//初始化树控件

				UnitBind();//绑定DataGrid
				ISPower();	//权限控制
			}
		}
		#endregion

		#region 换页事件
		private void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only changes the page index; BindGrid redraws without calling UnitBind again.
			KDataGrid1.CurrentPageIndex=e.NewPageIndex;
			KDataGrid1.BindGrid();

		}
		#endregion
	}
