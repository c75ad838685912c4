using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Production execution (issue 14): send-worker sheets, material issue, workshop calendar, piece work,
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

        var list = site.Get("/Produce/PdSendWorkerView.aspx");
        Assert.Contains(pno, list.Html);
        list = site.Post(list, "btnSerch", ("txPNO", pno));
        Assert.Contains("已审核", list.Html);
    }
}
