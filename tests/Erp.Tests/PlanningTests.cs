using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Production planning: master plans, production requests and their release, work steps, craft routes,
/// bills of material, purchase requests.</summary>
public class PlanningTests
{
    // unique per run, so that a kept stack can run the tests again
    static readonly string U = (DateTime.Now.Ticks % 100000000).ToString();

    static int Int(object o) => Convert.ToInt32(o);
    static decimal Dec(object o) => Convert.ToDecimal(o);

    static int Goods(string code, int type, decimal price, decimal stock = 0) =>
        Int(Site.Scalar($"insert into tGoods (GoodsCode, GoodsName, Model, Spec, UnitName, Price, GoodsType, CurStoreNums) " +
                        $"values ('{code}{U}', '名{code}', 'M', 'S', '个', {price}, {type}, {stock}) returning GoodsID"));

    /// <summary>The form name of a grid row's control: the row whose hidden key cell holds <paramref name="key"/> is not
    /// visible, so rows are told apart by order (0 = first data row).</summary>
    static string Row(Page p, string id, int row = 0) =>
        p.Fields.Keys.Where(n => n.EndsWith("$" + id)).ElementAt(row);

    // ---- 1. master production plan ----

    [Fact]
    public void MasterPlanIsEnteredSavedAndApproved()
    {
        var site = new Site();
        int g = Goods("MP", 2, 12.5m);
        var page = site.Get("/Produce/PdMainPlanEdit.aspx");
        string no = page["txSheetNo"];
        Assert.StartsWith("SCJH", no);
        page = site.Post(page, "btnAddDetail", ("txTemp", g.ToString()));
        Assert.Contains("MP" + U, page.Html);
        page = site.Post(page, "btnSave", ("ddPlanType", "2"), ("txPlanDate", "2024-05"), ("txPNO", "MPP" + U),
            (Row(page, "txNumber"), "4"), (Row(page, "txMoneys"), "50"), ("txTotalMoney", "50"));
        Assert.Contains("数据保存成功", page.Html);
        int id = Int(Site.Scalar($"select SheetID from tProductMainPlan where SheetNo = '{no}'"));
        Assert.Equal(2, Int(Site.Scalar($"select PlanType from tProductMainPlan where SheetID = {id}")));
        Assert.Equal(4m, Dec(Site.Scalar($"select pNumber from tProductMainPlanDetail where SheetID = {id}")));

        // edit: the line's amount is price x planned quantity; then approve
        page = site.Get($"/Produce/PdMainPlanEdit.aspx?SheetID={id}");
        page = site.Post(page, "btnSave", (Row(page, "txNumber"), "6"));
        Assert.Equal(75m, Dec(Site.Scalar($"select Moneys from tProductMainPlanDetail where SheetID = {id}")));
        page = site.Post(site.Get($"/Produce/PdMainPlanEdit.aspx?SheetID={id}"), "btnCheck");
        Assert.Contains("审核成功", page.Html);
        Assert.Equal(1, Int(Site.Scalar($"select Status from tProductMainPlan where SheetID = {id}")));
        page = site.Get($"/Produce/PdMainPlanEdit.aspx?SheetID={id}");
        Assert.DoesNotContain("btnSave", page.Html);
        Assert.Contains("管理员", page["txCheckMan"]);

        // the list finds it; its print shows it
        var list = site.Get("/Produce/PdMainPlanView.aspx");
        list = site.Post(list, "btnSerch", ("txPlanNo", no));
        Assert.Contains("月计划", list.Html);
        Assert.Contains("已审核", list.Html);
        Assert.Contains("MPP" + U, site.Get("/Produce/PdMainPlanViewPrint.aspx").Html);
        Assert.Contains("MP" + U, site.Get($"/Produce/PdMainPlanEditPrint.aspx?SheetID={id}").Html);
    }

    // ---- 2. production request ----

