/*
 * Keeps an in-memory goods list in a DataSet table named tmpProList for three screens: one class
 * reads lines from tSendWorkerDetail, one from tDetailOfBuy, and one looks up single goods in
 * tGoods for stock-out. Each class creates the table through NewColumns, then fills it either one
 * goods ID at a time (AppendProList calls AppendProDetail, which reads a goods reader) or all at
 * once from a bill (ImportOrderProList). Either way it finishes with CalTotalInfo, which keeps one
 * total row, marked by GoodsCode "合计", as the last row. UpdateDataSet copies edited grid text back
 * into the table by row position, and ProcessSumRow locks the grid's last item, which is that
 * total row. Columns are addressed through each class's TableCols enum, so its order must match
 * NewColumns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using ZDClass;
using Com.Beldador.Storage;

namespace Com.Beldador.Storage {
    /// <summary>
    /// 从派工单中转入机制 Tmp临时表保存临时操作明细数据
    /// </summary>
    public class TTmpPutinOfSendWork
    {
        /// <summary>
        /// Passed as the second argument of the fnGetGoodsStoreNums database function in
        /// ImportOrderProList's query, so CurStoreNums reflects this store house; set it before
        /// importing.
        /// </summary>
        public int StoreHouseID = 0;
        /// <summary>
        /// Comma-separated DetailID list read by ImportOrderProList and reduced to integers by
        /// GetSafeIDList before it goes into the SQL text. Set it before importing, because the
        /// OrderID argument there only decides whether the import runs.
        /// </summary>
        public string SendWorkerDetailIDS = "";

        /// <summary>
        /// Column positions of tmpProList, in the same order NewColumns adds them, so
        /// (int)TableCols.Nums is 8 and (int)TableCols.GoodsCode is 15; changing the order in one
        /// place but not the other makes every indexed read hit the wrong column.
        /// </summary>
        public enum TableCols
        {
            ProcID,
            GoodsName,
            Model,
            Spec,
            Color,
            UnitName,
            ProcType,
            CurStoreNums,
            Nums,
            Price,
            Rate,
            SubMoney,
            FactMoney,
            Memo,
            UnitID,
            GoodsCode,
            DetailID,
            MadeDate,
            StoreDays,
            BatchNO
        }

        /// <summary>
        /// Appends one row for a goods ID to tmpProList, which must already exist. An ID of
        /// "undefined" is ignored, and any other non-numeric ID makes int.Parse throw. The
        /// connection is closed on both the null-reader exit and the normal exit.
        /// </summary>
        public void AppendProDetail(DataSet dataObj, string proID)
        {
            if (!proID.Equals("undefined"))
            {
                object[] objs = new object[dataObj.Tables["tmpProList"].Columns.Count];
                SqlDataReader RSObj = new TDetailOfSell().GetProDetailInfo(int.Parse(proID));
                if (RSObj == null)
                {
                    // No reader came back, so nothing is added, but the connection is still closed
                    // before returning.
                    DBClass.CloseConnection();
                    return;
                }
                if (RSObj.Read())
                {
                    // Values are copied by column name, so the reader must return every tmpProList
                    // column under that name; reader columns the table lacks are ignored.
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        objs[i] = RSObj[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                }
                dataObj.Tables["tmpProList"].Rows.Add(objs);
                RSObj.Close();
                // The reader is closed first, then DBClass.CloseConnection is called, the same
                // order used by every read in this file.
                DBClass.CloseConnection();
            }
        }

        /// <summary>
        /// 增加订单商品明细
        /// </summary>
        /// <param name="proIDList">商品ID</param>
        /// <param name="dataObj">数据集</param>
        public void AppendProList(string[] proIDList, DataSet dataObj)
        {
            // A null list adds nothing, but CalTotalInfo below still runs, so the table must exist
            // in that case.
            if (proIDList != null)
            {
                //判断临时数据集是否存在，不存在则创建
                if (dataObj.Tables.Count == 0)
                {
                    // First use: create the table and its schema so that the TableCols indexes
                    // below refer to real columns.
                    dataObj.Tables.Add("tmpProList");
                    NewColumns(dataObj.Tables["tmpProList"].Columns);
                }
                //增加新的商品明细数据
                if (dataObj.Tables["tmpProList"].Rows.Count > 0)
                {
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        // 判断要增加的商品是否已存在
                        bool boAppendRow = true;
                        // The scan covers every row, including the total row whose ProcID is 0, so
                        // an ID of "0" counts as already present. The match compares strings, so
                        // "5" matches ProcID 5 but "05" does not. An ID repeated inside proIDList
                        // is added once, because the second copy finds the row added for the
                        // first.
                        for (int j = 0; j < dataObj.Tables["tmpProList"].Rows.Count; j++)
                        {
                            if (dataObj.Tables["tmpProList"].Rows[j].ItemArray[(int)TableCols.ProcID].ToString().Equals(proIDList[i]))
                            {
                                boAppendRow = false;
                                break;
                            }
                        }
                        if (boAppendRow)
                        {
                            //如果已经存在汇总项 则删除已有的汇总项
                            if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
                            {
                                // The trailing total row is deleted before a detail is appended,
                                // so the new detail follows the existing details and CalTotalInfo
                                // builds the total again at the end.
                                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                            }

                            //追加商品明细到临时集
                            AppendProDetail(dataObj, proIDList[i]);
                        }
                    }
                }
                else
                {
                    // Empty table: every ID is appended without a duplicate check, so an ID given
                    // twice here produces two rows.
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        //追加商品明细到临时集
                        AppendProDetail(dataObj, proIDList[i]);
                    }
                }
            }

            //增加合计行记录
            CalTotalInfo(dataObj);
        }

        /// <summary>
        /// 临时数据集中的合计记录
        /// </summary>
        public void CalTotalInfo(DataSet dataObj)
        {
            //初始化合计数据
            double totalMoney = 0;
            double factMoney = 0;
            double totalNums = 0;
            double stroreNums = 0;

            //重新计算合计记录
            if (dataObj.Tables["tmpProList"].Rows.Count > 0)
            {
                // A table that ends in a "合计" row has that row left out of the sums. Otherwise
                // every row is treated as a detail row.
                double rowsCount;
                if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
                {//是否包括合计行
                    rowsCount = dataObj.Tables["tmpProList"].Rows.Count - 1;
                }
                else
                {
                    rowsCount = dataObj.Tables["tmpProList"].Rows.Count;
                }
                for (int i = 0; i < rowsCount; i++)
                {
                    totalNums += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.Nums].ToString());
                    totalMoney += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.SubMoney].ToString());
                    factMoney += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.FactMoney].ToString());
                    stroreNums += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.CurStoreNums].ToString());
                }
                // No total row yet: one is built with the sums, Price 0 and Rate 100. Columns not
                // set here, such as GoodsName, UnitID and MadeDate, stay null.
                if (!dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
                {//如果没有计算过了则初始化合计行
                    object[] totalObjs = new object[dataObj.Tables["tmpProList"].Columns.Count];
                    // The ProcID column converts the text "0" to int. This 0 is what
                    // AppendProList's duplicate check compares against for the total row.
                    totalObjs[(int)TableCols.ProcID] = "0";
                    totalObjs[(int)TableCols.GoodsCode] = "合计";
                    totalObjs[(int)TableCols.Model] = "";
                    totalObjs[(int)TableCols.Spec] = "";
                    totalObjs[(int)TableCols.Color] = "";
                    totalObjs[(int)TableCols.UnitName] = "";
                    totalObjs[(int)TableCols.ProcType] = "";
                    totalObjs[(int)TableCols.CurStoreNums] = stroreNums;
                    totalObjs[(int)TableCols.Nums] = totalNums;
                    totalObjs[(int)TableCols.Price] = 0;
                    totalObjs[(int)TableCols.Rate] = 100;
                    totalObjs[(int)TableCols.SubMoney] = totalMoney;
                    totalObjs[(int)TableCols.FactMoney] = factMoney;
                    totalObjs[(int)TableCols.Memo] = "";
                    dataObj.Tables["tmpProList"].Rows.Add(totalObjs);
                }
                else
                {//如果已经计算过了则更新合计行
                    // A total row already exists: only its summed columns and Rate are overwritten
                    // in place, so it stays the last row.
                    int totalRowID = dataObj.Tables["tmpProList"].Rows.Count - 1;
                    dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.CurStoreNums] = stroreNums;
                    dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.Rate] = 100;
                    dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.Nums] = totalNums;
                    dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.SubMoney] = totalMoney;
                    dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.FactMoney] = factMoney;
                }
            }
        }

        /// <summary>
        /// 导入入库指令单的商品信息明细到临时集
        /// </summary>
        /// <param name="OrderID">入库指令单ID</param>
        /// <param name="dataObj">数据集</param>
        public void ImportOrderProList(int OrderID, DataSet dataObj)
        {
            // OrderID only decides whether the import runs; the rows are chosen by
            // SendWorkerDetailIDS and StoreHouseID. With OrderID <= 0 only CalTotalInfo runs, and
            // it expects tmpProList to exist.
            if (OrderID > 0)
            {
                //判断临时数据集是否存在，不存在则创建
                if (dataObj.Tables.Count == 0)
                {
                    dataObj.Tables.Add("tmpProList");
                    NewColumns(dataObj.Tables["tmpProList"].Columns);
                }
                else
                {
                    // The table already exists: every row, including any total row, is removed, so
                    // the import replaces the list instead of adding to it.
                    dataObj.Tables["tmpProList"].Clear();
                }
                //增加新的商品明细数据
                object[] objs = new object[dataObj.Tables["tmpProList"].Columns.Count];
                SqlDataReader RSObj;
                // Takes only lines whose NoNums is above zero and uses NoNums as Nums. SubMoney
                // and FactMoney are both Price*NoNums; for example, Price 12.5 and NoNums 4 give
                // 50. MadeDate is the parent sheet's FinishTime through the SheetID join. Every
                // tmpProList column name must appear among the aliases for the copy loop below.
                RSObj = DBClass.Query("Select s.ProductID as ProcID,s.ProductNo as GoodsCode,s.ProductName as GoodsName,s.Model,s.Spec,'' as Color,0 as UnitID,s.Unit as UnitName,'套件' as ProcType," +
                                      "s.NoNums as Nums,s.Price,100 as Rate,s.Price*s.NoNums as SubMoney,s.Price*s.NoNums as FactMoney,'' as Memo," + TGlobal.GetDBFuncFullName("fnGetGoodsStoreNums") + "(s.ProductID," + this.StoreHouseID.ToString() + ") CurStoreNums,s.ProductNo as GoodsCode,s.DetailID,w.FinishTime as MadeDate,100 as StoreDays,s.PNO as BatchNO " +
                    "From tSendWorkerDetail s,tSendWorker w where s.DetailID in(" + GetSafeIDList(this.SendWorkerDetailIDS) + ") and s.NoNums>0 and s.SheetID=w.SheetID");
                while (RSObj.Read())
                {
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        objs[i] = RSObj[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                    // Rows.Add copies the values into a new row, so reusing objs for the next
                    // record leaves earlier rows unchanged.
                    dataObj.Tables["tmpProList"].Rows.Add(objs);
                }
                RSObj.Close();
                DBClass.CloseConnection();
            }

            //增加合计行记录
            CalTotalInfo(dataObj);
        }

        /// <summary>
        /// 只保留逗号分隔的整数ID
        /// </summary>
        private string GetSafeIDList(string ids)
        {
            // Splits on commas, trims each part, and keeps only parts that int.TryParse accepts,
            // rejoined without spaces. For example, " 12, x,7" gives "12,7", and null or empty
            // input gives an empty string.
            string result = "";
            foreach (string part in (ids ?? "").Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    // The separator is added only once something has been kept, so the result has
                    // no leading or trailing comma.
                    result += (result.Length > 0 ? "," : "") + id.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// 新增数据临时集中的列
        /// </summary>
        public void NewColumns(DataColumnCollection tblColumns)
        {
            // Adds 20 columns in TableCols order. Their types convert values assigned later, such
            // as the text "0" for ProcID and grid text for MadeDate and StoreDays. Adding a name
            // the collection already holds throws DuplicateNameException, so this runs only when
            // the table is first created.
            DataColumnCollection TableColumnsObj = tblColumns;
            TableColumnsObj.Add("ProcID", typeof(int));
            TableColumnsObj.Add("GoodsName", typeof(string));
            TableColumnsObj.Add("Model", typeof(string));
            TableColumnsObj.Add("Spec", typeof(string));
            TableColumnsObj.Add("Color", typeof(string));
            TableColumnsObj.Add("UnitName", typeof(string));
            TableColumnsObj.Add("ProcType", typeof(string));
            TableColumnsObj.Add("CurStoreNums", typeof(double));
            TableColumnsObj.Add("Nums", typeof(double));
            TableColumnsObj.Add("Price", typeof(double));
            TableColumnsObj.Add("Rate", typeof(double));
            TableColumnsObj.Add("SubMoney", typeof(double));
            TableColumnsObj.Add("FactMoney", typeof(double));
            TableColumnsObj.Add("Memo", typeof(string));
            TableColumnsObj.Add("UnitID", typeof(int));
            TableColumnsObj.Add("GoodsCode", typeof(string));
            TableColumnsObj.Add("DetailID", typeof(int));
            TableColumnsObj.Add("MadeDate", typeof(DateTime));
            TableColumnsObj.Add("StoreDays", typeof(int));
            TableColumnsObj.Add("BatchNO", typeof(string));
        }

        /// <summary>
        /// 处理数据显示gird中汇总行的功能按钮
        /// </summary>
        /// <param name="DG"></param>
        public void ProcessSumRow(DataGrid DG)
        {
            // The grid's last item is treated as the total row, matching where CalTotalInfo puts
            // it. Its tbMemo box is hidden, tbNum is made read-only, and its last cell and cells
            // 8, 12, 13 and 14 are blanked. Using TableCols.Nums as a cell index assumes the
            // grid's cells line up with the enum at position 8. An empty grid is left unchanged.
            if (DG.Items.Count > 0)
            {
                DG.Items[DG.Items.Count - 1].FindControl("tbMemo").Visible = false;
                ((System.Web.UI.WebControls.TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly = true;
                DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count - 1].Text = "";
                DG.Items[DG.Items.Count - 1].Cells[(int)TableCols.Nums].Text = ""; //隐藏数量行
                DG.Items[DG.Items.Count - 1].Cells[12].Text = "";
                DG.Items[DG.Items.Count - 1].Cells[13].Text = "";
                DG.Items[DG.Items.Count - 1].Cells[14].Text = "";
            }
        }

        /// <summary>
        /// 用DataGrid数据更新DataSet数据集
        /// </summary>
        public void UpdateDataSet(DataSet DS, DataGrid DG)
        {
            // Grid item i is written to row i of DS.Tables[0], so the grid must be bound to this
            // table in the same order, with the total row last. The last item only gets its "合计"
            // marker set again, which lets CalTotalInfo recognise it; its sums are not read from
            // the grid.
            for (int i = 0; i < DG.Items.Count; i++)
            {
                if (i == DG.Items.Count - 1)
                {//合计行标示
                    DS.Tables[0].Rows[i][(int)TableCols.GoodsCode] = "合计";
                }
                else
                {
                    DS.Tables[0].Rows[i][(int)TableCols.Nums] = Convert.ToDouble(((TextBox)DG.Items[i].FindControl("tbNum")).Text);
                    DS.Tables[0].Rows[i][(int)TableCols.Price] = Convert.ToDouble(((TextBox)DG.Items[i].FindControl("tbPrice")).Text);
                    DS.Tables[0].Rows[i][(int)TableCols.Rate] = Convert.ToDouble(((TextBox)DG.Items[i].FindControl("tbRate")).Text);
                    DS.Tables[0].Rows[i][(int)TableCols.SubMoney] = Convert.ToDouble(((TextBox)DG.Items[i].FindControl("tbSubMoney")).Text);
                    DS.Tables[0].Rows[i][(int)TableCols.FactMoney] = Convert.ToDouble(((TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);
                    DS.Tables[0].Rows[i][(int)TableCols.Memo] = ((TextBox)DG.Items[i].FindControl("tbMemo")).Text;
                    // MadeDate and StoreDays receive raw text, which the DateTime and int columns
                    // convert; text they cannot convert makes the assignment throw.
                    DS.Tables[0].Rows[i][(int)TableCols.MadeDate] = ((TextBox)DG.Items[i].FindControl("tbMadeDate")).Text;
                    DS.Tables[0].Rows[i][(int)TableCols.StoreDays] = ((TextBox)DG.Items[i].FindControl("tbStoreDays")).Text;
                    DS.Tables[0].Rows[i][(int)TableCols.BatchNO] = ((TextBox)DG.Items[i].FindControl("tbBatchNO")).Text;
                }
            }
        }
    }



 /// <summary>
 /// 从采购入库单中转入机制 Tmp临时表保存临时操作明细数据
 /// </summary>
 public class TTmpPutin
 {
     public int StoreHouseID = 0;

     /// <summary>
     /// Same positions as this class's NewColumns; for example, FactMoney is 12 and BatchNO is 19.
     /// </summary>
     public enum TableCols
     {
         ProcID,
         GoodsName,
         Model,
         Spec,
         Color,
         UnitName,
         ProcType,
         CurStoreNums,
         Nums,
         Price,
         Rate,
         SubMoney,
         FactMoney,
         Memo,
         UnitID,
         GoodsCode,
         DetailID,
         MadeDate,
         StoreDays,
         BatchNO
     }

     /// <summary>
     /// Same flow as in TTmpPutinOfSendWork, but the reader comes from this class's
     /// GetProDetailInfo, so a new row starts with zero Nums and money and uses the goods' BuyPrice
     /// as Price.
     /// </summary>
     public void AppendProDetail(DataSet dataObj, string proID)
     {
         if (!proID.Equals("undefined"))
         {
             object[] objs = new object[dataObj.Tables["tmpProList"].Columns.Count];
             SqlDataReader RSObj = GetProDetailInfo(int.Parse(proID));
             if (RSObj == null)
             {
                 DBClass.CloseConnection();
                 return;
             }
             if (RSObj.Read())
             {
                 for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                 {
                     objs[i] = RSObj[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                 }
             }
             dataObj.Tables["tmpProList"].Rows.Add(objs);
             RSObj.Close();
             DBClass.CloseConnection();
         }
     }

     /// <summary>
     /// 增加订单商品明细
     /// </summary>
     /// <param name="proIDList">商品ID</param>
     /// <param name="dataObj">数据集</param>
     public void AppendProList(string[] proIDList, DataSet dataObj)
     {
         // Same duplicate rules as in TTmpPutinOfSendWork: a string match on ProcID, the total
         // row's ProcID 0 counts, and only the non-empty branch checks.
         if (proIDList != null)
         {
             //判断临时数据集是否存在，不存在则创建
             if (dataObj.Tables.Count == 0)
             {
                 dataObj.Tables.Add("tmpProList");
                 NewColumns(dataObj.Tables["tmpProList"].Columns);
             }
             //增加新的商品明细数据
             if (dataObj.Tables["tmpProList"].Rows.Count > 0)
             {
                 for (int i = 0; i < proIDList.Length; i++)
                 {
                     // 判断要增加的商品是否已存在
                     bool boAppendRow = true;
                     for (int j = 0; j < dataObj.Tables["tmpProList"].Rows.Count; j++)
                     {
                         if (dataObj.Tables["tmpProList"].Rows[j].ItemArray[(int)TableCols.ProcID].ToString().Equals(proIDList[i]))
                         {
                             boAppendRow = false;
                             break;
                         }
                     }
                     if (boAppendRow)
                     {
                         //如果已经存在汇总项 则删除已有的汇总项
						 if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
                         {
                             // The old total row is deleted so that CalTotalInfo can add a fresh
                             // one after the new detail.
                             dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                         }

                         //追加商品明细到临时集
                         AppendProDetail(dataObj, proIDList[i]);      
                     }
                 }
             }
             else
             {
                 // Empty table: IDs are appended in list order without a duplicate check.
                 for (int i = 0; i < proIDList.Length; i++)
                 {
                     //追加商品明细到临时集
                     AppendProDetail(dataObj, proIDList[i]);
                 }
             }
         }

         //增加合计行记录
         CalTotalInfo(dataObj);
     }

     /// <summary>
     /// 临时数据集中的合计记录
     /// </summary>
     public void CalTotalInfo(DataSet dataObj)
     {
         //初始化合计数据
         double totalMoney = 0;
         double factMoney = 0;
         double totalNums = 0;
         double stroreNums = 0;

         // With no rows there is nothing to sum and no total row is added; a later call on a
         // non-empty table adds it.
         if (dataObj.Tables["tmpProList"].Rows.Count == 0)
         {
             return;
         }

         //重新计算合计记录
         double rowsCount;
         if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
         {//是否包括合计行
             // The trailing "合计" row is excluded from the sums.
             rowsCount = dataObj.Tables["tmpProList"].Rows.Count - 1;
         }
         else
         {
             rowsCount = dataObj.Tables["tmpProList"].Rows.Count;
         }
         // Example: detail rows with FactMoney 90 and 110 and CurStoreNums 5 and 7 give a total
         // row with FactMoney 200 and CurStoreNums 12.
         for (int i = 0; i < rowsCount; i++)
         {
             totalNums += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.Nums].ToString());
             totalMoney += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.SubMoney].ToString());
             factMoney += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.FactMoney].ToString());
             stroreNums += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.CurStoreNums].ToString());
         }
         if (!dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
         {//如果没有计算过了则初始化合计行
             object[] totalObjs = new object[dataObj.Tables["tmpProList"].Columns.Count];
             totalObjs[(int)TableCols.ProcID] = "0";
             totalObjs[(int)TableCols.GoodsCode] = "合计";
             totalObjs[(int)TableCols.Model] = "";
             totalObjs[(int)TableCols.Spec] = "";
             totalObjs[(int)TableCols.Color] = "";
             totalObjs[(int)TableCols.UnitName] = "";
             totalObjs[(int)TableCols.ProcType] = "";
             totalObjs[(int)TableCols.CurStoreNums] = stroreNums;
             totalObjs[(int)TableCols.Nums] = totalNums;
             // The total row has Price 0 and Rate 100, whatever the detail rows contain.
             totalObjs[(int)TableCols.Price] = 0;
             totalObjs[(int)TableCols.Rate] = 100;
             totalObjs[(int)TableCols.SubMoney] = totalMoney;
             totalObjs[(int)TableCols.FactMoney] = factMoney;
             totalObjs[(int)TableCols.Memo] = "";
             dataObj.Tables["tmpProList"].Rows.Add(totalObjs);
         }
         else
         {//如果已经计算过了则更新合计行
             int totalRowID = dataObj.Tables["tmpProList"].Rows.Count - 1;
             dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.CurStoreNums] = stroreNums;
             dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.Rate] = 100;
             dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.Nums] = totalNums;
             dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.SubMoney] = totalMoney;
             dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.FactMoney] = factMoney;
         }
     }

     /// <summary>
     /// Reads one tGoods record shaped as a new detail: Nums, SubMoney and FactMoney are 0, Price
     /// is BuyPrice, MadeDate is the database's current time, StoreDays is 1 and BatchNO is empty.
     /// procType 0 and 1 map to two labels, and any other value gives NULL. It returns null when no
     /// goods matches or when the query throws, in which case the message goes to TEProcess. On
     /// success the caller owns the reader and must close it.
     /// </summary>
     private SqlDataReader GetProDetailInfo(int ProID)
     {
         try
         {
             SqlDataReader RSObj = DBClass.Query("Select GoodsID as ProcID,GoodsCode,GoodsName,Model,Spec,Color,UnitID,UnitName,case procType when 0 then '套件' when 1 then '组件' end as procType,0 as Nums,BuyPrice as price,100 as Rate,0 as SubMoney,0 as FactMoney,Memo,CurStoreNums,GoodsCode,'' as PutInStatus,getdate() as MadeDate,1 as StoreDays,0 as DetailID,'' as BatchNO from tGoods where GoodsID=" + ProID.ToString());
             if (RSObj.HasRows)
             {
                 return RSObj;
             }
             else
             {
                 return null;
             }
         }
         catch (Exception e)
         {
             new TEProcess(e.Message).SaveExceptionInfo();
             return null;
         }
     }

     /// <summary>
     /// 导入采购入库单的商品信息明细到临时集
     /// </summary>
     /// <param name="OrderID">采购入库单ID</param>
     /// <param name="dataObj">数据集</param>
     public void ImportOrderProList(int OrderID, DataSet dataObj)
     {
         // OrderID both gates the import and selects the purchase bill in the query.
         if (OrderID > 0)
         {
             //判断临时数据集是否存在，不存在则创建
             if (dataObj.Tables.Count == 0)
             {
                 dataObj.Tables.Add("tmpProList");
                 NewColumns(dataObj.Tables["tmpProList"].Columns);
             }
             else
             {
                 // Every existing row, including the total row, is cleared so that only this
                 // bill's lines remain.
                 dataObj.Tables["tmpProList"].Clear();
             }
             //增加新的商品明细数据
             object[] objs = new object[dataObj.Tables["tmpProList"].Columns.Count];
             SqlDataReader RSObj;
             // Takes the lines of bill OrderID whose PutInBillID is null, which leaves out lines
             // already tied to a put-in bill, and joins tGoods for CurStoreNums. Nums, Price, Rate
             // and both money columns come from the stored line; MadeDate is the database's
             // current time and StoreDays is 1.
             RSObj = DBClass.Query("Select d.GoodsID as ProcID,d.GoodsCode,d.GoodsName,d.Model,d.Spec,d.Color,d.UnitID,d.UnitName,case d.procType when 0 then '套件' when 1 then '组件' end as procType,d.Nums,d.Price,d.Rate,d.SubMoney,d.FactMoney,d.Memo,g.CurStoreNums,d.GoodsCode,d.DetailID,getdate() as MadeDate,1 as StoreDays,'' as BatchNO from tDetailOfBuy d,tGoods g where d.BillOfBuyID=" + OrderID.ToString() + " and d.PutInBillID is null and d.GoodsID=g.GoodsID");
             while (RSObj.Read())
             {
                 for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                 {
                     objs[i] = RSObj[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                 }
                 // Each record's values are copied into a new row, so objs can be refilled for the
                 // next record.
                 dataObj.Tables["tmpProList"].Rows.Add(objs);
             }
             RSObj.Close();
             DBClass.CloseConnection();
         }

         //增加合计行记录
         CalTotalInfo(dataObj);
     }

     /// <summary>
     /// 新增数据临时集中的列
     /// </summary>
     public void NewColumns(DataColumnCollection tblColumns)
     {
         // The same 20 columns in TableCols order as in TTmpPutinOfSendWork.
         DataColumnCollection TableColumnsObj = tblColumns;
         TableColumnsObj.Add("ProcID", typeof(int));
         TableColumnsObj.Add("GoodsName", typeof(string));
         TableColumnsObj.Add("Model", typeof(string));
         TableColumnsObj.Add("Spec", typeof(string));
         TableColumnsObj.Add("Color", typeof(string));
         TableColumnsObj.Add("UnitName", typeof(string));
         TableColumnsObj.Add("ProcType", typeof(string));
         TableColumnsObj.Add("CurStoreNums", typeof(double));
         TableColumnsObj.Add("Nums", typeof(double));
         TableColumnsObj.Add("Price", typeof(double));
         TableColumnsObj.Add("Rate", typeof(double));
         TableColumnsObj.Add("SubMoney", typeof(double));
         TableColumnsObj.Add("FactMoney", typeof(double));
         TableColumnsObj.Add("Memo", typeof(string));
         TableColumnsObj.Add("UnitID", typeof(int));
         TableColumnsObj.Add("GoodsCode", typeof(string));
         TableColumnsObj.Add("DetailID", typeof(int));
         TableColumnsObj.Add("MadeDate", typeof(DateTime)); 
         TableColumnsObj.Add("StoreDays", typeof(int));
         TableColumnsObj.Add("BatchNO", typeof(string));
     }

     /// <summary>
     /// 处理数据显示gird中汇总行的功能按钮
     /// </summary>
     /// <param name="DG"></param>
     public void ProcessSumRow(DataGrid DG)
     {
         // Expects at least one grid item, with the total row last; with no items, indexing Count
         // - 1 throws. Only the memo box, the quantity box and the last cell of that item are
         // changed.
         DG.Items[DG.Items.Count - 1].FindControl("tbMemo").Visible = false;
         ((System.Web.UI.WebControls.TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly = true;
         DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count - 1].Text = "";
     }

     /// <summary>
     /// 用DataGrid数据更新DataSet数据集
     /// </summary>
     public void UpdateDataSet(DataSet DS, DataGrid DG)
     {
         // Same row-by-position copy as TTmpPutinOfSendWork.UpdateDataSet. BatchNO is not read
         // back from the grid here, so it keeps the value the row already had.
         for (int i = 0; i < DG.Items.Count; i++)
         {
             if (i == DG.Items.Count - 1)
             {//合计行标示
                 DS.Tables[0].Rows[i][(int)TableCols.GoodsCode] = "合计";
             }
             else
             {
                 // Empty or non-numeric box text throws FormatException and leaves the earlier
                 // rows already updated.
                 DS.Tables[0].Rows[i][(int)TableCols.Nums] = Convert.ToDouble(((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbNum")).Text);
                 DS.Tables[0].Rows[i][(int)TableCols.Price] = Convert.ToDouble(((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbPrice")).Text);
                 DS.Tables[0].Rows[i][(int)TableCols.Rate] = Convert.ToDouble(((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbRate")).Text);
                 DS.Tables[0].Rows[i][(int)TableCols.SubMoney] = Convert.ToDouble(((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbSubMoney")).Text);
                 DS.Tables[0].Rows[i][(int)TableCols.FactMoney] = Convert.ToDouble(((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);
                 DS.Tables[0].Rows[i][(int)TableCols.Memo] = ((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbMemo")).Text;
                 // The DateTime and int columns convert this text; text that does not convert
                 // makes the assignment throw.
                 DS.Tables[0].Rows[i][(int)TableCols.MadeDate] = ((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbMadeDate")).Text;
                 DS.Tables[0].Rows[i][(int)TableCols.StoreDays] = ((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbStoreDays")).Text;
             }
         }
     }
}


 /// <summary>
 /// 普通出库 Tmp临时表保存临时操作明细数据
 /// </summary>
 public class TTmpNormalTakeout
 {
     /// <summary>
     /// Passed to fnGetGoodsStoreNums in GetProDetailInfo, so CurStoreNums in added rows reflects
     /// this store house; set it before appending goods.
     /// </summary>
     public int StoreHouseID = 0;

     /// <summary>
     /// 18 positions without MadeDate and StoreDays, matching this class's NewColumns, so BatchNO
     /// is 17 here, not 19 as in the receipt classes.
     /// </summary>
     public enum TableCols
     {
         ProcID,
         GoodsName,
         Model,
         Spec,
         Color,
         UnitName,
         ProcType,
         CurStoreNums,
         Nums,
         Price,
         Rate,
         SubMoney,
         FactMoney,
         Memo,
         UnitID,
         GoodsCode,
         DetailID,
         BatchNO
     }

     /// <summary>
     /// Same copy-by-column-name flow as the receipt classes, using this class's GetProDetailInfo.
     /// </summary>
     public void AppendProDetail(DataSet dataObj, string proID)
     {
         if (!proID.Equals("undefined"))
         {
             object[] objs = new object[dataObj.Tables["tmpProList"].Columns.Count];
             SqlDataReader RSObj = GetProDetailInfo(int.Parse(proID));
             if (RSObj == null)
             {
                 DBClass.CloseConnection();
                 return;
             }
             if (RSObj.Read())
             {
                 for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                 {
                     objs[i] = RSObj[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                 }
             }
             dataObj.Tables["tmpProList"].Rows.Add(objs);
             RSObj.Close();
             DBClass.CloseConnection();
         }
     }

     /// <summary>
     /// 增加订单商品明细
     /// </summary>
     /// <param name="proIDList">商品ID</param>
     /// <param name="dataObj">数据集</param>
     public void AppendProList(string[] proIDList, DataSet dataObj)
     {
         // No duplicate check here: each ID in the list is appended on every call, so the same
         // goods can appear on several rows.
         if (proIDList != null)
         {
             //判断临时数据集是否存在，不存在则创建
             if (dataObj.Tables.Count == 0)
             {
                 dataObj.Tables.Add("tmpProList");
                 NewColumns(dataObj.Tables["tmpProList"].Columns);
             }
             //增加新的商品明细数据
             if (dataObj.Tables["tmpProList"].Rows.Count > 0)
             {//存在记录
                 for (int i = 0; i < proIDList.Length; i++)
                 {
					 // The last row is checked before each append. After the first append the last
					 // row is a detail, so at most one total row is deleted per call.
					 if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
                     {
                         dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                     }

                     //追加商品明细到临时集
                     AppendProDetail(dataObj, proIDList[i]);      
                 }
             }
             else
             {//不存在记录
                 // Empty table: the IDs are appended in list order.
                 for (int i = 0; i < proIDList.Length; i++)
                 {
                     //追加商品明细到临时集
                     AppendProDetail(dataObj, proIDList[i]);
                 }
             }
         }

         //增加合计行记录
         CalTotalInfo(dataObj);
     }

     /// <summary>
     /// 临时数据集中的合计记录
     /// </summary>
     public void CalTotalInfo(DataSet dataObj)
     {
         //初始化合计数据
         double totalMoney = 0;
         double factMoney = 0;
         double totalNums = 0;
         double stroreNums = 0;

         // Empty table: no total row is created.
         if (dataObj.Tables["tmpProList"].Rows.Count == 0)
         {
             return;
         }

         //重新计算合计记录
         double rowsCount;
         if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
         {//是否包括合计行
             rowsCount = dataObj.Tables["tmpProList"].Rows.Count - 1;
         }
         else
         {
             rowsCount = dataObj.Tables["tmpProList"].Rows.Count;
         }
         // Example: three detail rows with Nums 1, 4 and 5 give a total Nums of 10; a trailing
         // total row is not counted.
         for (int i = 0; i < rowsCount; i++)
         {
             totalNums += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.Nums].ToString());
             totalMoney += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.SubMoney].ToString());
             factMoney += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.FactMoney].ToString());
             stroreNums += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.CurStoreNums].ToString());
         }
         if (!dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
         {//如果没有计算过了则初始化合计行
             object[] totalObjs = new object[dataObj.Tables["tmpProList"].Columns.Count];
             totalObjs[(int)TableCols.ProcID] = "0";
             totalObjs[(int)TableCols.GoodsCode] = "合计";
             totalObjs[(int)TableCols.Model] = "";
             totalObjs[(int)TableCols.Spec] = "";
             totalObjs[(int)TableCols.Color] = "";
             totalObjs[(int)TableCols.UnitName] = "";
             totalObjs[(int)TableCols.ProcType] = "";
             totalObjs[(int)TableCols.CurStoreNums] = stroreNums;
             totalObjs[(int)TableCols.Nums] = totalNums;
             totalObjs[(int)TableCols.Price] = 0;
             totalObjs[(int)TableCols.Rate] = 100;
             totalObjs[(int)TableCols.SubMoney] = totalMoney;
             totalObjs[(int)TableCols.FactMoney] = factMoney;
             totalObjs[(int)TableCols.Memo] = "";
             dataObj.Tables["tmpProList"].Rows.Add(totalObjs);
         }
         else
         {//如果已经计算过了则更新合计行
             int totalRowID = dataObj.Tables["tmpProList"].Rows.Count - 1;
             dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.CurStoreNums] = stroreNums;
             dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.Rate] = 100;
             dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.Nums] = totalNums;
             dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.SubMoney] = totalMoney;
             dataObj.Tables["tmpProList"].Rows[totalRowID][(int)TableCols.FactMoney] = factMoney;
         }
     }

     /// <summary>
     /// Builds a goods row with zero quantity and money, BuyPrice as Price, Rate 100, a fixed
     /// ProcType label, and CurStoreNums from fnGetGoodsStoreNums for this goods and StoreHouseID.
     /// It returns null when no goods matches or when the query throws, which is logged through
     /// TEProcess; otherwise the caller closes the reader.
     /// </summary>
     private SqlDataReader GetProDetailInfo(int ProID)
     {
         try
         {
             SqlDataReader RSObj;
             RSObj = DBClass.Query("Select g.GoodsID as ProcID,g.GoodsCode,g.GoodsName,g.Model,g.Spec,g.Color,g.UnitID,g.UnitName,'套件' as ProcType,0 as Nums,g.BuyPrice Price,100 as Rate,0 as SubMoney,0 as FactMoney,g.Memo," + TGlobal.GetDBFuncFullName("fnGetGoodsStoreNums") + "(g.GoodsID," + this.StoreHouseID.ToString() + ") CurStoreNums,g.GoodsCode,0 as DetailID,'' BatchNO From tGoods g where g.GoodsID=" + ProID.ToString());
             if (RSObj.HasRows)
             {
                 return RSObj;
             }
             else
             {
                 return null;
             }
         }
         catch (Exception e)
         {
             new TEProcess(e.Message).SaveExceptionInfo();
             return null;
         }
     }

     /// <summary>
     /// 新增数据临时集中的列
     /// </summary>
     public void NewColumns(DataColumnCollection tblColumns)
     {
         // Adds 18 columns in TableCols order, without MadeDate or StoreDays.
         DataColumnCollection TableColumnsObj = tblColumns;
         TableColumnsObj.Add("ProcID", typeof(int));
         TableColumnsObj.Add("GoodsName", typeof(string));
         TableColumnsObj.Add("Model", typeof(string));
         TableColumnsObj.Add("Spec", typeof(string));
         TableColumnsObj.Add("Color", typeof(string));
         TableColumnsObj.Add("UnitName", typeof(string));
         TableColumnsObj.Add("ProcType", typeof(string));
         TableColumnsObj.Add("CurStoreNums", typeof(double));
         TableColumnsObj.Add("Nums", typeof(double));
         TableColumnsObj.Add("Price", typeof(double));
         TableColumnsObj.Add("Rate", typeof(double));
         TableColumnsObj.Add("SubMoney", typeof(double));
         TableColumnsObj.Add("FactMoney", typeof(double));
         TableColumnsObj.Add("Memo", typeof(string));
         TableColumnsObj.Add("UnitID", typeof(int));
         TableColumnsObj.Add("GoodsCode", typeof(string));
         TableColumnsObj.Add("DetailID", typeof(int));
         TableColumnsObj.Add("BatchNO", typeof(string));
     }

     /// <summary>
     /// 处理数据显示gird中汇总行的功能按钮
     /// </summary>
     /// <param name="DG"></param>
     public void ProcessSumRow(DataGrid DG)
     {
         // Expects at least one grid item, with the total row last. It blanks that item's last
         // cell and cells 8 and 12, assuming the grid's cells line up with the enum at position 8.
         DG.Items[DG.Items.Count - 1].FindControl("tbMemo").Visible = false;
         ((System.Web.UI.WebControls.TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly = true;
         DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count - 1].Text = "";
         DG.Items[DG.Items.Count - 1].Cells[(int)TableCols.Nums].Text = "";
         DG.Items[DG.Items.Count - 1].Cells[12].Text = "";
     }

     /// <summary>
     /// 用DataGrid数据更新DataSet数据集
     /// </summary>
     public void UpdateDataSet(DataSet DS, DataGrid DG)
     {
         // Same row-by-position copy as the receipt classes. BatchNO is read back here, and there
         // are no MadeDate or StoreDays boxes.
         for (int i = 0; i < DG.Items.Count; i++)
         {
             if (i == DG.Items.Count - 1)
             {//合计行标示
                 DS.Tables[0].Rows[i][(int)TableCols.GoodsCode] = "合计";
             }
             else
             {
                 // Empty or non-numeric text throws FormatException and stops the loop with the
                 // earlier rows already updated.
                 DS.Tables[0].Rows[i][(int)TableCols.Nums] = Convert.ToDouble(((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbNum")).Text);
                 DS.Tables[0].Rows[i][(int)TableCols.Price] = Convert.ToDouble(((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbPrice")).Text);
                 DS.Tables[0].Rows[i][(int)TableCols.Rate] = Convert.ToDouble(((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbRate")).Text);
                 DS.Tables[0].Rows[i][(int)TableCols.SubMoney] = Convert.ToDouble(((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbSubMoney")).Text);
                 DS.Tables[0].Rows[i][(int)TableCols.FactMoney] = Convert.ToDouble(((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);
                 DS.Tables[0].Rows[i][(int)TableCols.Memo] = ((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbMemo")).Text;
                 DS.Tables[0].Rows[i][(int)TableCols.BatchNO] = ((System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbBatchNO")).Text;
             }
         }
     }
 }
}
