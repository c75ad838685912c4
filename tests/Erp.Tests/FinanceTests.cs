using Xunit;

namespace Erp.Tests;

/// <summary>Finance: receivables and payables with their settlements, supplier payments and customer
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

    // ---- supplier payments per purchase bill ----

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

    // ---- customer receipts per sales bill ----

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
        // approval posts the saved amount and type, not ones chosen over them and left unsaved
        Assert.Contains("审核成功", site.Post(edit, "tbLook", ("tbAllMoney", "800"), ("ddlPayType", "1")).Html);
        Assert.Equal(1, Id($"select Status from tSellPay where PayID={pay}"));
        Assert.Equal(500m, Money($"select PayMoney from tBillOfSell where BillOfSellID={bill}"));
        Assert.Equal(300m, Money($"select NoPayMoney from tBillOfSell where BillOfSellID={bill}"));
        Assert.Equal(0, Id($"select IsPayAllMoney from tBillOfSell where BillOfSellID={bill}"));

        // the approved receipt stays; a new unapproved one can be deleted
        Assert.Contains("不能删除", site.Post(site.Get($"/Finance/CheckSellPay.aspx?EditID={pay}"), "btnDele").Html);
        Assert.Equal(1, Id($"select count(*) from tSellPay where PayID={pay}"));
        site.Post(site.Get($"/Finance/CheckSellPay.aspx?sellid={bill}"), "SaveButton", ("tbAllMoney", "100"), ("ddlPayType", "0"));
        int second = Id($"select max(PayID) from tSellPay where BillOfSellID={bill}");
        var guest = new Site(Org.User("职员" + t));
        Assert.Contains("没有权限", guest.Post(guest.Get($"/Finance/CheckSellPay.aspx?EditID={second}"), "btnDele").Html);
        Assert.Equal(1, Id($"select count(*) from tSellPay where PayID={second}"));
        Assert.Contains("删除成功", site.Post(site.Get($"/Finance/CheckSellPay.aspx?EditID={second}"), "btnDele").Html);
        Assert.Equal(0, Id($"select count(*) from tSellPay where PayID={second}"));
    }

    [Fact]
    public void ReceiptsOnASalesBillReachTheCustomersNextSettlementAndTheCollectionReport()
    {
        string t = Tag();
        int seller = Id($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Type) values (1, 1, '{t}', '业务员{t}', 1) returning EmpID");
        int customer = Customer("来款" + t);
        int bill = SellBill(customer, "L" + t, 1000m, "'2025-05-10'", seller);
        var page = site.Get($"/Finance/CustSellList.aspx?ID={customer}");
        site.Post(page, "btnTotalEnd", (Dates(page)[1], "2025-05-31"));              // the first settlement: 1000 owed
        SellBill(customer, "M" + t, 500m, "'2025-06-10'", seller);

        // a receipt of 400 and a rebate of 50, entered on the bill and approved
        foreach (var (amount, type) in new[] { ("400", "0"), ("50", "2") })
        {
            var add = site.Get($"/Finance/CheckSellPay.aspx?sellid={bill}");
            site.Post(add, "SaveButton", ("tbAllMoney", amount), ("ddlPayType", type), (Dates(add)[0], "2025-06-05"));
            site.Post(site.Get($"/Finance/CheckSellPay.aspx?EditID={Id($"select max(PayID) from tSellPay where BillOfSellID={bill}")}"), "tbLook");
        }
        page = site.Get($"/Finance/CustSellList.aspx?ID={customer}");
        site.Post(page, "btnTotalEnd", (Dates(page)[1], DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")));
        int next = Id($"select max(EsID) from tEndSell where CustomerID={customer}");
        Assert.Equal(400m, Money($"select FrontPayMoney from tEndSell where EsID={next}"));            // received
        Assert.Equal(450m, Money($"select FrontMoney from tEndSell where EsID={next}"));               // the rebate taken off
        Assert.Equal(1100m, Money($"select EndMoney from tEndSell where EsID={next}"));
        Assert.Equal(next, Id($"select EsID from tSellPay where BillOfSellID={bill} and Type=2"));    // and listed with it

        var form = site.Get("/Finance/SellReport.aspx");
        site.Post(form, "bnSerach", ("tbEmpID", seller.ToString()), (Dates(form)[0], "2025-06-01"), (Dates(form)[1], "2025-06-30"));
        Assert.Equal(400m, Money($"select PayMoney from tSellReport where EmpID={seller}"));
    }

    // ---- receivables by customer and period settlement ----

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

    // ---- payables by supplier, settlement and its adjustments ----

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

    // ---- customer receipts by receivable period ----

    [Fact]
    public void ReceiptsOfAPeriodAreAddedApprovedAndClearThePeriod()
    {
        string t = Tag();
        int customer = Customer("帐期" + t);
        int period = Id($"insert into tCustPay (CustomerID, CountAllMoney, PayMoney, Status, SellAllDate) values ({customer}, 900, 0, 0, now()) returning CPayID");

        var list = site.Get("/Finance/ReceiveList.aspx?Check=1");
        var found = site.Post(list, "imbSearch", ("tbCustName", "帐期" + t), ("ddlStatus", "0")).Html;
        Assert.Contains("帐期" + t, found);
        Assert.Contains("900.00", found);
        Assert.Contains($"payList({period})", found);
        Assert.Contains("应收：900", site.Get($"/Finance/SellPayList.aspx?ID={period}&Check=1").Html);

        var add = site.Get($"/Finance/SellBackEdit.aspx?PayID={period}");
        Assert.Contains("帐期" + t, add.Html);
        Assert.Contains("添加成功", site.Post(add, "SaveButton", ("tbAllMoney", "600"), ("tbFMan", "来款" + t), ("ddlPayType", "0")).Html);
        int pay = Id($"select PayID from tSellPay where CPayID={period}");
        Assert.Equal(customer, Id($"select CustomerID from tSellPay where PayID={pay}"));
        Assert.Equal(0, Id($"select Status from tSellPay where PayID={pay}"));
        Assert.Contains("来款" + t, site.Get($"/Finance/SellPayList.aspx?ID={period}&Check=1").Html);

        // viewed without Check it cannot be approved; with Check=1 it is, and the period's received amount rises
        Assert.DoesNotContain("tbLook", site.Get($"/Finance/SellBackEdit.aspx?LookID={pay}&PayID={period}").Html);
        var check = site.Get($"/Finance/SellBackEdit.aspx?LookID={pay}&PayID={period}&Check=1");
        Assert.Contains("审核成功", site.Post(check, "tbLook").Html);
        Assert.Equal(1, Id($"select Status from tSellPay where PayID={pay}"));
        Assert.Equal(600m, Money($"select PayMoney from tCustPay where CPayID={period}"));
        Assert.Equal(0, Id($"select Status from tCustPay where CPayID={period}"));

        // an adjustment lowers the receivable; nothing left to receive clears the period
        site.Post(site.Get($"/Finance/SellBackEdit.aspx?PayID={period}"), "SaveButton", ("tbAllMoney", "300"), ("ddlPayType", "3"));
        int adjust = Id($"select max(PayID) from tSellPay where CPayID={period}");
        site.Post(site.Get($"/Finance/SellBackEdit.aspx?LookID={adjust}&PayID={period}&Check=1"), "tbLook");
        Assert.Equal(600m, Money($"select CountAllMoney from tCustPay where CPayID={period}"));
        Assert.Equal(1, Id($"select Status from tCustPay where CPayID={period}"));

        // both approved receipts are in the write-off list
        var clear = site.Post(site.Get("/Finance/SellMoneyClear.aspx"), "bnSerach", ("tbCustName", "帐期" + t)).Html;
        Assert.Contains("600.00", clear);
        Assert.Contains("调整项目", clear);
        Assert.Contains($"LookID={pay}&amp;PayID={period}", clear);
    }

    // ---- collection report ----

    [Fact]
    public void CollectionReportIsMadeOncePerSellerAndPeriodAndShownAndPrinted()
    {
        string t = Tag();
        int seller = Id($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Type) values (1, 1, '{t}', '业务员{t}', 1) returning EmpID");
        int customer = Customer("回款" + t);
        int bill = SellBill(customer, "H" + t, 1000m, "'2025-03-01'", seller);
        Site.Exec($@"insert into tSellPay (BillOfSellID, CustomerID, PayMoney, PayTime, Type, Status) values
            ({bill}, {customer}, 250, '2025-03-05', 0, 1), ({bill}, {customer}, 150, '2025-03-20', 0, 1),
            ({bill}, {customer}, 999, '2025-03-21', 0, 0), ({bill}, {customer}, 999, '2025-04-02', 0, 1)");

        var form = site.Get("/Finance/SellReport.aspx");
        var d = Dates(form);
        var made = site.Post(form, "bnSerach", ("tbEmpID", seller.ToString()), (d[0], "2025-03-01"), (d[1], "2025-03-31"));
        int report = Id($"select ReportID from tSellReport where EmpID={seller}");
        Assert.Equal(400m, Money($"select PayMoney from tSellReport where ReportID={report}"));
        Assert.Contains("回款" + t, made.Html);
        Assert.Contains("小计", made.Html);
        Assert.Contains("合计", made.Html);
        Assert.Contains($"ReportPrint(&#39;{report}&#39;)", made.Html);
        Assert.Equal(3, Id($"select count(*) from tSellReportDetail where ReportID={report}"));   // customer, subtotal, total

        // the same seller and period again: refused; a period without receipts: no report
        form = site.Get("/Finance/SellReport.aspx");
        d = Dates(form);
        Assert.Contains("该业务员、该时间段的数据已经进行了统计", site.Post(form, "bnSerach", ("tbEmpID", seller.ToString()), (d[0], "2025-03-01"), (d[1], "2025-03-31")).Html);
        Assert.Contains("没有统计的相关数据", site.Post(form, "bnSerach", ("tbEmpID", seller.ToString()), (d[0], "2001-01-01"), (d[1], "2001-01-31")).Html);
        Assert.Equal(1, Id($"select count(*) from tSellReport where EmpID={seller}"));

        var print = site.Get($"/Finance/ReportPrint.aspx?ReportID={report}").Html;
        Assert.Contains("回款" + t, print);
        Assert.Contains("400.00", print);
        Assert.Contains($"ReportShow.aspx?ReportID={report}&#39;", site.Post(site.Get("/Finance/ReportList.aspx"), "bnSerach").Html);
        Assert.Contains("小计", site.Get($"/Finance/ReportShow.aspx?ReportID={report}").Html);
    }

    // ---- invoice register ----

    /// <summary>A new invoice on a bill, as BillofFP does it: pick the bill (the picker fills the hidden id and the
    /// bill number and the form is posted), then save the amount, tax rate and handler.</summary>
    Page NewInvoice(int bill, string billNo, string amount, int handler, bool buy = false)
    {
        var page = site.Get("/Finance/BillofFP.aspx");
        if (buy) page = site.Post(page, "ddlTakeoutTypeID", ("ddlTakeoutTypeID", "1"));
        page = site.Post(page, "btnQueryBillOfSell", ("billofsellbuyid", bill.ToString()), ("txBillOfSellNo", billNo));
        return site.Post(page, "btnSave", ("txFPmoney", amount), ("txSL", "17"), ("empid", handler.ToString()));
    }

    [Fact]
    public void InvoicesAreRegisteredApprovedAndAFullyInvoicedBillIsMarked()
    {
        string t = Tag();
        int customer = Customer("开票" + t);
        int bill = SellBill(customer, "F" + t, 1000m);
        Site.Exec($"insert into tDetailOfSell (BillOfSellID, GoodsCode, GoodsName, Nums, Price) values ({bill}, 'G{t}', '商品{t}', 10, 100)");
        int handler = Id($"insert into tCompanyEmployee (CompID, DeptID, EmpNO, EmpName) values (1, 1, '{t}', '经手{t}') returning EmpID");

        var page = site.Get("/Finance/BillofFP.aspx");
        Assert.StartsWith("FP-", page["txBillNO"]);
        page = site.Post(page, "btnQueryBillOfSell", ("billofsellbuyid", bill.ToString()), ("txBillOfSellNo", "F" + t));
        Assert.Equal("1000", page["txWKJE"]);
        Assert.Equal("开票" + t, page["txCusName"]);
        Assert.Contains("商品" + t, page.Html);
        Assert.Contains("发票金额已超过未开金额", site.Post(page, "btnSave", ("txFPmoney", "1200"), ("txSL", "17"), ("empid", handler.ToString())).Html);
        Assert.Contains("操作已成功", site.Post(page, "btnSave", ("txFPmoney", "400"), ("txSL", "17"), ("empid", handler.ToString())).Html);
        int first = Id($"select billfpid from tbilloffp where billofsellbuyid={bill} and type=0");
        Assert.Equal(68m, Money($"select CessMoney from tbilloffp where billfpid={first}"));
        Assert.Equal(customer, Id($"select cusid from tbilloffp where billfpid={first}"));
        Assert.Equal(0, Id($"select status from tbilloffp where billfpid={first}"));

        // approving a part leaves the bill open; approving the rest marks it invoiced
        var open = site.Get($"/Finance/BillofFP.aspx?objid={first}");
        Assert.Equal("经手" + t, open["txtEmpName"]);
        Assert.Contains("审核已成功", site.Post(open, "btnCheck").Html);
        Assert.Equal(1, Id($"select status from tbilloffp where billfpid={first}"));
        Assert.Equal(0, Id($"select FPstatus from tBillOfSell where BillOfSellID={bill}"));
        var second = NewInvoice(bill, "F" + t, "600", handler);
        Assert.Contains("操作已成功", second.Html);
        int rest = Id($"select max(billfpid) from tbilloffp where billofsellbuyid={bill} and type=0");
        Assert.NotEqual(Site.Scalar($"select billFPno from tbilloffp where billfpid={first}"), Site.Scalar($"select billFPno from tbilloffp where billfpid={rest}"));
        site.Post(site.Get($"/Finance/BillofFP.aspx?objid={rest}"), "btnCheck");
        Assert.Equal(1, Id($"select FPstatus from tBillOfSell where BillOfSellID={bill}"));

        // an amount typed with a group separator is saved as its number
        int big = SellBill(customer, "K" + t, 2000m);
        Assert.Contains("操作已成功", NewInvoice(big, "K" + t, "1,200", handler).Html);
        Assert.Equal(1200m, Money($"select fmoney from tbilloffp where billofsellbuyid={big}"));
    }

    [Fact]
    public void PurchaseInvoicesPickOpenBillsAndOnlyUnapprovedInvoicesAreDeleted()
    {
        string t = Tag();
        int supplier = Customer("收票" + t, 0);
        int bill = BuyBill(supplier, "S" + t, 500m);
        Site.Exec($"insert into tDetailOfBuy (BillOfBuyID, GoodsCode, GoodsName, Nums, Price) values ({bill}, 'G{t}', '材料{t}', 5, 100)");
        int handler = Id($"insert into tCompanyEmployee (CompID, DeptID, EmpNO, EmpName) values (1, 1, '{t}', '经手{t}') returning EmpID");

        var picker = site.Get("/Finance/SelectBillofSell.aspx");
        var search = site.Post(picker, "btnSearch", ("txBillOfSellNo", "S" + t));
        Assert.Contains($"value=\"{bill}\"", search.Html);

        // a sales invoice on a sales bill of the same number does not count against the purchase bill
        Site.Exec($"insert into tbilloffp (billFPno, billofsellbuyid, fmoney, type, status) values ('FPS{t}', {bill}, 300, 0, 1)");
        NewInvoice(bill, "S" + t, "500", handler, buy: true);
        int approved = Id($"select billfpid from tbilloffp where billofsellbuyid={bill} and type=1");
        site.Post(site.Get($"/Finance/BillofFP.aspx?objid={approved}"), "btnCheck");
        Assert.Equal(1, Id($"select FPstatus from tBillOfBuy where BillOfBuyID={bill}"));
        Assert.DoesNotContain($"value=\"{bill}\"", site.Post(site.Get("/Finance/SelectBillofSell.aspx"), "btnSearch", ("txBillOfSellNo", "S" + t)).Html);

        // an unapproved invoice beside it; deleting both selected removes only the unapproved one
        Site.Exec($"insert into tbilloffp (billFPno, billofsellbuyid, fmoney, type, status, billofsellbuycode) values ('FPX{t}', {bill}, 10, 1, 0, 'S{t}')");
        int pending = Id($"select billfpid from tbilloffp where billFPno='FPX{t}'");
        var list = site.Post(site.Get("/Finance/SelectFP.aspx"), "btnQuery", ("txBillNO", "S" + t));
        Assert.Contains("已审核", list.Html);
        Assert.Contains("未审核", list.Html);
        var chosen = System.Text.RegularExpressions.Regex.Matches(list.Html, @"name=""([^""]*chboxSele)""").Select(m => (m.Groups[1].Value, "on")).ToArray();
        Assert.Equal(2, chosen.Length);
        site.Post(list, "btnDel", chosen);
        Assert.Equal(0, Id($"select count(*) from tbilloffp where billfpid={pending}"));
        Assert.Equal(1, Id($"select count(*) from tbilloffp where billfpid={approved}"));
    }

    [Fact]
    public void ASalesInvoiceIsFoundByTheNumberOfTheBillPickedForIt()
    {
        string t = Tag();
        int bill = SellBill(Customer("票号" + t), "N" + t, 300m);
        int handler = Id($"insert into tCompanyEmployee (CompID, DeptID, EmpNO, EmpName) values (1, 1, '{t}', '经手{t}') returning EmpID");
        // the sales picker answers "id,number", as setBill reads it: the id, then the row's number cell
        var picker = site.Post(site.Get("/Sell/SelectBillofSell.aspx"), "btnSearch", ("txBillOfSellNo", "N" + t)).Html;
        Assert.Matches($@"returnValue='{bill},'\+this\.parentNode\.parentNode\.cells\[1\]\.innerText;[^>]*>选择</a></td>\s*<td>N{t}</td>", picker);
        NewInvoice(bill, "N" + t, "100", handler);
        string fp = (string)Site.Scalar($"select billFPno from tbilloffp where billofsellbuyid={bill} and type=0");
        Assert.Contains(fp, site.Post(site.Get("/Finance/SelectFP.aspx"), "btnQuery", ("txBillNO", "N" + t)).Html);
    }

    // ---- expense bills ----

    [Fact]
    public void ExpenseBillIsMadeFromPickedItemsListedAndViewed()
    {
        string t = Tag();
        int accounts = Id($"insert into tBaseDataTree (DataValue, DataType) values ('帐户类{t}', 6) returning DataID");
        int account = Id($"insert into tBaseData (DataValue, DataType, GoodsID) values ('帐户{t}', 100, {accounts}) returning DataID");
        int kind = Id($"insert into tBaseDataTree (DataValue, DataType) values ('费用类{t}', 5) returning DataID");
        int fare = Id($"insert into tBaseData (DataValue, DataType, GoodsID) values ('车费{t}', 101, {kind}) returning DataID");
        int meal = Id($"insert into tBaseData (DataValue, DataType, GoodsID) values ('餐费{t}', 101, {kind}) returning DataID");
        Assert.Contains($"帐户{t},{account}", site.Get("/Finance/SelectType.aspx").Html);
        Assert.Contains($"车费{t}", site.Get("/Finance/SelectExes.aspx").Html);

        var bill = site.Get("/Finance/FYD.aspx?id=");
        string no = bill["txBillNO"];
        Assert.Matches(@"^FY-\d{9}$", no);
        bill = site.Post(bill, "btnAdd", ("ExesID", $"{fare},{meal}"));
        Assert.Contains($"餐费{t}", bill.Html);
        var amounts = bill.Fields.Keys.Where(k => k.EndsWith("TextBox1")).ToArray();
        Assert.Equal(2, amounts.Length);
        if (bill.Html.IndexOf($"餐费{t}") < bill.Html.IndexOf($"车费{t}")) amounts = amounts.Reverse().ToArray();   // rows as listed: fare, meal
        var saved = site.Post(bill, "miSave", (amounts[0], "120"), (amounts[1], "30.5"), ("txfactMoney", "150.5"), ("txUpfrontMoney", "0"),
            ("txPayID", account.ToString()), ("txPayName", $"帐户{t}"), ("txJSR", "经手" + t), ("txTx", "出差"));
        Assert.Contains("保存成功", saved.Html);
        Assert.Equal(150.5m, Money($"select factMoney from tBillOfExes where ExesCode='{no}'"));
        Assert.Equal(account, Id($"select PayID from tBillOfExes where ExesCode='{no}'"));
        Assert.Equal(120m, Money($"select factmoney from tDetailOfExes where BillofExesCode='{no}' and ExesTypeID={fare}"));
        Assert.Equal(30.5m, Money($"select factmoney from tDetailOfExes where BillofExesCode='{no}' and ExesTypeID={meal}"));

        // numbered on: FY-<year><5-digit running number>
        string next = site.Get("/Finance/FYD.aspx?id=")["txBillNO"];
        Assert.Equal($"FY-{DateTime.Now.Year}{int.Parse(no.Substring(7)) + 1:00000}", next);

        var list = site.Post(site.Get("/Finance/SelectFYD.aspx"), "btnSearch", ("txExesName", "车费" + t)).Html;
        Assert.Contains($"dbc(&#39;{no}&#39;)", list);
        Assert.Contains("未审核", list);
        var view = site.Get($"/Finance/FYD.aspx?id={no}");
        Assert.Equal(no, view["txBillNO"]);
        Assert.Equal($"帐户{t}", view["txPayName"]);
        Assert.Contains($"车费{t}", view.Html);
        Assert.DoesNotContain("miSave", view.Html);
    }

    // ---- rules the jobs rest on ----

    /// <summary>Records a purchase-bill payment of a type through EditCheck and approves it.</summary>
    void PayAndApprove(int bill, string amount, string type)
    {
        site.Post(site.Get($"/Finance/EditCheck.aspx?SaveID={bill}"), "SaveButton", ("tbAllMoney", amount), ("ddlPayType", type));
        int pay = Id($"select max(PayID) from tBuyPay where BillOfBuyID={bill}");
        site.Post(site.Get($"/Finance/EditCheck.aspx?LookID={pay}"), "tbLook");
    }

    [Fact]
    public void PaymentApprovalAdjustsTheBillByTheKindOfPayment()
    {
        string t = Tag();
        int supplier = Customer("规则" + t, 0);

        // paying all: nothing left, marked paid
        int paid = BuyBill(supplier, "U" + t, 200m);
        PayAndApprove(paid, "200", "0");
        Assert.Equal(0m, Money($"select NoPayMoney from tBillOfBuy where BillOfBuyID={paid}"));
        Assert.Equal(1, Id($"select IsPayAllMoney from tBillOfBuy where BillOfBuyID={paid}"));

        // an adjustment raises the amount due; a refund lowers it and the paid amount never exceeds it
        int bill = BuyBill(supplier, "V" + t, 500m);
        PayAndApprove(bill, "400", "0");
        PayAndApprove(bill, "100", "2");
        Assert.Equal(600m, Money($"select CountAllMoney from tBillOfBuy where BillOfBuyID={bill}"));
        Assert.Equal(200m, Money($"select NoPayMoney from tBillOfBuy where BillOfBuyID={bill}"));
        PayAndApprove(bill, "300", "1");
        Assert.Equal(300m, Money($"select CountAllMoney from tBillOfBuy where BillOfBuyID={bill}"));
        Assert.Equal(300m, Money($"select PayMoney from tBillOfBuy where BillOfBuyID={bill}"));
        Assert.Equal(1, Id($"select IsPayAllMoney from tBillOfBuy where BillOfBuyID={bill}"));

        // on a sales bill a refund lowers the received amount; receiving all marks it paid
        int sale = SellBill(Customer("规则客户" + t), "W" + t, 300m);
        foreach (var (amount, type) in new[] { ("300", "0"), ("50", "1") })
        {
            site.Post(site.Get($"/Finance/CheckSellPay.aspx?sellid={sale}"), "SaveButton", ("tbAllMoney", amount), ("ddlPayType", type));
            int pay = Id($"select max(PayID) from tSellPay where BillOfSellID={sale}");
            site.Post(site.Get($"/Finance/CheckSellPay.aspx?EditID={pay}"), "tbLook");
            if (type == "0") Assert.Equal(1, Id($"select IsPayAllMoney from tBillOfSell where BillOfSellID={sale}"));
        }
        Assert.Equal(250m, Money($"select PayMoney from tBillOfSell where BillOfSellID={sale}"));
        Assert.Equal(50m, Money($"select NoPayMoney from tBillOfSell where BillOfSellID={sale}"));
        Assert.Equal(0, Id($"select IsPayAllMoney from tBillOfSell where BillOfSellID={sale}"));
    }

    [Fact]
    public void OnlyUnapprovedReceiptsAndPaymentsCanBeEditedOrChosenForDeletion()
    {
        string t = Tag();
        int customer = Customer("删除" + t);
        int period = Id($"insert into tCustPay (CustomerID, CountAllMoney, PayMoney, Status, SellAllDate) values ({customer}, 100, 0, 0, now()) returning CPayID");
        int done = Id($"insert into tSellPay (CPayID, CustomerID, PayMoney, Type, Status) values ({period}, {customer}, 10, 0, 1) returning PayID");
        int open = Id($"insert into tSellPay (CPayID, CustomerID, PayMoney, Type, Status) values ({period}, {customer}, 20, 0, 0) returning PayID");
        var list = site.Get($"/Finance/SellPayList.aspx?ID={period}");
        Assert.Contains($"name='chkID' value='{open}'", list.Html);
        Assert.DoesNotContain($"name='chkID' value='{done}'", list.Html);
        Assert.Contains("修改成功", site.Post(site.Get($"/Finance/SellBackEdit.aspx?LookID={open}&PayID={period}"), "EditButton", ("tbAllMoney", "25")).Html);
        Assert.Equal(25m, Money($"select PayMoney from tSellPay where PayID={open}"));
        Assert.DoesNotContain("EditButton", site.Get($"/Finance/SellBackEdit.aspx?LookID={done}&PayID={period}").Html);

        int bill = BuyBill(Customer("删除供应商" + t, 0), "D" + t, 100m);
        int paid = Id($"insert into tBuyPay (BillOfBuyID, PayMoney, Type, Status) values ({bill}, 10, 0, 1) returning PayID");
        int pending = Id($"insert into tBuyPay (BillOfBuyID, PayMoney, Type, Status) values ({bill}, 20, 0, 0) returning PayID");
        var checks = site.Get($"/Finance/CheckList.aspx?ID={bill}");
        Assert.DoesNotContain($"value='{paid}'", checks.Html);
        site.Post(checks, "IButDel", ("chkID", pending.ToString()));
        Assert.Equal(0, Id($"select count(*) from tBuyPay where PayID={pending}"));
        Assert.Equal(1, Id($"select count(*) from tBuyPay where PayID={paid}"));
    }

    [Fact]
    public void FinancePagesOpenFromTheMenuAndCheckTheUsersRights()
    {
        var menu = site.Get("/Main/menu.aspx").Html;
        foreach (var url in new[] { "custaccept.aspx", "custpay.aspx", "selllist.aspx", "StockList.aspx", "ReceiveList.aspx", "SellReport.aspx", "SelectFP.aspx", "SelectFYD.aspx" })
            Assert.Contains("../Finance/" + url, menu);

        string t = Tag();
        int clerk = Id($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Account, Type, EnabledFlag) values (1, 1, '{t}', '职员{t}', '{t}', 0, 1) returning EmpID");
        var guest = new Site(clerk);
        Assert.Contains("没有权限", guest.Get("/Finance/custaccept.aspx").Html);
        // a refused list sends the refusal, not the bills
        BuyBill(Customer("权限供应商" + t, 0), "QC" + t, 100m);
        SellBill(Customer("权限客户" + t), "QX" + t, 100m);
        var refused = guest.Get("/Finance/StockList.aspx").Html;
        Assert.Contains("没有权限", refused);
        Assert.DoesNotContain("QC" + t, refused);
        Assert.DoesNotContain("QX" + t, guest.Get("/Finance/selllist.aspx").Html);
        Assert.Contains("alert(&#39;对不起！您没有权限...&#39;);return false;", guest.Get("/Finance/EditCheck.aspx?SaveID=1").Html);
        Site.Exec($"insert into tRight (ObjType, ObjID, ModelID, Operator, Range) values ('W', '{clerk}', 18001, 'Q', '')");
        Assert.DoesNotContain("没有权限", guest.Get("/Finance/custaccept.aspx").Html);
    }
}
