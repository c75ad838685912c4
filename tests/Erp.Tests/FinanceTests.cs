using Xunit;

namespace Erp.Tests;

/// <summary>Finance (issue 12): receivables and payables with their settlements, supplier payments and customer
/// receipts with their approval, collection reports, invoices and expense bills.</summary>
public class FinanceTests
{
    readonly Site site = new();

    // ---- prerequisite data of other modules, and small readers ----

    static string Tag() => Guid.NewGuid().ToString("N")[..8];

    static int Id(string sql) => Convert.ToInt32(Site.Scalar(sql));

    static decimal Money(string sql) => Convert.ToDecimal(Site.Scalar(sql));

    /// <summary>A live customer (type 1) or supplier (type 0).</summary>
    static int Customer(string name, int type = 1, int? area = null) =>
        Id($"insert into tCustomer (CustNO, FullName, ShortName, Type, AreaID) values ('{name}', '{name}', '{name}', {type}, {(area?.ToString() ?? "null")}) returning CustomerID");

    /// <summary>An approved purchase bill of a supplier, nothing paid.</summary>
    static int BuyBill(int supplier, string no, decimal money, string date = "now()") =>
        Id($@"insert into tBillOfBuy (BillNO, SequenceNum, CustomerID, CustomerName, BuyDate, WriteTime, WriteMan, Status, CountAllMoney, AllMoney, FactAllMoney, NoPayMoney)
              values ('{no}', 1, {supplier}, (select FullName from tCustomer where CustomerID={supplier}), {date}, {date}, '管理员', 1, {money}, {money}, {money}, {money}) returning BillOfBuyID");

    /// <summary>An approved sales bill of a customer, nothing received.</summary>
    static int SellBill(int customer, string no, decimal money, string date = "now()", int? seller = null) =>
        Id($@"insert into tBillOfSell (BillNO, SequenceNum, CustomerID, CustomerName, MakeBillDate, SellDate, WriteMan, Status, CountAllMoney, AllMoney, FactAllMoney, NoPayMoney, SellerID)
              values ('{no}', 1, {customer}, (select FullName from tCustomer where CustomerID={customer}), {date}, {date}, '管理员', 1, {money}, {money}, {money}, {money}, {(seller?.ToString() ?? "null")}) returning BillOfSellID");

    /// <summary>The ids of the page's date pickers (their inputs are named cz&lt;guid&gt;), in page order.</summary>
    static string[] Dates(Page p) => p.Fields.Keys.Where(k => k.StartsWith("cz")).ToArray();

    // ---- job 3: supplier payments per purchase bill ----

    [Fact]
    public void SupplierPaymentIsRecordedAndItsApprovalPostsToThePurchaseBill()
    {
        string t = Tag();
        int supplier = Customer("供应商" + t, 0);
        int bill = BuyBill(supplier, "CG" + t, 1000m);

        Assert.Contains("CG" + t, site.Get("/Finance/StockList.aspx").Html);
        Assert.Contains("应付：1000元", site.Get($"/Finance/CheckList.aspx?ID={bill}").Html);

        var edit = site.Get($"/Finance/EditCheck.aspx?SaveID={bill}");
        var saved = site.Post(edit, "SaveButton", ("tbAllMoney", "300"), ("tbFMan", "出纳" + t), ("tbSMan", "对方"), ("ddlPayType", "0"));
        Assert.Contains("添加成功", saved.Html);
        int pay = Id($"select PayID from tBuyPay where BillOfBuyID={bill}");
        Assert.Equal(0, Id($"select Status from tBuyPay where PayID={pay}"));
        Assert.Contains("出纳" + t, site.Get($"/Finance/CheckList.aspx?ID={bill}").Html);

        var look = site.Get($"/Finance/EditCheck.aspx?LookID={pay}");
        Assert.Contains("审核成功", site.Post(look, "tbLook").Html);
        Assert.Equal(1, Id($"select Status from tBuyPay where PayID={pay}"));
        Assert.Equal(300m, Money($"select PayMoney from tBillOfBuy where BillOfBuyID={bill}"));
        Assert.Equal(700m, Money($"select NoPayMoney from tBillOfBuy where BillOfBuyID={bill}"));
        Assert.Equal(0, Id($"select IsPayAllMoney from tBillOfBuy where BillOfBuyID={bill}"));

        // approving it again is refused and posts nothing
        Assert.Contains("该单据已被审核", site.Post(site.Get($"/Finance/EditCheck.aspx?LookID={pay}"), "tbLook").Html);
        Assert.Equal(300m, Money($"select PayMoney from tBillOfBuy where BillOfBuyID={bill}"));
    }

    // ---- job 4: customer receipts per sales bill ----

    [Fact]
    public void CustomerReceiptIsRecordedApprovedAndOnlyAnUnapprovedOneDeleted()
    {
        string t = Tag();
        int customer = Customer("客户" + t);
        int bill = SellBill(customer, "XS" + t, 800m);
        Assert.Contains("XS" + t, site.Get("/Finance/selllist.aspx").Html);

        var add = site.Get($"/Finance/CheckSellPay.aspx?sellid={bill}");
        Assert.Contains("保存成功", site.Post(add, "SaveButton", ("tbAllMoney", "500"), ("tbFMan", "付款" + t), ("ddlPayType", "0")).Html);
        int pay = Id($"select PayID from tSellPay where BillOfSellID={bill}");
        Assert.Equal(0, Id($"select Status from tSellPay where PayID={pay}"));
        var list = site.Get($"/Finance/SelectSellPay.aspx?billofsellid={bill}").Html;
        Assert.Contains("XS" + t, list);
        Assert.Contains("付款" + t, list);

        var edit = site.Get($"/Finance/CheckSellPay.aspx?EditID={pay}");
        Assert.Equal("500.0000", edit["tbAllMoney"]);
        Assert.Contains("审核成功", site.Post(edit, "tbLook").Html);
        Assert.Equal(1, Id($"select Status from tSellPay where PayID={pay}"));
        Assert.Equal(500m, Money($"select PayMoney from tBillOfSell where BillOfSellID={bill}"));
        Assert.Equal(300m, Money($"select NoPayMoney from tBillOfSell where BillOfSellID={bill}"));
        Assert.Equal(0, Id($"select IsPayAllMoney from tBillOfSell where BillOfSellID={bill}"));

        // the approved receipt stays; a new unapproved one can be deleted
        Assert.Contains("不能删除", site.Post(site.Get($"/Finance/CheckSellPay.aspx?EditID={pay}"), "btnDele").Html);
        Assert.Equal(1, Id($"select count(*) from tSellPay where PayID={pay}"));
        site.Post(site.Get($"/Finance/CheckSellPay.aspx?sellid={bill}"), "SaveButton", ("tbAllMoney", "100"), ("ddlPayType", "0"));
        int second = Id($"select max(PayID) from tSellPay where BillOfSellID={bill}");
        Assert.Contains("删除成功", site.Post(site.Get($"/Finance/CheckSellPay.aspx?EditID={second}"), "btnDele").Html);
        Assert.Equal(0, Id($"select count(*) from tSellPay where PayID={second}"));
    }

    // ---- job 1: receivables by customer and period settlement ----

    [Fact]
    public void ReceivablesSettleThePeriodSinceThePreviousSettlement()
    {
        string t = Tag();
        int customer = Customer("应收" + t);
        SellBill(customer, "A" + t, 1000m, "'2026-01-10'");
        SellBill(customer, "B" + t, 500m, "'2026-02-10'");
        Site.Exec($@"insert into tSellPay (CustomerID, PayMoney, Type, Status, WriteTime) values
            ({customer}, 400, 0, 1, '2026-01-20'), ({customer}, 50, 2, 1, '2026-01-25'), ({customer}, 70, 0, 0, '2026-01-21')");
        int other = Customer("另一客户" + t);
        Site.Exec($"insert into tSellPay (CustomerID, PayMoney, Type, Status, WriteTime) values ({other}, 20, 2, 1, '2026-01-22')");

        var all = site.Get("/Finance/custaccept.aspx");
        var found = site.Post(all, "imbSearch", ("tbCustName", "应收" + t)).Html;
        Assert.Contains("应收" + t, found);
        Assert.Contains("1500.00", found);

        var page = site.Get($"/Finance/CustSellList.aspx?ID={customer}");
        Assert.Contains("应收" + t, page["tbCustName"]);
        var done = site.Post(page, "btnTotalEnd", (Dates(page)[1], "2026-01-31"));
        Assert.Contains("结算成功", done.Html);
        int first = Id($"select EsID from tEndSell where CustomerID={customer}");
        Assert.Equal(0m, Money($"select StartMoney from tEndSell where EsID={first}"));
        Assert.Equal(950m, Money($"select FrontMoney from tEndSell where EsID={first}"));      // sales less adjustments
        Assert.Equal(1000m, Money($"select FrontHaveMoney from tEndSell where EsID={first}"));
        Assert.Equal(400m, Money($"select FrontPayMoney from tEndSell where EsID={first}"));    // approved receipts only
        Assert.Equal(600m, Money($"select EndMoney from tEndSell where EsID={first}"));
        Assert.Equal(first, Id($"select EsID from tSellPay where CustomerID={customer} and Type=2"));
        Assert.Null(Site.Scalar($"select EsID from tSellPay where CustomerID={other} and Type=2") as int?);  // another customer's stays

        // the next settlement opens with the last balance and covers only the bills after it
        page = site.Get($"/Finance/CustSellList.aspx?ID={customer}");
        Assert.Contains("2026/1/31", page.Fields[Dates(page)[0]]);
        Assert.Contains("B" + t, page.Html);
        Assert.DoesNotContain("A" + t, page.Html);
        site.Post(page, "btnTotalEnd", (Dates(page)[1], "2026-02-28"));
        int second = Id($"select max(EsID) from tEndSell where CustomerID={customer}");
        Assert.Equal(600m, Money($"select StartMoney from tEndSell where EsID={second}"));
        Assert.Equal(1100m, Money($"select FrontHaveMoney from tEndSell where EsID={second}"));
        Assert.Equal(1100m, Money($"select EndMoney from tEndSell where EsID={second}"));

        // the settlement history, and the adjustments of a settlement
        page = site.Get($"/Finance/CustSellList.aspx?ID={customer}");
        string select = System.Text.RegularExpressions.Regex.Match(page.Html, @"__doPostBack\(&#39;(dgEndList\$[^&]+)&#39;|__doPostBack\('(dgEndList\$[^']+)'").Groups.Cast<System.Text.RegularExpressions.Group>().Skip(1).First(g => g.Success).Value;
        var adj = site.PostBack(page, select, "").Html;
        Assert.Contains("返点", adj);
        Assert.Contains("50.00", adj);
    }

    // ---- job 2: payables by supplier, settlement and its adjustments ----

    [Fact]
    public void PayablesSettleAndASettlementAdjustmentLowersBalanceAndBill()
    {
        string t = Tag();
        int supplier = Customer("应付" + t, 0);
        int big = BuyBill(supplier, "P" + t, 1000m, "'2026-01-10'");
        int small = BuyBill(supplier, "Q" + t, 400m, "'2026-02-05'");
        Site.Exec($"insert into tBuyPay (BillOfBuyID, PayMoney, Type, Status, WriteTime) values ({big}, 300, 0, 1, '2026-01-15')");
        int otherBill = BuyBill(Customer("另一供应商" + t, 0), "R" + t, 200m, "'2026-01-12'");
        Site.Exec($"insert into tBuyPay (BillOfBuyID, PayMoney, Type, Status, WriteTime) values ({otherBill}, 30, 1, 1, '2026-01-20')");

        var found = site.Post(site.Get("/Finance/custpay.aspx"), "imbSearch", ("tbCustName", "应付" + t)).Html;
        Assert.Contains("1400.00", found);

        var page = site.Get($"/Finance/CustStockList.aspx?ID={supplier}");
        Assert.Contains("结算成功", site.Post(page, "btnTotalEnd", (Dates(page)[1], "2026-01-31")).Html);
        int es = Id($"select EsID from tEndBill where CustomerID={supplier}");
        Assert.Equal(1000m, Money($"select FrontHaveMoney from tEndBill where EsID={es}"));
        Assert.Equal(300m, Money($"select FrontPayMoney from tEndBill where EsID={es}"));
        Assert.Equal(700m, Money($"select EndMoney from tEndBill where EsID={es}"));
        Assert.Equal(0, Id($"select count(*) from tBuyPay where BillOfBuyID={otherBill} and (CustomerID is not null or EsID is not null)"));  // another supplier's stays
        Assert.Contains($"adjust({es})", site.Get($"/Finance/CustStockList.aspx?ID={supplier}").Html);

        var edit = site.Get($"/Finance/EditCheck.aspx?EndID={es}&SaveID={supplier}");
        Assert.Equal("2", edit["ddlPayType"]);
        var saved = site.Post(edit, "SaveButton", ("tbAllMoney", "100"), ("tbMome", "折让" + t));
        Assert.Contains($"window.returnValue={es}", saved.Html);
        Assert.Equal(1, Id($"select Status from tBuyPay where EsID={es} and CustomerID={supplier} and Type=2"));
        Assert.Equal(600m, Money($"select EndMoney from tEndBill where EsID={es}"));
        Assert.Equal(900m, Money($"select FrontHaveMoney from tEndBill where EsID={es}"));
        Assert.Equal(900m, Money($"select CountAllMoney from tBillOfBuy where BillOfBuyID={big}"));   // the largest bill
        Assert.Equal(400m, Money($"select CountAllMoney from tBillOfBuy where BillOfBuyID={small}"));

        page = site.Get($"/Finance/CustStockList.aspx?ID={supplier}");
        var shown = site.Post(page, "imbSearch", ("R", es.ToString())).Html;
        Assert.Contains("调整项目", shown);
        Assert.Contains("100.00", shown);
    }
}
