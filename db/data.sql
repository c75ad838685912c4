-- Beldador ERP: the plainest seed a first run needs (loaded after db/schema.sql).
set search_path = dbo, public;

-- ==== Organisation and the administrator ====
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

-- ==== Rights, modules and menus ====
-- under 系统设置 (11); 11019-11021 and 11027 are the ModelIDs the pages check, the others check none
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums) values
 (11501, '模块管理', 11, '../Power/ModelList.aspx', 101),
 (11502, '菜单设置', 11, '../Power/MenuList.aspx', 102),
 (11027, '权限组', 11, '../Config/PowerEmpList.aspx', 103),
 (11020, '人员授权', 11, '../Power/RightSetWorker.aspx', 104),
 (11019, '权限组授权', 11, '../Power/RightSetRole.aspx', 105),
 (11021, '模块授权', 11, '../Power/RightSetModel.aspx', 106);

-- ==== Base data ====
-- under 系统设置 (11), with the ModelIDs the pages check; ExesType and PayType check 11028 and PowerGroup 11027,
-- so their menu rows have ids of their own
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums) values
 (11009, '客户类别', 11, '../Config/webCustomerType.aspx', 201),
 (11010, '运输方式', 11, '../Config/webTranType.aspx', 202),
 (11011, '颜色', 11, '../Config/webColor.aspx', 203),
 (11012, '产品类别', 11, '../Config/webProcType.aspx', 204),
 (11015, '收款方式', 11, '../Config/webGathType.aspx', 205),
 (11016, '客户维护费用类别', 11, '../Config/webFeeType.aspx', 206),
 (11017, '物料类别', 11, '../Config/wuliaoleibie.aspx', 207),
 (11018, '公司类别', 11, '../Config/gongsileibie.aspx', 208),
 (11026, '产品状态', 11, '../Config/ProcdutStatus.aspx', 209),
 (11031, '供应商类别', 11, '../Config/ProviderType.aspx', 210),
 (11032, '员工类别', 11, '../Config/EmpType.aspx', 211),
 (11033, '员工职务', 11, '../Config/EmpJob.aspx', 212),
 (11042, '入库类别', 11, '../Config/webPutinType.aspx', 213),
 (11043, '出库类别', 11, '../Config/webTakeoutType.aspx', 214),
 (11044, '设备类别', 11, '../Config/EquipmentsType.aspx', 215),
 (11603, '权限组名称', 11, '../Config/PowerGroup.aspx', 216),
 (11030, '原料类型', 11, '../Config/MaterielType.aspx', 221),
 (11029, '半成品类型', 11, '../Config/MidProcType.aspx', 222),
 (11028, '产品类型', 11, '../Config/ProductType.aspx', 223),
 (11034, '配件类型', 11, '../Config/PackType.aspx', 224),
 (11037, '易耗用品类型', 11, '../Config/OfficeType.aspx', 225),
 (11601, '费用类别', 11, '../Config/ExesType.aspx', 226),
 (11602, '帐户类别', 11, '../Config/PayType.aspx', 227),
 (11023, '原材料型号', 11, '../Config/MaterielModel.aspx', 231),
 (11025, '原材料规格', 11, '../Config/MaterielSpec.aspx', 232),
 (11022, '半成品型号', 11, '../Config/MidProcModel.aspx', 233),
 (11024, '半成品规格', 11, '../Config/MidProcSpec.aspx', 234),
 (11013, '产品型号', 11, '../Config/ProductModel.aspx', 235),
 (11014, '产品规格', 11, '../Config/ProductSpec.aspx', 236),
 (11035, '配件型号', 11, '../Config/PackModel.aspx', 237),
 (11036, '配件规格', 11, '../Config/PackSpec.aspx', 238),
 (11039, '易耗用品规格', 11, '../Config/OfficeSpec.aspx', 239),
 (11005, '计量单位', 11, '../Config/tUnit.aspx', 241);

