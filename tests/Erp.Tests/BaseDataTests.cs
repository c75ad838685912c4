using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

[CollectionDefinition("BaseData")]
public class BaseDataCollection { }

/// <summary>Base data: flat dictionaries, models and specs per category, category trees, units.</summary>
[Collection("BaseData")]
public class BaseDataTests
{
    static readonly string U = Guid.NewGuid().ToString("N")[..6];  // names unique to this run

    static int Id(string sql) => Convert.ToInt32(Site.Scalar(sql));

    /// <summary>The dotted index of the tree node showing the text (its select link posts it back).</summary>
    static string Node(Page page, string text) =>
        Regex.Match(page.Html, @"__doPostBack\(&#39;[^&]*TreeView1&#39;,&#39;([\d.]+)&#39;\);return false;"">" + Regex.Escape(text) + "<").Groups[1].Value;

    static string Grid(Page page) => Regex.Match(page.Html, @"id=""[^""]*DataGrid1"".*?</table>", RegexOptions.Singleline).Value;

    /// <summary>What the list's edit dialog does: saves in BaseDataEdit.aspx, then the list posts back with PG=ok.</summary>
    static Page SaveInEditor(Site site, string url, string value, string enabled)
    {
        var edit = site.Get(url);
        var saved = site.Post(edit, "ImageButton1", ("TextBox1", value), ("RadioButtonList1", enabled));
        Assert.Contains("window.returnValue='ok'", saved.Html);
        return saved;
    }

