/*
 * Drives an ASP.NET page that creates or edits a production plan sheet with its detail lines, then
 * approves it, reverses approval and issues selected lines as dispatch sheets. The mode is set by
 * the hidden txSheetID field. When it is blank, a new sheet is built and its lines are kept in a
 * session DataSet that the grid binds to until Save writes the header and every line through
 * TPdPlan and TPdPlanDetail. When it holds an ID, lines are read from and written back to storage
 * on every action. The grid's ItemDataBound handler collects the client IDs of the quantity and
 * money boxes into two strings, which are sent to the browser as script variables for its running
 * totals.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZDClass;
using Com.Beldador.Storage;

public class Produce_PdPlanEdit : PageBase
{
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected Image ImaCheck;
    protected HtmlInputHidden txTemp;
    protected HtmlInputHidden txSheetID;
    protected IXRIRA.WebComponents.xMouseImage btnCreateWork;
    protected ImageButton btnCheck;
    protected ImageButton btnUnCheck;
    protected ImageButton btnSave;
    protected HtmlImage btnStat;
    protected HtmlImage Image1;
    protected Label labSheetName;
    protected TextBox txSheetNo;
    protected DropDownList ddlOrderNo;
    protected HtmlInputButton btnOrderSelect;
    protected HtmlInputButton btnOpenOrder;
    protected HtmlInputHidden txOrderID;
    protected TextBox txDeptName;
    protected HtmlInputButton btnSelectDept;
    protected HtmlInputHidden txDeptID;
    protected TextBox txPNO;
    protected IXRIRA.WebComponents.kCalendar txStartTime;
    protected IXRIRA.WebComponents.kCalendar txEndTime;
    protected TextBox txToMoney;
    protected TextBox txMemo;
    protected HtmlInputButton btnAddDetail;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected TextBox txCheckPerson;
    protected IXRIRA.WebComponents.kCalendar txCheckTime;
    protected TextBox txWritePerson;
    protected IXRIRA.WebComponents.kCalendar txWriteTime;
    protected HtmlForm Form1;

    /// <summary>
    /// Both helpers are created new with each request. pp gets its header values from DataList only
    /// during the first load, so on postbacks its fields hold whatever the handlers set or the
    /// class sets by default.
    /// </summary>
    TPdPlan pp = new TPdPlan();
    TPdPlanDetail ppd = new TPdPlanDetail();
    //定义当前会话绑定明细表
    private DataSet dsDetail
    {
        // The first read creates an empty DataSet under the session key. The set is shared by
        // every request in the same session that uses this key.
        get
        {
            if (Session["PdPlanDetail"] == null)
                Session["PdPlanDetail"] = new DataSet();
            return (DataSet)Session["PdPlanDetail"];
        }
        set { Session["PdPlanDetail"] = value; }
    }
    //明细表始终取自 dsDetail
    private DataTable dtDetail
    {
        // Returns the first table of the session set. When the set has no tables, it returns a new
        // table that is not attached to it, so rows added to that table never reach the session.
        get { return dsDetail.Tables.Count > 0 ? dsDetail.Tables[0] : new DataTable(); }
        set { }
    }
    //定义绑定金额合计
    string TotalMoneyName = ("");
    string TotalNumName = ("");
    /// <summary>
    /// Does its work only on the first GET. Postbacks depend on control state and the handlers
    /// below.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_PdPlan;
            this.txSheetID.Value = Request.QueryString["SheetID"];
            // Existing sheet: the header is loaded from storage and the grid is bound straight to
            // the stored details, not to the session set.
            if (txSheetID.Value != null && txSheetID.Value != "")
            {
                this.btnUnCheck.Visible = false;
                this.btnCreateWork.Visible = false;
                btnOrderSelect.Visible = false;
                btnOpenOrder.Visible = true;
                this.KDataGrid1.Columns[(18)].Visible = false;
                // DataList fills pp's properties, including status, which the checks below read.
                pp.DataList(txSheetID.Value);
                this.txSheetNo.Text = pp.SheetNo;
                // A sheet with no order IDs shows a single placeholder item in the order list and
                // hides the button that opens the order.
                if (pp.OrderIDs != "")
                {
                    txOrderID.Value = pp.OrderIDs;
                    BinOrderNos(txOrderID.Value);
                }
                else
                {
                    this.ddlOrderNo.Items.Add("非订单生产请求");
                    this.btnOpenOrder.Visible = false;
                }
                this.txDeptID.Value = pp.DeptID;
                this.txDeptName.Text = pp.GetDeptName();
                // Stored dates are parsed and shown as yyyy-MM-dd. An empty string stays empty,
                // and any other value that cannot be parsed makes DateTime.Parse throw.
                this.txStartTime.Text = pp.StartWorkTime == "" ? "" : DateTime.Parse(pp.StartWorkTime).ToString("yyyy-MM-dd");
                this.txEndTime.Text = pp.FinishWorkTime == "" ? "" : DateTime.Parse(pp.FinishWorkTime).ToString("yyyy-MM-dd");
                this.txPNO.Text = pp.PNO;
                this.txToMoney.Text = pp.TotalMoney;
                this.txMemo.Text = pp.Memo;
                this.txCheckPerson.Text = pp.CheckPerson;
                this.txWritePerson.Text = pp.CreatTablePerson;
                this.txCheckTime.Text = pp.CheckDate == "" ? "" : DateTime.Parse(pp.CheckDate).ToString("yyyy-MM-dd");
                this.txWriteTime.Text = pp.RecordTime == "" ? "" : DateTime.Parse(pp.RecordTime).ToString("yyyy-MM-dd");
                // Status 1 or 2 locks the form as read-only and hides the edit buttons. Only
                // status 1 brings back reverse approval, the create-work button and grid column
                // 18.
                if (pp.status == "1" || pp.status == "2")
                {
                    ZDClass.Tools.SetTextBoxReadOnly(this);
                    this.ImaCheck.Visible = true;
                    this.btnOrderSelect.Visible = false;
                    this.btnSelectDept.Visible = false;
                    this.btnCheck.Visible = false;
                    this.btnSave.Visible = false;
                    this.btnAddDetail.Visible = false;
                    //审核过，未下达
                    if (pp.status == "1")
                    {
                        this.btnUnCheck.Visible = true;
                        this.btnCreateWork.Visible = true;
                        this.KDataGrid1.Columns[(18)].Visible = true;
                    }
                    //审核过，已下达(隐藏下达列和下达按钮)
                    if (pp.status == "2")
                    {
                        this.btnUnCheck.Visible = false;
                        this.btnCreateWork.Visible = false;
                        this.KDataGrid1.Columns[(18)].Visible = false;
                    }
                    // Column 17 is the delete column; its cell receives the delete confirm script
                    // during item binding. It is hidden for both approved statuses.
                    this.KDataGrid1.Columns[(17)].Visible = false;
                }
                //是否已下达派工单
                if (pp.IsSenderAll(txSheetID.Value))
                {
                    // Runs after the status block and overrides it: once IsSenderAll reports true,
                    // column 18, create-work and reverse approval are hidden whatever the status.
                    this.KDataGrid1.Columns[(18)].Visible = false;
                    this.btnCreateWork.Visible = false;
                    this.btnUnCheck.Visible = false;
                }
                // Totals are computed over the Number field when the page first loads an existing
                // sheet.
                this.KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
                this.KDataGrid1.TotalField = "Number";
                this.KDataGrid1.BindGrid();
            }
            else
            {
                // New sheet: EmpName and EmpID must be in session, because calling ToString on a
                // missing entry throws.
                txWritePerson.Text = (Session["EmpName"].ToString());
                txWriteTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                this.btnCreateWork.Visible = false;
                btnOpenOrder.Visible = false;
                this.Image1.Visible = false;
                this.btnCheck.Visible = false;
                this.btnUnCheck.Visible = false;
                this.btnStat.Visible = false;
                this.btnOrderSelect.Visible = true;
                KDataGrid1.Columns[(16)].Visible = false;
                KDataGrid1.Columns[(18)].Visible = false;
                // Both the sheet number and the batch number get a value from GetSheetNo, which is
                // called once for each.
                txSheetNo.Text = pp.GetSheetNo(Session["EmpID"].ToString());
                txPNO.Text = pp.GetSheetNo(Session["EmpID"].ToString());
                this.txToMoney.Text = "0.00";
                // The detail set for sheet "0" supplies the columns that later NewRow calls need.
                // Copy keeps the session set separate from the set returned by the call.
                dsDetail = ppd.GetDetailPages("0").Copy();
                dtDetail = dsDetail.Tables[0];
                this.KDataGrid1.ConnDs = dsDetail;
                this.KDataGrid1.TotalField = "Number";
                this.KDataGrid1.BindGrid();
            }
            int i;
            if ((ViewState["sumMoney"] != null))
            {
                for (i = 0; i < (((ArrayList)ViewState["sumMoney"]).Count); i++)
                {
                }
            }
            // These confirm prompts are set before IsPower runs. IsPower may replace the check
            // button's onclick, because AttributeCollection.Add overwrites an existing key.
            this.btnCheck.Attributes.Add("onclick", "return confirm('你要审核此单据吗？');");
            this.btnUnCheck.Attributes.Add("onclick", "return confirm('你要反审核此单据吗？');");
            // Runs last so that permission rules win over every visibility choice made above.
            IsPower();    //功能权限处理
        }
    }

    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnCreateWork.Click += new System.Web.UI.ImageClickEventHandler(this.btnCreateWork_Click);
        this.btnCheck.Click += new System.Web.UI.ImageClickEventHandler(this.btnCheck_Click);
        this.btnUnCheck.Click += new System.Web.UI.ImageClickEventHandler(this.btnUnCheck_Click);
        this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
        this.KDataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.KDataGrid1_PageIndexChanged);
        this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.btnOrderSelect.ServerClick += new System.EventHandler(this.btnOrderSelect_ServerClick);
        this.btnOpenOrder.ServerClick += new System.EventHandler(this.btnOpenOrder_ServerClick);
        this.btnAddDetail.ServerClick += new System.EventHandler(this.btnAddDetail_ServerClick);

    }

    #region 用于单据流的处理
    /// <summary>
    /// 是否有权限设置
    /// </summary>
    private void IsPower()
    {
        bool ed;
        // Right 22004 is checked with two flags. If the first check fails, the save, create-work
        // and stat buttons are hidden. If the second fails, the check button's click is swapped
        // for an alert that cancels the postback.
        ed = Com.Beldador.Storage.TGlobal.HaveRight(this.Page, (22004), "M", "");
        if (!ed) //无修改权限
        {
            btnSave.Visible = false;
            btnCreateWork.Visible = false;
            btnStat.Visible = false;
        }
        ed = Com.Beldador.Storage.TGlobal.HaveRight(this.Page, (22004), "C", "");
        if (!ed)
        {
            btnCheck.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }

    /// <summary>
    /// 根据选择订单生成明细表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnOrderSelect_ServerClick(object sender, System.EventArgs e)
    {
        // txOrderID is filled on the client by the order picker. A blank value only rebinds the
        // current session lines.
        if (this.txOrderID.Value == "")
        {
            this.KDataGrid1.ConnDs = dsDetail;
            this.KDataGrid1.BindGrid();
        }
        else
        {
            BinOrderNos(txOrderID.Value);
            DataView dv = new DataView();
            // Builds the plan lines from the order's lines, replacing any lines already in the
            // session table.
            dv = ppd.GetOrderDetail(txOrderID.Value).Tables[0].DefaultView;
            dtDetail.Clear();
            //添加订单选择明细到计划生产明细
            for (int i = 0; i < (dv.Count); i++)
            {
                DataRow dr = dtDetail.NewRow();
                dr["ProID"] = dv[i]["ProcID"];
                dr["ProductNo"] = dv[i]["GoodsCode"];
                dr["ProductName"] = dv[i]["GoodsName"];
                dr["Model"] = dv[i]["Model"];
                dr["Spec"] = dv[i]["Spec"];
                dr["Unit"] = dv[i]["UnitName"];
                dr["Price"] = dv[i]["Price"];
                // Planned quantity and remaining quantity both start at the order's quantity.
                dr["Number"] = dv[i]["Nums"];
                dr["NoNums"] = dv[i]["Nums"];
                dr["Moneys"] = dv[i]["FactMoney"];
                dr["status"] = ("0");     //状态
                // DetailID is the row index, so rows built here number 0, 1, 2 and so on; these
                // are temporary IDs until the sheet is saved.
                dr["DetailID"] = (i.ToString());
                dr["Customer"] = dv[i]["CustID"];
                dtDetail.Rows.Add(dr);
            }
            KDataGrid1.Columns[(18)].Visible = false;
            this.KDataGrid1.ConnDs = dsDetail;
            this.KDataGrid1.TotalField = "Moneys";
            this.KDataGrid1.BindGrid();
            // The totals field is switched to Moneys before binding, and the sheet total is copied
            // from column 13's footer. For two lines worth 10 and 15, the box shows the footer's
            // 25.
            this.txToMoney.Text = KDataGrid1.Columns[13].FooterText;
        }

    }
    /// <summary>
    /// 保存DataGrid控件的数据
    /// </summary>
    private void SaveDetail()
    {
        // Writes grid edits for an existing sheet straight to storage, one UpdateSheetDetail call
        // per real row. Cell 1 carries the detail ID.
        string code = this.txPNO.Text;
        foreach (DataGridItem item in this.KDataGrid1.Items)
        {
            string colKeyStr = item.Cells[0].Text;
            string detailID = item.Cells[1].Text;
            // Grid filler rows show HideText in cell 0 and are skipped here, as in every other
            // loop over the grid items.
            if (colKeyStr != KDataGrid1.HideText)//主键不为空
            {
                try
                {
                    //根据不同的类型选取值
                    TextBox JL = (TextBox)item.FindControl("txNumber");
                    // A blank quantity or price is saved as 0. Text that cannot be parsed throws,
                    // and the catch below skips that row without any message.
                    decimal jls = JL.Text == "" ? 0 : Convert.ToDecimal(JL.Text);
                    decimal price = ((TextBox)item.FindControl("txPrice")).Text == "" ? 0 : Convert.ToDecimal(((TextBox)item.FindControl("txPrice")).Text);
                    ppd.UpdateSheetDetail(price, code, jls, ((TextBox)item.FindControl("txMoneys")).Text, detailID);
                }
                catch
                {
                    // Rows that fail are skipped, so a save can succeed for some lines and not
                    // others.
                    continue;
                }
            }
        }
    }
    /// <summary>
    /// 审核检查
    /// </summary>
    /// <param name="DetailDs">明细IDs</param>
    /// <returns></returns>
    private bool SaveDetailNums(string DetailDs)
    {
        // Checks and stores the issue quantities of the detail rows whose IDs appear in the comma
        // list. It returns true when at least one update reports affected rows, and false when
        // nothing matched.
        bool TF = false;
        foreach (DataGridItem item in this.KDataGrid1.Items)
        {
            string colKeyStr = item.Cells[0].Text;
            string ProDetailID = item.Cells[1].Text;
            string NoNums = item.Cells[10].Text;
            string Nums = item.Cells[11].Text;
            // The match is exact on the text of cell 1 after splitting the list on commas. For the
            // list "5,9", rows 5 and 9 match and row 59 does not.
            if (colKeyStr != KDataGrid1.HideText && Array.IndexOf(DetailDs.Split(','), ProDetailID) >= 0)//主键不为空
            {
                try
                {
                    //未下达数量，产品编码
                    TextBox JL = (TextBox)item.FindControl("txNumber");
                    decimal jls = Convert.ToDecimal(JL.Text);
                    //绑定文本框数量，控制下达数量只能小于原有下达数量
                    //module 是实际产量数量
                    TextBox txIsNums = (TextBox)item.FindControl("txIsNums");
                    decimal module = Convert.ToDecimal(txIsNums.Text);
                    decimal nums = Convert.ToDecimal(Nums);
                    //取该订单下达数量
                    decimal sendnums = Convert.ToDecimal(NoNums);
                    // The requested issue quantity (txIsNums) must be above 0 and no greater than
                    // the value in cell 11. The first row that breaks this stops the loop with
                    // false, and any earlier rows already updated stay updated.
                    if (module > nums || module == 0)
                    {
                        return false;
                    }
                    else
                    {
                        //设置已下达数量跟未下达数量
                        decimal newNoNums = nums - module;
                        // With 100 in cell 11, 20 in cell 10 and 30 requested: the new remaining
                        // value is 100 - 30 = 70 and the new issued value is 30 + 20 = 50.
                        decimal newIsNums = module + sendnums;
                        if (ppd.UpdateSheetNums(newIsNums.ToString(), newNoNums.ToString(), ProDetailID, module) > 0)
                            TF = true;

                    }
                }
                catch
                {
                    // Any parse failure on a matched row shows a format message and returns false.
                    // The caller then shows its own message as well.
                    ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "数据格式不正确！", 340, 180);
                    return false;
                }

            }
        }
        // False when nothing matched or no update changed a row, so the caller treats it like a
        // rejected quantity.
        return TF;
    }
    /// <summary>
    /// 保存主体数据
    /// </summary>
    private void SaveMainTable()
    {
        // Updates the header of an existing sheet from the form as raw text; dates are passed
        // exactly as typed.
        pp.OrderIDs = this.txOrderID.Value;
        pp.DeptID = this.txDeptID.Value;
        pp.StartWorkTime = this.txStartTime.Text;
        pp.FinishWorkTime = this.txEndTime.Text;
        pp.PNO = this.txPNO.Text;
        pp.TotalMoney = this.txToMoney.Text;
        pp.CheckPerson = this.txCheckPerson.Text;
        pp.CreatTablePerson = this.txWritePerson.Text;
        pp.CheckDate = this.txCheckTime.Text;
        pp.RecordTime = this.txWriteTime.Text;
        pp.Memo = this.txMemo.Text;
        pp.UpdateSheet(this.txSheetID.Value);
    }
    /// <summary>
    /// 保存主要数据
    /// </summary>
    private void SaveSheetData()
    {
        pp.SheetNo = this.txSheetNo.Text;
        pp.OrderIDs = this.txOrderID.Value;
        pp.DeptID = this.txDeptID.Value;
        // Dates are turned into SQL literal text: blank becomes null, and anything else is quoted
        // with each apostrophe doubled, so abc'd becomes 'abc''d'. The update path in
        // SaveMainTable does not format them this way.
        pp.StartWorkTime = this.txStartTime.Text == "" ? "null" : "'" + this.txStartTime.Text.Replace("'", "''") + "'";
        pp.FinishWorkTime = this.txEndTime.Text == "" ? "null" : "'" + this.txEndTime.Text.Replace("'", "''") + "'";
        pp.PNO = this.txPNO.Text;
        pp.TotalMoney = this.txToMoney.Text;
        pp.CreatTablePerson = this.txWritePerson.Text;
        pp.RecordTime = this.txWriteTime.Text == "" ? "null" : "'" + this.txWriteTime.Text.Replace("'", "''") + "'";
        pp.Memo = this.txMemo.Text;
        // Lines are written only when the header insert reports rows. The new sheet's ID is then
        // looked up by its sheet number, so that number must identify one sheet.
        if (pp.AddSheet() > 0)
        {
            string sid = pp.GetSheetID(this.txSheetNo.Text);
            foreach (DataGridItem item in this.KDataGrid1.Items)
            {
                string colKeyStr = item.Cells[0].Text;
                if (colKeyStr != KDataGrid1.HideText)
                {
                    // The one ppd instance is reused for each row, so every field is assigned
                    // again before each AddSheetDetail call.
                    ppd.SheetID = sid;
                    ppd.ProductNo = item.Cells[0].Text;
                    ppd.ProID = item.Cells[2].Text;
                    ppd.ProductName = item.Cells[3].Text; //产品名称
                    ppd.Model = item.Cells[4].Text;
                    ppd.Spec = item.Cells[5].Text;
                    ppd.Unit = item.Cells[6].Text;
                    TextBox price;  //单价
                    price = (TextBox)item.FindControl("txPrice");
                    ppd.Price = price.Text == "" ? "0" : price.Text;
                    TextBox num;  //数量
                    num = (TextBox)item.FindControl("txNumber");
                    ppd.Number = num.Text == "" ? "0" : num.Text;
                    ppd.PNO = this.txPNO.Text;
                    TextBox jine;  //金额
                    jine = (TextBox)item.FindControl("txMoneys");
                    ppd.Moneys = this.txToMoney.Text.Trim();
                    ppd.Moneys = jine.Text.Trim();

                    // Cell 14 carries the line status and cell 16 the customer ID, taken as they
                    // appear in the rendered grid.
                    ppd.Status = item.Cells[14].Text; //状态
                    ppd.CustID = item.Cells[16].Text;  //客户ID
                    ppd.AddSheetDetail();
                }
            }
        }
    }
    /// <summary>
    /// DataGrid明细表临时保存到表单中
    /// </summary>
    private void SaveToTemp()
    {
        // Rebuilds the session table from the rendered grid so typed prices, quantities and money
        // survive the next rebind. Rows come out in grid order, which the new-sheet delete path
        // depends on.
        dtDetail.Clear();
        foreach (DataGridItem item in KDataGrid1.Items)
        {
            if (item.Cells[0].Text != KDataGrid1.HideText)
            {
                DataRow dr = dtDetail.NewRow();
                dr["ProductNo"] = item.Cells[0].Text;
                dr["ProID"] = item.Cells[2].Text;
                dr["ProductName"] = item.Cells[3].Text;
                dr["Model"] = item.Cells[4].Text;
                dr["Spec"] = item.Cells[5].Text;
                dr["Unit"] = item.Cells[6].Text;
                TextBox price;  //单价
                price = (TextBox)item.FindControl("txPrice");
                dr["Price"] = price.Text == "" ? "0" : price.Text;
                TextBox num;  //数量
                num = (TextBox)item.FindControl("txNumber");
                dr["Number"] = num.Text == "" ? "0" : num.Text;
                // The remaining quantity is copied from the display cell, not from a textbox.
                dr["NoNums"] = item.Cells[11].Text;
                dr["PNO"] = item.Cells[12].Text;
                TextBox jine;  //金额
                jine = (TextBox)item.FindControl("txMoneys");
                dr["Moneys"] = jine.Text == "" ? "0" : jine.Text;
                dr["status"] = item.Cells[14].Text;
                dr["Customer"] = item.Cells[16].Text;
                dr["DetailID"] = item.Cells[1].Text;
                dtDetail.Rows.Add(dr);
            }
        }
    }
    #endregion

    #region  DataGrid事件实现
    /// <summary>
    /// 删除一笔数据
    /// </summary>
    /// <param name="source"></param>
    /// <param name="e"></param>
    private void KDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        // Existing sheet: the line is deleted in storage by the ID in cell 1. The remaining edits
        // are then saved and the grid is reloaded.
        if (txSheetID.Value != null && txSheetID.Value != "")
        {
            string id = e.Item.Cells[1].Text;
            if (id != KDataGrid1.HideText)
            {
                ppd.DelSheetDetail(id);
            }
            // Without this save, unsaved edits on the other rows would be lost when the grid is
            // reloaded from storage.
            SaveDetail();
            this.KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
            this.KDataGrid1.BindGrid();
        }
        else
        {
            // New sheet: the table is synced from the grid first so that its row order matches the
            // item indexes. Row n of the table is then grid item n.
            SaveToTemp();
            // Delete marks the row as deleted; the row stays in the table in that state until
            // changes are accepted.
            dtDetail.Rows[e.Item.ItemIndex].Delete();
            this.KDataGrid1.ConnDs = dsDetail;
            this.KDataGrid1.BindGrid();
            // The sheet total follows the footer of the money column after the rebind.
            this.txToMoney.Text = KDataGrid1.Columns[13].FooterText;
        }
    }
    /// <summary>
    /// 增加一行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnAddDetail_ServerClick(object sender, System.EventArgs e)
    {
        int intI;
        string dbProID;
        // txTemp holds the comma-separated IDs of the products picked on the client. A blank value
        // only rebinds.
        if (txSheetID.Value != null && txSheetID.Value != "")
        {
            if (txSheetID.Value == "" || txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
                return;
            }
            else
            {
                // If any picked ID matches a stored line's ProID, nothing is added and a message
                // is shown; the user must change that line's quantity instead.
                for (intI = 0; intI < ppd.GetDetailPages(txSheetID.Value).Tables[0].Rows.Count; intI++)
                {
                    dbProID = ppd.GetDetailPages(txSheetID.Value).Tables[0].Rows[intI]["ProID"].ToString();
                    if (Array.IndexOf(txTemp.Value.Split(','), dbProID) >= 0)
                    {
                        ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "你选择的产品已存在了，修改其数量就可以了！", 340, 180);
                        KDataGrid1.BindGrid();
                        return;
                    }
                }
                // The stored lines are added through AddPlanDetail, and txTemp is cleared so a
                // later postback does not add them again.
                ppd.AddPlanDetail(txTemp.Value, txSheetID.Value);
                this.txTemp.Value = "";
                KDataGrid1.ConnDs = ppd.GetDetailPages(txSheetID.Value);   //明细ID为原来的单据对应的单据ID
                KDataGrid1.BindGrid();
            }
        }
        else
        {
            if (txTemp.Value == "")
            {
                KDataGrid1.BindGrid();
                return;
            }
            else
            {
                // Same duplicate rule, checked against the session table for a new sheet.
                for (intI = 0; intI < dtDetail.Rows.Count; intI++)
                {
                    dbProID = dtDetail.Rows[intI]["ProID"].ToString();
                    if (Array.IndexOf(txTemp.Value.Split(','), dbProID) >= 0)
                    {
                        ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "你选择的产品已存在了，修改其数量就可以了！", 340, 180);
                        KDataGrid1.BindGrid();
                        return;
                    }
                }
                DataView dv = new DataView();
                dv = ppd.GetGoods(txTemp.Value).Tables[0].DefaultView;
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRow dr = dtDetail.NewRow();
                    dr["ProID"] = dv[i]["GoodsID"];
                    dr["ProductNo"] = dv[i]["GoodsCode"];
                    dr["ProductName"] = dv[i]["GoodsName"];
                    dr["Model"] = dv[i]["Model"];
                    dr["Spec"] = dv[i]["Spec"];
                    dr["Unit"] = dv[i]["UnitName"];
                    dr["Price"] = dv[i]["Price"];
                    // New product lines start with zero quantity and money and with the text
                    // "null" as customer.
                    dr["Number"] = "0";
                    dr["NoNums"] = "0";
                    dr["Moneys"] = "0";
                    dr["status"] = ("0");     //状态
                    // DetailID restarts at 0 for each batch added, so these IDs can repeat IDs
                    // already in the table.
                    dr["DetailID"] = (i.ToString());
                    dr["Customer"] = ("null");
                    dtDetail.Rows.Add(dr);
                }
                this.txTemp.Value = "";
                this.KDataGrid1.ConnDs = dsDetail;
                this.KDataGrid1.BindGrid();
            }
        }
    }
    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Cell 0 holds the key (HideText on filler rows), cell 1 the detail ID and cell 14 the
        // issued flag.
        string colKeyStr = e.Item.Cells[0].Text;//主键，当为HIDETEXT时不绑定数据
        string colKeyID = e.Item.Cells[1].Text;
        string ISSend = e.Item.Cells[14].Text;
        // ItemIndex is -1 for header and footer, so only real data rows get the scripts and locks
        // below.
        if (e.Item.ItemIndex != -1 && colKeyStr != KDataGrid1.HideText)
        {

            TextBox price = (TextBox)e.Item.Cells[7].FindControl("txPrice");
            string mjPrice = price.ClientID;
            TextBox num = (TextBox)e.Item.Cells[7].FindControl("txNumber");
            string mjNum = num.ClientID;
            TextBox jine = (TextBox)e.Item.Cells[7].FindControl("txMoneys");
            string mjJine = jine.ClientID;
            // Each bound row adds its money text to an ArrayList kept in ViewState. btnSave_Click
            // removes the list after a save.
            if (ViewState["sumMoney"] == null)
            {
                ViewState.Add("sumMoney", new System.Collections.ArrayList());
            }
            ArrayList al = ViewState["sumMoney"] as ArrayList;
            al.Add(jine.Text);
            ViewState.Add("sumMoney", al);
            // Uses pp.status, which DataList sets only during the first load of an existing sheet.
            if (pp.status == "1")
            {
                price.ReadOnly = true;
                num.ReadOnly = true;
                jine.ReadOnly = true;//设置输入数据不可编辑，通过其它表单中修改
            }
            // Each row adds its money and quantity box IDs here; the footer sends both lists to
            // the browser.
            TotalMoneyName = (TotalMoneyName + mjJine + ",");
            TotalNumName = (TotalNumName + mjNum + ",");//求出价、量所在的奇偶行

            // Key filters allow only key codes 48 to 57 and 46 in price and quantity.
            price.Attributes.Add("onkeypress", "javascript:return ((event.keyCode>=48&&event.keyCode<=57)||(event.keyCode==46));");
            num.Attributes.Add("onkeypress", "javascript:return ((event.keyCode>=48&&event.keyCode<=57)||(event.keyCode==46));");

            //已下达任务处理
            Label lblStatus = (Label)e.Item.FindControl("lblStatus");
            // A row whose cell 14 is "1" shows its status label in red.
            if (ISSend == "1")//
            {
                lblStatus.Text = "已下达";
                lblStatus.ForeColor = System.Drawing.Color.Red;
            }

            //删除之前的确认提示
            e.Item.Cells[17].Attributes.Add
             ("onclick", "return confirm('你确定要删除此行吗？');");
            //行选中执行客户端HID赋值脚本
            e.Item.Attributes.Add("onClick", "document.all.txTemp.value=" + colKeyID + ";OnGridFoucsClick(this);");

            //是否有下达
            if (pp.IsSender(colKeyID))
            {
                // Once any line reports issued work, reverse approval is hidden and that row's
                // cell in column 18 is blanked.
                this.btnUnCheck.Visible = false;
                e.Item.Cells[18].Text = ("");
            }
        }
        #region 求合计行显示

        // The footer comes after all data rows, so both client ID lists are complete when they are
        // sent as script.
        if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Footer)
        {
            //定义一个脚本变量用来存放数量与合计金额所在列的控件ClientID的集合
            StringBuilder strB = new StringBuilder();
            //向客户端添加脚本，实现数量与合计金额隐藏域的传值功能，以便前台使用javascript脚本进行列累加
            strB.Append("<script language='JavaScript'>\n");
            // Both variables are written into single-quoted script strings built from server
            // control client IDs.
            strB.Append("var TotalNumName='" + TotalNumName + "';\n");
            strB.Append("var TotalMoneyName='" + TotalMoneyName + "';\n");
            strB.Append("</script>\n");
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "JavaScriptObj", strB.ToString());
            //为统计行添加需要在前台使用的控件
            e.Item.Cells[8].Text = "<INPUT id='SumNum' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[8].Text + "'>";
            e.Item.Cells[13].Text = "<INPUT id='SumMoney' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[13].Text + "'>";

        }



        #endregion
    }
    private void KDataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        // Each page change reloads the stored lines for txSheetID, whatever the mode.
        KDataGrid1.CurrentPageIndex = e.NewPageIndex;
        KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
        KDataGrid1.BindGrid();
    }
    #endregion

    #region  查看订单事件实现
    /// <summary>
    /// 查看订单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnOpenOrder_ServerClick(object sender, System.EventArgs e)
    {
        // Opens the order edit page in a modal dialog for the order selected in the list, using a
        // startup script registered for this response.
        ClientScript.RegisterStartupScript(GetType(), "dialog", "<script language='JavaScript'>window.showModalDialog('../Css/modalWin.htm?page=../Order/OrderEdit.aspx?ID=" + this.ddlOrderNo.SelectedValue + "','Order','dialogWidth:800px;dialogHeight:480px;center=yes;help:no;status:no');</script>");
        this.KDataGrid1.BindGrid();


    }
    #endregion

    #region  下达按钮实现
    /// <summary>
    /// 审核单据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The client-side alert from IsPower applies only in the browser; this handler checks the
        // right again on the server before approving.
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, (22004), "C", ""))
        {
            ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "对不起！您没有权限...", 340, 180);
            this.KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
            this.KDataGrid1.BindGrid();
            return;
        }
        // Edits are stored before the status change, because the approved page is read-only
        // afterwards.
        SaveDetail();//保存数据
        // True approves the sheet; btnUnCheck_Click calls the same method with false.
        pp.CheckSheet(this.txSheetID.Value, Session["EmpName"].ToString() ?? "", true);
        this.btnSave.Visible = false;
        this.btnSelectDept.Visible = false;
        this.ImaCheck.Visible = true;
        this.btnCreateWork.Visible = true;
        this.btnCheck.Visible = false;
        this.btnUnCheck.Visible = true;

        // 20 - 3 is 17 and 21 - 3 is 18: the delete column is hidden and the issue column is
        // shown, as in the status-1 load.
        this.KDataGrid1.Columns[20 - 3].Visible = false;
        this.KDataGrid1.Columns[21 - 3].Visible = true;
        this.txCheckPerson.Text = Session["EmpName"].ToString();
        this.txCheckTime.Text = DateTime.Now.ToString("yyyy-MM-dd");
        // A sheet linked to an order also flags that order; reverse approval clears the flag.
        if (txOrderID.Value != "")
        {
            //标识订单已下达
            pp.SetOrderPlan(txOrderID.Value, true);
        }
        this.KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
        this.KDataGrid1.BindGrid();
        // The script written to the response sets window.returnValue to 1, so the window that
        // opened this modal dialog can see that the data changed.
        ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "数据审核成功！", 340, 180);
        //文本框中写入一个提示标志  
        Response.Write("<script language=javascript>window.returnValue =1;</script>");
    }
    /// <summary>
    /// 派工单按钮下达
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnCreateWork_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // chkID comes from the grid's check boxes. ASP.NET joins several same-named form values
        // with commas, giving the ID list used below.
        if (Request.Form["chkID"] == null)
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择计划单明细！", 340, 180);
            KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);   //明细ID为原来的单据对应的单据ID
            KDataGrid1.BindGrid();
            return;
        }
        string TempSheetID = Request.Form["chkID"].ToString();
        // Issuing stops if any chosen line already has a dispatch.
        if (pp.IsSend(TempSheetID))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "你选择的明细已有下达计划的了，不能再下达计划！", 340, 180);
            KDataGrid1.ConnDs = ppd.GetDetailPages(txSheetID.Value);   //明细ID为原来的单据对应的单据ID
            KDataGrid1.BindGrid();
            return;
        }

        // Quantities are checked and stored before the dispatch sheet is created.
        if (!SaveDetailNums(TempSheetID))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "已下达数量已超过未下达数量，或为0！", 340, 180);
            KDataGrid1.ConnDs = ppd.GetDetailPages(txSheetID.Value);   //明细ID为原来的单据对应的单据ID
            KDataGrid1.BindGrid();
            return;
        }

        // A new dispatch sheet number is made for the current employee, then the sheet is created
        // from the chosen lines of this plan.
        string strSheetNo = pp.GetSendWorkSheetNo(Session["EmpID"].ToString());
        if (pp.CreatePdSendWorker(strSheetNo, txSheetID.Value, TempSheetID))
        {
            //更新订单是下达计划
            if (txOrderID.Value != "")
                pp.SetOrder(txOrderID.Value);
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "派工单已生成成功，现在可以打开派工单进行编辑！", 340, 180);
            // Once every line is issued, the issue column and button are hidden; reverse approval
            // is hidden after any successful issue.
            if (pp.IsSenderAll(this.txSheetID.Value))
            {
                this.KDataGrid1.Columns[18].Visible = false;
                this.btnCreateWork.Visible = false;
            }
            this.btnUnCheck.Visible = false;
            KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);   //明细ID为原来的单据对应的单据ID
            KDataGrid1.BindGrid();
        }

    }

    #endregion

    #region  保存、反审核按钮实现
    /// <summary>
    /// 保存数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Reads the row count of the data set currently attached to the grid; none means there is
        // nothing to save.
        if (KDataGrid1.ConnDs.Tables[0].Rows.Count == 0)
        {
            ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "单据明细为空，不能保存！", 340, 180);
            this.KDataGrid1.BindGrid();
            ViewState.Remove("sumMoney");
            return;
        }
        // Existing sheet: only the batch number and department are required; dates are not checked
        // here.
        if (txSheetID.Value != null && txSheetID.Value != "")
        {
            if (txPNO.Text == "" || string.IsNullOrEmpty(txDeptID.Value))
            {
                ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "客户订单或产品批号或下达部门不能为空！", 340, 180);
                KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
                KDataGrid1.BindGrid();
            }
            else
            {
                // Lines are saved and reloaded before the header update.
                SaveDetail();
                KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
                KDataGrid1.BindGrid();
                SaveMainTable();
                this.txToMoney.Text = KDataGrid1.Columns[13].FooterText;
                ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "数据保存成功！", 340, 180);
                Response.Write("<script language=javascript>window.returnValue =1;</script>");
            }
        }
        else
        {
            if (txPNO.Text == "" || string.IsNullOrEmpty(txDeptID.Value))
            {
                ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "产品批号或下达部门不能为空！", 340, 180);
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.BindGrid();
            }
            else if (this.txStartTime.Text == "" || this.txEndTime.Text == "")
            {
                // A new sheet also needs start and end dates before it is inserted.
                ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "开工时间和完工时间不能为空！", 340, 180);
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.BindGrid();
            }
            else
            {
                // The grid is synced into the session table first so that SaveSheetData reads the
                // current row values.
                this.SaveToTemp();
                this.SaveSheetData();
                KDataGrid1.ConnDs = dsDetail;
                KDataGrid1.BindGrid();
                ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "数据保存成功！", 340, 180);
                //文本框中写入一个提示标志  
                Response.Write("<script language=javascript>window.returnValue=1;</script>");
                btnCheck.Visible = true;
                btnOrderSelect.Visible = false;
                btnOpenOrder.Visible = true;
                this.Image1.Visible = true;
                this.btnStat.Visible = true;
                // The new sheet's ID is stored in txSheetID, so later postbacks take the
                // existing-sheet paths.
                this.txSheetID.Value = pp.GetSheetID(txSheetNo.Text);
                Page_Load(null, null);
                KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
                KDataGrid1.BindGrid();

            }
        }
        // Clears the money list collected during binding so the next bind starts a fresh list.
        ViewState.Remove("sumMoney");
    }
    /// <summary>
    /// 反审核
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnUnCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {

        // Edits are saved, then approval is cleared; the button and column changes mirror
        // btnCheck_Click.
        SaveDetail();//保存数据
        pp.CheckSheet(this.txSheetID.Value, Session["EmpName"].ToString() ?? "", false);
        this.btnSave.Visible = true;
        this.btnSelectDept.Visible = true;
        this.ImaCheck.Visible = false;
        this.btnCreateWork.Visible = false;
        this.btnCheck.Visible = true;
        this.btnUnCheck.Visible = false;
        // The delete column 17 comes back and the issue column 18 is hidden.
        this.KDataGrid1.Columns[20 - 3].Visible = true;
        this.KDataGrid1.Columns[21 - 3].Visible = false;
        if (txOrderID.Value != "")
        {
            //取消订单已下达标识
            pp.SetOrderPlan(txOrderID.Value, false);
        }
        this.KDataGrid1.ConnDs = ppd.GetDetailPages(this.txSheetID.Value);
        this.KDataGrid1.BindGrid();
        // Sets the same returnValue flag as approval and save.
        ZDClass.Tools.ShowMessage(this.KPopupWin1, "提示", "反审核成功！", 340, 180);
        //文本框中写入一个提示标志  
        Response.Write("<script language=javascript>window.returnValue =1;</script>");

    }


    #endregion


    #region  根据选择订单返回可绑定的订单列表
    /// <summary>
    /// 根据订单ID返回订单编号列表
    /// </summary>
    /// <param name="IDs"></param>
    private void BinOrderNos(string IDs)
    {
        // Fills the order list from GetOrderNos, showing OrderNO and posting back OrderID, which
        // btnOpenOrder_ServerClick reads as SelectedValue.
        this.ddlOrderNo.DataSource = pp.GetOrderNos(IDs);
        this.ddlOrderNo.DataTextField = "OrderNO";
        this.ddlOrderNo.DataValueField = "OrderID";
        this.ddlOrderNo.DataBind();
    }
    #endregion

}
