using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Prerequisite data of other modules (suppliers, goods, storehouses, payment types), unique per test,
/// and reading the trade pages' grids.</summary>
static class Trade
{
    public static string Uid() => Guid.NewGuid().ToString("N")[..8];
    public static int Id(string sql) => Convert.ToInt32(Site.Scalar(sql));
    public static string Str(string sql) => Convert.ToString(Site.Scalar(sql));

    public static int Supplier(string name) =>
        Id($"insert into tCustomer (ShortName, FullName, Type, DelFlag) values ('{name}', '{name}', 0, 1) returning CustomerID");

    public static int Goods(string code, int type = 0, string classId = "null", int live = 1) =>
        Id($"insert into tGoods (GoodsCode, GoodsName, GoodsType, GoodsTypeID, UnitName, DelFlag) values ('{code}', '{code}名', {type}, {classId}, '个', {live}) returning GoodsID");

    public static int Store(string name) => Id($"insert into tStoreHouse (HouseName, AreaNums) values ('{name}', 0) returning StoreHouseID");

    public static int Category(string name, string parent = "null") =>
        Id($"insert into tBaseDataTree (ParentDataID, DataValue, DataType) values ({parent}, '{name}', 0) returning DataID");

    /// <summary>A gathering type (DataType 6) and a transport type (DataType 1): the purchase editor picks the first of each.</summary>
    public static void PayTypes() => Site.Exec("insert into tBaseData (DataValue, DataType) select '现金', 6 where not exists (select 1 from tBaseData where DataType = 6);"
        + "insert into tBaseData (DataValue, DataType) select '汽运', 1 where not exists (select 1 from tBaseData where DataType = 1)");

    /// <summary>The form names of a grid's text box column, row by row.</summary>
    public static List<string> Column(Page p, string id) => p.Fields.Keys.Where(k => k.EndsWith("$" + id)).ToList();

    /// <summary>The cell texts of the last table row whose text contains the text (grids come after the filters).</summary>
    public static string[] Row(Page p, string text)
    {
        var row = Regex.Matches(p.Html, @"<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Select(m => m.Groups[1].Value)
            .LastOrDefault(r => Regex.Replace(r, "<[^>]+>", "").Contains(text));
        Assert.True(row != null, "no row with " + text);
        return Regex.Matches(row, @"<td[^>]*>(.*?)</td>", RegexOptions.Singleline)
            .Select(m => System.Net.WebUtility.HtmlDecode(Regex.Replace(m.Groups[1].Value, "<[^>]+>", "")).Trim()).ToArray();
    }

    public static string Alerts(Page p) => string.Join("|", Regex.Matches(p.Html, @"alert\('([^']*)'\);</script>").Select(m => m.Groups[1].Value));
}

/// <summary>Purchasing: purchase bills, returns against a bill and by supplier, pickers, statistics, line history, prices, prints.</summary>
public class PurchasingTests
{
    /// <summary>Enters a purchase bill of a supplier with lines (goods, quantity, price, discount %) and clicks save or approve.</summary>
    static (Page page, int id) EnterBill(Site site, int supplier, string click, (int goods, string nums, string price, string rate)[] lines, params (string, string)[] header)
    {
        Trade.PayTypes();
        var p = site.Get("/Buy/BillOfBuyEdit.aspx?ProcType=0");
        p = site.Post(p, "txProList", ("ddlCustomer", supplier.ToString()), ("txProList", string.Join(",", lines.Select(l => l.goods))));
        var nums = Trade.Column(p, "tbNum");
        var fields = new List<(string, string)>(header.Select(h => h.Item1 == "date" ? (p.Fields.Keys.First(k => k.StartsWith("cz")), h.Item2) : h));
        for (int i = 0; i < lines.Length; i++)
        {
            fields.Add((nums[i], lines[i].nums));
            fields.Add((nums[i].Replace("tbNum", "tbPrice"), lines[i].price));
            fields.Add((nums[i].Replace("tbNum", "tbRate"), lines[i].rate));
        }
        p = site.Post(p, click, fields.ToArray());
        return (p, int.Parse(p["txBillID"]));
    }

