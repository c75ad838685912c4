using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IXRIRA.WebComponents;
using ZDClass;
using Com.Beldador.Storage;
using C1.Win.C1Chart;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;
using TreeView = Microsoft.Web.UI.WebControls.TreeView;
namespace WebApplication2
{
	#region 设备资料服务
	/// <summary>
	/// PdEquipmentsEdit 的摘要说明。
	/// </summary>
	public class Produce_PdEquipmentsEdit : PageBase
	{
		#region 定义控件
		protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp,txCompID;
		protected System.Web.UI.WebControls.ImageButton SaveImageButton;
		protected System.Web.UI.WebControls.Label labSheetName;
		protected System.Web.UI.WebControls.TextBox txENO;
		protected System.Web.UI.WebControls.TextBox txEName;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.TextBox txSpec;
		protected System.Web.UI.WebControls.DropDownList DDLSection;
		protected System.Web.UI.WebControls.TextBox txAddWay;
		protected System.Web.UI.WebControls.TextBox txUseStatus;
		protected System.Web.UI.WebControls.TextBox txSPlace;
		protected System.Web.UI.WebControls.TextBox txSValue;
		protected System.Web.UI.WebControls.TextBox txManger;
		protected System.Web.UI.WebControls.TextBox txMonth;
		protected System.Web.UI.WebControls.TextBox txPAU;
		protected System.Web.UI.WebControls.DropDownList ddlCurStatus;
		protected System.Web.UI.WebControls.TextBox txPA;
		protected System.Web.UI.WebControls.TextBox txMemo;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion
		TPdEquipments pe = new TPdEquipments();

