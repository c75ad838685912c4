/*
 * Lists purchase requests a page at a time in a grid, filters them by sheet number, apply date and
 * status, and deletes the selected one. PageBind fetches the current page through TBuyApply. It
 * uses the filter string that tbSerch_Click saved in ViewState, or no filter when none is saved,
 * then hands the rows to the pager and also stores them in TBuyApply.Dsprint. Each grid row
 * carries client script that writes its SheetID into InputTemp, which tbDel_Click reads on
 * postback. A double click opens the edit page in a modal window, and the page rebinds whenever
 * txDbClick comes back as 1.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using Com.Beldador.Storage;
/// <summary>
///购货申请
///</summary> 
public partial class Produce_BuyApplyView : PageBase
{
    /// <summary>
    /// A single TBuyApply instance per request serves paging, the checked-status test and deletion.
    /// </summary>
    TBuyApply BA = new TBuyApply();

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_BuyApply;
            //设置页号初始序号
            KProcPage1.CurrentPageIndex = 1;
            //绑定

            
            PageBind();
        // IsPower runs after this line, and Attributes.Add replaces an existing key, so a user
        // without the delete right gets IsPower's alert in place of this confirm.
        btnDel.Attributes.Add("onclick", "return confirm('你确定要删除此单据吗？');");
            IsPower();
            
        }
        //绑定
        if (txDbClick.Value == "1")
        {
            // The modal edit window is handed the name txDbClick. Rebinding here picks up its
            // changes, and clearing the field keeps the next postback from rebinding again for the
            // same edit.
            PageBind();
            txDbClick.Value = "";
        }
    }

    # region Web 窗体设计器生成的代码

    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN：该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
       
        this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.tbDel_Click); 
        this.tbSerch.Click += new System.Web.UI.ImageClickEventHandler(this.tbSerch_Click); 
        
    }

    #endregion

    //绑定
    private void PageBind()
    {
        // The out parameter always overwrites this starting value.
        Int32 iPageCount = 1;
        //绑定DataGrid
        if (ViewState["SelWhere"] != null)
            KProcPage1.ConnDs = BA.GetSerchPages((string)ViewState["SelWhere"], KProcPage1.CurrentPageIndex, out iPageCount);
        else
            KProcPage1.ConnDs = BA.GetPages(KProcPage1.CurrentPageIndex, out iPageCount);
        // Dsprint is set through the TBuyApply type rather than the instance, so it holds the last
        // page bound at type level.
        TBuyApply.Dsprint = KProcPage1.ConnDs;
        KProcPage1.Pages = iPageCount;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        KDataGrid1.TotalField = "TotalMoney";
        // BindPager comes last, after the data, page count, target grid and total column are all
        // set.
        KProcPage1.BindPager();
    }
    //页大小、页数变化
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        //页号改为所选的新页号
        KProcPage1.CurrentPageIndex = e.NewPageIndex;

        //绑定DataGrid
        PageBind();
    }

    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Grid columns are read by position: 0 is compared with HideText, 1 holds the sheet ID and
        // 11 the status, so reordering columns changes these reads.
        String hideText = e.Item.Cells[0].Text;
        String SheetID = e.Item.Cells[1].Text;
        String Status = e.Item.Cells[11].Text;
        // Header and footer items have ItemIndex -1, and rows whose first cell equals
        // KDataGrid1.HideText also get no status text or click script.
        if (e.Item.ItemIndex != -1 && hideText != KDataGrid1.HideText)//判断解决分页点击记录出错
        {
            Label lblStatus = (Label)e.Item.FindControl("lblStatus");
            // Status "1" shows 已审核 and "2" shows 已质检; any other value leaves lblStatus as the
            // template set it.
            switch (Status)
            {
                case "1":
                    lblStatus.Text = "已审核";
                    break;
                case "2":
                    lblStatus.Text = "已质检";
                    break;
                default:
                    break;
            }

            // The clicked row's sheet ID goes into InputTemp, so a later delete postback knows
            // which sheet to remove.
            e.Item.Attributes.Add("onClick", "document.all.InputTemp.value='" + SheetID + "';OnGridFoucsClick(this);");
            // A double click opens BuyApplyEdit for this SheetID in an 850 by 535 modal window and
            // passes the field name txDbClick to the client script.
            e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/BuyApplyEdit.aspx?SheetID=" + SheetID + "',850,535,'txDbClick');");
        }
    }

    private void IsPower()
    {
        // Each right letter missing under code 22008 (Q, A, M, D) replaces the matching button's
        // click with an alert that returns false, so the browser does not post back.
        if (!TGlobal.HaveRight(this.Page, 22008, "Q", ""))
        {
            tbSerch.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }

        if (!TGlobal.HaveRight(this.Page, 22008, "A", ""))
        {
            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }

        if (!TGlobal.HaveRight(this.Page, 22008, "M", ""))
        {
            btnEdit.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 22008, "D", ""))
        {
            btnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }

    private void tbDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
            // The delete right is tested on the server too, not only through IsPower's client
            // script. Every exit from this handler rebinds the grid.
            if (!TGlobal.HaveRight(this.Page, 22008, "D", ""))
            {
                Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 330, 220);
                PageBind();
                return;
            }

            // An empty InputTemp means no row was clicked since the page loaded.
            if (InputTemp.Value == "")
            {
                Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 330, 220);
                PageBind();
                return;
            }
            try
            {
                // A sheet for which IsCheck returns true is refused, and only an unchecked sheet
                // reaches DelSheet.
                if (BA.IsCheck(InputTemp.Value))
                {
                    Tools.ShowMessage(KPopupWin1, "提示", "此单据已审核，不能删除！", 330, 220);
                    PageBind();
                }
                else
                {
                    BA.DelSheet(InputTemp.Value );
                    PageBind();
                }
            }
            catch
            {
                Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 330, 220);
                PageBind();
            }
        
    }

    private void tbSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Each clause begins with AND and single quotes are doubled. For example, sheet number B01
        // with status 已审核 gives "AND SheetNo LIKE'B01%'AND  Status= 1".
        string strWhere = "";
        if (txSheetNo.Text != "")
        {
            strWhere = strWhere + "AND SheetNo LIKE'" + txSheetNo.Text.Replace("'", "''") + "%'";
        }
        if (txDate.Text != "")
        {
            strWhere = strWhere + "AND ApplyTime = '" + txDate.Text.Replace("'", "''") + "'";
        }
        // 所有的 adds no status clause, 已审核 adds Status 1, and any other choice adds Status 0.
        if (ddlStatus.SelectedValue != "所有的")
        {
            if (ddlStatus.SelectedValue == "已审核")
            {
                strWhere += "AND  Status= 1";
            }
            else
            {
                strWhere += "AND Status = 0";
            }
        }
        // The filter is saved in ViewState so that PageBind reuses it for paging and for rebinds
        // after an edit.
        ViewState["SelWhere"] = strWhere;
        Int32 iPageCount = 1;
        //绑定DataGrid
        KProcPage1.CurrentPageIndex = 1;
        // This repeats PageBind's filtered branch after forcing page 1, since the new filter may
        // return fewer pages.
        KProcPage1.ConnDs = BA.GetSerchPages(strWhere, KProcPage1.CurrentPageIndex, out iPageCount);
        TBuyApply.Dsprint = KProcPage1.ConnDs;
        KProcPage1.Pages = iPageCount;
        KDataGrid1.TotalField = "TotalMoney";
        KProcPage1.BindPager();
    }
}
