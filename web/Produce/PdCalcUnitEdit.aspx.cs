/*
 * Adds or edits a single calc-unit record. When the query string carries a CalcID, the first load
 * copies that record from tpc into the form and keeps the ID in txTemp; Save then updates it,
 * otherwise it adds a new one. Both paths copy the form into tpc, validate Number, default an
 * empty CalcFee to 0, and on success write window.returnValue=1 for the opening window. The save
 * button is hidden without the modify right of function 22013.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using Com.Beldador.Storage;
using ZDClass;
using System.Data.OleDb;

public partial class Produce_PdCalcUnitEdit : PageBase
{
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    TPdCalcunit tpc = new TPdCalcunit();

    /// <summary>
    /// 初始化页面显示信息
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_CalcUnit;
            // txTemp holds the record ID for the life of the page and decides between update and
            // add in SaveImageButton_Click.
            this.txTemp.Value = this.Request.QueryString["CalcID"];
            if (this.txTemp.Value != null && this.txTemp.Value != "")
            {
                tpc.DataList(this.txTemp.Value);
                this.txGoodsID.Value = tpc.GoodsID;
                this.txGoodsName.Text = tpc.GoodsName;
                this.txGoodsCode.Text = tpc.GoodsCode;
                this.txModel.Text = tpc.Model;
                this.txSpec.Text = tpc.Spec;
                this.txUnit.Text = tpc.Unit;
                this.txNumber.Text = tpc.Number.ToString();
                this.txCalcFee.Text = tpc.CalcFee.ToString();
                this.txMemo.Text = tpc.Memo;
            }
            // Set as an HTML attribute so the browser blocks typing in these three fields.
            this.txGoodsCode.Attributes.Add("readonly", "true");
            this.txModel.Attributes.Add("readonly", "true");
            this.txSpec.Attributes.Add("readonly", "true");
            // Lets through only key codes 48 to 57 (the digits) and 46 (the period).
            this.txNumber.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57||event.keyCode==46;");
            this.txCalcFee.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57||event.keyCode==46;");
            this.IsPower();
        }
    }
#region 按钮操作及相关函数
    #region 新增资料
    private void AddtCalcUnit()
    {
        //保存资料......
        //GoodsID 设置

        tpc.GoodsID = this.txGoodsID.Value;
        tpc.GoodsName = this.txGoodsName.Text;
        tpc.GoodsCode = this.txGoodsCode.Text;
        tpc.Model = this.txModel.Text;
        tpc.Spec = this.txSpec.Text;
        tpc.Unit = this.txUnit.Text;
        double number = 0;
        // An empty box leaves number at 0; text that fails to parse, such as "abc", shows a
        // message and returns before anything is saved.
        if (this.txNumber.Text != "" && !Double.TryParse(this.txNumber.Text, out number))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "数量格式不正确！", 250, 90);
            return;
        }
        tpc.Number = number;
        // An empty fee is stored as 0.0.
        if (this.txCalcFee.Text != "" && this.txCalcFee.Text != null)
        {
            tpc.CalcFee = Double.Parse(this.txCalcFee.Text);
        }
        else
        {
            tpc.CalcFee = 0.0;
        }
        tpc.Memo = this.txMemo.Text;
        // Only a positive return counts as saved; the script then sets window.returnValue=1 so the
        // calling window can tell a save happened.
        if (tpc.AddCalcUnit() > 0)
        {
            Tools.ShowMessage(KPopupWin1, "提示", "保存成功！", 250, 90);
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
        }
        else
        {
            Tools.ShowMessage(KPopupWin1, "提示", "保存失败！", 250, 90);
        }
    }
    #endregion
#endregion
#region 按钮动作
    private void SaveImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        //判断状态
        if (txTemp.Value != null && txTemp.Value != "")
        {
            this.uptCalcUnit();
        }
        else
        {
            this.AddtCalcUnit();
        }
    }

    //更新
    private void uptCalcUnit()
    {
        //GoodsID 设置

        tpc.GoodsID = this.txGoodsID.Value;
        tpc.GoodsName = this.txGoodsName.Text;
        tpc.GoodsCode = this.txGoodsCode.Text;
        tpc.Model = this.txModel.Text;
        tpc.Spec = this.txSpec.Text;
        tpc.Unit = this.txUnit.Text;
        double number = 0;
        if (this.txNumber.Text != "" && !Double.TryParse(this.txNumber.Text, out number))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "数量格式不正确！", 250, 90);
            return;
        }
        tpc.Number = number;
        if(this.txCalcFee.Text!="" && this.txCalcFee.Text!=null)
        {
            tpc.CalcFee = Double.Parse(this.txCalcFee.Text);
        }
        else
        {
            tpc.CalcFee = 0.0;
        }
        tpc.Memo = this.txMemo.Text;
        // The ID from txTemp selects the record to update; the fields are collected the same way
        // as in AddtCalcUnit.
        if (tpc.UpCalcUnit(txTemp.Value)>0)
        {
            Tools.ShowMessage(KPopupWin1, "提示", "保存成功！", 250, 90);
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
        }
        else
        {
            Tools.ShowMessage(KPopupWin1, "提示", "保存失败！", 250, 90);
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
        this.btnSelect.ServerClick += new System.EventHandler(this.btnSelect_ServerClick);

	}
	#endregion

#region 其他自定义函数
    //显示权限
    private void IsPower()
    {
        //改
        if (!TGlobal.HaveRight(this.Page, 22013, "M", ""))
        {
            // Hidden rather than disabled, so the save button is not rendered for users without
            // the modify right.
            this.SaveImageButton.Visible = false;
        }
    }
    #endregion
    private void btnSelect_ServerClick(object sender, EventArgs e)
    {
        //判断产品是否己安装
        string strCode = this.txGoodsCode.Text;
        // When tpc reports the goods code as already configured, the user is told and every goods
        // field, including the hidden GoodsID, is cleared.
        if (tpc.IsInstall(strCode))
        {
            //已安装
            Tools.ShowMessage(KPopupWin1, "提示", "该产品己配置了！", 250, 90);
            this.txGoodsID.Value = "";
            this.txGoodsName.Text = "";
            this.txGoodsCode.Text = "";
            this.txModel.Text = "";
            this.txSpec.Text = "";
            this.txUnit.Text = "";
        }
        // Set on the server control as well as through the readonly attribute added on the first
        // load.
        this.txGoodsCode.ReadOnly = true;
        this.txSpec.Text = this.txSpec.Text;
        this.txUnit.Text = this.txUnit.Text;
    }
}