    /// <summary>A new production request with one product, saved through the page; returns its SheetID.</summary>
    /// <param name="numberSavedAgain">a quantity saved again from the same window after the first save</param>
    static int NewRequest(Site site, int goods, string number, string money, string numberSavedAgain = null)
    {
        var page = site.Get("/Produce/PdPlanEdit.aspx");
        string no = page["txSheetNo"];
        Assert.StartsWith("SCQQ", no);
        Assert.Equal(no, page["txPNO"]);                   // the batch defaults to the sheet's number
        page = site.Post(page, "btnAddDetail", ("txTemp", goods.ToString()));
        page = site.Post(page, "btnSave", ("txDeptID", "1"), ("txDeptName", "总经理室"), ("txStartTime", "2024-03-01"),
            ("txEndTime", "2024-03-20"), ("txMemo", "请求" + U), (Row(page, "txNumber"), number), (Row(page, "txMoneys"), money));
        Assert.Contains("数据保存成功", page.Html);
        if (numberSavedAgain != null) site.Post(page, "btnSave", (Row(page, "txNumber"), numberSavedAgain));
        return Int(Site.Scalar($"select SheetID from tProductPlan where SheetNo = '{no}'"));
    }

    [Fact]
    public void ProductionRequestIsSavedApprovedAndReleased()
    {
        var site = new Site();
        int g = Goods("RQ", 2, 20m);
        int id = NewRequest(site, g, "10", "200");
        int detail = Int(Site.Scalar($"select DetailID from tProductPlanDetail where SheetID = {id}"));
        Assert.Equal(10m, Dec(Site.Scalar($"select NoNums from tProductPlanDetail where DetailID = {detail}")));

        // approve: the price stays, the release column appears
        var page = site.Post(site.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}"), "btnCheck");
        Assert.Contains("数据审核成功", page.Html);
        Assert.Equal(1, Int(Site.Scalar($"select Status from tProductPlan where SheetID = {id}")));
        Assert.Equal(20m, Dec(Site.Scalar($"select Price from tProductPlanDetail where DetailID = {detail}")));

        // release 4 of 10: a send-worker sheet with that line and quantity
        page = site.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}");
        Assert.Contains("btnCreateWork", page.Html);
        page = site.Post(page, "btnCreateWork", ("chkID", detail.ToString()), (Row(page, "txIsNums"), "4"));
        Assert.Contains("派工单已生成成功", page.Html);
        int sw = Int(Site.Scalar($"select SheetID from tSendWorker where PlanID = {id}"));
        Assert.StartsWith("PGD", (string)Site.Scalar($"select SheetNo from tSendWorker where SheetID = {sw}"));
        Assert.Equal(0, Int(Site.Scalar($"select Status from tSendWorker where SheetID = {sw}")));
        Assert.Equal(4m, Dec(Site.Scalar($"select Number from tSendWorkerDetail where SheetID = {sw} and ProductID = {g}")));
        Assert.Equal(80m, Dec(Site.Scalar($"select Moneys from tSendWorkerDetail where SheetID = {sw}")));
        Assert.Equal("4.0000|6.0000|0", (string)Site.Scalar($"select IsNums || '|' || NoNums || '|' || status from tProductPlanDetail where DetailID = {detail}"));

