using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Production execution: send-worker sheets, material issue, workshop calendar, piece work,
/// quotas, equipment, workshops and teams.</summary>
public class ExecutionTests
{
    static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);
    static int seq;
    static string U(string s) => s + Run + Interlocked.Increment(ref seq);

    static int Id(string sql) => Convert.ToInt32(Site.Scalar(sql));

    /// <summary>A goods row of the goods module (type 0 raw, 2 product, 3 accessory), with its unit.</summary>
    internal static int Goods(string code, int type, decimal price, decimal stock, string unit = "件") =>
        Id($"insert into tGoods (GoodsCode, GoodsName, GoodsType, UnitName, Model, Spec, Price, CurStoreNums) values ('{code}', '{code}名', {type}, '{unit}', 'M1', 'S1', {price}, {stock}) returning GoodsID");

    internal static int Team(string name) =>
        Id($"insert into tClassDoc (ClassNo, ClassName, ClassType, Type) values ('{name}', '{name}', '组长', 1) returning ClassID");

    internal static int Plan(string no) =>
        Id($"insert into tProductPlan (SheetNo, PNO, Status, RecordTime) values ('{no}', '{no}', 1, now()) returning SheetID");

    /// <summary>A new send-worker sheet saved through PdSendWorkerEdit: one product line.</summary>
    internal static int NewSendWorker(Site site, int goods, decimal price, decimal number, int team, string pno)
    {
        string planNo = U("PL");
        int plan = Plan(planNo);
        var page = site.Get("/Produce/PdSendWorkerEdit.aspx");
        string sheetNo = page["txSheetNo"];
        page = site.Post(page, "btAddSource", ("txTemp", goods.ToString()));
        Assert.Contains(Site.Scalar($"select GoodsName from tGoods where GoodsID = {goods}").ToString(), page.Html);
        page = site.Post(page, "btnSave", ("txPlanNo", planNo), ("txPlanID", plan.ToString()), ("txPNO", pno),
            ("txClassID", team.ToString()), ("txPdClassName", "班组"), ("txStartTime", DateTime.Today.ToString("yyyy-MM-dd")),
            ("txEndTime", DateTime.Today.AddDays(3).ToString("yyyy-MM-dd")), ("txPrice", price.ToString()), ("txNumber", number.ToString()),
            ("txMoneys", (price * number).ToString()), ("txToMoney", (price * number).ToString()));
        Assert.Contains("数据保存成功", page.Html);
        return Id($"select SheetID from tSendWorker where SheetNo = '{sheetNo}'");
    }

    [Fact]
    public void SendWorkerSheetIsSavedCheckedAndListed()
    {
        var site = new Site();
        int goods = Goods(U("P"), 2, 12.5m, 0);
        int team = Team(U("T"));
        string pno = U("B");
        int id = NewSendWorker(site, goods, 12.5m, 4, team, pno);
        Assert.Equal(4m, Convert.ToDecimal(Site.Scalar($"select Number from tSendWorkerDetail where SheetID = {id}")));
        Assert.Equal(50m, Convert.ToDecimal(Site.Scalar($"select Moneys from tSendWorkerDetail where SheetID = {id}")));
        Assert.Equal(0, Id($"select Status from tSendWorker where SheetID = {id}"));

        // approve: the sheet is checked and its plan is dispatched
        var page = site.Get("/Produce/PdSendWorkerEdit.aspx?SheetID=" + id);
        page = site.Post(page, "btnCheck");
        Assert.Contains("审核成功", page.Html);
        Assert.Equal(1, Id($"select Status from tSendWorker where SheetID = {id}"));
        Assert.Equal(4, Id($"select p.Status from tProductPlan p join tSendWorker w on w.PlanID = p.SheetID where w.SheetID = {id}"));

        string planNo = Site.Scalar($"select p.SheetNo from tProductPlan p join tSendWorker w on w.PlanID = p.SheetID where w.SheetID = {id}").ToString();
        var list = site.Post(site.Get("/Produce/PdSendWorkerView.aspx"), "btnSerch", ("txPlanNo", planNo));
        Assert.Contains(pno, list.Html);
        Assert.Contains("已审核", list.Html);
        Assert.Contains(pno, site.Get("/Produce/PdSendWorkerViewPrint.aspx").Html);
        string sheetNo = Site.Scalar($"select SheetNo from tSendWorker where SheetID = {id}").ToString();
        Assert.Contains(sheetNo, site.Get("/Produce/PdSendWorkerEditPrint.aspx?SheetID=" + id).Html);
    }

    /// <summary>A product with a bill of materials: per product 2 of a raw material and 3 of an accessory.</summary>
    internal static (int product, int raw, int acc) ProductWithBom(decimal rawStock, decimal accStock)
    {
        string unit = U("台");
        Site.Exec($"insert into tUnit (UnitName, GoodsType) values ('{unit}', 2)");
        int product = Goods(U("P"), 2, 100, 0, unit), raw = Goods(U("R"), 0, 3, rawStock, "米"), acc = Goods(U("A"), 3, 0.5m, accStock, "个");
        int ins = Id($"insert into tProductInstall (SheetNo, ProductID, ProductNo, ProductName, Number) values ('{U("BOM")}', {product}, 'x', 'x', 1) returning InsID");
        Site.Exec($"insert into tProductInstallDetail (InsID, ProductID, sourceNo, sourceName, unit, Number, GoodsType) values ({ins}, {raw}, 'r', 'r', '米', 2, 0), ({ins}, {acc}, 'a', 'a', '个', 3, 3)");
        return (product, raw, acc);
    }

    [Fact]
    public void MaterialSheetsFollowTheBillOfMaterialAndTheDispatchedQuantity()
    {
        var site = new Site();
        var (product, raw, acc) = ProductWithBom(8, 100);
        string pno = U("B");
        int id = NewSendWorker(site, product, 100, 5, Team(U("T")), pno);
        var page = site.Post(site.Get("/Produce/PdSendWorkerEdit.aspx?SheetID=" + id), "btnCheck");
        page = site.Post(page, "btnMaterialNeed");
        Assert.Contains("领料单已生成成功", page.Html);
        Assert.Equal(2, Id($"select Status from tSendWorker where SheetID = {id}"));
        string no = Site.Scalar($"select BillNO from tGetMaterial where SendWorkID = {id} and BillNO like '%Y'").ToString();
        Assert.Equal(1L, Site.Scalar($"select count(*) from tGetMaterial where BillNO = '{no}'"));   // numbered after the earlier Y/B sheets
        Assert.Equal(10m, Convert.ToDecimal(Site.Scalar($"select OutNums from tGetMaterialDetail d join tGetMaterial m on m.BillOfTakeoutID = d.BillOfTakeoutID where m.SendWorkID = {id} and d.GoodsID = {raw}")));
        Assert.Equal(15m, Convert.ToDecimal(Site.Scalar($"select OutNums from tGetMaterialDetail d join tGetMaterial m on m.BillOfTakeoutID = d.BillOfTakeoutID where m.SendWorkID = {id} and d.GoodsID = {acc} and m.BillNO like '%B'")));

        // the raw-material sheet needs 10 but 8 are in stock: approval is refused until the stock is refreshed
        int sheet = Id($"select BillOfTakeoutID from tGetMaterial where SendWorkID = {id} and BillNO like '%Y'");
        var list = site.Post(site.Get("/Produce/GetMaterialView.aspx"), "SearchImageButton", ("number", no));
        Assert.Contains(no, list.Html);
        page = site.Get("/Produce/GetMaterialEdit.aspx?SheetID=" + sheet);
        Assert.Contains("库存量不足", page.Html);
        page = site.Post(page, "btnCheck");
        Assert.Contains("领用量大于当前库存量", page.Html);
        Assert.Equal(0, Id($"select Status from tGetMaterial where BillOfTakeoutID = {sheet}"));

        // the shortage (10 needed, 8 in stock) becomes a purchase bill, opened in the purchase bill list
        page = site.Post(page, "btnBuyApply");
        Assert.Contains("../Buy/BillOfBuy.aspx", page.Html);
        int buy = Id($"select BillOfBuyID from tDetailOfBuy where GoodsID = {raw}");
        Assert.Equal(2m, Convert.ToDecimal(Site.Scalar($"select Nums from tDetailOfBuy where BillOfBuyID = {buy}")));
        Assert.Contains(Site.Scalar($"select BillNO from tBillOfBuy where BillOfBuyID = {buy}").ToString(), site.Get("/Buy/BillOfBuy.aspx").Html);

        Site.Exec($"update tGoods set CurStoreNums = 12 where GoodsID = {raw}");
        page = site.Post(page, "btnStoreNums");
        Assert.Equal(12m, Convert.ToDecimal(Site.Scalar($"select CurStoreNums from tGetMaterialDetail where BillOfTakeoutID = {sheet}")));
        page = site.Post(page, "btnCheck");
        Assert.Contains("数据审核成功", page.Html);
        Assert.Equal(1, Id($"select Status from tGetMaterial where BillOfTakeoutID = {sheet}"));
        Assert.Contains(no, site.Get("/Produce/GetMaterialEditPrint.aspx?SheetID=" + sheet).Html);

        // the statistics list the batch's issued lines; an approved sheet is not deleted
        var stat = site.Post(site.Get("/Produce/GetMaterialStat.aspx"), "SearchImageButton", ("txpNo", pno));
        Assert.Contains(no, stat.Html);
        Assert.Contains(no.TrimEnd('Y') + "B", stat.Html);
        list = site.Post(list, "DelImageButton", ("txTemp", sheet.ToString()));
        Assert.Contains("此单据已审核，不能删除", list.Html);
    }

    [Fact]
    public void ExtraMaterialIsIssuedByHandAndAnUncheckedSheetIsDeleted()
    {
        var site = new Site();
        int raw = Goods(U("R"), 0, 2, 50), raw2 = Goods(U("R"), 1, 4, 50);
        int team = Team(U("T"));
        string pno = U("B");
        var page = site.Get("/Produce/GetMaterialEdit.aspx");
        Assert.Equal("超领原料", page["txOutType"]);
        string no = page["txSheetNo"];
        page = site.Post(page, "btAddSource", ("txTemp", raw.ToString()));
        page = site.Post(page, "btnSave", ("txPNO", pno), ("txClassID", team.ToString()), ("txNumberEdit", "6"));
        Assert.Contains("数据保存成功", page.Html);
        int sheet = Id($"select BillOfTakeoutID from tGetMaterial where BillNO = '{no}'");
        Assert.Equal(1, Id($"select TakeoutType from tGetMaterial where BillOfTakeoutID = {sheet}"));
        Assert.Equal(team, Id($"select ClassID from tGetMaterial where BillOfTakeoutID = {sheet}"));
        Assert.Equal(6m, Convert.ToDecimal(Site.Scalar($"select OutNums from tGetMaterialDetail where BillOfTakeoutID = {sheet} and GoodsID = {raw}")));
        site.Post(page, "btnSave", ("txNumberEdit", "7"));   // saved again from the same window: its own line changes
        Assert.Equal(7m, Convert.ToDecimal(Site.Scalar($"select OutNums from tGetMaterialDetail where BillOfTakeoutID = {sheet} and GoodsID = {raw}")));

        // the saved sheet takes more goods through sp_AddDetailOfTakeout
        page = site.Get("/Produce/GetMaterialEdit.aspx?SheetID=" + sheet);
        page = site.Post(page, "btAddSource", ("txTemp", raw2.ToString()));
        Assert.Equal(pno, Site.Scalar($"select pNo from tGetMaterialDetail where BillOfTakeoutID = {sheet} and GoodsID = {raw2}"));

        var list = site.Get("/Produce/GetMaterialView.aspx");
        list = site.Post(list, "DelImageButton", ("txTemp", sheet.ToString()));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tGetMaterial where BillOfTakeoutID = {sheet}"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tGetMaterialDetail where BillOfTakeoutID = {sheet}"));
    }

    /// <summary>A signed-in user whose staff record is a member of the team; returns (user, staff record, number).</summary>
    internal static (int user, int hr, string no) Worker(int team)
    {
        string no = U("W");
        int hr = Id($"insert into tCompanyEmployee (CompID, DeptID, EmpNO, EmpName, ClassID) values (1, 1, '{no}', '{no}', {team}) returning EmpID");
        int user = Id($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Account, Password, Type, EnabledFlag, cEmpID) values (1, 1, '{no}', '{no}', '{no}', 'x', 0, 1, {hr}) returning EmpID");
        return (user, hr, no);
    }

    [Fact]
    public void CalendarStartsAndEndsTheTeamsSheetsAndKeepsReminders()
    {
        int team = Team(U("T"));
        var (user, _, no) = Worker(team);
        var site = new Site(user);
        var admin = new Site();
        int id = NewSendWorker(admin, Goods(U("P"), 2, 1, 0), 1, 1, team, U("B"));
        admin.Post(admin.Get("/Produce/PdSendWorkerEdit.aspx?SheetID=" + id), "btnCheck");
        string sheetNo = Site.Scalar($"select SheetNo from tSendWorker where SheetID = {id}").ToString();

        var page = site.Get("/Produce/WorkCarDate.aspx");
        Assert.Contains("今天是：" + DateTime.Today.Year + "年", page.Html);
        Assert.Contains(sheetNo, page.Html);
        Assert.Contains("今天的任务单号是", page.Html);     // it starts today
        string start = Regex.Match(page.Html, "name=\"(KDataGrid1\\$[^\"]+)\" value=\"开工\"").Groups[1].Value;
        page = site.Post(page, start, ("inputTemp", id.ToString()));
        Assert.Equal(3, Id($"select Status from tSendWorker where SheetID = {id}"));
        Assert.Contains("正在生产", page.Html);
        string end = Regex.Match(page.Html, "name=\"(KDataGrid1\\$[^\"]+)\" value=\"完工\"").Groups[1].Value;
        page = site.Post(page, end, ("inputTemp", id.ToString()));
        Assert.Equal(4, Id($"select Status from tSendWorker where SheetID = {id}"));
        Assert.Contains("已完成", page.Html);

        // a reminder for tomorrow is written in WorkCarDateLog and listed in the calendar
        var log = site.Get("/Produce/WorkCarDateLog.aspx");
        Assert.Equal(no, log["txEmpNo"]);
        log = site.Post(log, "SaveImageButton", ("txCallDate", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")), ("txReadme", "检修设备" + no));
        Assert.Contains("window.close", log.Html);
        int day = Id($"select DayID from tClassDocLog where EmpNo = '{no}'");
        page = site.Get("/Produce/WorkCarDate.aspx");
        Assert.Contains("检修设备" + no, page.Html);
        log = site.Post(site.Get("/Produce/WorkCarDateLog.aspx?ID=" + day), "SaveImageButton", ("txReadme", "改期" + no));
        Assert.Equal("改期" + no, Site.Scalar($"select Readme from tClassDocLog where DayID = {day}"));
    }

    [Fact]
    public void PieceWagesFollowTheQuantitiesAndTheQuotaRate()
    {
        var site = new Site();
        int team = Team(U("T"));
        var (_, hr1, w1) = Worker(team);
        var (_, hr2, _) = Worker(team);
        int product = Goods(U("P"), 2, 30, 0);
        Site.Exec($"insert into tCalcUnit (GoodsID, GoodsCode, GoodsName, Number, CalcFee) values ({product}, 'x', 'x', 1, 2)");
        string pno = U("B");
        int sw = NewSendWorker(site, product, 30, 10, team, pno);
        site.Post(site.Get("/Produce/PdSendWorkerEdit.aspx?SheetID=" + sw), "btnCheck");
        string swNo = Site.Scalar($"select SheetNo from tSendWorker where SheetID = {sw}").ToString();

        // the picker offers the checked sheet and returns its id, number, batch and team
        var pick = site.Post(site.Get("/Produce/SelectSendWorker.aspx"), "btnSerch", ("txWorkNo", swNo));
        Assert.Contains(swNo, pick.Html);
        pick = site.Post(pick, "btnOk", ("radID", sw.ToString()));
        Assert.Contains($"'{sw}|{swNo}|{pno}|{team}'", pick.Html);

        var page = site.Get("/Produce/PdCalcEdit.aspx");
        string no = page["txNO"];
        page = site.Post(page, "btnSendWork", ("txSendWorkID", sw.ToString()), ("txSendWorkNo", swNo), ("txPNO", pno), ("txClassID", team.ToString()));
        Assert.Contains(w1, page.Html);
        Assert.Equal(20m, decimal.Parse(page["txTFee"]));
        page = site.Post(page, "btnSave");
        Assert.Contains("数据保存成功", page.Html);
        int sheet = Id($"select SheetID from tCalcSheet where SheetNo = '{no}'");
        int d1 = Id($"select DetailID from tCalcSheetDetail where SheetID = {sheet} and EmpID = {hr1}");
        Assert.Equal(2L, Site.Scalar($"select count(*) from tCalcSheetDetail where SheetID = {sheet}"));
        Assert.Equal(5m, Convert.ToDecimal(Site.Scalar($"select Number from tCalcDetail where DetailID = {d1}")));

        // compute: each worker's share of the dispatched quantity at the quota rate
        page = site.Post(site.Get("/Produce/PdCalcEdit.aspx?SheetID=" + sheet), "btnCalc");
        Assert.Equal(10m, Convert.ToDecimal(Site.Scalar($"select ManFee from tCalcSheetDetail where DetailID = {d1}")));

        // the first worker made 7 pieces: his line is edited in PdCalcWork and the wage computed again
        var work = site.Get("/Produce/PdCalcWork.aspx?SheetID=" + d1);
        Assert.Equal(w1, work["txEmpName"]);
        work = site.Post(work, "btnSave", ("txNumberEdit", "7"));
        Assert.Contains("数据保存成功", work.Html);
        page = site.Post(site.Get("/Produce/PdCalcEdit.aspx?SheetID=" + sheet), "btnCalc");
        Assert.Equal(14m, Convert.ToDecimal(Site.Scalar($"select ManFee from tCalcSheetDetail where DetailID = {d1}")));
        Assert.Equal(10m, Convert.ToDecimal(Site.Scalar($"select ManFee from tCalcSheetDetail where SheetID = {sheet} and EmpID = {hr2}")));

        page = site.Post(page, "btnCheck");
        Assert.Contains("数据审核成功", page.Html);
        Assert.Equal(1, Id($"select Status from tCalcSheet where SheetID = {sheet}"));
        var list = site.Post(site.Get("/Produce/PdCalcView.aspx"), "btnDel", ("inputTemp", sheet.ToString()));
        Assert.Contains("此单据已审核，不能删除", list.Html);

        // a second piece-work sheet for the same send-worker sheet is refused
        page = site.Post(site.Get("/Produce/PdCalcEdit.aspx"), "btnSendWork", ("txSendWorkID", sw.ToString()), ("txSendWorkNo", swNo), ("txPNO", pno), ("txClassID", team.ToString()));
        Assert.Contains("此派工单已计件", page.Html);

        // the worker's piece wages
        var wage = site.Get("/Produce/PdCalcWage.aspx?EmpID=" + hr1);
        Assert.Contains(pno, wage.Html);
        Assert.Contains("14.00", wage.Html);
        Assert.Contains("14.00", site.Get("/Produce/PdCalcWagePrint.aspx?SheetID=" + hr1).Html);
    }

    [Fact]
    public void OneQuotaPerGoodsIsKeptWithItsSpec()
    {
        var site = new Site();
        string code = U("P");
        int goods = Goods(code, 2, 10, 0);
        (string, string)[] pick = { ("txGoodsID", goods.ToString()), ("txGoodsCode", code), ("txGoodsName", code + "名"), ("txModel", "M1"), ("txSpec", "S1"), ("txUnit", "件") };
        var page = site.Post(site.Get("/Produce/PdCalcUnitEdit.aspx"), "btnSelect", pick);
        page = site.Post(page, "SaveImageButton", ("txNumber", "100"), ("txCalcFee", "1.5"));
        Assert.Contains("保存成功", page.Html);
        int id = Id($"select CalcID from tCalcUnit where GoodsID = {goods}");
        Assert.Equal("S1", Site.Scalar($"select Spec from tCalcUnit where CalcID = {id}"));
        Assert.Equal(1.5m, Convert.ToDecimal(Site.Scalar($"select CalcFee from tCalcUnit where CalcID = {id}")));

        // the same goods cannot get a second quota
        page = site.Post(site.Get("/Produce/PdCalcUnitEdit.aspx"), "btnSelect", pick);
        Assert.Contains("该产品己配置了", page.Html);
        Assert.Equal("", page["txGoodsCode"]);

        var list = site.Post(site.Get("/Produce/PdCalcUnit.aspx"), "SearchImageButton", ("txGoodsCode", code));
        Assert.Contains(code + "名", list.Html);
        page = site.Post(site.Get("/Produce/PdCalcUnitEdit.aspx?CalcID=" + id), "SaveImageButton", ("txCalcFee", "2"));
        Assert.Equal(2m, Convert.ToDecimal(Site.Scalar($"select CalcFee from tCalcUnit where CalcID = {id}")));
        list = site.Post(list, "DelImageButton", ("txTemp", id.ToString()));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tCalcUnit where CalcID = {id}"));
    }

    [Fact]
    public void EquipmentIsRegisteredEditedAndScrapped()
    {
        var site = new Site();
        string kind = U("车床");
        Site.Exec($"insert into tBaseData (DataValue, DataType) values ('{kind}', 25)");
        var page = site.Get("/Produce/PdEquipmentsEdit.aspx");
        string no = page["txENO"];
        Assert.StartsWith("SB", no);
        string name = U("数控车床");
        page = site.Post(page, "SaveImageButton", ("txEName", name), ("ddlType", kind), ("DDLSection", "1"), ("txSValue", "12000"), ("txManger", "张三"), ("ddlCurStatus", "使用"));
        Assert.Contains("保存成功", page.Html);
        int id = Id($"select EqID from tEquipmentsDoc where EqName = '{name}'");
        Assert.Equal(kind, Site.Scalar($"select EqType from tEquipmentsDoc where EqID = {id}"));
        Assert.Equal(1, Id($"select Status from tEquipmentsDoc where EqID = {id}"));

        page = site.Get("/Produce/PdEquipmentsEdit.aspx?num=" + id);
        Assert.Equal(name, page["txEName"]);
        page = site.Post(page, "SaveImageButton", ("ddlCurStatus", "故障"));
        Assert.Equal(2, Id($"select Status from tEquipmentsDoc where EqID = {id}"));

        var list = site.Post(site.Get("/Produce/PdEquipments.aspx"), "SearchImageButton", ("txEName", name), ("ddlDept", "全部"), ("ddlType", "全部"), ("ddCurStatus", "3"));
        Assert.Contains(no, list.Html);
        Assert.Contains("故障", list.Html);
        list = site.Post(list, "DelImageButton", ("txTemp", id.ToString()));
        Assert.Equal(4, Id($"select Status from tEquipmentsDoc where EqID = {id}"));
    }

    /// <summary>The dotted index of the tree node showing the text, from the tree's markup.</summary>
    static string Node(Page page, string text) =>
        Regex.Match(page.Html, @"(?:'|&#39;)([0-9.]+)(?:'|&#39;)\);[^<>]*>" + Regex.Escape(text) + "<").Groups[1].Value;

    [Fact]
    public void WorkshopsFormATreeAndTeamsTakeTheirMembers()
    {
        var site = new Site();
        string a = U("车间A"), b = U("工段B"), c = U("车间C");
        // a workshop at the top level (the first one of an empty tree, or beside the first one)
        var page = site.Get("/Produce/PdCar.aspx");
        if (page.Images.Contains("btnEditUp")) page = site.Post(page, "btnEditUp");
        page = site.Post(page, "btnSave", ("txCarName", a), ("txManger", "王工"));
        int idA = Id($"select ClassID from tClassDoc where ClassName = '{a}' and Type = 0");

        // a section below it, chosen in the tree
        page = site.PostBack(page, "TreeView1", Node(page, a));
        Assert.Equal(idA.ToString(), page["txID"]);
        page = site.Post(site.Post(page, "btnEditDown"), "btnSave", ("txCarName", b));
        int idB = Id($"select ClassID from tClassDoc where ClassName = '{b}'");
        Assert.Equal(idA, Id($"select ParentID from tClassDoc where ClassID = {idB}"));
        page = site.Post(site.Post(page, "btnEditUp"), "btnSave", ("txCarName", c));
        int idC = Id($"select ClassID from tClassDoc where ClassName = '{c}'");

        // a workshop with a section below it is not deleted
        page = site.PostBack(page, "TreeView1", Node(page, a));
        page = site.Post(page, "btnDel");
        Assert.Contains("此级有下一级或下在使用", page.Html);
        // the section moves under C (the picker leaves the section itself out) and A can go
        var pick = site.Get("/Aspx/SelectCarProject.aspx?ID=" + idB);
        Assert.DoesNotContain(">" + b + "<", pick.Html);
        pick = site.Post(pick, "btnOK", ("txTemp", idC.ToString()));
        Assert.Matches($"'{idC}\\|[0-9]*\\|{c}'", pick.Html);
        page = site.PostBack(page, "TreeView1", Node(page, b));
        page = site.Post(page, "btnMove", ("txMove", idC.ToString()));
        Assert.Equal(idC, Id($"select ParentID from tClassDoc where ClassID = {idB}"));
        page = site.PostBack(page, "TreeView1", Node(page, a));
        page = site.Post(page, "btnDel");
        Assert.Equal(0L, Site.Scalar($"select count(*) from tClassDoc where ClassID = {idA}"));

        // a team of section B, with a member from the staff records
        var team = site.Get("/Produce/PdClassEdit.aspx");
        string no = team["txClassNO"];
        Assert.StartsWith("BZ", no);
        string name = U("一班");
        team = site.Post(team, "BtnSave", ("txCarName", b), ("txparecp", idB.ToString()), ("txClassName", name), ("txClassType", "李四"));
        Assert.Contains("保存成功", team.Html);
        int teamId = Id($"select ClassID from tClassDoc where ClassNo = '{no}'");
        Assert.Equal(idB, Id($"select ParentID from tClassDoc where ClassID = {teamId}"));
        var (_, hr, wno) = Worker(Team(U("T")));
        team = site.Post(site.Get("/Produce/PdClassEdit.aspx?num=" + teamId), "BtnAddWorker", ("txTemp2", hr.ToString()));
        Assert.Contains(wno, team.Html);
        Assert.Equal(teamId, Id($"select ClassID from tCompanyEmployee where EmpID = {hr}"));

        // the team is listed under its section and picked from SelectClass
        var list = site.Get("/Produce/PdClass.aspx");
        list = site.PostBack(list, "TreeView1", Node(list, b));
        Assert.Contains(name, list.Html);
        var sel = site.Post(site.Get("/Produce/SelectClass.aspx"), "ConfirmImageButton", ("chkID", teamId.ToString()));
        Assert.Contains($"'{teamId}|{no}|{name}|李四'", sel.Html);

        // a team with members is not deleted; without them it is
        list = site.Post(list, "DelImageButton", ("txTemp", teamId.ToString()));
        Assert.Contains("此班组下有成员", list.Html);
        string remove = Regex.Match(team.Html, "name=\"(KDataGrid1\\$[^\"]+)\" value=\"移出\"").Groups[1].Value;
        team = site.Post(team, remove);
        Assert.Null(Site.Scalar($"select ClassID from tCompanyEmployee where EmpID = {hr}") as int?);
        list = site.Post(list, "DelImageButton", ("txTemp", teamId.ToString()));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tClassDoc where ClassID = {teamId}"));
    }

    [Fact]
    public void ProductionPagesOpenFromTheMenuAndCheckTheUsersRights()
    {
        var menu = new Site().Get("/Main/menu.aspx").Html;
        foreach (var url in new[] { "PdSendWorkerView.aspx", "GetMaterialView.aspx", "GetMaterialStat.aspx", "WorkCarDate.aspx", "PdCalcView.aspx",
                                    "PdCalcUnit.aspx", "PdCalcWage.aspx", "PdCar.aspx", "PdClass.aspx", "PdEquipments.aspx" })
            Assert.Contains("../Produce/" + url, menu);

        var (user, _, _) = Worker(Team(U("T")));
        var clerk = new Site(user);
        Assert.DoesNotContain("PdSendWorkerView.aspx", clerk.Get("/Main/menu.aspx").Html);
        Assert.Contains("对不起！您没有权限", clerk.Get("/Produce/PdSendWorkerView.aspx").Html);
        Assert.DoesNotContain("name=\"btnSave\"", clerk.Get("/Produce/PdSendWorkerEdit.aspx").Html);
        Site.Exec($"insert into tRight (ObjType, ObjID, ModelID, Operator, Range) values ('W', '{user}', 22008, 'Q,M', '')");
        Assert.Contains("name=\"btnSave\"", clerk.Get("/Produce/PdSendWorkerEdit.aspx").Html);
    }
}
