using System.Net;
using System.Text.RegularExpressions;
using Npgsql;

namespace Erp.Tests;

/// <summary>A page as the browser got it: its address, status, HTML and the fields its form would post.</summary>
public class Page
{
    public string Url;
    public int Status;
    public string Html;
    public Dictionary<string, string> Fields = new();
    public HashSet<string> Images = new();
    public Dictionary<string, string> Buttons = new();

    /// <summary>The full form name of a control, from its ID (the last part of its name).</summary>
    public string Name(string id) =>
        Fields.Keys.Concat(Images).Concat(Buttons.Keys).FirstOrDefault(n => n == id || n.EndsWith("$" + id)) ?? id;

    public string this[string id] => Fields.TryGetValue(Name(id), out var v) ? v : null;
}

/// <summary>A user's browser on the running site, behind the trial check (see tests/SessionModule).</summary>
public class Site
{
    public static readonly string Url = Environment.GetEnvironmentVariable("ERP_URL") ?? "http://127.0.0.1:18080";
    public static readonly string Pg = Environment.GetEnvironmentVariable("ERP_PG") ?? "Host=127.0.0.1;Port=25432;Username=postgres;Database=erp";

    readonly HttpClient http;

    /// <param name="empId">the employee whose session the request carries; 0 for none</param>
    public Site(int empId = 1)
    {
        var cookies = new CookieContainer();
        if (empId > 0) cookies.Add(new Uri(Url), new Cookie("erptest", empId.ToString()));
        http = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { BaseAddress = new Uri(Url), Timeout = TimeSpan.FromMinutes(3) };
    }

    public Page Get(string path) => Read(http.GetAsync(path).Result);

    /// <summary>Posts the page's form back with some fields changed, as a click on the control named by its ID
    /// (a submit button, an image button, or a postback link/auto-postback control through __EVENTTARGET).</summary>
    public Page Post(Page page, string click, params (string id, string value)[] fields)
    {
        var form = new Dictionary<string, string>(page.Fields);
        foreach (var (id, value) in fields) form[page.Name(id)] = value;
        string name = page.Name(click);
        if (page.Images.Contains(name)) { form[name + ".x"] = "1"; form[name + ".y"] = "1"; }
        else if (page.Buttons.TryGetValue(name, out var text)) form[name] = text;
        else
        {
            form["__EVENTTARGET"] = name;
            if (!form.ContainsKey("__EVENTARGUMENT")) form["__EVENTARGUMENT"] = "";
        }
        var content = new FormUrlEncodedContent(form);
        return Read(http.PostAsync(page.Url, content).Result);
    }

    /// <summary>Raises a postback event with an argument, as a pager or tree link does.</summary>
    public Page PostBack(Page page, string target, string argument, params (string id, string value)[] fields)
    {
        var form = new Dictionary<string, string>(page.Fields);
        foreach (var (id, value) in fields) form[page.Name(id)] = value;
        form["__EVENTTARGET"] = page.Name(target);
        form["__EVENTARGUMENT"] = argument;
        return Read(http.PostAsync(page.Url, new FormUrlEncodedContent(form)).Result);
    }

    static Page Read(HttpResponseMessage r)
    {
        var p = new Page { Url = r.RequestMessage.RequestUri.ToString(), Status = (int)r.StatusCode, Html = r.Content.ReadAsStringAsync().Result };
        foreach (Match m in Regex.Matches(p.Html, @"<(input|select|textarea)\b([^>]*)>(.*?)(?=<input|<select|<textarea|</form|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            string attrs = m.Groups[2].Value, name = Attr(attrs, "name");
            if (name == null) continue;
            string tag = m.Groups[1].Value.ToLower(), type = (Attr(attrs, "type") ?? "text").ToLower();
            if (tag == "select")
            {
                var opts = Regex.Matches(m.Groups[3].Value, @"<option\b([^>]*)>", RegexOptions.IgnoreCase);
                var sel = opts.FirstOrDefault(o => Regex.IsMatch(o.Groups[1].Value, @"\bselected\b", RegexOptions.IgnoreCase)) ?? opts.FirstOrDefault();
                if (sel != null) p.Fields[name] = WebUtility.HtmlDecode(Attr(sel.Groups[1].Value, "value") ?? "");
            }
            else if (tag == "textarea")
                p.Fields[name] = WebUtility.HtmlDecode(Regex.Match(m.Groups[3].Value, @"^(.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value);
            else if (type == "image") p.Images.Add(name);
            else if (type is "submit") p.Buttons[name] = WebUtility.HtmlDecode(Attr(attrs, "value") ?? "");
            else if (type is "button" or "reset" or "file") continue;
            else if (type is "checkbox" or "radio")
            {
                if (Regex.IsMatch(attrs, @"\bchecked\b", RegexOptions.IgnoreCase)) p.Fields[name] = WebUtility.HtmlDecode(Attr(attrs, "value") ?? "on");
            }
            else p.Fields[name] = WebUtility.HtmlDecode(Attr(attrs, "value") ?? "");
        }
        return p;
    }

    static string Attr(string attrs, string name)
    {
        var m = Regex.Match(attrs, @"\b" + name + @"\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
        return m.Success ? m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value : null;
    }

    /// <summary>The first column of the first row of a query on the site's database.</summary>
    public static object Scalar(string sql)
    {
        using var c = new NpgsqlConnection(Pg);
        c.Open();
        return new NpgsqlCommand(sql, c).ExecuteScalar();
    }

    public static int Exec(string sql)
    {
        using var c = new NpgsqlConnection(Pg);
        c.Open();
        return new NpgsqlCommand(sql, c).ExecuteNonQuery();
    }
}
