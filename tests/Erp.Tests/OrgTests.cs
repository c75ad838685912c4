using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Helpers of the organisation tests.</summary>
static class Org
{
    static int n;
    /// <summary>A name no other test uses.</summary>
    public static string Unique(string prefix) => prefix + DateTime.Now.ToString("HHmmssfff") + Interlocked.Increment(ref n);

    /// <summary>The form name of the checkbox of the tree node showing this text.</summary>
    public static string TreeBox(Page p, string text)
    {
        var m = Regex.Match(p.Html, "name=\"([^\"]*\\$c[0-9.]+)\" /><a href=\"[^\"]*\">" + Regex.Escape(text) + "</a>");
        Assert.True(m.Success, "no tree node " + text);
        return m.Groups[1].Value;
    }

    /// <summary>The postback target of a grid row's link (select, delete) in the row showing this text.</summary>
    public static string RowLink(Page p, string text)
    {
        var row = Regex.Matches(p.Html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).First(r => r.Value.Contains(">" + text + "<")).Value;
        return Regex.Match(row, "__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value;
    }

    public static int Id(string sql) => Convert.ToInt32(Site.Scalar(sql));

    /// <summary>A company (and a department of it) of the test's own.</summary>
    public static (int comp, int dept) Company(string name)
    {
        int comp = Id($"insert into tCompany (CompNO, CompName) values ('T', '{name}') returning CompID");
        int dept = Id($"insert into tDepartment (CompID, DeptNO, DeptName) values ({comp}, 'T', '{name}部') returning DeptID");
        return (comp, dept);
    }

    /// <summary>A staff record (tCompanyEmployee) of the test's own.</summary>
    public static int Staff(string name, int comp = 1, int dept = 1) =>
        Id($"insert into tCompanyEmployee (CompID, DeptID, EmpNO, EmpName, Sex, Birthday, eType) values ({comp}, {dept}, '{name}', '{name}', '女', '1990-05-06', 0) returning EmpID");

    /// <summary>A system user (tEmployee) without any rights.</summary>
    public static int User(string name, int comp = 1, int dept = 1) =>
        Id($"insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Account, Password, Birthday, Type, EnabledFlag) values ({comp}, {dept}, '{name}', '{name}', '{name}', 'x', '1990-01-01', 0, 1) returning EmpID");
}

/// <summary>Companies, departments, areas and system users.</summary>
public class OrgTests
{
    readonly Site site = new();

