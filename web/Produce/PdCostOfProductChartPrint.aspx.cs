/*
 * Renders a printable version of the cost chart. Page_Load reads the chart-type code from the
 * chart query value into txTemp and binds the same six series from GetDataSet as the interactive
 * page. It then sets the chart type: qx gives XYPlot, zx gives Bar, and any other value gives Pie.
 * The company labels and print time are filled last.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;
using C1.Win.C1Chart;

public partial class Produce_PdCostOfProductChartPrint : PageBase
{
    Tools kt = new Tools();


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_PdCostOfProductChart;

            // Request.QueryString returns null when chart is absent, which matches none of the
            // codes below, so the chart falls to Pie.
            txTemp.Value = Request.QueryString["chart"];


            kt.C1WebChartInit(C1WebChart1, "生产成本核算图表分析", "统计日期", "费用（元）");

            // A local DataView is enough here, since this page has no click handler that reads
            // points back.
            DataView dvv = new DataView(GetDataSet().Tables[0]);

            kt.BindSeries(C1WebChart1, 0, dvv, "CostMaterial", "成本费", "StatTime");
            kt.BindSeries(C1WebChart1, 1, dvv, "PayPerson", "人工费");
            kt.BindSeries(C1WebChart1, 2, dvv, "MakePay", "制造费");
            kt.BindSeries(C1WebChart1, 3, dvv, "CostTotal", "成本合计");
            kt.BindSeries(C1WebChart1, 4, dvv, "SaleTotal", "销售合计");
            kt.BindSeries(C1WebChart1, 5, dvv, "SaleBenifit", "销售毛利");




            if (txTemp.Value == "qx")
            {

                C1WebChart1.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
            }
            else if (txTemp.Value == "zx")
            {

                C1WebChart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
            }
            else
            {

                C1WebChart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Pie;
            }
            lblPhone.Text = "联系电话：" + Database.COMPANYPHONE;
            lblCompanyName.Text = lblCompanyName.Text + Database.COMPANYNAME;
            lblPrintTime.Text = lblPrintTime.Text + DateTime.Now.ToString();
        }


    }
    /// <summary>
    /// Same lookup and same ChartDataSet cache key as the chart page, so a set cached by either
    /// page is returned by the other whenever Dsprint lacks a CostMaterial column.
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

    }
    #endregion

}
