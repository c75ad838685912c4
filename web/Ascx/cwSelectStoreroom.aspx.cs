using System;
using System.Web;
using System.Web.UI.WebControls;

	/// <summary>
	/// 选择仓库（/Ascx/cwSelectStoreroom.aspx）：仓库树（tStoreHouse），点击节点返回"ID,名称"。
	/// ProSelectDetail 的 JumpStoreroom 打开它；cwSelectGoodsType 的类别树也链接到它，返回所点的"ID,名称"。
	/// </summary>
	public partial class Ascx_cwSelectStoreroom : PageBase
	{
		protected xImageButton.MouseImage btnClose;
		protected Label lblTitle;
		protected Config_TreeView tvStoreroom;

		private void _InitTree()
		{
			tvStoreroom.TableName = "tStoreHouse";
			tvStoreroom.ParentIDColName = "ParentHouseID";
			tvStoreroom.IDColName = "StoreHouseID";
			tvStoreroom.NameColnm = "HouseName";
			tvStoreroom.CheckBox = false;
			tvStoreroom.Expanded = true;
			tvStoreroom.IsParent = true;
			tvStoreroom.MyUrl = "../Ascx/cwSelectStoreroom.aspx";
			tvStoreroom.IsCreatTree = true;
			tvStoreroom.Swhere = "";
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.IsPostBack)
			{
				btnClose.Attributes.Add("OnClick", "self.close();");

				if (Request.Params["pID"] != null && Request.Params["pName"] != null)	//用户已经选择了一个节点
				{
					string sReplace = HttpUtility.JavaScriptStringEncode(Request.Params["pID"] + "," + Request.Params["pName"]);
					Response.Write("<script language=javascript>var proList='" + sReplace + "';window.returnValue=proList;window.close();</script>");
					return;
				}
				lblTitle.Text = "仓库";
				_InitTree();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
		#endregion
	}
