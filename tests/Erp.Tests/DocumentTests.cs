using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Internal documents: compose and send, my documents, inbox and signing, replies.</summary>
public class DocumentTests
{
    static int NewEmployee(string name) =>
        Convert.ToInt32(Site.Scalar($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Account, Type) values (1, 1, '{name}', '{name}', '{name}', 0) returning EmpID"));

    static Page Compose(Site site, string no, string title, string sendTo)
    {
        var form = site.Get("/AdminCenter/SendDoc.aspx");
        return site.Post(form, "btnSend", ("txDocNO1", no), ("txTitle", title), ("txObject", "各部门"), ("txContent", title + "的正文"), ("txSendTo", sendTo));
    }

    static readonly HttpClient Http = new();

    /// <summary>Posts the page's upload button with a file, as a browser does (multipart).</summary>
    static string Upload(Page form, string button, string fileName)
    {
        var content = new MultipartFormDataContent();
        foreach (var f in form.Fields) content.Add(new StringContent(f.Value), f.Key);
        content.Add(new StringContent("上传"), form.Name(button));
        content.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes("附件正文")), "file", fileName);
        var request = new HttpRequestMessage(HttpMethod.Post, form.Url) { Content = content };
        request.Headers.Add("Cookie", "erptest=1");
        return Http.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void SentDocumentReachesTheChosenRecipientsOnlyAndReadingSignsIt()
    {
        int a = NewEmployee("收文甲"), b = NewEmployee("收文乙"), other = NewEmployee("旁观丙");
        var site = new Site();
        // recipients picked by person: the picker's ids become names
        var form = site.Get("/AdminCenter/SendDoc.aspx");
        Assert.Equal("管理员", form["txSendPerson"]);
        form = site.Post(form, "btnSelectEmp", ("txSendToHidden", $"{a},{b}"));
        Assert.Equal("收文甲,收文乙,", form["txSendTo"]);
        var sent = site.Post(form, "btnSend", ("txDocNO1", "GW-001"), ("txTitle", "关于放假的通知"), ("txContent", "五一放假三天"));
        Assert.Contains("发送成功", sent.Html);
        int doc = Convert.ToInt32(Site.Scalar("select DocID from tDocMain where DocNo='GW-001' and sType=1 and SendName='管理员'"));
        Assert.Equal("收文甲,收文乙", Site.Scalar($"select string_agg(RevName, ',' order by RevID) from tDocRS where DocID={doc}"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDocRS where DocID={doc} and Status<>0"));

        var inboxA = new Site(a).Get("/AdminCenter/NewDoc.aspx");
        Assert.Contains("关于放假的通知", inboxA.Html);
        Assert.Contains("未签收", inboxA.Html);
        Assert.DoesNotContain("关于放假的通知", new Site(other).Get("/AdminCenter/NewDoc.aspx").Html);
        Assert.Contains("关于放假的通知", new Site(b).Get("/AdminCenter/NewDoc.aspx").Html);

        // reading it: the dialog returns 2 while unsigned, the inbox then signs it (status and time), once
        var siteA = new Site(a);
        int rev = Convert.ToInt32(Site.Scalar($"select RevID from tDocRS where DocID={doc} and RevName='收文甲'"));
        var read = siteA.Get($"/AdminCenter/seereceive.aspx?revid={rev}");
        Assert.Contains("五一放假三天", read.Html);
        Assert.Contains("window.returnValue=2", read.Html);
        Assert.Equal("", read["txRevTime"]);
        var inbox = siteA.Get("/AdminCenter/NewDoc.aspx");
        Assert.Contains($"seereceive.aspx?revid={rev}", inbox.Html);
        inbox = siteA.Post(inbox, "__none", ("txTemp", rev.ToString()), ("txReturn", "2"));
        Assert.DoesNotContain("关于放假的通知", inbox.Html);          // the unsigned list no longer holds it
        Assert.Equal(1, Site.Scalar($"select Status from tDocRS where RevID={rev}"));
        Assert.Equal(DateTime.Today, ((DateTime)Site.Scalar($"select RevTime from tDocRS where RevID={rev}")).Date);
        read = siteA.Get($"/AdminCenter/seereceive.aspx?revid={rev}");
        Assert.DoesNotContain("window.returnValue=2", read.Html);
        Assert.NotEqual("", read["txRevTime"]);
        Assert.Contains("已签收", siteA.Post(siteA.Get("/AdminCenter/NewDoc.aspx"), "btnAlreadyRev").Html);
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDocRS where DocID={doc} and Status=0 and RevName='收文甲'"));
        Assert.Contains("关于放假的通知", siteA.Post(siteA.Get("/AdminCenter/NewDoc.aspx"), "btnSearch", ("txTitle", "放假")).Html);

        // the sender sees who received it; it cannot be deleted while a recipient has not signed
        var mine = site.Post(site.Get("/AdminCenter/DocMain.aspx"), "btnSendDoc");
        Assert.Contains("关于放假的通知", mine.Html);
        var rec = site.Get($"/AdminCenter/SeeSendRev.aspx?docid={doc}");
        Assert.Equal("收文甲,收文乙", rec["txRevPerson"]);
        Assert.Contains("还有人员未签收", site.Post(mine, "btnDel", ("chkID", doc.ToString())).Html);
        Site.Exec($"update tDocRS set Status=1 where DocID={doc}");
        site.Post(site.Post(site.Get("/AdminCenter/DocMain.aspx"), "btnSendDoc"), "btnDel", ("chkID", doc.ToString()));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDocMain where DocID={doc}"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDocRS where DocID={doc}"));
    }

