using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Production cost: the cost sheet of a batch, its drill-down, and the cost chart.</summary>
public class CostTests
{
    static readonly string U = (DateTime.Now.Ticks % 100000000).ToString();

    static int Int(object o) => Convert.ToInt32(o);

    static int Goods(string code, int type, decimal price) =>
        Int(Site.Scalar($"insert into tGoods (GoodsCode, GoodsName, UnitName, Price, GoodsType) values ('{code}{U}', '名{code}', '个', {price}, {type}) returning GoodsID"));

    static int Issue(string pno, int takeoutType, int status, params (int goods, string code, int type, decimal nums, decimal price)[] lines)
    {
        int id = Int(Site.Scalar($"insert into tGetMaterial (BillNO, pNo, TakeoutType, Status) values ('LL{U}', '{pno}', {takeoutType}, {status}) returning BillOfTakeoutID"));
        foreach (var l in lines)
            Site.Exec($"insert into tGetMaterialDetail (BillOfTakeoutID, GoodsID, GoodsCode, GoodsName, Price, pNo, OutNums, UnitName, GoodsType) " +
                      $"values ({id}, {l.goods}, '{l.code}', '名{l.code}', {l.price}, '{pno}', {l.nums}, '个', {l.type})");
        return id;
    }

    /// <summary>The footer cell of a grid column, by the column's header text.</summary>
    static string Footer(string html, string header)
    {
        var rows = Regex.Matches(html, @"<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Select(m => Regex.Matches(m.Groups[1].Value, @"<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Select(c => c.Groups[1].Value).ToList()).ToList();
        var head = rows.First(r => r.Contains(header));
        return rows.Last(r => r.Count == head.Count && r[0] == "合计")[head.IndexOf(header)];
    }

    [Fact]
    public void CostOfABatchIsMaterialPieceWorkAndEquipmentAndDrillsDown()
    {
        var site = new Site();
        string pno = "PC" + U;
        int p = Goods("CP", 2, 100), r = Goods("CR", 0, 2), a = Goods("CA", 3, 1);
        int plan = Int(Site.Scalar($"insert into tProductPlan (SheetNo, PNO, Status, CheckDate, RecordTime) values ('CQ{U}', '{pno}', 1, '2024-06-05', now()) returning SheetID"));
        Site.Exec($"insert into tProductPlanDetail (SheetID, ProID, ProductNo, Number, NoNums, Moneys) values ({plan}, {p}, 'CP{U}', 10, 10, 1000)");
        Site.Exec($"insert into tCrafRoute (CrafNo, ProductID, ProductNo, ToFee) values ('CL{U}', {p}, 'CP{U}', 3)");
        Issue(pno, 0, 1, (r, "CR" + U, 0, 20, 2), (a, "CA" + U, 3, 10, 1));          // raw 40, parts 10
        Issue(pno, 1, 1, (r, "CR" + U, 0, 5, 2));                                       // over-issued raw 10
        Issue(pno, 0, 0, (r, "CR" + U, 0, 100, 2));                                     // not approved: not counted
        int calc = Int(Site.Scalar($"insert into tCalcSheet (SheetNo, pNo, Status) values ('JJ{U}', '{pno}', 1) returning SheetID"));
        Site.Exec($"insert into tCalcSheetDetail (SheetID, EmpName, pNo, ManFee) values ({calc}, '甲', '{pno}', 25), ({calc}, '乙', '{pno}', 15)");

        var page = site.Get("/Produce/PdCostOfProductEdit.aspx?SheetID=");
        Assert.Contains("CQ" + U, page.Html);
        page = site.Post(page, "btnCost", ("chkID", plan.ToString()));
        Assert.Equal(pno, page["txCostpNo"]);
        Assert.StartsWith("CBHS", page["txCostNo"]);
        Assert.Equal("2024-06-05", page["txSaleTime"]);
        Assert.Equal(("60.0000", "40.0000", "10.0000", "10.0000"), (page["lblMat"], page["lblMat1"], page["lblMat2"], page["lblMat3"]));
        Assert.Equal(("40.0000", "30.0000"), (page["txCalc"], page["txEq"]));
        Assert.Equal("130", page["txAllCost"]);                                         // material + piece work + equipment
        Assert.Equal("870", page["txCost"]);                                            // sales 1000 - cost
        Assert.Contains(">40.0000</a>", page.Html);

        page = site.Post(page, "btnSave", ("txMemo", "核算" + U));
        Assert.Contains("数据保存成功", page.Html);
        Assert.Equal("60.0000|40.0000|30.0000|130.0000|1000.0000|870.0000",
            (string)Site.Scalar($"select CostMaterial || '|' || PayPerson || '|' || MakePay || '|' || CostTotal || '|' || SaleTotal || '|' || SaleBenifit from tCostOfProduct where PNO = '{pno}'"));
        page = site.Post(page, "btnSave");
        Assert.Contains("已存在此批号", page.Html);                                      // one report per batch
        Assert.Equal(1, Int(Site.Scalar($"select count(*) from tCostOfProduct where PNO = '{pno}'")));

        // each figure's drill-down sums to it
        foreach (var (type, sum) in new[] { (0, "60"), (1, "40"), (2, "10"), (3, "10") })
            Assert.Equal(sum, Footer(site.Get($"/Produce/PdCostOfProductStat.aspx?pNo={pno}&CostType={type}").Html, "金额"));
        Assert.Contains("CR" + U, site.Get("/Produce/PdCostOfProductStatPrint.aspx?Title=x").Html);

        // the list, its print, and the saved sheet reopened
        var list = site.Post(site.Get("/Produce/PdCostOfProductView.aspx"), "btnSerch", ("txPNO", pno));
        Assert.Contains("核算" + U, list.Html);
        Assert.Contains("核算" + U, site.Get("/Produce/PdCostOfProductViewPrint.aspx").Html);
        int id = Int(Site.Scalar($"select SheetID from tCostOfProduct where PNO = '{pno}'"));
        Assert.Equal("870.0000", site.Get($"/Produce/PdCostOfProductEdit.aspx?SheetID={id}")["txCost"]);
    }

