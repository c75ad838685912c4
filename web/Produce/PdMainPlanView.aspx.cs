/*
 * Lists production main-plan sheets one page at a time, and lets users search, open and delete
 * them. A search builds a condition string that is kept in session as SelWhere. PageBind sends
 * that string and the current page index to GetMainPages, which also returns the page count.
 * Searching, paging, deleting and returning from the edit dialog all rebind through PageBind. A
 * click on a row stores its SheetID for deletion, and a double-click opens PdMainPlanEdit in a
 * dialog.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

public partial class Produce_PdMainPlanView : PageBase
{

    /// <summary>
    /// The first request starts at page 1 and applies rights. A postback rebinds only when the edit
    /// dialog has set txDbClick to "1".
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdMainPlan;
            KProcPage1.CurrentPageIndex = 1;
            PageBind();
            btnDel.Attributes.Add("onclick", "return confirm('你确定要删除此单据吗？');");
            IsPower();
        }
        else
        {
            if (this.txDbClick.Value == "1")
            {
                PageBind();
                this.txDbClick.Value = "";
            }
        }
    }

    Com.Beldador.Storage.TPdMainPlan pp = new Com.Beldador.Storage.TPdMainPlan();

    /// <summary>
    /// The property is static, but its value lives in each user's session. It reads as "" until a
    /// search runs, and each fragment begins with "AND".
    /// </summary>
    static public string SelWhere
    {
        get
        {
            object o = System.Web.HttpContext.Current.Session["PdMainPlanView_SelWhere"];
            return o == null ? "" : (string)o;
        }
        set { System.Web.HttpContext.Current.Session["PdMainPlanView_SelWhere"] = value; }
    }

    static DataTable dtDetail = new DataTable();


    private void PageBind()
    {
        int Pcount = 1;
        //接收条件**************************************************
        KProcPage1.ConnDs = pp.GetMainPages(SelWhere, KProcPage1.CurrentPageIndex, out Pcount);
        // The bound set is also kept in TPdMainPlan.Dsprint, a static member of that class.
        Com.Beldador.Storage.TPdMainPlan.Dsprint = KProcPage1.ConnDs;
        

        //页码数********************************************************
        KProcPage1.Pages = Pcount;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        this.KDataGrid1.TotalField = "TotalMoney";
        KProcPage1.BindPager();
    }

    /// <summary>
    /// Right 22001 with the Q, A, M and D letters controls search, add, edit and delete. A missing
    /// right turns the button's click into an alert, and delete is checked again in btnDel_Click.
    /// </summary>
    private void IsPower()
    {
        // 判断权限
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,22001,"Q",""))
            btnSerch.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22001, "A", ""))
            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");

        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22001, "M", ""))
            btnEdit.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");

        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22001, "D", ""))
            btnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
    }


    private void btnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // For example, a plan number of P1 with status option 2 gives "AND SheetNo = 'P1'AND
        // Status = 1".
        string MyStr = "";
        if (this.txPlanNo.Text != "")
        {
            MyStr = MyStr + "AND SheetNo = '" + this.txPlanNo.Text.Replace("'", "''") + "'";
        }
        if (this.txPNO.Text != "")
        {
            MyStr = MyStr + "AND pNo = '" + this.txPNO.Text.Replace("'", "''") + "'";
        }
        // Option 0 matches every status ≥ 0, and options 1 to 3 match status 0 to 2. int.Parse
        // throws if the value is not numeric, and other numbers add no status condition.
        switch (int.Parse(this.ddlStatus.SelectedValue))
        {
            case 0:
                MyStr += "AND Status >=0";
                break;
            case 1:
                MyStr += "AND Status = 0";
                break;
            case 2:
                MyStr += "AND Status = 1";
                break;
            case 3:
                MyStr += "AND Status = 2";
                break;
        }

        SelWhere = MyStr;
        // A new filter always starts again at page 1.
        KProcPage1.CurrentPageIndex = 1;
        PageBind();
    }


    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
        this.btnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSerch_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

    }
    #endregion

    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        string hideText;
        hideText = e.Item.Cells[0].Text;
        string SheetID = e.Item.Cells[1].Text;
        // Status is read from cell 7, SheetID from cell 1 and PlanType from cell 2, so these
        // indexes must match the grid's columns.
        string Status = e.Item.Cells[7].Text;
        string PlanType = e.Item.Cells[2].Text;
        if (e.Item.ItemIndex != -1)
        {
            if (hideText != this.KDataGrid1.HideText)
            {
                Label lblStatus = (Label)e.Item.FindControl("lblStatus");
                Label lblPlanType = (Label)e.Item.FindControl("lblPlanType");
                // Only statuses "1" and "2" get text here; any other status leaves the label as it
                // was bound.
                switch (Status)
                {
                    case "1":
                        lblStatus.Text = "已审核";
                        break;
                    case "2":
                        lblStatus.Text = "已完成";
                        lblStatus.ForeColor = System.Drawing.Color.Blue;
                        break;

                }

                switch (PlanType)
                {
                    case "0":
                        lblPlanType.Text = "年计划";
                        break;
                    case "1":
                        lblPlanType.Text = "季计划";
                        break;
                    case "2":
                        lblPlanType.Text = "月计划";
                        break;

                }


                // The SheetID goes into inputTemp without quotes, and btnDel_Click reads it from
                // there.
                e.Item.Attributes.Add("onClick", "document.all.inputTemp.value=" + SheetID + ";" + "OnGridFoucsClick(this);");
                e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdMainPlanEdit.aspx?SheetID=" + SheetID + "',850,550,'txDbClick');");

            }
        }



    }

    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        PageBind();
    }

    private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22001, "D", ""))
        {
            ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "对不起！您没有权限...", 340, 180);
            return;
        }
        try
        {
            // A checked sheet is never deleted. Any exception from IsCheck or DelSheet shows the
            // select-a-sheet message and rebinds the grid.
            if (pp.IsCheck(this.inputTemp.Value))
            {
                ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "此单据已审核，不能删除！", 340, 180);
                PageBind();
            }
            else
            {
                pp.DelSheet(this.inputTemp.Value);
                PageBind();

            }
        }
        catch
        {
            ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "请选择单据！", 340, 180);
            PageBind();
        }
    }
}
