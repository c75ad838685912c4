/*
 * Edits an existing record or creates a new one in a dialog page. On first load it reads num from
 * the query string into txTemp and fills the form from pwp, or, when num is absent, asks pwp for a
 * new number keyed by the session's EmpID. On save it copies the form back into pwp and calls
 * EditSheet when txTemp has a value, otherwise NewSheet. A positive result shows a success message
 * and sets the dialog's returnValue to 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Produce_PdWorkPrefaceEdit : PageBase
{
    private TPdWorkPreface pwp = new TPdWorkPreface();

    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        SaveImageButton.Click += new System.Web.UI.ImageClickEventHandler(SaveImageButton_Click);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_PdWorkPreface;
            // QueryString yields null when num is missing, which the next check handles; txTemp
            // then carries the value across postbacks to choose the save mode.
            txTemp.Value = Request.QueryString["num"];
            if (txTemp.Value != null && txTemp.Value != "")//载入修改信息
            {
                pwp.DataList(txTemp.Value);

                txPrefaceNO.Text = pwp.WorkNo;
                txPrefaceName.Text = pwp.WorkName;
                txWCenter.Text = pwp.WorkCenter;
                txQTime.Text = pwp.LineupTime;
                txPTime.Text = pwp.PreparTime;
                txWTime.Text = pwp.WaitTime;
                txJTime.Text = pwp.ProcessTime;
                txLTime.Text = pwp.Conveyancetime;
                txKey.Text = pwp.Keywork;
                txEqID.Value = pwp.EqID;
                txEqName.Text = pwp.EqName;
                txMemo.Text = pwp.Memo;
            }
            else
            {
                // Requires EmpID in session; ToString on a missing entry throws.
                txPrefaceNO.Text = pwp.GetNewNo(Session["EmpID"].ToString());
            }
            // Only key codes 48 to 57, the digits 0 to 9, are accepted by the five time boxes.
            txQTime.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57;");
            txPTime.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57;");
            txWTime.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57;");
            txJTime.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57;");
            txLTime.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57;");
            IsPower();
        }
    }
    private void IsPower()
    {
        // Without the modify right the save button is not rendered at all.
        if (!TGlobal.HaveRight(this.Page, 22012, "M", ""))
        {
            SaveImageButton.Visible = false;
        }
    }
    private void SaveImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Only one of the two calls runs, so the other counter stays 0 and the test below succeeds
        // on whichever ran.
        int upOK = 0, insertOK = 0;
        if (txPrefaceNO.Text == "" || txPrefaceName.Text == "")
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请输入工序编号和工序名称！", 250, 200);
            return;
        }
        pwp.WorkNo = txPrefaceNO.Text;
        pwp.WorkName = txPrefaceName.Text;
        pwp.WorkCenter = txWCenter.Text;
        pwp.LineupTime = txQTime.Text;
        pwp.PreparTime = txPTime.Text;
        pwp.WaitTime = txWTime.Text;
        pwp.ProcessTime = txJTime.Text;
        pwp.Conveyancetime = txLTime.Text;
        pwp.Keywork = txKey.Text;
        // An empty equipment ID is passed on as the text "null".
        pwp.EqID = txEqID.Value == "" ? "null" : txEqID.Value;
        pwp.EqName = txEqName.Text;
        pwp.Memo = txMemo.Text;
        if (txTemp.Value != null && txTemp.Value != "")
        {
            upOK = pwp.EditSheet(txTemp.Value);
        }
        else
        {
            insertOK = pwp.NewSheet();
        }
        if (upOK > 0 || insertOK > 0)
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "保存成功！", 250, 200);
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
        }
        else
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "保存失败！", 250, 200);
        }
    }
}
