using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Erp.Tests.SalesTests;

namespace Erp.Tests;

/// <summary>Sales statistics and their prints. Each test counts bills of its own year, so
/// that bills other tests make on other dates stay out of its period.</summary>
public class SalesStatsTests
{
    /// <summary>This run's first year: years far ahead, so that bills of earlier runs on the same database stay out.</summary>
    static readonly int Year0 = 2100 + 10 * Random.Shared.Next(0, 700);

    /// <summary>The date boxes (DatePicker) of a page, in page order.</summary>
    static string[] Dates(Page p) => p.Fields.Keys.Where(k => k.StartsWith("cz")).ToArray();

    static (string, string)[] Period(Page p, int year) =>
        new[] { (Dates(p)[0], $"{year}-01-01"), (Dates(p)[1], $"{year}-12-31") };

    /// <summary>The cells of the grid row whose cell text starts with the given text, joined by '|'.</summary>
    static string Row(string html, string text) =>
        Regex.Replace(Regex.Match(html, @"<tr[^>]*>((?:(?!</?tr).)*" + Regex.Escape("<td>" + text) + @"(?:(?!</?tr).)*)</tr>", RegexOptions.Singleline).Groups[1].Value, @"(\s*<[^>]+>\s*)+", "|");

    /// <summary>The print that the page's 打印 button opens (window.open in its script).</summary>
    static string Print(Page p) => "/BillPrint/" + Regex.Match(p.Html, @"window\.open\('\.\./BillPrint/([^']+)'").Groups[1].Value;

    static int Return(string no, int customer, int status, string date, int goods, decimal nums, decimal price)
    {
        int id = Convert.ToInt32(Site.Scalar($"insert into tSellBack (SellBackNO, SequenceNum, CustomerID, CompID, AreaID, CustomerName, SellBackDate, AllMoney, Status, WriteTime, WriteMan) values ('{no}', 0, {customer}, 1, 0, (select ShortName from tCustomer where CustomerID={customer}), '{date}', {nums * price}, {status}, '{date}', '管理员') returning SellBackID"));
        Site.Exec($"insert into tDetailOfSellBack (SellBackID, ProcID, GoodsCode, GoodsName, Spec, UnitName, procType, CancelNums, Price, CancelMoney, CancelReason, CancelDate) select {id}, GoodsID, GoodsCode, GoodsName, Spec, UnitName, 0, {nums}, {price}, {nums * price}, '退', '{date}' from tGoods where GoodsID={goods}");
        return id;
    }

