using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Sales: orders, sales bills, customer returns, their pickers and prints.</summary>
public class SalesTests
{
    // Prerequisites of other modules (customers, goods, stock), named uniquely per test.
    internal static int Customer(string name, int type = 1, int? areaId = null, int custType = 0) =>
        Convert.ToInt32(Site.Scalar($"insert into tCustomer (CustNO, ShortName, FullName, Type, CustType, AreaID, LinkMan, Tel1, DeptID, EmpID) values ('{name}', '{name}', '{name}', {type}, {custType}, {(areaId?.ToString() ?? "null")}, '联系人', '0755-1', 1, null) returning CustomerID"));

    internal static int Goods(string name, decimal price = 10, int? classId = null) =>
        Convert.ToInt32(Site.Scalar($"insert into tGoods (GoodsCode, GoodsName, GoodsType, GoodsTypeID, UnitID, UnitName, Spec, Price, BuyPrice) values ('{name}', '{name}', 2, {(classId?.ToString() ?? "null")}, {Unit()}, '台', 'S1', {price}, 5) returning GoodsID"));

    static int Unit() => Convert.ToInt32(Site.Scalar("insert into tUnit (UnitName, GoodsType) values ('台', 2) returning UnitID"));

    internal static int Store(string name) =>
        Convert.ToInt32(Site.Scalar($"insert into tStoreHouse (HouseName) values ('{name}') returning StoreHouseID"));

    internal static void Stock(int goods, int store, decimal nums)
    {
        Site.Exec($"insert into tProductStoreNums (GoodsID, StoreHouseID, CurStoreNums) values ({goods}, {store}, {nums})");
        Site.Exec($"update tGoods set CurStoreNums = CurStoreNums + {nums} where GoodsID = {goods}");
    }

    /// <summary>A sales bill with one line per (goods, nums, price), as the sales desk leaves it.</summary>
    internal static int Bill(string no, int customer, string customerName, int status, string sellDate, params (int goods, decimal nums, decimal price)[] lines)
    {
        decimal total = lines.Sum(l => l.nums * l.price);
        int id = Convert.ToInt32(Site.Scalar($"insert into tBillOfSell (BillNO, SequenceNum, CompID, CustomerID, CustomerName, AreaID, SellDate, MakeBillDate, SellerID, DeptID, GatheringTypeID, TransTypeID, WriteMan, Status, AllMoney, FactAllMoney, CountAllMoney, InvoiceType) values ('{no}', 0, 1, {customer}, '{customerName}', (select coalesce(AreaID, 0) from tCustomer where CustomerID={customer}), '{sellDate}', '{sellDate}', (select coalesce(EmpID, 0) from tCustomer where CustomerID={customer}), 1, 0, 0, '管理员', {status}, {total}, {total}, {total}, 0) returning BillOfSellID"));
        foreach (var l in lines)
            Site.Exec($"insert into tDetailOfSell (BillOfSellID, ProcID, GoodsCode, GoodsName, Spec, UnitID, UnitName, procType, Nums, Price, SubMoney, Rate, FactMoney, SellDate, BuyPrice) select {id}, GoodsID, GoodsCode, GoodsName, Spec, UnitID, UnitName, 0, {l.nums}, {l.price}, {l.nums * l.price}, 100, {l.nums * l.price}, '{sellDate}', BuyPrice from tGoods where GoodsID = {l.goods}");
        return id;
    }

