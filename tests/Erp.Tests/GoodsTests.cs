using Xunit;

namespace Erp.Tests;

/// <summary>Goods and storeroom: the product picker, the goods archive, the storeroom utilities and the stock bill prints.</summary>
public class GoodsTests
{
    [Fact]
    public void PickerNarrowsByCategoryAndOffersOnlyLiveGoodsInStockOfTheChosenStoreroom()
    {
        string u = Trade.Uid();
        int top = Trade.Category("类" + u), sub = Trade.Category("子" + u, top.ToString());
        int g1 = Trade.Goods("PA" + u, 0, sub.ToString()), g2 = Trade.Goods("PB" + u, 0, top.ToString());
        Trade.Goods("PC" + u);
        Trade.Goods("PD" + u, 0, sub.ToString(), live: 0);
        var site = new Site();
        var p = site.Get("/Buy/ASCX/SelectOnlyPro.aspx?GoodsType=0");
        Assert.Contains($"document.forms[0].id.value=&#39;{sub}&#39;", p.Html);

        // a click in the category tree posts its id: the category and its sub-categories
        p = site.PostBack(p, "", "", ("id", top.ToString()));
        Assert.Contains("类" + u, p.Html);
        Assert.Contains($"value='{g1}'", p.Html);
        Assert.Contains($"value='{g2}'", p.Html);
        Assert.DoesNotContain("PC" + u, p.Html);
        Assert.DoesNotContain("PD" + u, p.Html);   // soft-deleted
        p = site.PostBack(p, "", "", ("id", sub.ToString()));
        Assert.Contains("PA" + u, p.Html);
        Assert.DoesNotContain("PB" + u, p.Html);
        p = site.Post(p, "ImageButton1", ("id", ""));   // the chosen category stays
        Assert.Contains("PA" + u, p.Html);
        Assert.DoesNotContain("PB" + u, p.Html);

        // in-stock mode: goods with stock in the chosen storeroom
        int s1 = Trade.Store("甲库" + u), s2 = Trade.Store("乙库" + u);
        Site.Exec($"insert into tProductStoreNums (GoodsID, StoreHouseID, CurStoreNums) values ({g1}, {s1}, 5), ({g2}, {s2}, 3);"
            + $"update tGoods set CurStoreNums = 5 where GoodsID = {g1}; update tGoods set CurStoreNums = 3 where GoodsID = {g2}");
        p = site.Get($"/Buy/ASCX/SelectOnlyPro.aspx?GoodsType=0&storeRoomID={s1}");
        Assert.Equal("甲库" + u, p["txStoreroomName"]);
        Assert.Contains("JumpStoreroom(&#39;ProSelectDetail1_txStoreroomName&#39;,&#39;ProSelectDetail1_txStoreroomID&#39;)", p.Html);
        Assert.Contains("showModalDialog('/Ascx/cwSelectStoreroom.aspx'", p.Html);
        p = site.PostBack(p, "", "", ("id", top.ToString()));
        Assert.Equal(new[] { "PA" + u, "PA" + u + "名" }, Trade.Row(p, "PA" + u)[1..3]);
        Assert.Equal("5", Trade.Row(p, "PA" + u)[7].Split('.')[0]);
        Assert.DoesNotContain("PB" + u, p.Html);
        p = site.Post(p, "ImageButton1", ("txStoreroomName", "乙库" + u), ("txStoreroomID", s2.ToString()));
        Assert.Contains("PB" + u, p.Html);
        Assert.DoesNotContain("PA" + u, p.Html);

        // the storeroom picker behind the picker's storeroom button returns "id,name"
        var rooms = site.Get("/Ascx/cwSelectStoreroom.aspx");
        Assert.Contains($"cwSelectStoreroom.aspx?pid={s1}&amp;pname=甲库{u}", rooms.Html);
        Assert.Contains($"window.returnValue=proList", site.Get($"/Ascx/cwSelectStoreroom.aspx?pid={s1}&pname=x").Html);
        Assert.Contains($"var proList='{s1},x'", site.Get($"/Ascx/cwSelectStoreroom.aspx?pid={s1}&pname=x").Html);
    }