    static int Seller(string name) =>
        Convert.ToInt32(Site.Scalar($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Type) values (1, 1, '{name}', '{name}', 1) returning EmpID"));

    [Fact]
    public void SalesByProductCountApprovedBillsOfThePeriodLessReturns()
    {
        int year = Year0 + 0;
        string n = Unique("统计品");
        int root = Convert.ToInt32(Site.Scalar($"insert into tBaseDataTree (DataValue, DataType) values ('{n}类', 2) returning DataID"));
        int leaf = Convert.ToInt32(Site.Scalar($"insert into tBaseDataTree (ParentDataID, DataValue, DataType) values ({root}, '{n}子类', 2) returning DataID"));
        int cust = Customer(n);
        int goods = Goods(n, 10, leaf);
        Bill(n + "-1", cust, n, 1, $"{year}-02-01", (goods, 5, 10));
        Bill(n + "-2", cust, n, 1, $"{year}-11-30", (goods, 2, 10));
        Bill(n + "-3", cust, n, 0, $"{year}-05-01", (goods, 100, 10));    // not approved
        Bill(n + "-4", cust, n, 1, $"{year + 1}-01-01", (goods, 7, 10));  // after the period
        Return(n + "-R", cust, 1, $"{year}-06-01", goods, 1, 10);
        var site = new Site();

        var page = site.Get("/Count/CalSellOfProducts.aspx");
        page = site.Post(page, "ibSearch", Period(page, year).Concat(new[] { ("txProName", n), ("txProID", goods.ToString()) }).ToArray());
        string row = Row(page.Html, n);
        Assert.Contains("|6|", row);
        Assert.Contains("|60.00|", row);

        // the category and its sub-categories
        page = site.Post(page, "ibSearch", Period(page, year).Concat(new[] { ("txProName", ""), ("txProClassName", n + "类"), ("txProClassID", root.ToString()) }).ToArray());
        Assert.Contains("|60.00|", Row(page.Html, n));
        page = site.Post(page, "miPrint", Period(page, year).Concat(new[] { ("txProName", n), ("txProID", goods.ToString()) }).ToArray());
        Assert.Contains("../BillPrint/CalSellProductsPrint.aspx?StartDate=", page.Html);

        var print = site.Get($"/BillPrint/CalSellProductsPrint.aspx?StartDate={year}/1/1&EndDate={year}/12/31&ProName={n}&ProID={goods}");
        row = Row(print.Html, n);
        Assert.Contains("|6|", row);
        Assert.Contains("|60.00|", row);
    }

    [Fact]
    public void SalesByAreaTakeInTheSubAreas()
    {
        int year = Year0 + 1;
        string n = Unique("地区");
        int parent = Convert.ToInt32(Site.Scalar($"insert into tArea (AreaName) values ('{n}省') returning AreaID"));
        int child = Convert.ToInt32(Site.Scalar($"insert into tArea (ParentAreaID, AreaName) values ({parent}, '{n}市') returning AreaID"));
        int other = Convert.ToInt32(Site.Scalar($"insert into tArea (AreaName) values ('{n}外') returning AreaID"));
        int cust = Customer(n, areaId: child);
        int far = Customer(n + "远", areaId: other);
        int goods = Goods(n);
        Bill(n + "-1", cust, n, 1, $"{year}-03-01", (goods, 3, 10));
        Bill(n + "-2", far, n, 1, $"{year}-03-01", (goods, 1, 10));
        var site = new Site();
        var page = site.Get("/Count/CalSellProductOfArea.aspx");
        page = site.Post(page, "ibSearch", Period(page, year).Concat(new[] { ("txAreaName", n + "省"), ("txAreaID", parent.ToString()) }).ToArray());
        Assert.Contains("|30.00|", Row(page.Html, n + "市"));
        Assert.DoesNotContain(n + "外", page.Html);

        var print = site.Get($"/BillPrint/CalSellProductOfAreaPrint.aspx?StartDate={year}/1/1&EndDate={year}/12/31&AreaName=x&AreaID={parent}&ProName=&ProID=");
        Assert.Contains("|30.00|", Row(print.Html, n + "市"));
        Assert.DoesNotContain(n + "外", print.Html);
    }

    [Fact]
    public void SalesByCustomerFilterOnTheCustomer()
    {
        int year = Year0 + 2;
        string n = Unique("客户统计");
        int cust = Customer(n);
        int other = Customer(n + "乙");
        int goods = Goods(n);
        Bill(n + "-1", cust, n, 1, $"{year}-03-01", (goods, 4, 2.5m));
        Bill(n + "-2", other, n + "乙", 1, $"{year}-03-01", (goods, 1, 10));
        var site = new Site();
        var page = site.Get("/Count/CalSellProductOfCustomer.aspx");
        page = site.Post(page, "Imagebutton1", Period(page, year).Concat(new[] { ("txCsrName", n), ("txCrsID", cust.ToString()) }).ToArray());
        string row = Row(page.Html, n);
        Assert.Contains("|4|", row);
        Assert.Contains("|10.00|", row);
        Assert.DoesNotContain(n + "乙", page.Html);

        var print = site.Get($"/BillPrint/CalSellProductOfCustomerPrint.aspx?StartDate={year}/1/1&EndDate={year}/12/31&CsrName={n}&CsrID={cust}&ProName=&ProID=");
        Assert.Contains("|10.00|", Row(print.Html, n));
        Assert.DoesNotContain(n + "乙", print.Html);
    }

    [Fact]
    public void SalesmanSharesAreOfTheWhole()
    {
        int year = Year0 + 3;
        string n = Unique("业务");
        int s1 = Seller(n + "甲"), s2 = Seller(n + "乙");
        int cust = Customer(n);
        int goods = Goods(n);
        int b1 = Bill(n + "-1", cust, n, 1, $"{year}-03-01", (goods, 6, 10));
        int b2 = Bill(n + "-2", cust, n, 1, $"{year}-03-01", (goods, 4, 10));
        Bill(n + "-3", cust, n, 0, $"{year}-03-01", (goods, 50, 10));
        Site.Exec($"update tBillOfSell set SellerID={s1} where BillOfSellID={b1}; update tBillOfSell set SellerID={s2} where BillOfSellID in ({b2}, (select BillOfSellID from tBillOfSell where BillNO='{n}-3'))");
        var site = new Site();

        // the print (sp_CalSellProductOfSeller): the period's shares, a salesman's row keeps his share of the whole
        var print = site.Get($"/BillPrint/CalSellProductOfSellerPrint.aspx?StartDate={year}/1/1&EndDate={year}/12/31&SellerID=0&CsrID=&CsrName=");
        Assert.Contains("|60.00|60.00%|", Row(print.Html, n + "甲"));
        Assert.Contains("|40.00|40.00%|", Row(print.Html, n + "乙"));
        print = site.Get($"/BillPrint/CalSellProductOfSellerPrint.aspx?StartDate={year}/1/1&EndDate={year}/12/31&SellerID={s1}&CsrID=&CsrName=");
        Assert.Contains("|60.00|60.00%|", Row(print.Html, n + "甲"));
        Assert.DoesNotContain(n + "乙", print.Html);

        // the screen: all approved bills (retail excepted), the salesman's share of that whole in percent
        var page = site.Get("/Count/calsellproductofseller.aspx");
        var everyone = site.Post(page, "btnSearch", ("ddlSellerID", "0")).Html;   // 所有
        Assert.Contains("|60.00 占总额的", Row(everyone, n + "甲"));
        Assert.Contains("|40.00 占总额的", Row(everyone, n + "乙"));
        for (int i = 0; ; i++)
        {
            decimal before = Convert.ToDecimal(Site.Scalar("select sum(CountAllMoney) from tBillOfSell where Status<>0 and CustomerName<>'零售'"));
            var result = site.Post(page, "btnSearch", ("ddlSellerID", s1.ToString()));
            decimal after = Convert.ToDecimal(Site.Scalar("select sum(CountAllMoney) from tBillOfSell where Status<>0 and CustomerName<>'零售'"));
            if (before != after && i < 5) continue;   // another test approved a bill meanwhile
            var m = Regex.Match(Row(result.Html, n + "甲"), @"\|60\.00 占总额的 ([0-9.E-]+)%\|");
            Assert.True(m.Success, Row(result.Html, n + "甲"));
            Assert.Equal((double)(60m * 100 / after), double.Parse(m.Groups[1].Value), 6);
            break;
        }
    }

    [Fact]
    public void SalesAndReturnDetailLinesListApprovedBillsOnly()
    {
        int year = Year0 + 4;
        string n = Unique("明细");
        int cust = Customer(n);
        int goods = Goods(n, 10);
        Bill(n + "-1", cust, n, 1, $"{year}-03-01", (goods, 3, 10));
        Bill(n + "-2", cust, n, 0, $"{year}-03-01", (goods, 9, 10));
        Return(n + "-R1", cust, 1, $"{year}-04-01", goods, 2, 10);
        Return(n + "-R2", cust, 0, $"{year}-04-01", goods, 5, 10);
        var site = new Site();

        var page = site.Get("/Count/SellProductsList.aspx");
        page = site.Post(page, "btnSearch", ("txBillOfSellNo", n));
        Assert.Contains("|30.00|", Row(page.Html, n + "-1"));
        Assert.DoesNotContain(n + "-2", page.Html);
        var print = site.Get(Print(site.Post(page, "miPrint")));   // the date boxes left blank
        Assert.Contains("|30.00|", Row(print.Html, n + "-1"));
        Assert.DoesNotContain(n + "-2", print.Html);

        page = site.Get("/Count/SellBackProductList.aspx");
        page = site.Post(page, "btnSearch", ("txSellBackNO", n));
        Assert.Contains("|20.00|", Row(page.Html, n + "-R1"));
        Assert.DoesNotContain(n + "-R2", page.Html);
        print = site.Get(Print(site.Post(page, "miPrint")));
        Assert.Contains("|20.00|", Row(print.Html, n + "-R1"));
        Assert.DoesNotContain(n + "-R2", print.Html);
    }

    [Fact]
    public void SalesWarningListsGoodsOutsideTheirSalesBounds()
    {
        string n = Unique("0预警");
        int low = Goods(n + "低");
        int ok = Goods(n + "中");
        Site.Exec($"update tGoods set LowSellCount=5, CurStoreNums=1 where GoodsID={low}; update tGoods set LowSellCount=5, UpperSellCount=50, CurStoreNums=10 where GoodsID={ok}");
        var html = new Site().Get("/Count/SellWar.aspx").Html;
        Assert.Contains("低于下限", Row(html, n + "低"));
        Assert.DoesNotContain(n + "中", html);
    }

    [Fact]
    public void CheckinReportIsBuiltFromDistributorSalesViewedExportedAndDeleted()
    {
        int year = Year0 + 5;
        string n = Unique("上报");
        int root = Customer(n + "总", custType: 1);
        int sub = Customer(n + "下");
        int outsider = Customer(n + "外");
        int goods = Goods(n);
        Bill(n + "-1", root, n + "总", 1, $"{year}-03-01", (goods, 2, 10));
        Bill(n + "-2", sub, n + "下", 1, $"{year}-03-02", (goods, 3, 10));
        Bill(n + "-3", outsider, n + "外", 1, $"{year}-03-03", (goods, 4, 10));
        var site = new Site();

        // pick the sub customer and relate it to the distributor
        var pick = site.Get("/Count/SelectSubCustomer.aspx");
        pick = site.Post(pick, "ImageButton1", ("tbCustName", n + "下"));
        Assert.Contains(n + "下", pick.Html);
        Assert.DoesNotContain(n + "外", pick.Html.Replace(n + "下", ""));
        Assert.Contains($"window.returnValue=proList", site.Post(pick, "miDel", ("chkID", sub.ToString())).Html);

        var rel = site.Get("/Count/SetCustomerRelation.aspx");
        string radios = Regex.Match(rel.Html, "name=\"([^\"]*rbRootCustomerList)\"").Groups[1].Value;   // none is checked yet
        rel = site.Post(rel, radios, (radios, root.ToString()));
        rel = site.Post(rel, "NewProList", ("NewProList", sub.ToString()));
        Assert.Contains(n + "下", rel.Html);
        site.Post(rel, "ImageButton1");
        Assert.Equal(1L, Site.Scalar($"select count(*) from tCustomerRelation where CheckinReportID=0 and RootCustomerID={root} and SubCustomerID={sub}"));

        var page = site.Get("/Count/NewCheckinReport.aspx");
        page = site.Post(page, "btnSearch", Period(page, year).Concat(new[] { ("txProClassID", "0") }).ToArray());
        int report = Convert.ToInt32(Site.Scalar($"select CheckinReportID from TCalCheckinReportData where BatchNO='{n}-1'"));
        Assert.Contains("|20.00|", Row(page.Html, n + "-1"));
        Assert.Contains("|30.00|", Row(page.Html, n + "-2"));
        Assert.DoesNotContain(n + "-3", page.Html);
        Assert.Contains($">{n}总</td><td>{n}下<", page.Html);   // the relations kept with the report
        Assert.Equal(2L, Site.Scalar($"select count(*) from TCalCheckinReportData where CheckinReportID={report}"));

        Assert.Contains($"ReportDetail({report})", site.Get("/Count/CheckinReportList.aspx").Html);
        var view = site.Get($"/Count/NewCheckinReport.aspx?ReportID={report}");
        Assert.Contains(n + "-2", view.Html);
        var export = site.Post(view, "miPrint");
        string url = Regex.Match(export.Html, @"window\.open\('([^']*ExportReport[^']*)'").Groups[1].Value;
        Assert.NotEqual("", url);
        var csv = new HttpClient().GetByteArrayAsync(new Uri(new Uri(Site.Url + "/Count/"), url)).Result;
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Assert.Contains(n + "下", Encoding.GetEncoding("GB2312").GetString(csv));

        Assert.Contains("删除成功", site.Post(view, "miDel").Html);
        Assert.Equal(0L, Site.Scalar($"select count(*) from tCheckinReport where CheckinReportID={report}"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from TCalCheckinReportData where CheckinReportID={report}"));
    }

    [Fact]
    public void MenuOpensEveryStatisticsPage()
    {
        var site = new Site();
        string menu = site.Get("/Main/menu.aspx").Html;
        foreach (var url in new[] { "../Count/CalSellOfProducts.aspx", "../Count/CalSellProductOfArea.aspx", "../Count/CalSellProductOfCustomer.aspx",
                                    "../Count/calsellproductofseller.aspx", "../Count/SellProductsList.aspx", "../Count/SellBackProductList.aspx",
                                    "../Count/SellWar.aspx", "../Count/CheckinReportList.aspx", "../Count/NewCheckinReport.aspx", "../Count/SetCustomerRelation.aspx" })
        {
            Assert.Contains(url, menu);
            var page = site.Get("/Main/" + url);
            Assert.True(page.Status == 200 && !page.Html.Contains("Exception") && !page.Html.Contains("你没有操作权限"), url);
        }
    }

}
