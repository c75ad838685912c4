using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Rights, modules and menus: the module registry, menu shortcuts, rights groups, assigning rights
/// and their enforcement. Shares a collection with the base-data tests: both add tBaseData rows and the group editor
/// takes the new group's id as max(DataID).</summary>
[Collection("BaseData")]
public class RightsTests
{
    static readonly string U = Guid.NewGuid().ToString("N")[..6];  // names unique to this run

    static int NewEmployee(string name) =>
        Convert.ToInt32(Site.Scalar($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Account, Type, EnabledFlag) values (1, 1, '{name}', '{name}', '{name}', 0, 1) returning EmpID"));

    static int NewModule(int id, string name, int parent = 11) =>
        Site.Exec($"delete from tRight where ModelID={id}; delete from tMenuOfPerson where MenuID={id}; delete from tModel where ModelID={id}; " +
                  $"insert into tModel (ModelID, ModelName, PModelID, PModelName) select {id}, '{name}', ModelID, ModelName from tModel where ModelID={parent}");

    /// <summary>The postback target of the link in the grid row that holds the text.</summary>
    internal static string RowLink(Page page, string rowText, string linkText = "选择") =>
        Regex.Match(page.Html, @"<tr>(?:(?!</tr>).)*?" + Regex.Escape(rowText) + @"(?:(?!</tr>).)*?__doPostBack\(&#39;([^&]+)&#39;,&#39;&#39;\)"">" + linkText, RegexOptions.Singleline).Groups[1].Value;

    static int Right(string objType, object objId, int model) =>
        Convert.ToInt32(Site.Scalar($"select count(*) from tRight where ObjType='{objType}' and ObjID='{objId}' and ModelID={model}"));

    [Fact]
    public void ModuleIsAddedEditedAndDeleted()
    {
        var site = new Site();
        Site.Exec("delete from tModel where ModelID in (95012, 95011)");
        var edit = site.Get("/Power/ModelEdit.aspx?id=0");
        Assert.StartsWith("1", edit["tbCoding"]);  // proposed from the largest ModelID
        var saved = site.Post(edit, "ibnSave", ("tbID", "11"), ("tbUpName", "系统设置"), ("tbCoding", "95011"), ("tbName", "测试模块甲"));
        Assert.Contains("添加成功", saved.Html);
        Assert.Equal("ok", saved["R"]);
        Assert.Equal("测试模块甲|11", Site.Scalar("select ModelName || '|' || PModelID from tModel where ModelID=95011"));
        Assert.Contains("该编号已存在", site.Post(site.Get("/Power/ModelEdit.aspx?id=0"), "ibnSave", ("tbID", "11"), ("tbUpName", "系统设置"), ("tbCoding", "95011"), ("tbName", "重复")).Html);

        // editing shows the module's own code and keeps it
        edit = site.Get("/Power/ModelEdit.aspx?id=95011");
        Assert.Equal("95011", edit["tbCoding"]);
        Assert.Equal("测试模块甲", edit["tbName"]);
        Assert.Contains("修改成功", site.Post(edit, "ibnEdit", ("tbName", "测试模块乙")).Html);
        Assert.Equal("测试模块乙", Site.Scalar("select ModelName from tModel where ModelID=95011"));

        // the list: a module with sub-modules is refused, a leaf is deleted
        NewModule(95012, "测试子模块", 95011);
        var list = site.Get("/Power/ModelList.aspx");
        Assert.Contains("javascript:fnEdit(95011)", list.Html);
        string Box(Page p, int id) => Regex.Match(p.Html, @"name=""([^""]+)"" /><a href=""javascript:fnEdit\(" + id + @"\)""").Groups[1].Value;
        Assert.Contains("该数值正被使用", site.Post(list, "imbDel", (Box(list, 95011), "on")).Html);
        Assert.Equal(1L, Site.Scalar("select count(*) from tModel where ModelID=95011"));
        list = site.Get("/Power/ModelList.aspx");
        site.Post(list, "imbDel", (Box(list, 95012), "on"));
        Assert.Equal(0L, Site.Scalar("select count(*) from tModel where ModelID=95012"));
    }

    [Fact]
    public void MenuShortcutsAreAddedAndRemovedForTheUserOnly()
    {
        NewModule(95021, "测试快捷甲");
        int me = NewEmployee($"r5{U}menu1"), other = NewEmployee($"r5{U}menu2");
        Site.Exec($"insert into tMenuOfPerson (MenuID, EmpID) values (95021, {other})");
        var site = new Site(me);
        var page = site.Post(site.Get("/Power/MenuList.aspx"), "ddlModel", ("ddlModel", "11"));
        Assert.Contains("value='95021' checked", page.Html);  // switched on
        page = site.Post(page, "Button1", ("chkID", "95021"));
        Assert.Contains("测试快捷甲", Regex.Match(page.Html, @"id=""KDataGrid2"".*?</table>", RegexOptions.Singleline).Value);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tMenuOfPerson where EmpID={me} and MenuID=95021"));
        Assert.Contains("测试快捷甲", site.Get("/Main/main.aspx").Html);

        page = site.Post(page, "Button2", ("chkID1", "95021"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tMenuOfPerson where EmpID={me} and MenuID=95021"));
        Assert.Equal(1L, Site.Scalar($"select count(*) from tMenuOfPerson where EmpID={other} and MenuID=95021"));
    }

    [Fact]
    public void RightsGroupIsSavedWithItsMembers()
    {
        int a = NewEmployee($"r5{U}grp1"), b = NewEmployee($"r5{U}grp2");
        var site = new Site();
        var edit = site.Get("/Config/PowerEmpEdit.aspx?UpDataType=add&DataType=15");
        edit = site.Post(edit, "btnAddEmp", ("getNewProList", $"{a},{b}"));
        Assert.Contains($"r5{U}grp1", edit.Html);
        Assert.Contains($"r5{U}grp2", edit.Html);
        Assert.Contains("添加成功", site.Post(edit, "ImageButton1", ("TextBox1", $"测试权限组R5{U}"), ("RadioButtonList1", "1")).Html);
        var id = Convert.ToInt32(Site.Scalar($"select DataID from tBaseData where DataType=15 and DataValue='测试权限组R5{U}'"));
        Assert.Equal(2L, Site.Scalar($"select count(*) from tGroupEmployee where DataID={id}"));
        Assert.Contains($"测试权限组R5{U}", site.Get("/Config/PowerEmpList.aspx").Html);

        // edit: one member removed, the group disabled
        edit = site.Get($"/Config/PowerEmpEdit.aspx?UpDataType=updata&Id={id}&DataType=15");
        Assert.Contains($"r5{U}grp2", edit.Html);
        edit = site.PostBack(edit, RowLink(edit, $"r5{U}grp2", "移除"), "");
        Assert.DoesNotContain($"r5{U}grp2", edit.Html);
        Assert.Contains("修改成功", site.Post(edit, "ImageButton1", ("RadioButtonList1", "0")).Html);
        Assert.Equal($"{a}", Site.Scalar($"select string_agg(EmpID::text, ',') from tGroupEmployee where DataID={id}"));
        Assert.Equal(0, Site.Scalar($"select Enabled from tBaseData where DataID={id}"));

        // a group that has members is in use: the list refuses to delete it
        var list = site.Post(site.Get("/Config/PowerEmpList.aspx"), "btnDel", ("chkID", $"{id}"));
        Assert.Contains("该数据可能正在被使用", list.Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tBaseData where DataID={id}"));
    }

    [Fact]
    public void WorkerRightsReplaceOnlyThatWorkersRightsUnderTheTopModule()
    {
        NewModule(95031, "测试授权甲");
        NewModule(95032, "测试授权乙");
        NewModule(95033, "测试他处", 12);
        int emp = NewEmployee($"r5{U}worker");
        Site.Exec($"insert into tRight values ('W', '{emp}', 95032, 'Q', ''), ('W', '{emp}', 95033, 'Q', ''), ('W', '1', 95032, 'Q', '')");

        var site = new Site();
        var page = site.Get("/Power/RightSetWorker.aspx");
        page = site.Post(page, "ddlModel", ("ddlModel", "11"));
        page = site.PostBack(page, RowLink(page, $"r5{U}worker"), "");
        Assert.Contains("name=chkID value=95032 checked", page.Html);
        Assert.Contains("name=op_95032 value=Q checked>查询", page.Html);
        Assert.Contains("name=op_95031 value=A>新增", page.Html);

        page = site.Post(page, "btnSave", ("chkID", "95031"), ("op_95031", "Q,A"), ("ra_95031", "本部门"));
        Assert.Contains("成功保存权限配置数据", page.Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tRight where ObjType='W' and ObjID='{emp}' and ModelID=95031 and Operator='Q,A' and Range='本部门'"));
        Assert.Equal(0, Right("W", emp, 95032));   // not ticked: taken away
        Assert.Equal(1, Right("W", emp, 95033));   // another top module: kept
        Assert.Equal(1, Right("W", 1, 95032));     // another worker: kept
        Assert.Contains("name=chkID value=95031 checked", page.Html);
    }

    [Fact]
    public void RightGivenToAGroupReachesItsMembersAndTakingItAwayDisablesTheButton()
    {
        int emp = NewEmployee($"r5{U}member");
        var gid = Convert.ToInt32(Site.Scalar($"insert into tBaseData (DataValue, DataType, Enabled) values ('测试组授权R5{U}', 15, 1) returning DataID"));
        Site.Exec($"insert into tGroupEmployee values ({gid}, {emp})");
        var member = new Site(emp);
        const string refused = "alert(&#39;对不起！您没有权限...&#39;); return false;";
        Assert.Contains(refused, member.Get("/Config/PowerEmpList.aspx").Html);

        // the group gets 权限组 (11027) through the rights-group page
        var site = new Site();
        var page = site.Post(site.Get("/Power/RightSetRole.aspx"), "ddlModel", ("ddlModel", "11"));
        page = site.PostBack(page, RowLink(page, $"测试组授权R5{U}"), "");
        Assert.Contains("name=op_11027 value=A>新增", page.Html);
        page = site.Post(page, "btnSave", ("chkID", "11027"), ("op_11027", "Q,A,M,D"));
        Assert.Contains("成功保存权限配置数据", page.Html);
        Assert.Equal(1, Right("R", gid, 11027));
        Assert.DoesNotContain(refused, member.Get("/Config/PowerEmpList.aspx").Html);

        // a disabled group grants nothing
        Site.Exec($"update tBaseData set Enabled=0 where DataID={gid}");
        Assert.Contains(refused, member.Get("/Config/PowerEmpList.aspx").Html);
        Site.Exec($"update tBaseData set Enabled=1 where DataID={gid}");

        // taken away on the module page (every group's right on 11027 is what is ticked there: none)
        page = site.Get("/Power/RightSetModel.aspx");
        page = site.PostBack(page, RowLink(page, "11027　权限组"), "");
        page = site.Post(page, "ObjType", ("ObjType", "R"));
        Assert.Contains($"name=chkID value={gid} checked", page.Html);
        page = site.Post(page, "btnSave", ("chkID", ""));
        Assert.Contains("成功保存权限配置数据", page.Html);
        Assert.Equal(0, Right("R", gid, 11027));
        Assert.Equal(1, Right("W", 1, 11027));  // the workers' rights on it are another list
        Assert.Contains(refused, member.Get("/Config/PowerEmpList.aspx").Html);
    }

    [Fact]
    public void ModuleRightsAreSavedForEveryWorker()
    {
        NewModule(95041, "测试模块授权");
        int emp = NewEmployee($"r5{U}model");
        Site.Exec("insert into tRight values ('W', '1', 95041, 'Q', '')");
        var site = new Site();
        var page = site.Get("/Power/RightSetModel.aspx");
        page = site.PostBack(page, RowLink(page, "95041　测试模块授权"), "");
        Assert.Contains($"r5{U}model", page.Html);
        Assert.Contains("name=chkID value=1 checked", page.Html);
        page = site.Post(page, "btnSave", ("chkID", $"1,{emp}"), ("op_1", "Q,A,M,D,C"), ("op_" + emp, "Q"), ("ra_" + emp, "全部"));
        Assert.Contains("成功保存权限配置数据", page.Html);
        Assert.Equal("Q,A,M,D,C", Site.Scalar("select Operator from tRight where ObjType='W' and ObjID='1' and ModelID=95041"));
        Assert.Equal("Q|全部", Site.Scalar($"select Operator || '|' || Range from tRight where ObjType='W' and ObjID='{emp}' and ModelID=95041"));
    }

    [Fact]
    public void RefusalIsExplained()
    {
        var site = new Site();
        var page = site.Get("/Power/HaveNoRight.aspx?pErrType=1&pOperator=A&pModelID=11020");
        Assert.Contains("11020　人员授权", page.Html);
        Assert.Contains("系统设置", page.Html);
        Assert.Contains("新增", page.Html);
        Assert.Contains("您还没有登录", site.Get("/Power/HaveNoRight.aspx?pErrType=0").Html);
    }
}