-- ==== Organisation, settings, staff ====
-- pages of 系统设置 and 人力资源; the ModelIDs are the ones the pages check (TGlobal.HaveRight), except
-- the pages that check another module's right (RetailStoreroom: 11020, DataClear: 11032) or none (Back_Database),
-- which get menu rows of their own
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums) values
 (11001, '公司档案', 11, '../Config/TCompany.aspx', 1),
 (11002, '部门档案', 11, '../Config/TDepartment.aspx', 2),
 (11003, '系统用户', 11, '../Config/TEmployee.aspx', 3),
 (11004, '仓库档案', 11, '../Config/StoreHouse.aspx', 4),
 (11007, '单据编号设置', 11, '../Config/SheetCode.aspx', 7),
 (11008, '区域档案', 11, '../Config/tArea.aspx', 8),
 (11040, '公文头设置', 11, '../Config/DocHead.aspx', 40),
 (11051, '公司列表', 11, '../Config/Company.aspx', 51),
 (11052, '部门树形档案', 11, '../Config/DeptDoc.aspx', 52),
 (11053, '仓库权限', 11, '../Config/RetailStoreroom.aspx', 53),
 (11054, '数据备份', 11, '../Config/Back_Database.aspx', 54),
 (11055, '业务数据清理', 11, '../Config/DataClear.aspx', 55),
 (23002, '员工档案', 23, '../Humanres/EmployeeView.aspx', 2)
on conflict (ModelID) do nothing;
-- employee types (tBaseData DataType 17, 员工类型): the staff form stores the chosen one and needs one to choose
insert into tBaseData (DataValue, DataType, Enabled) values ('正式工', 17, 1), ('临时工', 17, 1);
-- the system-user form (TEmpInPut) always stores a birthday and reads it back with DateTime.Parse
update tEmployee set Birthday = '1980-01-01' where Account = 'admin' and Birthday is null;

-- ==== Purchasing ====
-- 13001 purchase bill editor, 13002 returns against a bill, 13003 statistics (the rights the pages check);
-- the other rows are menu entries (13005, the supplier archive, is inserted with the customer pages below)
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

-- ==== Sales ====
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


-- ==== Goods and storeroom ====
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

-- ==== Sales statistics ====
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


-- ==== Finance ====
-- finance pages under 财务管理 (18); the pages check 18001 receivables/receipts, 18002 sales-bill receipts,
-- 18003 payables/payments, 18004 unpaid purchase bills, 18008 collection reports
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums) values
 (18001, '应收账款', 18, '../Finance/custaccept.aspx', 1),
 (18002, '销售单收款', 18, '../Finance/selllist.aspx', 2),
 (18005, '客户收款', 18, '../Finance/ReceiveList.aspx', 3),
 (18006, '收款审核', 18, '../Finance/ReceiveList.aspx?Check=1', 4),
 (18007, '收款销账', 18, '../Finance/SellMoneyClear.aspx', 5),
 (18003, '应付账款', 18, '../Finance/custpay.aspx', 6),
 (18010, '采购单付款', 18, '../Finance/StockList.aspx', 7),
 (18004, '未付清采购单', 18, '../Finance/StockCheck.aspx', 8),
 (18008, '回款统计', 18, '../Finance/SellReport.aspx', 9),
 (18011, '回款统计表', 18, '../Finance/ReportList.aspx', 10),
 (18012, '发票登记', 18, '../Finance/SelectFP.aspx', 11),
 (18013, '费用单', 18, '../Finance/SelectFYD.aspx', 12);
-- gathering types (收款/付款方式, tBaseData DataType 6 = TGlobal.C_GathType): receipts and payments need one
insert into tBaseData (DataValue, DataType, Enabled) values ('现金', 6, 1), ('银行转帐', 6, 1);

