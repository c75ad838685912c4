/*
 * Edits one quality check standard, or creates a new one, inside a dialog. On first load the
 * projectid query value is kept in txTemp; if present, TQualityCheckStandard.DataList loads that
 * record and its properties fill the form. Saving copies the form into qcs and calls EditSheet
 * when txTemp holds an id, NewSheet otherwise. The dialog then sets window.returnValue to 1, the
 * same flag value the standard list tests in txTemp2.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using Com.Beldador.Storage;

/// <summary>
/// QualityCheck_QualityStandardEdit 的摘要说明。
/// </summary>
public class QualityCheck_QualityStandardEdit : PageBase
{
	protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
	protected HtmlInputHidden txTemp;
	protected ImageButton SaveImageButton;
	protected Label labSheetName;
	protected TextBox txProName;
	protected HtmlInputButton btnSelect;
	protected HtmlInputHidden txparecp;
	protected TextBox txcp;
	protected TextBox txcs;
	protected TextBox txmemo;
	protected HtmlForm Form1;

	#region 变量
	TQualityCheckStandard qcs = new TQualityCheckStandard();
	#endregion

	#region Web 窗体设计器生成的代码
	protected new System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		}
	}

	protected new System.Web.HttpApplication ApplicationInstance
	{
		get
		{
			return this.Context.ApplicationInstance;
		}
	}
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
    /// <summary>
    /// Save is hidden without the modify right under 21001. This also blocks creating records,
    /// since the same button does both.
    /// </summary>
    private void IsPower()
    {
        //在这里设计更新权限
        if (!TGlobal.HaveRight(this.Page, 21001, "M", ""))
        {
            SaveImageButton.Visible = false; //禁用修改按钮
        }
    }
	private void Page_Load(object sender, System.EventArgs e)
	{
		if(!Page.IsPostBack)
		{

			labSheetName.Text = TGlobal.Name_QualityStandard;
			
			// txTemp keeps the id across postbacks, so Save can tell whether to edit or create.
			this.txTemp.Value = Request.QueryString["projectid"];
			if(this.txTemp.Value != null && this.txTemp.Value != "")
			{
				qcs.DataList(this.txTemp.Value);
				txProName.Text = qcs.GetCheckProject();
				// txparecp holds the parent's id while txProName shows its name; Save stores the
				// id but validates only the name.
				this.txparecp.Value = qcs.PareID;
				this.txcp.Text = qcs.CheckProject;
				this.txcs.Text = qcs.CheckStandard;
				this.txmemo.Text = qcs.Memo; //备注
			}
            IsPower();
		}
	}

    //保存
    private void SaveImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (txProName.Text == "")
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择上级项目！", 300, 200);
            return;
        }
        if (txcp.Text == "")
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请输入检验项目！", 300, 200);
            return;
        }
        // qcs is new on each request, so the values loaded on first load are gone and are set
        // again here from the form.
        qcs.CheckProject = this.txcp.Text;
        qcs.CheckStandard = this.txcs.Text;
        qcs.Memo = this.txmemo.Text;
        qcs.PareID = txparecp.Value;
        if (this.txTemp.Value != null && this.txTemp.Value != "")
        {
            qcs.EditSheet(this.txTemp.Value);
        }
        else
        {
            qcs.NewSheet();
        }
        ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "保存成功！",200,120);
        Response.Write("<script language=javascript>window.returnValue=1;</script>");
    }
}
