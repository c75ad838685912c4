using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Production planning: master plans, production requests and their release, work steps, craft routes,
/// bills of material, purchase requests (issue 13).</summary>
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
}
