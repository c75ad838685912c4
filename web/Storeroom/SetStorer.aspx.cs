/*
 * Lets a user view and change the storer value kept in StoreroomPara.xml. On first load the page
 * reads it into txStorer; clicking btnSave writes the trimmed text back through TParameter and
 * shows an alert saying whether SetStorer succeeded.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Storeroom_SetStorer : PageBase
{
	
	#region 事件过程
	private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		string strMsg="";
		// A fresh TParameter is built from the mapped file path on each click, so nothing read in
		// Page_Load is reused.
		TParameter _UserPara=new TParameter(Page.MapPath("StoreroomPara.xml"));
		if (_UserPara.SetStorer(txStorer.Text.Trim()))
		{
			strMsg="成功设置库管员。";
		}
		else
		{
			strMsg="设置库管员出错。";
		}
		Page.ClientScript.RegisterStartupScript(this.GetType(),"jsOK",TGlobal.JavascriptAlertInfo(true,strMsg));
		
	}
	#endregion
	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		//
		// ASP.NET Web 窗体设计器所必需的。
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
		this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
	}
	#endregion

	#region 页面设置
	private void Page_Load(object sender, System.EventArgs e)
	{
		// The box is filled only on the first request, so on postback the user's typed text
		// survives to reach btnSave_Click.
		if(!IsPostBack)
		{
			this.btnClose.Attributes.Add("OnClick","self.close();");
			
			TParameter _UserPara=new TParameter(Page.MapPath("StoreroomPara.xml"));
			txStorer.Text=_UserPara.GetStorer();
		}
	}
	#endregion
}
