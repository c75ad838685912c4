using System.Text.RegularExpressions;
using Xunit;

namespace Erp.Tests;

/// <summary>Customer relations: register, file tabs, pickers, service log, contracts, fees, quotas, rebates, SMS.</summary>
public class CustomerTests
{
    static int NewCustomer(string name, int type = 1) =>
        Convert.ToInt32(Site.Scalar($"insert into tCustomer (CustNO, ShortName, FullName, Type, CompID, EmpID, LinkMobile) values ('{name}', '{name}', '{name}全称', {type}, 1, 1, '13800000000') returning CustomerID"));

    static int NewBaseData(string value, int type) =>
        Convert.ToInt32(Site.Scalar($"insert into tBaseData (DataValue, DataType) values ('{value}', {type}) returning DataID"));

    /// <summary>The text boxes of the DatePicker controls (named cz..., in page order).</summary>
    static string[] Dates(Page p) => p.Fields.Keys.Where(k => k.StartsWith("cz")).ToArray();

    [Fact]
    public void CustomerIsAddedListedShownAndSoftDeleted()
    {
        var site = new Site();
        var form = site.Get("/Customer/CustomerAE.aspx?CompID=1");
        var done = site.Post(form, "ibnSave", ("tbCustNO", "CRM-R1"), ("tbShortName", "登记客户甲"), ("tbFullName", "登记客户甲有限公司"),
            ("tbLinkMan", "张三"), ("tbLinkMobile", "13900000001"), ("tbCreditDays", "30"), ("tbCreditMondy", "5000"));
        Assert.Contains("保存成功", done.Html);
        int id = Convert.ToInt32(Site.Scalar("select CustomerID from tCustomer where CustNO='CRM-R1' and Type=1 and DelFlag=1 and CompID=1"));
        Assert.Equal(5000m, Site.Scalar($"select CreditMondy from tCustomer where CustomerID={id}"));

        // the register lists it, its search finds it, its file shows it
        var list = site.Get("/Customer/CustomerMeg.aspx");
        Assert.Contains("登记客户甲", list.Html);
        Assert.Contains("CRM-R1", site.Post(list, "BtnSerch", ("tbCustName", "登记客户甲")).Html);
        Assert.Contains("登记客户甲有限公司", site.Get($"/Customer/CustomerMegShow.aspx?CutID={id}").Html);

        var edit = site.Get($"/Customer/CustomerAE.aspx?CutID={id}");
        Assert.Equal("张三", edit["tbLinkMan"]);
        Assert.Contains("保存成功", site.Post(edit, "ibnSave", ("tbLinkMan", "李四")).Html);
        Assert.Equal("李四", Site.Scalar($"select LinkMan from tCustomer where CustomerID={id}"));

        // soft delete: the row stays with DelFlag 0 and leaves the register and the picker
        var deleted = site.Post(site.Get("/Customer/CustomerMeg.aspx"), "IButDel", ("chkID", id.ToString()));
        Assert.Contains("删除成功", deleted.Html);
        Assert.Equal(0, Site.Scalar($"select DelFlag from tCustomer where CustomerID={id}"));
        Assert.DoesNotContain("登记客户甲", site.Get("/Customer/CustomerMeg.aspx").Html);
        Assert.DoesNotContain("登记客户甲", site.Get("/Customer/CustSearch.aspx").Html);
        Assert.DoesNotContain("登记客户甲", site.Get("/Customer/CustMobileSea.aspx").Html);
    }

    [Fact]
    public void SupplierIsAddedThroughTheSupplierRegister()
    {
        var site = new Site();
        var done = site.Post(site.Get("/Customer/CustomerAE.aspx?Type=0&CompID=1"), "ibnSave", ("tbCustNO", "CRM-P1"), ("tbShortName", "登记供应商乙"),
            ("tbFullName", "登记供应商乙公司"), ("tbCreditDays", "0"), ("tbCreditMondy", "0"));
        Assert.Contains("保存成功", done.Html);
        Assert.Equal(0, Site.Scalar("select Type from tCustomer where CustNO='CRM-P1'"));
        var providers = site.Get("/Customer/ProviderList.aspx");
        Assert.Contains("CustomerAE.aspx?Type=0&CompID=", providers.Html);
        Assert.Contains("CRM-P1", site.Post(providers, "BtnSerch", ("tbCustName", "登记供应商乙")).Html);
    }

