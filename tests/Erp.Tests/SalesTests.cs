using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Sales (issue 9): orders, sales bills, customer returns, their pickers and prints.</summary>
public class SalesTests
{
    // Prerequisites of other modules (customers, goods, stock), named uniquely per test.
    internal static int Customer(string name, int type = 1, int? areaId = null, int custType = 0) =>
        Convert.ToInt32(Site.Scalar($"insert into tCustomer (CustNO, ShortName, FullName, Type, CustType, AreaID, LinkMan, Tel1, DeptID, EmpID) values ('{name}', '{name}', '{name}', {type}, {custType}, {(areaId?.ToString() ?? "null")}, '联系人', '0755-1', 1, null) returning CustomerID"));

    internal static int Goods(string name, decimal price = 10, int? classId = null) =>
        Convert.ToInt32(Site.Scalar($"insert into tGoods (GoodsCode, GoodsName, GoodsType, GoodsTypeID, UnitName, Spec, Price, BuyPrice) values ('{name}', '{name}', 2, {(classId?.ToString() ?? "null")}, '台', 'S1', {price}, 5) returning GoodsID"));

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
        int id = Convert.ToInt32(Site.Scalar($"insert into tBillOfSell (BillNO, SequenceNum, CompID, CustomerID, CustomerName, AreaID, SellDate, MakeBillDate, SellerID, DeptID, GatheringTypeID, TransTypeID, WriteMan, Status, AllMoney, FactAllMoney, CountAllMoney, InvoiceType) values ('{no}', 0, 1, {customer}, '{customerName}', (select AreaID from tCustomer where CustomerID={customer}), '{sellDate}', '{sellDate}', (select coalesce(EmpID, 0) from tCustomer where CustomerID={customer}), 1, 0, 0, '管理员', {status}, {total}, {total}, {total}, 0) returning BillOfSellID"));
        foreach (var l in lines)
            Site.Exec($"insert into tDetailOfSell (BillOfSellID, ProcID, GoodsCode, GoodsName, Spec, UnitName, procType, Nums, Price, SubMoney, Rate, FactMoney, SellDate, BuyPrice) select {id}, GoodsID, GoodsCode, GoodsName, Spec, UnitName, 0, {l.nums}, {l.price}, {l.nums * l.price}, 100, {l.nums * l.price}, '{sellDate}', BuyPrice from tGoods where GoodsID = {l.goods}");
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
}
