/*
 * Lists work procedure records in pages through KProcPage1 and KDataGrid1, with search, delete and
 * a modal edit window. Clicking a row writes its ID into the hidden txTemp, which delete reads. A
 * double click opens the edit page with that ID and names txTemp2; when the page later finds
 * txTemp2 set to "1", it rebinds. A search filter is kept in ViewState so paging keeps it, while
 * PageBind always loads the unfiltered list.
 */
using System;
using IXRIRA.WebComponents;
using ZDClass;
public partial class Produce_PdWorkPreface : PageBase
{
    Com.Beldador.Storage.TPdWorkPreface pwp = new Com.Beldador.Storage.TPdWorkPreface();

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.DelImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.DelImageButton_Click);
        this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
    }
    #endregion

    private void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            labSheetName.Text=Com.Beldador.Storage.TGlobal.Name_PdWorkPreface;
            KProcPage1.CurrentPageIndex = 1;
            PageBind();
            DelImageButton.Attributes.Add("onclick", "return confirm('你确定要删除该项记录吗？');");
            IsPower();
        }
        else
        {
            // This value is set by the edit window. It is cleared after the list reloads, so the
            // next postback does not reload again.
            if (txTemp2.Value == "1")
            {
                PageBind();
                txTemp2.Value = "";
            }
        }
    }
    /// <summary>
    /// Right code 22012: Q, A, M and D gate search, new, edit and delete. A missing right turns
    /// that button's click into an alert in the browser.
    /// </summary>
    private void IsPower()
    {
        if (!Com.Beldador.Storage.TGlobal.HaveRight(Page, 22012, "Q", ""))
        {
            SearchImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!Com.Beldador.Storage.TGlobal.HaveRight(Page, 22012, "A", ""))
        {
            NewImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!Com.Beldador.Storage.TGlobal.HaveRight(Page, 22012, "M", ""))
        {
            btnEdit.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!Com.Beldador.Storage.TGlobal.HaveRight(Page, 22012, "D", ""))
        {
            DelImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }
    private void DelImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The delete right is checked again on the server.
        if (!Com.Beldador.Storage.TGlobal.HaveRight(Page, 22012, "D", ""))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 300, 240);
            return;
        }
        if (this.txTemp.Value == "" || this.txTemp.Value == null)
        {
            Tools.ShowMessage(KPopupWin1, "提示", "请选择工序！", 300, 240);
            return;
        }
        try
        {
            // Any result of 0 or more refreshes the list. An exception is reported as a delete
            // error, such as a procedure still in use.
            if (pwp.DelSheet(this.txTemp.Value) >= 0)
            {
                PageBind();
            }
        }
        catch (Exception)
        {
            Tools.ShowMessage(KPopupWin1, "提示", "删除数据出错，可能此工序已在使用！", 300, 240);
        }
    }
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        // After a search, the next page comes from the stored filter, and GetSerchPages also
        // returns the page count.
        if (ViewState["strWhere"] != null)
        {
            int _pages=1;
            KProcPage1.ConnDs = pwp.GetSerchPages((string)ViewState["strWhere"],KProcPage1.CurrentPageIndex, out _pages);
            KProcPage1.Pages=_pages;
            KProcPage1.BindPager();
            return;
        }
        PageBind();
    }
    private void PageBind() 
    {
        int _pages=1;
        KProcPage1.ConnDs = pwp.GetPages(KProcPage1.CurrentPageIndex, out _pages);
        KProcPage1.Pages=_pages;
        KProcPage1.ControlToPaginate="KDataGrid1";
        KProcPage1.BindPager();
    }
    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        string hideText = e.Item.Cells[0].Text;
        string ID = e.Item.Cells[1].Text;
        string status = e.Item.Cells[10].Text;
        if (e.Item.ItemIndex != -1 && hideText != this.KDataGrid1.HideText)
        {
            // A row click stores the ID from cell 1 in txTemp for delete; a double click opens the
            // edit page for that ID.
            e.Item.Attributes.Add("onClick", "document.all.txTemp.value='" + ID + "';OnGridFoucsClick(this);");
            e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdWorkPrefaceEdit.aspx?num=" + ID + "',650,390,'txTemp2');");
        }
    }
    private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strWhere="";
        if (this.txPrefaceNO.Text !="")
        {
            // Each filled field adds a prefix LIKE clause with single quotes doubled: WorkNo input
            // A'B gives " AND WorkNo LIKE 'A''B%'".
            strWhere=" AND WorkNo LIKE '"+this.txPrefaceNO.Text.Replace("'", "''")+"%'";
        }
        if (this.txPrefaceName.Text!="")
        {
            strWhere+=" AND WorkName LIKE '"+this.txPrefaceName.Text.Replace("'", "''")+"%'";
        }
        int _pages=1;
        // The filter is saved and paging restarts at page 1.
        ViewState["strWhere"] = strWhere;
        KProcPage1.CurrentPageIndex = 1;
        KProcPage1.ConnDs = pwp.GetSerchPages(strWhere,KProcPage1.CurrentPageIndex, out _pages);
        KProcPage1.Pages=_pages;
        KProcPage1.BindPager();
    }
}
