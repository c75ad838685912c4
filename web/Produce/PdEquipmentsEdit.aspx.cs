/*
 * Shows a form for adding or editing one equipment record through a TPdEquipments object. On the
 * first load it keeps the record key from the "num" query value in a hidden field, fills the
 * section and type lists, and then either loads that record into the controls or proposes a new
 * number. When Save is clicked, the control values are copied back into the object, and the hidden
 * key decides whether the record is updated or inserted. Whether the Save button shows depends on
 * the user's rights.
 */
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
		/// <summary>
		/// A new instance is made on every request, so a postback carries no loaded data in it;
		/// only the hidden fields and the controls hold state between requests.
		/// </summary>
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
				// This throws if the session has no CompID entry.
				txCompID.Value = Session["CompID"].ToString();
				pe.BindComBox(DDLSection);//班组
				pe.BindEComBox(ddlType);//通过比较此页的设备类别与设备类别表里的数据得到设备类别
				// A missing or empty key means a new record, so loading is skipped.
				if(txTemp.Value != null && txTemp.Value != "")
				{
					pe.DataList(txTemp.Value);
					txENO.Text = pe.EqNo;
					txEName.Text = pe.EqName;
					txSpec.Text = pe.tType;
					DDLSection.SelectedValue = pe.DeptID;
					// When the stored type is empty, the list keeps its default selection instead
					// of being set to a value it may not contain.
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
					// Status codes "0" to "3" map to list items, and any other code leaves the
					// default item selected.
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
					// A new record gets a suggested number built from the current employee's ID.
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
			// Number and name are required, and nothing is saved without them.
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
				// The selected position is stored as the status code, so the list must keep its
				// items in the same order as the codes mapped on load (index 2 saves "2").
				pe.Status = ddlCurStatus.SelectedIndex.ToString();
				pe.Manger = txManger.Text;
				pe.Memo = txMemo.Text;
				// The hidden key kept from the first load chooses update over insert.
				if(txTemp.Value != null && txTemp.Value != "")
					result = pe.EditSheet(txTemp.Value); //保存编辑
				else
					result2 = pe.NewSheet(); //保存新增
				if(result>=0 || result2>=0)
				{
					Tools.ShowMessage(KPopupWin1,"提示","保存成功！",300,100);
					// Sets window.returnValue to 1 so a page that opened this one as a modal
					// dialog can read it.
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

}
