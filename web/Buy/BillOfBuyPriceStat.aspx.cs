/*
 * Charts the prices recorded for one goods ID, taken from the Goods query string, against
 * customers with C.Type=0. The price data set is loaded once per goods ID and kept in the
 * application Cache, so later requests and postbacks read the same rows. First load sets up the
 * chart and binds series 0 to Price, labelled by ShortName. Three image buttons switch the chart
 * type and record it in the hidden txTemp field. Clicking a point shows that point's price in the
 * footer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Caching;
using System.Data .SqlClient ;
using IXRIRA.WebComponents;
using C1.Win.C1Chart;

public partial class Buy_BillOfBuyPriceStat : PageBase
{
    ZDClass.Tools kt = new ZDClass.Tools();
    public DataView dv;

    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        XImaQxBtn.Click += new System.Web.UI.ImageClickEventHandler(XImaQxBtn_Click);
        XImaZxBtn.Click += new System.Web.UI.ImageClickEventHandler(XImaZxBtn_Click);
        XImaYbBtn.Click += new System.Web.UI.ImageClickEventHandler(XImaYbBtn_Click);
        C1WebChart1.Click += new System.Web.UI.ImageClickEventHandler(C1WebChart1_Click);
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            txGoods.Value = Request.QueryString["Goods"];
            kt.C1WebChartInit(C1WebChart1, "采购询价分析", "供应商", "价格（元）");
            C1WebChart1.Footer.Text = "请在图表上点击数据点查看详细数据！";
            // GetDataSet is called twice here, but after the first call the second call reads the
            // cached set.
            if (GetDataSet().Tables.Count > 0)
            {
                dv = new DataView(GetDataSet().Tables[0]);
                kt.BindSeries(C1WebChart1, 0, dv, "Price", txGoods.Value, "ShortName");
                // txTemp holds "qx", "zx" or "yb" to match the current chart type.
                txTemp.Value = "qx";

            }
        }
    }
    private void XImaQxBtn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        C1WebChart1.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
        txTemp.Value = "qx";
    }

    private void XImaYbBtn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        C1WebChart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Pie;
        txTemp.Value = "yb";
    }

    private void XImaZxBtn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        C1WebChart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
        txTemp.Value = "zx";
    }
    private void C1WebChart1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        int gIndex = -1;
        int SeriesIndex = -1;
        int pointIndex = -1;
        int dataIndex = -1;
        ChartGroup group = C1WebChart1.ChartGroups[0];
        // Clicks that CoordToDataIndex cannot map to a data point leave the footer unchanged.
        if (group.CoordToDataIndex(e.X, e.Y, CoordinateFocusEnum.YCoord, ref SeriesIndex, ref pointIndex, ref dataIndex))
        {
            if (pointIndex >= 0 && dataIndex <= 10)
            {
                if (gIndex == -1 && gIndex != pointIndex)
                {
                    if (SeriesIndex == 0)
                    {
                        dv = new DataView(GetDataSet().Tables[0]);
                        // Point indexes follow row order (ordered by PriceID), so clicking the
                        // third point (pointIndex 2) shows the Price of the third row.
                        C1WebChart1.Footer.Text = "当前数据是：" + dv[pointIndex]["Price"].ToString();
                    }
                    gIndex = pointIndex;
                }
            }
            else
            {
                // A click outside the accepted point range restores the prompt text.
                C1WebChart1.Footer.Text = "请在图表上点击数据点查看详细数据！";
                gIndex = -1;
            }
        }
    }
    private DataSet GetDataSet()
    {
        // Each goods ID gets its own cache entry; for example, Goods=15 uses the key
        // "ChartPriceSet15".
        string cachekey = "ChartPriceSet" + Request.QueryString["Goods"];
        DataSet ds = null;
        Object cached = Cache[cachekey];

        if (cached != null)
        {
            return ((DataSet)cached);
        }
        else
        {
            // int.Parse throws on a missing or non-numeric Goods value, before any SQL is built.
            ds = ZDClass.DBClass.dataSetQuery("select C.ShortName,A.Price from tCustomerProductPrice A inner join tCustomer C on C.CustomerID=A.CustomerID where C.Type=0 and A.GoodsID=" + int.Parse(Request.QueryString["Goods"]) + " order by A.PriceID");
            // DateTime.MaxValue and TimeSpan.Zero set no absolute or sliding expiry, so price
            // changes appear only after the cache evicts the entry.
            Cache.Add(cachekey, ds, null, DateTime.MaxValue, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);
            return ds;
        }
    }
}