    [Fact]
    public void DraftIsSeenByItsAuthorOnlyAndPublishedLater()
    {
        int author = NewEmployee("拟稿丁"), reader = NewEmployee("收文戊");
        var site = new Site(author);
        var form = site.Get("/AdminCenter/SendDoc.aspx");
        Assert.Contains("保存成功", site.Post(form, "btnSaveToDraft", ("txDocNO1", "GW-D01"), ("txTitle", "草稿公文"), ("txContent", "未定稿")).Html);
        int doc = Convert.ToInt32(Site.Scalar("select DocID from tDocMain where DocNo='GW-D01' and sType=0 and SendName='拟稿丁'"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDocRS where DocID={doc}"));
        Assert.Contains("草稿公文", site.Get("/AdminCenter/DocMain.aspx").Html);
        Assert.DoesNotContain("草稿公文", new Site().Get("/AdminCenter/DocMain.aspx").Html);
        Assert.DoesNotContain("草稿公文", new Site(reader).Get("/AdminCenter/NewDoc.aspx").Html);

        // publish the draft to a person and a department
        var draft = site.Get($"/AdminCenter/SeeSendRev.aspx?docid={doc}");
        Assert.Equal("草稿公文", draft["txDocTitle"]);
        draft = site.Post(draft, "btnSelectDep", ("txdepid", "1"));
        Assert.Equal("总经理室,", draft["txDep"]);
        var sent = site.Post(draft, "btnSend", ("txRevPerson", "收文戊,"), ("txContent", "已定稿"));
        Assert.Contains("发送成功", sent.Html);
        Assert.Equal(1, Site.Scalar($"select sType from tDocMain where DocID={doc}"));
        Assert.Equal("已定稿", Site.Scalar($"select Description from tDocMain where DocID={doc}"));
        Assert.Equal(1L, Site.Scalar($"select count(*) from tDocRS where DocID={doc} and RevName='收文戊' and Status=0"));
        Assert.Equal(1L, Site.Scalar($"select count(*) from tDocRS where DocID={doc} and RevDepName='总经理室' and Status=1"));
        Assert.Contains("草稿公文", new Site(reader).Get("/AdminCenter/NewDoc.aspx").Html);
        Assert.Contains("草稿公文", new Site(reader).Post(new Site(reader).Get("/AdminCenter/NewDoc.aspx"), "btnbmgw").Html);

        // a draft is deleted by its author from the drafts list
        site.Post(site.Get("/AdminCenter/SendDoc.aspx"), "btnSaveToDraft", ("txDocNO1", "GW-D02"), ("txTitle", "废弃草稿"));
        int d2 = Convert.ToInt32(Site.Scalar("select DocID from tDocMain where DocNo='GW-D02'"));
        site.Post(site.Get("/AdminCenter/DocMain.aspx"), "btnDel", ("chkID", d2.ToString()));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDocMain where DocID={d2}"));
    }

    [Fact]
    public void AttachmentIsStoredUnderDocFilesAndShownToTheRecipient()
    {
        int r = NewEmployee("附件庚");
        var html = Upload(new Site().Get("/AdminCenter/SendDoc.aspx"), "btnUpFile", "minutes-a01.txt");
        Assert.Contains("value=\"minutes-a01.txt,\"", html);
        Assert.Equal("附件正文", Http.GetStringAsync(Site.Url + "/AdminCenter/DocFiles/minutes-a01.txt").Result);

        var site = new Site();
        Assert.Contains("发送成功", site.Post(site.Get("/AdminCenter/SendDoc.aspx"), "btnSend", ("txDocNO1", "GW-A01"), ("txTitle", "带附件的公文"),
            ("txSendTo", "附件庚,"), ("txAttach", "minutes-a01.txt,")).Html);
        int rev = Convert.ToInt32(Site.Scalar("select RevID from tDocRS R join tDocMain D using (DocID) where D.DocNo='GW-A01' and D.DocUrl='minutes-a01.txt'"));
        Assert.Contains("../AdminCenter/DocFiles/minutes-a01.txt", new Site(r).Get($"/AdminCenter/seereceive.aspx?revid={rev}").Html);

        // a name with an apostrophe keeps its link whole, on upload and where the author opens the draft that holds it
        Assert.Contains("href='DocFiles/O&#39;Neil-a02.txt'", Upload(site.Get("/AdminCenter/SendDoc.aspx"), "btnUpFile", "O'Neil-a02.txt"));
        site.Post(site.Get("/AdminCenter/SendDoc.aspx"), "btnSaveToDraft", ("txDocNO1", "GW-A02"), ("txTitle", "带附件的草稿"), ("txAttach", "O'Neil-a02.txt,"));
        var draft = site.Get($"/AdminCenter/SeeSendRev.aspx?docid={Site.Scalar("select DocID from tDocMain where DocNo='GW-A02'")}");
        Assert.Contains("href='DocFiles/O&#39;Neil-a02.txt'", draft.Html);
        Assert.Contains("href='DocFiles/O&#39;Neil-a03.txt'", Upload(draft, "btnUpFile", "O'Neil-a03.txt"));
    }

    [Fact]
    public void RecipientRepliesAndTheSenderSeesTheReplies()
    {
        int r = NewEmployee("回复己");
        var site = new Site();
        Assert.Contains("发送成功", Compose(site, "GW-R01", "请反馈意见", "回复己,").Html);
        int doc = Convert.ToInt32(Site.Scalar("select DocID from tDocMain where DocNo='GW-R01'"));
        int rev = Convert.ToInt32(Site.Scalar($"select RevID from tDocRS where DocID={doc}"));
        var me = new Site(r);
        var info = me.Get($"/AdminCenter/ReInfo.aspx?receiveAnswer=1&revid={rev}");
        Assert.Equal("GW-R01", info["txNo"]);
        var answer = me.Get($"/AdminCenter/Answer.aspx?revid={rev}");
        Assert.Equal("请反馈意见", answer["txTitle"]);
        Assert.Equal("回复己", answer["txName"]);
        Assert.Contains("href='DocFiles/O&#39;Neil-r01.txt'", Upload(answer, "btnUpfile", "O'Neil-r01.txt"));
        Assert.Contains("发送成功", me.Post(answer, "btnSend", ("txAnswerContent", "同意，无其他意见")).Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tDocReInfo where DocID={doc} and RePersonName='回复己' and Content='同意，无其他意见'"));
        info = me.Post(info, "__none", ("txReturn", "1"));
        Assert.Contains("同意，无其他", info.Html);
        var all = site.Get($"/AdminCenter/ReInfo.aspx?receiveAnswer=0&docid={doc}");
        Assert.Contains("回复己", all.Html);
        Assert.Contains("贝尔达多公司", all.Html);
        Assert.DoesNotContain("btnAnswer", all.Html);
        string previous = Regex.Match(all.Html, @"__doPostBack\((?:'|&#39;)([^'&]+)(?:'|&#39;)[^>]*>上一页<").Groups[1].Value;
        Assert.Contains("回复己", site.PostBack(all, previous, "").Html);   // the previous page of the first page stays on it

        var menu = site.Get("/Main/menu.aspx").Html;
        foreach (var u in new[] { "SendDoc", "DocMain", "NewDoc" })
            Assert.Contains($"../AdminCenter/{u}.aspx", menu);
    }
}