    [Fact]
    public void RegisterFiltersByAreaTreeAndProvidersAreApart()
    {
        int north = Convert.ToInt32(Site.Scalar("insert into tArea (AreaName) values ('华北测区') returning AreaID"));
        int city = Convert.ToInt32(Site.Scalar($"insert into tArea (AreaName, ParentAreaID) values ('北京测区', {north}) returning AreaID"));
        int c1 = NewCustomer("区域客户北京"), c2 = NewCustomer("区域客户外地"), p = NewCustomer("区域供应商", 0);
        Site.Exec($"update tCustomer set AreaID={city} where CustomerID={c1}");
        Assert.Equal($"{north},{city}", Site.Scalar($"select fnGetAreaClassStr({north},0,0)"));

        var site = new Site();
        var list = site.Get("/Customer/CustomerMeg.aspx");
        Assert.DoesNotContain("区域供应商", list.Html);
        // clicking an area lists the customers of it and its sub-areas only
        string Node(Page p, string name) => Regex.Match(p.Html, @"__doPostBack\(&#39;CustShow1\$TreeView1&#39;,&#39;([\d.]+)&#39;\)[^>]*>" + name + "<").Groups[1].Value;
        var area = site.PostBack(list, "TreeView1", Node(list, "北京测区"));
        Assert.Contains("区域客户北京", area.Html);
        area = site.PostBack(area, "TreeView1", Node(area, "华北测区"));
        Assert.Contains("区域客户北京", area.Html);
        Assert.DoesNotContain("区域客户外地", area.Html);

        var providers = site.Get("/Customer/ProviderList.aspx");
        Assert.Contains("区域供应商", providers.Html);
        Assert.DoesNotContain("区域客户北京", providers.Html);
        Assert.Contains("区域供应商全称", site.Get($"/Customer/ProviderShow.aspx?CutID={p}").Html);
    }

