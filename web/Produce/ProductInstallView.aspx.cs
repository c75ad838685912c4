/*
 * Lists product-install sheets a page at a time, with search, delete and a double-click edit
 * dialog. The search filter is kept in the session through SelWhere. PageBind reads that filter
 * each time it fetches the current page, then copies the page into the static
 * TProductInstall.Dsprint. A row click puts the sheet ID into inputTemp, which tbDel_Click deletes
 * after checking the delete right again on the server.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

public partial class Produce_ProductInstallView : PageBase
{
    /// <summary>
    /// Stored in the session, so each user keeps a separate filter even though the property is
    /// static; a missing value reads as an empty filter.
    /// </summary>
    public static string SelWhere
    {
        get { return (HttpContext.Current.Session["Produce_ProductInstallView.SelWhere"] as string) ?? ""; }
        set { HttpContext.Current.Session["Produce_ProductInstallView.SelWhere"] = value; }
    }
    TProductInstall pi = new TProductInstall();

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_ProductInstall;
            KProcPage1.CurrentPageIndex = 1;
            PageBind();
            tbDel.Attributes.Add("onclick", "return confirm('你确定要删除此单据吗？');");
            // Runs after the confirm is attached, so that without the delete right, Add replaces
            // the confirm with the denial alert.
            IsPower();

        }
        else
        {
            // txDbClick is the field named to OnGridFoucsDbClick in each row; when it holds "1",
            // the list is rebound and the flag cleared so the next postback does not rebind again.
            if (txDbClick.Value == "1")
            {
                PageBind();
                txDbClick.Value = "";
            }
          
        }
    }

    private void IsPower()
    {
        if (!TGlobal.HaveRight(this.Page, 22009, "Q", ""))
            tbSerch.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        if (!TGlobal.HaveRight(this.Page, 22009, "A", ""))
            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        if (!TGlobal.HaveRight(this.Page, 22009, "M", ""))
            btnEdit.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        if (!TGlobal.HaveRight(this.Page, 22009, "D", ""))
            tbDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
    }
    private void PageBind()
    {
        int RecordCount = 1;
        // GetPages fills RecordCount through ref, and that value is then given to
        // KProcPage1.Pages.
        KProcPage1.ConnDs = pi.GetPages(SelWhere, KProcPage1.CurrentPageIndex, ref RecordCount);

        TProductInstall.Dsprint = KProcPage1.ConnDs;


        KProcPage1.Pages = RecordCount;

        KProcPage1.ControlToPaginate = "KDataGrid1";
        KDataGrid1.TotalField = "number";
        KProcPage1.BindPager();

    }

    protected void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        PageBind();
    }
    private void tbSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strWhere = "";

        if (productNametb.Text != "")
        {
            // Each fragment begins with " and "; the name matches by prefix and quotes are
            // doubled, so ab'c gives productName LIKE 'ab''c%'.
            strWhere = " and productName LIKE  '" + productNametb.Text.Replace("'", "''") + "%'";
        }
        if (productNotb.Text != "")
        {
            strWhere += " and productNo = '" + productNotb.Text.Replace("'", "''") + "'";
        }
        SelWhere = strWhere;
        // A new filter restarts at page 1.
        KProcPage1.CurrentPageIndex = 1;
        PageBind();

    }

    protected void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string rowIndex = e.Item.Cells[0].Text;

        if (e.Item.ItemIndex != -1 && rowIndex != KDataGrid1.HideText)
        {
            string InsID = e.Item.Cells[1].Text;
            // InsID is written into the script without quotes, so the browser evaluates it as a
            // JavaScript expression, which is a number for numeric IDs.
            e.Item.Attributes.Add("onClick", "document.all.inputTemp.value=" + InsID + ";OnGridFoucsClick(this);");
            e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/ProductInstallEdit.aspx?InsID=" + InsID + "',800,530,'txDbClick');");
        }
    }


    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.tbDel.Click += new System.Web.UI.ImageClickEventHandler(this.tbDel_Click);
        this.tbSerch.Click += new System.Web.UI.ImageClickEventHandler(this.tbSerch_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

    }
    #endregion

    private void tbDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The right is checked again here because IsPower's alert only stops the click in the
        // browser.
        if (!TGlobal.HaveRight(this.Page, 22009, "D", ""))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 340, 180);
            PageBind();
            return;
        }
        if (inputTemp.Value == "")
        {
            Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 340, 180);
            PageBind();
            return;
        }

        // Every path rebinds the list, and any exception from DelSheet shows the same message as
        // an empty selection.
        try
        {
            pi.DelSheet(inputTemp.Value);
            PageBind();
        }
        catch
        {
            Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 340, 180);
            PageBind();
            return;
        }
    }
}
