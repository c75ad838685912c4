/*
 * Lists work-preface rows from tWorkPreface in a grid, 15 per page, and sends the ticked rows back
 * to the opening window. KProcPage1 holds the current page index: every handler sets it, then asks
 * db.ProcPages for that page and rebinds the pager. A page change reruns the search whenever
 * either filter box has text, so the filters carry across pages. The OK button writes the ticked
 * chkID values into window.returnValue and closes the window.
 */
#region
using System;

using System.Data;
using System.Data.OleDb;
using BusinessClass;
using ZDClass;

#endregion

public partial class Produce_SelectWorkPreface : PageBase
{
    #region 内部变量
    Database db = new Database();

    #endregion

    #region 页面通用属性

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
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
    #endregion

    #region 事件处理程序
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器
    /// 修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.OkImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.OkImageButton_Click);
        this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

    }

    /// <summary>
    /// Marks each data row so that clicking it calls OnGridFoucsClick.
    /// </summary>
    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        string value = e.Item.Cells[0].Text;
        // Header and footer items have ItemIndex -1, and rows whose first cell equals HideText are
        // left without a handler.
        if (e.Item.ItemIndex != -1 && value != KDataGrid1.HideText)
        {
            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");
        }
    }

    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        if (txPrefaceNO.Text != "" || txPrefaceName.Text != "")
            SearchImageButton_Click(sender, null);
        else
            PageBind();
    }

    private void OkImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        
        // Browsers post no chkID field when no box is ticked. When several are ticked, the values
        // arrive joined by commas, such as "12,15".
        if (Request.Form["chkID"] == null)
        {
            Tools.ShowMessage(KPopupWin1, "提示", "请选择质检标准！", 300, 240);
            return;
        }

        //获取选中的记录
        string selectID = Request.Form["chkID"].ToString();

        Response.Write("<script language='javascript'>var proList='" + JsEncode(selectID) + "';window.returnValue=proList;window.close();</script>");
    }

    private static string JsEncode(string s)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in s)
        {
            if (char.IsLetterOrDigit(c) || c == ',' || c == ' ')
                sb.Append(c);
            else
                sb.Append("\\u" + ((int)c).ToString("x4"));
        }
        return sb.ToString();
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            KProcPage1.CurrentPageIndex = 1;
            PageBind();
        }


    }
    private void PageBind()
    {
        int records = 1;
        // The records count is passed by ref, and the value that comes back sets the pager's
        // Pages.
        KProcPage1.ConnDs = db.ProcPages(@"SELECT WorkID,WorkNo,WorkName,WorkCenter,LineupTime,PreparTime,WaitTime,ProcessTime,Conveyancetime,Keywork,Memo FROM tWorkPreface", "WorkID", "", KProcPage1.CurrentPageIndex, 15, ref records);
        KProcPage1.Pages = records;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        KProcPage1.BindPager();
    }
    private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {

        string wheres = "";
        if (txPrefaceNO.Text != "")
        {
            // This line assigns and the next one appends, so the number filter must come first.
            // Doubling quotes turns A'B into LIKE 'A''B%', a prefix match.
            wheres =" AND WorkNo LIKE '" + txPrefaceNO.Text.Replace("'", "''") + "%'";
        }
        if (txPrefaceName.Text != "")
        {
            wheres += " AND WorkName LIKE '" + txPrefaceName.Text.Replace("'", "''") + "%'";
        }
        // Paging calls this handler with null args, which keeps the chosen page. A real click
        // starts again at page 1.
        if (e != null) KProcPage1.CurrentPageIndex = 1;
        int records = 1;
        // WorkID<>0 gives the query a base condition, so each filter can begin with AND.
        KProcPage1.ConnDs = db.ProcPages(@"SELECT * FROM tWorkPreface WHERE WorkID<>0 " + wheres + "", "WorkID", "", KProcPage1.CurrentPageIndex, 15, ref records);
        KProcPage1.Pages = records;
        KProcPage1.BindPager();

    }
    #endregion


}
