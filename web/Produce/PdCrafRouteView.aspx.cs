/*
 * Lists craft routes a page at a time, filters them by route number, name prefix and product
 * number, and deletes the selected route. The filter lives in session state through the static
 * SelWhere property, so PageBind always passes it to TPdCrafRoute.GetPages and it survives
 * postbacks within the session. PageBind also stores the bound rows in TPdCrafRoute.Dsprint, which
 * the print page binds. Rows write the clicked SheetID into inputTemp for btnDel_Click and open
 * the edit page on double click.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ZDClass;
using Com.Beldador.Storage;

public partial class Produce_PdCrafRouteView : PageBase
{
    Com.Beldador.Storage.TPdCrafRoute pr = new Com.Beldador.Storage.TPdCrafRoute();
    
    public static String SelWhere
    {
        // The property is static but reads the current request's session, so each user session has
        // its own filter; a missing or non-string value reads as "".
        get { return (HttpContext.Current.Session["PdCrafRouteView_SelWhere"] as String) ?? ""; }
        set { HttpContext.Current.Session["PdCrafRouteView_SelWhere"] = value; }
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_PdCrafRoute;
            //设置页号初始序号
            KProcPage1.CurrentPageIndex = 1;
            //绑定
            PageBind();
            //绑定 OnClientClick="return confirm('你确定要删除此单据吗？');" --删除时的提示
            btnDel.Attributes.Add("onclick", "return confirm('你确定要删除此单据吗？');");
            IsPower();
        }
        else
        {
            // The txDbClick refresh is checked only on postbacks; a first load has already bound.
            if (txDbClick.Value == "1")
            {
                PageBind();
                txDbClick.Value = "";
            }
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
        this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
        this.btnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSerch_Click);
        this.KProcPage1.PageIndexChanged +=new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(KProcPage1_PageIndexChanged);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound_1);
    }

    #endregion

    private void PageBind()
    {
        Int32 iPageCount = 1;

        //绑定DataGrid
        KProcPage1.ConnDs = pr.GetPages(SelWhere, KProcPage1.CurrentPageIndex, ref iPageCount);
        // PdCrafRouteViewPrint binds this same type-level Dsprint, so printing shows the page last
        // bound here.
        TPdCrafRoute.Dsprint = KProcPage1.ConnDs;
        KProcPage1.Pages = iPageCount;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        
        // The grid's total field is ToFee; the print page sets the same column.
        KDataGrid1.TotalField = "ToFee";
        
        KProcPage1.BindPager();
    }

    //权限设置
    private void IsPower()
    {
        // Rights are checked under code 22003. A missing right turns the button's click into an
        // alert that returns false.
        if (!TGlobal.HaveRight(this.Page, 22003, "Q", ""))//查询
        {
            btnSerch.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 22003, "A", ""))//增加
        {
            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 22003, "M", ""))//修改
        {
            btnEdit.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 22003, "D", ""))//删除
        {
            btnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        //页号改为所选的新页号
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        //从新绑定
        PageBind();
    }

    //DataGrid双击事件
    private void KDataGrid1_ItemDataBound_1(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        String hideText = e.Item.Cells[0].Text;
        String SheetID = e.Item.Cells[1].Text;
        if (e.Item.ItemIndex != -1 && hideText != KDataGrid1.HideText)//判断解决分页点击记录出错
        {
            // Clicking a row copies its SheetID into inputTemp for the delete postback.
            e.Item.Attributes.Add("onClick", "document.all.inputTemp.value=" + SheetID + ";OnGridFoucsClick(this);");
            e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdCrafRouteEdit.aspx?SheetID=" + SheetID + "',850,530,'txDbClick');");
        }
    }

    //删除单据
    private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The delete right is checked again on the server before anything is removed, and each
        // branch rebinds the grid afterwards.
        if (!TGlobal.HaveRight(this.Page, 22003, "D", ""))//删除
        {
            Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 350, 150);
            PageBind();
            return;
        }
        if (inputTemp.Value == "")
        {
            Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 350, 150);
            PageBind();
            return;
        }
        try
        {
            // DelSheet is called with no checked-status test. Any exception it throws shows the
            // same "请选择单据" message as an empty selection.
            pr.DelSheet(inputTemp.Value);
            PageBind();
        }
        catch
        {
            Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 350, 150);
            PageBind();
        }
    }

    //查询
    private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strWhere = "";

        // The first clause assigns and the others append, each starting with " and". For example,
        // number R1 and name Cut give " and CrafNo = 'R1' and CrafName LIKE 'Cut%'".
        if (txNO.Text != "")
        {
            strWhere = " and CrafNo = '" + txNO.Text.Replace("'", "''") + "'";
        }
        if (txName.Text != "")
        {
            strWhere += " and CrafName LIKE '" + txName.Text.Replace("'", "''") + "%'";
        }
        if (txProductNo.Text != "")
        {
            strWhere += " and ProductNo = '" + txProductNo.Text.Replace("'", "''") + "'";
        }
        // A search with every box empty stores "", which clears the saved filter.
        SelWhere = strWhere;
        // The page is reset to 1 before binding because the new filter may return fewer pages.
        KProcPage1.CurrentPageIndex = 1;
        PageBind();

    }
}
