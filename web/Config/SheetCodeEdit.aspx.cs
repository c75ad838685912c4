/*
 * Edit dialog for one tSheetCode row, opened from the sheet-code list with SheetID and CompID in
 * the query string. A non-empty SheetID means edit mode: the row's fields are loaded on the first
 * request and btnSelect is hidden. An empty one means a new row for the given company. Saving
 * checks the M or A right to match the mode, then updates or inserts, and on success sets
 * window.returnValue to 1 for the caller.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using System.Xml.XPath;

public partial class Config_SheetCodeEdit : PageBase
{
    #region GlobalVars

    private ZDClass.Database db=new ZDClass.Database();																															   
    private System.Data.DataSet ds=new DataSet();
    #endregion

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.SaveImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SaveImageButton_Click);
    }
    #endregion
    #region 页面载入
    private void Page_Load(object sender, System.EventArgs e)
    {
        if(!this.IsPostBack)
        { 
            // Both values go into hidden fields, which the save handler reads to tell edit from
            // add and to know the company.
            txTemp.Value=Request.QueryString["SheetID"];
            txCompID.Value=Request.QueryString["CompID"];
            if(txTemp.Value!="")
            {
                // SqlNumber turns the ID into an integer or NULL, and CodeID = NULL matches no
                // row.
                DataView dv= new DataView(db.SelectDataBase("select * from tSheetCode where CodeID = "+SqlNumber(txTemp.Value)).Tables[0]);
                this.txSheetName.Text=dv[0]["SheetName"].ToString();
                this.txCode.Text=dv[0]["Code"].ToString();
                this.txMemo.Text=dv[0]["Memo"].ToString();
                this.txSheetType.Value=dv[0]["SheetType"].ToString();
                btnSelect.Visible=false;
            }
        }
    }
    #endregion
    #region 保存事件
    private void SaveImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Edit mode needs the M right and add mode the A right, the same letters the list page
        // checks.
        if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,11007,txTemp.Value!=""?"M":"A",""))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1,"提示","对不起!您没有权限...",180,150);
            return;
        }
        if(txTemp.Value!="")
        {
            // CompID and SheetType are passed empty because the update changes only Code,
            // SheetName and Memo; the company and sheet type stay as stored.
            if(UpdateSheetCode(false,txTemp.Value,this.txCode.Text,"","",this.txSheetName.Text,this.txMemo.Text)>0)
            {
                ZDClass.Tools.ShowMessage(KPopupWin1,"提示","修改成功！",180,150);
                Response.Write("<script language=javascript>window.returnValue=1;</script>");
            }
        }
        else
        {
            // A result of zero or less is reported as a duplicate code.
            if(UpdateSheetCode(true,"",this.txCode.Text,this.txCompID.Value,this.txSheetType.Value,this.txSheetName.Text,this.txMemo.Text)>0)
            {
                ZDClass.Tools.ShowMessage(KPopupWin1,"提示","保存成功！",180,150);
                Response.Write("<script language=javascript>window.returnValue=1;</script>");
            }
            else
            {
                ZDClass.Tools.ShowMessage(KPopupWin1,"提示","此单据编码已存在！",180,150);
                return;
            }
        }
    }
    #endregion

    #region 公共函数
    /// <summary>
    /// Returns the affected-row count from UpdateDataBase. Text values pass through SqlText and
    /// numbers through SqlNumber before they are put into the statement.
    /// </summary>
    private int UpdateSheetCode(bool IsAdd,string CodeID,string Code,string CompID,string SheetType,string SheetName,string Memo)
    {
        if(IsAdd)
        {
            return this.db.UpdateDataBase("insert into tSheetCode(Code,CompID,SheetType,SheetName,Memo)values('"+SqlText(Code)+"',"+SqlNumber(CompID)+","+SqlNumber(SheetType)+",'"+SqlText(SheetName)+"','"+SqlText(Memo)+"')");
        }
        else
        {
            return this.db.UpdateDataBase("update tSheetCode set Code='"+SqlText(Code)+"',SheetName='"+SqlText(SheetName)+"',Memo='"+SqlText(Memo)+"' where CodeID="+SqlNumber(CodeID));
        }
    }

    private static string SqlText(string value)
    {
        // Doubles each apostrophe, so it's becomes it''s inside a quoted literal; null becomes
        // empty text.
        return value==null?"":value.Replace("'","''");
    }

    private static string SqlNumber(string value)
    {
        int n;
        // Same as the list page: " 12 " gives 12, and null or non-numeric input gives the literal
        // NULL.
        return int.TryParse(value==null?"":value.Trim(),out n)?n.ToString():"NULL";
    }
    #endregion
}
