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
-- 13001 purchase bill editor, 13002 returns against a bill, 13003 statistics (the rights the pages check);
-- the other rows are menu entries (13005 is the supplier archive of the customers issue)
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums) values
 (13001, '新建采购单（原料）', 13, '../Buy/BillOfBuyEdit.aspx?ProcType=0', 1),
 (13019, '新建采购单（半成品）', 13, '../Buy/BillOfBuyEdit.aspx?ProcType=1', 2),
 (13020, '新建采购单（配件）', 13, '../Buy/BillOfBuyEdit.aspx?ProcType=3', 3),
 (13021, '新建采购单（易耗品）', 13, '../Buy/BillOfBuyEdit.aspx?ProcType=4', 4),
 (13010, '采购单审核', 13, '../Buy/BillOfBuyList.aspx', 5),
 (13011, '已审核采购单', 13, '../Buy/BillOfBuyQuery.aspx', 6),
 (13002, '采购单退货', 13, '../Buy/BillOfBuyBackList.aspx', 7),
 (13016, '按供应商退货', 13, '../BuyBack/BuyBackList.aspx', 8),
 (13017, '新建退货单（原料）', 13, '../BuyBack/BuyBackMaster.aspx?ProcType=0', 9),
 (13018, '新建退货单（配件）', 13, '../BuyBack/BuyBackPack.aspx?ProcType=3', 10),
 (13014, '采购明细查询', 13, '../Buy/BuyProductsList.aspx', 11),
 (13003, '采购统计（货品）', 13, '../Buy/CalBuyOfProducts.aspx', 12),
 (13012, '采购统计（采购员）', 13, '../Buy/CalBuyProductOfBuyer.aspx', 13),
 (13013, '采购统计（供应商）', 13, '../Buy/CalBuyProductOfProvider.aspx', 14),
 (13015, '采购询价', 13, '../Buy/BillOfBuyPrice.aspx', 15);
-- bill-number prefixes: purchase bills and supplier returns (TGlobal.C_BillType_Buy)
insert into tSheetCode (Code, CompID, SheetType, SheetName) values ('CG', 1, 10, '采购单');

-- ==== Sales (issue 9) ====

-- ==== Goods and storeroom (issue 10) ====
-- the goods archives (ucGoodsList checks 12001..12008 by goods type and mode) and the storekeeper setting
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums) values
 (12001, '产品档案', 12, '../Product/GoodsList.aspx?GoodsType=2', 1),
 (12002, '半成品档案', 12, '../Product/GoodsList.aspx?GoodsType=1', 2),
 (12003, '原材料档案', 12, '../Product/GoodsList.aspx?GoodsType=0', 3),
 (12007, '配件档案', 12, '../Product/GoodsList.aspx?GoodsType=3', 4),
 (12008, '易耗品档案', 12, '../Product/GoodsList.aspx?GoodsType=4', 5),
 (12004, '产品价格', 12, '../Product/GoodsList.aspx?GoodsType=2&VisibleD=1', 6),
 (12006, '单位换算', 12, '../Product/GoodsList.aspx?GoodsType=2&UnitDep=1', 7),
 (12010, '库管员设置', 12, '../Storeroom/SetStorer.aspx', 8);
-- bill-number prefixes: put-in, take-out, stock-take, transfer
insert into tSheetCode (Code, CompID, SheetType, SheetName) values
 ('RK', 1, 11, '入库单'), ('CK', 1, 12, '出库单'), ('PD', 1, 13, '盘点单'), ('DB', 1, 14, '调拨单');

-- ==== Sales statistics (issue 11) ====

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