    static (int, string, string, string)[] Line(int goods, string nums, string price, string rate = "100") => new[] { (goods, nums, price, rate) };

    [Fact]
    public void PurchaseBillIsEnteredApprovedPutInAndPrinted()
    {
        string u = Trade.Uid();
        int sup = Trade.Supplier("供" + u), g1 = Trade.Goods("PA" + u), g2 = Trade.Goods("PB" + u), store = Trade.Store("库" + u);
        var site = new Site();
        var (p, id) = EnterBill(site, sup, "miSave", new[] { (g1, "10", "5", "100"), (g2, "4", "2.5", "90") });
        Assert.Contains("采购单保存成功", Trade.Alerts(p));
        // the bill's totals are the sums of its lines: 50 + 10, after discount 50 + 9
        Assert.Equal("0|60.0000|59.0000|59.0000|供" + u, Trade.Str($"select Status||'|'||AllMoney||'|'||FactAllMoney||'|'||CountAllMoney||'|'||CustomerName from tBillOfBuy where BillOfBuyID={id}"));
        Assert.Equal("10.0000*5.0000=50.0000;4.0000*2.5000=9.0000", Trade.Str($"select string_agg(Nums||'*'||Price||'='||FactMoney, ';' order by DetailID) from tDetailOfBuy where BillOfBuyID={id}"));

        p = site.Post(p, "miCheck");
        Assert.Contains("采购单审核成功", Trade.Alerts(p));
        Assert.Equal("1|管理员", Trade.Str($"select Status||'|'||CheckMan from tBillOfBuy where BillOfBuyID={id}"));
        Assert.Contains("BillOfBuyEdit1$miPutIn", p.Images);

        p = site.Post(p, "miPutIn", ("ddlStoreHouse", store.ToString()));
        Assert.Contains("成功生成入库单", Trade.Alerts(p));
        int putin = Trade.Id($"select BillOfPutinID from tBillOfPutin where FromBillID={id}");
        Assert.Contains("BillOfPutinPrint.aspx?id=" + putin, p.Html);
        Assert.Equal(0, Trade.Id($"select count(*) from tDetailOfBuy where BillOfBuyID={id} and PutInBillID is null"));
        Assert.Equal("10.0000|4.0000", Trade.Str($"select fnGetGoodsStoreNums({g1},{store})||'|'||(select CurStoreNums from tGoods where GoodsID={g2})"));

        p = site.Get("/BillPrint/BillOfBuyPrint.aspx?id=" + id);
        Assert.Equal("供" + u, p["txCustomerName"]);
        Assert.Equal(new[] { "PA" + u, "PA" + u + "名", "", "个", "10.0000", "5.0000", "50.0000", "100.0000", "50.0000", "" }, Trade.Row(p, "PA" + u));
        Assert.Contains("60", Trade.Row(p, "合计"));
    }

    [Fact]
    public void ApprovingRecomputesTheAveragePriceOverApprovedBillsOnly()
    {
        string u = Trade.Uid();
        int sup = Trade.Supplier("供" + u), g = Trade.Goods("AV" + u);
        var site = new Site();
        EnterBill(site, sup, "miCheck", Line(g, "10", "5"));
        Assert.Equal("5.0000", Trade.Str($"select Price from tGoods where GoodsID={g}"));
        var (p, _) = EnterBill(site, sup, "miSave", Line(g, "30", "7"));
        Assert.Equal("5.0000", Trade.Str($"select Price from tGoods where GoodsID={g}"));
        site.Post(p, "miCheck");
        Assert.Equal("6.5000", Trade.Str($"select Price from tGoods where GoodsID={g}"));
    }