    static byte[] ChartImage(HttpClient http, Page page)
    {
        string src = System.Net.WebUtility.HtmlDecode(Regex.Match(page.Html, @"name=""C1WebChart1""[^>]*src=""([^""]+)""|src=""([^""]*C1WebChartImage[^""]*)""").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value);
        var r = http.GetAsync(new Uri(new Uri(page.Url), src)).Result;
        Assert.Equal("image/png", r.Content.Headers.ContentType.MediaType);
        return r.Content.ReadAsByteArrayAsync().Result;
    }

    [Fact]
    public void ChartDrawsTheCostSheetsAsLinesBarsOrPie()
    {
        var site = new Site();
        // the picture is kept in the session of the page that drew it: fetch it with the same browser
        var http = (HttpClient)typeof(Site).GetField("http", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(site);
        Site.Exec($"insert into tCostOfProduct (SheetNo, PNO, CostMaterial, PayPerson, MakePay, CostTotal, SaleTotal, SaleBenifit, StatTime) " +
                  $"values ('CT1{U}', 'CT1{U}', 100, 50, 20, 170, 300, 130, '2024-01-10'), ('CT2{U}', 'CT2{U}', 80, 40, 30, 150, 200, 50, '2024-02-10')");
        site.Get("/Produce/PdCostOfProductView.aspx");                                   // the list the chart draws
        var page = site.Get("/Produce/PdCostOfProductChart.aspx");
        byte[] lines = ChartImage(http, page);
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, lines.Take(4));

        // other data, another picture
        Site.Exec($"insert into tCostOfProduct (SheetNo, PNO, CostMaterial, PayPerson, MakePay, CostTotal, SaleTotal, SaleBenifit, StatTime) values ('CT3{U}', 'CT3{U}', 900, 10, 10, 920, 1000, 80, '2024-03-10')");
        site.Get("/Produce/PdCostOfProductView.aspx");
        page = site.Get("/Produce/PdCostOfProductChart.aspx");
        byte[] more = ChartImage(http, page);
        Assert.NotEqual(lines, more);

        // bars, then pie: each a different picture of the same data; a click off the points keeps the picture
        page = site.Post(page, "XImaZxBtn");
        Assert.Equal("zx", page["txTemp"]);
        byte[] bars = ChartImage(http, page);
        page = site.Post(page, "XImaYbBtn");
        byte[] pie = ChartImage(http, page);
        Assert.NotEqual(more, bars);
        Assert.NotEqual(bars, pie);
        Assert.Equal(pie, ChartImage(http, site.Post(page, "C1WebChart1")));

        var print = site.Get("/Produce/PdCostOfProductChartPrint.aspx?chart=zx");
        Assert.Equal(bars.Length > 0, ChartImage(http, print).Length > 0);
    }
}