-- ==== Production planning ====
-- sub-modules of 生产管理 (22); the ModelIDs are the ones the pages check (BuyApply* checks 22008)
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums) values
 (22001, '生产经营计划', 22, '../Produce/PdMainPlanView.aspx', 1),
 (22004, '生产请求单', 22, '../Produce/PdPlanView.aspx', 2),
 (22012, '生产工序定义', 22, '../Produce/PdWorkPreface.aspx', 3),
 (22003, '生产工艺路线', 22, '../Produce/PdCrafRouteView.aspx', 4),
 (22009, '产品配料单', 22, '../Produce/ProductInstallView.aspx', 5),
 (22008, '采购申请单', 22, '../Produce/BuyApplyView.aspx', 6)
on conflict (ModelID) do nothing;
-- sheet numbers (TGlobal.GetSheetCode): 10 purchase request, 23 master plan, 24 send-worker (made by a
-- production request's release), 25 craft route, 26 production request, 30 bill of material, 33 work step
insert into tSheetCode (Code, CompID, SheetType, SheetName) values
 ('CG', 1, 10, '采购申请单'), ('SCJH', 1, 23, '生产经营计划'), ('PGD', 1, 24, '生产派工单'),
 ('GYLX', 1, 25, '生产工艺路线'), ('SCQQ', 1, 26, '生产请求单'), ('PLD', 1, 30, '产品配料单'),
 ('GX', 1, 33, '生产工序定义');

-- ==== Production execution ====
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

-- ==== Production cost ====
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums) values
 (22007, '生产成本核算', 22, '../Produce/PdCostOfProductView.aspx', 20)
on conflict (ModelID) do nothing;
insert into tSheetCode (Code, CompID, SheetType, SheetName) values ('CBHS', 1, 29, '生产成本核算');

-- ==== Quality ====
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums, Stauts) values
 (21001, '质量检测标准', 21, '../QualityCheck/QualityStandard.aspx', 1, 1),
 (21002, '质量检验报告', 21, '../QualityCheck/QualityRecordView.aspx', 2, 1)
on conflict (ModelID) do nothing;
-- document numbers: inspection record 22
insert into tSheetCode (Code, CompID, SheetType, SheetName) values ('ZJ', 1, 22, '质量检验报告');

-- ==== Customers ====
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
-- rights these pages check that sit under other top modules
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums, Stauts) values
 (13005, '供应商档案', 13, '../Customer/ProviderList.aspx', 5, 1),
 (18009, '期初应收', 18, '../Customer/CustPayPrice.aspx', 9, 1),
 (11041, '全部客户', 11, null, 41, 0),
 (11003, '员工', 11, null, 3, 0)
on conflict (ModelID) do nothing;

-- ==== Member cards ====
-- the member-card pages check no right: their menu entries under 会员卡 (25)
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums, Stauts) values
 (25001, '会员卡类别', 25, '../M_membercard/membercardType.aspx', 1, 1),
 (25002, '会员卡资料', 25, '../M_membercard/cardMaterial.aspx', 2, 1),
 (25003, '会员卡交易', 25, '../M_membercard/membertransaction.aspx', 3, 1),
 (25004, '积分增加', 25, '../M_membercard/IntegralIncrease.aspx', 4, 1);

-- ==== Internal documents ====
-- the document pages check no right: their menu entries under 内部公文 (24)
insert into tModel (ModelID, ModelName, PModelID, URL, OrderNums, Stauts) values
 (24001, '撰写公文', 24, '../AdminCenter/SendDoc.aspx', 1, 1),
 (24002, '我的公文', 24, '../AdminCenter/DocMain.aspx', 2, 1),
 (24003, '收到的公文', 24, '../AdminCenter/NewDoc.aspx', 3, 1);

-- ==== Last: the administrator holds every operation on every module ====
update tModel m set PModelName = p.ModelName from tModel p where p.ModelID = m.PModelID;
insert into tRight (ObjType, ObjID, ModelID, Operator, Range) select 'W', '1', ModelID, 'Q,A,M,D,C', '' from tModel;