    [Fact]
    public void BillNumbersAreSheetCodeYearAndSequenceAndDraftsCanBeDeleted()
    {
        string u = Trade.Uid();
        int sup = Trade.Supplier("供" + u), g = Trade.Goods("NO" + u);
        var site = new Site();
        var (p1, id1) = EnterBill(site, sup, "miSave", Line(g, "1", "1"));
        var (p2, id2) = EnterBill(site, sup, "miSave", Line(g, "1", "1"));
        int seq1 = Trade.Id($"select SequenceNum from tBillOfBuy where BillOfBuyID={id1}"), seq2 = Trade.Id($"select SequenceNum from tBillOfBuy where BillOfBuyID={id2}");
        Assert.True(seq2 > seq1);
        Assert.Equal("CG" + DateTime.Now.Year + seq2.ToString("D5"), Trade.Str($"select BillNO from tBillOfBuy where BillOfBuyID={id2}"));

        p2 = site.Post(p2, "miDelete");
        Assert.Contains("采购单已删除", Trade.Alerts(p2));
        Assert.Equal(0, Trade.Id($"select count(*) from tBillOfBuy where BillOfBuyID={id2}") + Trade.Id($"select count(*) from tDetailOfBuy where BillOfBuyID={id2}"));
    }

    [Fact]
    public void PurchaseRightsGateOpeningSavingAndApproving()
    {
        string u = Trade.Uid();
        int emp = Trade.Id($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Account, Type, EnabledFlag) values (1, 1, 'R{u}', '采购{u}', 'r{u}', 0, 1) returning EmpID");
        var p = new Site(emp).Get("/Buy/BillOfBuyEdit.aspx?ProcType=0");
        Assert.Contains("你没有操作权限", p.Html);
        Assert.DoesNotContain("BillOfBuyEdit1$miSave", p.Images);

        Site.Exec($"insert into tRight (ObjType, ObjID, ModelID, Operator, Range) values ('W', '{emp}', 13001, 'Q', '')");
        p = new Site(emp).Get("/Buy/BillOfBuyEdit.aspx?ProcType=0");
        Assert.DoesNotContain("你没有操作权限", p.Html);
        Assert.DoesNotContain("BillOfBuyEdit1$miSave", p.Images);
        Assert.DoesNotContain("BillOfBuyEdit1$miCheck", p.Images);

        Site.Exec($"update tRight set Operator='Q,A,C' where ObjID='{emp}' and ModelID=13001");
        p = new Site(emp).Get("/Buy/BillOfBuyEdit.aspx?ProcType=0");
        Assert.Contains("BillOfBuyEdit1$miSave", p.Images);
        Assert.Contains("BillOfBuyEdit1$miCheck", p.Images);
    }

    [Fact]
    public void BillListsReviewDraftsAndQueryApprovedBills()
    {
        string u = Trade.Uid();
        int sup = Trade.Supplier("供" + u), g = Trade.Goods("LS" + u);
        var site = new Site();
        var (_, draft) = EnterBill(site, sup, "miSave", Line(g, "1", "2"));
        var (_, done) = EnterBill(site, sup, "miCheck", Line(g, "3", "4"));
        string draftNo = Trade.Str($"select BillNO from tBillOfBuy where BillOfBuyID={draft}"), doneNo = Trade.Str($"select BillNO from tBillOfBuy where BillOfBuyID={done}");
        (string, string)[] ofSupplier = { ("txCsrName", "供" + u), ("txCsrID", sup.ToString()) };

        var list = site.Get("/Buy/BillOfBuyList.aspx");
        list = site.Post(list, "btnSearch", ofSupplier);
        Assert.Contains(draftNo, list.Html);
        Assert.DoesNotContain(doneNo, list.Html);
        Assert.Contains($"modiBillOfBuy({draft},0)", list.Html);
        list = site.Post(list, "btnSearch", ofSupplier.Append(("ddlStatus", "1")).ToArray());
        Assert.Contains(doneNo, list.Html);
        Assert.DoesNotContain(draftNo, list.Html);

        var query = site.Post(site.Get("/Buy/BillOfBuyQuery.aspx"), "btnSearch", ofSupplier);
        Assert.Contains(doneNo, query.Html);
        Assert.DoesNotContain(draftNo, query.Html);
        Assert.Contains("&readonly=1", query.Html);
        Assert.Equal("查看", Trade.Row(query, doneNo).Last());
    }