    [Fact]
    public void DictionaryRowIsAddedEditedAndDeletedUnderItsDataType()
    {
        var site = new Site();
        var list = site.Get("/Config/webColor.aspx");
        Assert.Contains("颜色", list.Html);
        var added = site.Post(list, "btnAdd");
        Assert.Contains("../Config/BaseDataEdit.aspx?UpDataType=add&DataType=2", added.Html);
        Assert.Contains("添加成功", SaveInEditor(site, "/Config/BaseDataEdit.aspx?UpDataType=add&DataType=2", $"测试颜色R6{U}", "1").Html);
        int id = Id($"select DataID from tBaseData where DataValue='测试颜色R6{U}'");
        Assert.Equal(2, Site.Scalar($"select DataType from tBaseData where DataID={id}"));
        list = site.Post(list, "PG", ("PG", "ok"));
        Assert.Contains($"测试颜色R6{U}", Grid(list));
        Assert.DoesNotContain($"测试颜色R6{U}", site.Get("/Config/webTranType.aspx").Html);  // only under its DataType

        // edit: renamed and disabled; the list shows it disabled
        var edit = site.Get($"/Config/BaseDataEdit.aspx?UpDataType=updata&Id={id}&DataType=2");
        Assert.Equal($"测试颜色R6{U}", edit["TextBox1"]);
        Assert.Contains("修改成功", site.Post(edit, "ImageButton1", ("TextBox1", $"测试颜色R6{U}改"), ("RadioButtonList1", "0")).Html);
        list = site.Post(list, "PG", ("PG", "ok"));
        Assert.Matches($@"测试颜色R6{U}改</a></td><td>\s*禁用", Grid(list));

        // delete the ticked row
        list = site.Post(list, "btnDel", ("chkID", $"{id}"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tBaseData where DataID={id}"));
    }

    [Fact]
    public void DictionaryRowInUseIsNotDeleted()
    {
        int type = Id($"insert into tBaseData (DataValue, DataType, Enabled) values ('测试公司类别R6{U}', 9, 1) returning DataID");
        Site.Exec($"insert into tCompany (CompName, CompTypeID) values ('测试公司R6{U}', {type})");
        var site = new Site();
        var page = site.Post(site.Get("/Config/gongsileibie.aspx"), "btnDel", ("chkID", $"{type}"));
        Assert.Contains("该数据可能正在被使用", page.Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tBaseData where DataID={type}"));
    }

    [Fact]
    public void ModelsAreKeptPerCategory()
    {
        int a = Id($"insert into tBaseDataTree (DataValue, DataType) values ('测试产品类甲R6{U}', 2) returning DataID");
        int b = Id($"insert into tBaseDataTree (DataValue, DataType) values ('测试产品类乙R6{U}', 2) returning DataID");
        Site.Exec($"insert into tBaseData (DataValue, DataType, Enabled, GoodsID) values ('测试型号乙R6{U}', 4, 1, {b})");
        var site = new Site();
        var page = site.Get("/Config/ProductModel.aspx");
        Assert.Contains("产品型号", page.Html);
        page = site.PostBack(page, "TreeView1", Node(page, $"测试产品类甲R6{U}"));
        Assert.Equal($"{a}", page["txGoodsType"]);
        Assert.DoesNotContain($"测试型号乙R6{U}", Grid(page));

        var added = site.Post(page, "btnAdd");
        var url = Regex.Match(added.Html, @"\.\.(/Config/BaseDataEdit\.aspx\?[^']+)'").Groups[1].Value;
        Assert.Equal($"/Config/BaseDataEdit.aspx?GoodsType={a}&UpDataType=add&DataType=4", url);
        SaveInEditor(site, url, $"测试型号甲R6{U}", "1");
        Assert.Equal(a, Site.Scalar($"select GoodsID from tBaseData where DataValue='测试型号甲R6{U}' and DataType=4"));
        page = site.Post(added, "PG", ("PG", "ok"));
        Assert.Contains($"测试型号甲R6{U}", Grid(page));
        Assert.DoesNotContain($"测试型号乙R6{U}", Grid(page));

        page = site.PostBack(page, "TreeView1", Node(page, $"测试产品类乙R6{U}"));
        Assert.Contains($"测试型号乙R6{U}", Grid(page));
        Assert.DoesNotContain($"测试型号甲R6{U}", Grid(page));
    }

    [Fact]
    public void CategoryTreeNodesAreAddedRenamedMovedAndDeleted()
    {
        int root = Id($"insert into tBaseDataTree (DataValue, DataType) values ('测试原料根R6{U}', 0) returning DataID");
        int other = Id($"insert into tBaseDataTree (DataValue, DataType) values ('测试原料另R6{U}', 0) returning DataID");
        var site = new Site();
        var page = site.Get("/Config/MaterielType.aspx");
        Assert.Contains("原料", page.Html);
        page = site.PostBack(page, "TreeView1", Node(page, $"测试原料根R6{U}"));
        Assert.Equal($"测试原料根R6{U}", page["txDataName"]);

        // add below the selected node
        page = site.Post(page, "ibnEditDown");
        page = site.Post(page, "ibnSave", ("txDataName", $"测试原料子R6{U}"));
        int child = Id($"select DataID from tBaseDataTree where DataValue='测试原料子R6{U}'");
        Assert.Equal(root, Site.Scalar($"select ParentDataID from tBaseDataTree where DataID={child}"));
        Assert.Contains($">测试原料子R6{U}<", page.Html);

        // rename it
        page = site.PostBack(page, "TreeView1", Node(page, $"测试原料子R6{U}"));
        page = site.Post(page, "ibnSave", ("txDataName", $"测试原料子R6{U}改"));
        Assert.Equal($"测试原料子R6{U}改", Site.Scalar($"select DataValue from tBaseDataTree where DataID={child}"));

        // a node with a child is not deleted
        page = site.PostBack(page, "TreeView1", Node(page, $"测试原料根R6{U}"));
        page = site.Post(page, "ibtnDel");
        Assert.Contains("此级有下一级或下在使用", page.Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tBaseDataTree where DataID={root}"));

        // move the child under the other node, then delete it
        page = site.PostBack(page, "TreeView1", Node(page, $"测试原料子R6{U}改"));
        page = site.Post(page, "ibtnMove", ("txMove", $"{other}"));
        Assert.Equal(other, Site.Scalar($"select ParentDataID from tBaseDataTree where DataID={child}"));
        page = site.PostBack(page, "TreeView1", Node(page, $"测试原料子R6{U}改"));
        page = site.Post(page, "ibtnDel");
        Assert.Equal(0L, Site.Scalar($"select count(*) from tBaseDataTree where DataID={child}"));
    }

    [Fact]
    public void CategoryInUseIsNotDeleted()
    {
        int cat = Id($"insert into tBaseDataTree (DataValue, DataType) values ('测试费用类R6{U}', 5) returning DataID");
        Site.Exec($"insert into tBaseData (DataValue, DataType, Enabled, GoodsID) values ('测试费用项R6{U}', 101, 1, {cat})");
        var site = new Site();
        var page = site.Get("/Config/ExesType.aspx");
        page = site.PostBack(page, "TreeView1", Node(page, $"测试费用类R6{U}"));
        Assert.Contains("此级有下一级或下在使用", site.Post(page, "ibtnDel").Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tBaseDataTree where DataID={cat}"));
    }

    [Fact]
    public void UnitIsSavedWithItsConversionsWhichListOnTheUnit()
    {
        int piece = Id($"insert into tUnit (UnitName, GoodsType) values ('测试个R6{U}', 3) returning UnitID");
        var site = new Site();
        var edit = site.Get("/Config/AddSetUnit.aspx?GoodsType=3&ID=0");
        Assert.Contains("当前货物类别：配件", edit.Html);
        edit = site.Post(edit, "ibSaveNew", ("tbUnitName", $"测试箱R6{U}"), ("Ddl", $"{piece}"), ("tbConvUnitNum", "12"));
        Assert.Contains($"测试个R6{U}", edit.Html);
        var saved = site.Post(edit, "ibSave", ("tbUnitName", $"测试箱R6{U}"));
        Assert.Contains("保存成功", saved.Html);
        int box = Id($"select UnitID from tUnit where UnitName='测试箱R6{U}'");
        Assert.Equal(12m, Site.Scalar($"select Nums from tUnitConversion where UnitID={box} and ConvUnitID={piece} and GoodID is null"));
        Assert.Contains($"1测试箱R6{U}=12测试个R6{U}", site.Get("/Config/tUnit.aspx?GoodsType=3").Html);

        // edit: a second conversion is added to the saved unit
        int dozen = Id($"insert into tUnit (UnitName, GoodsType) values ('测试打R6{U}', 3) returning UnitID");
        edit = site.Get($"/Config/AddSetUnit.aspx?GoodsType=3&ID={box}");
        Assert.Equal($"测试箱R6{U}", edit["tbUnitName"]);
        site.Post(edit, "ibSaveNew", ("Ddl", $"{dozen}"), ("tbConvUnitNum", "1"));
        Assert.Contains($"1测试箱R6{U}=12测试个R6{U} 1测试箱R6{U}=1测试打R6{U}", site.Get("/Config/tUnit.aspx?GoodsType=3").Html);

        // a unit that another converts to is in use
        var list = site.Post(site.Get("/Config/tUnit.aspx?GoodsType=3"), "IButDel", ("chkID", $"{piece}"));
        Assert.Contains("该单位已被使用不能删除", list.Html);
        Assert.Equal(1L, Site.Scalar($"select count(*) from tUnit where UnitID={piece}"));
    }

    [Fact]
    public void ProductUnitConversionIsAddedAndDeleted()
    {
        int main = Id($"insert into tUnit (UnitName, GoodsType) values ('测试台R6{U}', 2) returning UnitID");
        int pack = Id($"insert into tUnit (UnitName, GoodsType) values ('测试件R6{U}', 2) returning UnitID");
        int goods = Id($"insert into tGoods (GoodsCode, GoodsName, GoodsType, UnitID, UnitName) values ('R6{U}-1', '测试产品R6{U}', 2, {main}, '测试台R6{U}') returning GoodsID");
        var site = new Site();
        var page = site.Get($"/Product/UnitDeploy.aspx?ID={goods}");
        Assert.Contains($"测试产品R6{U}", page.Html);
        Assert.Equal($"测试台R6{U}", page["tbUnitName"]);
        page = site.Post(page, "btnAdd", ("tbConvUnit", "6"), ("ddlUnit", $"{pack}"));
        Assert.Contains("添加成功", page.Html);
        Assert.Equal(6m, Site.Scalar($"select Nums from tUnitConversion where UnitID={main} and ConvUnitID={pack} and GoodID={goods}"));
        Assert.Contains($"测试件R6{U}", page.Html);
        Assert.Contains("该换算计量单位已经添加", site.Post(page, "btnAdd", ("tbConvUnit", "6"), ("ddlUnit", $"{pack}")).Html);

        var del = Regex.Match(page.Html, $@"<tr>(?:(?!</tr>).)*?测试件R6{U}(?:(?!</tr>).)*?<input type=""submit"" name=""([^""]+)""", RegexOptions.Singleline).Groups[1].Value;
        page = site.Post(page, del);
        Assert.Contains("删除成功", page.Html);
        Assert.Equal(0L, Site.Scalar($"select count(*) from tUnitConversion where GoodID={goods}"));
    }
}