    internal static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public void OrderIsEnteredApprovedAndPrinted()
    {
        string n = Unique("订单客户");
        int cust = Customer(n);
        int goods = Goods(n + "品", 12.5m);
        var site = new Site();
        var page = site.Get("/Order/OrderEdit.aspx");
        string orderNo = page["txOrderNo"];
        Assert.Matches(@"^DD\d{4}\d{5}$", orderNo);
        page = site.Post(page, "ddlCustomer", ("ddlCustomer", cust.ToString()));
        Assert.Equal("联系人", page["txLinkMan"]);
        page = site.Post(page, "txProList", ("txProList", goods.ToString()));
        Assert.Contains(n + "品", page.Html);
        page = site.Post(page, "miCheck", ("tbNum", "4"), ("tbPrice", "12.5"), ("txUpfrontMoney", "10"));
        Assert.Contains("订单审核成功", page.Html);

        Assert.Equal(1, Convert.ToInt32(Site.Scalar($"select Status from tOrder where OrderNO='{orderNo}'")));
        Assert.Equal(50m, Convert.ToDecimal(Site.Scalar($"select AllMoney from tOrder where OrderNO='{orderNo}'")));
        Assert.Equal(4m, Convert.ToDecimal(Site.Scalar($"select d.Nums from tDetailOfOrder d join tOrder o on o.OrderID=d.OrderID where o.OrderNO='{orderNo}'")));
        // the deposit of an approved order is a receipt of the customer
        Assert.Equal(10m, Convert.ToDecimal(Site.Scalar($"select sum(PayMoney) from tSellPay where CustomerID={cust} and Type=0")));

        int id = Convert.ToInt32(Site.Scalar($"select OrderID from tOrder where OrderNO='{orderNo}'"));
        var print = site.Get($"/BillPrint/OrderOfSellPrint.aspx?id={id}");
        Assert.Contains(orderNo, print.Html);
        Assert.Contains(n + "品", print.Html);
    }

    static int Order(string no, int customer, int status, int processed, int seq = 0) =>
        Convert.ToInt32(Site.Scalar($"insert into tOrder (OrderNO, SequenceNum, CustomerID, CustomerName, AreaID, TransTypeID, SellerID, BuyDate, GiveDate, AllMoney, Status, Processed, WriteTime, WriteMan) values ('{no}', {seq}, {customer}, '客户', 0, 0, 0, current_date, current_date, 100, {status}, {processed}, current_date, '管理员') returning OrderID"));

    [Fact]
    public void OrderListsShowReviewQueueAndOnlyOpenOrdersArePicked()
    {
        string n = Unique("单");
        int cust = Customer(n);
        Order(n + "-A", cust, 0, 0);   // not approved
        Order(n + "-B", cust, 1, 0);   // approved, open
        Order(n + "-C", cust, 1, 1);   // approved, a bill was made from it
        var site = new Site();

        var review = site.Get("/Order/OrderOfSellCheck.aspx");
        Assert.Contains(n + "-A", review.Html);             // the review list starts at 未审核
        Assert.DoesNotContain(n + "-B", review.Html);
        review = site.Post(review, "btnSearch", ("ddlStatus", "1"), ("txBillOfSellNo", n));
        Assert.Contains(n + "-B", review.Html);
        Assert.Contains(n + "-C", review.Html);
        Assert.DoesNotContain(n + "-A", review.Html);

        var picker = site.Get("/Order/SelectBillOfOrder.aspx");
        picker = site.Post(picker, "btnSearch", ("txBillOfSellNo", n));
        Assert.Contains(n + "-B", picker.Html);
        Assert.DoesNotContain(n + "-A", picker.Html);
        Assert.DoesNotContain(n + "-C", picker.Html);
        int idB = Convert.ToInt32(Site.Scalar($"select OrderID from tOrder where OrderNO='{n}-B'"));
        Assert.Contains($"window.returnValue='{idB}'", picker.Html);

        // the query list opens orders read only; the print list opens the order print
        var query = site.Post(site.Get("/Order/OrderOfSellQuery.aspx"), "btnSearch", ("ddlStatus", ""), ("txBillOfSellNo", n));
        Assert.Contains("查看", query.Html);
        Assert.Contains("readonly=1", query.Html);
        Assert.Contains("../BillPrint/OrderOfSellPrint.aspx", site.Get("/Order/OrderOfSellPrintList.aspx").Html);
        var ro = site.Get($"/Order/OrderEdit.aspx?ID={idB}&readonly=1");
        Assert.Contains(n + "-B", ro.Html);
        Assert.DoesNotContain("name=\"miSave\"", ro.Html);
    }