    [Fact]
    public void ReturnAgainstABillIsAppliedApprovedRefundedAndPicked()
    {
        string u = Trade.Uid();
        int sup = Trade.Supplier("供" + u), g1 = Trade.Goods("RA" + u), g2 = Trade.Goods("RB" + u);
        var site = new Site();
        var (_, id) = EnterBill(site, sup, "miCheck", new[] { (g1, "10", "5", "100"), (g2, "4", "2.5", "100") });

        var p = site.Get($"/Buy/BillOfBuyBackEdit.aspx?ProcType=0&&ID={id}");
        var nums = Trade.Column(p, "tbCancelNums");
        Assert.Equal(3, nums.Count);   // two lines and the total row
        // the client script keeps the total row at the sums of the lines
        p = site.Post(p, "miSave", (nums[0], "2"), (nums[0].Replace("Nums", "Money"), "10"), (nums[0].Replace("tbCancelNums", "tbCancelReason"), "破损"),
            (nums[2], "2"), (nums[2].Replace("Nums", "Money"), "10"));
        Assert.Contains("退货单信息保存成功", p.Html);
        Assert.Equal("1|60.0000", Trade.Str($"select CancelStatus||'|'||CountAllMoney from tBillOfBuy where BillOfBuyID={id}"));
        Assert.Equal("1|2.0000|破损;0|0.0000|", Trade.Str($"select string_agg(Status||'|'||CancelNums||'|'||coalesce(CancelReason,''), ';' order by DetailID) from tDetailOfBuy where BillOfBuyID={id}"));

        p = site.Get($"/Buy/BillOfBuyBackEdit.aspx?ProcType=0&&ID={id}");
        Assert.Equal("2", p[Trade.Column(p, "tbCancelNums")[0]]);
        p = site.Post(p, "miCheck");
        Assert.Contains("退货单信息保存成功", p.Html);
        Assert.Equal("2|50.0000", Trade.Str($"select CancelStatus||'|'||CountAllMoney from tBillOfBuy where BillOfBuyID={id}"));
        Assert.Equal("2", Trade.Str($"select Status from tDetailOfBuy where BillOfBuyID={id} and GoodsID={g1} and CancelDate is not null"));
        Assert.Equal("10.0000", Trade.Str($"select string_agg(PayMoney::text, ',') from tBuyPay where BillOfBuyID={id} and Type=1"));

        p = site.Get($"/Buy/BillOfBuyBackEdit.aspx?ProcType=0&&ID={id}");
        Assert.DoesNotContain("BillOfBuyBackEdit1$miCheck", p.Images);
        var print = site.Get("/BillPrint/BillOfBuyBackPrint.aspx?id=" + id);
        Assert.Contains("破损", Trade.Row(print, "RA" + u));
        Assert.DoesNotContain("RB" + u, print.Html);

        var list = site.Post(site.Get("/Buy/BillOfBuyBackList.aspx"), "btnSearch", ("txCsrName", "x"), ("txCsrID", sup.ToString()), ("ddlStatus", "2"));
        Assert.Contains("退货已完成", Trade.Row(list, Trade.Str($"select BillNO from tBillOfBuy where BillOfBuyID={id}")));
        var pick = site.Post(site.Get("/Ascx/SelectBillOfBuyBack.aspx?ProcType=0"), "btnSearch", ("txCsrName", "x"), ("txCsrID", sup.ToString()));
        Assert.Contains($"window.returnValue='{id}'", pick.Html);
    }

    [Fact]
    public void ApprovedBillIsPickedForStockInUntilItIsPutIn()
    {
        string u = Trade.Uid();
        int sup = Trade.Supplier("供" + u), g = Trade.Goods("PK" + u), store = Trade.Store("库" + u);
        var site = new Site();
        var (bill, id) = EnterBill(site, sup, "miCheck", Line(g, "2", "3"));
        (string, string)[] ofSupplier = { ("txCsrName", "x"), ("txCsrID", sup.ToString()) };
        var pick = site.Post(site.Get("/Ascx/SelectBillOfBuy.aspx?GoodsType=0"), "btnSearch", ofSupplier);
        Assert.Contains("原材料", pick.Html);
        Assert.Contains($"window.returnValue='{id}'", pick.Html);

        site.Post(bill, "miPutIn", ("ddlStoreHouse", store.ToString()));
        pick = site.Post(site.Get("/Ascx/SelectBillOfBuy.aspx?GoodsType=0"), "btnSearch", ofSupplier);
        Assert.DoesNotContain($"window.returnValue='{id}'", pick.Html);
    }

