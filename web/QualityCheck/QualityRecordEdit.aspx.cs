/*
 * Edits one quality-check record, made of a header (product, type, people, dates) and a grid of
 * detail lines. Each detail line holds a check item, a standard, and editable result, handling and
 * memo text boxes. When the query string "num" carries a record ID, the page works in edit mode:
 * it loads the header through qcr and the details through qcrd, and each save, delete or add goes
 * straight to the database. Without that ID it works in new-record mode and keeps detail lines in
 * dsDetail, which travels between postbacks in ViewState, until Save writes the header and all
 * details together. After that first save the new ID is stored in txRecordID, so every later
 * postback takes the edit-mode branches.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using IXRIRA.WebComponents;

public partial class QualityCheck_QualityRecordEdit : PageBase
{
    /// <summary>
    /// Header record. DataList fills it only on the first load of an existing record, so on
    /// postbacks its properties, such as AlreadyCheck, hold whatever a fresh TQualityCheckRecord
    /// holds.
    /// </summary>
    TQualityCheckRecord qcr = new TQualityCheckRecord();
    TQualityCheckRecordDetail qcrd = new TQualityCheckRecordDetail();
    /// <summary>
    /// Working copy of the detail lines in new-record mode. It is stored in ViewState under
    /// "dsDetail" on first load and read back at the start of each postback. Because ViewState
    /// holds this same object, rows later added to or removed from dtDetail are carried into the
    /// next request without storing it again.
    /// </summary>
    DataSet dsDetail = new DataSet();
    /// <summary>
    /// Always the first table of dsDetail once either is assigned, so rows edited here change what
    /// ViewState carries.
    /// </summary>
    DataTable dtDetail = new DataTable();

    #region Web 窗体设置器生成的代码

    /// <summary>
    /// Handlers are wired before base.OnInit, so they are attached before the postback events for
    /// this request are raised.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.CheckImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.CheckImageButton_Click);
        this.SaveImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SaveImageButton_Click);
        this.KDataGrid1.DeleteCommand += new DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
        this.KDataGrid1.ItemDataBound += new DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.btAddSource.ServerClick += new System.EventHandler(this.btAddSource_ServerClick);

    }

    #endregion

    #region 程序设置器生成的代码
    /// <summary>
    /// Users lacking right 21002 with flag C or M still see the buttons, but the client-side
    /// onclick shows an alert and returns false, which cancels the postback. It runs after
    /// Page_Load adds the confirm script, so for CheckImageButton the alert replaces that onclick.
    /// </summary>
    private void IsPower()
    {
        if (!TGlobal.HaveRight(this.Page, 21002, "C", ""))
        {
            CheckImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 21002, "M", ""))
        {
            SaveImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        // Restored before anything else because the click and delete handlers, which run after
        // Load, read dtDetail.
        if (IsPostBack && ViewState["dsDetail"] != null)
        {
            dsDetail = (DataSet)ViewState["dsDetail"];
            dtDetail = dsDetail.Tables[0];
        }
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_QualityRecord;
            //检查是否初始化或修改
            txRecordID.Value = Request.QueryString["num"];
            // A non-empty ID means edit mode; the product picker is hidden because the product of
            // a saved record is not re-chosen here.
            if (txRecordID.Value != null && txRecordID.Value != "")
            {               
                btnProductSelect.Visible = false;
                qcr.DataList(txRecordID.Value);
                // An AlreadyCheck of "1" marks an approved record. Text boxes become read-only,
                // every action button is hidden, and grid column 6, which holds the delete
                // command, is hidden.
                if (qcr.AlreadyCheck == "1") //已审核
                {
                    ZDClass.Tools.SetTextBoxReadOnly(this);
                    ImaCheck.Visible = true;
                    CheckImageButton.Visible = false;
                    SaveImageButton.Visible = false;
                    btnProductSelect.Visible=false;
                    btAddSource.Visible = false;
                    KDataGrid1.Columns[6].Visible = false;
                }
                //基本信息
                txCReportNO.Text = qcr.SheetNo;
                txProNo.Text = qcr.ProductNo;
                txName.Value = qcr.ProductName;
                DDLCType.SelectedValue = qcr.QCType;
                txQcBasis.Text = qcr.QcBasis;
                txSelectPlace.Text = qcr.SelectPlace;
                txSelectBase.Text = qcr.SelectBase;
                txSupplyer.Text = qcr.Supplyer;
                // An empty stored date stays empty; any other value is parsed and shown as
                // yyyy-MM-dd. DateTime.Parse throws on text it cannot read as a date.
                txSelectDate.Text = qcr.SelectDate == "" ? "" : DateTime.Parse(qcr.SelectDate).ToString("yyyy-MM-dd");
                QcSheetID.Value = qcr.QcSheetID;
                // With no linked sheet ID the sheet panel is hidden; otherwise the sheet text is
                // fetched using the selected check type.
                if (QcSheetID.Value == "")
                {
                    plSheet.Visible = false;
                }
                else
                {
                    txQcSheet.Text = qcr.GetSheet(DDLCType.SelectedValue);
                }
                txPNO.Text = qcr.pNO;
                txSpec.Text = qcr.Spec;
                txResult.Text = qcr.QCResult;
                txNum.Text = qcr.SelectNumber;
                txCP.Text = qcr.CheckPerson;
                txCheckTime.Text = qcr.CheckTime == "" ? "" : DateTime.Parse(qcr.CheckTime).ToString("yyyy-MM-dd");
                txCCP.Text = qcr.QCPerson;
                txCTime.Text = qcr.QCTime == "" ? "" : DateTime.Parse(qcr.QCTime).ToString("yyyy-MM-dd");
                txGrade.Text = qcr.Grade;

                //质检报告详细
                KDataGrid1.ConnDs = qcrd.GetDetailPages(txRecordID.Value);
                KDataGrid1.BindGrid();
            }
            else//新增质检报告
            {
                Image4.Visible = false;
                ImaCheck.Visible = false;
                btnProductSelect.Visible = true;
                CheckImageButton.Visible = false;
                btAddSource.Visible = true;
                btnOpenSheet.Visible = false;
                // Session["EmpName"] and Session["EmpID"] must be present; ToString on a missing
                // entry throws.
                txCCP.Text = Session["EmpName"].ToString();
                txCTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                txSelectDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                txCReportNO.Text = qcr.GetNewSheetNo(Session["EmpID"].ToString());
                txSelectBase.Text = "0.00";
                txNum.Text = "0.00";

                // Loading ID "0" supplies a table with the columns SaveToTemp and btAddSource
                // write: QCProject, QCStandard, QCResult, Result and Memo. Copy keeps the working
                // set separate from the object qcrd returned.
                dsDetail = qcrd.GetDetailPages("0").Copy();
                dtDetail = dsDetail.Tables[0];
                ViewState["dsDetail"] = dsDetail;
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.BindGrid();
            }
            //检查类型不是采购入库，不能输入“供应商”
            if (DDLCType.SelectedValue!= "采购入库")
            {
                txSupplyer.Enabled = false;
            }
            //增加js组件
            CheckImageButton.Attributes.Add("onclick", "return confirm('你要审核此单据吗？');");

            //检查权限
            IsPower();
        }
    }

    #region  controler事件

    /// <summary>
    /// Deletes one detail line in either mode and rebinds the grid.
    /// </summary>
    private void KDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        //--cell[0]:gridview的标题
        //--cell[1]:的关联列的隐藏值
        //检查是否添加记录，保存至数据库
        if (txRecordID.Value != null && txRecordID.Value != "")
        {
            string hideText = e.Item.Cells[0].Text; //--cell[0]:gridview的标题
            string detailID = e.Item.Cells[1].Text; //--cell[1]:的关联列的隐藏值

            // Rows whose first cell equals the grid's HideText are placeholder rows with no
            // database line behind them, so only real rows are deleted.
            if (hideText != this.KDataGrid1.HideText)
            {
                qcrd.DelSheetDetail(detailID);
            }
            //如果第一项删除，doGridText不会触发，所以，需要对剩下的记录进行保存
            SaveDetail();

            KDataGrid1.ConnDs = qcrd.GetDetailPages(txRecordID.Value);
            KDataGrid1.BindGrid();
        }
        else //正在添加
        {
            //临时表保存
            SaveToTemp();
            dtDetail.Rows[e.Item.ItemIndex].Delete();
            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();
        }
    }

    private void KDataGrid1_ItemDataBound(Object sender, DataGridItemEventArgs e)
    {
        string hideText = e.Item.Cells[0].Text; //--cell[0]:gridview的标题
        // ItemIndex is -1 for header and footer items, and placeholder rows have no controls to
        // adjust, so both are skipped.
        if ((e.Item.ItemIndex != -1) && (hideText != this.KDataGrid1.HideText))
        {
            // Cell 6 is the delete column; the confirm lets the user cancel before the
            // DeleteCommand postback.
            e.Item.Cells[6].Attributes.Add("onclick", "return confirm('你确定要删除此行吗？');");
            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");

            System.Web.UI.WebControls.TextBox txJG = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txCheckResult");
            string Result = txJG.Text;
            System.Web.UI.WebControls.TextBox txBP = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txResultManage");
            string EliminationMethod = txBP.Text;
            System.Web.UI.WebControls.TextBox txBZ = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txMemo");
            string Mesmo = txBZ.Text;

            // Approved records keep their detail text boxes read-only; this relies on qcr having
            // been loaded by DataList in the same request.
            if (qcr.AlreadyCheck == "1")//已审核
            {
                txJG.ReadOnly = true;
                txBP.ReadOnly = true;
                txBZ.ReadOnly = true;
            }
        }
    }

    //分页相关
    private void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        // Reloads by txRecordID, so the paged data always comes from the database.
        KDataGrid1.CurrentPageIndex = e.NewPageIndex;
        KDataGrid1.ConnDs = qcrd.GetDetailPages(txRecordID.Value);
        KDataGrid1.BindGrid();
    }
    #endregion

    #region  自定义函数
    /// <summary>
    /// 保存详细信息
    /// </summary>
    public void SaveDetail()
    {
        // Writes each grid row's result, handling and memo text to the database by the detail ID
        // in hidden cell 1. It only updates existing lines and never inserts.
        foreach (System.Web.UI.WebControls.DataGridItem dgi in this.KDataGrid1.Items)
        {
            string detailID = dgi.Cells[1].Text; //--cell[1]:的关联列的隐藏值
            System.Web.UI.WebControls.TextBox txJG = (System.Web.UI.WebControls.TextBox)dgi.FindControl("txCheckResult");
            string Result = txJG.Text;
            System.Web.UI.WebControls.TextBox txBP = (System.Web.UI.WebControls.TextBox)dgi.FindControl("txResultManage");
            string EliminationMethod = txBP.Text;
            System.Web.UI.WebControls.TextBox txBZ = (System.Web.UI.WebControls.TextBox)dgi.FindControl("txMemo");
            string memo = txBZ.Text;

            if (detailID != this.KDataGrid1.HideText)
            {
                qcrd.UpdateSheetDetail(Result, EliminationMethod, memo, detailID);
            }
        }
    }

    /// <summary>
    /// Approval path: details are saved first so the approved lines carry the latest typed values.
    /// Header text boxes are not written here.
    /// </summary>
    private void CheckImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        SaveDetail();

        //提交审核
        qcr.CheckSheet(txRecordID.Value, Session["EmpName"].ToString());
        // Locks the page the same way Page_Load does for an approved record.
        ImaCheck.Visible = true;
        btnProductSelect.Visible = false;
        CheckImageButton.Visible = false;
        SaveImageButton.Visible = false;
        btAddSource.Visible = false;
        KDataGrid1.Columns[6].Visible = false;

        qcr.SetQcSheet(DDLCType.SelectedValue, txRecordID.Value, QcSheetID.Value);
        // Shows the approver name and today's date locally; they are not read back from the
        // database.
        txCP.Text = Session["EmpName"].ToString();
        txCheckTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
        KDataGrid1.ConnDs = qcrd.GetDetailPages(txRecordID.Value);
        KDataGrid1.BindGrid();

        ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "审核成功！", 350, 200);
        // Sets window.returnValue to 1 for the window that opened this page as a dialog.
        Response.Write("<script language=javascript>window.returnValue=1;</script>");
    }
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SaveImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // A save with no detail rows is refused and the grid is rebound so it still renders.
        if (KDataGrid1.ConnDs.Tables[0].Rows.Count == 0)
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "单据明细为空，不能保存！", 340, 180);
            KDataGrid1.BindGrid();
            return;
        }

        /////没有同一批次(productNo，简单批号)、多名员工做检查记录，不能多人（通过编码、批号查询检查记录，更新检查人、检测时间）
        if (txRecordID.Value != null && txRecordID.Value != "")
        {
            if (txProNo.Text == "")
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "产品编码不能为空！", 350, 200);
                KDataGrid1.ConnDs = qcrd.GetDetailPages(txRecordID.Value);
                KDataGrid1.BindGrid();
                return;
            }

            ////编辑
            SaveDetail();
            KDataGrid1.ConnDs = qcrd.GetDetailPages(txRecordID.Value);
            KDataGrid1.BindGrid();

            SaveMainTable();

            //输出保存成功信息
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "数据保存成功！", 350, 200);
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
        }
        else
        {
            //添加
            if (DDLCType.SelectedValue == "生产入库")
            {
                if (txProNo.Text == "" || txPNO.Text == "")
                {
                    ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "产品编码和批号不能为空！", 350, 200);
                    KDataGrid1.ConnDs = dsDetail;
                    KDataGrid1.BindGrid();
                    return;
                }
            }
            else
            {
                if (txProNo.Text == "")
                {
                    ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "产品编码不能为空！", 350, 200);
                    KDataGrid1.ConnDs = dsDetail;
                    KDataGrid1.BindGrid();
                    return;
                }
            }

            //保存至内存表
            SaveToTemp();

            //保存到数据库中
            SaveSheetData();

            KDataGrid1.ConnDs = dsDetail;
            KDataGrid1.BindGrid();


            //输出保存成功信息
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "数据保存成功！", 350, 200);
            Response.Write("<script language=javascript>window.returnValue=1;</script>");
            //刷新控件状态为保存以后的状态，重新初始化页面
            CheckImageButton.Visible = true;
            Image4.Visible = true;//可以打印
            // Looks up the new ID by sheet number so later postbacks take the edit-mode branches.
            // On this postback Page_Load only re-reads dsDetail from ViewState.
            txRecordID.Value = qcr.GetSheetID(txCReportNO.Text);
            Page_Load(null, null);
        }
    }

    /// <summary>
    /// Copies the header text boxes into qcr and updates the row with ID txRecordID. QcSheetID is
    /// not assigned on this path.
    /// </summary>
    private void SaveMainTable()
    {
        //更新主表信息
        qcr.SheetNo = txCReportNO.Text;
        qcr.ProductNo = txProNo.Text;
        qcr.ProductName = txName.Value;
        qcr.QCType = DDLCType.SelectedValue;
        qcr.Spec = txSpec.Text;
        qcr.pNO = txPNO.Text;
        qcr.SelectNumber = txNum.Text;
        qcr.QCResult = txResult.Text;
        qcr.CheckPerson = txCP.Text;
        qcr.QCPerson = txCCP.Text;
        qcr.QCTime = txCTime.Text;
        qcr.Grade = txGrade.Text;

        qcr.QcBasis = txQcBasis.Text;
        qcr.SelectPlace = txSelectPlace.Text;
        qcr.SelectBase = txSelectBase.Text;
        qcr.Supplyer = txSupplyer.Text;
        qcr.SelectDate = txSelectDate.Text;
        qcr.UpdateSheet(txRecordID.Value);
    }
    /// <summary>
    /// 保存主表信息和详细信息
    /// </summary>
    private void SaveSheetData()
    {
        qcr.SheetNo = txCReportNO.Text;
        qcr.ProductNo = txProNo.Text;
        qcr.ProductName = txName.Value;
        qcr.QCType = DDLCType.SelectedValue;
        qcr.Spec = txSpec.Text;
        qcr.pNO = txPNO.Text;
        qcr.SelectNumber = txNum.Text;
        qcr.QCResult = txResult.Text;
        qcr.CheckPerson = txCP.Text;
        qcr.QCPerson = txCCP.Text;
        qcr.QCTime = txCTime.Text;
        qcr.Grade = txGrade.Text;
        // An empty linked-sheet ID is passed as the literal string "null".
        if (QcSheetID.Value != "")
        {
            qcr.QcSheetID = QcSheetID.Value;
        }
        else
        {
            qcr.QcSheetID = "null";
        }
        qcr.QcBasis = txQcBasis.Text;
        qcr.SelectPlace = txSelectPlace.Text;
        qcr.SelectBase = txSelectBase.Text;
        qcr.Supplyer = txSupplyer.Text;
        qcr.SelectDate = txSelectDate.Text;

        // A positive result from AddSheet counts as success. The new record ID is then found by
        // sheet number and each real grid row is inserted under it. Otherwise no detail lines are
        // written.
        if (qcr.AddSheet() > 0)
        {
            string recID = qcr.GetSheetID(txCReportNO.Text);
            foreach (DataGridItem dgi in this.KDataGrid1.Items)
            {
                if (dgi.Cells[0].Text != this.KDataGrid1.HideText)
                {
                    // The single qcrd object is reused for every row, so each property is
                    // overwritten before each AddSheetDetail call.
                    qcrd.RecordID = recID;
                    qcrd.QCProject = dgi.Cells[0].Text;
                    qcrd.QCStandard = dgi.Cells[2].Text;

                    TextBox txJG = (TextBox)dgi.FindControl("txCheckResult");
                    qcrd.QCResult = txJG.Text;
                    TextBox txBP = (TextBox)dgi.FindControl("txResultManage");
                    qcrd.Result = txBP.Text;
                    TextBox txBZ = (TextBox)dgi.FindControl("txMemo");
                    qcrd.Memo = txBZ.Text;

                    qcrd.AddSheetDetail();
                }
            }
        }
    }

    /// <summary>
    /// 保存到临时表中
    /// </summary>
    private void SaveToTemp()
    {
        // Rebuilds dtDetail from the grid in grid order, skipping placeholder rows, so text typed
        // since the last bind survives the next rebind.
        dtDetail.Clear();
        foreach (DataGridItem dgi in this.KDataGrid1.Items)
        {
            if (dgi.Cells[0].Text != this.KDataGrid1.HideText)
            {
                DataRow dr = dtDetail.NewRow();
                dr["QCProject"] = dgi.Cells[0].Text;
                dr["QCStandard"] = dgi.Cells[2].Text;

                TextBox txJG = (TextBox)dgi.FindControl("txCheckResult");
                dr["QCResult"] = txJG.Text;
                TextBox txBP = (TextBox)dgi.FindControl("txResultManage");
                dr["Result"] = txBP.Text;
                TextBox txBZ = (TextBox)dgi.FindControl("txMemo");
                dr["Memo"] = txBZ.Text;

                dtDetail.Rows.Add(dr);
            }
        }
    }

    #endregion

    /// <summary>
    /// txTemp holds the selection to add; it is cleared after use so a later postback does not add
    /// the same items again.
    /// </summary>
    private void btAddSource_ServerClick(object sender, System.EventArgs e)
    {
        if (txRecordID.Value != null && txRecordID.Value != "")
        {
            // In edit mode the selection goes straight to the database with AddDetail; with an
            // empty selection the grid is only redrawn.
            if (txRecordID.Value == "" || txTemp.Value == "")
            {
                //只是重画
                KDataGrid1.ConnDs = qcrd.GetDetailPages(txRecordID.Value);
                KDataGrid1.BindGrid();
            }
            else
            {
                qcrd.AddDetail(txRecordID.Value, txTemp.Value);

                //显示
                txTemp.Value = "";
                KDataGrid1.ConnDs = qcrd.GetDetailPages(txRecordID.Value);
                KDataGrid1.BindGrid();
            }
        }
        else //正在添加
        {
            if (txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
            }
            else
            {
                DataView dv;
                int i;
                DataRow dr;
                // Saves typed text into dtDetail first so that appending rows and rebinding keeps
                // it.
                SaveToTemp();
                string[] strSplit = txTemp.Value.Split(new Char[] { ',' });

                dv = new DataView();
                // Each row returned by GetQCStandard for the selection becomes a new detail line:
                // CheckProject maps to QCProject and CheckStandard to QCStandard, with the result
                // fields left empty.
                dv = qcrd.GetQCStandard(txTemp.Value).Tables[0].DefaultView;
                for (i = 0; i < dv.Count; i++)
                {
                    //添加
                    dr = dtDetail.NewRow();
                    dr["QCProject"] = dv[i]["CheckProject"];
                    dr["QCStandard"] = dv[i]["CheckStandard"];
                    dtDetail.Rows.Add(dr);
                }
                txTemp.Value = "";
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.BindGrid();
            }
        }

    }


}
