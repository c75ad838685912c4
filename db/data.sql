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
-- modules of the production pages (rights 22002..22013 as the pages check them; 22101.. are menu entries of pages
-- without a right check). 22008 is the right of the send-worker editor; the purchase-request list checks it too.
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums, Stauts) values
 (22002, '生产派工单', 22, '../Produce/PdSendWorkerView.aspx', 7, 1),
 (22005, '生产领料单', 22, '../Produce/GetMaterialView.aspx', 8, 1),
 (22006, '生产计件单', 22, '../Produce/PdCalcView.aspx', 11, 1),
 (22008, '派工单编辑', 22, null, 30, 0),
 (22010, '车间班组', 22, '../Produce/PdClass.aspx', 15, 1),
 (22011, '设备管理档案', 22, '../Produce/PdEquipments.aspx', 16, 1),
 (22013, '计件定额', 22, '../Produce/PdCalcUnit.aspx', 12, 1),
 (22101, '车间设置', 22, '../Produce/PdCar.aspx', 14, 1),
 (22102, '车间日历', 22, '../Produce/WorkCarDate.aspx', 10, 1),
 (22103, '领料统计', 22, '../Produce/GetMaterialStat.aspx', 9, 1),
 (22104, '计件工资', 22, '../Produce/PdCalcWage.aspx?EmpID=0', 13, 1)
on conflict (ModelID) do nothing;
-- document numbers: get-material 27, piece work 28, team 31, equipment 32 (send-worker 24: planning's section)
insert into tSheetCode (Code, CompID, SheetType, SheetName) values
 ('LL', 1, 27, '生产领料单'), ('JJ', 1, 28, '生产计件单'), ('BZ', 1, 31, '车间班组'), ('SB', 1, 32, '设备档案');

-- ==== Production cost (issue 15) ====

-- ==== Quality (issue 16) ====
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums, Stauts) values
 (21001, '质量检测标准', 21, '../QualityCheck/QualityStandard.aspx', 1, 1),
 (21002, '质量检验报告', 21, '../QualityCheck/QualityRecordView.aspx', 2, 1)
on conflict (ModelID) do nothing;
-- document numbers: inspection record 22
insert into tSheetCode (Code, CompID, SheetType, SheetName) values ('ZJ', 1, 22, '质量检验报告');

-- ==== Customers (issue 17) ====

-- ==== Member cards (issue 18) ====

-- ==== Internal documents (issue 19) ====

-- ==== Last: the administrator holds every operation on every module ====
update tModel m set PModelName = p.ModelName from tModel p where p.ModelID = m.PModelID;
insert into tRight (ObjType, ObjID, ModelID, Operator, Range) select 'W', '1', ModelID, 'Q,A,M,D,C', '' from tModel;