    [Fact]
    public void CompanyFormAddsChildAndTreeDeletesIt()
    {
        string name = Org.Unique("子公司");
        var page = site.Get("/Config/CompDoc.aspx?ID=1");
        page = site.Post(page, "ibnEditDown");                      // 添加下级: a number from the sheet code (GS...)
        Assert.StartsWith("GS", page["tbComNo"]);
        page = site.Post(page, "ibnSave", ("tbComNewName", name), ("tbComMan", "张三"));
        Assert.Contains(name, page.Html);                           // the tree is read again
        Assert.Equal(1, Org.Id($"select ParentCompID from tCompany where CompName='{name}'"));
        int id = Org.Id($"select CompID from tCompany where CompName='{name}'");

        // its own form: change and save
        page = site.Get("/Config/CompDoc.aspx?ID=" + id);
        Assert.Equal("张三", page["tbComMan"]);
        site.Post(page, "ibnSave", ("tbComNewName", name), ("tbComFax", "0755-1"));
        Assert.Equal("0755-1", Site.Scalar($"select Fax from tCompany where CompID={id}"));

        // the company tree: edit opens CompDoc, delete removes the checked company
        page = site.Get("/Config/TCompany.aspx");
        Assert.Contains($"javascript:fnEdit({id})", page.Html);
        Assert.Contains("CompDoc.aspx", page.Html);
        site.Post(page, "imbDel", (Org.TreeBox(page, name), "on"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tCompany where CompID={id}"));
    }

    [Fact]
    public void CompanyListDeletesCheckedRows()
    {
        string name = Org.Unique("列表公司");
        int id = Org.Id($"insert into tCompany (CompNO, CompName) values ('L', '{name}') returning CompID");
        var page = site.Get("/Config/Company.aspx");
        var row = Regex.Matches(page.Html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).First(r => r.Value.Contains(name)).Value;
        Assert.Single(Regex.Matches(page.Html, ">公司ID<"));          // the columns once (Page_Init is wired once)
        string box = Regex.Match(row, "name=\"([^\"]*CheckBox1)\"").Groups[1].Value;
        site.Post(page, "Butdel", (box, "on"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tCompany where CompID={id}"));
    }

    [Fact]
    public void DepartmentEditorAddsEditsAndTreeDeletes()
    {
        var (comp, _) = Org.Company(Org.Unique("部门公司"));
        string name = Org.Unique("研发部");
        var page = site.Get($"/Config/TDepartmentEdit.aspx?id=0&pid={comp}");
        Assert.Matches("^BM\\d{5}$", page["TbDeptNo"]);              // sheet code + serial
        page = site.Post(page, "ibnSave", ("tbComID", comp.ToString()), ("tbDeptName", name), ("tbDeptMan", "李四"));
        Assert.Contains("添加成功", page.Html);
        Assert.Equal("ok", page["R"]);
        int id = Org.Id($"select DeptID from tDepartment where DeptName='{name}' and CompID={comp}");

        page = site.Get("/Config/TDepartmentEdit.aspx?id=" + id);
        Assert.Equal("李四", page["tbDeptMan"]);
        page = site.Post(page, "ibnEdit", ("tbDeptTel", "123"));
        Assert.Contains("修改成功", page.Html);
        Assert.Equal("123", Site.Scalar($"select Tel from tDepartment where DeptID={id}"));

        page = site.Get($"/Config/TDepartment.aspx?pid={comp}&pname=x");
        Assert.Contains($"javascript:fnEdit({id})", page.Html);
        site.Post(page, "Imagebutton1", (Org.TreeBox(page, name), "on"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDepartment where DeptID={id}"));
    }

    [Fact]
    public void DepartmentTreeFormAddsSubDepartment()
    {
        var (comp, dept) = Org.Company(Org.Unique("树形公司"));
        string name = Org.Unique("下级部");
        var page = site.Get($"/Config/DeptDoc.aspx?cID={comp}&ID={dept}");
        page = site.Post(page, "ibnEditDown");
        page = site.Post(page, "ibnSave", ("tbDeptName", name));
        Assert.Contains(name, page.Html);
        Assert.Equal(dept, Org.Id($"select ParentDeptID from tDepartment where DeptName='{name}' and CompID={comp}"));
    }

    [Fact]
    public void AreaEditorAddsAndRefusesADuplicateName()
    {
        string name = Org.Unique("华南");
        var page = site.Get("/Config/tAreaEdit.aspx?id=0");
        page = site.Post(page, "ibnSave", ("tbName", name));
        Assert.Contains("添加成功", page.Html);
        page = site.Post(site.Get("/Config/tAreaEdit.aspx?id=0"), "ibnSave", ("tbName", name));
        Assert.Contains("该数值已存在", page.Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tArea where AreaName='{name}'"));

        int id = Org.Id($"select AreaID from tArea where AreaName='{name}'");
        page = site.Get("/Config/tArea.aspx");
        Assert.Contains($"javascript:fnEdit({id})", page.Html);
        site.Post(page, "imbDel", (Org.TreeBox(page, name), "on"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tArea where AreaID={id}"));
    }

    [Fact]
    public void SystemUserIsAddedWithHashedPasswordAndAnAccountInUseIsRefused()
    {
        string name = Org.Unique("用户");
        int staff = Org.Staff(name);
        string url = "/Config/TEmpInPut.aspx?UpDataType=add&ID=0&ComID=1&ComName=x&page=1";
        // the staff picker fills the staff record, department and birthday
        var fields = new[] { ("tbEmpID", staff.ToString()), ("TxtEmpNm", name), ("tbDeptID", "1"), ("tbBirthday", "1990/5/6 0:00:00"),
                             ("TxtEmpNo", name), ("TxtAccount", name), ("TxtPassWord", "secret") };
        var page = site.Post(site.Get(url), "IButSave", fields);
        Assert.Contains("添加成功", page.Html);
        string sha1 = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes("secret")));
        Assert.Equal(sha1, Site.Scalar($"select Password from tEmployee where Account='{name}'"));
        Assert.Equal(staff, Org.Id($"select cEmpID from tEmployee where Account='{name}'"));
        Assert.Equal(1, Org.Id($"select EnabledFlag from tEmployee where Account='{name}'"));

        page = site.Post(site.Get(url), "IButSave", fields);
        Assert.Contains($"帐号{name}已经存在", page.Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tEmployee where Account='{name}'"));

        // edit: disable; the password stays when left empty
        int id = Org.Id($"select EmpID from tEmployee where Account='{name}'");
        page = site.Get($"/Config/TEmpInPut.aspx?UpDataType=updata&ID={id}&ComID=1&ComName=x&page=1");
        page = site.Post(page, "imgEdit", ("RButEnabledFlag", "0"));
        Assert.Contains("修改成功", page.Html);
        Assert.Equal(0, Org.Id($"select EnabledFlag from tEmployee where EmpID={id}"));
        Assert.Equal(sha1, Site.Scalar($"select Password from tEmployee where EmpID={id}"));
    }

    [Fact]
    public void UserListSearchesAndDeletes()
    {
        string name = Org.Unique("列表用户");
        int id = Org.User(name);
        var page = site.Get("/Config/TEmployee.aspx?pid=1&id=1&pname=x&cname=y");
        page = site.Post(page, "bnSerach", ("tbEmpName", name));
        Assert.Contains(name, page.Html);
        Assert.DoesNotContain(">admin<", page.Html);
        site.Post(page, "IButDel", ("chkID", id.ToString()));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tEmployee where EmpID={id}"));
    }

    [Fact]
    public void PagesHideWhatTheUserHasNoRightTo()
    {
        int user = Org.User(Org.Unique("无权"));
        var userSite = new Site(user);
        var page = userSite.Get("/Config/TCompany.aspx");
        Assert.DoesNotContain("imbDel", page.Html);                      // no D: no delete
        Assert.Contains("没有权限", page.Html);                            // no A: adding alerts
        Assert.DoesNotContain("fnEdit(1)", page.Html);                   // no M: plain links
        Assert.Contains("你没有权限", userSite.Get("/Config/TEmployee.aspx").Html);   // no Q: the list closes
        Site.Exec($"insert into tRight (ObjType, ObjID, ModelID, Operator, Range) values ('W', '{user}', 11001, 'Q,D', '')");
        Assert.Contains("imbDel", userSite.Get("/Config/TCompany.aspx").Html);
    }

    [Fact]
    public void MenuOpensThePages()
    {
        var menu = site.Get("/Main/menu.aspx").Html;
        foreach (var url in new[] { "TCompany", "TDepartment", "TEmployee", "StoreHouse", "SheetCode", "tArea", "DocHead", "Company", "DeptDoc", "RetailStoreroom", "Back_Database", "DataClear" })
            Assert.Contains($"../Config/{url}.aspx", menu);
        Assert.Contains("../Humanres/EmployeeView.aspx", menu);
        foreach (var shell in new[] { "/Config/Index.aspx", "/Config/Comupdata.aspx", "/Humanres/Index.aspx" })
            Assert.Equal(200, site.Get(shell).Status);
    }
}

/// <summary>Storehouses, storeroom access, document numbering and headers.</summary>
public class SettingsTests
{
    readonly Site site = new();

    [Fact]
    public void StorehouseTreeAddsChildEditsAndDeletes()
    {
        string parent = Org.Unique("总仓"), child = Org.Unique("分仓");
        int pid = Org.Id($"insert into tStoreHouse (HouseName, AreaNums) values ('{parent}', 0) returning StoreHouseID");
        var page = site.Get("/Config/StoreHouse.aspx?ID=" + pid);
        Assert.Equal(parent, page["tbHouseName"]);
        page = site.Post(page, "ibnEditDown");
        page = site.Post(page, "ibnSave", ("tbHouseName", child), ("tbJoinMan", "王五"), ("tbArea", "12.5"));
        Assert.Contains(child, page.Html);
        int id = Org.Id($"select StoreHouseID from tStoreHouse where HouseName='{child}' and ParentHouseID={pid}");
        Assert.Equal(12.5m, Site.Scalar($"select AreaNums from tStoreHouse where StoreHouseID={id}"));

        page = site.Get("/Config/StoreHouse.aspx?ID=" + id);
        page = site.Post(page, "ibnSave", ("tbMemo", "改"));
        Assert.Equal("改", Site.Scalar($"select Memo from tStoreHouse where StoreHouseID={id}"));
        site.Post(page, "ibtnDel");
        Assert.Equal(0L, Site.Scalar($"select count(*) from tStoreHouse where StoreHouseID={id}"));
    }

    [Fact]
    public void StoreroomAccessIsSavedForTheChosenUser()
    {
        var (comp, dept) = Org.Company(Org.Unique("权限公司"));
        string name = Org.Unique("库管");
        int user = Org.User(name, comp, dept);
        string house = Org.Unique("权限仓");
        int hid = Org.Id($"insert into tStoreHouse (HouseName) values ('{house}') returning StoreHouseID");
        var page = site.Get("/Config/RetailStoreroom.aspx");
        page = site.Post(page, "sComp", ("sComp", comp.ToString()));
        Assert.Contains(name, page.Html);
        page = site.PostBack(page, Org.RowLink(page, name), "");
        var row = Regex.Matches(page.Html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).First(r => r.Value.Contains(house)).Value;
        string box = Regex.Match(row, "name=\"([^\"]*CheckBox1)\"").Groups[1].Value;
        page = site.Post(page, "btnSave", (box, "on"));
        Assert.Contains("配置成功", page.Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tStoreroomRightlist where StoreroomID={hid} and EmpID={user}"));
    }

    [Fact]
    public void SheetCodesAreCopiedFromTheDefaultsOncePerCompanyAndEdited()
    {
        string cname = Org.Unique("编码公司");
        var (comp, _) = Org.Company(cname);
        var page = site.Get("/Config/SheetCode.aspx");
        var node = Regex.Match(page.Html, "__doPostBack\\(&#39;TreeView1&#39;,&#39;([0-9.]+)&#39;\\);return false;\">" + cname + "<");
        page = site.PostBack(page, "TreeView1", node.Groups[1].Value);
        Assert.Equal(comp.ToString(), page["txCompID"]);
        string xmlId = Regex.Match(page.Html, "<td>部门档案</td><td><input type=\"checkbox\" name=\"ChkID2\" value='(\\d+)'").Groups[1].Value;
        page = site.Post(page, "btnAddCode", ("ChkID2", xmlId));
        Assert.Equal("BM", Site.Scalar($"select Code from tSheetCode where CompID={comp} and SheetType=2"));

        page = site.Post(page, "btnAddCode", ("ChkID2", xmlId));
        Assert.Contains("你选择的项已存在", page.Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tSheetCode where CompID={comp} and SheetType=2"));

        int code = Org.Id($"select CodeID from tSheetCode where CompID={comp} and SheetType=2");
        page = site.Get($"/Config/SheetCodeEdit.aspx?SheetID={code}&CompID={comp}");
        Assert.Equal("BM", page["txCode"]);
        page = site.Post(page, "SaveImageButton", ("txCode", "XBM"));
        Assert.Contains("修改成功", page.Html);
        Assert.Equal("XBM", Site.Scalar($"select Code from tSheetCode where CodeID={code}"));
        var clerk = new Site(Org.User(Org.Unique("编码职员")));
        Assert.Contains("没有权限", clerk.Post(clerk.Get($"/Config/SheetCodeEdit.aspx?SheetID={code}&CompID={comp}"), "SaveImageButton", ("txCode", "YBM")).Html);
        Assert.Equal("XBM", Site.Scalar($"select Code from tSheetCode where CodeID={code}"));

        site.Post(site.Get("/Config/SheetCode.aspx"), "btnDelCode", ("ChkID1", code.ToString()));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tSheetCode where CodeID={code}"));
    }

    [Fact]
    public void SheetCodeOfTheUsersCompanyElseTheDefaultFromSheetCodeXml()
    {
        var (comp, dept) = Org.Company(Org.Unique("默认编码公司"));
        var user = new Site(Org.User(Org.Unique("编码员"), comp, dept));
        Assert.Matches("^BM\\d{5}$", user.Get("/Config/TDepartmentEdit.aspx?id=0")["TbDeptNo"]);   // SheetCode.xml
        Site.Exec($"insert into tSheetCode (Code, CompID, SheetType, SheetName) values ('ZB', {comp}, 2, '部门')");
        Assert.Matches("^ZB\\d{5}$", user.Get("/Config/TDepartmentEdit.aspx?id=0")["TbDeptNo"]);
        Assert.Matches("^BM\\d{5}$", site.Get("/Config/TDepartmentEdit.aspx?id=0")["TbDeptNo"]);   // another company's user
    }

    [Fact]
    public void DocumentHeaderIsAddedEditedAndDeleted()
    {
        var (comp, _) = Org.Company(Org.Unique("公文公司"));
        string name = Org.Unique("红头");
        var page = site.Get($"/Config/DocHeadEdit.aspx?CompID={comp}&CompName=x");
        page = site.Post(page, "btnSave", ("txCompID", comp.ToString()), ("txCompName", "公文公司"), ("txDocHeadName", name));
        Assert.Contains("添加成功", page.Html);
        int id = Org.Id($"select DocHeadID from tDocType where DocHeadName='{name}' and CompID={comp}");

        page = site.Get("/Config/DocHeadEdit.aspx?SheetID=" + id);
        Assert.Equal(name, page["txDocHeadName"]);
        site.Post(page, "btnSave", ("txDocHeadName", name + "改"));
        Assert.Equal(name + "改", Site.Scalar($"select DocHeadName from tDocType where DocHeadID={id}"));

        // the list keeps to its company after the editor closes (txDbClick) and after a delete
        var (other, _) = Org.Company(Org.Unique("另一公司"));
        Site.Exec($"insert into tDocType (CompID, DocHeadName) values ({other}, '{name}另')");
        page = site.Get($"/Config/DocHead.aspx?CompID={comp}");
        Assert.Contains(name + "改", page.Html);
        page = site.Post(page, "", ("txDbClick", "1"));
        Assert.Contains(name + "改", page.Html);
        Assert.DoesNotContain(name + "另", page.Html);
        Assert.Equal("", page["txDbClick"]);
        page = site.PostBack(page, Org.RowLink(page, name + "改"), "");
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDocType where DocHeadID={id}"));
        Assert.DoesNotContain(name + "另", page.Html);
    }
}

/// <summary>Staff records, the staff picker, backup and clearing business data.</summary>
public class StaffTests
{
    readonly Site site = new();

    /// <summary>An employee type of the seed (db/data.sql): the staff form needs one on a fresh database.</summary>
    static int EmpType() => Org.Id("select min(DataID) from tBaseData where DataType = 17");

    [Fact]
    public void StaffRecordIsAddedListedAndItsStateChanged()
    {
        int type = EmpType();
        string no = Org.Unique("E");
        var page = site.Get("/Humanres/EmployeeEdit.aspx");
        page = site.Post(page, "btnSave", ("txEmpNO", no), ("txEmpName", "赵六"), ("ddDeptID", "1"), ("ddemptype", type.ToString()),
            ("rdSex", "女"), ("txBirthday", "1991-03-04"), ("txMarrage", "1"), ("txbasewages", "3000"), ("txJoinDate", "2020-01-02"));
        Assert.Contains("保存成功", page.Html);
        int id = Org.Id($"select EmpID from tCompanyEmployee where EmpNO='{no}'");
        Assert.Equal(3, Org.Id($"select extract(month from Birthday) from tCompanyEmployee where EmpID={id}"));

        page = site.Get("/Humanres/EmployeeView.aspx");
        page = site.Post(page, "tbSerch", ("txEmpNO", no), ("drpBirthMonth", "3"), ("ddType", "1"));
        Assert.Contains("赵六", page.Html);
        Assert.Contains("在职", page.Html);
        Assert.Contains("赵六", site.Get("/Humanres/EmployeeViewPrint.aspx").Html);   // prints the list just shown

        site.Post(page, "btnLZ", ("chkID", id.ToString()));
        Assert.Equal(1, Org.Id($"select eType from tCompanyEmployee where EmpID={id}"));
        site.Post(page, "btnFZ", ("chkID", id.ToString()));
        Assert.Equal(0, Org.Id($"select eType from tCompanyEmployee where EmpID={id}"));
        site.Post(page, "btnDel", ("chkID", id.ToString()));
        Assert.Equal(2, Org.Id($"select eType from tCompanyEmployee where EmpID={id}"));

        page = site.Get("/Humanres/EmployeeEdit.aspx?SheetID=" + id);
        page = site.Post(page, "btnSave", ("txMobile", "13800000000"), ("txAddress", "O'Connell路1号"), ("ddtxeType", "0"));
        Assert.Contains("修改成功", page.Html);
        Assert.Equal("13800000000|O'Connell路1号", Site.Scalar($"select Mobile||'|'||Address from tCompanyEmployee where EmpID={id}"));
    }

    [Fact]
    public void StaffPhotoIsUploadedUnderHumanpic()
    {
        int type = EmpType();
        string no = Org.Unique("P");
        var cookies = new CookieContainer();
        cookies.Add(new Uri(Site.Url), new Cookie("erptest", "1"));
        var http = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { BaseAddress = new Uri(Site.Url) };
        var page = site.Get("/Humanres/EmployeeEdit.aspx");
        var form = new MultipartFormDataContent();
        foreach (var f in page.Fields.Where(f => f.Key != "txEmpNO")) form.Add(new StringContent(f.Value), f.Key);
        form.Add(new StringContent(no), "txEmpNO");
        form.Add(new StringContent("上传照片"), "ok");
        byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
        form.Add(new ByteArrayContent(png), "file", "me.png");
        string html = http.PostAsync("/Humanres/EmployeeEdit.aspx", form).Result.Content.ReadAsStringAsync().Result;
        Assert.Contains($"value=\"/Humanpic/{no}.png\"", html);            // kept for the save
        Assert.Contains($"src=\"./Humanpic/{no}.png\"", html);             // the preview shows the saved file
        Assert.Equal(png, http.GetByteArrayAsync($"/Humanres/Humanpic/{no}.png").Result);

        int id = Org.Id($"insert into tCompanyEmployee (CompID, DeptID, EmpNO, EmpName, TypeID, Photo) values (1, 1, '{no}', '照片', {type}, '/Humanpic/{no}.png') returning EmpID");
        Assert.Contains($"src=\"./Humanpic/{no}.png\"", site.Get("/Humanres/EmployeeEdit.aspx?SheetID=" + id).Html);
    }

    [Fact]
    public void StaffPickerReturnsTheChosenStaff()
    {
        var (comp, dept) = Org.Company(Org.Unique("选人公司"));
        string name = Org.Unique("候选");
        int id = Org.Staff(name, comp, dept);
        var page = site.Get($"/Humanres/SelectCompEmployee.aspx?IsSingle=0&CompID={comp}&DeptID={dept}");
        Assert.Contains($"window.returnValue=\"{id}|{name}|{name}|女|", page.Html);
        Assert.Contains($"|{dept}|", page.Html);
        page = site.Get($"/Humanres/SelectCompEmployee.aspx?IsSingle=1&CompID={comp}&DeptID={dept}");
        page = site.Post(page, "btnOk", ("chkID", id.ToString()));
        Assert.Contains($"var proList='{id}'", page.Html);
    }

    [Fact]
    public void BackupFileIsWrittenListedAndDownloaded()
    {
        string name = Org.Unique("bak");
        var page = site.Post(site.Get("/Config/Back_Database.aspx"), "btnBack", ("tbFileName", name));
        Assert.Contains("备份成功", page.Html);
        Assert.Contains($"FileDown.aspx?url=DBBAK/{name}.bak", page.Html);
        Assert.Contains($"<option value=\"{name}.bak\">", site.Get("/Config/Back_Database.aspx").Html);
        var dump = site.Get($"/Config/FileDown.aspx?url=DBBAK/{name}.bak");
        Assert.Contains("PostgreSQL database dump", dump.Html);
        Assert.Contains("tCompanyEmployee".ToLower(), dump.Html.ToLower());

        page = site.Post(site.Get("/Config/Back_Database.aspx"), "btnBack", ("tbFileName", name));
        Assert.Contains("该备份文件名已存在", page.Html);
    }

    [Fact]
    public void ClearingRemovesBillsDatedBeforeTheDayAndKeepsLaterOnes()
    {
        int oldBuy = Org.Id("insert into tBillOfBuy (BuyDate) values ('1990-03-01') returning BillOfBuyID");
        Site.Exec($"insert into tDetailOfBuy (BillOfBuyID) values ({oldBuy})");
        int newBuy = Org.Id("insert into tBillOfBuy (BuyDate) values ('1991-03-01') returning BillOfBuyID");
        Site.Exec($"insert into tDetailOfBuy (BillOfBuyID) values ({newBuy})");
        int oldSell = Org.Id("insert into tBillOfSell (MakeBillDate) values ('1990-12-31 23:00') returning BillOfSellID");
        Site.Exec($"insert into tDetailOfSell (BillOfSellID) values ({oldSell})");
        int newSell = Org.Id("insert into tBillOfSell (MakeBillDate) values ('1991-01-01') returning BillOfSellID");

        var page = site.Get("/Config/DataClear.aspx");
        string date = page.Fields.Keys.First(k => k.StartsWith("cz"));
        page = site.Post(page, "btnSure", (date, "1991-01-01"));
        Assert.Contains("清空成功", page.Html);
        Assert.Equal(0L, Site.Scalar($"select count(*) from tBillOfBuy where BillOfBuyID={oldBuy}"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDetailOfBuy where BillOfBuyID={oldBuy}"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tDetailOfSell where BillOfSellID={oldSell}"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tBillOfSell where BillOfSellID={oldSell}"));
        Assert.Equal(1L, Site.Scalar($"select count(*) from tDetailOfBuy where BillOfBuyID={newBuy}"));
        Assert.Equal(1L, Site.Scalar($"select count(*) from tBillOfSell where BillOfSellID={newSell}"));
    }
}
