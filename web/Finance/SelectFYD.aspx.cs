/*
 * Lists bills from tbillofexes page by page, joined to their tdetailofexes lines and each line's
 * tbasedata row, and marks each row audited or not by whether checkMan is null. The search button
 * builds a two-level TOP query from the filter controls and the current pager index, saves it in
 * ViewState["BillOfSellSQL"], and MultiList runs whatever SQL is saved there and binds the grid.
 * The first request seeds that key with an unfiltered query. A page change stores the new index
 * and rebuilds the query through the search handler. GetMoney separately totals detail amounts
 * down a tree of base-data nodes by recursion.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

namespace erp.Finance
{
    /// <summary>
    /// 页面功能：付运单列表页面
    /// 时间：2009-01-12
    /// </summary>
    public class SelectFYD : PageBase
    {
        protected System.Web.UI.WebControls.Label lblCaption;
        protected xImageButton.MouseImage miBtn;
        protected System.Web.UI.WebControls.TextBox txExesName;
        protected System.Web.UI.WebControls.DropDownList ddlExesType;
        protected System.Web.UI.WebControls.TextBox txJSR;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txJSRID;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.TextBox txAreaID;
        protected System.Web.UI.WebControls.TextBox txCsrID;
        protected CustomControls.DatePicker dpFromDate;
        protected CustomControls.DatePicker dpTillDate;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.HtmlControls.HtmlInputHidden dataid;
        protected System.Web.UI.WebControls.DataGrid dgBillOfSellList;
        protected Wuqi.Webdiyer.AspNetPager Pager;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// 取消方式
        /// </summary>
        public int CancelType = 0; //1-强制关闭

        /// <summary>
        /// 初始化方式
        /// </summary>
        public int InitType = 0; //1-未开单，2-已开单

        /// <summary>
        /// 搜索每项物料价格
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        private double GetMoney(string par)
        {
            // Total of factmoney for everything below node par: each call adds the amounts of
            // items hanging under par's direct children, then recurses into each child. Example:
            // par with children 7 and 8 gives the sum for items under 7 and 8, plus GetMoney("7")
            // plus GetMoney("8").
            double money = 0.0;

            // All rows joined here share tdb.parentdataid = par, so the grouping gives at most one
            // row. ViewState["datewhere"], when present, is spliced in before GROUP BY, so it has
            // to begin with "and".
            DataSet ds = ZDClass.Database.dataSetQuery("select tdb.parentdataid,sum(tdf.factmoney)as fmoney,tbtree.datavalue from tdetailofexes tdf,(select tbd.dataid,tbd.datavalue,tbt.datavalue as parvalue,tbt.parentdataid from tbasedata tbd,(select * from tbasedatatree where datatype=5 and parentdataid=" + par + ") tbt where tbd.goodsid =tbt.dataid) tdb,tbasedatatree tbtree where exestypeid =tdb.dataid and tbtree.dataid=tdb.parentdataid " + (ViewState["datewhere"] == null ? "" : ViewState["datewhere"].ToString()) + " group by tdb.parentdataid,tbtree.datavalue");
            #region 搜索第一层是否有值
            // No row means no detail lines under par's direct children, and this level adds
            // nothing.
            if (ds.Tables[0].Rows.Count != 0)
            {
                money += double.Parse(ds.Tables[0].Rows[0]["fmoney"].ToString());
            }
            #endregion


            // Recursion stops at nodes with no datatype-5 children. The first column of each child
            // row from select * becomes the next par.
            DataSet dsx = ZDClass.Database.dataSetQuery("select * from tbasedatatree where datatype=5 and parentdataid=" + par);
            foreach (DataRow dr in dsx.Tables[0].Rows)
            {
                money += this.GetMoney(dr[0].ToString());
            }
            return money;

        }

        /// <summary>是否允许编辑
        /// 
        /// </summary>
        public int AllowEdit = 1;

        /// <summary>
        /// 地址列表
        /// </summary>
        public string GotoPage = "";
        /// <summary>
        /// 标题 
        /// </summary>
        public string PageLabel = "";

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The inner query takes the newest PAGESIZE × CurrentPageIndex rows by exesid
            // descending, and the outer TOP with ascending order keeps the oldest PAGESIZE of
            // those. Example: PAGESIZE 20, page 3 gives inner 60 rows, outer keeps the 41st–60th
            // newest. The join is per detail line, so a bill shows once per line. Filters below go
            // before the inner ORDER BY.
            string BillOfSellSQL = "select top " + TGlobal.PAGESIZE + @" * from (select top " + TGlobal.PAGESIZE * Pager.CurrentPageIndex + @" tbs.datavalue,a.exesid,a.exescode,a.factmoney,a.fullmoney,a.JSR,case when checkMan is null then '<font color=red>未审核</font>' else '已审核' end as 'Status' from tbillofexes a ,tdetailofexes tdoe,tbasedata tbs where a.exescode=tdoe.billofexescode and tdoe.exestypeid=tbs.dataid ";

            // The no-limit item is the last one added in Page_Load. Any other choice keeps only
            // bills having a detail line whose type's goodsid equals the selected value.
            if (ddlExesType.SelectedItem.Text != "无限制")
            {
                long exesTypeId;
                // An unparsable value leaves exesTypeId at 0, and 0 is used in the filter.
                long.TryParse(ddlExesType.SelectedValue, out exesTypeId);
                BillOfSellSQL += "and exescode in(select billofexescode from (select billofexescode,count(billofexescode) co from tdetailofexes where exestypeid in (select dataid from tbasedata where goodsid=" + exesTypeId + ") group by billofexescode) as texe) ";
            }

            // Any other status text adds no audit condition.
            if (ddlStatus.SelectedItem.Text == "已审核")
            {
                BillOfSellSQL += "and checkman is not null ";
            }
            else if (ddlStatus.SelectedItem.Text == "未审核")
            {
                BillOfSellSQL += "and checkman is null ";
            }

            // DateTime.MinValue means no date chosen. Both bounds are inclusive and written with
            // DateTime.ToString in the server's culture.
            if (dpFromDate.Date != DateTime.MinValue)
            {
                BillOfSellSQL += "and a.makedate>='" + dpFromDate.Date.ToString() + "' ";
            }
            if (dpTillDate.Date != DateTime.MinValue)
            {
                BillOfSellSQL += "and a.makedate<='" + dpTillDate.Date.ToString() + "' ";
            }

            // Quotes are doubled so the text stays inside the LIKE literal.
            if (txExesName.Text != "")
            {
                BillOfSellSQL += "and exescode in(select billofexescode from (select billofexescode,count(billofexescode) co from tdetailofexes where exestypeid in (select dataid from tbasedata where datavalue like '%" + txExesName.Text.Replace("'", "''") + "%') group by billofexescode) as texe) ";
            }
            // An unparsable hidden value filters on JSRID 0.
            if (txJSRID.Value != "")
            {
                long jsrId;
                long.TryParse(txJSRID.Value, out jsrId);
                BillOfSellSQL += "and JSRID=" + jsrId + " ";
            }


            BillOfSellSQL += "order by a.exesid desc) tb order by exesid";

            // Saved so MultiList and later requests run the same SQL.
            this.ViewState["BillOfSellSQL"] = BillOfSellSQL;
            MultiList();
        }

        private void dgBillOfSellList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType.Equals(ListItemType.Item) || e.Item.ItemType.Equals(ListItemType.AlternatingItem))
            {
                // Only item and alternating rows get mouse handlers. The script call gets the
                // second cell's text inside single quotes.
                TGlobal.DataGridBindMouseEvent(e, "dbc('" + e.Item.Cells[1].Text + "');");
            }
        }

        private void GenJavaScript()
        {

        }

        private void genSQL()
        {
        }

        /// <summary>
        /// 根据所给定的区域ID,找出区域类型(大区,省,城市,客户片区)和"行政区域信息"
        /// </summary>
        /// <param name="areaID">区域ID</param>
        /// <returns>返回该区域ID的行政区域信息</returns>
        private string getAreaClassStr(string areaID)
        {
            // Selects fnGetAreaClassStr(areaID,0,0), with its name qualified by
            // TGlobal.GetDBFuncFullName, and returns the scalar. areaID goes in as written.
            return ZDClass.DBClass.QueryScalar(" select " + TGlobal.GetDBFuncFullName("fnGetAreaClassStr(" + areaID + ",0,0)") + "");
        }


        private void InitializeComponent()
        {
            this.miBtn.Click += new System.Web.UI.ImageClickEventHandler(this.miBtn_Click);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.dgBillOfSellList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBillOfSellList_ItemDataBound);
            this.Pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.Pager_PageChanged_1);
        }

        /// <summary>
        /// 用sql语句分页
        /// </summary>
        private void MultiList()
        {
            // Does nothing until some SQL has been saved under this key.
            if (this.ViewState["BillOfSellSQL"] != null)
            {
                DataSet DsBillOfSell = ZDClass.Database.dataSetQuery(ViewState["BillOfSellSQL"].ToString());
                dgBillOfSellList.DataSource = DsBillOfSell;
                dgBillOfSellList.DataBind();
                Pager.PageSize = TGlobal.PAGESIZE;
                // This is the row count of the page query itself, which the outer TOP caps at
                // PAGESIZE, and PageCount is derived from it.
                Pager.RecordCount = DsBillOfSell.Tables[0].Rows.Count;
                Pager.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", Pager.CurrentPageIndex, Pager.PageCount, Pager.RecordCount, Pager.PageSize);
            }
        }

        protected override void OnInit(System.EventArgs e)
        {
            // Handlers are attached before base.OnInit so they exist when postback events fire.
            InitializeComponent();
            base.OnInit(e);
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            miBtn.Attributes.Add("onclick", "window.close();return;");

            // The index is kept in ViewState as a string and restored on every request, before
            // search or pager events run, so a search builds its query for this page.
            if (this.ViewState["CurrentPageIndex"] == null)
            {
                this.ViewState["CurrentPageIndex"] = "1";
            }
            Pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());


            if (!Page.IsPostBack)
            {
                ddlExesType.DataSource = ZDClass.Database.dataSetQuery("select * from tbasedatatree where datatype=5");
                ddlExesType.DataBind();
                // Added after binding so the no-limit item is last, and selected so no type filter
                // applies at first.
                ddlExesType.Items.Add("无限制");
                ddlExesType.SelectedIndex = ddlExesType.Items.Count - 1;

                // Same shape as the search query, fixed at 20 rows of page 1 with no filters.
                this.ViewState["BillOfSellSQL"] = "select top 20 * from (select top 20 tbs.datavalue,a.exesid,a.exescode,a.factmoney,a.fullmoney,a.JSR,case when checkMan is null then '<font color=red>未审核</font>' else '已审核' end as 'Status' from tbillofexes a ,tdetailofexes tdoe,tbasedata tbs where a.exescode=tdoe.billofexescode and tdoe.exestypeid=tbs.dataid order by a.exesid desc) tb order by exesid";
                MultiList();
            }
        }

        #region Java
        private void Pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {

        }

        #endregion

        #region 分页控件方法

        private void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // Stored for Page_Load on later postbacks. The search handler then rebuilds the query
            // from the current filter controls, and it does not read its event args, so null is
            // passed.
            this.ViewState["CurrentPageIndex"] = e.NewPageIndex;
            Pager.CurrentPageIndex = e.NewPageIndex;
            btnSearch_Click(src, null);
        }
        #endregion

        private void miBtn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {



        }
    }
}
