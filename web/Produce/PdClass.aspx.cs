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
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;
using TreeView = Microsoft.Web.UI.WebControls.TreeView;
namespace WebApplication2
{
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
			string hideText = e.Item.Cells[0].Text;
			string ID = e.Item.Cells[1].Text;
			if(e.Item.ItemIndex != -1 && hideText !=KDataGrid1.HideText ) 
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