    [Fact]
    public void SupplierReturnIsEnteredApprovedRefundedListedPickedAndPrinted()
    {
        string u = Trade.Uid();
        int sup = Trade.Supplier("供" + u), g = Trade.Goods("SR" + u);
        Trade.PayTypes();
        var site = new Site();
        var p = site.Get("/BuyBack/BuyBackMaster.aspx?ProcType=0");
        p = site.Post(p, "txProList", ("ddlCustomer", sup.ToString()), ("txProList", g.ToString()));
        var nums = Trade.Column(p, "tbNum");
        p = site.Post(p, "miCheck", (nums[0], "3"), (nums[0].Replace("tbNum", "tbPrice"), "4"), (nums[0].Replace("tbNum", "tbMemo"), "不合格"));
        Assert.Contains("退货单审核成功", Trade.Alerts(p));
        int id = int.Parse(p["txBillID"]);
        Assert.Equal($"1|12.0000|0|{sup}", Trade.Str($"select Status||'|'||AllMoney||'|'||GoodsType||'|'||CustomerID from tBuyBack where SellBackID={id}"));
        Assert.Equal("3.0000|4.0000|12.0000|不合格", Trade.Str($"select CancelNums||'|'||Price||'|'||CancelMoney||'|'||CancelReason from tDetailOfBuyBack where SellBackID={id} and ProcID={g}"));
        Assert.Equal("12.0000", Trade.Str($"select string_agg(PayMoney::text, ',') from tBuyPay where CustomerID={sup} and Type=1"));
        Assert.DoesNotContain("miSave", p.Images);

        string no = Trade.Str($"select SellBackNO from tBuyBack where SellBackID={id}");
        var list = site.Post(site.Get("/BuyBack/BuyBackList.aspx"), "btnSearch", ("txCsrName", "x"), ("txCsrID", sup.ToString()), ("ddlStatus", "1"));
        Assert.Contains("原料", Trade.Row(list, no));
        Assert.Contains($"showBillDetail({id},0)", list.Html);
        var pick = site.Post(site.Get("/Ascx/SelectBuyBack.aspx?ProcType=0"), "btnSearch", ("txCsrName", "x"), ("txCsrID", sup.ToString()));
        Assert.Contains($"window.returnValue='{id}'", pick.Html);
        var print = site.Get("/BillPrint/BuyBackPrint.aspx?id=" + id);
        Assert.Equal("12", print["txAllMoney"]);
        Assert.Contains("不合格", Trade.Row(print, "SR" + u));
        var again = site.Get($"/BuyBack/BuyBackMaster.aspx?ProcType=0&&ID={id}");
        Assert.Equal("3", again[Trade.Column(again, "tbNum")[0]]);
        Assert.Contains("已审核", again.Html);

        var big = site.Post(site.Get("/BuyBack/BuyBackMaster.aspx?ProcType=0"), "txProList", ("ddlCustomer", sup.ToString()), ("txProList", g.ToString()));
        var bigNums = Trade.Column(big, "tbNum");
        site.Post(big, "miCheck", (bigNums[0], "3"), (bigNums[0].Replace("tbNum", "tbPrice"), "41152.26"));   // a refund of more than seven digits is paid to the cent
        Assert.Equal("12.0000,123456.7800", Trade.Str($"select string_agg(PayMoney::text, ',' order by PayMoney) from tBuyPay where CustomerID={sup} and Type=1"));
    }

