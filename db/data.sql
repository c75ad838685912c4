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
-- orders (15) and sales (16): the pages and pickers; OrderOfSell checks 15001, BillOfSell 16001,
-- the customer-return editor 16002, SellWar 16003 (the other rows are menu entries of those pages)
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums) values
 (15001, '订单审核', 15, '../Order/OrderOfSellCheck.aspx', 1),
 (15002, '新建订单', 15, '../Order/OrderEdit.aspx', 2),
 (15003, '订单查询', 15, '../Order/OrderOfSellQuery.aspx', 3),
 (15004, '订单打印', 15, '../Order/OrderOfSellPrintList.aspx', 4),
 (15005, '未处理订单', 15, '../Order/SelectBillOfOrder.aspx', 5),
 (16001, '销售单查询', 16, '../Sell/BillofSellsearch.aspx', 1),
 (16002, '客户退货单', 16, '../SellBack/SellBackList.aspx', 3),
 (16004, '销售单退货查询', 16, '../Sell/billofsellback.aspx', 2),
 (16005, '新建客户退货单', 16, '../sellBack/SellBackEdit.aspx', 4),
 (16006, '未开票销售单', 16, '../Sell/SelectBillofSell.aspx', 5),
 (16007, '未出库销售单', 16, '../Sell/Selectbillofsell2.aspx', 6),
 (16008, '销售单明细', 16, '../Buy/ASCX/BillOfSellDetail.aspx', 7),
 (16009, '未入库客户退货单', 16, '../Ascx/SelectSellBack.aspx', 8);
-- bill numbers: 订货单 (C_BillType_Order 15); 销售单 and 退货单 share type 16 (C_BillType_Sell = C_BillType_Quit)
insert into tSheetCode (Code, CompID, SheetType, SheetName) values ('DD', 1, 15, '订货单'), ('XS', 1, 16, '销售单');


-- ==== Goods and storeroom (issue 10) ====

-- ==== Sales statistics (issue 11) ====
-- the statistics (17001-17006 are the modules the reports check; SellWar, 16003, is a sales page)
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums) values
 (16003, '销售预警', 16, '../Count/SellWar.aspx', 9),
 (17001, '产品销售统计', 17, '../Count/CalSellOfProducts.aspx', 1),
 (17002, '地区销售统计', 17, '../Count/CalSellProductOfArea.aspx', 2),
 (17003, '客户销售统计', 17, '../Count/CalSellProductOfCustomer.aspx', 3),
 (17004, '业务员销售统计', 17, '../Count/calsellproductofseller.aspx', 4),
 (17005, '销售明细', 17, '../Count/SellProductsList.aspx', 5),
 (17006, '销售情况上报', 17, '../Count/CheckinReportList.aspx', 7),
 (17007, '退货明细', 17, '../Count/SellBackProductList.aspx', 6),
 (17008, '新建销售上报', 17, '../Count/NewCheckinReport.aspx', 8),
 (17009, '分销客户关系', 17, '../Count/SetCustomerRelation.aspx', 9);


-- ==== Finance (issue 12) ====

-- ==== Production planning (issue 13) ====

-- ==== Production execution (issue 14) ====

-- ==== Production cost (issue 15) ====

-- ==== Quality (issue 16) ====

-- ==== Customers (issue 17) ====

-- ==== Member cards (issue 18) ====

-- ==== Internal documents (issue 19) ====

-- ==== Last: the administrator holds every operation on every module ====
update tModel m set PModelName = p.ModelName from tModel p where p.ModelID = m.PModelID;
insert into tRight (ObjType, ObjID, ModelID, Operator, Range) select 'W', '1', ModelID, 'Q,A,M,D,C', '' from tModel;
