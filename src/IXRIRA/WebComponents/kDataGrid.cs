/*
 * A DataGrid that binds itself from a DataSet kept in view state and adds header sort arrows,
 * footer totals and blank padding rows. The page sets ConnDs and calls BindGrid, and sort clicks
 * and page changes rebind through handlers attached during Init. Sort field, direction, total list
 * and padding flag live in view state, so they carry across postbacks. BindGrid works on a copy of
 * the DataSet and pads its first table. ItemDataBound then blanks the cells of any row whose first
 * cell text is &nbsp;.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;

namespace IXRIRA.WebComponents
{
    [ToolboxBitmap(typeof(kDataGrid), "kDataGrid.gif")]
    [ToolboxData("<{0}:kDataGrid runat=server></{0}:kDataGrid>")]
    [DefaultProperty("Text")]
    public class kDataGrid : System.Web.UI.WebControls.DataGrid
    {
        private string text;
        [Description("设置kDataGrid文本。"),
         Bindable(true),
         DefaultValue(""),
         Category("外观")]
        //显示kDataGrid表格标题
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        [Description("kDataGrid空行中第一列的隐藏文本(只读)。"),
         Bindable(true),
         Category("外观")]
        public string HideText
        {
            // Returns the same marker text that ItemDataBound uses to recognise blank rows.
            get { return "&nbsp;"; }
        }

        [Description("设置kDataGrid添加空行的标志，false为不添加。"),
        Category("外观")]
        public bool IsAddnull
        {
            get
            {
                // Unset or empty-string state reads as false; the constructor stores true, so a
                // new grid pads by default.
                if (ViewState["IsAddnull"] == null) { return false; }
                else if (ViewState["IsAddnull"].ToString() == "") { return false; }
                else { return (bool)ViewState["IsAddnull"]; }
            }
            set { ViewState["IsAddnull"] = value; }
        }
        [Category("数据"), Description("设置kDataGrid排序方向。")]
        public string SortDirection
        {
            get
            {
                // Values are stored with a leading space, e.g. " DESC", because BindGrid appends
                // them directly after the field name and compares against " DESC".
                if (ViewState["SortDirection"] == null) { return null; }
                else if (ViewState["SortDirection"].ToString() == "") { return null; }
                else { return ViewState["SortDirection"].ToString(); }
            }
            set { ViewState["SortDirection"] = value; }
        }
        [Category("数据"), Description("设置kDataGrid排序字段。")]
        public string SortField
        {
            get
            {
                if (ViewState["SortField"] == null) { return null; }
                else if (ViewState["SortField"].ToString() == "") { return null; }
                else { return ViewState["SortField"].ToString(); }
            }
            set { ViewState["SortField"] = value; }
        }
        [Description("设置kDataGrid合计字段，多个字段用逗号分隔。"),
        Category("数据")]
        public string TotalField
        {
            get
            {
                if (ViewState["TotalField"] == null) { return null; }
                else if (ViewState["TotalField"].ToString() == "") { return null; }
                else { return ViewState["TotalField"].ToString(); }
            }
            set { ViewState["TotalField"] = value; }
        }
        [Description("设置sql连接数据源。"),
        Category("数据")]
        public DataSet ConnDs
        {
            get
            {
                // The whole DataSet round-trips in view state, so BindGrid can rebind on a
                // postback from the stored copy.
                if (ViewState["ConnDs"] == null) { return null; }
                else { return ViewState["ConnDs"] as DataSet; }
            }
            set { ViewState["ConnDs"] = value; }

        }

        /// <summary>
        /// Both are reset by each BindGrid call; dv is the default view of nullTable, so rows added
        /// to the table appear in dv.
        /// </summary>
        DataView dv;
        DataTable nullTable;

        public kDataGrid()
        {
            this.Init += new EventHandler(kDataGrid_Init);
            AllowSorting = true;
            IsAddnull = true;
        }
        private void kDataGrid_Init(Object sender, System.EventArgs e)
        {
            this.Load += new System.EventHandler(this.kDataGrid_Load);
            this.SortCommand += new DataGridSortCommandEventHandler(this.kDataGrid_SortCommand);
            this.PageIndexChanged += new DataGridPageChangedEventHandler(this.kDataGrid_PageIndexChanged);
            this.ItemDataBound += new DataGridItemEventHandler(this.kDataGrid_ItemDataBound);
        }

        // Mono's DataGrid saves the control style (HorizontalAlign set in Load) in view-state slot 9 but reads
        // it from slot 8 and then takes slot 9 for columns (InvalidCastException on postback): restore it here.
        protected override void LoadViewState(object savedState)
        {
            object[] state = savedState as object[];
            // Falls back to the normal path when slot 9 is empty or the state has another shape.
            if (state == null || state.Length < 10 || state[9] == null) { base.LoadViewState(savedState); return; }
            object controlStyle = state[9];
            // Cloned so the caller's array keeps slot 9; in the copy that slot is nulled so the
            // base class does not read the style as columns.
            state = (object[])state.Clone();
            state[9] = null;
            base.LoadViewState(state);
            ((IStateManager)ControlStyle).LoadViewState(controlStyle);
        }

        private void kDataGrid_Load(System.Object sender, System.EventArgs e)
        {
            this.HorizontalAlign = HorizontalAlign.Center;  //全局置中
        }

        //绑定kDataGrid
        public void BindGrid()
        {
            DataSet ds = new DataSet();
            // Copied so padding rows added below never reach the stored ConnDs; ConnDs must be set
            // and hold at least one table.
            ds = ConnDs.Copy();

            nullTable = ds.Tables[0];	//DataTable类。

            //DataTable.DefaultView - 返回DataTable的DataView - DataView类。
            dv = nullTable.DefaultView;

            //kDataGrid带排序功能时执行下面代码
            if (SortField != null)
            {
                // With SortField "Name" and SortDirection " DESC" the sort string becomes "Name
                // DESC".
                dv.Sort = SortField + " " + SortDirection;
                //根据排序字段名设置标题行中的排序箭头指示方向
                int SortIndex = 0;	//初始化排序字符为0。
                // Finds the grid column whose SortExpression matches; if none matches, the arrow
                // goes on column 0.
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i].SortExpression == SortField)
                    {
                        SortIndex = i;	//重新设置排序字符。
                        break;
                    }
                }
                string sortImage = "▲";
                if (SortDirection == " DESC") sortImage = "▼";	//控制标题文字后的排序图标。				
                if (SortField != DataKeyField) Columns[SortIndex].HeaderText += sortImage;
            }

            //kDataGrid带合计功能时执行下面代码
            if (TotalField != "" && TotalField != null)
            {
                //合计字符串
                string total = TotalField.ToLower();
                //合计单元格池
                double[] ArrTotalsum = new double[nullTable.Columns.Count];
                //合计字段属性
                Columns[0].FooterText = "合计";
                //循环合计所有单元格
                for (int i = 1; i < nullTable.Columns.Count; i++)
                {
                    //初始化总和为0(本列单元格合计总量)
                    ArrTotalsum[i] = 0;
                    //默认限制在列名中的字符串一定不能大写
                    string TempCell = nullTable.Columns[i].ColumnName.ToLower();
                    //如果合计字符串中包含本列字符名
                    if (total.IndexOf(TempCell) >= 0)
                    {
                        //累加列值(单元格合计)
                        foreach (DataRow dr in nullTable.Rows)
                        {
                            // Table column i is summed into grid column i's footer, so both must
                            // be in the same order, and column 0 is skipped because it carries the
                            // label. A column is included when its lowercase name occurs anywhere
                            // in the lowercased TotalField text, found by substring search.
                            try
                            {
                                // Values that fail to parse, such as empty cells from nulls, are
                                // skipped; "1.5", "2" and "" total 3.5.
                                ArrTotalsum[i] += double.Parse(dr[i].ToString());
                            }
                            catch { }
                        }
                        //显示合计值
                        Columns[i].FooterText = ArrTotalsum[i].ToString();
                    }
                }
            }

            //如果在页眉前显示空行 设置kDataGrid添加空行(标志)并且IsAddnull的值为真时执行。
            if (IsAddnull)
            {
                int SumIsNull = 0;
                int countNullRow = dv.Count;	//dv - DataView类。
                // Pads the last page to full size: with PageSize 10 and 23 rows, 10 - 3 = 7 blank
                // rows are added, making 30. With 20 rows the outer % 10 turns 10 into 0.
                if (PageSize < countNullRow)
                {
                    SumIsNull = (PageSize - (countNullRow % PageSize)) % PageSize;
                }
                else
                {
                    // Covers at most one page of data: 4 rows with PageSize 10 get 6 blank rows,
                    // and exactly 10 rows get none.
                    SumIsNull = PageSize - countNullRow;
                }

                //设置空行后(多添加空行表格处理)
                DataRow[] deNullRow = new DataRow[SumIsNull];
                for (int i = 0; i < SumIsNull; i++)
                {
                    // New rows hold only nulls, so all their cells bind as empty.
                    deNullRow[i] = nullTable.NewRow();	//创建新行。
                    nullTable.Rows.Add(deNullRow[i]);	//将新行放到*.asp面上。
                }
            }

            this.DataSource = dv;
            this.DataBind();

            //恢复标题栏中的排序箭头
            for (int i = 0; i < this.Columns.Count; i++)
            {
                // Stripped after binding so the next BindGrid call does not stack another arrow on
                // the same header.
                this.Columns[i].HeaderText = this.Columns[i].HeaderText.Replace("▲", "");
                this.Columns[i].HeaderText = this.Columns[i].HeaderText.Replace("▼", "");
            }
        }
        //根据字段排序本kDataGrid
        private void kDataGrid_SortCommand(Object source, DataGridSortCommandEventArgs e)
        {

            // A first click, or a click after " ASC", gives " DESC". Padding is turned off for
            // sorted views.
            if (SortDirection == " DESC") SortDirection = " ASC";
            else SortDirection = " DESC";
            SortField = e.SortExpression;
            IsAddnull = false;
            BindGrid();
        }
        //响应页号变换的执行函数
        private void kDataGrid_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
        {
            //Accepts the new page index.
            this.CurrentPageIndex = e.NewPageIndex;
            //置排序为降序
            this.SortDirection = " DESC";
            //多添加空行
            this.IsAddnull = true;
            //rebind the grid.
            BindGrid();
        }
        //响应kDataGrid捆绑过程的执行函数
        private void kDataGrid_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {
            //隐藏空白行(只不显示页眉表格不影响size)
            String sr = e.Item.Cells[0].Text;
            // A first cell of "&nbsp;" marks a padding row. CssClass is then cleared on each
            // column's ItemStyle, and cells from index 1 on are set to empty text; cell 0 keeps
            // its marker.
            if (sr == "&nbsp;")
            {
                //表明此行为空行，则清除此行中的CSS格式设置          
                //因为不同空行的多少可能不同，导致 e.Item为空的行，不能对其颜色等赋值
                foreach (DataGridColumn dc in this.Columns)
                    dc.ItemStyle.CssClass = "";
                //根据列数清除此行空值标记
                for (int i = 1; i < this.Columns.Count; i++)
                {
                    e.Item.Cells[i].Text = "";
                }

            }

        }

    }
}