    [Fact]
    public void OrderNumbersFollowTheLastSequenceAndDraftsCanBeDeleted()
    {
        string n = Unique("号");
        int cust = Customer(n);
        int goods = Goods(n);
        int next = Convert.ToInt32(Site.Scalar("select coalesce(max(SequenceNum),0) from tOrder")) + 1000;
        Order(n, cust, 0, 0, next);
        var site = new Site();
        var page = site.Get("/Order/OrderEdit.aspx");
        Assert.EndsWith((next + 1).ToString().PadLeft(5, '0'), page["txOrderNo"]);
        page = site.Post(page, "ddlCustomer", ("ddlCustomer", cust.ToString()));
        page = site.Post(page, "txProList", ("txProList", goods.ToString()));
        page = site.Post(page, "miSave", ("tbNum", "2"), ("tbPrice", "3"));
        Assert.Contains("订单保存成功", page.Html);
        string no = page["txOrderNo"];
        Assert.Equal(0, Convert.ToInt32(Site.Scalar($"select Status from tOrder where OrderNO='{no}'")));
        Assert.Equal(next + 1, Convert.ToInt32(Site.Scalar($"select SequenceNum from tOrder where OrderNO='{no}'")));
        // a draft leaves no deposit; deleting it removes the order and its lines
        int id = Convert.ToInt32(Site.Scalar($"select OrderID from tOrder where OrderNO='{no}'"));
        page = site.Post(site.Get($"/Order/OrderEdit.aspx?ID={id}"), "miDelete");
        Assert.Contains("订单已删除", page.Html);
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDetailOfOrder where OrderID={id}"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tOrder where OrderID={id}"));
    }

    [Fact]
    public void SalesBillIsFoundOpenedApprovedOutOfStockAndPrinted()
    {
        string n = Unique("销");
        int cust = Customer(n);
        int goods = Goods(n);
        int store = Store(n);
        Stock(goods, store, 10);
        int bill = Bill(n, cust, n, 0, "2026-03-05", (goods, 3, 20));
        var site = new Site();

        var list = site.Get("/Sell/BillofSellsearch.aspx");
        list = site.Post(list, "btnSearch", ("txBillOfSellNo", n));
        Assert.Contains(n, list.Html);
        Assert.Contains($"openBillOfSell({bill})", list.Html);
        Assert.Contains("../sell/billOfSellView.aspx?ID=", list.Html);

        var view = site.Get($"/sell/billOfSellView.aspx?ID={bill}");
        Assert.Contains(n, view.Html);
        Assert.Contains("未审核", view.Html);
        view = site.Post(view, "miCheck", ("ddlStoreHouse", store.ToString()));
        Assert.Contains("销售单审核成功", view.Html);
        Assert.Contains("已审核", view.Html);

        Assert.Equal(1, Convert.ToInt32(Site.Scalar($"select Status from tBillOfSell where BillOfSellID={bill}")));
        Assert.Equal("管理员", Site.Scalar($"select CheckMan from tBillOfSell where BillOfSellID={bill}"));
        Assert.Equal(60m, Convert.ToDecimal(Site.Scalar($"select CountAllMoney from tBillOfSell where BillOfSellID={bill}")));
        Assert.Equal(1, Convert.ToInt32(Site.Scalar($"select TakeOutBillID from tDetailOfSell where BillOfSellID={bill}")));

        var print = site.Get($"/BillPrint/BillOfSellPrint.aspx?id={bill}");
        Assert.Contains(n, print.Html);
        Assert.Contains("陆拾元整", print.Html);
    }

    [Fact]
    public void ApprovingABillMovesTheStockOfTheChosenStoreroomOnlyWhenThereIsEnough()
    {
        string n = Unique("库");
        int cust = Customer(n);
        int goods = Goods(n);
        int store = Store(n), other = Store(n + "2");
        Stock(goods, store, 10);
        Stock(goods, other, 50);
        var site = new Site();
        int bill = Bill(n + "-1", cust, n, 0, "2026-03-05", (goods, 4, 5));
        site.Post(site.Get($"/sell/billOfSellView.aspx?ID={bill}"), "miCheck", ("ddlStoreHouse", store.ToString()));
        Assert.Equal(6m, Convert.ToDecimal(Site.Scalar($"select CurStoreNums from tProductStoreNums where GoodsID={goods} and StoreHouseID={store}")));
        Assert.Equal(50m, Convert.ToDecimal(Site.Scalar($"select CurStoreNums from tProductStoreNums where GoodsID={goods} and StoreHouseID={other}")));
        Assert.Equal(56m, Convert.ToDecimal(Site.Scalar($"select CurStoreNums from tGoods where GoodsID={goods}")));

        // more than the storeroom holds: nothing is approved or moved
        int big = Bill(n + "-2", cust, n, 0, "2026-03-05", (goods, 7, 5));
        var view = site.Post(site.Get($"/sell/billOfSellView.aspx?ID={big}"), "miCheck", ("ddlStoreHouse", store.ToString()));
        Assert.Contains("销售单审核失败", view.Html);
        Assert.Equal(0, Convert.ToInt32(Site.Scalar($"select Status from tBillOfSell where BillOfSellID={big}")));
        Assert.Equal(6m, Convert.ToDecimal(Site.Scalar($"select CurStoreNums from tProductStoreNums where GoodsID={goods} and StoreHouseID={store}")));
        Assert.Equal(56m, Convert.ToDecimal(Site.Scalar($"select CurStoreNums from tGoods where GoodsID={goods}")));
    }

    [Fact]
    public void BillPickersOfferApprovedBillsNotYetInvoicedOrTakenOut()
    {
        string n = Unique("选");
        int cust = Customer(n);
        int goods = Goods(n);
        int open = Bill(n + "-1", cust, n, 1, "2026-03-05", (goods, 1, 10));
        int invoiced = Bill(n + "-2", cust, n, 1, "2026-03-05", (goods, 1, 10));
        int draft = Bill(n + "-3", cust, n, 0, "2026-03-05", (goods, 1, 10));
        int bought = Bill(n + "-4", cust, n, 1, "2026-03-05", (goods, 1, 10));
        Site.Exec($"update tBillOfSell set FPstatus=1 where BillOfSellID={invoiced}; update tBillOfSell set CGstatus=1 where BillOfSellID={bought}; update tDetailOfSell set TakeOutBillID=9 where BillOfSellID={invoiced}");
        var site = new Site();

        var fp = site.Post(site.Get("/Sell/SelectBillofSell.aspx"), "btnSearch", ("txBillOfSellNo", n));
        Assert.Contains($"window.returnValue='{open},'", fp.Html);
        Assert.DoesNotContain(n + "-2", fp.Html);
        Assert.DoesNotContain(n + "-3", fp.Html);
        Assert.Contains(n + "-4", fp.Html);

        var forBuy = site.Post(site.Get("/Sell/Selectbillofsell2.aspx?buy=1"), "btnSearch", ("txBillOfSellNo", n));
        Assert.Contains(n + "-1", forBuy.Html);
        Assert.DoesNotContain(n + "-2", forBuy.Html);   // its lines are taken out
        Assert.DoesNotContain(n + "-4", forBuy.Html);   // already purchased

        var detail = site.Post(site.Get("/Buy/ASCX/BillOfSellDetail.aspx"), "btnSearch", ("txBillOfSellNo", n));
        Assert.Contains($"window.returnValue='{open}'", detail.Html);
        Assert.DoesNotContain(n + "-3", detail.Html);
        Assert.Contains(n, Regex.Match(detail.Html, "DataGrid2.*?</table>", RegexOptions.Singleline).Value);
        Assert.Contains($"showBillDetail({open})", detail.Html);
    }

    [Fact]
    public void ReturnAgainstABillIsAppliedThenApprovedAndLowersWhatIsOwed()
    {
        string n = Unique("退");
        int cust = Customer(n);
        int goods = Goods(n);
        int bill = Bill(n, cust, n, 1, "2026-03-05", (goods, 5, 10));
        var site = new Site();
        var list = site.Post(site.Get("/Sell/billofsellback.aspx"), "btnSearch", ("txBillOfSellNo", n));
        Assert.Contains("无退货", list.Html);

        var view = site.Get($"/sell/billOfSellView.aspx?ID={bill}");
        // more than was sold is refused
        view = site.Post(view, "miApplyBack", ("tbCancelNums", "6"), ("tbCancelMoney", "60"), ("tbCancelReason", "坏"));
        Assert.Contains("退货申请保存失败", view.Html);
        Assert.Equal(0, Convert.ToInt32(Site.Scalar($"select CancelStatus from tBillOfSell where BillOfSellID={bill}")));

        view = site.Post(view, "miApplyBack", ("tbCancelNums", "2"), ("tbCancelMoney", "20"), ("tbCancelReason", "坏"));
        Assert.Contains("退货申请已保存", view.Html);
        Assert.Equal(1, Convert.ToInt32(Site.Scalar($"select CancelStatus from tBillOfSell where BillOfSellID={bill}")));
        Assert.Equal(0m, Convert.ToDecimal(Site.Scalar($"select CancelNums from tDetailOfSell where BillOfSellID={bill}")));

        view = site.Post(view, "miCheckBack");
        Assert.Contains("退货审核成功", view.Html);
        Assert.Equal(2, Convert.ToInt32(Site.Scalar($"select CancelStatus from tBillOfSell where BillOfSellID={bill}")));
        Assert.Equal(2m, Convert.ToDecimal(Site.Scalar($"select CancelNums from tDetailOfSell where BillOfSellID={bill}")));
        Assert.Equal(20m, Convert.ToDecimal(Site.Scalar($"select CancelMoney from tDetailOfSell where BillOfSellID={bill}")));
        Assert.Equal(30m, Convert.ToDecimal(Site.Scalar($"select CountAllMoney from tBillOfSell where BillOfSellID={bill}")));
        Assert.Equal(20m, Convert.ToDecimal(Site.Scalar($"select PayMoney from tSellPay where BillOfSellID={bill} and Type=1")));

        var print = site.Get($"/BillPrint/BillOfSellBackPrint.aspx?id={bill}");
        Assert.Contains(n, print.Html);
        Assert.Contains("坏", print.Html);
    }

    [Fact]
    public void CustomerReturnIsEnteredApprovedListedPickedAndPrinted()
    {
        string n = Unique("客退");
        int cust = Customer(n);
        int goods = Goods(n, 8);
        var site = new Site();
        var page = site.Get("/sellBack/SellBackEdit.aspx");
        string no = page["txSellBackNo"];
        Assert.StartsWith("XS", no);
        page = site.Post(page, "ddlCustomer", ("ddlCustomer", cust.ToString()));
        page = site.Post(page, "txProList", ("txProList", goods.ToString()));
        page = site.Post(page, "miSave", ("tbNum", "3"), ("tbPrice", "8"), ("tbMemo", "破损"));
        Assert.Contains("退货单保存成功", page.Html);
        int id = Convert.ToInt32(Site.Scalar($"select SellBackID from tSellBack where SellBackNO='{no}'"));
        Assert.Equal(24m, Convert.ToDecimal(Site.Scalar($"select AllMoney from tSellBack where SellBackID={id}")));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tSellPay where CustomerID={cust}"));

        var list = site.Post(site.Get("/SellBack/SellBackList.aspx"), "btnSearch", ("ddlStatus", "0"), ("txBillOfSellNo", no));
        Assert.Contains(no, list.Html);
        Assert.Contains($"showBillDetail({id})", list.Html);

        page = site.Post(site.Get($"/sellBack/SellBackEdit.aspx?ID={id}"), "miCheck", ("tbNum", "3"), ("tbPrice", "8"));
        Assert.Contains("退货单审核成功", page.Html);
        Assert.Equal(1, Convert.ToInt32(Site.Scalar($"select Status from tSellBack where SellBackID={id}")));
        Assert.Equal(3m, Convert.ToDecimal(Site.Scalar($"select CancelNums from tDetailOfSellBack where SellBackID={id}")));
        Assert.Equal("破损", Site.Scalar($"select CancelReason from tDetailOfSellBack where SellBackID={id}"));

        var picker = site.Get("/Ascx/SelectSellBack.aspx");
        Assert.Contains($"window.returnValue='{id}'", picker.Html);
        var print = site.Get($"/BillPrint/SellBackPrint.aspx?id={id}");
        Assert.Contains(no, print.Html);
        Assert.Contains(n, print.Html);
    }

    [Fact]
    public void ApprovedCustomerReturnIsARefundToTheCustomer()
    {
        string n = Unique("退款");
        int cust = Customer(n);
        int goods = Goods(n, 8);
        int bill = Bill(n, cust, n, 1, "2026-03-05", (goods, 10, 8));
        var site = new Site();
        var page = site.Get("/sellBack/SellBackEdit.aspx");
        page = site.Post(page, "ddlCustomer", ("ddlCustomer", cust.ToString()));
        page = site.Post(page, "txProList", ("txProList", goods.ToString()));
        page = site.Post(page, "miCheck", ("tbNum", "2"), ("tbPrice", "8"));
        Assert.Contains("退货单审核成功", page.Html);
        // what the customer owes: approved bills less receipts and refunds
        decimal owed = Convert.ToDecimal(Site.Scalar($"select (select sum(CountAllMoney) from tBillOfSell where CustomerID={cust} and Status=1) - coalesce((select sum(PayMoney) from tSellPay where CustomerID={cust}), 0)"));
        Assert.Equal(64m, owed);
        Assert.Equal(1, Convert.ToInt32(Site.Scalar($"select Type from tSellPay where CustomerID={cust}")));
        // an approved return is no longer editable
        Assert.DoesNotContain("name=\"miSave\"", page.Html);
    }

    [Fact]
    public void MenuOpensEveryOrderAndSalesPage()
    {
        var site = new Site();
        string menu = site.Get("/Main/menu.aspx").Html;
        foreach (var url in new[] { "../Order/OrderOfSellCheck.aspx", "../Order/OrderEdit.aspx", "../Order/OrderOfSellQuery.aspx", "../Order/OrderOfSellPrintList.aspx",
                                    "../Order/SelectBillOfOrder.aspx", "../Sell/BillofSellsearch.aspx", "../Sell/billofsellback.aspx", "../SellBack/SellBackList.aspx",
                                    "../sellBack/SellBackEdit.aspx", "../Sell/SelectBillofSell.aspx", "../Sell/Selectbillofsell2.aspx", "../Buy/ASCX/BillOfSellDetail.aspx",
                                    "../Ascx/SelectSellBack.aspx" })
        {
            Assert.Contains(url, menu);
            var page = site.Get("/Main/" + url);
            Assert.True(page.Status == 200 && !page.Html.Contains("Exception") && !page.Html.Contains("你没有操作权限"), url);
        }
    }

    [Fact]
    public void RightsDecideWhoMayApproveOrdersBillsAndReturns()
    {
        string n = Unique("权限");
        int emp = Convert.ToInt32(Site.Scalar($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Account, Type, EnabledFlag) values (1, 1, '{n}', '{n}', '{n}', 1, 1) returning EmpID"));
        Site.Exec($"insert into tRight (ObjType, ObjID, ModelID, Operator, Range) values ('W', '{emp}', 15001, 'Q', ''), ('W', '{emp}', 16001, 'Q', '')");
        int cust = Customer(n);
        int goods = Goods(n);
        int bill = Bill(n, cust, n, 0, "2026-03-05", (goods, 1, 10));
        var clerk = new Site(emp);

        var order = clerk.Get("/Order/OrderEdit.aspx");
        Assert.DoesNotContain("name=\"miSave\"", order.Html);
        Assert.DoesNotContain("name=\"miCheck\"", order.Html);
        var view = clerk.Get($"/sell/billOfSellView.aspx?ID={bill}");
        Assert.Contains(n, view.Html);
        Assert.DoesNotContain("name=\"miCheck\"", view.Html);
        // no right on customer returns at all
        Assert.Contains("你没有操作权限", clerk.Get("/sellBack/SellBackEdit.aspx").Html);
        Assert.Equal(0, Convert.ToInt32(Site.Scalar($"select Status from tBillOfSell where BillOfSellID={bill}")));
    }

    [Fact]
    public void PickerPagesThroughLongLists()
    {
        string n = Unique("页");
        int cust = Customer(n);
        Site.Exec($"insert into tBillOfSell (BillNO, SequenceNum, CompID, CustomerID, CustomerName, AreaID, SellDate, MakeBillDate, Status, CGstatus) select '{n}-' || lpad(i::text, 2, '0'), 0, 1, {cust}, '{n}', 0, '2026-03-05', '2026-03-05', 1, 0 from generate_series(1, 17) i");
        Site.Exec($"insert into tDetailOfSell (BillOfSellID, ProcID, Nums) select BillOfSellID, 0, 1 from tBillOfSell where BillNO like '{n}-%'");
        var site = new Site();
        var page = site.Post(site.Get("/Sell/Selectbillofsell2.aspx?buy=1"), "btnSearch", ("txBillOfSellNo", n));
        int first = Regex.Matches(page.Html, ">" + n + "-").Count;
        page = site.PostBack(page, "Pager", "2");
        int second = Regex.Matches(page.Html, ">" + n + "-").Count;
        Assert.Equal(15, first);
        Assert.Equal(2, second);
    }

    [Fact]
    public void ApprovingABillMadeFromAnOrderTakesTheOrderOffTheOpenList()
    {
        string n = Unique("订转销");
        int cust = Customer(n);
        int goods = Goods(n);
        int store = Store(n);
        Stock(goods, store, 5);
        int order = Order(n, cust, 1, 0);
        int bill = Bill(n + "-B", cust, n, 0, "2026-03-05", (goods, 1, 10));
        Site.Exec($"update tBillOfSell set OrderID={order} where BillOfSellID={bill}; insert into tBillOfTakeout (BillNO) values ('{n}-T')");   // other take-out bills don't matter
        var site = new Site();
        Assert.Contains($"window.returnValue='{order}'", site.Post(site.Get("/Order/SelectBillOfOrder.aspx"), "btnSearch", ("txBillOfSellNo", n)).Html);

        int order2 = Order(n + "-2", cust, 1, 0);   // a bill asking for more than the stock is refused, and its order stays open
        int big = Bill(n + "-C", cust, n, 0, "2026-03-05", (goods, 9, 10));
        Site.Exec($"update tBillOfSell set OrderID={order2} where BillOfSellID={big}");
        Assert.Contains("销售单审核失败", site.Post(site.Get($"/sell/billOfSellView.aspx?ID={big}"), "miCheck", ("ddlStoreHouse", store.ToString())).Html);
        Assert.Equal(0, Convert.ToInt32(Site.Scalar($"select Processed from tOrder where OrderID={order2}")));

        var view = site.Post(site.Get($"/sell/billOfSellView.aspx?ID={bill}"), "miCheck", ("ddlStoreHouse", store.ToString()));
        Assert.Contains("销售单审核成功", view.Html);
        Assert.Contains(n, view.Html);   // the order number on the bill
        Assert.Equal(1, Convert.ToInt32(Site.Scalar($"select Processed from tOrder where OrderID={order}")));
        Assert.DoesNotContain($"window.returnValue='{order}'", site.Post(site.Get("/Order/SelectBillOfOrder.aspx"), "btnSearch", ("txBillOfSellNo", n)).Html);
    }



}