    [Fact]
    public void RegisterShowsWhatTheRightsAllow()
    {
        // a salesman who may only open the register sees his own customers; 19009 shows those he manages; 11041 all
        // (the register finds the company through tCompanyEmployee with the same EmpID: a number far above the sequences)
        const int emp = 91017;
        Site.Exec($@"insert into tEmployee (EmpID, CompID, DeptID, EmpNO, EmpName, Account) values ({emp}, 1, 1, 'CRM-S1', '业务员壬', 'crm-s1');
            insert into tCompanyEmployee (EmpID, CompID, DeptID, EmpName) values ({emp}, 1, 1, '业务员壬');
            insert into tRight (ObjType, ObjID, ModelID, Operator, Range) values ('W', '{emp}', 19001, 'Q', '')");
        int own = NewCustomer("权限自己的客户"), managed = NewCustomer("权限管理的客户"), others = NewCustomer("权限别人的客户");
        Site.Exec($"update tCustomer set EmpID={emp} where CustomerID={own}; update tCustomer set MangerID={emp} where CustomerID={managed}");
        var site = new Site(emp);
        var list = site.Get("/Customer/CustomerMeg.aspx");
        Assert.Contains("权限自己的客户", list.Html);
        Assert.DoesNotContain("权限管理的客户", list.Html);
        Assert.DoesNotContain("权限别人的客户", list.Html);
        Assert.Contains("alert(&#39;对不起！您没有权限...&#39;);return false;", list.Html);     // no A: the add button refuses
        Assert.Contains("对不起！你没有权限", site.Get("/Customer/KeepFeeList.aspx").Html);    // no right on 19003

        Site.Exec($"insert into tRight (ObjType, ObjID, ModelID, Operator, Range) values ('W', '{emp}', 19009, 'Q', '')");
        list = site.Get("/Customer/CustomerMeg.aspx");
        Assert.Contains("权限管理的客户", list.Html);
        Assert.DoesNotContain("权限自己的客户", list.Html);
        Assert.Contains("权限别人的客户", new Site().Get("/Customer/CustomerMeg.aspx").Html);
    }

    [Fact]
    public void FileTabsShowServiceRebatesSmsMoneyAndPrices()
    {
        int c = NewCustomer("标签客户");
        int goods = Convert.ToInt32(Site.Scalar("insert into tGoods (GoodsCode, GoodsName, Spec) values ('TAB-G1', '标签产品', '大号') returning GoodsID"));
        Site.Exec($@"insert into tAfterService (CustomerID, Title, ServiceDate) values ({c}, '标签服务记录', '2024-03-01');
            insert into tPayRakeOff (CustomerID, Year, SellMoney, BaseMoney, Rate, RakeoffMoney, StartDate, EndDate, PayDate, PayMan, GetMan, Memo)
              values ({c}, 2023, 1000, 800, 5, 10, '2023-01-01', '2024-01-01', '2024-01-05', '付款甲', '领取乙', '');
            insert into tSmsCust (CustomerID, SMSContent) values ({c}, '标签短信内容');
            insert into tCustPay (CustomerID, CountAllMoney, PayMoney) values ({c}, 300, 120);
            insert into tSellPay (CustomerID, PayMoney, PayTime, PayMan, Type) values ({c}, 120, '2024-02-02', '标签付款人', 0);
            insert into tCustomerProductPrice (GoodsID, CustomerID, Price) values ({goods}, {c}, 88.5);");
        var site = new Site();
        var file = site.Get($"/Customer/CustomerMegShow.aspx?CutID={c}");
        Assert.Contains("标签客户全称", file.Html);

        var help = site.Post(file, "bnHelp");
        Assert.EndsWith($"/Customer/CustHelp.aspx?CutID={c}", help.Url);
        Assert.Contains("标签服务记录", help.Html);
        var back = site.Post(help, "bnBack");
        Assert.Contains("付款甲", back.Html);
        var sms = site.Post(back, "bnSms");
        Assert.EndsWith($"/Customer/CustSms.aspx?CutID={c}", sms.Url);
        Assert.Contains("标签短信内容", sms.Html);
        var money = site.Post(sms, "bnMoney");
        Assert.Contains("标签付款人", money.Html);
        Assert.Contains(">180<", money.Html);             // balance: 300 receivable - 120 received
        var price = site.Post(money, "Button1");
        Assert.Contains("标签产品", price.Html);
        Assert.Contains("88.5", price.Html);
        Assert.Contains("标签客户全称", site.Post(price, "bnMessage").Html);
    }

    [Fact]
    public void PickersReturnTheChosenCustomersEmployeesAndAreas()
    {
        int c = NewCustomer("选择客户甲"), d = NewCustomer("选择客户乙");
        Site.Exec($"insert into tCustPay (CustomerID, CountAllMoney, PayMoney) values ({c}, 500, 150)");
        var site = new Site();
        // single pick: the radio returns id,ShortName,LinkMobile,AreaID,SendGoodsAdd,EmpID,EmpName,LinkMan,CorpMobile,IndentTime,CreditMondy,balance
        var one = site.Get("/Customer/CustSearch.aspx");
        Assert.Contains($"window.returnValue=\"{c},选择客户甲,13800000000,,,1,管理员,,,,,350\"", one.Html);
        // several: id,FullName,LinkMobile,AreaID,SendGoodsAdd|...
        var many = site.Get("/Customer/CustMobileSea.aspx");
        var picked = site.Post(many, "ImageButton2", ("chkID", $"{c},{d}"));
        Assert.Contains($"{c},选择客户甲全称,13800000000,,|{d},选择客户乙全称,13800000000,,", picked.Html);

        var emp = site.Get("/Customer/EmpSearch.aspx?MoreCheck=1");
        Assert.Contains("管理员", emp.Html);
        emp = site.Post(emp, "bnSerach", ("tbEmpName", "管理"));
        Assert.Contains("管理员", emp.Html);
        Assert.Contains("window.returnValue=proList", site.Post(emp, "ibSure", ("chkID", "1")).Html);

        int area = Convert.ToInt32(Site.Scalar("insert into tArea (AreaName) values ('选择区域') returning AreaID"));
        var tree = site.Get("/Customer/BackPoint.aspx?tName=tArea&tColName=AreaName&tKeyID=AreaID&tReKeyID=ParentAreaID");
        Assert.Contains($"BackPoint.aspx?pid={area}&amp;pname=选择区域", tree.Html);
        Assert.Contains($"var proList='{area},选择区域'", site.Get($"/Customer/BackPoint.aspx?pid={area}&pname=选择区域").Html);
    }

    [Fact]
    public void ServiceRecordIsAddedEditedShownAndDeleted()
    {
        int c = NewCustomer("服务客户");
        var site = new Site();
        var form = site.Get("/Customer/SelledHelp.aspx");
        Assert.Equal("管理员", form["tbLogMan"]);
        var added = site.Post(form, "ibnSave", ("tbCustID", c.ToString()), ("tbCustName", "服务客户全称"), ("tbTitle", "上门维修"),
            ("tbContent", "更换配件"), ("tbJoinMan", "王工"), (Dates(form)[0], "2024-04-05"));
        Assert.Contains("添加成功", added.Html);
        int id = Convert.ToInt32(Site.Scalar($"select ServiceID from tAfterService where CustomerID={c} and Title='上门维修' and ServiceDate='2024-04-05' and WriteMan='管理员'"));

        var list = site.Get("/Customer/SelledHelpList.aspx");
        Assert.Contains("上门维修", list.Html);
        var found = site.Post(list, "bnSerach", ("tbCustName", "服务客户"));
        Assert.Contains("上门维修", found.Html);
        var day = Dates(list);   // a search of the record's own day finds it
        Assert.Contains("上门维修", site.Post(list, "bnSerach", ("tbCustName", "服务客户"), (day[0], "2024-04-05"), (day[1], "2024-04-05")).Html);
        Assert.Contains("更换配件", site.Get($"/Customer/SelledHelpShow.aspx?ServiceID={id}").Html);
        Assert.Contains("上门维修", site.Get($"/Customer/CustHelp.aspx?CutID={c}").Html);

        var edit = site.Get($"/Customer/SelledHelp.aspx?ServiceID={id}");
        Assert.Equal("上门维修", edit["tbTitle"]);
        Assert.Contains("修改成功", site.Post(edit, "ibnEdit", ("tbTitle", "上门保养")).Html);
        Assert.Equal("上门保养", Site.Scalar($"select Title from tAfterService where ServiceID={id}"));
        Assert.Contains("删除成功", site.Post(site.Get($"/Customer/SelledHelp.aspx?ServiceID={id}"), "ibtnDel").Html);
        Assert.Equal(0L, Site.Scalar($"select count(*) from tAfterService where ServiceID={id}"));
    }

    [Fact]
    public void ContractIsAddedSearchedAndShown()
    {
        int c = NewCustomer("合同客户");
        var site = new Site();
        var form = site.Get("/Customer/ContractEdit.aspx");
        var d = Dates(form);
        var saved = site.Post(form, "ibnSave", ("tbCustID", c.ToString()), ("tbContCoding", "HT-0001"), ("tbContName", "年度供货合同"),
            ("tbContMoney", "12000.5"), ("tbManName", "赵六"), (d[0], "2024-01-01"), (d[1], "2024-12-31"), (d[2], "2023-12-20"));
        Assert.Contains("保存成功", saved.Html);
        int id = Convert.ToInt32(Site.Scalar($"select ContractID from tContract where CustomerID={c} and ContractNO='HT-0001' and AllMoney=12000.5 and DelFlag=1"));

        var list = site.Get("/Customer/ContractList.aspx");
        Assert.Contains("HT-0001", list.Html);
        // a search without dates finds it by number; a date range that excludes it does not
        Assert.Contains("年度供货合同", site.Post(list, "Imagebutton1", ("tbContCoding", "HT-0001")).Html);
        var dd = Dates(list);
        Assert.DoesNotContain("年度供货合同", site.Post(list, "Imagebutton1", ("tbContCoding", "HT-0001"), (dd[0], "2024-02-01"), (dd[1], "2024-03-01")).Html);
        Assert.Contains("年度供货合同", site.Post(list, "Imagebutton1", ("tbContCoding", "HT-0001"), (dd[0], "2023-12-01"), (dd[1], "2024-03-01")).Html);

        var show = site.Get($"/Customer/ContractShow.aspx?ContID={id}");
        Assert.Equal("赵六", show["tbManName"]);
        Assert.Equal("2024-12-31", show["tbEndTime"]);

        var edit = site.Get($"/Customer/ContractEdit.aspx?ContID={id}");
        Assert.Contains("保存成功", site.Post(edit, "ibnSave", ("tbContName", "年度供货合同二")).Html);
        Assert.Equal("年度供货合同二", Site.Scalar($"select Title from tContract where ContractID={id}"));
    }

    [Fact]
    public void ApprovingAFeeWritesItsReceipt()
    {
        int c = NewCustomer("费用客户");
        int feeType = NewBaseData("设备维护", 7), payType = NewBaseData("现金收款", 6);
        var site = new Site();
        var form = site.Get("/Customer/KeepFee.aspx");
        var added = site.Post(form, "ibnSave", ("tbCustID", c.ToString()), ("tbEmpID", "1"), ("tbEmpName", "管理员"), ("ddlTypeName", feeType.ToString()),
            ("tbKeepMoney", "350"), ("ddlPayType", payType.ToString()), ("tbContent", "季度维护"), (Dates(form)[0], "2024-05-06"));
        Assert.Contains("添加成功", added.Html);
        int id = Convert.ToInt32(Site.Scalar($"select FeeID from tKeepFee where CustomerID={c} and UseMoney=350 and States=0"));
        Assert.Contains("费用客户", site.Get("/Customer/KeepFeeList.aspx").Html);
        Assert.Contains("未审核", site.Get($"/Customer/KeepFeeShow.aspx?FeeID={id}").Html);

        var fee = site.Get($"/Customer/KeepFee.aspx?FeeID={id}");
        Assert.Equal("350", fee["tbKeepMoney"]);
        Assert.Contains("审核成功", site.Post(fee, "btnCheck").Html);
        Assert.Equal(1, Site.Scalar($"select States from tKeepFee where FeeID={id}"));
        Assert.Equal(350m, Site.Scalar($"select PayMoney from tSellPay where CustomerID={c} and Type=4 and PayTypeID={payType} and PayTime='2024-05-06'"));
        var show = site.Get($"/Customer/KeepFeeShow.aspx?FeeID={id}");
        Assert.Contains("已审核", show.Html);
        Assert.Contains("设备维护", show.Html);

        Assert.Contains("修改成功", site.Post(site.Get($"/Customer/KeepFee.aspx?FeeID={id}"), "ibnEdit", ("tbContent", "半年维护")).Html);
        Assert.Equal("半年维护", Site.Scalar($"select Memo from tKeepFee where FeeID={id}"));
        Assert.Contains("删除成功", site.Post(site.Get($"/Customer/KeepFee.aspx?FeeID={id}"), "ibtnDel").Html);
        Assert.Equal(0L, Site.Scalar($"select count(*) from tKeepFee where FeeID={id}"));
    }

    [Fact]
    public void QuotasAndTiersArePerYear()
    {
        int c = NewCustomer("任务客户");
        Site.Exec("delete from tCommYearTaskMoney where Year in (2031, 2032); delete from tCommRakeOff where Year=2033");
        var site = new Site();
        // common quota: one per year
        var form = site.Get("/Customer/Task.aspx?Edit=0&EditID=0&TableName1=0");
        Assert.Contains("通用某年任务额", form.Html);
        Assert.Contains("保存成功", site.Post(form, "SaveButton", ("ddlYear", "2031"), ("tbAllMoney", "100000"), ("tbL", "2")).Html);
        Assert.Contains("该年任务额已存在", site.Post(site.Get("/Customer/Task.aspx?Edit=0&EditID=0&TableName1=0"), "SaveButton", ("ddlYear", "2031"), ("tbAllMoney", "5"), ("tbL", "1")).Html);
        Assert.Contains("保存成功", site.Post(site.Get("/Customer/Task.aspx?Edit=0&EditID=0&TableName1=0"), "SaveButton", ("ddlYear", "2032"), ("tbAllMoney", "5"), ("tbL", "1")).Html);
        Assert.Equal(100000m, Site.Scalar("select TotalMoney from tCommYearTaskMoney where Year=2031"));
        var comm = site.Get("/Customer/CommTaskList.aspx");
        Assert.Contains("100000", comm.Html);
        // per customer: one per year and customer
        form = site.Get("/Customer/Task.aspx?Edit=0&EditID=0&TableName1=1");
        Assert.Contains("保存成功", site.Post(form, "SaveButton", ("ddlYear", "2031"), ("TextBox1", c.ToString()), ("tbAllMoney", "20000"), ("tbL", "3")).Html);
        Assert.Contains("该客户该年任务额已存在", site.Post(site.Get("/Customer/Task.aspx?Edit=0&EditID=0&TableName1=1"), "SaveButton", ("ddlYear", "2031"), ("TextBox1", c.ToString()), ("tbAllMoney", "1"), ("tbL", "1")).Html);
        int task = Convert.ToInt32(Site.Scalar($"select TaskID from tYearTaskMoney where CustomerID={c} and Year=2031 and TotalMoney=20000"));
        var cust = site.Post(site.Get("/Customer/CustTaskList.aspx"), "bnSerach", ("ddlYear", "2031"), ("tbcust", "任务客户"));
        Assert.Contains("任务客户", cust.Html);
        var edit = site.Get($"/Customer/Task.aspx?Edit=1&EditID={task}&TableName1=1");
        Assert.Equal("20000", edit["tbAllMoney"]);
        Assert.Contains("修改成功", site.Post(edit, "EditButton", ("tbAllMoney", "25000")).Html);
        Assert.Equal(25000m, Site.Scalar($"select TotalMoney from tYearTaskMoney where TaskID={task}"));

        // rebate tiers: ranges of one year must not overlap; another year is free
        var rake = site.Get("/Customer/Rake.aspx?Edit=0&EditID=0&TableName1=1");
        Assert.Contains("保存成功", site.Post(rake, "SaveButton", ("ddlYear", "2031"), ("TextBox1", c.ToString()), ("tbNext", "0"), ("tbPrev", "10000"), ("tbL", "3")).Html);
        Assert.Contains("已经存在", site.Post(site.Get("/Customer/Rake.aspx?Edit=0&EditID=0&TableName1=1"), "SaveButton", ("ddlYear", "2031"), ("TextBox1", c.ToString()), ("tbNext", "5000"), ("tbPrev", "20000"), ("tbL", "4")).Html);
        Assert.Contains("保存成功", site.Post(site.Get("/Customer/Rake.aspx?Edit=0&EditID=0&TableName1=1"), "SaveButton", ("ddlYear", "2032"), ("TextBox1", c.ToString()), ("tbNext", "5000"), ("tbPrev", "20000"), ("tbL", "4")).Html);
        Assert.Equal(2L, Site.Scalar($"select count(*) from tCustRakeOff where CustomerID={c}"));
        Assert.Contains("任务客户", site.Get($"/Customer/CustRakeList.aspx?CustID={c}").Html);
        var commRake = site.Get("/Customer/Rake.aspx?Edit=0&EditID=0&TableName1=0");
        Assert.Contains("保存成功", site.Post(commRake, "SaveButton", ("ddlYear", "2033"), ("tbNext", "0"), ("tbPrev", "1000"), ("tbL", "1")).Html);
        var list = site.Get("/Customer/CommRakeList.aspx");
        Assert.Contains("2033", site.Post(list, "ddlYear", ("ddlYear", "2033")).Html);
        int rid = Convert.ToInt32(Site.Scalar("select RakeOffID from tCommRakeOff where Year=2033"));
        site.Post(site.Get("/Customer/CommRakeList.aspx"), "IButDel", ("chkID", rid.ToString()));
        Assert.Equal(0L, Site.Scalar("select count(*) from tCommRakeOff where Year=2033"));
    }

    [Fact]
    public void ProductRebateRatesAreSavedForTheCustomer()
    {
        int c = NewCustomer("返点配置客户");
        int g1 = Convert.ToInt32(Site.Scalar("insert into tGoods (GoodsCode, GoodsName, Spec) values ('RD-1', '配置产品一', 'S') returning GoodsID"));
        int g2 = Convert.ToInt32(Site.Scalar("insert into tGoods (GoodsCode, GoodsName, Spec) values ('RD-2', '配置产品二', 'M') returning GoodsID"));
        var site = new Site();
        Assert.Contains("返点配置客户", site.Get("/Customer/RateList.aspx").Html);
        var page = site.Get($"/Customer/RateDeploy.aspx?CustID={c}");
        page.Fields["getNewProList"] = $"{g1},{g2}";
        page = site.Post(page, "__none");
        Assert.Contains("配置产品二", page.Html);
        var boxes = page.Fields.Keys.Where(k => k.EndsWith("$tbMoney")).ToArray();
        var saved = site.Post(page, "ibnSave", (boxes[0], "2.5"), (boxes[1], "4"));
        Assert.Contains("配置成功", saved.Html);
        Assert.Equal(2.5m, Site.Scalar($"select Rate from tRakeOffProduct where CustomerID={c} and GoodsID={g1}"));
        Assert.Equal(4m, Site.Scalar($"select Rate from tRakeOffProduct where CustomerID={c} and GoodsID={g2}"));
        Assert.Contains("配置产品一", site.Get($"/Customer/RateDeploy.aspx?CustID={c}").Html);

        // a rate that is not a number is refused and the saved rates stay
        page = site.Get($"/Customer/RateDeploy.aspx?CustID={c}");
        Assert.Contains("配置失败", site.Post(page, "ibnSave", (page.Fields.Keys.First(k => k.EndsWith("$tbMoney")), "abc")).Html);
        Assert.Equal(2L, Site.Scalar($"select count(*) from tRakeOffProduct where CustomerID={c}"));
    }

    [Fact]
    public void RebateFollowsTiersAndSalesAndIsOffset()
    {
        int c = NewCustomer("返点客户"), other = NewCustomer("返点客户无销售"), common = NewCustomer("返点客户通用");
        Site.Exec("delete from tCommRakeOff where Year=2041; delete from tCommYearTaskMoney where Year=2041");
        Site.Exec($@"insert into tCommRakeOff (Year, LowValue, UpperValue, Rate) values (2041, 0, 100000, 1);
            insert into tCommYearTaskMoney (Year, TotalMoney, BaseRate, StartDate, EndDate) values (2041, 50000, 0, '2041-01-01', '2041-12-31');
            insert into tCustRakeOff (Year, CustomerID, LowValue, UpperValue, Rate) values (2041, {c}, 0, 10000, 5);
            insert into tYearTaskMoney (Year, CustomerID, TotalMoney, BaseRate, StartDate, EndDate) values (2041, {c}, 20000, 0, '2041-01-01', '2041-12-31');
            insert into tBillOfSell (CustomerID, SellDate, CountAllMoney, Status) values ({c}, '2041-03-01', 18000, 1), ({c}, '2041-12-31 15:00', 8000, 1),
              ({c}, '2041-06-01', 90000, 0), ({c}, '2042-01-01', 70000, 1), ({common}, '2041-05-05', 60000, 1);");
        var site = new Site();
        var hint = site.Get("/Customer/BackPointHint.aspx");
        hint = site.Post(hint, "ddlYear", ("ddlYear", "2041"));
        var d = Dates(hint);
        Assert.Equal("2041/1/1", hint[d[0]]);
        Assert.Equal("2042/1/1", hint[d[1]]);
        Assert.Contains("设置成功", site.Post(hint, "bntBack").Html);
        // approved sales in [2041-01-01, 2042-01-01) = 26000; the customer's quota 20000; the excess 6000 is in the customer's 5% tier
        Assert.Equal(26000m, Site.Scalar($"select SellMoney from tPayRakeOff where CustomerID={c} and Year=2041"));
        Assert.Equal(20000m, Site.Scalar($"select BaseMoney from tPayRakeOff where CustomerID={c} and Year=2041"));
        Assert.Equal(300m, Site.Scalar($"select RakeoffMoney from tPayRakeOff where CustomerID={c} and Year=2041"));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tPayRakeOff where CustomerID={other}"));
        // without its own quota and tiers a customer falls back on the common ones: (60000 - 50000) * 1%
        Assert.Equal(100m, Site.Scalar($"select RakeoffMoney from tPayRakeOff where CustomerID={common} and Year=2041 and BaseMoney=50000 and Rate=1"));
        // a year without common tiers is refused
        var none = site.Post(site.Get("/Customer/BackPointHint.aspx"), "ddlYear", ("ddlYear", "2043"));
        Assert.Contains("无该年份通用超额返点率", site.Post(none, "bntBack").Html);

        var list = site.Post(site.Get("/Customer/BackPointHint.aspx"), "bnSerach", ("Dropdownlist1", "2041"), ("tbCustName", "返点客户"));
        Assert.Contains("返点客户全称", list.Html);
        int id = Convert.ToInt32(Site.Scalar($"select ID from tPayRakeOff where CustomerID={c} and Year=2041"));
        var show = site.Get($"/Customer/BackShow.aspx?ID={id}");
        Assert.Equal("300", show["tbBackMoney"]);
        Assert.Contains("保存成功", site.Post(show, "ibnSave", ("tbSendMan", "出纳甲"), ("tbGetMan", "客户乙")).Html);
        Assert.Equal("出纳甲", Site.Scalar($"select PayMan from tPayRakeOff where ID={id}"));
        NewBaseData("返点收款", 6);
        Assert.Contains("冲帐成功", site.Post(site.Get($"/Customer/BackShow.aspx?ID={id}"), "btnAddPay").Html);
        Assert.Equal(300m, Site.Scalar($"select PayMoney from tSellPay where CustomerID={c} and Type=2"));
    }

    [Fact]
    public void OpeningReceivableAddsToTheOpenPeriod()
    {
        int c = NewCustomer("期初客户");
        var site = new Site();
        var page = site.Get("/Customer/CustPayPrice.aspx");
        Assert.Contains("初始化成功", site.Post(page, "ibnSave", ("tbCustID", c.ToString()), ("tbKeepMoney", "1200")).Html);
        Assert.Contains("初始化成功", site.Post(site.Get("/Customer/CustPayPrice.aspx"), "ibnSave", ("tbCustID", c.ToString()), ("tbKeepMoney", "300")).Html);
        Assert.Equal(1500m, Site.Scalar($"select CountAllMoney from tCustPay where CustomerID={c} and Status=0"));
        Assert.Equal(1L, Site.Scalar($"select count(*) from tCustPay where CustomerID={c}"));
    }

    [Fact]
    public void SmsIsRecordedAndShown()
    {
        int c = NewCustomer("短信客户");
        var site = new Site();
        var list = site.Get($"/Customer/CustSms.aspx?CutID={c}");
        Assert.Contains($"SMSSend.aspx?CustID={c}", list.Html);
        var send = site.Get($"/Customer/SMSSend.aspx?CustID={c}");
        Assert.Equal("13800000000", send["tbMobile"]);
        Assert.Contains("短信已记录", site.Post(send, "ibnSave", ("tbContent", "您的订单已发货")).Html);
        int id = Convert.ToInt32(Site.Scalar($"select SMSID from tSmsCust where CustomerID={c} and SMSContent='您的订单已发货'"));
        list = site.Get($"/Customer/CustSms.aspx?CutID={c}");
        Assert.Contains("您的订单已发货", list.Html);
        Assert.Contains($"SMSSend.aspx?SMSID={id}", list.Html);
        var shown = site.Get($"/Customer/SMSSend.aspx?SMSID={id}");
        Assert.Equal("您的订单已发货", shown["tbContent"].Trim());
        Assert.DoesNotContain("ibnSave", shown.Html);
    }

    [Fact]
    public void ShellsOpenAndTheMenuReachesTheModule()
    {
        var site = new Site();
        foreach (var p in new[] { "ServeList", "ServerCustOrder", "ProviderEdit", "PricList", "ProviderPriceList" })
            Assert.Equal(200, site.Get($"/Customer/{p}.aspx").Status);
        var menu = site.Get("/Main/menu.aspx").Html;
        foreach (var u in new[] { "CustomerMeg", "SelledHelpList", "ContractList", "KeepFeeList", "CommTaskList", "RateList", "BackPointHint", "ProviderList", "CustPayPrice" })
            Assert.Contains($"../Customer/{u}.aspx", menu);
    }
}
