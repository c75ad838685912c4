/*
 * Keeps the goods lines of a stock exchange being edited in a DataSet table named tmpProList, with
 * one trailing total row marked by GoodsCode "合计". AppendProList creates the table on first use
 * and adds each requested item from tGoods through GetProDetailInfo and AppendProDetail. It then
 * calls CalTotalInfo so the total row is last and current. UpdateDataSet copies edited grid values
 * back and ProcessSumRow locks the grid's last row; both rely on grid items and table rows lining
 * up one to one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Com.Beldador.Storage
{
    /// <summary>
    /// 库存调剂临时对象
    /// </summary>
    public class TTmpExchange
    {
        /// <summary>
        /// Storehouse whose current stock is shown for each added item; set it before appending
        /// goods.
        /// </summary>
        public int FromStoreHouseID = 0;

        /// <summary>
        /// Enum positions double as column indexes. NewColumns adds the columns in exactly this
        /// order, so (int)TableCols.X addresses column X in row arrays; changing one order without
        /// the other misplaces values in CalTotalInfo and AppendProList.
        /// </summary>
        public enum TableCols
        {
            GoodsID,
            GoodsCode,
            GoodsName,
            Model,
            Spec,
            Color,
            UnitID,
            UnitName,
            ProcType,
            CurStoreNums,
            Nums,
            Price,
            SubMoney,
            Memo,
            BatchNO
        }


        /// <summary>
        /// 添加临时指定编号产品的信息
        /// </summary>
        /// <param name="dataObj">数据集对象</param>
        /// <param name="proID">指定的产品编号</param>
        public void AppendProDetail(DataSet dataObj, string proID)
        {
            // An id equal to the text "undefined" is ignored, and any other non-numeric id makes
            // Int32.Parse throw.
            if (!proID.Equals("undefined"))
            {
                Object[] dataRow = new Object[dataObj.Tables["tmpProList"].Columns.Count];
                SqlDataReader sqlData = GetProDetailInfo(Int32.Parse(proID));
                if (sqlData == null)
                {
                    ZDClass.DBClass.CloseConnection();
                    return;
                }
                // Each table column is filled from the reader column of the same name, so the
                // query must return every column that NewColumns defines.
                if (sqlData.Read())
                {
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        dataRow[i] = sqlData[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                }
                dataObj.Tables["tmpProList"].Rows.Add(dataRow);

                sqlData.Close();
                ZDClass.DBClass.CloseConnection();
            }
        }

        /// <summary>
        /// 添加临时指定编号的信息
        /// </summary>
        /// <param name="proIDList">添加的编号字符串</param>
        /// <param name="dataObj">数据集</param>
        public void AppendProList(String[] proIDList, DataSet dataObj)
        {
            if (proIDList != null)
            {
                if (dataObj.Tables.Count <= 0)
                {
                    dataObj.Tables.Add("tmpProList");
                    NewColumns(dataObj.Tables["tmpProList"].Columns);
                }

                // The total row is dropped so new items go above it. After the first append the
                // last row is an item, so only the first pass can delete anything.
                if (dataObj.Tables["tmpProList"].Rows.Count > 0)
                {
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
                        {
                            dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                        }

                        AppendProDetail(dataObj, proIDList[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        AppendProDetail(dataObj, proIDList[i]);
                    }
                }
            }
            // Runs on every call, so the total row is appended or refreshed after each batch of
            // additions.
            CalTotalInfo(dataObj);
        }

        /// <summary>
        /// 计算合计数行的内容
        /// </summary>
        public void CalTotalInfo(DataSet dataObj)
        {
            double count, SumNum, SumSubMoney, SumStoreNums;
            SumNum = SumSubMoney = SumStoreNums = 0.0;
            if (dataObj.Tables["tmpProList"].Rows.Count == 0)
            {
                return;
            }
            // A trailing total row is excluded from the sums. With two items having Nums 2 and 3,
            // SubMoney 20 and 30, and CurStoreNums 5 and 7, the total row gets 5, 50 and 12.
            if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
            {
                count = dataObj.Tables["tmpProList"].Rows.Count - 1;
            }
            else
            {
                count = dataObj.Tables["tmpProList"].Rows.Count;
            }

            for (int i = 0; i < count; i++)
            {
                // Values are read through ToString and Double.Parse, so a NULL cell, which gives
                // an empty string, throws FormatException.
                SumNum += Double.Parse(dataObj.Tables["tmpProList"].Rows[i][TableCols.Nums.ToString()].ToString());
                SumSubMoney += Double.Parse(dataObj.Tables["tmpProList"].Rows[i][TableCols.SubMoney.ToString()].ToString());
                SumStoreNums += Double.Parse(dataObj.Tables["tmpProList"].Rows[i][TableCols.CurStoreNums.ToString()].ToString());
            }

            // With no total row yet, one is appended with zero ids and empty text. An existing
            // total row only has its three sums overwritten.
            if (!dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
            {
                Object[] dataRow = new Object[dataObj.Tables["tmpProList"].Columns.Count];
                dataRow[(int)TableCols.GoodsID] = "0";
                dataRow[(int)TableCols.GoodsCode] = "合计";
                dataRow[(int)TableCols.GoodsName] = "";
                dataRow[(int)TableCols.Model] = "";
                dataRow[(int)TableCols.Spec] = "";
                dataRow[(int)TableCols.Color] = "";
                dataRow[(int)TableCols.UnitID] = "0";
                dataRow[(int)TableCols.UnitName] = "";
                dataRow[(int)TableCols.ProcType] = "";
                dataRow[(int)TableCols.CurStoreNums] = SumStoreNums;
                dataRow[(int)TableCols.Nums] = SumNum;
                dataRow[(int)TableCols.Price] = 0;
                dataRow[(int)TableCols.SubMoney] = SumSubMoney;
                dataRow[(int)TableCols.Memo] = "";
                dataRow[(int)TableCols.BatchNO] = "";
                dataObj.Tables["tmpProList"].Rows.Add(dataRow);
            }
            else
            {
                int SumRowIndex = dataObj.Tables["tmpProList"].Rows.Count - 1;
                dataObj.Tables["tmpProList"].Rows[SumRowIndex][TableCols.CurStoreNums.ToString()] = SumStoreNums;
                dataObj.Tables["tmpProList"].Rows[SumRowIndex][TableCols.Nums.ToString()] = SumNum;
                dataObj.Tables["tmpProList"].Rows[SumRowIndex][TableCols.SubMoney.ToString()] = SumSubMoney;
            }
        }

        /// <summary>
        /// 根据编号获取材料详细信息
        /// </summary>
        /// <param name="ProID">编号</param>
        private SqlDataReader GetProDetailInfo(int ProID)
        {
            try
            {
                SqlDataReader objData;
                // Each new line starts with Nums 1, Price and SubMoney both equal to BuyPrice, and
                // its stock taken from fnGetGoodsStoreNums for FromStoreHouseID.
                objData = ZDClass.DBClass.Query("Select g.GoodsID,g.GoodsCode,g.GoodsName,g.Model,g.Spec,g.Color,g.UnitID,g.UnitName,'套件' as ProcType," +
                            TGlobal.GetDBFuncFullName("fnGetGoodsStoreNums") + "(g.GoodsID," + FromStoreHouseID.ToString() +
                            ") CurStoreNums,1 as Nums,g.BuyPrice Price,g.BuyPrice as SubMoney,g.Memo,'' BatchNO From tGoods g where g.GoodsID=" +
                            ProID.ToString());

                // Returns the open reader for the caller to read and close. Null means either no
                // matching goods or a logged query error, and the caller then closes the
                // connection itself.
                if (objData.HasRows)
                {
                    return objData;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                TEProcess objProcess = new TEProcess(ex.Message);
                objProcess.SaveExceptionInfo();
                return null;
            }
        }


        /// <summary>
        /// 新增数据列.
        /// </summary>
        public void NewColumns(DataColumnCollection tblColumns)
        {
            DataColumnCollection dataCols = tblColumns;
            dataCols.Add(TableCols.GoodsID.ToString(), typeof(int));
            dataCols.Add(TableCols.GoodsCode.ToString(), typeof(String));
            dataCols.Add(TableCols.GoodsName.ToString(), typeof(String));
            dataCols.Add(TableCols.Model.ToString(), typeof(String));
            dataCols.Add(TableCols.Spec.ToString(), typeof(String));
            dataCols.Add(TableCols.Color.ToString(), typeof(String));
            dataCols.Add(TableCols.UnitID.ToString(), typeof(int));
            dataCols.Add(TableCols.UnitName.ToString(), typeof(String));
            dataCols.Add(TableCols.ProcType.ToString(), typeof(String));
            dataCols.Add(TableCols.CurStoreNums.ToString(), typeof(double));
            dataCols.Add(TableCols.Nums.ToString(), typeof(double));
            dataCols.Add(TableCols.Price.ToString(), typeof(double));
            dataCols.Add(TableCols.SubMoney.ToString(), typeof(double));
            dataCols.Add(TableCols.Memo.ToString(), typeof(String));
            dataCols.Add(TableCols.BatchNO.ToString(), typeof(String));
        }

        /// <summary>
        /// 设置dataGrid合计数行的状态.
        /// </summary>
        public void ProcessSumRow(DataGrid DG)
        {
            // Treats the last grid item as the total row, so the grid must have at least one item.
            // It hides the memo box, makes the quantity box read-only, and blanks cells 8 and 10
            // and the last cell.
            DG.Items[DG.Items.Count - 1].FindControl("tbMemo").Visible = false;
            ((TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly = true;
            DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count - 1].Text = "";

            DG.Items[DG.Items.Count - 1].Cells[8].Text = "";
            DG.Items[DG.Items.Count - 1].Cells[10].Text = "";
        }


        /// <summary>
        /// 更新行信息.
        /// </summary>
        public void UpdateDataSet(DataSet DS, DataGrid DG)
        {
            // Row i of the first table is matched to grid item i. The last item is the total row
            // and only gets its GoodsCode marker back. Totals are not recomputed here, so
            // CalTotalInfo must run afterwards for the total row to reflect edits.
            for (int i = 0; i < DG.Items.Count; i++)
            {
                if (i == DG.Items.Count - 1)
                {
                    DS.Tables[0].Rows[i][TableCols.GoodsCode.ToString()] = "合计";
                }
                else
                {
                    // double.Parse throws on blank or non-numeric text, leaving earlier rows
                    // already updated.
                    DS.Tables[0].Rows[i][TableCols.Nums.ToString()] = double.Parse(((TextBox)DG.Items[i].FindControl("tbNum")).Text);
                    DS.Tables[0].Rows[i][TableCols.Price.ToString()] = double.Parse(((TextBox)DG.Items[i].FindControl("tbPrice")).Text);
                    DS.Tables[0].Rows[i][TableCols.SubMoney.ToString()] = double.Parse(((TextBox)DG.Items[i].FindControl("tbSubMoney")).Text);
                    DS.Tables[0].Rows[i][TableCols.Memo.ToString()] = ((TextBox)DG.Items[i].FindControl("tbMemo")).Text;
                    DS.Tables[0].Rows[i][TableCols.BatchNO.ToString()] = ((TextBox)DG.Items[i].FindControl("tbBatchNO")).Text;
                }
            }
        }
    }
}
