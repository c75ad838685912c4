using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Quality checks: inspection standards per goods category and inspection records.</summary>
public class QualityTests
{
    static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);
    static int seq;
    static string U(string s) => s + Run + Interlocked.Increment(ref seq);
    static int Id(string sql) => Convert.ToInt32(Site.Scalar(sql));

    /// <summary>A goods category (goods module) with two inspection standards written through QualityStandardEdit.</summary>
    static (int type, int s1, int s2) CategoryWithStandards(Site site)
    {
        string name = U("类别");
        int type = Id($"insert into tBaseDataTree (DataValue, DataType) values ('{name}', 2) returning DataID");
        var pick = site.Post(site.Get("/Aspx/SelectQcProject.aspx?DataID=" + type), "btnOK");
        Assert.Contains($"'{type}||{name}'", pick.Html);
        foreach (string item in new[] { "外观", "尺寸" })
        {
            var page = site.Post(site.Get("/QualityCheck/QualityStandardEdit.aspx"), "SaveImageButton",
                ("txProName", name), ("txparecp", type.ToString()), ("txcp", item + name), ("txcs", item + "合格"), ("txmemo", ""));
            Assert.Contains("保存成功", page.Html);
        }
        return (type, Id($"select ProjectID from tQuantityCheckstandard where CheckProject = '外观{name}'"),
                      Id($"select ProjectID from tQuantityCheckstandard where CheckProject = '尺寸{name}'"));
    }

    [Fact]
    public void StandardsAreKeptPerGoodsCategory()
    {
        var site = new Site();
        var (type, s1, s2) = CategoryWithStandards(site);
        var (other, o1, _) = CategoryWithStandards(site);
        string p1 = Site.Scalar($"select CheckProject from tQuantityCheckstandard where ProjectID = {s1}").ToString();

        var list = site.Get("/QualityCheck/QualityStandard.aspx?GoodsTypeID=" + type);
        Assert.Contains(p1, list.Html);
        Assert.DoesNotContain(Site.Scalar($"select CheckProject from tQuantityCheckstandard where ProjectID = {o1}").ToString(), list.Html);

        var edit = site.Get("/QualityCheck/QualityStandardEdit.aspx?projectid=" + s1);
        Assert.Equal(p1, edit["txcp"]);
        site.Post(edit, "SaveImageButton", ("txcs", "无划痕"));
        Assert.Equal("无划痕", Site.Scalar($"select CheckStandard from tQuantityCheckstandard where ProjectID = {s1}"));

        // the picker offers the category's standards and returns the ticked ones
        var pick = site.Get("/QualityCheck/SelectQualityStandard.aspx?DataID=" + type);
        Assert.Contains($"value='{s2}'", pick.Html);
        Assert.DoesNotContain($"value='{o1}'", pick.Html);
        pick = site.Post(pick, "btnOK", ("chkID", $"{s1},{s2}"));
        Assert.Contains($"'{s1},{s2}'", pick.Html);

        // an unused standard is deleted
        list = site.Post(list, "DelImageButton", ("txTemp", s2.ToString()));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tQuantityCheckstandard where ProjectID = {s2}"));
    }

    [Fact]
    public void ProductionReceiptRecordTakesTheStandardsAndApprovalMarksTheSendWorkerSheet()
    {
        var site = new Site();
        var (_, s1, s2) = CategoryWithStandards(site);
        var (_, s3, _) = CategoryWithStandards(site);
        string code = U("P"), pno = U("B");
        int goods = ExecutionTests.Goods(code, 2, 10, 0);
        int sw = ExecutionTests.NewSendWorker(site, goods, 10, 6, ExecutionTests.Team(U("T")), pno);
        Site.Exec($"update tSendWorker set Status = 4 where SheetID = {sw}");   // finished in the workshop calendar
        int detail = Id($"select DetailID from tSendWorkerDetail where SheetID = {sw}");

        // the source sheet and product come from SelectSendWorkerDetail
        var pick = site.Get("/Aspx/SelectSendWorkerDetail.aspx?IsSingle=0");
        pick = site.Post(pick, "btnOnClick", ("RadID1", sw.ToString()));
        Assert.Contains($"{sw}|{detail}|{sw}|{code}|{code}名|", HtmlDecode(pick.Html));

        var page = site.Get("/QualityCheck/QualityRecordEdit.aspx");
        string no = page["txCReportNO"];
        (string, string)[] head = { ("DDLCType", "生产入库"), ("QcSheetID", sw.ToString()), ("txProNo", code), ("txName", code + "名"), ("txPNO", pno), ("txNum", "6") };
        page = site.Post(page, "btAddSource", head.Append(("txTemp", $"{s1},{s2}")).ToArray());
        page = site.Post(page, "SaveImageButton", head);
        Assert.Contains("数据保存成功", page.Html);
        int rec = Id($"select RecordID from tProductQCRecord where SheetNo = '{no}'");
        Assert.Equal(2L, Site.Scalar($"select count(*) from tProductQCRecDetail d join tQuantityCheckstandard s on s.CheckProject = d.QCProject and s.CheckStandard = d.QCStandard where d.RecordID = {rec} and s.ProjectID in ({s1},{s2})"));

        // a saved record takes more items through sp_AddQCRecord; results are kept and the record approved
        page = site.Get("/QualityCheck/QualityRecordEdit.aspx?num=" + rec);
        page = site.Post(page, "btAddSource", ("txTemp", s3.ToString()));
        Assert.Equal(s3, Id($"select ProjectID from tProductQCRecDetail where RecordID = {rec} and ProjectID is not null"));
        page = site.Post(page, "CheckImageButton", ("txCheckResult", "合格"));
        Assert.Contains("审核成功", page.Html);
        Assert.Equal(1, Id($"select AlreadyCheck from tProductQCRecord where RecordID = {rec}"));
        Assert.Equal("合格", Site.Scalar($"select QCResult from tProductQCRecDetail where RecordID = {rec} order by DetailID limit 1"));
        Assert.Equal(5, Id($"select Status from tSendWorker where SheetID = {sw}"));
        Assert.Equal(rec, Id($"select QcID from tSendWorker where SheetID = {sw}"));
        Assert.Equal(no, site.Get("/Produce/PdSendWorkerEdit.aspx?SheetID=" + sw)["txQcNo"]);

        // an approved record is not deleted, and a standard it uses is not deleted
        var list = site.Post(site.Get("/QualityCheck/QualityRecordView.aspx"), "DelImageButton", ("txTemp", rec.ToString()));
        Assert.Contains("该单据已审核，不能删除", list.Html);
        var std = site.Post(site.Get("/QualityCheck/QualityStandard.aspx"), "DelImageButton", ("txTemp", s3.ToString()));
        Assert.Contains("可能此质检标准已在使用", std.Html);

        var print = site.Get("/QualityCheck/QualityRecordEditPrint.aspx?SheetID=" + rec);
        Assert.Equal("管理员", Regex.Match(print.Html, "name=\"txCCP\"[^>]*value=\"([^\"]*)\"|value=\"([^\"]*)\"[^>]*name=\"txCCP\"").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value);
    }

    [Fact]
    public void PurchaseReceiptRecordMarksTheBillAndAnUnapprovedRecordIsDeleted()
    {
        var site = new Site();
        string bill = U("CG");
        int buy = Id($"insert into tBillOfBuy (BillNO, Status, BuyDate) values ('{bill}', 1, now()) returning BillOfBuyID");
        // the source-bill picker finds the approved bill by its number
        int draft = Id($"insert into tBillOfBuy (BillNO, Status, BuyDate) values ('{bill}', 0, now()) returning BillOfBuyID");
        var picker = site.Post(site.Get("/Aspx/SelectBillOfBuy.aspx"), "btnSearch", ("txNO", bill)).Html;
        Assert.Contains($"txID.value = &#39;{buy}&#39;", picker);
        Assert.DoesNotContain($"txID.value = &#39;{draft}&#39;", picker);
        var page = site.Get("/QualityCheck/QualityRecordEdit.aspx");
        string no = page["txCReportNO"];
        (string, string)[] head = { ("DDLCType", "采购入库"), ("QcSheetID", buy.ToString()), ("txProNo", U("M")), ("txSupplyer", "供应商甲") };
        var (_, s1, _) = CategoryWithStandards(site);
        page = site.Post(page, "btAddSource", head.Append(("txTemp", s1.ToString())).ToArray());
        page = site.Post(page, "SaveImageButton", head);
        int rec = Id($"select RecordID from tProductQCRecord where SheetNo = '{no}'");
        page = site.Get("/QualityCheck/QualityRecordEdit.aspx?num=" + rec);
        Assert.Equal(bill, page["txQcSheet"]);
        site.Post(page, "CheckImageButton");
        Assert.Equal(4, Id($"select Status from tBillOfBuy where BillOfBuyID = {buy}"));
        Assert.Equal(rec, Id($"select QcID from tBillOfBuy where BillOfBuyID = {buy}"));

        // a record not yet approved is deleted with its items
        page = site.Get("/QualityCheck/QualityRecordEdit.aspx");
        no = page["txCReportNO"];
        page = site.Post(site.Post(page, "btAddSource", ("txTemp", s1.ToString()), ("txProNo", "X")), "SaveImageButton", ("txProNo", "X"));
        int rec2 = Id($"select RecordID from tProductQCRecord where SheetNo = '{no}'");
        var list = site.Post(site.Get("/QualityCheck/QualityRecordView.aspx"), "DelImageButton", ("txTemp", rec2.ToString()));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tProductQCRecord where RecordID = {rec2}"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tProductQCRecDetail where RecordID = {rec2}"));
    }

    [Fact]
    public void QualityPagesOpenFromTheMenuAndCheckTheUsersRights()
    {
        var menu = new Site().Get("/Main/menu.aspx").Html;
        Assert.Contains("../QualityCheck/QualityStandard.aspx", menu);
        Assert.Contains("../QualityCheck/QualityRecordView.aspx", menu);
        string t = U("Q");
        int clerk = Id($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Account, Type, EnabledFlag) values (1, 1, '{t}', '{t}', '{t}', 0, 1) returning EmpID");
        var guest = new Site(clerk);
        Assert.Contains("对不起！您没有权限", guest.Get("/QualityCheck/QualityRecordView.aspx").Html);
        Assert.DoesNotContain("name=\"SaveImageButton\"", guest.Get("/QualityCheck/QualityStandardEdit.aspx").Html);
    }

    static string HtmlDecode(string html) => System.Net.WebUtility.HtmlDecode(html);
}
