/*
 * Edits one piece-work wage sheet: a header plus a grid of per-employee detail rows. When the
 * query string carries a SheetID, the header and details are read through pc and pcd, and every
 * grid action writes straight back to the database. Without one, a new sheet is built in memory in
 * the session-held dsDetail/dtDetail, filled from a chosen dispatch order or work group, and
 * written to the database only when Save is pressed. Once a sheet's Status is "1" (checked), the
 * page hides its editing buttons and the grid's delete column.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

public partial class Produce_PdCalcEdit : PageBase
{
    /// <summary>
    /// Header data object. DataList fills its fields, and the save paths copy form values into it
    /// before AddCalcSheet or UpdateSheet. A new instance is made per request, so fields such as
    /// Status are set only on requests that call DataList.
    /// </summary>
    Com.Beldador.Storage.TPdCalc pc = new Com.Beldador.Storage.TPdCalc();
    /// <summary>
    /// Detail-row data object. GetDetailPages(sheetID) supplies the DataSet the grid binds to, and
    /// its fields are set one row at a time before AddCalcSheetDetail.
    /// </summary>
    Com.Beldador.Storage.TPdCalcDetail pcd = new Com.Beldador.Storage.TPdCalcDetail();
    /// <summary>
    /// Holds the unsaved detail rows of a new sheet across postbacks. The getter creates an empty
    /// DataSet the first time it is read. The session key is fixed, so every PdCalcEdit page in one
    /// session uses the same set.
    /// </summary>
    DataSet dsDetail
    {
        get { if (Session["PdCalcEdit_dsDetail"] == null) Session["PdCalcEdit_dsDetail"] = new DataSet(); return (DataSet)Session["PdCalcEdit_dsDetail"]; }
        set { Session["PdCalcEdit_dsDetail"] = value; }
    }
    /// <summary>
    /// Set to dsDetail.Tables[0] when a new sheet is started, so rows added here appear when
    /// dsDetail is bound to the grid.
    /// </summary>
    DataTable dtDetail
    {
        get { if (Session["PdCalcEdit_dtDetail"] == null) Session["PdCalcEdit_dtDetail"] = new DataTable(); return (DataTable)Session["PdCalcEdit_dtDetail"]; }
        set { Session["PdCalcEdit_dtDetail"] = value; }
    }

    /// <summary>
    /// The first request sets up either edit mode or new mode. Every request also checks txDbClick
    /// to reload the grid after the row dialog closes.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            this.labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdCalc;
            // The SheetID parameter picks the mode: any non-empty value means the sheet already
            // exists.
            this.txSheetID.Value = Request.QueryString["SheetID"];
            //编辑数据为列表数据
            if (this.txSheetID.Value != null && this.txSheetID.Value != "")
            {
                btnSendWork.Visible = false;
                // DataList loads the stored header into pc's fields, which are then copied into
                // the form.
                pc.DataList(txSheetID.Value);
                this.txNO.Text = pc.SheetNo;
                this.txClassID.Value = pc.ClassID.ToString();
                this.txCName.Value = pc.GetClassName();
                this.txPNO.Text = pc.pNo;
                this.txTFee.Text = pc.ToManFee;
                this.txTableMan.Text = pc.TableMan;
                // Dates are stored as strings. An empty string stays empty; anything else is
                // parsed and shown as yyyy-MM-dd, and DateTime.Parse throws if the text is not a
                // date.
                this.txTableDate.Text = pc.TableDate == "" ? "" : DateTime.Parse(pc.TableDate).ToString("yyyy-MM-dd");
                this.txCPerson.Text = pc.CheckPerson;
                this.txCDate.Text = pc.CheckDate == "" ? "" : DateTime.Parse(pc.CheckDate).ToString("yyyy-MM-dd");
                this.txMemo.Text = pc.Memo;
                this.txSendWorkID.Value = pc.SendWorkID;
                this.txSendWorkNo.Value = pc.GetSendWorkNo();
                //已审核后为只读
                if (pc.Status == "1")
                {
                    ZDClass.Tools.SetTextBoxReadOnly(this.Page);
                    this.ImageCheck.Visible = true;
                    this.btnSendWork.Visible = false;
                    this.btnAddDetail.Visible = false;
                    this.btnCheck.Visible = false;
                    this.btnSave.Visible = false;
                    this.btnCalc.Visible = false;
                    // Column 8 is the one whose cells get the delete confirm in
                    // KDataGrid1_ItemDataBound, so this index must match the grid layout.
                    this.KDataGrid1.Columns[8].Visible=false;
                }
                KDataGrid1.ConnDs = pcd.GetDetailPages(this.txSheetID.Value);
                KDataGrid1.TotalField = "ManFee";
                KDataGrid1.BindGrid();
            }
            //新增单据
            else
            {
                Image1.Visible = false;
                this.btnAddDetail.Visible = true;
                this.btnCheck.Visible = false;
                this.btnCalc.Visible = false;
                // The sheet number is generated from the session's EmpID. ToString throws if that
                // session value is missing.
                txNO.Text = pc.GetSheetNo(this.Session["EmpID"].ToString());
                this.txTFee.Text = "0.00";
                txTableMan.Text = this.Session["EmpName"].ToString();
                txTableDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.txCompID.Value = pc.GetCompID(this.Session["cEmpID"].ToString());
                // The details returned for sheet ID "0" give the column layout for new rows. Copy
                // gives the session its own DataSet, separate from the one returned.
                dsDetail = pcd.GetDetailPages("0").Copy();
                dtDetail = dsDetail.Tables[0];
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.TotalField = "ManFee";
                KDataGrid1.BindGrid();
            }

            btnCheck.Attributes.Add("onclick", "return confirm('你要审核此单据吗？');");
            this.txCName.Attributes.Add("readonly", "true");

            // Runs after the confirm is attached. For users without the check right, its onclick
            // value replaces the confirm.
            IsPower();
        }
        // The row double-click script is given the field name txDbClick. When that field comes
        // back as "1", the grid is reloaded from the database and the flag is cleared so the
        // reload happens once.
        if (this.txDbClick.Value == "1")
        {
            KDataGrid1.ConnDs = pcd.GetDetailPages(this.txSheetID.Value);
            KDataGrid1.BindGrid();
            this.txDbClick.Value = "";
        }
    }

    /// <summary>
    /// Right 22006 with "M" controls saving and calculating, and with "C" controls checking.
    /// Without "C" only the client click is blocked, so btnCheck_Click tests the right again.
    /// </summary>
    private void IsPower()
    {
        // 判断权限
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22006, "M", ""))
        {
            this.btnSave.Visible = false;
            this.btnCalc.Visible = false;
        }

        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22006, "C", ""))
            btnCheck.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
    }

    #region 事件处理

    /// <summary>
    /// txTemp carries the selected ID. For a saved sheet it goes to AddDetail and
    /// CreateCalcWageAdd. For a new sheet it selects the employees appended through GetEmpDoc.
    /// </summary>
    private void btnAddDetail_ServerClick(object sender, System.EventArgs e) 
    {
        if (this.txSheetID.Value != null && this.txSheetID.Value != "")
        {
            // With no txTemp value nothing is added; the grid is rebound as it is.
            if (this.txSheetID.Value == "" || this.txTemp.Value == "")
            {
                this.KDataGrid1.BindGrid();
                return;
            }
            pcd.AddDetail(this.txTemp.Value, this.txSheetID.Value);
            pc.CreateCalcWageAdd(this.txSendWorkID.Value, this.txTemp.Value);
            // Cleared so that a second click does not add the same entry again.
            this.txTemp.Value = "";
            this.KDataGrid1.ConnDs = pcd.GetDetailPages(this.txSheetID.Value);
            this.KDataGrid1.BindGrid();
        }
        else
        {
            // A new sheet needs a dispatch order chosen before employees can be appended.
            if (this.txSendWorkNo.Value == "" || this.txTemp.Value == "")
            {
                this.KDataGrid1.BindGrid();
                ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "请先选择派工单！", 300, 240);
                return;
            }

            // The dispatch order's start and finish times become each new row's StartDate and
            // CompleteDate.
            Com.Beldador.Storage.TPdSendWorker ps = new Com.Beldador.Storage.TPdSendWorker();
            ps.DataList(txSendWorkID.Value);
            string StartDate = ps.StartTime;
            string EndDate = ps.FinishTime;
            DataView MyView = new DataView();
            MyView = pc.GetEmpDoc(this.txTemp.Value).Tables[0].DefaultView;
            for (int i = 0; i < MyView.Count; i++)
            {                
                DataRow MyRow = dtDetail.NewRow();
                // DetailID takes the EmpID because no database detail row exists yet.
                // SaveSheetData reads the name, EmpID and date boxes, not this column.
                MyRow["DetailID"] = MyView[i]["EmpID"];
                MyRow["EmpName"] = MyView[i]["EmpName"];
                MyRow["EmpID"] = MyView[i]["EmpID"];
                MyRow["pNo"] = "";
                MyRow["CalcDate"] = DateTime.Now.ToString();
                MyRow["StartDate"] = StartDate;
                MyRow["CompleteDate"] = EndDate;
                // ManFee starts at "0". CalcWage fills it only after the sheet has been saved.
                MyRow["ManFee"] = "0";
                dtDetail.Rows.Add(MyRow);
            }

            this.KDataGrid1.ConnDs = dsDetail;
            this.KDataGrid1.BindGrid();
        }
    }

    /// <summary>
    /// The calc button is hidden for new sheets in Page_Load, so CalcWage normally runs with a
    /// stored sheet ID. The grid is then reloaded from the database to show the computed fees.
    /// </summary>
    private void btnCalc_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (this.txSheetID.Value != null && this.txSheetID.Value != "")
        {
            pc.CalcWage(this.txSheetID.Value);
        }
        this.KDataGrid1.ConnDs = pcd.GetDetailPages(this.txSheetID.Value);
        this.KDataGrid1.BindGrid();
    }

    private void btnCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Repeats the right check on the server, because the client-side alert only changes the
        // button's onclick.
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22006, "C", ""))
        {
            ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "对不起！您没有权限...", 300, 240);
            return;
        }
        // Grid edits are written first so that the checked sheet holds the dates currently on
        // screen.
        this.SaveDetail();
        pc.CheckSheet(this.txSheetID.Value, this.Session["EmpName"].ToString()??"");
        this.ImageCheck.Visible = true;
        Image1.Visible = true;
        this.btnSendWork.Visible = false;
        this.btnAddDetail.Visible = false;
        this.btnSave.Visible = false;
        this.btnCheck.Visible = false;
        this.btnCalc.Visible = false;
        // Hides the same controls as loading a checked sheet does, so the page stays consistent
        // without a reload.
        this.KDataGrid1.Columns[8].Visible = false;
        this.txCPerson.Text = this.Session["EmpName"].ToString();
        this.txCDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
        this.KDataGrid1.ConnDs = pcd.GetDetailPages(this.txSheetID.Value);
        this.KDataGrid1.BindGrid();
        ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "数据审核成功！", 300, 240);
        // Sets the dialog's returnValue to 1 for the page that opened it.
        Response.Write("<script language=javascript>window.returnValue=1;</script>");
    }

    private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Saving is refused when the bound detail set has no rows.
        if (this.KDataGrid1.ConnDs.Tables[0].Rows.Count == 0)
        {
            ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "单据明细为空，不能保存！", 340, 180);
            this.KDataGrid1.BindGrid();
            return;
        }
        // A saved sheet needs a class ID and batch number. Its detail rows are updated before the
        // header.
        if (this.txSheetID.Value != null && this.txSheetID.Value != "")
        {
            if (this.txClassID.Value == "" || this.txPNO.Text == "")
            {
                ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "班组名称或成品批号不能为空！", 300, 240);
                this.KDataGrid1.ConnDs = pcd.GetDetailPages(this.txSheetID.Value);
                this.KDataGrid1.BindGrid();
                return;
            }
            SaveDetail();
            SaveMainTable();
            this.KDataGrid1.ConnDs = pcd.GetDetailPages(this.txSheetID.Value);
            this.KDataGrid1.BindGrid();
            ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "数据保存成功！", 300, 240);
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
        }
        else
        {
            // A new sheet is validated on the class name, which btnSendWork_ServerClick fills from
            // txClassID.
            if (this.txCName.Value == "" || this.txPNO.Text =="")
            {
                ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "班组名称或成品批号不能为空！", 300, 240);
                this.KDataGrid1.ConnDs = dsDetail;
                this.KDataGrid1.BindGrid();
                return;
            }
            // dtDetail is rebuilt from the grid so the rebind at the end shows the dates as typed.
            // SaveSheetData itself reads the grid items directly.
            SaveToTemp();
            SaveSheetData();
            // Runs after SaveSheetData so the wage step finds the newly stored sheet for this
            // dispatch order.
            pc.AddCreateCalcWage(this.txSendWorkID.Value);
            this.KDataGrid1.ConnDs = dsDetail;
            this.KDataGrid1.BindGrid();
            ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "数据保存成功！", 300, 240);
            Response.Write("<script language=javascript>window.returnValue=1;</script>");

            this.btnCheck.Visible = true;
            this.Image1.Visible = true;
            this.btnCalc.Visible = true;
            // The new sheet's ID is looked up by its number, which switches later requests to the
            // saved-sheet paths.
            this.txSheetID.Value = pc.GetSheetID(this.txNO.Text);
            Page_Load(null, null);
            this.KDataGrid1.ConnDs = pcd.GetDetailPages(this.txSheetID.Value);
            this.KDataGrid1.BindGrid();

        }
        
    }

    /// <summary>
    /// Fills a new sheet from the chosen dispatch order: the total fee comes from the order, and
    /// one row is made for each employee of the class in txClassID.
    /// </summary>
    private void btnSendWork_ServerClick(object sender, System.EventArgs e)
    {
        if (this.txClassID.Value == "")
        {
            this.KDataGrid1.ConnDs = dsDetail;
            this.KDataGrid1.BindGrid();
            return;
        }
        this.txCName.Value = pc.GetClassName(this.txClassID.Value);

        // A dispatch order that already has a piece-work calculation is rejected, and the chosen
        // order, batch number and class name are cleared.
        if (pc.IsSendWorkCalc(this.txSendWorkID.Value))
        {
            ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "此派工单已计件,不能再计件！", 300, 240);
            this.txSendWorkNo.Value = "";
            this.txPNO.Text = "";
            this.txCName.Value = "";
            this.KDataGrid1.ConnDs = dsDetail;
            this.KDataGrid1.BindGrid();
            return;
        }

        this.txTFee.Text = pc.GetCalcFee(this.txSendWorkID.Value);
        Com.Beldador.Storage.TPdSendWorker ps = new Com.Beldador.Storage.TPdSendWorker();
        ps.DataList(txSendWorkID.Value);
        string StartDate = ps.StartTime;
        string EndDate = ps.FinishTime;
        // DataSet.Clear empties every table in dsDetail, including dtDetail, so the class's
        // employees replace any earlier rows instead of being added to them.
        dsDetail.Clear();
        DataView MyView = new DataView();
        MyView = pc.GetClassEmpDoc(this.txClassID.Value).Tables[0].DefaultView;
        for (int i = 0; i < MyView.Count; i++)
        {
            DataRow MyRow = dtDetail.NewRow();
            MyRow["DetailID"] = MyView[i]["EmpID"];
            MyRow["EmpName"] = MyView[i]["EmpName"];
            MyRow["EmpID"] = MyView[i]["EmpID"];
            MyRow["pNo"] = "";
            MyRow["CalcDate"] = DateTime.Now.ToString();
            MyRow["StartDate"] = StartDate;
            MyRow["CompleteDate"] = EndDate;
            MyRow["ManFee"] = "0";
            dtDetail.Rows.Add(MyRow);
        }

        this.KDataGrid1.ConnDs = dsDetail;
        this.KDataGrid1.BindGrid();

    }

    #endregion

    #region Web 窗体设计器生成的代码
    /// <summary>
    /// InitializeComponent wires the control events before base.OnInit runs.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.btnCheck.Click += new System.Web.UI.ImageClickEventHandler(this.btnCheck_Click);
        this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
        this.btnCalc.Click += new System.Web.UI.ImageClickEventHandler(this.btnCalc_Click);
        this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
        this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.btnSendWork.ServerClick += new System.EventHandler(this.btnSendWork_ServerClick);
        this.btnAddDetail.ServerClick += new System.EventHandler(this.btnAddDetail_ServerClick);

    }
    #endregion

    /// <summary>
    /// The page source depends on the mode: the database for a saved sheet, the session set for a
    /// new one.
    /// </summary>
    private void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        if (this.txSheetID.Value != null && this.txSheetID.Value != "")
        {
            this.KDataGrid1.CurrentPageIndex = e.NewPageIndex;
            this.KDataGrid1.ConnDs = pcd.GetDetailPages(this.txSheetID.Value);
        }
        else
        {
            this.KDataGrid1.CurrentPageIndex = e.NewPageIndex;
            this.KDataGrid1.ConnDs = dsDetail;
        }
        this.KDataGrid1.BindGrid();


    }

    /// <summary>
    /// For a saved sheet, rows whose first cell is not the grid's HideText are deleted by the
    /// DetailID in cell 1. The remaining edits are then written back and the grid is reloaded.
    /// </summary>
    private void KDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        if (this.txSheetID.Value != null && this.txSheetID.Value != "")
        {
            string hideText;
            hideText = e.Item.Cells[0].Text;
            string detailID = e.Item.Cells[1].Text;
            if (hideText != this.KDataGrid1.HideText)
            {
                pcd.DelSheetDetail(detailID);
            }
            this.SaveDetail();
            this.KDataGrid1.ConnDs = pcd.GetDetailPages(this.txSheetID.Value);
            this.KDataGrid1.BindGrid();
        }
        else
        {
            // The grid is first copied into dtDetail so typed dates survive, then the row at the
            // item's index is deleted. A row in the Added state is removed from the table outright
            // by Delete.
            SaveToTemp();

            dtDetail.Rows[e.Item.ItemIndex].Delete();
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
        }
    }

    /// <summary>
    /// ItemIndex is -1 for header and footer items. Rows whose first cell equals HideText are also
    /// skipped.
    /// </summary>
    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        string hideText;
        hideText = e.Item.Cells[0].Text;
        string detailID = e.Item.Cells[1].Text;
        if (e.Item.ItemIndex != -1)
        {
            if (hideText != this.KDataGrid1.HideText)
            {
                TextBox txCalcDate = (TextBox)e.Item.FindControl("txCalcDate");
                // Shows each date as yyyy-MM-dd. Empty text stays empty, and unparseable text
                // makes DateTime.Parse throw.
                txCalcDate.Text = txCalcDate.Text == "" ? "" : DateTime.Parse(txCalcDate.Text).ToString("yyyy-MM-dd");
                TextBox txSTime = (TextBox)e.Item.FindControl("txSTime");
                txSTime.Text = txSTime.Text == "" ? "" : DateTime.Parse(txSTime.Text).ToString("yyyy-MM-dd");
                TextBox txETime = (TextBox)e.Item.FindControl("txETime");
                txETime.Text = txETime.Text == "" ? "" : DateTime.Parse(txETime.Text).ToString("yyyy-MM-dd");

                if (pc.Status == "1")
                {
                    txCalcDate.ReadOnly = true;
                    txSTime.ReadOnly = true;
                    txETime.ReadOnly = true;
                }

                // Clicking a row stores its detailID in txTemp, which btnAddDetail_ServerClick
                // reads. The ID is written into the script without quotes.
                e.Item.Attributes.Add("onClick", "document.all.txTemp.value=" + detailID + ";" + "OnGridFoucsClick( this );");

                if (this.txSheetID.Value != null && this.txSheetID.Value != "")
                {
                    // Only saved sheets open the per-row PdCalcWork dialog. It signals back
                    // through txDbClick, which Page_Load handles.
                    e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdCalcWork.aspx?SheetID=" + detailID + "',800,420,'txDbClick');");
                }
                e.Item.Cells[8].Attributes.Add("onclick", "return confirm('你确定要删除此行吗？');");
            }
        }
    }

    /// <summary>
    /// 保存新增的记录到临时表
    /// </summary>
    private void SaveToTemp()
    {
        // Rebuilds dtDetail from the grid items. Cells 0 to 3 give EmpName, DetailID, EmpID and
        // pNo. Empty date boxes leave their columns null, and ManFee is not copied.
        dtDetail.Clear();

        foreach (DataGridItem MyItem in this.KDataGrid1.Items)
        {

            if (MyItem.Cells[0].Text != this.KDataGrid1.HideText)
            {
                DataRow MyRow = dtDetail.NewRow();
                MyRow["EmpName"] = MyItem.Cells[0].Text;
                MyRow["DetailID"] = MyItem.Cells[1].Text;
                MyRow["EmpID"] = MyItem.Cells[2].Text;
                MyRow["pNo"] = MyItem.Cells[3].Text;

                TextBox txCalcDate = (TextBox)MyItem.FindControl("txCalcDate");
                if (txCalcDate.Text != "")
                {
                    MyRow["CalcDate"] = txCalcDate.Text;
                }
                TextBox txSTime = (TextBox)MyItem.FindControl("txSTime");
                if (txSTime.Text != "")
                {
                    MyRow["StartDate"] = txSTime.Text;
                }
                TextBox txETime = (TextBox)MyItem.FindControl("txETime");
                if (txETime.Text != "")
                {
                    MyRow["CompleteDate"] = txETime.Text;
                }
                dtDetail.Rows.Add(MyRow);
            }
        }
    }

    /// <summary>
    /// 添加计件单据表
    /// </summary>
    private void SaveSheetData()
    {
        // Status "0" stores the sheet as unchecked. The detail rows are inserted only when
        // AddCalcSheet returns a positive count.
        pc.SheetNo = this.txNO.Text;
        pc.SendWorkID = this.txSendWorkID.Value;
        pc.pNo = this.txPNO.Text;
        pc.ClassID = this.txClassID.Value;
        pc.ToManFee = this.txTFee.Text;
        pc.Memo = this.txMemo.Text;
        pc.Status = "0";
        pc.ToManFee = this.txTFee.Text;
        pc.TableMan = this.txTableMan.Text;
        if (pc.AddCalcSheet() > 0)
        {
            // The generated ID is found again by sheet number and is written to every detail row.
            string SheetID = pc.GetSheetID(this.txNO.Text);

            foreach (DataGridItem MyItem in this.KDataGrid1.Items)
            {
                if (MyItem.Cells[0].Text != this.KDataGrid1.HideText)
                {
                    //添加计件单据明细表
                    pcd.SheetID = SheetID;
                    pcd.EmpName = MyItem.Cells[0].Text;
                    pcd.EmpID = MyItem.Cells[2].Text;
                    pcd.pNo = this.txPNO.Text;
                    TextBox txCalcDate = (TextBox)MyItem.FindControl("txCalcDate");
                    // Dates become SQL literal text: an empty box gives null, and otherwise the
                    // text is quoted with single quotes doubled, so O'K becomes 'O''K'.
                    pcd.CalcDate = txCalcDate.Text == "" ? "null" : "'" + txCalcDate.Text.Replace("'", "''") + "'";
                    TextBox txSTime = (TextBox)MyItem.FindControl("txSTime");
                    pcd.StartDate = txSTime.Text == "" ? "null" : "'" + txSTime.Text.Replace("'", "''") + "'";
                    TextBox txETime = (TextBox)MyItem.FindControl("txETime");
                    pcd.CompleteDate = txETime.Text == "" ? "null" : "'" + txETime.Text.Replace("'", "''") + "'";
                    pcd.AddCalcSheetDetail();
                }
            }

        }
    }

    /// <summary>
    /// 保存修改后的明细表记录
    /// </summary>
    private void SaveDetail()
    {
        // The header's batch number is written to every row. Each row is updated by the DetailID
        // in cell 1.
        string pNo = this.txPNO.Text;
        foreach (DataGridItem MyItem in this.KDataGrid1.Items)
        {
            if (MyItem.Cells[0].Text != this.KDataGrid1.HideText)
            {
                TextBox txCalcDate = (TextBox)MyItem.FindControl("txCalcDate");
                string CalcDate = txCalcDate.Text == "" ? "null" : "'" + txCalcDate.Text.Replace("'", "''") + "'";
                TextBox txSTime = (TextBox)MyItem.FindControl("txSTime");
                string txSTimeText = txSTime.Text == "" ? "null" : "'" + txSTime.Text.Replace("'", "''") + "'";
                TextBox txETime = (TextBox)MyItem.FindControl("txETime");
                string txETimeText = txETime.Text == "" ? "null" : "'" + txETime.Text.Replace("'", "''") + "'";

                string detailID = MyItem.Cells[1].Text;

                pcd.UpdateSheetDetail(pNo, CalcDate, txSTimeText, txETimeText, detailID);

            }
        }

    }

    /// <summary>
    /// 保存修改后的主表数据
    /// </summary>
    private void SaveMainTable()
    {
        pc.SheetNo = this.txNO.Text;
        if (!string.IsNullOrEmpty(this.txClassID.Value))
        {
            pc.ClassID = this.txClassID.Value;
        }
        else
        {
            // An empty class ID is stored as "0".
            pc.ClassID = "0";
        }
        pc.pNo = this.txPNO.Text;
        pc.Memo = this.txMemo.Text;
        pc.CheckPerson = this.txCPerson.Text;
        pc.CheckDate = this.txCDate.Text;
        pc.SendWorkID = this.txSendWorkID.Value;
        pc.ToManFee = this.txTFee.Text;
        pc.UpdateSheet(this.txSheetID.Value);
    }
}
