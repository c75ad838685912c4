/*
 * Edits one main production plan sheet and its detail lines, either loading an existing sheet
 * named by the SheetID query value or starting a new one. For an existing sheet, every detail
 * change goes straight to storage through ppd and the grid is reloaded. A new sheet keeps its
 * lines in dsDetail/dtDetail, a DataSet kept in Session under PdMainPlanEdit_Detail, until Save
 * inserts the main row and then each line. Grid edits live only in the row textboxes, so
 * SaveDetail or SaveToTemp must run before a rebind replaces those rows. Sheets with status 1 or 2
 * are shown read-only, with save, add, check and delete hidden.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using IXRIRA.WebComponents;
using ZDClass;
public partial class Produce_PdMainPlanEdit : PageBase
{
    /// <summary>
    /// Storage object for the main sheet. DataList fills its properties, including Status, which
    /// Page_Load and the row binding both read. SaveMainTable and SaveSheetData set those
    /// properties before writing.
    /// </summary>
    Com.Beldador.Storage.TPdMainPlan pp = new Com.Beldador.Storage.TPdMainPlan();
    /// <summary>
    /// Storage object for detail lines. SaveSheetData sets its per-line properties before each
    /// AddSheetDetail call, so one instance is reused across all rows.
    /// </summary>
    Com.Beldador.Storage.TPdMainPlanDetail ppd = new Com.Beldador.Storage.TPdMainPlanDetail();
  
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
        this.btnCheck.Click += new System.Web.UI.ImageClickEventHandler(this.btnCheck_Click);
        this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
        this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.btnAddDetail.ServerClick += new System.EventHandler(this.btnAddDetail_ServerClick);

    }
    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        // On a postback, the detail DataSet stored for a new sheet is taken from Session again, so
        // add, delete and save work on that table.
        if (IsPostBack && Session["PdMainPlanEdit_Detail"] != null)
        {
            dsDetail = (DataSet)Session["PdMainPlanEdit_Detail"];
            dtDetail = dsDetail.Tables[0];
        }
        if(!IsPostBack)
        {
            labSheetName.Text=Com.Beldador.Storage.TGlobal.Name_PdMainPlan;

            txSheetID.Value = Request.QueryString["SheetID"];
            // A non-empty SheetID opens an existing sheet; otherwise a new sheet is set up.
            if (txSheetID.Value != null && txSheetID.Value != "")
            {//修改订单
                pp.DataList(txSheetID.Value);
                txSheetNo.Text=pp.SheetNo;
                ddPlanType.SelectedValue=pp.PlanType;
                txPlanDate.Text=pp.PlanDate;
                txPNO.Text=pp.pNo;
                txMemo.Text=pp.Memo;
                txTotalMoney.Text=pp.TotalMoney;
                txTableMan.Text=pp.TableMan;
                txRecordTime.Text=DateTime.Parse(pp.RecordTime).ToString("yyyy-MM-dd");
                // Status 1 or 2 locks the sheet. Textboxes become read-only and the check image
                // shows, with another image for status 2. The action buttons are hidden, and so is
                // grid column 12, which holds the delete cell.
                if (pp.Status == "1" || pp.Status == "2")
                {//已审核
                    Tools.SetTextBoxReadOnly(this);
                    ImaCheck.Visible = true;
                    if (pp.Status == "2")
                    {
                        ImaCheck.ImageUrl = "../Images/ywc.gif";
                    }
                    btnCheck.Visible = false;
                    btnSave.Visible = false;
                    btnAddDetail.Visible = false;
                    KDataGrid1.Columns[12].Visible = false;
                    txCheckMan.Text = pp.CheckMan;
                    txCheckDate.Text = DateTime.Parse(pp.CheckDate).ToString("yyy-MM-dd");
                }
                KDataGrid1.ConnDs = ppd.GetDetailPages(txSheetID.Value);
                // The grid totals these three columns into its footer, which the footer branch of
                // ItemDataBound wraps into inputs.
                KDataGrid1.TotalField = "pNumber,fNumber,Moneys";
                KDataGrid1.BindGrid();
            }
            else
            {//新加订单
                txTableMan.Text = Session["EmpName"].ToString();
                txRecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                btnCheck.Visible = false;
                Image1.Visible = false;
                btnAddDetail.Visible = true;
                // A new sheet number is requested with the employee ID taken from Session.
                txSheetNo.Text=pp.GetSheetNo(Session["EmpID"].ToString());
                txTotalMoney.Text = "0.00";
                // GetDetailPages is called with "0" and its result is copied to give an editable
                // detail table. The copy is stored in Session so later postbacks reuse it.
                dsDetail = ppd.GetDetailPages("0").Copy();
                dtDetail = dsDetail.Tables[0];
                Session["PdMainPlanEdit_Detail"] = dsDetail;
                //处理datagrid
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.TotalField = "pNumber,fNumber,Moneys";
                KDataGrid1.BindGrid();
            }
            btnCheck.Attributes.Add("onclick", "return confirm('你要审核此单据吗？');");
            // Runs after the confirm handler is added, so a missing C right replaces it with the
            // no-right alert.
            IsPower();
        }
    }
    /// <summary>
    /// Applies rights for code 22001. Without M the save button is hidden. Without C the check
    /// button only shows an alert in the browser, and btnCheck_Click repeats the check on the
    /// server.
    /// </summary>
    private void IsPower()
    {
        if (!Com.Beldador.Storage.TGlobal.HaveRight(Page, 22001, "M", ""))
        {
            btnSave.Visible = false;
        }
        if (!Com.Beldador.Storage.TGlobal.HaveRight(Page, 22001, "C", ""))
        {
            btnCheck.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }
    //明细/////////////////////////////////////
    private DataSet dsDetail = new DataSet();
    /// <summary>
    /// Working detail table for a new sheet. Once Page_Load has set both fields, from Session or
    /// from the new copy, it is the first table of dsDetail.
    /// </summary>
    private DataTable dtDetail = new DataTable();
    /// <summary>
    /// 增加明细
    /// </summary>
        private void btnAddDetail_ServerClick(object sender, System.EventArgs e)
        {
            // txTemp carries the goods selection posted by the page. For an existing sheet,
            // AddDetail stores it against the sheet at once and the grid reloads from storage.
            if (this.txSheetID.Value != null && this.txSheetID.Value != "")
            {//更新记录
                if (this.txSheetID.Value == "" || this.txTemp.Value == "")
                {
                    // Nothing is selected, so the grid is only rebound and no line is added.
                    KDataGrid1.BindGrid();
                    return;
                }
                ppd.AddDetail(this.txTemp.Value, this.txSheetID.Value);
                this.txTemp.Value = "";
                KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
                KDataGrid1.BindGrid();
            }
            else
            {//新增记录
                if (txTemp.Value == "")
                {
                    KDataGrid1.BindGrid();
                    return;
                }
                DataView dv = new DataView();
                // For a new sheet, the selected goods are looked up and appended to dtDetail in
                // memory. pNumber, fNumber and Moneys are set to 0 and PNO is left empty; the
                // price comes from the goods row and the unit from its UnitName column.
                dv = ppd.GetGoods(txTemp.Value).Tables[0].DefaultView;
                DataRow dr;
                for (int i = 0; i < dv.Count; i++)
                {
                    dr = dtDetail.NewRow();
                    dr["GoodsCode"] = dv[i]["GoodsCode"];
                    dr["GoodsID"] = dv[i]["GoodsID"];
                    dr["GoodsName"] = dv[i]["GoodsName"];
                    dr["Model"] = dv[i]["Model"];
                    dr["Spec"] = dv[i]["Spec"];
                    dr["Unit"] = dv[i]["UnitName"];
                    dr["Price"] = dv[i]["Price"];
                    dr["pNumber"] = "0";
                    dr["fNumber"] = "0";
                    dr["Moneys"] = "0";
                    dr["PNO"] = "";
                    dtDetail.Rows.Add(dr);
                }
                // Cleared so the same selection is not added again on the next postback.
                this.txTemp.Value = "";
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.BindGrid();
            }
        }
    /// <summary>
    /// 删除明细
    /// </summary>
        private void KDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (this.txSheetID.Value != null && this.txSheetID.Value != "")
            {
                string hideText = e.Item.Cells[0].Text;
                string strDetailID = e.Item.Cells[1].Text;
                // Only a real row is deleted in storage. SaveDetail then stores the edits typed in
                // the grid rows before the reload from storage replaces them.
                if (hideText != this.KDataGrid1.HideText)
                {
                    ppd.DelSheetDetail(strDetailID);
                }
                this.SaveDetail();
                KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
                KDataGrid1.BindGrid();
            }
            else
            {
                // Typed edits are copied into dtDetail first, rebuilding it from the grid rows in
                // order, so ItemIndex points at the matching table row. Those rows are newly
                // added, so Delete removes the clicked one outright.
                this.SaveToTemp();
                dtDetail.Rows[e.Item.ItemIndex].Delete();
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.BindGrid();
            }
            // The money total is read back from the footer text of column 10 after the rebind.
            txTotalMoney.Text = KDataGrid1.Columns[10].FooterText;
        }
    /// <summary>
    /// 添加脚本页面对象属性
    /// </summary>
    private string TotalNumName = "";
    /// <summary>
    /// Comma-separated client ids of the number, fulfilled-number and money textboxes of each bound
    /// row, each id followed by a comma. For two rows the money list reads "id1,id2,".
    /// </summary>
    private string TotalfulfillNumName = "";
    private string TotalMoneyName="";
    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string hideText = e.Item.Cells[0].Text;
            // Header and footer have ItemIndex -1; filler rows whose first cell shows HideText are
            // skipped too.
            if (e.Item.ItemIndex != -1 && hideText != this.KDataGrid1.HideText)
            {
                TextBox txPrice = (TextBox)e.Item.Cells[7].FindControl("txPrice");
                string txPrice_Id = txPrice.ClientID;
                TextBox txNumber = (TextBox)e.Item.Cells[7].FindControl("txNumber");
                string txNumber_Id = txNumber.ClientID;
                TextBox txfulfillNumber = (TextBox)e.Item.Cells[7].FindControl("txfulfillNumber");
                TextBox txMoneys = (TextBox)e.Item.Cells[7].FindControl("txMoneys");

                string txFulNumber_Id = txfulfillNumber.ClientID;
                // Rows of a sheet loaded with status 1 or 2 are made read-only.
                if (pp.Status == "1" || pp.Status == "2")
                {
                    txPrice.ReadOnly = true;
                    txNumber.ReadOnly = true;
                    txfulfillNumber.ReadOnly = true;
                }
                TextBox txMoney = (TextBox)e.Item.Cells[7].FindControl("txMoneys");
                string txMoney_ID = txMoney.ClientID;

                TotalNumName = TotalNumName + txNumber_Id + ",";
                TotalfulfillNumName = TotalfulfillNumName + txFulNumber_Id + ",";
                TotalMoneyName = TotalMoneyName + txMoney_ID + ",";

                // Changing the price, number or fulfilled number calls the page script CalMoney
                // with the four textbox ids of this row.
                txPrice.Attributes.Add("onchange", "javascript:CalMoney('" + txPrice_Id +"','"+txNumber_Id  + "','" + txFulNumber_Id  + "','"+txMoney_ID+"');");
                txNumber.Attributes.Add("onchange", "javascript:CalMoney('" + txPrice_Id +"','"+txNumber_Id  + "','" + txFulNumber_Id  + "','"+txMoney_ID+"');");
                txfulfillNumber.Attributes.Add("onchange", "javascript:CalMoney('" + txPrice_Id +"','"+txNumber_Id  + "','" + txFulNumber_Id  + "','"+txMoney_ID+"');");
                // Key presses are limited to codes 48–57 and 46, the digits and the period.
                txPrice.Attributes.Add("onkeypress", "javascript:return ((event.keyCode>=48&&event.keyCode<=57)||(event.keyCode==46));");
                txPrice.Attributes.Add("onblur", "check(this)");
                txNumber.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57 || event.keyCode==46;");
                txNumber.Attributes.Add("onblur", "check(this)");
                txfulfillNumber.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57 || event.keyCode==46;");
                txfulfillNumber.Attributes.Add("onblur", "check(this)");
                txMoneys.Attributes.Add("onblur", "check(this)");
                // Cell 12 is the delete cell and asks for confirmation first.
                e.Item.Cells[12].Attributes.Add("onclick", "return confirm('你确定要删除此行吗？');");
                e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");
            }
            // The footer binds after all items, so the three id lists are complete when they are
            // written out as script variables.
            if (e.Item.ItemType == ListItemType.Footer)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<script language='JavaScript'>\n");
                sb.Append("var TotalNumName='" + TotalNumName + "';\n");
                sb.Append("var TotalfulfillNumName='" + TotalfulfillNumName + "';\n");
                sb.Append("var TotalMoneyName='" + TotalMoneyName + "';\n");
                sb.Append("</script>\n");
                Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "JavaScriptObj", sb.ToString());
                // The grid's footer totals in cells 8–10 are wrapped in read-only inputs with ids
                // SumNum, SumFulNum and SumMoney, each keeping its total as the value.
                e.Item.Cells[8].Text="<INPUT id='SumNum' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='"+e.Item.Cells[8].Text+"'>";
                e.Item.Cells[9].Text ="<INPUT id='SumFulNum' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[9].Text + "'>"; 
                e.Item.Cells[10].Text = "<INPUT id='SumMoney' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[10].Text + "'>"; 
            }
        }
    ////数据存取///////////////////////////////////////
    /// <summary>
    ///保存datagrid内容
    /// </summary>
    private void SaveDetail()
    {
        // Writes each real grid row back to storage by the detail ID in cell 1. Empty textboxes
        // count as 0, and money is price times number, leaving out fNumber: a price of 2.5 and a
        // number of 4 store "10.0". Text that is not a number makes Convert.ToDecimal throw, and
        // the catch passes the exception on. Every row gets the sheet's current PNO.
        foreach (DataGridItem dg in KDataGrid1.Items)
        {
            string hideText = dg.Cells[0].Text;
            string strDetailID = dg.Cells[1].Text;
            if (hideText != this.KDataGrid1.HideText)
            {
                try
                {
                    TextBox txPrice = (TextBox)dg.FindControl("txPrice");

                    decimal pPrice = txPrice.Text == "" ? 0 : Convert.ToDecimal(txPrice.Text);
                    TextBox txNumber = (TextBox)dg.FindControl("txNumber");

                    decimal pNumber = txNumber.Text == "" ? 0 : Convert.ToDecimal(txNumber.Text);

                    TextBox txfulfillNumber = (TextBox)dg.FindControl("txfulfillNumber");

                    decimal fNumber = txfulfillNumber.Text == "" ? 0 : Convert.ToDecimal(txfulfillNumber.Text);
                    string moneys = Convert.ToString(pPrice * pNumber);
                    string pNo = this.txPNO.Text;
                    ppd.UpdateSheetDetail(pPrice, pNo, pNumber, fNumber, moneys, strDetailID);

                }
                catch 
                {
                    throw;
                }

            }
        }
    }

    /// <summary>
    /// 保存主单
    /// </summary>
    private void SaveMainTable()
    {
        // Copies the header fields into pp and updates the existing sheet named by the hidden
        // SheetID; the check fields are not written here.
        pp.SheetNo = this.txSheetNo.Text;
        pp.PlanType = ddPlanType.SelectedValue;
        pp.PlanDate = txPlanDate.Text;
        pp.pNo = txPNO.Text ;
        pp.TotalMoney = txTotalMoney.Text;
        pp.TableMan = txTableMan.Text;
        pp.RecordTime = txRecordTime.Text;
        pp.Memo = txMemo.Text;
        pp.UpMainSheet(txSheetID.Value);
    }
    /// <summary>
    /// 保存数据单据
    /// </summary>
    private void SaveSheetData()
    {
        pp.SheetNo = this.txSheetNo.Text;
        pp.PlanType = ddPlanType.SelectedValue;
        pp.PlanDate = txPlanDate.Text;
        pp.pNo = txPNO.Text;
        pp.TotalMoney = txTotalMoney.Text;
        pp.TableMan = txTableMan.Text;
        pp.RecordTime = txRecordTime.Text;
        pp.Memo = txMemo.Text;
        // Detail lines are written only when the main insert returns a positive result. The new
        // sheet's ID is then looked up by its sheet number.
        if (pp.AddMainSheet() > 0)
        {
            string SheetID = pp.GetSheetID(txSheetNo.Text);
            foreach (DataGridItem dg in KDataGrid1.Items)
            {
                if (dg.Cells[0].Text != KDataGrid1.HideText)
                {
                    ppd.SheetID = SheetID;
                    ppd.GoodsID = dg.Cells[2].Text;
                    // Cell 0 holds the goods code, the same cell that is compared with HideText
                    // above.
                    ppd.GoodsCode = dg.Cells[0].Text;
                    ppd.GoodsName = dg.Cells[3].Text;
                    ppd.Model = dg.Cells[4].Text;
                    ppd.Spec = dg.Cells[5].Text;
                    ppd.Unit = dg.Cells[6].Text;
                    TextBox txPrice = (TextBox)dg.FindControl("txPrice");
                    ppd.Price = txPrice.Text == "" ? "0" : txPrice.Text;
                    TextBox txNumber = (TextBox)dg.FindControl("txNumber");
                    ppd.pNumber = txNumber.Text == "" ? "0" : txNumber.Text;
                    TextBox txfulfillNumber = (TextBox)dg.FindControl("txfulfillNumber");
                    ppd.fNumber = txfulfillNumber.Text == "" ? "0" : txfulfillNumber.Text;
                    ppd.PNO = txPNO.Text;
                    TextBox txMoneys = (TextBox)dg.FindControl("txMoneys");
                    // Unlike in SaveDetail, money is taken as typed in the row, with empty meaning
                    // 0.
                    ppd.Moneys = txMoneys.Text == "" ? "0" : txMoneys.Text; ;
                    ppd.AddSheetDetail();
                }
            }
        }
    }

    /// <summary>
    /// 当临时表（新增记录）
    /// </summary>
    private void SaveToTemp()
    {
        //先清空临时表
        dtDetail.Clear();
        // Rebuilds dtDetail from the grid rows so values typed in the browser become table data.
        // Empty textboxes become "0", and PNO comes from cell 11.
        DataRow dr;
        foreach (DataGridItem dg in KDataGrid1.Items)
        {
            if (dg.Cells[0].Text != KDataGrid1.HideText)
            {
                dr = dtDetail.NewRow();
                dr["GoodsCode"] = dg.Cells[0].Text;
                dr["GoodsID"] = dg.Cells[2].Text;
                dr["GoodsName"] = dg.Cells[3].Text;
                dr["Model"] = dg.Cells[4].Text;
                dr["Spec"] = dg.Cells[5].Text;
                dr["Unit"] = dg.Cells[6].Text;
                TextBox textBoxPrice = (TextBox)dg.FindControl("txPrice");
                dr["Price"] = textBoxPrice.Text == "" ? "0" : textBoxPrice.Text;
                TextBox textBox = (TextBox)dg.FindControl("txNumber");
                dr["pNumber"] = textBox.Text == "" ? "0" : textBox.Text;
                textBox = (TextBox)dg.FindControl("txfulfillNumber");
                dr["fNumber"] = textBox.Text == "" ? "0" : textBox.Text;
                textBox = (TextBox)dg.FindControl("txMoneys");
                dr["Moneys"] = textBox.Text == "" ? "0" : textBox.Text;
                dr["PNO"] = dg.Cells[11].Text;
                dtDetail.Rows.Add(dr);
            }
        }
    }

   
    /// <summary>
    /// 保存主、子单
    /// </summary>
    private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        ///检查是否有明细;如果是空的提示不能保存
        if (KDataGrid1.ConnDs.Tables[0].Rows.Count==0)
        {
            // The grid's current data source has no rows, so nothing is saved and the grid is only
            // rebound.
            Tools.ShowMessage(KPopupWin1, "提示", "单据明细为空，不能保存！", 340, 180);
            KDataGrid1.BindGrid();
            return;
        }
        // For an existing sheet, the details are saved from the grid before the reload replaces
        // the rows, and the header is saved after that.
        if (this.txSheetID.Value != null && this.txSheetID.Value != "")
        {//更新记录
            ///保存子表
            SaveDetail();
            //显示datagrid
            KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
            KDataGrid1.BindGrid();
            //保存主表
            SaveMainTable();
            Tools.ShowMessage(KPopupWin1, "提示", "数据保存成功！", 300, 240);
            //关闭
            Response.Write("<script language=javascript>window.returnValue=1; alert('数据保存成功');window.close();</script>");
        }
        else
        {//新增记录
            //保存到临时表
            SaveToTemp();
            //保存数据
            SaveSheetData();
            //显示datagrid
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
            Tools.ShowMessage(KPopupWin1, "提示", "数据保存成功！", 300, 240);
            //关闭
            Response.Write("<script language=javascript>window.returnValue=1;alert('数据保存成功'); window.close();</script>");
            // After the insert, the page switches to edit mode for the new sheet: the check button
            // shows and txSheetID gets the new ID. Page_Load is called directly, and on this
            // postback only its Session reload part runs.
            btnCheck.Visible = true;
            Image1.Visible = true;
            txSheetID.Value = pp.GetSheetID(txSheetNo.Text);
            Page_Load(null,null);

        }
    }
    /// <summary>
    /// 审核订单
    /// </summary>
    private void btnCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Repeats the C right check on the server. Without the right, nothing changes and the grid
        // is only rebound.
        if (!Com.Beldador.Storage.TGlobal.HaveRight(Page, 22001, "C", ""))
        {
            KDataGrid1.BindGrid();
            return;
        }
        // Detail edits are saved before CheckSheet records the checker name from Session. The page
        // is then locked the same way Page_Load locks a checked sheet.
        SaveDetail();
        pp.CheckSheet(txSheetID.Value,Session["EmpName"].ToString());
        //状态改变
        ImaCheck.Visible = true;
        btnCheck.Visible = false;
        btnSave.Visible = false;
        btnAddDetail.Visible = false;
        KDataGrid1.Columns[12].Visible = false;
        txCheckMan.Text = Session["EmpName"].ToString();
        txCheckDate.Text = System.DateTime.Now.ToString("yyy-MM-dd");
        KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
        KDataGrid1.BindGrid();
        Tools.ShowMessage(KPopupWin1, "提示", "审核成功！", 300, 240);
        Response.Write("<script language=javascript>window.returnValue=1;alert('数据保存成功'); window.close();</script>");

    }
}
