/*
 * Edits one product install sheet: a header record plus two detail lists, one shown in KDataGrid1
 * with quantities in txNumberEdit boxes and one in KDataGrid2 with txNumberPack boxes. When the
 * InsID query value is present, adds, deletes and saves go straight to storage through ps and psd,
 * and the grids are then re-read from storage. Without it, the rows live in two DataSets kept in
 * Session between postbacks. SaveToTemp and SaveToTempPack copy typed quantities back into those
 * sets before a delete or a save, and SaveSheetData then inserts the header and every row. Each
 * data-bind also emits a script variable listing the quantity box ids for client-side totals.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Com.Beldador.Storage;
public partial class Produce_ProductInstallEdit : PageBase
{
    #region 全局变量

    /// <summary>
    /// Header object, created fresh on each request: Page_Load fills it with DataList, the save
    /// methods copy form fields into it, and the handlers call its detail operations
    /// (UpdateSheetDetail, DelSheetDetail, AddDetail).
    /// </summary>
    TProductInstall ps = new TProductInstall();
    /// <summary>
    /// One detail object is reused for every row that SaveSheetData inserts; each property is
    /// overwritten before each AddSheetDetail call.
    /// </summary>
    TProductInstallDetail psd = new TProductInstallDetail();

    /// <summary>
    /// Comma-terminated list of the client ids of KDataGrid1's quantity boxes, built in
    /// ItemDataBound; for example, rows with ids id1 and id2 give "id1,id2,". Nothing resets it, so
    /// a second bind in the same request appends to the list.
    /// </summary>
    string TotalNumName = "";
    /// <summary>
    /// Same list for KDataGrid2's txNumberPack boxes, written out as TotalNumNamePack.
    /// </summary>
    string TotalNumNamePack = "";//预留数量
   

    /// <summary>
    /// Working sets for a new sheet, restored from Session on postback; dtDetail and dtDetailPack
    /// are their first tables, so changes made to those tables during a request are what the next
    /// postback reads back.
    /// </summary>
    DataSet dsDetail = new DataSet();
    DataSet dsDetailPack = new DataSet();
    DataTable dtDetail = new DataTable();
    DataTable dtDetailPack = new DataTable();
    #endregion

    #region Web 窗体设计器生成的代码
    /// <summary>
    /// Handlers are attached before base.OnInit, so they are in place when postback events are
    /// raised later in the page cycle.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.tbSave.Click += new System.Web.UI.ImageClickEventHandler(this.tbSave_Click);
        this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
        this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KDataGrid2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid2_PageIndexChanged);
        this.KDataGrid2.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid2_DeleteCommand);
        this.KDataGrid2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid2_ItemDataBound);
        this.btnSelect.ServerClick += new System.EventHandler(this.btnSelect_ServerClick);
        this.btAddSource.ServerClick += new System.EventHandler(this.btAddSource_ServerClick);
        this.btAddPack.ServerClick += new System.EventHandler(this.btAddPack_ServerClick);
    }
    #endregion
    /// <summary>
    /// Runs on every request; only the first request loads data, and later requests only restore
    /// the Session sets.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        // 在此处放置用户代码以初始化页面
        if (IsPostBack && Session["ProductInstallEdit_Detail"] != null && Session["ProductInstallEdit_DetailPack"] != null)
        {
            dsDetail = (DataSet)Session["ProductInstallEdit_Detail"];
            dtDetail = dsDetail.Tables[0];
            dsDetailPack = (DataSet)Session["ProductInstallEdit_DetailPack"];
            dtDetailPack = dsDetailPack.Tables[0];
        }
        if (!IsPostBack)
        {

            labSheetName.Text = TGlobal.Name_ProductInstall;
            txInsID.Value = Request.QueryString["InsID"];
            // An InsID means an existing sheet: header fields come from storage, and both grids
            // bind directly to storage queries.
            if (txInsID.Value != null && txInsID.Value != "")
            {
                ps.DataList(txInsID.Value);
                txSheetNo.Value = ps.SheetNo;
                txProductID.Value = ps.ProductID;
                txProductNo.Text = ps.ProductNo;
                txProductName.Text = ps.ProductName;
                txSpec.Text = ps.Spec;
                txUnit.Text = ps.Unit;
                txNumber.Text = ps.Number;
                txMemo.Text = ps.Memo;
                KDataGrid1.ConnDs = psd.GetDetailPages(txInsID.Value);
                KDataGrid1.TotalField = "Number";
                KDataGrid1.BindGrid();
                KDataGrid2.ConnDs = psd.GetDetailPackPages(txInsID.Value);
                KDataGrid2.TotalField = "Number";
                KDataGrid2.BindGrid();
                
            }
            else
            {

                btnSelect.Visible = true;
                btAddSource.Visible = true;
                // A new sheet gets a sheet number from the current employee's Session id, and its
                // quantity defaults to 1.
                txSheetNo.Value = ps.GetSheetNo(Session["EmpID"].ToString());
                txNumber.Text = "1";
                //创建临时内存表
                dsDetail = psd.GetDetailPages("0").Copy();
                dtDetail = dsDetail.Tables[0];

                dsDetailPack = psd.GetDetailPackPages("0").Copy();
                dtDetailPack = dsDetailPack.Tables[0];
                // The grids bind to these Session sets, not to storage, until the sheet is saved.
                Session["ProductInstallEdit_Detail"] = dsDetail;
                Session["ProductInstallEdit_DetailPack"] = dsDetailPack;

                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.TotalField = "Number";
                KDataGrid1.BindGrid();

                KDataGrid2.ConnDs = dsDetailPack;
                KDataGrid2.TotalField = "Number";
                KDataGrid2.BindGrid();
            }

           

               // Runs for both new and existing sheets, after the grids are bound.
               IsPower();
               txProductNo.Attributes.Add("readonly", "true");
      
        }
    }

    #region Actions
    //判断权限
    private void IsPower()
    {
        // If the user lacks this right, only the save button is hidden; the add and delete actions
        // stay available.
        if (!TGlobal.HaveRight(this.Page, 22009, "M", ""))
        {
            tbSave.Visible = false;
        }
    }
    //保存从表
    private void SaveDetail()
    {
        // Writes each grid row's typed quantity to storage, keyed by the detail ID in cell 1. Used
        // only for existing sheets.
        TextBox txNum;
        string srNum, srSourceNo, srProductID;

        foreach (DataGridItem Item in KDataGrid1.Items)
        {
            txNum = ((TextBox)Item.FindControl("txNumberEdit"));
            srNum = txNum.Text;
            srProductID = "";
            srSourceNo = Item.Cells[1].Text;//备件明细ID
            // Stops at the first row with an empty ID cell, so later rows on the page are not
            // updated.
            if (srSourceNo == "")
                break;
            ps.UpdateSheetDetail(srNum, srSourceNo, srProductID);
        }

        TextBox txNumPack;
        string srNumPack, srSourceNoPack, srProductIDPack;
        
        foreach (DataGridItem Item in KDataGrid2.Items)
        {
            txNumPack = ((TextBox)Item.FindControl("txNumberPack"));
            srNumPack = txNumPack.Text;//预留数量
            srSourceNoPack = Item.Cells[1].Text;//预留明细ID
            if (srSourceNoPack == "")
                break;
            ps.UpdateSheetDetail(srNumPack, srSourceNoPack, "");
        }
    }

    //更新主表
    private void SaveMainTable()
    {
        // Copies the header fields from the form, then updates the existing record identified by
        // txInsID.
        ps.SheetNo = txSheetNo.Value;
        ps.ProductID = txProductID.Value;
        ps.ProductNo = txProductNo.Text;
        ps.ProductName = txProductName.Text;
        ps.Spec = txSpec.Text;
        ps.Unit = txUnit.Text;
        ps.Number = txNumber.Text;
        ps.Memo = txMemo.Text;
        ps.UpdateSheet(txInsID.Value);
    }
    private void SaveSheetData()
    {
        ps.SheetNo = txSheetNo.Value;
        ps.ProductID = txProductID.Value;
        ps.ProductNo = txProductNo.Text;
        ps.ProductName = txProductName.Text;
        ps.Spec = txSpec.Text;
        ps.Unit = txUnit.Text;
        ps.Number = txNumber.Text;
        ps.Memo = txMemo.Text;

        // Detail rows are inserted only if the header insert reports more than zero; otherwise
        // nothing is written.
        if (ps.AddSheet() > 0)
        {
            // The new header's ID is looked up by sheet number, so the sheet number must identify
            // a single sheet.
            String SheetID = ps.GetSheetID(txSheetNo.Value);
            foreach (DataGridItem dr in KDataGrid1.Items)
            {
                // Rows whose first cell equals the grid's HideText are skipped. Columns map as
                // cell 0 source number, 2 product, 3 name, 4 model, 5 spec, 6 unit and 8 goods
                // type; cell 7 holds the quantity box.
                if (dr.Cells[0].Text != KDataGrid1.HideText)
                {
                    psd.InsID = SheetID;
                    psd.SourceNo = dr.Cells[0].Text;
                    psd.ProductID = dr.Cells[2].Text;
                    psd.SourceName = dr.Cells[3].Text;
                    psd.Model = dr.Cells[4].Text;
                    psd.Spec = dr.Cells[5].Text;
                    psd.Unit = dr.Cells[6].Text;
                    psd.GoodsType = dr.Cells[8].Text;
                    TextBox txNum;
                    txNum = ((TextBox)dr.FindControl("txNumberEdit"));
                    // An empty quantity box is stored as "0", not as an empty string.
                    psd.Number = txNum.Text == "" ? "0" : txNum.Text;
                    psd.AddSheetDetail();
                }
            }

            foreach (DataGridItem dr in KDataGrid2.Items)
            {
                if (dr.Cells[0].Text != KDataGrid2.HideText)
                {
                    psd.InsID = SheetID;
                    psd.SourceNo = dr.Cells[0].Text;
                    psd.ProductID = dr.Cells[2].Text;
                    psd.SourceName = dr.Cells[3].Text;
                    psd.Model = dr.Cells[4].Text;
                    psd.Spec = dr.Cells[5].Text;
                    psd.Unit = dr.Cells[6].Text;
                    psd.GoodsType = dr.Cells[8].Text;
                    TextBox txNum;
                    txNum = ((TextBox)dr.FindControl("txNumberPack"));
                    psd.Number = txNum.Text == "" ? "0" : txNum.Text;
                    psd.AddSheetDetail();
                }
            }
        }
    }

    private void SaveToTemp()
    {
        // Rebuilds the table from what the grid currently shows, so quantities typed since the
        // last bind are kept. It reads only the rows on the page being displayed.
        dtDetail.Clear();
        foreach (DataGridItem dr in KDataGrid1.Items)
        {
            if (dr.Cells[0].Text != KDataGrid1.HideText)
            {
                DataRow rowNew = dtDetail.NewRow();
                rowNew["sourceNo"] = dr.Cells[0].Text;
                rowNew["productID"] = dr.Cells[2].Text;
                rowNew["sourceName"] = dr.Cells[3].Text;
                rowNew["Model"] = dr.Cells[4].Text;
                rowNew["Spec"] = dr.Cells[5].Text;
                rowNew["Unit"] = dr.Cells[6].Text;
                rowNew["GoodsType"] = dr.Cells[8].Text;
                TextBox txNum;
                txNum = ((TextBox)dr.FindControl("txNumberEdit"));
                rowNew["Number"] = txNum.Text == "" ? "0" : txNum.Text;
                dtDetail.Rows.Add(rowNew);
            }
        }
    }
    private void SaveToTempPack()
    {
        // Same rebuild for the pack table from KDataGrid2's txNumberPack boxes.
        dtDetailPack.Clear();
        foreach (DataGridItem dr in KDataGrid2.Items)
        {
            if (dr.Cells[0].Text != KDataGrid2.HideText)
            {
                DataRow rowNew = dtDetailPack.NewRow();
                rowNew["sourceNo"] = dr.Cells[0].Text;
                rowNew["productID"] = dr.Cells[2].Text;
                rowNew["sourceName"] = dr.Cells[3].Text;
                rowNew["Model"] = dr.Cells[4].Text;
                rowNew["Spec"] = dr.Cells[5].Text;
                rowNew["Unit"] = dr.Cells[6].Text;
                rowNew["GoodsType"] = dr.Cells[8].Text;
                TextBox txNum;
                txNum = ((TextBox)dr.FindControl("txNumberPack"));
                rowNew["Number"] = txNum.Text == "" ? "0" : txNum.Text;
                dtDetailPack.Rows.Add(rowNew);
            }
        }
    }


    #endregion

    #region 明细KDataGrid的事件
    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string SourceNo = e.Item.Cells[0].Text;
        // Header, footer and pager items have ItemIndex -1, so only real data rows that are not
        // the HideText row get these attributes.
        if ((e.Item.ItemIndex != -1) && (SourceNo != KDataGrid1.HideText))
        {
            //处理明细中的父备件数量控件
            TextBox txNum = (TextBox)e.Item.Cells[7].FindControl("txNumberEdit");
            string txNumberName = txNum.ClientID;
            TotalNumName += txNumberName + ",";
            txNum.Attributes.Add("onchange", "javascript:CalMoney();");
            // Allows a key only if its code is 48 to 57 (digits 0 to 9) or 46 and below. For
            // example, '.' (46) passes and 'a' (97) is blocked.
            txNum.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57|| event.keyCode<=46;");
            //处理删除按钮
            e.Item.Cells[8].Attributes.Add("onclick", "return confirm('你确定要删除此行吗？');");
            //处理行点击
            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");
        }
        //处理合计数量控件
        if (e.Item.ItemType == ListItemType.Footer)
        {
            string strRunJS;
            strRunJS = "<script language='JavaScript'>\n";
            strRunJS += "var TotalNumName='" + TotalNumName + "';\n";
            strRunJS += "</script>\n";
            // The client script block is registered under a fixed key, so if the footer binds
            // twice in one request, only the first block is emitted.
            Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "JavaScriptObj", strRunJS);

            // Wraps the footer's existing total text in a read-only input with the fixed id
            // SumNum, so client script can find it by id.
            e.Item.Cells[7].Text = "<INPUT id='SumNum' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[7].Text + "'>";
        }
    }

    /// <summary>
    /// Always re-reads from storage using txInsID; it does not use the Session sets.
    /// </summary>
    protected void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        KDataGrid1.CurrentPageIndex = e.NewPageIndex;
        KDataGrid1.ConnDs = psd.GetDetailPages(txInsID.Value);
        KDataGrid1.BindGrid();
    }

    private void KDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
    
        // For an existing sheet, this deletes the detail by the ID in cell 1. SaveDetail then
        // writes the quantities typed in both grids before the re-read, so those edits survive the
        // rebind.
        if (txInsID.Value != null && txInsID.Value != "")
        {
            string hideText = e.Item.Cells[0].Text;
            string sourceID = e.Item.Cells[1].Text;
            if (hideText != KDataGrid1.HideText)
            {
                 ps.DelSheetDetail(sourceID);
            }
            SaveDetail();
            KDataGrid1.ConnDs = psd.GetDetailPages(txInsID.Value);
            KDataGrid1.BindGrid();
            KDataGrid2.ConnDs = psd.GetDetailPackPages(txInsID.Value);
            KDataGrid2.BindGrid();
        }
        else
        {
            // For a new sheet, the table is first rebuilt from the grid so that the ItemIndex of
            // the clicked row matches its table position. Delete on a row that was just added
            // removes it from the table entirely.
            SaveToTemp();
            dtDetail.Rows[e.Item.ItemIndex].Delete();
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
            KDataGrid2.ConnDs = dsDetailPack;
            KDataGrid2.BindGrid();
        }
    }
    #endregion

    #region 保留数据KDataGrid的事件
    /// <summary>
    /// Mirrors KDataGrid1_ItemDataBound for the pack grid, using CalMoneyPack, TotalNumNamePack and
    /// the footer id SumNumPack.
    /// </summary>
    private void KDataGrid2_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string SourceNo = e.Item.Cells[0].Text;
        if ((e.Item.ItemIndex != -1) && (SourceNo != KDataGrid2.HideText))
        {
            //处理明细中的父备件数量控件
            TextBox txNumPack = (TextBox)e.Item.Cells[7].FindControl("txNumberPack");
            string txNumberNamePack = txNumPack.ClientID;
            TotalNumNamePack += txNumberNamePack + ",";
            txNumPack.Attributes.Add("onchange", "javascript:CalMoneyPack();");
            txNumPack.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57|| event.keyCode<=46;");
            //处理删除按钮
            e.Item.Cells[8].Attributes.Add("onclick", "return confirm('你确定要删除此行吗？');");
            //处理行点击
            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");
        }
        //处理合计数量控件
        if (e.Item.ItemType == ListItemType.Footer)
        {
            string strRunJS;
            strRunJS = "<script language='JavaScript'>\n";
            strRunJS += "var TotalNumNamePack='" + TotalNumNamePack + "';\n";
            strRunJS += "</script>\n";
            Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "JavaScriptObjPack", strRunJS);

            e.Item.Cells[7].Text = "<INPUT id='SumNumPack' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[7].Text + "'>";
        }
    }

    /// <summary>
    /// Always re-reads the pack rows from storage using txInsID.
    /// </summary>
    private void KDataGrid2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        KDataGrid2.CurrentPageIndex = e.NewPageIndex;
        KDataGrid2.ConnDs = psd.GetDetailPackPages(txInsID.Value);
        KDataGrid2.BindGrid();
    }

    /// <summary>
    /// Same flow as KDataGrid1_DeleteCommand, except that the new-sheet branch rebuilds only the
    /// pack table before deleting.
    /// </summary>
    private void KDataGrid2_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        
        if (txInsID.Value != null && txInsID.Value != "")
        {
            string hideText = e.Item.Cells[0].Text;
            string sourceID = e.Item.Cells[1].Text;
            if (hideText != KDataGrid2.HideText)
            {
                ps.DelSheetDetail(sourceID);
            }
            SaveDetail();
            KDataGrid1.ConnDs = psd.GetDetailPages(txInsID.Value);
            KDataGrid1.BindGrid();
            KDataGrid2.ConnDs = psd.GetDetailPackPages(txInsID.Value);
            KDataGrid2.BindGrid();
        }
        else
        {
            SaveToTempPack();
            dtDetailPack.Rows[e.Item.ItemIndex].Delete();
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
            KDataGrid2.ConnDs = dsDetailPack;
            KDataGrid2.BindGrid();
        }
    }
    #endregion

    #region 按钮事件
    //选择型号后运行
    protected void btnSelect_ServerClick(object sender, System.EventArgs e)
    {
        // If IsInstall reports the chosen product number, the product number, name and spec boxes
        // are cleared. txProductID and txUnit keep their values.
        if (ps.IsInstall(txProductNo.Text))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "此产品已配置了，请选择其它产品！", 300, 240);
            txProductNo.Text = "";
            txProductName.Text = "";
            txSpec.Text = "";
            
                // Both grids are rebound whatever the check's outcome.
                KDataGrid1.BindGrid();
                KDataGrid2.BindGrid();
           
        }
        else
        {
            KDataGrid1.BindGrid();
            KDataGrid2.BindGrid();
        }
    }

    private void tbSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        //判断备件明细是否为空
        if ((KDataGrid1.ConnDs.Tables[0].Rows.Count == 0) && (KDataGrid2.ConnDs.Tables[0].Rows.Count == 0))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "单据明细为空，不能保存！", 340, 180);
            KDataGrid1.BindGrid();
            KDataGrid2.BindGrid();
            return;
        }
        //已有单据
        if (txInsID.Value != null && txInsID.Value != "")
        {
            // For an existing sheet, the detail quantities are saved before the header, then both
            // grids are re-read from storage.
            if (txProductNo.Text == "")
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请输入产品编号！", 300, 240);
                KDataGrid1.ConnDs = psd.GetDetailPages(txInsID.Value);
                KDataGrid1.BindGrid();
                return;
            }
            SaveDetail();
            SaveMainTable();
            KDataGrid1.ConnDs = psd.GetDetailPages(txInsID.Value);
            KDataGrid1.BindGrid();
            KDataGrid2.ConnDs = psd.GetDetailPackPages(txInsID.Value);
            KDataGrid2.BindGrid();
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "数据保存成功！", 300, 240);
            //快捷的关闭窗口，关闭返回1的时候将自动更新数据
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
        }
        else
        {
            //新单
            if (txProductNo.Text == "")
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请输入产品编号！", 300, 240);
                KDataGrid1.BindGrid();
                return;
            }
            // Both temp tables are rebuilt from the grids first, so SaveSheetData inserts the
            // quantities the user typed.
            SaveToTemp();
            SaveToTempPack();
            SaveSheetData();
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
            KDataGrid2.ConnDs = dsDetailPack;
            KDataGrid2.BindGrid();
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "数据保存成功！", 300, 240);
            //快捷的关闭窗口，关闭返回1的时候将自动更新数据
            Response.Write("<script language=javascript>window.returnValue=1;</script>");

            //刷新
            txInsID.Value = ps.GetSheetID(txSheetNo.Value);
            // Runs directly on this postback, so only Page_Load's Session restore branch runs.
            // txInsID now holds the new ID, so later postbacks take the existing-sheet branches.
            Page_Load(null, null);
        }
    }
    #endregion

    #region 增加按钮

    protected void btAddSource_ServerClick(object sender, System.EventArgs e)
    {
        // Editing: the selection in txTemp is added to storage through AddDetail, and both grids
        // are re-read.
        if (txInsID.Value != null && txInsID.Value != "")//编辑
        {
            if (txInsID.Value == "" || txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
                KDataGrid2.BindGrid();
                return;
            }
            ps.AddDetail(txTemp.Value, txInsID.Value);
            // txTemp is cleared so the same selection is not added again on the next click.
            txTemp.Value = "";
            KDataGrid1.ConnDs = psd.GetDetailPages(txInsID.Value);
            KDataGrid1.BindGrid();
            KDataGrid2.ConnDs = psd.GetDetailPackPages(txInsID.Value);
            KDataGrid2.BindGrid();
        }
        else//新增
        {
            // New sheet: an empty selection only rebinds the grids.
            if (txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
                KDataGrid2.BindGrid();
                return;
            }

            DataView dvNew = new DataView();
            // Each goods row returned for the selection becomes a new table row with quantity "0".
            // GoodsID maps to ProductID, GoodsCode to sourceNo, GoodsName to sourceName and
            // UnitName to Unit.
            dvNew = psd.GetGoods(txTemp.Value).Tables[0].DefaultView;
            // No check is made against rows already in the table, so selecting the same goods
            // again appends another row.
            for (int j = 0; j < dvNew.Count; j++)
            {
                DataRow rowNew = dtDetail.NewRow();
                rowNew["ProductID"] = dvNew[j]["GoodsID"];
                rowNew["sourceNo"] = dvNew[j]["GoodsCode"];
                rowNew["sourceName"] = dvNew[j]["GoodsName"];
                rowNew["Model"] = dvNew[j]["Model"];
                rowNew["Spec"] = dvNew[j]["Spec"];
                rowNew["Unit"] = dvNew[j]["UnitName"];
                rowNew["Number"] = "0";
                rowNew["GoodsType"] = dvNew[j]["GoodsType"];
                dtDetail.Rows.Add(rowNew);
            }
            txTemp.Value = "";
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
            KDataGrid2.ConnDs = dsDetailPack;
            KDataGrid2.BindGrid();
        }
    }

    /// <summary>
    /// Same flow as btAddSource_ServerClick, but new rows go to the pack table; when editing, only
    /// KDataGrid2 is re-read.
    /// </summary>
    protected void btAddPack_ServerClick(object sender, System.EventArgs e)
    {
        if (txInsID.Value != null && txInsID.Value != "")//编辑
        {
            if (txInsID.Value == "" || txTemp.Value == "")
            {
                KDataGrid2.BindGrid();
                return;
            }
            // Uses the same ps.AddDetail call as the source button, with the same txTemp value and
            // sheet ID.
            ps.AddDetail(txTemp.Value, txInsID.Value);
            txTemp.Value = "";
            KDataGrid2.ConnDs = psd.GetDetailPackPages(txInsID.Value);
            KDataGrid2.BindGrid();
        }
        else//新增
        {
            if (txTemp.Value == "")
            {
                KDataGrid2.BindGrid();
                return;
            }

            DataView dvNew = new DataView();
            // Rows from GetGoods are mapped into dtDetailPack with the same column mapping and a
            // "0" quantity.
            dvNew = psd.GetGoods(txTemp.Value).Tables[0].DefaultView;
            for (int j = 0; j < dvNew.Count; j++)
            {
                DataRow rowNew = dtDetailPack.NewRow();
                rowNew["ProductID"] = dvNew[j]["GoodsID"];
                rowNew["sourceNo"] = dvNew[j]["GoodsCode"];
                rowNew["sourceName"] = dvNew[j]["GoodsName"];
                rowNew["Model"] = dvNew[j]["Model"];
                rowNew["Spec"] = dvNew[j]["Spec"];
                rowNew["Unit"] = dvNew[j]["UnitName"];
                rowNew["Number"] = "0";
                rowNew["GoodsType"] = dvNew[j]["GoodsType"];
                dtDetailPack.Rows.Add(rowNew);
            }
            txTemp.Value = "";
            // Both grids are rebound from the Session sets, so KDataGrid1 keeps showing its temp
            // rows.
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
            KDataGrid2.ConnDs = dsDetailPack;
            KDataGrid2.BindGrid();
        }
    }

    #endregion
}
