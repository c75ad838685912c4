using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Member cards: card types, cards, card transactions, points pages.</summary>
public class MemberCardTests
{
    static int NewCardType(string remark, decimal discount) =>
        Convert.ToInt32(Site.Scalar($"insert into M_membercardType (cardway, remark, discount) values ('折扣', '{remark}', {discount}) returning cardid"));

    /// <summary>Clicks the grid's "选择" link on the row that shows the text.</summary>
    static Page Select(Site site, Page list, string text)
    {
        var row = Regex.Matches(list.Html, @"<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(text)).Value;
        var target = Regex.Match(row, @"__doPostBack\(&#39;(.*?)&#39;").Groups[1].Value;
        return site.PostBack(list, target, "");
    }

    [Fact]
    public void CardTypeIsAddedChosenUpdatedAndDeleted()
    {
        var site = new Site();
        var add = site.Get("/M_membercard/membercardType_add.aspx");
        Assert.Equal("0.01", add["txtciaml"]);
        site.Post(add, "Button2", ("txtremark", "金卡测试类"));
        int id = Convert.ToInt32(Site.Scalar("select cardid from M_membercardType where remark='金卡测试类' and cardway='折扣' and discount=0.01"));

        var list = site.Get("/M_membercard/membercardType.aspx");
        Assert.Contains("金卡测试类", list.Html);
        list = Select(site, list, "金卡测试类");
        var update = site.Post(list, "btnupdate");
        Assert.EndsWith($"/M_membercard/membercardType_update.aspx?cardid={id}", update.Url);
        Assert.Equal(0.01m, decimal.Parse(update["txtciaml"]));
        Assert.Contains("修改成功", site.Post(update, "Button2", ("txtciaml", "0.85"), ("txtremark", "银卡测试类")).Html);
        Assert.Equal(0.85m, Site.Scalar($"select discount from M_membercardType where cardid={id}"));

        // deleting the chosen type removes it from the list and from the add-card form
        list = Select(site, site.Get("/M_membercard/membercardType.aspx"), "银卡测试类");
        Assert.Contains("删除成功", site.Post(list, "btnDel").Html);
        Assert.Equal(0L, Site.Scalar($"select count(*) from M_membercardType where cardid={id}"));
        Assert.DoesNotContain($"<option value=\"{id}\">", site.Get("/M_membercard/cardMaterial_add.aspx").Html);
    }

    [Fact]
    public void CardTakesItsTypesDiscountAndNumbersAreUnique()
    {
        int type = NewCardType("九折卡类", 0.9m);
        var site = new Site();
        var add = site.Get("/M_membercard/cardMaterial_add.aspx");
        Assert.Contains($"<option value=\"{type}\">", add.Html);
        add = site.Post(add, "DropDownList1", ("DropDownList1", type.ToString()));
        Assert.Equal(0.9m, decimal.Parse(add["txtzekou"]));
        var saved = site.Post(add, "Button2", ("txtMembernumber", "880001"), ("txtMembername", "会员甲"), ("txttel", "13700000000"));
        Assert.EndsWith("/M_membercard/cardMaterial.aspx", saved.Url);
        int id = Convert.ToInt32(Site.Scalar($"select id from M_membercardType t join M_cardMaterial c using (cardid) where c.Membernumber=880001 and t.cardid={type}"));
        Assert.Contains("会员甲", saved.Html);
        Assert.Contains("0.90", saved.Html);

        // the same member number is refused
        add = site.Post(site.Get("/M_membercard/cardMaterial_add.aspx"), "DropDownList1", ("DropDownList1", type.ToString()));
        var again = site.Post(add, "Button2", ("txtMembernumber", "880001"), ("txtMembername", "会员乙"));
        Assert.Contains("该会员卡号已存在", again.Html);
        Assert.Equal(1L, Site.Scalar("select count(*) from M_cardMaterial where Membernumber=880001"));
        Assert.Contains("会员卡号必须是数字", site.Post(add, "Button2", ("txtMembernumber", "abc"), ("txtMembername", "会员乙")).Html);

        // choose the card, change it
        var list = Select(site, site.Get("/M_membercard/cardMaterial.aspx"), "会员甲");
        var update = site.Post(list, "btnupdate");
        Assert.EndsWith($"/M_membercard/cardMaterial_update.aspx?id={id}", update.Url);
        Assert.Equal("880001", update["txtMembernumber"]);
        Assert.Contains("修改成功", site.Post(update, "Button2", ("txtMembername", "会员丙")).Html);
        Assert.Equal("会员丙", Site.Scalar($"select Membername from M_cardMaterial where id={id}"));

        list = Select(site, site.Get("/M_membercard/cardMaterial.aspx"), "会员丙");
        Assert.Contains("删除成功", site.Post(list, "btnDel").Html);
        Assert.Equal(0L, Site.Scalar($"select count(*) from M_cardMaterial where id={id}"));
    }

    [Fact]
    public void TransactionsAreListedAndFiltered()
    {
        Site.Exec("insert into M_membertransaction (dates, Productid, num, Category, cardid) values ('2024-06-01', 1, 1, '续卡', 99101), ('2024-06-02', 1, 2, '赠卡', 99102)");
        var site = new Site();
        var list = site.Get("/M_membercard/membertransaction.aspx");
        Assert.Contains("99101", list.Html);
        Assert.Contains("99102", list.Html);
        var byCard = site.Post(list, "btnupdate", ("txtmcard", "99102"));
        Assert.Contains("赠卡", byCard.Html);
        Assert.DoesNotContain("99101", byCard.Html);
        var byDate = site.Post(list, "btnupdate", ("txtdates", "2024-06-01"));
        Assert.Contains("99101", byDate.Html);
        Assert.DoesNotContain("99102", byDate.Html);

        Assert.Equal(200, site.Get("/M_membercard/IntegralIncrease.aspx").Status);
        Assert.Equal(200, site.Get("/M_membercard/IntegralIncrease_add.aspx").Status);
        var menu = site.Get("/Main/menu.aspx").Html;
        foreach (var u in new[] { "membercardType", "cardMaterial", "membertransaction", "IntegralIncrease" })
            Assert.Contains($"../M_membercard/{u}.aspx", menu);
    }
}