    [Fact]
    public void StatisticsCountApprovedBillsByGoodsBuyerAndSupplierBesideLastYear()
    {
        string u = Trade.Uid();
        int sup = Trade.Supplier("供" + u), g = Trade.Goods("ST" + u);
        int buyer = Trade.Id($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Type) values (1, 1, 'B{u}', '采购员{u}', 0) returning EmpID");
        var site = new Site();
        (string, string) by = ("ddlBuyer", buyer.ToString());
        EnterBill(site, sup, "miCheck", Line(g, "10", "5"), ("date", "2019-02-10"), by);
        EnterBill(site, sup, "miCheck", Line(g, "4", "5"), ("date", "2018-02-11"), by);
        EnterBill(site, sup, "miSave", Line(g, "100", "1"), ("date", "2019-03-01"), by);   // a draft counts nowhere
        EnterBill(site, sup, "miCheck", Line(g, "1", "3"), ("date", "2019-07-01"), by);    // the third quarter

        var p = site.Get("/Buy/CalBuyOfProducts.aspx");
        p = site.Post(p, "btnSearch", ("ddlYear", "2019"), ("ddlQuarter", "1"), ("ddlGoodsType", "0"), ("txProName", "ST" + u), ("txProID", g.ToString()));
        Assert.Equal(new[] { "10", "50.00", "4", "20.00" }, Trade.Row(p, "ST" + u)[^4..]);

        p = site.Get("/Buy/CalBuyProductOfBuyer.aspx");
        p = site.Post(p, "btnSearch", ("ddlYear", "2019"), ("ddlSellerID", buyer.ToString()));
        Assert.Equal(new[] { "采购员" + u, "11", "53.00", "4", "20.00" }, Trade.Row(p, "采购员" + u));

        p = site.Get("/Buy/CalBuyProductOfProvider.aspx");
        p = site.Post(p, "btnSearch", ("ddlYear", "2019"), ("ddlMonth", "2"), ("txCsrName", "供" + u), ("txCrsID", sup.ToString()));
        Assert.Equal(new[] { "供" + u, "10", "50.00", "4", "20.00" }, Trade.Row(p, "供" + u));
    }

    [Fact]
    public void LineHistoryListsLinesOfApprovedBills()
    {
        string u = Trade.Uid();
        int sup = Trade.Supplier("供" + u), g = Trade.Goods("LH" + u);
        var site = new Site();
        EnterBill(site, sup, "miCheck", Line(g, "6", "1.5"));
        EnterBill(site, sup, "miSave", Line(g, "7", "9"));
        var p = site.Post(site.Get("/Buy/BuyProductsList.aspx"), "btnSearch", ("txCsrName", "供" + u), ("txCsrID", sup.ToString()));
        var row = Trade.Row(p, "LH" + u);
        Assert.Equal(new[] { "供" + u, "LH" + u, "LH" + u + "名", "6", "1.50", "9.00" }, new[] { row[2], row[3], row[4], row[5], row[6], row[7] });
        Assert.Single(Regex.Matches(p.Html, "LH" + u + "名"));
    }

    [Fact]
    public void SupplierPricesAreListedSearchedAndCharted()
    {
        string u = Trade.Uid();
        int a = Trade.Supplier("甲" + u), b = Trade.Supplier("乙" + u), g = Trade.Goods("PR" + u);
        Site.Exec($"insert into tCustomerProductPrice (GoodsID, CustomerID, Price) values ({g}, {a}, 12.5), ({g}, {b}, 13.25)");
        var site = new Site();
        var p = site.Post(site.Get("/Buy/BillOfBuyPrice.aspx"), "tbSerch", ("txGoodsCode", "PR" + u));
        Assert.Contains("12.50", Trade.Row(p, "甲" + u));
        Assert.Contains("13.25", Trade.Row(p, "乙" + u));
        Assert.Contains($"document.all.inputTemp.value={g};", p.Html);

        var chart = site.Get("/Buy/BillOfBuyPriceStat.aspx?Goods=" + g);
        string state = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(chart["__VIEWSTATE"]));
        Assert.Contains($"<VL v=\"1\" t=\"甲{u}\" /><VL v=\"2\" t=\"乙{u}\" />", state);
        Assert.Contains("<Y><v k=\"d\">12.5</v><v k=\"d\">13.25</v></Y>", state);
        chart = site.Post(chart, "XImaZxBtn");
        Assert.Equal("zx", chart["txTemp"]);
        Assert.Contains("<Group type=\"2\"", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(chart["__VIEWSTATE"])));
    }
}