		#region 页面函数
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				labSheetName.Text = TGlobal.Name_PdEquipments;
				//txTemp保存主键
				//txCompID保存子网ID
				txTemp.Value = Request.QueryString["num"];
				txCompID.Value = Session["CompID"].ToString();
				pe.BindComBox(DDLSection);//班组
				pe.BindEComBox(ddlType);//通过比较此页的设备类别与设备类别表里的数据得到设备类别
				if(txTemp.Value != null && txTemp.Value != "")
				{
					pe.DataList(txTemp.Value);
					txENO.Text = pe.EqNo;
					txEName.Text = pe.EqName;
					txSpec.Text = pe.tType;
					DDLSection.SelectedValue = pe.DeptID;
					if(pe.EqType != "")	
						ddlType.SelectedValue = pe.EqType;
					txAddWay.Text = pe.AddWay;
					txUseStatus.Text = pe.UseStatus;
					txSPlace.Text = pe.Place;
					txSValue.Text = pe.sValue;
					txMonth.Text = pe.UseMonth;
					txPAU.Text = pe.ProUnit;
					txPA.Text = pe.ProAbility;
					txManger.Text = pe.Manger;
					txMemo.Text = pe.Memo;
					if(pe.Status == "0")
						ddlCurStatus.SelectedValue = "空闲";
					if(pe.Status == "1")
						ddlCurStatus.SelectedValue = "使用";
					if(pe.Status == "2")
						ddlCurStatus.SelectedValue = "故障";
                    if (pe.Status == "3")
                        ddlCurStatus.SelectedValue = "停用";
				}
				else
				{
					txENO.Text = pe.GetNewNo(Session["EmpID"].ToString());
				}
				IsPower();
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
			this.SaveImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SaveImageButton_Click);

		}
		#endregion

		#region 设备资料服务保存
		private void SaveImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int result=0,result2=0;
			if(txENO.Text == "" || txEName.Text == "")
			{
				Tools.ShowMessage(KPopupWin1,"提示","请输入设备编号和设备名称！",300,100);
				return;
			}
			try  ///开始保存
			{
				pe.EqNo = txENO.Text;
				pe.EqName = txEName.Text;
				pe.EqType = ddlType.SelectedValue;
				pe.tType = txSpec.Text;
				pe.DeptID = DDLSection.SelectedValue;
				pe.AddWay = txAddWay.Text;
				pe.UseStatus = txUseStatus.Text;
				pe.Place = txSPlace.Text;
				pe.sValue = txSValue.Text;
				pe.UseMonth = txMonth.Text;
				pe.ProUnit = txPAU.Text;
				pe.ProAbility = txPA.Text;
				pe.Status = ddlCurStatus.SelectedIndex.ToString();
				pe.Manger = txManger.Text;
				pe.Memo = txMemo.Text;
				if(txTemp.Value != null && txTemp.Value != "")
					result = pe.EditSheet(txTemp.Value); //保存编辑
				else
					result2 = pe.NewSheet(); //保存新增
				if(result>=0 || result2>=0)
				{
					Tools.ShowMessage(KPopupWin1,"提示","保存成功！",300,100);
					Response.Write("<script language=javascript>window.returnValue=1;</script>");
				}
			}
			catch
			{
				Tools.ShowMessage(KPopupWin1,"提示","保存失败！",300,100);
			}
		}
		#endregion

		#region 操作权限
		private void IsPower()
		{
			//修改
			if(!TGlobal.HaveRight(this.Page,22011,"M",""))
				SaveImageButton.Visible = false;
		}
		#endregion

	}
	#endregion

	#region 计件工资打印
	/// <summary>
	/// PdCalcWagePrint 的摘要说明。
	/// </summary>
	public class Produce_PdCalcWagePrint : PageBase
	{
		#region 定义控件
		protected System.Web.UI.HtmlControls.HtmlInputHidden txSheetID;
		protected System.Web.UI.WebControls.Label labSheetName;
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblPrintTime;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion
		TPdCalcWage pcw = new TPdCalcWage();

		#region 页面函数
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				txSheetID.Value = Request.QueryString["SheetID"];
				if(txSheetID.Value != null && txSheetID.Value != "")	///已经保存单据
				{
					labSheetName.Text = TGlobal.Name_PdCalcWork; //单据名
					lblPhone.Text = "联系电话："+Database.COMPANYPHONE;
					lblCompanyName.Text = lblCompanyName.Text+Database.COMPANYNAME;
					lblPrintTime.Text = lblPrintTime.Text + System.DateTime.Now.ToString();
					KDataGrid1.ConnDs=pcw.GetDetailPages(txSheetID.Value);
					KDataGrid1.TotalField = "ManFee";
					KDataGrid1.BindGrid();
				}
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
	
		}
		#endregion
	}
	#endregion

	#region 领料情况汇总
	/// <summary>
	/// GetMaterialStat 的摘要说明。
	/// </summary>
	public class Produce_GetMaterialStat : PageBase
	{
		#region 定义控件
		protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp,txDbClick;
		protected System.Web.UI.WebControls.Label labSheetName;
		protected System.Web.UI.WebControls.TextBox txSheetNo;
		protected System.Web.UI.WebControls.TextBox txpNo;
		protected System.Web.UI.WebControls.TextBox txClassName;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectClass;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txClassID;
		protected System.Web.UI.WebControls.DropDownList ddlOutType;
		protected kCalendar kcCheckData1;
		protected kCalendar kcCheckData2;
		protected System.Web.UI.WebControls.ImageButton SearchImageButton;
		protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion
		TGetMaterial gm = new TGetMaterial();

		#region 页面函数
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				///总表函数
				KDataGrid1.ConnDs = gm.MaterialStat("");
				TGetMaterial.DsprintStat=KDataGrid1.ConnDs;
				KDataGrid1.TotalField = "OutNums,AllMoney";
				KDataGrid1.BindGrid();
			}
		}

		#endregion
		#region 定义相关操作函数
		private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string there=e.Item.Cells[0].Text;
			string tmp = e.Item.Cells[11].Text;
			if(e.Item.ItemIndex != -1 && there !=KDataGrid1.HideText) 
			{
				System.Web.UI.WebControls.Label lblGoodsType;//出库类型
				lblGoodsType=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblGoodsType");
				lblGoodsType.Text=TGlobal.GoodsTypeName(Int32.Parse(tmp));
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
			this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
			this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);

		}
		#endregion
		//搜索按扭
		private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string SelWhere="";
			if(txSheetNo.Text != "")
				SelWhere +=" and BillNo='"+txSheetNo.Text.Replace("'","''")+"'";
			if(txpNo.Text != "")
				SelWhere +=" and pNo='"+txpNo.Text.Replace("'","''")+"'";
			int classID;
			if(txClassID.Value != "" && int.TryParse(txClassID.Value, out classID))
				SelWhere +=" and ClassID="+classID;
			if(ddlOutType.SelectedValue != "全部")
				SelWhere += " and TakeOutType="+ddlOutType.SelectedValue;
			if(kcCheckData1.Text !="" && kcCheckData2.Text!="")
				SelWhere += " and CheckTime between '"+kcCheckData1.Text.Replace("'","''")+"' and '"+kcCheckData2.Text.Replace("'","''")+"'";
			///总表
			KDataGrid1.ConnDs = gm.MaterialStat(SelWhere);
			TGetMaterial.DsprintStat=KDataGrid1.ConnDs;
			KDataGrid1.TotalField = "OutNums,AllMoney";
			KDataGrid1.BindGrid();
		}
	}
	#endregion

	#region 生产发放工资打印
	/// <summary>
	/// PdSendWorkerViewPrint 的摘要说明。
	/// </summary>
	public class Produce_PdSendWorkerViewPrint : PageBase
	{
		#region 定义控件
		protected System.Web.UI.WebControls.Label labSheetName;
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblPrintTime;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion

		#region 页面函数
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				labSheetName.Text = TGlobal.Name_PdSendWorker;
				lblPhone.Text = "联系电话："+Database.COMPANYPHONE;
				lblCompanyName.Text = lblCompanyName.Text+Database.COMPANYNAME;
				lblPrintTime.Text = lblPrintTime.Text + System.DateTime.Now.ToString();
				KDataGrid1.ConnDs = TPdSendWorker.Dsprint;
				KDataGrid1.TotalField = "TotalMoney";
				KDataGrid1.BindGrid();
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
	
		}
		#endregion
	
	}
	#endregion

	#region 生产计划打印
	/// <summary>
	/// PdPlanViewPrint 的摘要说明。
	/// </summary>
	public class Produce_PdPlanViewPrint : System.Web.UI.Page
	{
		#region 定义控件
		protected System.Web.UI.WebControls.Label labSheetName;
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblPrintTime;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion

		#region 页面函数
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				labSheetName.Text = TGlobal.Name_PdPlan;
				lblPhone.Text = "联系电话："+Database.COMPANYPHONE;
				lblCompanyName.Text = lblCompanyName.Text+Database.COMPANYNAME;
				lblPrintTime.Text = lblPrintTime.Text + System.DateTime.Now.ToString();
				KDataGrid1.ConnDs = TPdPlan.Dsprint;
				KDataGrid1.TotalField = "TotalMoney";
				KDataGrid1.BindGrid();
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
	
		}
		#endregion
	
	}
	#endregion

	#region 标准成本卡浏览
	/// <summary>
	/// PdCostOfProductView 的摘要说明。
	/// </summary>
	public class Produce_PdCostOfProductView : PageBase
	{
		#region 定义控件
		protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txDbClick;
		protected System.Web.UI.HtmlControls.HtmlImage btnAdd;
		protected System.Web.UI.WebControls.Label labSheetName;
		protected System.Web.UI.WebControls.TextBox txSheetNo;
		protected System.Web.UI.WebControls.TextBox txPNO;
		protected IXRIRA.WebComponents.kCalendar txSTime;
		protected IXRIRA.WebComponents.kCalendar txETime;
		protected System.Web.UI.WebControls.ImageButton btnSerch;
		protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
		protected IXRIRA.WebComponents.kProcPage KProcPage1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion
		TPdCostOfProduct cost = new TPdCostOfProduct();
		public static string SelWhere="";

		#region 页面函数
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				labSheetName.Text = TGlobal.Name_PdCostOfProduct1;
				KProcPage1.CurrentPageIndex = 1;
				PageBind();
				IsPower();
			}
			if(txDbClick.Value =="1")
			{
				PageBind();
				txDbClick.Value="";
			}
		}
		private void PageBind()
		{
			int Pages=1;
			KProcPage1.ConnDs = cost.GetCostPages(ViewState["SelWhere"] as string ?? "",KProcPage1.CurrentPageIndex, out Pages);
			TPdCostOfProduct.Dsprint=KProcPage1.ConnDs;
			KProcPage1.Pages = Pages;
			KProcPage1.ControlToPaginate="KDataGrid1";
			KDataGrid1.TotalField = "CostMaterial,PayPerson,MakePay,CostTotal,SaleTotal,SaleBenifit";
			KProcPage1.BindPager();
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
			this.btnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSerch_Click);
			this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
			this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

		}
		#endregion

		#region 查询
		private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string WhereStr="";
			if(txSheetNo.Text != "")
				WhereStr += "AND SheetNo LIKE '"+txSheetNo.Text.Replace("'","''")+"%'";
			if(txPNO.Text !="")
				WhereStr +="AND PNO = '"+txPNO.Text.Replace("'","''")+"'";
			if(txSTime.Text != "" && txETime.Text != "")
				WhereStr += "AND SaleTime between '" +txSTime.Text.Replace("'","''")+ "' and '" +txETime.Text.Replace("'","''")+ "'";
			SelWhere = WhereStr;
			ViewState["SelWhere"] = WhereStr;
			KProcPage1.CurrentPageIndex = 1;
			PageBind();
		}
		#endregion
		#region 绑定Grid
		private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string id = e.Item.Cells[0].Text;
			string ID = e.Item.Cells[1].Text;
			if(e.Item.ItemIndex != -1 && id !=KDataGrid1.HideText ) 
			{
				e.Item.Attributes.Add("onClick","OnGridFoucsClick(this);");
				e.Item.Attributes.Add("onDblClick","OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdCostOfProductEdit.aspx?SheetID="+ID+"',900,600,'txDbClick');");
			}
		}
		private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
		{
			KProcPage1.CurrentPageIndex = e.NewPageIndex;//获得新页数
			PageBind();
		}
		#endregion
		#region 操作权限
		private void IsPower()
		{
			//增加
			if(!TGlobal.HaveRight(this.Page,22007,"A",""))
				btnAdd.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
		}
		#endregion
	}
	#endregion

	#region 班组维护
	/// <summary>
	/// PdClass 的摘要说明。
	/// </summary>
	public class Produce_PdClass : PageBase
	{
		#region 定义控件
		protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txClassID;
		protected System.Web.UI.WebControls.TextBox txClassNO;
		protected System.Web.UI.WebControls.TextBox txClassName;
		protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
		protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
		protected IXRIRA.WebComponents.kProcPage KProcPage1;
		protected System.Web.UI.HtmlControls.HtmlImage NewImageButton, btnEdit;
		protected System.Web.UI.WebControls.ImageButton DelImageButton;
		protected System.Web.UI.WebControls.ImageButton SearchImageButton;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion
		#region 定义dataset
		private DataSet ds = new DataSet();
		private TPdClass pc = new TPdClass();
		#endregion

		#region 页面函数
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				KProcPage1.CurrentPageIndex = 1;
				if(txClassID.Value == "")
					this.PageBind(true);  ///一级部门
				else
					this.PageBind(false); ///非一级部门

				ds=pc.GetDataSet(true,"");
				AddTreeRoot(null,TreeView1);
				DelImageButton.Attributes.Add("onclick","return confirm('你确定要删除该项记录吗？');");
				IsPower();
			}
			else  ///已经POST回传
			{
				//编辑班组完后浏览数据库
				//加载treeview的数据
				if(txTemp2.Value == "1")  
				{
					this.PageBind(true);
					txTemp2.Value = "";
                    TreeView1.Nodes.Clear();
					ds=pc.GetDataSet(true,"");
					AddTreeRoot(null,TreeView1);
				}
			}

		}

		#endregion
		#region 定义操作相关的函数
		private void PageBind(bool pare)
		{
			ViewState["SelWhere"] = null;
			int Pages = 1;
			KProcPage1.ConnDs = pc.GetPages(KProcPage1.CurrentPageIndex, out Pages, pare, txClassID.Value);
			KProcPage1.Pages = Pages;
			KProcPage1.ControlToPaginate = "KDataGrid1";
			KProcPage1.BindPager();
		}
		//添加树子节点
		private void AddTree(int ParentID,TreeNode child,TreeView Tr)
		{
			DataView dataView = new DataView(ds.Tables[0]);
			dataView.RowFilter = "ParentID = "+ ParentID ;
			foreach(DataRowView rowview in dataView)
			{
				TreeNode treeNode = new TreeNode();
				treeNode.Text = rowview["ClassName"].ToString();
				treeNode.NodeData = rowview["ClassID"].ToString();
				if(child==null)
				{
					Tr.Nodes.Add(treeNode);
					AddTree(int.Parse(rowview["ClassID"].ToString()),treeNode,Tr);
				}
				else
				{
					child.Nodes.Add(treeNode);
					AddTree(int.Parse(rowview["ClassID"].ToString()),treeNode,Tr);
				}
				treeNode.Expanded=true;
			}
		}
		//添加树根节点
		private void AddTreeRoot(TreeNode child,TreeView Tr)
		{
			DataView dataView = new DataView(ds.Tables[0]);
			foreach(DataRowView rowview in dataView)
			{
				TreeNode treeNode = new TreeNode();
				treeNode.Text = rowview["ClassName"].ToString();
				treeNode.NodeData = rowview["ClassID"].ToString();
				if(child==null)
				{
					if(rowview["ParentID"].ToString() == "")
					{
						Tr.Nodes.Add(treeNode);
						AddTree(int.Parse(rowview["ClassID"].ToString()),treeNode,Tr);
					}
				}
				else
				{
					child.Nodes.Add(treeNode);
					AddTree(int.Parse(rowview["ClassID"].ToString()),treeNode,Tr);
				}
				treeNode.Expanded=true;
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
			this.DelImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.DelImageButton_Click);
			this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
			this.TreeView1.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeView1_SelectedIndexChange);
			this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
			this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);

		}
		#endregion
		#region 设置对grid,分页控件等事件
		private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
		{
			KProcPage1.CurrentPageIndex = e.NewPageIndex;//获得新页数
			if(ViewState["SelWhere"] != null)
			{
				int Pages = 1;
				KProcPage1.ConnDs = pc.GetSerchPages((string)ViewState["SelWhere"], KProcPage1.CurrentPageIndex, out Pages);
				KProcPage1.Pages = Pages;
				KProcPage1.BindPager();
				return;
			}
			PageBind(txClassID.Value == "");
		}
		private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string id = e.Item.Cells[0].Text;
			string ID = e.Item.Cells[1].Text;
			if(e.Item.ItemIndex != -1 && id !=KDataGrid1.HideText ) 
			{
				e.Item.Attributes.Add("onClick","document.all.txTemp.value='"+ID+"';"
					+ "OnGridFoucsClick(this);");
				e.Item.Attributes.Add("onDblClick",
					"OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdClassEdit.aspx?num="+ID+"',700,480,'txTemp2');");
			}
		}
		private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string SelWhere="";
			if(txClassNO.Text != "")
				SelWhere +=" AND ClassNo LIKE '"+txClassNO.Text.Replace("'","''")+"%'";
			if(txClassName.Text != "")
				SelWhere +=" AND ClassName LIKE '"+txClassName.Text.Replace("'","''")+"%'";
			int  Pages = 1;
			ViewState["SelWhere"] = SelWhere;
			KProcPage1.CurrentPageIndex = 1;
			KProcPage1.ConnDs= pc.GetSerchPages(SelWhere, KProcPage1.CurrentPageIndex, out Pages);
			KProcPage1.Pages = Pages;
			KProcPage1.BindPager();
		}
		#endregion

		#region 左边tree的单击,删除等操作
		//选择左边机构绑定右边的数据
		private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
		{
			TreeNode ChangedNode = TreeView1.GetNodeFromIndex(e.NewNode);
			txClassID.Value = ChangedNode.NodeData;
			this.PageBind(false);
		}

		private void DelImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!TGlobal.HaveRight(this.Page,22010,"D",""))
			{
				Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...",370,180);
				return;
			}
			if(txTemp.Value == "" || txTemp.Value == null)
			{
				Tools.ShowMessage(KPopupWin1, "提示", "请选择班组！",370,180);
				return;
			}
			try
			{
                if (pc.IsEmp(txTemp.Value)!=0)
				{
					Tools.ShowMessage(KPopupWin1, "提示", "此班组下有成员，请先删除成员！", 370, 180);
				}
				else
				{
					if(pc.DelSheet(txTemp.Value) >= 0)
					{
						this.PageBind(true);

						TreeView1.Nodes.Clear();
						ds=pc.GetDataSet(true,"");
						AddTreeRoot(null,TreeView1);
					}
				}

			}
			catch
			{
				Tools.ShowMessage(KPopupWin1, "提示", "删除数据出错，可能此班组已在使用！",370,180);
			}
		}
		#endregion

		#region 操作员权限控制
		private void IsPower()
		{
			//查看权限
			if(!TGlobal.HaveRight(this.Page,22010,"Q",""))
			{
				SearchImageButton.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}
			//增加权限
			if(!TGlobal.HaveRight(this.Page,22010,"A",""))
			{
				NewImageButton.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}
			//修改权限
			if(!TGlobal.HaveRight(this.Page,22010,"M",""))
			{				
				btnEdit.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}
			//删除权限
			if(!TGlobal.HaveRight(this.Page,22010,"D",""))
			{				
				DelImageButton.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}
		}
		#endregion

	}
	#endregion
}
