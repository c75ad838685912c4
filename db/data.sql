-- Beldador ERP: the plainest seed a first run needs (loaded after db/schema.sql).
set search_path = dbo, public;

-- ==== Organisation and the administrator (sign-in issue) ====
insert into tCompany (CompNO, CompName, Corporation, Tel1) values ('001', '贝尔达多公司', '管理员', '0755-00000000');
insert into tDepartment (CompID, DeptNO, DeptName) values (1, '001', '总经理室');
insert into tCompanyEmployee (CompID, DeptID, EmpNO, EmpName, eType) values (1, 1, '0001', '管理员', 0);
-- account admin, password admin (SHA1 as TEmpInPut stores it)
insert into tEmployee (CompID, DeptID, EmpNO, EmpName, Account, Password, Type, EnabledFlag, cEmpID)
values (1, 1, '0001', '管理员', 'admin', 'D033E22AE348AEB5660FC2140AEC35850C4DA997', 0, 1, 1);

-- top modules of the menu (Main/menu.aspx); each module's sub-modules follow in its section
insert into tModel (ModelID, ModelName, PModelID, OrderNums) values
 (11, '系统设置', null, 1), (12, '商品仓库', null, 2), (13, '采购管理', null, 3), (15, '订单管理', null, 4),
 (16, '销售管理', null, 5), (17, '销售统计', null, 6), (18, '财务管理', null, 7), (19, '客户关系', null, 8),
 (21, '质量检验', null, 9), (22, '生产管理', null, 10), (23, '人力资源', null, 11), (24, '内部公文', null, 12),
 (25, '会员卡', null, 13);

-- ==== Rights, modules and menus (issue 5) ====

-- ==== Base data (issue 6) ====

-- ==== Organisation, settings, staff (issue 7) ====

-- ==== Purchasing (issue 8) ====

-- ==== Sales (issue 9) ====

-- ==== Goods and storeroom (issue 10) ====

-- ==== Sales statistics (issue 11) ====

-- ==== Finance (issue 12) ====

-- ==== Production planning (issue 13) ====

-- ==== Production execution (issue 14) ====

-- ==== Production cost (issue 15) ====

-- ==== Quality (issue 16) ====

-- ==== Customers (issue 17) ====
-- sub-modules of 客户关系 (19) with the ModelIDs the pages check; rights-only rows (row scope) are not shown (Stauts 0)
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums, Stauts) values
 (19001, '客户档案', 19, '../Customer/CustomerMeg.aspx', 1, 1),
 (19005, '售后服务', 19, '../Customer/SelledHelpList.aspx', 2, 1),
 (19004, '客户合同', 19, '../Customer/ContractList.aspx', 3, 1),
 (19003, '维护费用', 19, '../Customer/KeepFeeList.aspx', 4, 1),
 (19002, '任务额与返点率', 19, '../Customer/CommTaskList.aspx', 5, 1),
 (19006, '产品返点率', 19, '../Customer/RateList.aspx', 6, 1),
 (19007, '返点提示', 19, '../Customer/BackPointHint.aspx', 7, 1),
 (19009, '负责的客户', 19, null, 9, 0);
-- rights these pages check that sit under other top modules (their own issues may add them first)
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums, Stauts) values
 (13005, '供应商档案', 13, '../Customer/ProviderList.aspx', 5, 1),
 (18009, '期初应收', 18, '../Customer/CustPayPrice.aspx', 9, 1),
 (11041, '全部客户', 11, null, 41, 0),
 (11003, '员工', 11, null, 3, 0)
on conflict (ModelID) do nothing;

-- ==== Member cards (issue 18) ====
-- the member-card pages check no right: their menu entries under 会员卡 (25)
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums, Stauts) values
 (25001, '会员卡类别', 25, '../M_membercard/membercardType.aspx', 1, 1),
 (25002, '会员卡资料', 25, '../M_membercard/cardMaterial.aspx', 2, 1),
 (25003, '会员卡交易', 25, '../M_membercard/membertransaction.aspx', 3, 1),
 (25004, '积分增加', 25, '../M_membercard/IntegralIncrease.aspx', 4, 1);

-- ==== Internal documents (issue 19) ====
-- the document pages check no right: their menu entries under 内部公文 (24)
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums, Stauts) values
 (24001, '撰写公文', 24, '../AdminCenter/SendDoc.aspx', 1, 1),
 (24002, '我的公文', 24, '../AdminCenter/DocMain.aspx', 2, 1),
 (24003, '收到的公文', 24, '../AdminCenter/NewDoc.aspx', 3, 1);

-- ==== Last: the administrator holds every operation on every module ====
update tModel m set PModelName = p.ModelName from tModel p where p.ModelID = m.PModelID;
insert into tRight (ObjType, ObjID, ModelID, Operator, Range) select 'W', '1', ModelID, 'Q,A,M,D,C', '' from tModel;