    [Fact]
    public void GoodsAreAddedEditedShownListedByCategoryAndSoftDeleted()
    {
        string u = Trade.Uid();
        int cls = Trade.Category("类" + u), store = Trade.Store("库" + u);
        var site = new Site();
        var edit = site.Get("/Product/ProductEdit.aspx?GoodsType=0");
        edit = site.Post(edit, "btnSave", ("txGoodsCode", "GA" + u), ("txGoodsName", "铝板" + u), ("txClassID", cls.ToString()), ("txColor", "银"), ("txPrice", "3.5"));
        Assert.Contains("returnValue='edited'", edit.Html);
        int id = Trade.Id($"select GoodsID from tGoods where GoodsCode='GA{u}'");
        Assert.Equal($"铝板{u}|0|{cls}|3.5000|银|1", Trade.Str($"select GoodsName||'|'||GoodsType||'|'||GoodsTypeID||'|'||Price||'|'||Color||'|'||DelFlag from tGoods where GoodsID={id}"));
        edit = site.Post(site.Get("/Product/ProductEdit.aspx?GoodsType=0"), "btnSave", ("txGoodsCode", "GA" + u), ("txGoodsName", "重复"));
        Assert.Contains("编号已经存在", Trade.Alerts(edit));

        edit = site.Get($"/Product/ProductEdit.aspx?GoodsType=0&objID={id}");
        Assert.Equal("类" + u, edit["txClassName"]);
        edit = site.Post(edit, "btnSave", ("txPrice", "4"));
        Assert.Equal("4.0000", Trade.Str($"select Price from tGoods where GoodsID={id}"));

        Site.Exec($"insert into tProductStoreNums (GoodsID, StoreHouseID, CurStoreNums) values ({id}, {store}, 7)");
        var show = site.Get($"/Product/ProductShow.aspx?ID={id}&GoodsType=0");
        Assert.Contains("铝板" + u, show.Html);
        Assert.Equal(new[] { "库" + u, "7" }, Trade.Row(show, "库" + u));

        var list = site.Get("/Product/GoodsList.aspx?GoodsType=0");
        Assert.Contains($"ProductShow.aspx?ID=", list.Html);
        list = site.PostBack(list, "", "", ("id", cls.ToString()));   // a click in the category tree
        Assert.Equal("类" + u, Trade.Str($"select fnGetParentClassStr({cls}, 0)"));
        Assert.Equal("GA" + u, Trade.Row(list, "铝板" + u)[2]);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(list.Html, "name=\"chkID\""));

