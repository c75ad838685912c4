/*
 * Lists calc-unit records in a paged grid with search, delete and an edit dialog, each guarded by
 * a right of function 22013. The search filter lives in ViewState through SelWhere, and every bind
 * goes through PageBind, which fetches the current page from tpc and hands it to the pager.
 * Clicking a row stores its CalcID in txTemp for delete; double-clicking opens the edit page in a
 * modal window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using System.Data.OleDb;
using ZDClass;
using IXRIRA.WebComponents;
public partial class Produce_PdCalcUnit : PageBase
{
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    TPdCalcunit tpc = new TPdCalcunit();
    /// <summary>
    /// Kept in ViewState so the filter survives paging and delete postbacks; an unset value reads
    /// as an empty string, meaning no filter.
    /// </summary>
    public string SelWhere { get { return ViewState["SelWhere"] as string ?? ""; } set { ViewState["SelWhere"] = value; } }
    /// <summary>
    /// 初始化页面显示信息
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_CalcUnit;
            
            KProcPage1.CurrentPageIndex = 1;
            this.PageBind();
            this.DelImageButton.Attributes.Add("onclick", "return confirm('你确定要删除该项记录吗？');");
            this.IsPower();
        }
        else
        {
            // Flag posted back after the edit dialog; it is cleared after the rebind so that later
            // postbacks do not rebind again.
            if (this.txTemp2.Value == "1")
            {
                this.PageBind();
                this.txTemp2.Value = "";
            }
        }
        
    }
#region 按钮操作和相关函数
    #region 删除操作
    //删除...
    private void DelImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The right is checked again on the server, since IsPower only adds client script to the
        // button.
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22013, "D", ""))
        {
            Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 300, 240);
            return;
        }
        if (this.txTemp.Value == "" || this.txTemp.Value == null)
        {
            Tools.ShowMessage(KPopupWin1, "提示", "请选择产品！", 300, 240);
        }
        else
        {
            try
            {   //返回删除的记录数,大于等于0则删除成功
                // Any count of zero or more is treated as success and the list is rebound; a
                // thrown error is reported as the record still being in use.
                if (tpc.DeltCalcUnit(this.txTemp.Value) >= 0)
                {
                    this.PageBind();
                }
            }
            catch (Exception)
            {
                Tools.ShowMessage(KPopupWin1, "提示", "删除数据出错，可能此产品已在使用！", 300, 240);
            }
        }
    }
    #endregion
#endregion

#region 绑定和排序函数

        #region 查询函数
        private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //设置查询条件
            string strWhere = "";
            if (this.txGoodsCode.Text != "")
            {
                // Each clause starts with AND so clauses chain. The code is matched as a prefix,
                // e.g. "AB" gives GoodsCode LIKE'AB%', while the name must match exactly.
                strWhere = strWhere + "AND GoodsCode LIKE'" + SqlText(this.txGoodsCode.Text) + "%'";
            }
            if (this.txGoodsName.Text != "")
            {
                //选择产品
                strWhere = strWhere + "AND GoodsName = '" + SqlText(this.txGoodsName.Text) + "'";
            }
            SelWhere = strWhere;
            this.KProcPage1.CurrentPageIndex = 1;
            this.PageBind();
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion

        #region 绑定函数
        private void PageBind()
        {
            int MaxRecord = 1;
            // The out value from GetPages is assigned to the pager's Pages below.
            KProcPage1.ConnDs = tpc.GetPages(SelWhere, this.KProcPage1.CurrentPageIndex, out MaxRecord);
            //用于打印
            TPdCalcunit.Dsprint = KProcPage1.ConnDs;
            this.KProcPage1.Pages = MaxRecord;
            this.KProcPage1.ControlToPaginate = this.KDataGrid1.ID;
            this.KDataGrid1.TotalField = "Number,CalcFee";
            this.KProcPage1.BindPager();
        }
        #endregion
#endregion
        private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            string hideText = e.Item.Cells[0].Text;
            string CalcID = e.Item.Cells[1].Text;
            // ItemIndex -1 skips header and footer rows; rows whose first cell equals the grid's
            // HideText are skipped too.
            if (((e.Item.ItemIndex != -1) && (hideText != this.KDataGrid1.HideText)))
            {
                e.Item.Attributes.Add("onClick", "document.all.txTemp.value='" + CalcID + "';OnGridFoucsClick(this);");
                // The CalcID from the second cell goes into the edit page URL; txTemp2 is the
                // field name passed along for the dialog's result.
                e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdCalcUnitEdit.aspx?CalcID=" + CalcID + "',650,300,'txTemp2');");
            }
        }
        #region 页面交换
        //**换页
        private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
        {
            this.KProcPage1.CurrentPageIndex = e.NewPageIndex;
            // Rebinds with the stored SelWhere, so paging keeps the current filter.
            this.PageBind();
        }
        #endregion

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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.DelImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.DelImageButton_Click);
            this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
            this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
            this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
        }
        #endregion

        //显示权限
        private void IsPower()
        {
            //查
            if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22013, "Q", ""))
            {
                // Without the right, the button's client click shows an alert and returns false,
                // so no postback is sent.
                this.SearchImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            //增
            if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22013, "A", ""))
            {
                this.NewImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            //改
            if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22013, "M", ""))
            {
                this.btnEdit.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            //删
            if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22013, "D", ""))
            {
                this.DelImageButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
        }
}
