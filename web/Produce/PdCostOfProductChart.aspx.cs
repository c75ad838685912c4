/*
 * Draws six cost and sales columns as chart series and shows the value of a clicked point in the
 * chart footer. On the first request the chart is set up, the data from GetDataSet is wrapped in
 * the static DataView dv, and each column is bound as a series with StatTime as the X values. The
 * click handler reads values back from dv, and three buttons switch the chart type while keeping a
 * short code in txTemp.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;
using C1.Win.C1Chart;
public partial class Produce_PdCostOfProductChart : PageBase
{

    Tools kt = new Tools();
  
    private void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {

            kt.C1WebChartInit(C1WebChart1, "生产成本核算图表分析", "统计日期", "费用（元）");

            C1WebChart1.Footer.Text = "请在图表上点击数据点查看详细数据！";//设置表头文本

            // dv is static, so it outlives this request and the click handler can index it on
            // postbacks; it is also shared by every user and is replaced on each first load.
            dv = new DataView(GetDataSet().Tables[0]);

            // The series order here, 0 for CostMaterial through 5 for SaleBenifit, must match the
            // cases in C1WebChart1_Click.
            kt.BindSeries(C1WebChart1, 0, dv, "CostMaterial", "成本费", "StatTime");
            kt.BindSeries(C1WebChart1, 1, dv, "PayPerson", "人工费");
            kt.BindSeries(C1WebChart1, 2, dv, "MakePay", "制造费");
            kt.BindSeries(C1WebChart1, 3, dv, "CostTotal", "成本合计");
            kt.BindSeries(C1WebChart1, 4, dv, "SaleTotal", "销售合计");
            kt.BindSeries(C1WebChart1, 5, dv, "SaleBenifit", "销售毛利");
            txTemp.Value = "qx";
        }

    }
    /// <summary>
    /// Returns TPdCostOfProduct.Dsprint when it has a CostMaterial column, storing it in the
    /// application cache under ChartDataSet. Otherwise it returns the cached set, and failing that
    /// it returns Dsprint itself, cached with no expiry. The print page uses the same key.
    /// </summary>
    private DataSet GetDataSet()
    {
        string dsName = "ChartDataSet";
        DataSet ds = null;
        object chartData = Cache[dsName];
        // the cost list last shown (PdCostOfProductView) is newer than the cached one
        if (TPdCostOfProduct.Dsprint != null && TPdCostOfProduct.Dsprint.Tables[0].Columns.Contains("CostMaterial"))
        {
            Cache.Insert(dsName, TPdCostOfProduct.Dsprint);
            return TPdCostOfProduct.Dsprint;
        }

        if (chartData != null)
        {
            return ((DataSet)chartData);
        }


        ds = new DataSet();
        ds = TPdCostOfProduct.Dsprint;

        Cache.Add(dsName, ds, null, DateTime.MaxValue, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);
        return (ds);

    }
    //=========================================
    public static DataView dv;

    protected void C1WebChart1_Click(object sender, ImageClickEventArgs e)
    {
        int oldSeries = -1, seriesIndex = -1, pointIndex = -1, distance = -1;
        ChartGroup group = C1WebChart1.ChartGroups[0];

        // CoordToDataIndex finds the point nearest the click by Y coordinate and returns its
        // series, point index and distance; a point counts as hit only at a distance of 10 or
        // less.
        if (group.CoordToDataIndex(e.X, e.Y, C1.Win.C1Chart.CoordinateFocusEnum.YCoord, ref seriesIndex, ref pointIndex, ref distance))
        {
            if (pointIndex >= 0 && distance <= 10)
            {
                // oldSeries is a local that starts at -1 on every click, so this test passes
                // whenever a point was hit.
                if (oldSeries == -1 && oldSeries != pointIndex)
                {
                    // The point index addresses dv rows because the series were bound from dv; for
                    // example, series 3, point 2 shows dv[2]["CostTotal"].
                    switch (seriesIndex)
                    {
                        case 0:
                            C1WebChart1.Footer.Text = "当前数据是：" + System.Convert.ToString(dv[pointIndex]["CostMaterial"]);
                            
                            break;
                        case 1:
                            C1WebChart1.Footer.Text = "当前数据是：" + System.Convert.ToString(dv[pointIndex]["PayPerson"]);
                            break;
                        case 2:
                            C1WebChart1.Footer.Text = "当前数据是：" + System.Convert.ToString(dv[pointIndex]["MakePay"]);
                            break;
                        case 3:
                            C1WebChart1.Footer.Text = "当前数据是：" + System.Convert.ToString(dv[pointIndex]["CostTotal"]);
                            break;
                        case 4:
                            C1WebChart1.Footer.Text = "当前数据是：" + System.Convert.ToString(dv[pointIndex]["SaleTotal"]);
                            break;
                        case 5:
                            C1WebChart1.Footer.Text = "当前数据是：" + System.Convert.ToString(dv[pointIndex]["SaleBenifit"]);
                            break;

                    }
                    oldSeries = pointIndex;
                }
            }
            else
            {
                // A click farther than 10 from any point restores the footer prompt; when
                // CoordToDataIndex returns false, the footer is left unchanged.
                C1WebChart1.Footer.Text = "请在图表上点击数据点查看详细数据！";//设置表头文本
                oldSeries = -1; //在表中没有点击到数据时 将datapoint 的值设成-1
            }
        }
    }

    protected void XImaQxBtn_Click(object sender, ImageClickEventArgs e)
    {
        // txTemp keeps the current type as a code: qx for XYPlot, yb for Pie and zx for Bar.
        C1WebChart1.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
        txTemp.Value = "qx";//
    }

    protected void XImaYbBtn_Click(object sender, ImageClickEventArgs e)
    {
        C1WebChart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Pie;
        txTemp.Value = "yb";
    }

    protected void XImaZxBtn_Click(object sender, ImageClickEventArgs e)
    {
        C1WebChart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
        txTemp.Value = "zx";
    }

    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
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
        this.XImaQxBtn.Click += new System.Web.UI.ImageClickEventHandler(this.XImaQxBtn_Click);
        this.XImaZxBtn.Click += new System.Web.UI.ImageClickEventHandler(this.XImaZxBtn_Click);
        this.XImaYbBtn.Click += new System.Web.UI.ImageClickEventHandler(this.XImaYbBtn_Click);
        this.C1WebChart1.Click += new System.Web.UI.ImageClickEventHandler(this.C1WebChart1_Click);

    }

    #endregion
}
