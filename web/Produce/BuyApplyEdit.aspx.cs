/*
 * Edits one purchase request sheet. On first load it either loads an existing sheet named by the
 * SheetID query value and binds its detail rows from the database, or it prepares a new sheet
 * whose detail rows are held only in a session DataSet. The txSheetID hidden field decides the
 * path every handler takes. With an ID, adding, deleting, saving and checking write straight to
 * the database and then rebind from it. Without one, rows stay in the session table, are refreshed
 * from the grid's text boxes by SaveToTemp, and are written together with the header by
 * SaveSheetData on the first save.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Produce_BuyApplyEdit : PageBase
{
    /// <summary>
    /// Created anew on each request, so the values DataList fills in (Status, DeptID and so on)
    /// exist only in a request where DataList ran.
    /// </summary>
    TBuyApply ba=new TBuyApply();
    TBuyApplyDetail bad = new TBuyApplyDetail();
    TQualityCheckRecord qc = new TQualityCheckRecord();
    /// <summary>
    /// Kept in session under one fixed key, so it survives postbacks and is shared by every open
    /// copy of this page in the same session; it carries the rows of a sheet that has no ID yet.
    /// </summary>
    System.Data.DataSet dsDetail
    {
        get { return Session["BuyApplyEdit_dsDetail"] as System.Data.DataSet; }
        set { Session["BuyApplyEdit_dsDetail"] = value; }
    }
    /// <summary>
    /// Always reads the first table of dsDetail; the setter discards what it is given, so assigning
    /// dtDetail changes nothing.
    /// </summary>
    System.Data.DataTable dtDetail
    {
        get { return dsDetail.Tables[0]; }
        set { }
    }

    /// <summary>
    /// These three strings collect comma-terminated client IDs of each row's text boxes during grid
    /// binding, e.g. two rows give "id1,id2,"; footer binding writes them out as script variables.
    /// </summary>
    string TotalMoneyName=""; //采购金额
    string TotalNumName=""; //采购数量
    string TotalUseNumName = ""; //请购数量
    #region Web 窗体设计器生成的代码
    /// <summary>
    /// Handlers are attached before base.OnInit so they are in place when postback events are
    /// raised.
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
    /// 设计器支持所需的方法 -  不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnCheck.Click += new System.Web.UI.ImageClickEventHandler(this.btnCheck_Click);
        this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
        this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
        this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.btAddSource.ServerClick += new System.EventHandler(this.btAddSource_ServerClick);

    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // An absent or empty SheetID means a new sheet; every later handler repeats this test
            // on txSheetID.
            txSheetID.Value = Request.QueryString["SheetID"];

            labSheetName.Text =TGlobal.Name_BuyApply ;
            
            // The company must be set before BinDept, which loads that company's departments; the
            // employee's own department is then preselected.
            txCompID.Value = ba.GetCompID(Session["cEmpID"].ToString());
            BinDept();
            ddlDept.SelectedValue = ba.GetDeptID(Session["cEmpID"].ToString());

            if(txSheetID.Value!=null && txSheetID.Value!="")
            {
                ba.DataList(txSheetID.Value);

                if(ba.DeptID!="")
                {
                    // Setting SelectedValue to a value missing from the list throws, and the catch
                    // keeps the employee's department instead.
                    try
                    {
                        ddlDept.SelectedValue = ba.DeptID;
                    }catch{}
                }

                // Status "1" or "2" locks the sheet; "2" only swaps the stamp image.
                if(ba.Status=="1" || ba.Status=="2")
                {
                    ZDClass.Tools.SetTextBoxReadOnly(this); //全部都为只读
                    btnCheck.Visible = false;
                    btnSave.Visible = false;
                    ImaCheck.Visible = true ;
                    if (ba.Status == "2")
                    {
                        ImaCheck.ImageUrl = "../Images/yzj.gif";
                    }
                    btAddSource.Visible = false ;
                    txCheckMan.Text = ba.CheckPerson;
                    // Column 12 is the delete column, hidden once the sheet is locked.
                    KDataGrid1.Columns[12].Visible = false;
                    
                }

                txSheetNo.Value = ba.SheetNo ;
                txToMoney.Text = ba.TotalMoney.ToString();
                txReason.Text = ba.BuyReason ;
                txMemo.Text = ba.Memo;

                txApplyMan.Text =ba.ApplyPerson ;
                // Dates are stored as strings: empty stays empty, any other value is parsed and
                // shown as yyyy-MM-dd, and a value that is not a date throws FormatException.
                txApplyTime.Text =ba.ApplyTime ==""? "":  DateTime.Parse(ba.ApplyTime ) .ToString("yyyy-MM-dd");
                txWriteMan.Text = ba.TablePerson;
                txWriteTime.Text = ba.WriteDate == ""? "": DateTime.Parse(ba.WriteDate).ToString("yyyy-MM-dd");
                txCheckMan.Text = ba.CheckPerson ;
                txCheckTime.Text = ba.CheckDate==""? "":  DateTime.Parse(ba.CheckDate).ToString("yyyy-MM-dd");

                txSupplierID.Value = ba.SupplierID;
                txSupplierName.Text = ba.SupplierName;
                txGetGoodsDate.Text = ba.GetGoodsDate == ""? "": DateTime.Parse(ba.GetGoodsDate).ToString("yyyy-MM-dd");

                txQcID.Value = ba.QcID;
                // The quality check panel appears only when the sheet is linked to a check record.
                if (txQcID.Value != "")
                {
                    plQc.Visible = true;
                    txQcNo.Text = qc.GetSheetNo(txQcID.Value);
                }

                KDataGrid1.ConnDs = bad.GetDetailPages(txSheetID.Value); 
                // The listed columns are summed into the grid footer; SaveMainTable later reads
                // the money total back from column 11's footer.
                KDataGrid1.TotalField = "UseNumber,Number,Moneys,CurStoreNums";
                KDataGrid1.BindGrid();
                 
            }
            else
            {
                Image1.Visible = false;
                btAddSource.Visible = true;
                btnCheck.Visible = false;

                txApplyTime.Text = DateTime.Now.ToString("yyyy-MM-dd");
                txWriteTime.Text = DateTime.Now.ToString("yyyy-MM-dd");
                
                txWriteMan.Text = Session["EmpName"].ToString() ;
                txSheetNo.Value = ba.GetSheetNo(Session["EmpID"].ToString());

                txToMoney.Text = "0.00";
                              
                // The detail query for sheet ID "0" supplies the column layout, and Copy gives the
                // session its own DataSet, separate from the one the query returned.
                dsDetail = bad.GetDetailPages("0").Copy ();              
                dtDetail = dsDetail.Tables[0];
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.TotalField = "UseNumber,Number,Moneys,CurStoreNums";
                KDataGrid1.BindGrid();  
            }
            // IsPower may overwrite this onclick with a no-rights alert, so it must run after this
            // line.
            btnCheck.Attributes.Add("onclick","return confirm('你要审核此单据吗？');");
            IsPower();
        }
    }
    private void BinDept()
    {
        // Reads txCompID, so it must run after the company is set.
        ddlDept.DataSource  = ba.GetDept(txCompID.Value);
        ddlDept.DataTextField = "DeptName";
        ddlDept.DataValueField = "DeptID";
        ddlDept.DataBind();
    }

    private void btnCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)// 审核
    {
        // Right 22008 with action "C" is the check right; without it the grid is only rebound so
        // it does not render empty.
        if (!TGlobal.HaveRight(this.Page, 22008, "C", ""))
        {
            KDataGrid1.BindGrid();
            return;
        }
        // Grid edits are saved before the status changes, so the checked sheet carries the values
        // on screen.
        SaveDetail();
        ba.UpStatus(Session["EmpName"].ToString(),txSheetID.Value);
        ImaCheck.Visible = true;
        btnCheck.Visible = false;
        btnSave.Visible = false;
        btAddSource.Visible = false;
        KDataGrid1.Columns[12].Visible = false;
        txCheckMan.Text = Session["EmpName"].ToString();
        txCheckTime.Text = DateTime.Now.ToString("yyyy-MM-dd");
        KDataGrid1.ConnDs = bad.GetDetailPages(txSheetID.Value); 
        KDataGrid1.BindGrid();
        ZDClass.Tools.ShowMessage(KPopupWin1,"提示","审核成功！",300,240); 
        // Sets the dialog return value so the opener can tell that something changed.
        Response.Write("<script language=javascript>window.returnValue=1;</script>");
    }

    private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)// 保存
    {
        // Refuses to save when the grid's bound data has no rows.
        if (KDataGrid1.ConnDs.Tables[0].Rows.Count == 0)
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "单据明细为空，不能保存！", 340, 180);
            KDataGrid1.BindGrid();  
            return ;
        }

        if(txSheetID.Value!=null && txSheetID.Value!="")
        {
            // Order matters: details are saved, the grid is rebound so footer totals reflect the
            // saved values, and only then does SaveMainTable take the total from the footer.
            SaveDetail();
            KDataGrid1.ConnDs = bad.GetDetailPages(txSheetID.Value); 
            KDataGrid1.BindGrid();
            SaveMainTable();
            ZDClass.Tools.ShowMessage(KPopupWin1,"提示","数据保存成功！",300,240); 
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
        }
        else
        {
            // The grid's typed values are copied into the session table first, the header and rows
            // are inserted, and the grid is rebound from the session copy.
            SaveToTemp();
            SaveSheetData();
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
            ZDClass.Tools.ShowMessage(KPopupWin1,"提示","数据保存成功！",300,240); 
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
            btnCheck.Visible = true;
            Image1.Visible = true ;
            // Looks up the new ID by sheet number so that later postbacks take the existing-sheet
            // path.
            txSheetID.Value = ba.GetSheetID(txSheetNo.Value);
            // Page_Load does its work only when IsPostBack is false.
            Page_Load(null,null);
            KDataGrid1.ConnDs = bad.GetDetailPages(txSheetID.Value);
            KDataGrid1.BindGrid();
        }
    }

   

    /// <summary>
    /// txTemp holds a list of goods IDs set on the client; after it is used it is cleared so the
    /// same goods are not added again.
    /// </summary>
    private void btAddSource_ServerClick(object sender, System.EventArgs e)//添加源表
    {
       if(txSheetID.Value!=null && txSheetID.Value!="")
       {
           // txSheetID is already known to be non-empty here, so in practice only an empty txTemp
           // returns early.
           if(txSheetID.Value=="" || txTemp.Value =="")
           {
               KDataGrid1.BindGrid();
               return ;
           }

            // For a saved sheet the goods are inserted as detail rows directly in the database.
            bad.AddDetail(txTemp.Value,txSheetID.Value);

            txTemp.Value = "";
            KDataGrid1.ConnDs = bad.GetDetailPages(txSheetID.Value); 
            KDataGrid1.BindGrid();
        }
        else //新增时
        {        
            if(txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
                return;
            }       
            
            System.Data.DataView dv;
            int i;

            System.Data.DataRow dr;

            string s = txTemp.Value;       

            string[] s1 = s.Split(',');

            dv =new System.Data.DataView();

            // For a new sheet the goods rows come back from the database and are appended to the
            // session table.
            dv = bad.GetGoods(txTemp.Value ).Tables[0].DefaultView ;

            for(i =0;i<dv.Count;i++)
            {
                // Each row copies code, name, model, spec, unit, price and stock from the goods
                // data; requested quantity, purchase quantity and money start at "0" and are
                // converted to the column types when assigned.
                dr = dtDetail.NewRow ();
                dr["GoodsID"] =dv[i]["GoodsID"];
                dr["GoodsNo"] =dv[i]["GoodsCode"];
                dr["Goodsname"] =dv[i]["GoodsName"];
                dr["Model"] =dv[i]["Model"];
                dr["Spec"] =dv[i]["Spec"];
                dr["UnitName"] =dv[i]["UnitName"];
                dr["Price"] =dv[i]["Price"];
                dr["UseNumber"] = "0";
                dr["Number"] = "0";
                dr["CurStoreNums"] =dv[i]["CurStoreNums"];
                dr["Moneys"] = "0";
                dtDetail.Rows.Add(dr);
            }

            txTemp.Value = "";

            KDataGrid1.ConnDs = dsDetail;

            KDataGrid1.BindGrid();

        }
    }

    private void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) //翻页
    {
        // Rows are reloaded from the database by txSheetID before the new page is bound.
        KDataGrid1.CurrentPageIndex = e.NewPageIndex;
        KDataGrid1.ConnDs = bad.GetDetailPages(txSheetID.Value); 
        KDataGrid1.BindGrid();
    }

    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // A first cell equal to HideText marks a filler row, and ItemIndex is -1 for the header
        // and footer, so only real data rows are wired.
        string strGoodsID = e.Item.Cells[0].Text;

        if (e.Item.ItemIndex != -1 && strGoodsID != KDataGrid1.HideText )
        {
            TextBox txPrice = (TextBox)e.Item.Cells[7].FindControl("txPrice");
            string strPrice = txPrice.ClientID;
            TextBox txUseNumber = (TextBox)e.Item.Cells[7].FindControl("txUseNumber");
            string strUseNumber = txUseNumber.ClientID;
            TextBox txNumberEdit = (TextBox)e.Item.Cells[7].FindControl("txNumberEdit");
            string strNumberEdit = txNumberEdit.ClientID;

            // Only status "1" makes the inputs read-only here, and ba.Status is set only when
            // DataList ran in this request.
            if (ba.Status == "1") //已审核,只读，不允许输入
            {
                txPrice.ReadOnly = true;
                txUseNumber.ReadOnly = true;
                txNumberEdit.ReadOnly = true;
            }

            TextBox txMoneys = (TextBox)e.Item.Cells[7].FindControl("txMoneys");
            string strMoney = txMoneys.ClientID;
            
            TotalNumName = TotalNumName + strNumberEdit + ",";
            TotalMoneyName = TotalMoneyName + strMoney + ",";
            TotalUseNumName = TotalUseNumName + strUseNumber + ",";


            // All three inputs call CalMoney with the same four IDs, so a change to price,
            // requested quantity or quantity recalculates that row's money on the client.
            txPrice.Attributes.Add("onchange", "javascript:CalMoney('" + strPrice + "','" + strUseNumber + "','" + strNumberEdit + "','" + strMoney  + "');");
            txNumberEdit.Attributes.Add("onchange", "javascript:CalMoney('" + strPrice + "','" + strUseNumber + "','" + strNumberEdit + "','" + strMoney + "');");
            txUseNumber.Attributes.Add("onchange", "javascript:CalMoney('" + strPrice + "','" + strUseNumber + "','" + strNumberEdit + "','" + strMoney + "');");

            // Only keyCodes 48–57 (digits) and 46 ('.') pass, which blocks minus signs and letters
            // while typing.
            txPrice.Attributes.Add("onkeypress", "javascript:return ((event.keyCode>=48&&event.keyCode<=57)||(event.keyCode==46));");
            txNumberEdit.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57 || event.keyCode==46;");
            txUseNumber.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57 || event.keyCode==46;");

            // Puts a confirm on the delete cell; OnGridFoucsClick highlights the clicked row.
            e.Item.Cells[12].Attributes.Add("onclick", "return confirm('你确定要删除此行吗？');");
            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);"); //数据列单选
        }

        // The footer is bound after all items, so the three ID lists are complete by this point; a
        // script block registered again under the same type and key is ignored, so only the first
        // registration in a request is emitted.
        if (e.Item.ItemType == ListItemType.Footer)
        {
            System.Text.StringBuilder strScript = new System.Text.StringBuilder();

            strScript.Append("<script language='JavaScript'>\n");
            strScript.Append("var TotalUseNumName='" + TotalUseNumName + "';\n"); //存放请购数量汇总列的ID
            strScript.Append("var TotalNumName='" + TotalNumName + "';\n"); //存放数量汇总列的ID
            strScript.Append("var TotalMoneyName='" + TotalMoneyName + "';\n"); //存放总金额汇总列的ID
            strScript.Append("</script>\n");
            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "JavaScriptObj", strScript.ToString());

            // Each footer total is wrapped in a read-only input with a fixed ID so client script
            // can update it; the value is the total the grid computed for that column.
            e.Item.Cells[8].Text = "<INPUT id='SumUseNum' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[8].Text + "'>";
            e.Item.Cells[9].Text = "<INPUT id='SumNum' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[9].Text + "'>";
            e.Item.Cells[11].Text = "<INPUT id='SumMoney' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[11].Text + "'>";

        }
    }
    private void KDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) //明细表-删除
    {

        // For a saved sheet the row is deleted in the database by the ID in cell 1; filler rows
        // are skipped.
        if(txSheetID.Value!=null && txSheetID.Value!="")
        {
            string strdetailid = e.Item.Cells[0].Text;
            string strID = e.Item.Cells[1].Text;

            if (strdetailid != KDataGrid1.HideText)
            {
                bad.DeltBuyApplyDetail(strID);
            }

            // Remaining rows' edits are saved before the reload so the rebind does not lose them.
            SaveDetail();
            KDataGrid1.ConnDs = bad.GetDetailPages(txSheetID.Value); 
            KDataGrid1.BindGrid();
        }
        else
        {
            // SaveToTemp rebuilds the table from the grid items, so row positions line up with
            // ItemIndex; the rows are newly added, so Delete removes the row outright.
            SaveToTemp();
            dtDetail.Rows[e.Item.ItemIndex].Delete();
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
            // The money total is refreshed from the footer computed during the rebind.
            txToMoney.Text = KDataGrid1.Columns[11].FooterText;
        } 
    }

    /// <summary>
    /// Writes each data row's text box values back to the database by the row ID in cell 1.
    /// </summary>
    private void SaveDetail() //保存单据明细
    {
        string strGoodsID="";
        string strID="";
        foreach (DataGridItem dgi in KDataGrid1.Items)
        {
            strGoodsID = dgi.Cells[0].Text;
            strID = dgi.Cells[1].Text;
            if (strGoodsID != KDataGrid1.HideText)
            {
            try
            {
                TextBox txPrice = (TextBox)dgi.FindControl("txPrice");
                // An empty input counts as 0; non-numeric text makes Convert.ToDecimal throw, and
                // the catch rethrows it.
                decimal price = txPrice.Text == "" ? 0 : Convert.ToDecimal(txPrice.Text);
                TextBox txUseNumber = (TextBox)dgi.FindControl("txUseNumber");
                decimal usenumber = txUseNumber.Text == "" ? 0 : Convert.ToDecimal(txUseNumber.Text);
                TextBox txNumberEdit = (TextBox)dgi.FindControl("txNumberEdit");
                decimal number = txNumberEdit.Text == "" ? 0 : Convert.ToDecimal(txNumberEdit.Text);
                // Money is price times purchase quantity, not the requested quantity: 2.5 × 4
                // gives "10.0".
                string total = Convert.ToString(price * number);

                bad.UpdateSheetDetail(price,usenumber,number, total, strID);
            }
            catch { throw; }
            }
        }
    }

    /// <summary>
    /// Copies header fields to ba and updates the existing sheet; the total comes from column 11's
    /// footer, so the grid must be rebound first.
    /// </summary>
    private void SaveMainTable() //保存主表
    {
        // ApplyTime has its quotes doubled but is not wrapped in quotes, whereas GetGoodsDate
        // below becomes either a quoted string or the literal word null.
        ba.ApplyTime = txApplyTime.Text.Replace("'", "''");
        ba.BuyReason = txReason.Text;
        ba.ApplyPerson = txApplyMan.Text;
        ba.TablePerson = txWriteMan.Text;
        ba.WriteDate = txWriteTime.Text;
        ba.TotalMoney = KDataGrid1.Columns[11].FooterText;
        ba.DeptID = ddlDept.SelectedValue;
        ba.Memo = txMemo.Text;

        // An empty supplier is passed as the text null.
        ba.SupplierID = txSupplierID.Value == "" ? "null" : txSupplierID.Value;
        ba.SupplierName = txSupplierName.Text;
        ba.GetGoodsDate = txGetGoodsDate.Text == "" ? "null" : "'" + txGetGoodsDate.Text.Replace("'", "''") + "'";

        ba.UpdateSheet(txSheetID.Value);
        txToMoney.Text = KDataGrid1.Columns[11].FooterText;
    }

    /// <summary>
    /// Inserts the header, then looks up the new sheet ID by sheet number and inserts one detail
    /// row per grid item.
    /// </summary>
    private void SaveSheetData() //新增时
    {
        ba.SheetNo = txSheetNo.Value ;
        ba.BuyReason = txReason.Text;
        // Dates become quoted strings with doubled quotes, or the word null when empty.
        ba.ApplyTime = txApplyTime.Text == "" ? "null" : "'" + txApplyTime.Text.Replace("'", "''") + "'";
        ba.ApplyPerson = txApplyMan.Text;
        ba.TablePerson = txWriteMan.Text;
        ba.WriteDate = txWriteTime.Text == "" ? "null" : "'" + txWriteTime.Text.Replace("'", "''") + "'";
        // For a new sheet the total comes from txToMoney rather than from the footer.
        ba.TotalMoney = txToMoney.Text;
        ba.DeptID = ddlDept.SelectedValue;
        ba.Memo = txMemo.Text;

        ba.SupplierID = txSupplierID.Value == "" ? "null" : txSupplierID.Value;
        ba.SupplierName = txSupplierName.Text;
        ba.GetGoodsDate = txGetGoodsDate.Text == "" ? "null" : "'" + txGetGoodsDate.Text.Replace("'", "''") + "'";

        // Detail rows are written only if AddSheet reports a positive result.
        if (ba.AddSheet() > 0)
        {
            string sheetid = ba.GetSheetID(txSheetNo.Value);
            foreach (DataGridItem dgi in KDataGrid1.Items)
            {
                if (dgi.Cells[0].Text != KDataGrid1.HideText)
                {
                    bad.SheetID = sheetid;
                    // Cell layout: 0 goods code, 2 goods ID, 3 name, 4 model, 5 spec, 6 unit, 10
                    // stock; price, quantities and money come from the row's text boxes.
                    bad.GoodsID = dgi.Cells[2].Text;
                    bad.GoodsNo = dgi.Cells[0].Text;
                    bad.GoodsName = dgi.Cells[3].Text;
                    bad.Model = dgi.Cells[4].Text;
                    bad.Spec = dgi.Cells[5].Text;
                    bad.UnitName = dgi.Cells[6].Text;
                    TextBox txPrice = (TextBox)dgi.FindControl( "txPrice");
                    bad.Price = txPrice.Text  == "" ? "0" : txPrice.Text;
                    TextBox txUseNumber = (TextBox)dgi.FindControl("txUseNumber");
                    bad.UseNumber = txUseNumber.Text == "" ? "0" : txUseNumber.Text;
                    TextBox txNumberEdit = (TextBox)dgi.FindControl("txNumberEdit");
                    bad.Number = txNumberEdit.Text == "" ? "0" : txNumberEdit.Text;
                    bad.CurStoreNums = dgi.Cells[10].Text;
                    TextBox txMoneys = (TextBox)dgi.FindControl("txMoneys");
                    bad.Moneys = txMoneys.Text == "" ? "0" : txMoneys.Text;

                    bad.AddSheetDetail();

                }
            }
        }
    }

    /// <summary>
    /// Clears the session table and rebuilds it from the grid items currently rendered, turning
    /// empty inputs into "0", so the table holds only the items of the grid's current page.
    /// </summary>
    private void SaveToTemp() //将表格数据备份在临时表                                        
    {
        dtDetail.Clear();

        DataRow dr;

        foreach (DataGridItem dgi in KDataGrid1.Items)
        {
            if (dgi.Cells[0].Text != KDataGrid1.HideText)
            {
                dr = dtDetail.NewRow();
                dr["GoodsID"] = dgi.Cells[2].Text;
                dr["GoodsNo"] = dgi.Cells[0].Text;
                dr["Goodsname"] = dgi.Cells[3].Text;
                dr["Model"] = dgi.Cells[4].Text;
                dr["Spec"] = dgi.Cells[5].Text;
                dr["UnitName"] = dgi.Cells[6].Text;
                TextBox txPrice = (TextBox)dgi.FindControl("txPrice");
                dr["Price"] = txPrice.Text == "" ? "0" : txPrice.Text;
                TextBox txUseNumber = (TextBox)dgi.FindControl("txUseNumber");
                dr["UseNumber"] = txUseNumber.Text == "" ? "0" : txUseNumber.Text;
                TextBox txNumberEdit = (TextBox)dgi.FindControl("txNumberEdit");
                dr["Number"] = txNumberEdit.Text == "" ? "0" : txNumberEdit.Text;
                dr["CurStoreNums"] = dgi.Cells[10].Text;
                TextBox txMoneys = (TextBox)dgi.FindControl("txMoneys");
                dr["Moneys"] = txMoneys.Text == "" ? "0" : txMoneys.Text;

                dtDetail.Rows.Add(dr);
            }
        }
    }

    /// <summary>
    /// Right 22008 with action "M" controls saving and "C" controls checking; without the check
    /// right the button keeps its place but its onclick shows an alert and cancels the click.
    /// </summary>
    private void IsPower()
    {
        if (!TGlobal.HaveRight(this.Page, 22008, "M", "")) { btnSave.Visible = false; }//保存
        if (!TGlobal.HaveRight(this.Page, 22008, "C", "")) { btnCheck.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;"); }//审核
    }
}
