using Xunit;

namespace Erp.Tests;

/// <summary>Sign-in, the main frame, the barcode image and the session check.</summary>
public class StartTests
{
    [Fact]
    public void SignInIsRefusedByTheTrialCheck()
    {
        var site = new Site(0);
        var login = site.Get("/Default.aspx");
        var code = System.Text.RegularExpressions.Regex.Match(login.Html, "id=\"lblDynamicCode\">(\\d{4})<").Groups[1].Value;
        var page = site.Post(login, "btnLogin", ("txAccount", "admin"), ("txPwd", "admin"), ("txDynamicCode", code));
        Assert.Contains("试用期已到", page.Html);
        Assert.Contains("txAccount", site.Get("/Main/Default.aspx").Html);

        // a wrong code gets the same refusal: the trial check comes first
        page = site.Post(site.Get("/Default.aspx"), "btnLogin", ("txAccount", "admin"), ("txPwd", "admin"), ("txDynamicCode", "x"));
        Assert.Contains("试用期已到", page.Html);
        Assert.DoesNotContain("验证码输入不正确", page.Html);
    }

    [Fact]
    public void MainFrameShowsCompanyDepartmentUserAndShortcuts()
    {
        var site = new Site();
        Assert.Contains("main.aspx", site.Get("/Main/Default.aspx").Html);
        Site.Exec("delete from tMenuOfPerson where EmpID=1; insert into tModel (ModelID, ModelName, PModelID, URL) values (99001, '测试快捷', 11, '../Erpdesk.aspx') on conflict do nothing; insert into tMenuOfPerson (MenuID, EmpID) values (99001, 1)");
        var main = site.Get("/Main/main.aspx").Html;
        Assert.Contains("贝尔达多公司", main);
        Assert.Contains("总经理室", main);
        Assert.Contains("管理员", main);
        Assert.Contains("测试快捷", main);
        Assert.Contains("总经理室", site.Get("/Main/bottom.aspx").Html);
    }

    [Fact]
    public void MenuShowsTheSwitchedOnModulesTheUserMayOpen()
    {
        Site.Exec("insert into tModel (ModelID, ModelName, PModelID, URL) values (99011, '菜单有权', 11, '../Erpdesk.aspx'), (99012, '菜单无权', 11, '../Erpdesk.aspx'), (99013, '菜单已关', 11, '../Erpdesk.aspx') on conflict do nothing;"
            + "update tModel set Stauts = 0 where ModelID = 99013; insert into tRight values ('W', '1', 99011, 'Q', ''), ('W', '1', 99013, 'Q', '') on conflict do nothing");
        var menu = new Site().Get("/Main/menu.aspx").Html;
        Assert.Contains("菜单有权", menu);
        Assert.DoesNotContain("菜单无权", menu);
        Assert.DoesNotContain("菜单已关", menu);
    }

    [Fact]
    public void DeskListsTodaysProductionRequests()
    {
        Site.Exec("insert into tProductPlan (SheetNo, RecordTime, Memo) values ('DESK-1', current_date, '今日请求')");
        Assert.Contains("DESK-1", new Site().Get("/Erpdesk.aspx").Html);
    }

    [Fact]
    public void BarcodeIsAnImage()
    {
        var r = new HttpClient().GetAsync(Site.Url + "/BarCard.aspx?Card=12345").Result;
        Assert.Equal("image/png", r.Content.Headers.ContentType.MediaType);
        Assert.True(r.Content.ReadAsByteArrayAsync().Result.Length > 100);
    }

    [Fact]
    public void PageWithoutSessionGoesToSignIn()
    {
        var page = new Site(0).Get("/Erpdesk.aspx");
        Assert.EndsWith("/Default.aspx", page.Url);
        Assert.Contains("txAccount", page.Html);
    }
}
