/*
 * Lists quality check records page by page, filters them and deletes one chosen record. The search
 * handler turns the filter boxes into a WHERE fragment that SelWhere keeps in ViewState. PageBind
 * passes that fragment and KProcPage1's current page to TQualityCheckRecord.GetPages, then binds
 * the pager to KDataGrid1. A row click writes the record number into the hidden txTemp, where the
 * delete handler reads it. A double-click opens the edit dialog and names txTemp2 as the field
 * whose value "1" makes the next postback rebind. Rights under id 21002 are checked in IsPower for
 * display, and again on the server before a delete.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
/// QualityCheck_QualityRecordView 的摘要说明。
/// </summary>

public class QualityCheck_QualityRecordView : PageBase
{
    protected HtmlInputHidden txTemp;
    protected HtmlInputHidden txTemp2;
    protected HtmlImage NewImageButton;
    protected HtmlImage btnEdit;
    protected ImageButton DelImageButton;
    protected Label labSheetName;
    protected TextBox txSheetNo;
    protected TextBox txProNo;
    protected TextBox txpNo;
    protected DropDownList ddlQctype;
    protected DropDownList ddlStatus;
    protected ImageButton searchImageButton;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected IXRIRA.WebComponents.kProcPage KProcPage1;
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected HtmlForm Form1;

	/// <summary>
	/// A new instance is created with the page on every request, so it carries nothing between
	/// postbacks.
	/// </summary>
	private TQualityCheckRecord qcr = new TQualityCheckRecord();
    /// <summary>
    /// Kept in ViewState so the filter survives paging postbacks; reads as "" before any search has
    /// run.
    /// </summary>
    public string SelWhere { get { return ViewState["SelWhere"] as string ?? ""; } set { ViewState["SelWhere"] = value; } }
    #region Web 窗体设计器生成的代码
    /// <summary>
    /// Hides the base Profile; the cast throws InvalidCastException if the configured profile is
    /// not a DefaultProfile.
    /// </summary>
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
        this.DelImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.DelImageButton_Click);
        this.searchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.searchImageButton_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
    }

	#endregion
    /// <summary>
    /// This affects only the browser. A missing right gives the button an onclick script that
    /// alerts and returns false, which stops the click there. Delete is checked again on the server
    /// in DelImageButton_Click.
    /// </summary>
    private void IsPower()
    {
        //在这里设计权限
        if (!TGlobal.HaveRight(this.Page, 21002, "Q", ""))
        {
            searchImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;"); //禁用查询按钮
        }
        if (!TGlobal.HaveRight(this.Page, 21002, "A", ""))
        {
            NewImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;"); //禁用新增按钮
        }
        if (!TGlobal.HaveRight(this.Page, 21002, "M", ""))
        {
            btnEdit.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;"); //禁用修改按钮
        }
        if (!TGlobal.HaveRight(this.Page, 21002, "D", ""))
        {
            DelImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;"); //禁用删除按钮
        }
    }
    private void Page_Load(object sender, System.EventArgs e)
	{
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_QualityRecord;
            KProcPage1.CurrentPageIndex = 1;
            PageBind();
            DelImageButton.Attributes.Add("onClick", "return confirm('确定要删除吗？')");
            // Runs after the confirm script is added, so that without the delete right its onclick
            // replaces the confirm; attribute keys ignore case, so onClick and onclick are the
            // same entry.
            IsPower();
        }
        else
        {
            // txTemp2 is the field that the double-click dialog is told to report to. "1" means
            // rebind once, and clearing it keeps later postbacks from rebinding again.
            if (txTemp2.Value == "1")
            {
                PageBind();
                txTemp2.Value = ""; //重置标记变量
            }
        }
	}

    #region KDataGrid1_ItemDataBound
    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string hideText = e.Item.Cells[0].Text;
        string num = e.Item.Cells[1].Text;
        string checkMark = e.Item.Cells[10].Text;
        // ItemIndex is -1 for header and footer rows, and DataGrid renders an empty cell as
        // &nbsp;, so rows without a hidden key get no scripts. Any value in cell 10 other than "1"
        // leaves the label with its own text.
        if (e.Item.ItemIndex != -1 && hideText != "&nbsp;")
        {
            Label LabStatus = ((Label)e.Item.FindControl("lblCheck"));
            if (checkMark == "1")
            {
                LabStatus.Text = "已审核";
            }
            // A single click stores the number for the delete button; a double-click opens
            // QualityRecordEdit.aspx with that number in an 850x600 modal.
            e.Item.Attributes.Add("onClick", "document.all.txTemp.value='" + num + "';OnGridFoucsClick(this);");
            e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../QualityCheck/QualityRecordEdit.aspx?num=" + num + "',850,600,'txTemp2');");
        }

    }
    #endregion

    #region KProcPage1_PageIndexChanged
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        // Only the page index changes; SelWhere keeps the active filter.
        this.KProcPage1.CurrentPageIndex = e.NewPageIndex;
        this.PageBind();
    }
    /// <summary>
    /// Called by first load, paging, search and delete. GetPages sets pages through the out
    /// parameter, which starts at 1. The bound data set is also stored in the type-level member
    /// TBuyApply.Dsprint.
    /// </summary>
    private void PageBind()
    {
        int pages = 1;
        KProcPage1.ConnDs = qcr.GetPages(SelWhere, KProcPage1.CurrentPageIndex, out pages);

        KProcPage1.Pages = pages;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        KProcPage1.BindPager();
        TBuyApply.Dsprint = KProcPage1.ConnDs;
    }
    #endregion

    #region searchImageButton_Click
    private void searchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string where = "";
        // Each filled box adds one clause with its single quotes doubled. For example, txProNo A'1
        // gives AND ProductNo = 'A''1'. The drop-downs add nothing when their all-items entry is
        // selected.
        if (txSheetNo.Text != "")
        {
            where = where + "AND SheetNo LIKE '" + txSheetNo.Text.Replace("'", "''") + "%'";
        }
        if (this.txProNo.Text != "")
        {
            where = where + "AND ProductNo = '" + txProNo.Text.Replace("'", "''") + "'";
        }
        if (this.txpNo.Text != "")
        {
            where = where + "AND pNo = '" + txpNo.Text.Replace("'", "''") + "'";
        }
        if (ddlQctype.SelectedValue != "所有类型")
        {
            where = where + "AND QCType = '" + ddlQctype.SelectedValue.Replace("'", "''") + "'";
        }
        if (ddlStatus.SelectedValue != "所有的")
        {
            // Any status other than the all-items entry and 已审核 maps to AlreadyCheck = 0.
            if (ddlStatus.SelectedValue == "已审核")
            {
                where = where + "AND AlreadyCheck = 1";
            }
            else
            {
                where = where + "AND AlreadyCheck = 0";
            }
        }
        SelWhere = where;
        // Starts the new filter at its first page.
        KProcPage1.CurrentPageIndex = 1;
        PageBind();
    }
    #endregion

    //删除按钮
    private void DelImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Repeats the rights check on the server, because the onclick alert only acts in the
        // browser. Every exit path below rebinds the grid before returning.
        if (!TGlobal.HaveRight(this.Page, 21002, "D", ""))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 300, 240);
            PageBind();
            return;
        }
        if (this.txTemp.Value == "")
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 300, 240);
            PageBind();
            return;
        }
        try
        {
            // Checked first, so a reviewed record is never passed to DelSheet.
            if (qcr.IsChecked(this.txTemp.Value))
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "该单据已审核，不能删除！", 300, 240);
                PageBind();
                return;
            }
            else
            {
                this.qcr.DelSheet(this.txTemp.Value);
                PageBind();
            }
        }
        catch
        {

            // Any exception from IsChecked, DelSheet or the rebind lands here and is reported with
            // the select-a-record message.
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 300, 240);
            PageBind();
        }
    }

	
}