        // more than is left is refused; the rest releases the line, and the release and un-approve buttons go
        page = site.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}");
        page = site.Post(page, "btnCreateWork", ("chkID", detail.ToString()), (Row(page, "txIsNums"), "7"));
        Assert.Contains("已下达数量已超过未下达数量", page.Html);
        page = site.Post(site.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}"), "btnCreateWork", ("chkID", detail.ToString()), (Row(page, "txIsNums"), "6"));
        Assert.Equal(2, Int(Site.Scalar($"select count(*) from tSendWorker where PlanID = {id}")));
        Assert.Equal(1, Int(Site.Scalar($"select status from tProductPlanDetail where DetailID = {detail}")));
        page = site.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}");
        Assert.Contains("已下达", page.Html);
        Assert.DoesNotContain("btnCreateWork", page.Html);
        Assert.DoesNotContain("btnUnCheck", page.Html);

        // the list and its print
        var list = site.Post(site.Get("/Produce/PdPlanView.aspx"), "btnSerch", ("txPlanNo", (string)Site.Scalar($"select SheetNo from tProductPlan where SheetID = {id}")));
        Assert.Contains("已审核", list.Html);
        Assert.Contains("请求" + U, site.Get("/Produce/PdPlanViewPrint.aspx").Html);
        var print = site.Get($"/Produce/PdPlanEditPrint.aspx?SheetID={id}");
        Assert.Contains("RQ" + U, print.Html);
        Assert.Equal("管理员", print["txWritePerson"]);   // 制单人

        // saved again from the same window, the change reaches the new sheet's own line
        int again = NewRequest(site, g, "10", "200", numberSavedAgain: "12");
        Assert.Equal(12m, Dec(Site.Scalar($"select Number from tProductPlanDetail where SheetID = {again}")));
    }

    [Fact]
    public void RequestFromSalesOrdersTakesTheirLinesAndMovesTheOrders()
    {
        var site = new Site();
        int g = Goods("SO", 2, 30m);
        int cust = Int(Site.Scalar($"insert into tCustomer (ShortName) values ('客户{U}') returning CustomerID"));
        int order = Int(Site.Scalar($"insert into tOrder (OrderNO, CustomerID, CustomerName, Status) values ('SO{U}', {cust}, '客户{U}', 1) returning OrderID"));
        Site.Exec($"insert into tDetailOfOrder (OrderID, ProcID, GoodsCode, GoodsName, UnitName, Price, Nums, FactMoney) values ({order}, {g}, 'SO{U}', '名SO', '个', 30, 5, 150)");
        Assert.Contains("SO" + U, site.Get("/Aspx/SelectSale.aspx?IsSingle=1").Html);

        var page = site.Get("/Produce/PdPlanEdit.aspx");
        string no = page["txSheetNo"];
        page = site.Post(page, "btnOrderSelect", ("txOrderID", order.ToString()));
        Assert.Contains("SO" + U, page.Html);
        Assert.Equal("150", page["txToMoney"]);
        page = site.Post(page, "btnSave", ("txDeptID", "1"), ("txStartTime", "2024-04-01"), ("txEndTime", "2024-04-09"));
        int id = Int(Site.Scalar($"select SheetID from tProductPlan where SheetNo = '{no}'"));
        Assert.Equal(order.ToString(), (string)Site.Scalar($"select OrderIDs from tProductPlan where SheetID = {id}"));
        Assert.Equal("5.0000|150.0000", (string)Site.Scalar($"select Number || '|' || Moneys from tProductPlanDetail where SheetID = {id}"));

        // approving marks the order planned (6); releasing marks it in production (4)
        site.Post(site.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}"), "btnCheck");
        Assert.Equal(6, Int(Site.Scalar($"select Status from tOrder where OrderID = {order}")));
        page = site.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}");
        Assert.Contains("SO" + U, page.Html.Substring(page.Html.IndexOf("ddlOrderNo")));
        int detail = Int(Site.Scalar($"select DetailID from tProductPlanDetail where SheetID = {id}"));
        site.Post(page, "btnCreateWork", ("chkID", detail.ToString()), (Row(page, "txIsNums"), "5"));
        Assert.Equal(4, Int(Site.Scalar($"select Status from tOrder where OrderID = {order}")));
    }

    [Fact]
    public void MaterialNeedsAreTheBillOfMaterialTimesThePlannedQuantity()
    {
        var site = new Site();
        int p = Goods("MN", 2, 50m), m = Goods("MNM", 0, 3m, 5), a = Goods("MNA", 3, 1m, 100), q = Goods("MNQ", 2, 9m);
        int ins = Int(Site.Scalar($"insert into tProductInstall (SheetNo, ProductID, ProductNo, ProductName, Number) values ('PLDMN{U}', {p}, 'MN{U}', '名MN', 1) returning InsID"));
        Site.Exec($"insert into tProductInstallDetail (InsID, ProductID, sourceNo, sourceName, Number, GoodsType) values ({ins}, {m}, 'MNM{U}', '名MNM', 2, 0), ({ins}, {a}, 'MNA{U}', '名MNA', 1, 3)");
        int id = NewRequest(site, p, "10", "500");
        Site.Exec($"insert into tProductPlanDetail (SheetID, ProID, ProductNo, ProductName, Number, NoNums) values ({id}, {q}, 'MNQ{U}', '名MNQ', 1, 1)");

        var page = site.Get($"/Produce/PdPlanStat.aspx?SheetID={id}");
        var rows = Regex.Matches(page.Html, @"<tr[^>]*>\s*<td>(\w+)</td>(.*?)</tr>", RegexOptions.Singleline)
            .ToDictionary(r => r.Groups[1].Value, r => Regex.Replace(r.Groups[2].Value, "(<[^>]+>)+", "|"));
        Assert.Contains("|20.0000|5.0000|", rows["MNM" + U]);                 // 2 per product x 10, 5 in stock
        Assert.Contains("库存不足", rows["MNM" + U]);
        Assert.Contains("|10.0000|100.0000|", rows["MNA" + U]);
        Assert.DoesNotContain("库存不足", rows["MNA" + U]);
        Assert.Contains("此物料未配置", rows["MNQ" + U]);                      // a product without a bill of material

        // 请购: a purchase bill for the shortfall only
        string buyNo = page["txSheetNo"];
        page = site.Post(page, "btnBuyApply", ("txBuyMan", "采购员" + U));
        int bill = Int(Site.Scalar($"select BillOfBuyID from tBillOfBuy where BillNO = '{buyNo}'"));
        Assert.Equal("采购员" + U, (string)Site.Scalar($"select ApplyPerson from tBillOfBuy where BillOfBuyID = {bill}"));
        Assert.Equal($"{m}|15.0000|45.0000", (string)Site.Scalar($"select string_agg(GoodsID || '|' || Nums || '|' || FactMoney, ';') from tDetailOfBuy where BillOfBuyID = {bill}"));
        Assert.Contains("BillOfBuy.aspx", page.Html);
    }

    // ---- 3. work steps ----

    static int WorkStep(Site site, string name, string eqId = "", string eqName = "")
    {
        var page = site.Get("/Produce/PdWorkPrefaceEdit.aspx");
        Assert.StartsWith("GX", page["txPrefaceNO"]);
        page = site.Post(page, "SaveImageButton", ("txPrefaceNO", name + U), ("txPrefaceName", "名" + name + U), ("txWCenter", "一车间"),
            ("txJTime", "30"), ("txEqID", eqId), ("txEqName", eqName));
        Assert.Contains("保存成功", page.Html);
        return Int(Site.Scalar($"select WorkID from tWorkPreface where WorkNo = '{name}{U}'"));
    }

    [Fact]
    public void WorkStepsAreDefinedWithTheirEquipmentEditedAndDeleted()
    {
        var site = new Site();
        int eq = Int(Site.Scalar($"insert into tEquipmentsDoc (EqNo, EqName, Status) values ('EQ{U}', '车床{U}', 1) returning EqID"));
        Assert.Contains("车床" + U, site.Get("/Aspx/SelectEquipmentsDoc.aspx?IsSingle=0").Html);
        int w = WorkStep(site, "WS", eq.ToString(), "车床" + U);
        Assert.Equal($"{eq}|车床{U}|30", (string)Site.Scalar($"select EqID || '|' || EqName || '|' || ProcessTime from tWorkPreface where WorkID = {w}"));

        var page = site.Get($"/Produce/PdWorkPrefaceEdit.aspx?num={w}");
        Assert.Equal("车床" + U, page["txEqName"]);
        site.Post(page, "SaveImageButton", ("txJTime", "45"));
        Assert.Equal("45", (string)Site.Scalar($"select ProcessTime from tWorkPreface where WorkID = {w}"));

        var list = site.Post(site.Get("/Produce/PdWorkPreface.aspx"), "SearchImageButton", ("txPrefaceNO", "WS" + U));
        Assert.Contains("名WS" + U, list.Html);
        Assert.Contains("名WS" + U, site.Post(site.Get("/Produce/SelectWorkPreface.aspx"), "SearchImageButton", ("txPrefaceNO", "WS" + U)).Html);
        site.Post(list, "DelImageButton", ("txTemp", w.ToString()));
        Assert.Equal(0, Int(Site.Scalar($"select count(*) from tWorkPreface where WorkID = {w}")));
    }

    // ---- 4. craft routes ----

    [Fact]
    public void CraftRouteTakesStepsWithFeesAndAProductTakesOneRoute()
    {
        var site = new Site();
        int p = Goods("CR", 2, 80m);
        int w1 = WorkStep(site, "CRA"), w2 = WorkStep(site, "CRB"), w3 = WorkStep(site, "CRC");
        Site.Exec($"update tWorkPreface set WorkName = '名CR''A{U}' where WorkID = {w1}");   // a step name with an apostrophe
        var page = site.Get("/Produce/PdCrafRouteEdit.aspx");
        string no = page["txNO"];
        Assert.StartsWith("GYLX", no);
        var product = new[] { ("txProductID", p.ToString()), ("txProNo", "CR" + U), ("txPName", "名CR"), ("txUnit", "个") };
        page = site.Post(page, "btnSelectPName", product);
        Assert.DoesNotContain("已配置了工艺路线", page.Html);
        page = site.Post(page, "btnAddDetail", ("txTemp", $"{w1},{w2}"));
        Assert.Contains("名CRB" + U, page.Html);
        page = site.Post(page, "btnSave", ("txWName", "路线" + U), ("txToFee", "5.5"), (Row(page, "txPFee", 0), "2"), (Row(page, "txPFee", 1), "3.5"));
        Assert.Contains("数据保存成功", page.Html);
        int id = Int(Site.Scalar($"select CrafID from tCrafRoute where CrafNo = '{no}'"));
        Assert.Equal("2.0000,3.5000", (string)Site.Scalar($"select string_agg(ProductFee::text, ',' order by ProductFee) from tCrafRouteDetail where CrafID = {id}"));
        Assert.Equal(1, Int(Site.Scalar($"select count(*) from tCrafRouteDetail where CrafID = {id} and WorkName = '名CR''A{U}'")));

        // a step added later through sp_AddCrafRoute; the route's fee is the sum of its steps' fees
        page = site.Get($"/Produce/PdCrafRouteEdit.aspx?SheetID={id}");
        page = site.Post(page, "btnAddDetail", ("txTemp", w3.ToString()));
        Assert.Equal(w3, Int(Site.Scalar($"select WorkID from tCrafRouteDetail where CrafID = {id} and WorkName = '名CRC{U}'")));
        page = site.Post(page, "btnSave", (Row(page, "txPFee", 2), "4"), ("txToFee", "9.5"));   // the page's script keeps the total
        Assert.Equal("9.5", page["txToFee"]);                                                      // the saved steps' sum
        Assert.Equal(9.5m, Dec(Site.Scalar($"select ToFee from tCrafRoute where CrafID = {id}")));

        // the product already has its route
        page = site.Post(site.Get("/Produce/PdCrafRouteEdit.aspx"), "btnSelectPName", product);
        Assert.Contains("此产品已配置了工艺路线", page.Html);

        var list = site.Post(site.Get("/Produce/PdCrafRouteView.aspx"), "btnSerch", ("txProductNo", "CR" + U));
        Assert.Contains("路线" + U, list.Html);
        Assert.Contains("路线" + U, site.Get("/Produce/PdCrafRouteViewPrint.aspx").Html);
        Assert.DoesNotContain("路线" + U, site.Post(list, "btnSerch", ("txNO", "无" + U)).Html);   // every field filled applies
        Assert.Contains("名CRC" + U, site.Get($"/Produce/PdCrafRouteEditPrint.aspx?SheetID={id}").Html);
        site.Post(list, "btnDel", ("inputTemp", id.ToString()));
        Assert.Equal(0, Int(Site.Scalar($"select count(*) from tCrafRouteDetail where CrafID = {id}")));
    }

    // ---- 5. bills of material ----

    [Fact]
    public void BillOfMaterialHoldsMaterialsAndPartsAndAProductTakesOne()
    {
        var site = new Site();
        int p = Goods("BM", 2, 60m), m = Goods("BMM", 0, 2m), a = Goods("BMA", 3, 1m), m2 = Goods("BMN", 1, 4m);
        var page = site.Get("/Produce/ProductInstallEdit.aspx");
        string no = page["txSheetNo"];
        Assert.StartsWith("PLD", no);
        var product = new[] { ("txProductID", p.ToString()), ("txProductNo", "BM" + U), ("txProductName", "名BM"), ("txUnit", "个") };
        page = site.Post(page, "btnSelect", product);
        page = site.Post(page, "btAddSource", ("txTemp", m.ToString()));
        page = site.Post(page, "btAddPack", ("txTemp", a.ToString()));
        page = site.Post(page, "tbSave", ("txMemo", "配料" + U), (Row(page, "txNumberEdit"), "2.5"), (Row(page, "txNumberPack"), "4"));
        Assert.Contains("数据保存成功", page.Html);
        int ins = Int(Site.Scalar($"select InsID from tProductInstall where SheetNo = '{no}'"));
        Assert.Equal($"{m}:2.5000:0;{a}:4.0000:3", (string)Site.Scalar($"select string_agg(ProductID || ':' || Number || ':' || GoodsType, ';' order by GoodsType) from tProductInstallDetail where InsID = {ins}"));

        // edit: another material, new quantities
        page = site.Get($"/Produce/ProductInstallEdit.aspx?InsID={ins}");
        page = site.Post(page, "btAddSource", ("txTemp", m2.ToString()));
        page = site.Post(page, "tbSave", (Row(page, "txNumberEdit", 0), "3"), (Row(page, "txNumberEdit", 1), "1"));
        Assert.Equal("0:3.0000;1:1.0000;3:4.0000", (string)Site.Scalar($"select string_agg(GoodsType || ':' || Number, ';' order by GoodsType) from tProductInstallDetail where InsID = {ins}"));

        // one bill of material per product
        page = site.Post(site.Get("/Produce/ProductInstallEdit.aspx"), "btnSelect", product);
        Assert.Contains("此产品已配置了", page.Html);
        Assert.Equal("", page["txProductNo"]);

        var list = site.Post(site.Get("/Produce/ProductInstallView.aspx"), "tbSerch", ("productNotb", "BM" + U));
        Assert.Contains(no, list.Html);
        Assert.Contains(no, site.Get("/Produce/ProductInstallViewPrint.aspx").Html);
        Assert.Contains("名BMN", site.Get($"/Produce/ProductInstallEditPrint.aspx?SheetID={ins}").Html);
    }

    // ---- 6. purchase requests ----

    [Fact]
    public void PurchaseRequestIsEnteredApprovedAndThenKept()
    {
        var site = new Site();
        int g = Goods("PR", 0, 6m, 2);
        int sup = Int(Site.Scalar($"insert into tCustomer (ShortName, Type) values ('供应商{U}', 0) returning CustomerID"));
        var page = site.Get("/Produce/BuyApplyEdit.aspx");
        string no = page["txSheetNo"];
        Assert.StartsWith("CG", no);
        page = site.Post(page, "btAddSource", ("txTemp", g.ToString()));
        page = site.Post(page, "btnSave", ("ddlDept", "1"), ("txApplyMan", "申请人" + U), ("txReason", "缺料"),
            ("txToMoney", "60"), (Row(page, "txUseNumber"), "8"), (Row(page, "txNumberEdit"), "10"), (Row(page, "txMoneys"), "60"));
        Assert.Contains("数据保存成功", page.Html);                       // no supplier yet
        int id = Int(Site.Scalar($"select SheetID from tBuyApply where SheetNo = '{no}'"));
        Assert.Equal("1|60.0000", (string)Site.Scalar($"select DeptID || '|' || TotalMoney from tBuyApply where SheetID = {id} and SupplierID is null"));
        Assert.Equal("8.0000|10.0000|2.0000", (string)Site.Scalar($"select UseNumber || '|' || Number || '|' || CurStoreNums from tBuyApplyDetail where SheetID = {id}"));

        // edit: the supplier; the amount is price x purchase quantity (not the requested one); the total is the lines' sum
        page = site.Get($"/Produce/BuyApplyEdit.aspx?SheetID={id}");
        page = site.Post(page, "btnSave", ("txSupplierID", sup.ToString()), ("txSupplierName", "供应商" + U), (Row(page, "txPrice"), "7"), (Row(page, "txNumberEdit"), "12"));
        Assert.Equal($"84.0000|84.0000|{sup}", (string)Site.Scalar($"select d.Moneys || '|' || a.TotalMoney || '|' || a.SupplierID from tBuyApplyDetail d join tBuyApply a on a.SheetID = d.SheetID where d.SheetID = {id}"));

        // approve; an approved request is read-only and is not deleted
        page = site.Post(site.Get($"/Produce/BuyApplyEdit.aspx?SheetID={id}"), "btnCheck");
        Assert.Contains("审核成功", page.Html);
        Assert.Equal(1, Int(Site.Scalar($"select Status from tBuyApply where SheetID = {id}")));
        Assert.DoesNotContain("btnSave", site.Get($"/Produce/BuyApplyEdit.aspx?SheetID={id}").Html);
        var list = site.Post(site.Get("/Produce/BuyApplyView.aspx"), "tbSerch", ("txSheetNo", no));
        Assert.Contains("已审核", list.Html);
        list = site.Post(list, "btnDel", ("InputTemp", id.ToString()));
        Assert.Equal(1, Int(Site.Scalar($"select count(*) from tBuyApply where SheetID = {id}")));
        Assert.Contains("申请人" + U, site.Get("/Produce/BuyApplyViewPrint.aspx").Html);
        Assert.Contains("PR" + U, site.Get($"/Produce/BuyApplyEditPrint.aspx?SheetID={id}").Html);
        Assert.Contains(no, site.Get("/Aspx/SelectBuyApply.aspx?IsSingle=1").Html);
        // the request lines picker hands a line on whole, though its model holds an inch mark
        Site.Exec($"update tBuyApplyDetail set Model = '1/2\"' where SheetID = {id}");
        Assert.Contains("|1/2\\x22|", site.Post(site.Get("/Aspx/SelectBuyApplyDetail.aspx"), "__none", ("txID", id.ToString())).Html);
    }

    [Fact]
    public void PlanningPagesOpenFromTheMenuAndFollowTheRights()
    {
        var menu = new Site().Get("/Main/menu.aspx").Html;
        foreach (var url in new[] { "PdMainPlanView", "PdPlanView", "PdWorkPreface", "PdCrafRouteView", "ProductInstallView", "BuyApplyView", "PdCostOfProductView" })
            Assert.Contains($"../Produce/{url}.aspx", menu);

        // today's desk lists the requests made today
        var site = new Site();
        int id = NewRequest(site, Goods("DK", 2, 1m), "1", "1");
        Assert.Contains((string)Site.Scalar($"select SheetNo from tProductPlan where SheetID = {id}"), site.Get("/Erpdesk.aspx").Html);

        // a worker with no right on the production modules: buttons refuse, saving is hidden
        int emp = Int(Site.Scalar($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Account, Type, EnabledFlag, cEmpID) values (1, 1, 'N{U}', '无权{U}', 'n{U}', 1, 1, 1) returning EmpID"));
        var clerk = new Site(emp);
        var list = clerk.Get("/Produce/PdPlanView.aspx");
        Assert.Matches("id=\"btnAdd\"[^>]*对不起！您没有权限", list.Html);
        Assert.DoesNotContain("btnSave", clerk.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}").Html);
        Assert.DoesNotContain("btnSave", clerk.Get("/Produce/PdMainPlanEdit.aspx").Html);
    }

    [Fact]
    public void UnapprovingReopensARequestAndApprovedOnesCannotBeDeleted()
    {
        var site = new Site();
        int id = NewRequest(site, Goods("UC", 2, 5m), "3", "15");
        site.Post(site.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}"), "btnCheck");
        var page = site.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}");
        Assert.DoesNotContain("btnSave", page.Html);
        Assert.Contains("readonly", page.Html.Substring(page.Html.IndexOf("id=\"txPNO\"") - 80, 160).ToLower());

        // an approved request is not deleted from the list
        var list = site.Get("/Produce/PdPlanView.aspx");
        list = site.Post(list, "btnDel", ("inputTemp", id.ToString()));
        Assert.Contains("此单据已审核，不能删除", list.Html);
        Assert.Equal(1, Int(Site.Scalar($"select count(*) from tProductPlan where SheetID = {id}")));

        // un-approve: editable again, and then it can be deleted with its lines
        page = site.Post(page, "btnUnCheck");
        Assert.Contains("反审核成功", page.Html);
        Assert.Equal(0, Int(Site.Scalar($"select Status from tProductPlan where SheetID = {id}")));
        Assert.Contains("btnSave", site.Get($"/Produce/PdPlanEdit.aspx?SheetID={id}").Html);
        site.Post(site.Get("/Produce/PdPlanView.aspx"), "btnDel", ("inputTemp", id.ToString()));
        Assert.Equal(0, Int(Site.Scalar($"select count(*) from tProductPlanDetail where SheetID = {id}")));
        Assert.Equal(0, Int(Site.Scalar($"select count(*) from tProductPlan where SheetID = {id}")));
    }
}
