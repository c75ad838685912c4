/*
 * Lists sheets page by page in KDataGrid1, filtered by a condition string kept in session so the
 * filter survives postbacks and paging. PageBind is the one path to the data: it asks BA for the
 * current page using SelWhere, shares the result on TGetMaterial.Dsprint, and rebinds the pager
 * that drives the grid. Searching rebuilds SelWhere and restarts at page 1. Deleting checks the
 * selection in txTemp, the right and the sheet's checked flag, in that order. Each row's client
 * script writes its ID into txTemp on click and opens the edit dialog on double-click, naming
 * txDbClick, whose value "1" makes the next Page_Load rebind.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using Com.Beldador.Storage;

public partial class Produce_GetMaterialView : PageBase
{
    /// <summary>
    /// Held per user session under a fixed key, so each user keeps their own filter across
    /// requests; returns an empty string when nothing is stored yet, such as before the first
    /// search.
    /// </summary>
    public static string SelWhere
    {
        get
        {
            object v = HttpContext.Current.Session["Produce_GetMaterialView_SelWhere"];
            return v == null ? "" : (string)v;
        }
        set { HttpContext.Current.Session["Produce_GetMaterialView_SelWhere"] = value; }
    }
    /// <summary>
    /// Created with each page instance, so it is new on every request.
    /// </summary>
    private TGetMaterial BA = new TGetMaterial();

    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        DelImageButton.Click += new System.Web.UI.ImageClickEventHandler(DelImageButton_Click);
        SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(SearchImageButton_Click);
        KDataGrid1.ItemDataBound += new DataGridItemEventHandler(KDataGrid1_ItemDataBound);
        KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(KProcPage1_PageIndexChanged);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_GetMaterial;

            KProcPage1.CurrentPageIndex = 1;
            PageBind();

            // Added before IsPower so that, when the delete right is missing, IsPower's Add on the
            // same key replaces this confirmation with the denial alert.
            DelImageButton.Attributes.Add("onclick", "return confirm('你确定要删除此单据吗？');");
            
            //检查权限
            IsPower();
        }
        // Checked on every request, postbacks included; clearing it afterwards limits each "1"
        // signal to one rebind.
        if (txDbClick.Value == "1")
        {
            PageBind();
            txDbClick.Value = "";
        }
    }

    /// <summary>
    /// Rights are enforced here only on the client, by making each button's onclick return false;
    /// the delete handler repeats its check on the server.
    /// </summary>
    private void IsPower()
    {
        if (!TGlobal.HaveRight(this.Page, 22005, "Q", ""))//查询22005
        {
            SearchImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 22005, "A", ""))//新增22005
        {
            NewImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page,22005, "M", ""))//修改22005
        {
            btnEdit.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 22005, "D", ""))//删除22005
        {
            DelImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }
    private void PageBind()
    {
        int count = 1;
        // count is passed by ref so GetPages can return the number of pages alongside the rows for
        // the current page.
        KProcPage1.ConnDs = BA.GetPages(SelWhere, KProcPage1.CurrentPageIndex, ref count);
        // Dsprint is reached through the type name, so it is a static member shared by every
        // request in the application.
        TGetMaterial.Dsprint = KProcPage1.ConnDs;
        KProcPage1.Pages = count;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        KDataGrid1.TotalField = "AllMoney";
        KProcPage1.BindPager();
    }
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        // Stores the new index before rebinding, because PageBind reads CurrentPageIndex.
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        PageBind();
    }
    private void DelImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // txTemp holds the ID written by the row click script, so it is empty until a row has been
        // clicked.
        if (txTemp.Value == "")
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 300, 240);
            PageBind();
            return;
        }
        if (!TGlobal.HaveRight(this.Page, 22005, "D", ""))//删除22005
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 300, 240);
            PageBind();
            return;
        }
        // Every path ends in PageBind so the grid is redrawn; any exception from the check or the
        // delete shows the same message as an empty selection.
        try
        {
            if (BA.IsCheck(txTemp.Value))
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "此单据已审核，不能删除！", 300, 240);
                PageBind();
            }
            else
            {
                BA.DelSheet(txTemp.Value);
                PageBind();
            }
        }
        catch
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 300, 240);
            PageBind();
        }
    }

    private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)//查询按钮查询所有条件的记录
    {
        // Each fragment starts with "AND" and quotes in user text are doubled, so typing A1 in
        // number alone yields "AND BillNO  LIKE 'A1%'".
        string strWhere = "";
        if (number.Text != "")
        {
            strWhere = strWhere + "AND BillNO  LIKE '" + number.Text.Replace("'", "''") + "%'";//工票编号，有则查询输入符合的记录
        }
        if (txpNo.Text != "")
        {
            strWhere = strWhere + "AND pNo  = '" + txpNo.Text.Replace("'", "''") + "'";//产品编号，有则查询输入符合的记录
        }
        // The class filter is added only when the class name box is filled and the hidden ID
        // parses as an integer.
        if (txClassName.Text != "")
        {
            int classId;
            if (int.TryParse(txClassID.Value, out classId))
            {
                strWhere = strWhere + "AND ClassID  = " + classId;//所属类别，有则查询输入符合的记录
            }
        }
        if (ddlOutType.SelectedValue != "全部")
        {
            // Index 2 maps to 1; any other choice except the all option maps to 0.
            if (ddlOutType.SelectedIndex == 2)//领料出库情况
            {
                strWhere += "AND  TakeOutType = 1";
            }
            else
            {
                strWhere += "AND TakeOutType = 0";
            }
        }
        if (ddlStatus.SelectedValue != "所有的")//审核情况
        {
            if (ddlStatus.SelectedIndex == 2)
            {
                strWhere += "AND  Status= 1";
            }
            else
            {
                strWhere += "AND Status = 0";
            }
        }
        SelWhere = strWhere;
        // Restarts at page 1 because the new filter may yield fewer pages than the current index.
        KProcPage1.CurrentPageIndex = 1;
        PageBind();
    }

    /// <summary>
    /// Cell positions 0, 1, 9 and 10 are fixed; header and footer rows have ItemIndex -1 and are
    /// skipped, as are rows whose bill cell equals the grid's HideText.
    /// </summary>
    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string BillNumber = e.Item.Cells[0].Text;//获取工票号
        string sqlID = e.Item.Cells[1].Text;//获取ID
        string TakeOutType = e.Item.Cells[9].Text;//领料类型
        string strStats = e.Item.Cells[10].Text;//审核情况
        
        if (e.Item.ItemIndex != -1 && BillNumber != KDataGrid1.HideText)
        {
            Label lblstatus = (Label)e.Item.FindControl("lblStatus");//找到状态控件
            // Only "1" sets the label; other values leave it as the template rendered it.
            if (strStats == "1")//审核记录
            {
                lblstatus.Text = "已审核";
            }
            Label lblTakeout = (Label)e.Item.FindControl("lblTakeout");//领料出库情况
            // Values other than "0" and "1" leave the label unchanged; "1" is also shown in red.
            switch (TakeOutType)
            {
                case "0":
                    lblTakeout.Text = "领料出库";
                    break;
                case "1":
                    lblTakeout.Text = "原料超领";
                    lblTakeout.ForeColor = Color.Red;
                    break;
            }
            // sqlID is placed into the script unquoted.
            e.Item.Attributes.Add("onClick", "document.all.txTemp.value=" + sqlID + ";OnGridFoucsClick(this);");
            //双击进入修改界面
            e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/GetMaterialEdit.aspx?SheetID=" + sqlID + "',850,520,'txDbClick');");
        }
    }
}