        list = site.Post(list, "btnDel", ("chkID", id.ToString()));
        Assert.Contains("成功删除", Trade.Alerts(list));
        Assert.Equal("0", Trade.Str($"select DelFlag from tGoods where GoodsID={id}"));
        Assert.DoesNotContain("铝板" + u, list.Html);
        var picker = site.PostBack(site.Get("/Buy/ASCX/SelectOnlyPro.aspx?GoodsType=0"), "", "", ("id", cls.ToString()));
        Assert.DoesNotContain("铝板" + u, picker.Html);
    }

    [Fact]
    public void PriceAndUnitModesOfTheGoodsList()
    {
        string u = Trade.Uid();
        int unit = Trade.Id($"insert into tUnit (UnitName, GoodsType) values ('件{u}', 2) returning UnitID");
        Site.Exec($"insert into tGoods (GoodsCode, GoodsName, GoodsType, UnitID, UnitName) values ('UD{u}', '杯{u}', 2, {unit}, '件{u}')");
        var site = new Site();
        var prices = site.Get("/Product/GoodsList.aspx?GoodsType=2&VisibleD=1");
        Assert.Contains("价格修改", prices.Html);
        Assert.DoesNotContain("btnAdd", prices.Html);
        var units = site.Get("/Product/GoodsList.aspx?GoodsType=2&UnitDep=1");
        Assert.Contains("UnitDeploy.aspx?ID=", units.Html);
    }

    [Fact]
    public void StoreroomStorekeeperStockTakeBatchesAndCategoryPicker()
    {
        string u = Trade.Uid();
        var site = new Site();
        var p = site.Post(site.Get("/Storeroom/SetStorer.aspx"), "btnSave", ("txStorer", "库管" + u));
        Assert.Contains("成功设置库管员", Trade.Alerts(p));
        Assert.Equal("库管" + u, site.Get("/Storeroom/SetStorer.aspx")["txStorer"]);

        int store = Trade.Store("库" + u), g = Trade.Goods("SK" + u);
        int check = Trade.Id($"insert into tCheckTable (BillNO, Title, GoodsType, StoreHouseID, CheckEmpID, CheckTime, Storer, WriteMan) values ('PD{u}', '盘点{u}', 0, {store}, 1, '2024-03-31', '老王', '管理员') returning CheckTableID");
        Site.Exec($"insert into tDetailOfCheckTable (CheckTableID, GoodsID, GoodsName, Price, CurStoreNums, FactCheckNums, DisNums, DisMoney) values ({check}, {g}, 'SK{u}名', 5, 10, 8, -2, -10)");
        p = site.Get($"/Storeroom/ViewCheckCount.aspx?CheckTableID={check}");
        Assert.Equal("库" + u, p["txStoreroomName"]);
        Assert.Equal("总经理室", p["txDeptName"]);
        Assert.Equal(new[] { "10", "8", "-2", "-10.00" }, Trade.Row(p, "SK" + u)[7..11]);
        var print = site.Get($"/BillPrint/StoreRoomCheck.aspx?id={check}");
        Assert.Contains("盘点" + u, print.Html);
        Assert.Equal("-2", Trade.Row(print, "合计")[8]);

        // batches in stock: put in minus taken out, per batch
        int putin = Trade.Id($"insert into tBillOfPutin (BillNO, StoreHouseID) values ('RK{u}', {store}) returning BillOfPutinID");
        int takeout = Trade.Id($"insert into tBillOfTakeout (BillNO, StoreHouseID) values ('CK{u}', {store}) returning BillOfTakeoutID");
        Site.Exec($"insert into tDetailOfPutin (BillOfPutinID, GoodsID, Nums, BatchNO) values ({putin}, {g}, 10, 'B1{u}'), ({putin}, {g}, 2, 'B2{u}');"
            + $"insert into tDetailOfTakeout (BillOfTakeoutID, GoodsID, OutNums, pNo) values ({takeout}, {g}, 4, 'B1{u}'), ({takeout}, {g}, 2, 'B2{u}')");
        p = site.Get($"/Ascx/cwSelProcStoreBatchNO.aspx?StoreHouseID={store}&GoodsID={g}");
        Assert.Equal(new[] { "B1" + u, "6" }, Trade.Row(p, "B1" + u));
        Assert.DoesNotContain("B2" + u, p.Html);
        Assert.Contains($"window.returnValue =&#39;B1{u}&#39;", p.Html);

        int cls = Trade.Category("类" + u);
        p = site.Get("/Ascx/cwSelectGoodsType.aspx?GoodsType=0");
        Assert.Contains($"cwSelectStoreroom.aspx?pid={cls}&amp;pname=类{u}", p.Html);
        Assert.Equal(200, site.Get("/Storeroom/billofmidprocputinedit.aspx").Status);
    }

    [Fact]
    public void StockBillPrintsShowTheirBills()
    {
        string u = Trade.Uid();
        int from = Trade.Store("出库" + u), to = Trade.Store("入库" + u), g = Trade.Goods("PP" + u);
        Site.Exec($"insert into tProductStoreNums (GoodsID, StoreHouseID, CurStoreNums) values ({g}, {from}, 9)");
        int putin = Trade.Id($"insert into tBillOfPutin (BillNO, StoreHouseID, PutinEmpID, PutinTime, Storer) values ('RK{u}', {to}, 1, '2024-04-01', '老王') returning BillOfPutinID");
        int takeout = Trade.Id($"insert into tBillOfTakeout (BillNO, StoreHouseID, TakeoutEmpID, TakeoutTime) values ('CK{u}', {from}, 1, '2024-04-02') returning BillOfTakeoutID");
        int exchange = Trade.Id($"insert into tBillOfExchange (BillNO, FromStoreHouseID, ToStoreHouseID, ExchangeEmpID, ExchangeDate, MakeBillMan, GoodsType) values ('DB{u}', {from}, {to}, 1, '2024-04-03', '管理员', 0) returning BillOfExchangeID");
        Site.Exec($"insert into tDetailOfPutin (BillOfPutinID, GoodsID, Nums, Price, AllMoney) values ({putin}, {g}, 3, 2, 6);"
            + $"insert into tDetailOfTakeout (BillOfTakeoutID, GoodsID, OutNums, Price, AllMoney) values ({takeout}, {g}, 2, 2, 4);"
            + $"insert into tDetailOfExchange (BillOfExchangeID, GoodsID, ExchangeNums, Price, AllMoney) values ({exchange}, {g}, 1, 2, 2)");
        var site = new Site();

        var p = site.Get($"/BillPrint/BillOfPutinPrint.aspx?id={putin}");
        Assert.Equal("入库" + u, p["txStoreroomName"]);
        Assert.Equal("老王", p["txStorer"]);
        Assert.Contains("RK" + u, p.Html);
        Assert.Equal("6", Trade.Row(p, "合计")[8]);

        p = site.Get($"/BillPrint/BillOfTakeOutPrint.aspx?id={takeout}");
        Assert.Equal("出库" + u, p["txStoreroomName"]);
        Assert.Equal("管理员", p["txTakeoutEmpName"]);
        Assert.Equal("4", Trade.Row(p, "合计")[8]);

        p = site.Get($"/BillPrint/BillOfExchangePrint.aspx?id={exchange}");
        Assert.Equal("出库" + u, p["txFromStoreHouseName"]);
        Assert.Equal("入库" + u, p["txToStoreHouseName"]);
        Assert.Equal("9.0000", Trade.Row(p, "PP" + u)[6]);   // stock of the source storeroom
    }
}
