/*
 * Lists production plans in a paged grid for picking and returns the choice to the opener through
 * window.returnValue. The IsSingle query value, kept in the hidden txTemp, sets the mode: "0"
 * gives one radio per row whose click returns at once, and any other value gives checkboxes
 * confirmed by the OK button. Rows come from one of three queries: approved plans (Status 1),
 * plans filtered by sheet number or PNO, or issued plans (Status 4) when chkCend is ticked.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using IXRIRA.WebComponents;
using Microsoft.Web.UI.WebControls;
using System.Xml.Xsl;

///<summary>
///选择生产计划单
///</summary>
public partial class Produce_SelectPdplan : PageBase
{ 
    #region Web 窗体设计器生成的代码
     new protected System.Web.Profile.DefaultProfile Profile 
	{
		get
		{
			return HttpContext.Current.Profile as System.Web.Profile.DefaultProfile;
		}
	}

    new protected HttpApplication ApplicationInstance
	{
		get
		{
			return HttpContext.Current.ApplicationInstance;
		}
	}
    private Database db = new Database();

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
        this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
        this.chkCend.CheckedChanged += new System.EventHandler(this.chkCend_CheckedChanged);
        this.BtnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSerch_Click);
        this.KDataGrid1.ItemDataBound+=new DataGridItemEventHandler(KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

    }
    #endregion

    /// <summary>
    /// Re-runs the query behind the current list with the same precedence as the controls: the
    /// issued filter first, then the search boxes, then the default list. Passing the pager as
    /// sender and null as args stops either handler from resetting to page 1.
    /// </summary>
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        if (chkCend.Checked) this.chkCend_CheckedChanged(sender, EventArgs.Empty);
        else if (txSheetNo.Text != "" || txPNO.Text != "") this.BtnSerch_Click(sender, null);
        else this.PageBind();
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // Any value other than "0", including a missing one, gives checkbox mode.
            this.txTemp.Value = Request.QueryString["IsSingle"];
            KProcPage1.CurrentPageIndex = 1;
            this.PageBind();
        }
    }

    ///<summary>
    ///获取单据号
    ///<summary>
    private string GetSheetID(string SheetID)
    {
                
        string proList = "";
        DataView dv = new DataView();
        // Doubling single quotes keeps the id inside the SQL literal. If no row matches, dv[0]
        // throws, and DateTime.Parse throws on an empty or unparsable time.
        dv.Table = db.SelectDataBase("select * from tProductPlan where SheetID='" + SheetID.Replace("'", "''") + "'").Tables[0];
        string startTime;
        string endTime;
        startTime = DateTime.Parse(dv[0]["StartWorkTime"].ToString()).ToString("yyyy-MM-dd");
        endTime = DateTime.Parse(dv[0]["FinishWorkTime"].ToString()).ToString("yyyy-MM-dd");
        // Builds SheetID|SheetNo|PNO|start|end with both times cut to yyyy-MM-dd, the same layout
        // btnOk_Click returns in single mode.
        proList = dv[0]["SheetID"] + "|" + dv[0]["SheetNo"] + "|" + dv[0]["PNO"] + "|" + startTime + "|" + endTime;
        // The text is JavaScript-string encoded to sit inside the double-quoted literal, then
        // HTML-attribute encoded because the whole script lands in a single-quoted onclick
        // attribute.
        return HttpUtility.HtmlAttributeEncode("window.returnValue=\"" + HttpUtility.JavaScriptStringEncode(proList) + "\";window.close();");

    }

    ///<summary>
    ///绑定控件
    ///<summary>
    private void PageBind()
    {
        int Pages =1;
        // ProcPages takes the base query plus the pager's key, condition, page index and size,
        // returns that page's rows, and reports the page count through Pages for the pager.
        KProcPage1.ConnDs = db.ProcPages("select * from tProductPlan where Status=1", KProcPage1.PrimaryKey, KProcPage1.Condition, KProcPage1.CurrentPageIndex, KProcPage1.PageSize, out Pages);
        KProcPage1.Pages = Pages;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        KProcPage1.BindPager();
    }

    ///<summary>
    ///控件定位
    ///<summary>
    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Cell 1 holds the plan's SheetID and cell 8 its status code; the indexes follow the
        // grid's column order, so moving columns shifts them.
        string SheetID = e.Item.Cells[1].Text;
        string Status = e.Item.Cells[8].Text;
        // Header and footer rows (ItemIndex -1) are skipped, as is any row whose SheetID equals
        // the grid's HideText.
        if ((e.Item.ItemIndex!=-1)&&(SheetID!=this.KDataGrid1.HideText))
        {
            Label lblStatus = (Label)e.Item.FindControl("lblStatus");
            Label lblRadio = (Label)e.Item.FindControl("lblchoice");

            //给显示状态赋值
            switch (Status)
            { 
                case "1":
                    lblStatus.Text = "已审核";
                    lblStatus.ForeColor = Color.Red;
                    break;
                case "2":
                    lblStatus.Text = "已完成";
                    lblStatus.ForeColor = Color.Blue;
                    break;
                case "4":
                    lblStatus.Text = "已下达";
                    lblStatus.ForeColor = Color.SeaGreen;
                    break;
                default:
                    break;
            }

            if (this.txTemp.Value == "0")
            {
                // Each row's onclick script comes from GetSheetID, so single mode runs one
                // database query per bound row.
                lblRadio.Text = "<input type='radio' name='radID' value='" + e.Item.Cells[1].Text + "' onclick='" + GetSheetID(e.Item.Cells[1].Text) + "'>";
            }
            else
            {
                SelectPanel.Visible = true;
                lblRadio.Text = "<input type='checkbox' name='chkID' value='" + e.Item.Cells[1].Text + "'>";
            }
        }
    }

    ///<summary>
    ///选择窗口确定按钮
    ///<summary>
    private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (this.txTemp.Value == "0")
        {
            // With no radio ticked, it shows a prompt and rebinds the default approved-plan list
            // before returning.
            if (Request.Form["radID"]==null)
            {
                //弹出提示框
                Tools.ShowMessage(KPopupWin1,"提示","请选择某个单据！",300,240);
                PageBind();
                return;
            }
            //得到表单的选择记录
            string SheetID= Request.Form["radID"].ToString();
            DataView dv = new DataView();
            dv.Table = db.SelectDataBase("select * from tProductPlan where SheetID='" + SheetID.Replace("'", "''") + "'").Tables[0];
            string startTime;
            string endTime;
            startTime = DateTime.Parse(dv[0]["StartWorkTime"].ToString()).ToString("yyyy-MM-dd");
            endTime = DateTime.Parse(dv[0]["FinishWorkTime"].ToString()).ToString("yyyy-MM-dd");
            SheetID = dv[0]["SheetID"] + "|" + dv[0]["SheetNo"]+ "|"+dv[0]["PNO"]+ "|"+startTime + "|" + endTime;
            Response.Write("<script language='javascript'>var proList='" + HttpUtility.JavaScriptStringEncode(SheetID) + "';window.returnValue=proList;window.close();</script>");  
        }
        else
        { 
            //得到表单的选择记录
            if (Request.Form["chkID"]==null)
            {
                //弹出提示框
                Tools.ShowMessage(KPopupWin1,"提示","请选择某些单据！",300,240);
                return;
            }
            // The checkboxes share the name chkID, so the form value joins every ticked SheetID
            // with commas; ids 3 and 7 come back as "3,7".
            string SheetID= Request.Form["chkID"].ToString();
            Response.Write("<script language='javascript'>var proList='" + HttpUtility.JavaScriptStringEncode(SheetID) + "';window.returnValue=proList;window.close();</script>");
        }
    }

    ///<summary>
    ///查询按钮
    ///<summary>
    private void BtnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string Condition = "";
        
        //按单据编号查询
        if (txSheetNo.Text != "")
        {
            // The first clause has no leading space but still parses, because the base query ends
            // in one. SheetNo A1 with PNO P'2 yields "where Status = 1 and SheetNo = 'A1' and PNO
            // = 'P''2'".
            Condition += "and SheetNo = '" + txSheetNo.Text.Replace("'", "''") + "'";
        }
        if (txPNO.Text != "")
        {
            Condition += " and PNO = '" +txPNO.Text.Replace("'", "''") + "'";
        }
        int Pages = 1;
        // A real click resets to page 1; the pager handler passes null args to keep the page it
        // just set.
        if (e != null) KProcPage1.CurrentPageIndex = 1;
        KProcPage1.ConnDs = db.ProcPages("select * from tProductPlan where Status = 1 "+Condition, KProcPage1.PrimaryKey, KProcPage1.Condition, KProcPage1.CurrentPageIndex, KProcPage1.PageSize, out Pages);
        KProcPage1.Pages = Pages;
        KProcPage1.BindPager();

    }

    private void chkCend_CheckedChanged(object sender, System.EventArgs e)
    {
        // Only a change raised by the checkbox itself resets to page 1; calls from the pager keep
        // the new index.
        if (sender == chkCend) KProcPage1.CurrentPageIndex = 1;
        if (chkCend.Checked)
        {
            int Pages = 1;
            KProcPage1.ConnDs = db.ProcPages("select * from tProductPlan where Status=4", KProcPage1.PrimaryKey, KProcPage1.Condition, KProcPage1.CurrentPageIndex, KProcPage1.PageSize, out Pages);
            KProcPage1.Pages = Pages;
            KProcPage1.ControlToPaginate = "KDataGrid1";
            KProcPage1.BindPager();
        }
        else PageBind();
    }
}
