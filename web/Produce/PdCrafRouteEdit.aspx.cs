/*
 * Edits a process route, which is a header for one product plus a grid of process rows, each with
 * a fee the user can edit. The page has two modes, set by whether txSheetID holds a sheet id. For
 * an existing sheet, each grid action writes to the database through cfd and then reloads the
 * rows. For a new sheet, the rows live in the dsDetail DataSet, which is kept in Session and
 * restored on every postback, and nothing is written until Save inserts the header and then each
 * row. While rows are bound, the client ids of the fee boxes are gathered and written out as a
 * script variable when the footer is bound, so client-side CalMoney can total them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using KP;
using ZDClass;
using Com.Beldador.Storage;

public partial class Produce_PdCrafRouteEdit : PageBase
{


    /// <summary>
    /// cf handles the route header and cfd handles its detail rows.
    /// </summary>
    TPdCrafRoute cf = new TPdCrafRoute();
    TPdCrafRouteDetail cfd = new TPdCrafRouteDetail();

    /// <summary>
    /// This is a comma-separated list of fee text box client ids, built while the grid is bound, so
    /// two rows give "id1,id2," with a trailing comma.
    /// </summary>
    string TotalMoneyName = "";
    /// <summary>
    /// Used only for a new sheet: dsDetail holds the unsaved rows and dtDetail is its first table.
    /// Page_Load takes both back from Session on each postback.
    /// </summary>
    private DataSet dsDetail = new DataSet();
    private DataTable dtDetail = new DataTable();

    protected override void OnInit(EventArgs e)
    {
        //
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        InitializeComponent();
        base.OnInit(e);

    }
    private void InitializeComponent()
    {
        this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
        this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
        this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.btnSelectPName.ServerClick += new System.EventHandler(this.btnSelectPName_ServerClick);
        this.btnAddDetail.ServerClick += new System.EventHandler(this.btnAddDetail_ServerClick);

    }
    /// <summary>
    /// 表身数据绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string ID = e.Item.Cells[0].Text;
        string DetailID = e.Item.Cells[1].Text;
        string Status = e.Item.Cells[3].Text; //状态


        // This skips the header and footer, which have an ItemIndex of -1, and skips placeholder
        // rows whose first cell equals HideText.
        if (e.Item.ItemIndex != -1 && ID != KDataGrid1.HideText)
        {
            TextBox txtPFee = ((TextBox)e.Item.Cells[7].FindControl("txPFee"));
            string name = txtPFee.ClientID;
            // The id is added here so that, by the time the footer binds, the list names every fee
            // box rendered on the page.
            TotalMoneyName += name + ",";
            txtPFee.Attributes.Add("onchange", "CalMoney();");
            // Key codes 48 to 57 are the digits and 46 is the decimal point, so any other key is
            // blocked in the fee box.
            txtPFee.Attributes.Add("onkeypress", "javascript:return ((event.keyCode>=48&&event.keyCode<=57)||(event.keyCode==46));");

            Label lblSt = (Label)e.Item.FindControl("lblStatus");
            // A status of "1" shows as running in blue and "2" as a fault in red. Any other value
            // leaves the label as it is.
            switch (Status)
            {
                case "1":
                    lblSt.Text = "运行";
                    lblSt.ForeColor = Color.Blue;
                    break;
                case "2":
                    lblSt.Text = "故障";
                    lblSt.ForeColor = Color.Red;
                    break;
            }

            e.Item.Cells[12].Attributes.Add("onclick", "return confirm('你确定要删除此行吗？');");

            // Clicking a row stores its DetailID in txTemp on the client, which
            // btnAddDetail_ServerClick reads later.
            e.Item.Attributes.Add("onClick", "document.all.txTemp.value=" + DetailID + ";OnGridFoucsClick( this );");
        }
        // The footer binds after every item, so TotalMoneyName is complete here. The fixed key
        // "JavaScriptObj" makes the script block register only once per page.
        if (e.Item.ItemType == ListItemType.Footer)
        {

            StringBuilder sbScript = new StringBuilder();
            sbScript.Append("<script language='JavaScript'>\n");
            sbScript.Append("var TotalMoneyName='" + TotalMoneyName + "';\n");
            sbScript.Append("</script>\n");
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "JavaScriptObj", sbScript.ToString());


            // Cell 4 becomes a read-only input with the id SumMoney, so client script can update
            // the fee total shown there.
            e.Item.Cells[4].Text = "<INPUT id='SumMoney' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[4].Text + "'>";
        }
    }

    /// <summary>
    /// 单据表身删除
    /// </summary>
    /// <param name="source"></param>
    /// <param name="e"></param>
    private void KDataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
        // For an existing sheet, the row is deleted in the database. The fees typed into the grid
        // are saved before the rows are reloaded, because reloading from cfd would otherwise throw
        // those edits away.
        if (txSheetID.Value != null && txSheetID.Value != "")
        {
            string ID = e.Item.Cells[0].Text;
            string DetailID = e.Item.Cells[1].Text;
            if (ID != KDataGrid1.HideText)
                cfd.DelSheetDetail(DetailID);
            SaveDetail();
            KDataGrid1.ConnDs = cfd.GetDetailPages(txSheetID.Value);
            KDataGrid1.BindGrid();
        }
        else
        {
            // For a new sheet, dtDetail is first rebuilt from the grid so that typed fees survive.
            // The row at the clicked item's index is then marked deleted.
            SaveToTemp();
            dtDetail.Rows[e.Item.ItemIndex].Delete();
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
            // The total fee box takes the refreshed footer total of the fee column.
            txToFee.Text = this.KDataGrid1.Columns[4].FooterText;
        }
    }

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, System.EventArgs e)
    {
        // This runs before the event handlers on every postback, so they work on the session copy
        // of the unsaved rows.
        if (IsPostBack && Session["PdCrafRouteEdit_dsDetail"] != null)
        {
            dsDetail = (DataSet)Session["PdCrafRouteEdit_dsDetail"];
            dtDetail = dsDetail.Tables[0];
        }
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_PdCrafRoute;
            txSheetID.Value = (Request.QueryString["SheetID"]);
            // A missing or empty SheetID means a new route is being created.
            if (txSheetID.Value != null && txSheetID.Value != "")
            {
                cf.DataList(txSheetID.Value);

                txProductID.Value = cf.ProductID;
                txNO.Text = cf.CrafNo;
                txWName.Text = cf.CrafName;
                txProNo.Text = cf.ProductNo;
                txPName.Value = cf.ProductName;
                txToFee.Text = cf.ToFee;
                txMemo.Text = cf.Memo;
                txUnit.Text = cf.Unit;

                KDataGrid1.ConnDs = cfd.GetDetailPages(txSheetID.Value);
                KDataGrid1.TotalField = "ProductFee";//定义合计字段
                KDataGrid1.BindGrid();



            }
            else
            {
                PrintButton.Visible = false;
                btnSelectPName.Visible = true;
                btnAddDetail.Visible = true;
                // A new route number is produced from the current employee id.
                txNO.Text = cf.GetSheetNo(Session["EmpID"].ToString());

                // The detail set fetched for the id "0" is copied to give the table that new rows
                // go into. Its columns are the ones SaveToTemp and btnAddDetail_ServerClick fill.
                dsDetail = cfd.GetDetailPages("0").Copy();
                dtDetail = dsDetail.Tables[0];
                // The same DataSet is put in Session so later postbacks can restore it in the
                // branch above.
                Session["PdCrafRouteEdit_dsDetail"] = dsDetail;
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.TotalField = "ProductFee";//定义合计字段
                KDataGrid1.BindGrid();
            }
            IsPower(); //Check Right


            txProNo.Attributes.Add("readonly", "true");


        }
    }
    /// <summary>
    /// 检查权限
    /// </summary>
    private void IsPower()
    {
        // Without the "M" right on function 22003, the save button is hidden.
        if (!TGlobal.HaveRight(Page, 22003, "M", ""))
        {
            btnSave.Visible = false;
        }
    }


    /// <summary>
    /// 保存工序费用
    /// </summary>
    private void SaveDetail()
    {
        // Each row's fee is written against the DetailID in cell 1. Rows whose id is empty or
        // equals HideText are skipped, and an empty fee is passed on as it is.
        foreach (DataGridItem DataItem in KDataGrid1.Items)
        {
            TextBox PriceTemp = (TextBox)DataItem.FindControl("txPFee");
            string fee = PriceTemp.Text;
            string ID = DataItem.Cells[1].Text;
            if (ID != KDataGrid1.HideText && ID != "")
            {
                cfd.UpdateSheetDetail(fee, ID);

            }

        }
    }
    /// <summary>
    /// 保存表头
    /// </summary>
    private void SaveMainTable()
    {
        cf.CrafName = txWName.Text;
        cf.ToFee = txToFee.Text;
        cf.ProductID = txProductID.Value;
        cf.ProductNo = txProNo.Text;
        cf.ProductName = txPName.Value;
        cf.Unit = txUnit.Text;
        cf.Memo = txMemo.Text;
        // The header is written while cf.ToFee still holds the value from the text box. Only after
        // that is the box replaced with the grid's footer total.
        cf.UpdateSheet(txSheetID.Value);
        txToFee.Text = this.KDataGrid1.Columns[4].FooterText;

    }
    /// <summary>
    /// 保存单据表头和明细
    /// </summary>
    private void SaveSheetData()
    {
        cf.CrafName = txWName.Text;
        cf.CrafNo = txNO.Text;
        cf.ToFee = txToFee.Text;
        cf.ProductID = txProductID.Value;
        cf.ProductNo = txProNo.Text;
        cf.ProductName = txPName.Value;
        cf.Unit = txUnit.Text;
        cf.Memo = txMemo.Text;

        // Detail rows are written only after the header insert reports a positive result. The new
        // header id is then looked up by route number, so the number must identify the route.
        if (cf.AddCrafRoute() > 0)
        {
            string sheetID = cf.GetSheetID(txNO.Text);

            foreach (DataGridItem DataItem in this.KDataGrid1.Items)
            {

                if (DataItem.Cells[0].Text != KDataGrid1.HideText)
                {
                    // Int32.Parse throws if the looked-up id, or the status in cell 3 below, is
                    // empty or not numeric.
                    cfd.CrafID = (Int32.Parse(sheetID));
                    cfd.WorkName = DataItem.Cells[0].Text;
                    cfd.EqName = DataItem.Cells[2].Text;
                    cfd.Status = (Int32.Parse(DataItem.Cells[3].Text));
                    cfd.LinupTime = DataItem.Cells[5].Text;
                    cfd.PreparTime = DataItem.Cells[6].Text;
                    cfd.WaitTime = DataItem.Cells[7].Text;
                    cfd.ProcessTime = DataItem.Cells[8].Text;
                    cfd.Conveyancetime = DataItem.Cells[9].Text;
                    cfd.KeyWork = DataItem.Cells[10].Text;
                    TextBox PriceTemp = (TextBox)DataItem.FindControl("txPFee");
                    // An empty fee is stored as "0", so every inserted row has a fee.
                    cfd.ProductFee = PriceTemp.Text == "" ? "0" : PriceTemp.Text;

                    cfd.AddCrafRouteDetail();
                }
            }
        }

    }
    /// <summary>
    /// 保存临时数据表
    /// </summary>
    private void SaveToTemp()
    {
        // dtDetail is cleared and rebuilt from the rows now in the grid, which captures any fees
        // typed since the last bind. Placeholder rows are left out.
        dtDetail.Clear();
        foreach (DataGridItem DataItem in this.KDataGrid1.Items)
        {
            if (DataItem.Cells[0].Text != KDataGrid1.HideText)
            {
                DataRow dr = dtDetail.NewRow();
                dr["WorkName"] = DataItem.Cells[0].Text;
                dr["DetailID"] = DataItem.Cells[1].Text;
                dr["EqName"] = DataItem.Cells[2].Text;

                dr["Status"] = DataItem.Cells[3].Text;

                dr["LinupTime"] = DataItem.Cells[5].Text;
                dr["PreparTime"] = DataItem.Cells[6].Text;
                dr["WaitTime"] = DataItem.Cells[7].Text;
                dr["ProcessTime"] = DataItem.Cells[8].Text;
                dr["Conveyancetime"] = DataItem.Cells[9].Text;
                dr["KeyWork"] = DataItem.Cells[10].Text;

                TextBox PriceTemp = (TextBox)DataItem.FindControl("txPFee");
                dr["ProductFee"] = PriceTemp.Text == "" ? "0" : PriceTemp.Text;


                dtDetail.Rows.Add(dr);
            }

        }

    }
    /// <summary>
    /// 保存单据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Each failed check shows a message and rebinds the grid, because the grid is not rebound
        // automatically on postback, and then stops the save.
        if (txWName.Text == "" || txNO.Text == "")
        {
            Tools.ShowMessage(KPopupWin1, "提示", "工艺路线名称不能为空！", 300, 240);
            KDataGrid1.BindGrid();
            return;
        }
        if (string.IsNullOrEmpty(txToFee.Text.Trim()))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "总制造费用不能为空！", 300, 240);
            KDataGrid1.BindGrid();
            return;
        }
        if (string.IsNullOrEmpty(txProductID.Value.Trim()))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "请选择产品！", 300, 240);
            KDataGrid1.BindGrid();
            return;
        }

        // A route with no detail rows cannot be saved.
        if (KDataGrid1.ConnDs.Tables[0].Rows.Count == 0)
        {
            Tools.ShowMessage(KPopupWin1, "提示", "单据明细为空，不能保存！", 340, 180);
            KDataGrid1.BindGrid();
            return;
        }
        //修改 txSheetID!=null并且txSheetID!=""
        if (txSheetID.Value != null && txSheetID.Value != "")
        {
            // The order matters: fees are saved first, the rows are reloaded so the footer total
            // is recalculated, and only then does SaveMainTable write the header and copy that
            // total into the fee box.
            SaveDetail();
            KDataGrid1.ConnDs = cfd.GetDetailPages(txSheetID.Value);
            KDataGrid1.BindGrid();
            SaveMainTable();

            Tools.ShowMessage(KPopupWin1, "提示", "数据保存成功！", 300, 240);
            // Setting returnValue to 1 tells the window that opened this page as a dialog that
            // data was saved.
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
        }
            //新建
        else
        {
            // SaveToTemp runs before the insert. The new sheet id is then stored in txSheetID, so
            // any later action on this page uses the existing-sheet path.
            SaveToTemp();
            SaveSheetData();
            PrintButton.Visible = true;
            txSheetID.Value = cf.GetSheetID(txNO.Text);
            KDataGrid1.ConnDs = cfd.GetDetailPages(txSheetID.Value);
            KDataGrid1.BindGrid();
            Tools.ShowMessage(KPopupWin1, "提示", "数据保存成功！", 300, 240);
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
        }




    }
    // 分页
    private void KDataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
    {
        // After a page change, the rows are always reloaded from cfd for the current sheet id.
        this.KDataGrid1.CurrentPageIndex = e.NewPageIndex;
        KDataGrid1.ConnDs = cfd.GetDetailPages(txSheetID.Value);
        KDataGrid1.BindGrid();
    }
    /// <summary>
    /// 增加行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnAddDetail_ServerClick(object sender, System.EventArgs e)
    {
        // For an existing sheet, the id that the selected row put in txTemp is sent to AddDetail
        // with the sheet id. Nothing is added while txTemp is empty.
        if (txSheetID.Value != null && txSheetID.Value != "")
        {
            if (txSheetID.Value == "" || txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
                return;
            }
            cfd.AddDetail(txTemp.Value, txSheetID.Value);
            // txTemp is cleared so that a second click does not add the same row again.
            txTemp.Value = "";
            KDataGrid1.ConnDs = cfd.GetDetailPages(txSheetID.Value);
            KDataGrid1.BindGrid();
        }
        else
        {
            if (txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
                return;
            }

            DataView dvWorkpre;
            dvWorkpre = new DataView();
            // For a new sheet, every row GetWorkpreface returns for the selected id is appended to
            // dtDetail with a fee of "0". Some column names differ between the two tables: WorkID
            // goes to DetailID, LineupTime to LinupTime and Keywork to KeyWork.
            dvWorkpre = this.cfd.GetWorkpreface(txTemp.Value).Tables[0].DefaultView;
            for (int i = 0; i < dvWorkpre.Count; i++)
            {

                DataRow dr = dtDetail.NewRow();
                dr["WorkName"] = dvWorkpre[i]["WorkName"];
                dr["DetailID"] = dvWorkpre[i]["WorkID"];
                dr["EqName"] = dvWorkpre[i]["EqName"];
                dr["ProductFee"] = "0";
                dr["Status"] = dvWorkpre[i]["Status"];
                dr["LinupTime"] = dvWorkpre[i]["LineupTime"];
                dr["PreparTime"] = dvWorkpre[i]["PreparTime"];
                dr["WaitTime"] = dvWorkpre[i]["WaitTime"];
                dr["ProcessTime"] = dvWorkpre[i]["ProcessTime"];
                dr["Conveyancetime"] = dvWorkpre[i]["Conveyancetime"];
                dr["KeyWork"] = dvWorkpre[i]["Keywork"];


                dtDetail.Rows.Add(dr);
            }
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();

        }

    }
    /// <summary>
    /// 选择产品按钮,判断是否已存在工艺路线
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnSelectPName_ServerClick(object sender, System.EventArgs e)
    {
        // The check uses the product number. If a route already exists for it, a message is shown,
        // but the grid is rebound either way.
        if (cf.IsCraf(txProNo.Text))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "此产品已配置了工艺路线，请选择其它产品！", 300, 240);
            KDataGrid1.BindGrid();
            return;
        }
        KDataGrid1.BindGrid();
    }
}
