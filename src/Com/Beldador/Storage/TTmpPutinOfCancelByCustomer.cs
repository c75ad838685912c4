/*
 * Keeps a working list of customer-return lines in a DataSet table named tmpProList, which always
 * ends with one summary row marked in GoodsCode. ImportOrderProList loads lines from
 * tDetailOfSellBack, AppendProList and AppendProDetail add products by ID, and each path finishes
 * with CalTotalInfo, which recomputes or appends the summary row. ProcessSumRow and UpdateDataSet
 * synchronize a bound DataGrid with that table by row position. All cell access uses TableCols
 * ordinals, so the enum and NewColumns must list the columns in the same order.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using ZDClass;


namespace Com.Beldador.Storage
{
	/// <summary>
	/// TTmpPutinOfCancelByCustomer 的摘要说明。
	/// </summary>
	public class TTmpPutinOfCancelByCustomer
	{
        /// <summary>
        /// Passed to fnGetGoodsStoreNums in ImportOrderProList to compute CurStoreNums. It must be
        /// set before importing; the default is 0.
        /// </summary>
        public int StoreHouseID = 0;
        /// <summary>
        /// Each value's ordinal is the index of the matching column created by NewColumns, 0 for
        /// ProcID through 19 for BatchNO. Changing the order in only one place makes every indexed
        /// read and write hit the wrong column.
        /// </summary>
        public enum TableCols {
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
        };

		public TTmpPutinOfCancelByCustomer()
		{
        }
        /// <summary>
        /// 产生新列
        /// </summary>
        /// <param name="tblColumns"></param>
        public void NewColumns(DataColumnCollection tblColumns)
        {
            // The column names must match the field names returned by the import query and
            // GetProDetailInfo, because rows are copied from the reader by column name.
            DataColumnCollection dcs = tblColumns;
            dcs.Add("ProcID", typeof(int));
            dcs.Add("GoodsName", typeof(string));
            dcs.Add("Model", typeof(string));
            dcs.Add("Spec", typeof(string));
            dcs.Add("Color", typeof(string));
            dcs.Add("UnitName", typeof(string));
            dcs.Add("ProcType", typeof(string));
            dcs.Add("CurStoreNums", typeof(Double));
            dcs.Add("Nums", typeof(Double));
            dcs.Add("Price", typeof(Double));
            dcs.Add("Rate", typeof(Double));
            dcs.Add("SubMoney", typeof(Double));
            dcs.Add("FactMoney", typeof(Double));
            dcs.Add("Memo", typeof(string));
            dcs.Add("UnitID", typeof(int));
            dcs.Add("GoodsCode", typeof(string));
            dcs.Add("DetailID", typeof(int));
            dcs.Add("MadeDate", typeof(DateTime));
            dcs.Add("StoreDays", typeof(int));
            dcs.Add("BatchNO", typeof(string));
        }

        /// <summary>
        /// 从原本中获取
        /// </summary>
        /// <param name="SellBackID"></param>
        /// <param name="dataObj"></param>
        public void ImportOrderProList(int SellBackID, DataSet dataObj)
        {
            // A SellBackID of zero or less loads nothing and only recalculates the summary row.
            if (SellBackID > 0)
            {
                // When any table exists, it is assumed to be tmpProList and its rows, summary row
                // included, are cleared. CalTotalInfo re-adds the summary row at the end.
                if (dataObj.Tables.Count > 0)
                    dataObj.Tables["tmpProList"].Clear();
                else
                {
                    //旧表未存在时，新建表并设置列类型
                    dataObj.Tables.Add("tmpProList");
                    NewColumns(dataObj.Tables["tmpProList"].Columns);
                }
                // The same object array is reused for every row, which works because Rows.Add
                // copies the values into a new DataRow.
                object[] row = new object[dataObj.Tables["tmpProList"].Columns.Count];
                // The aliases match the NewColumns names. ProcType, Rate, MadeDate, StoreDays and
                // BatchNO are constants, and SubMoney is BuyPrice times CancelNums. For example, a
                // price of 12 and 3 cancelled units give 36.
                SqlDataReader DR = DBClass.Query("Select s.ProcID,s.GoodsCode,s.GoodsName,s.Model,s.Spec,s.Color,s.UnitID,s.UnitName,'套件' as ProcType,"
                                    + "s.CancelNums as Nums,g.BuyPrice Price,0 as Rate,g.BuyPrice*s.CancelNums as SubMoney,s.CancelMoney as FactMoney,"
                                    + "s.CancelReason as Memo,"
                                    + TGlobal.GetDBFuncFullName("fnGetGoodsStoreNums")
                                    + "(s.ProcID"
                                    + ","
                                    + StoreHouseID
                                    + ") CurStoreNums,s.GoodsCode,s.DetailID,getdate() as MadeDate,1 as StoreDays,'' as BatchNO "
                                    + "From tDetailOfSellBack s,tGoods g where s.SellBackID="
                                    + SellBackID
                                    + " and s.ProcID=g.GoodsID");
                while (DR.Read())
                {
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        row[i] = DR[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                    dataObj.Tables["tmpProList"].Rows.Add(row);
                }
                DR.Close();
                DBClass.CloseConnection();
            }
            CalTotalInfo(dataObj);
        }

        /// <summary>
        /// 计算总计信息
        /// </summary>
        /// <param name="dataObj"></param>
        public void CalTotalInfo(DataSet dataObj)
        {
            // MaxRow counts only product rows, leaving out a trailing summary row if one exists.
            double MaxRow = 0;
            Double SumStoreNums = 0;
            Double SumSubMoney = 0;
            Double SumFactMoney = 0;
            Double SubNums = 0;
            if (dataObj.Tables["tmpProList"] == null)
            {
                dataObj.Tables.Add("tmpProList");
                NewColumns(dataObj.Tables["tmpProList"].Columns);
            }
            if (dataObj.Tables["tmpProList"].Rows.Count > 0 && dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
            {
                MaxRow = dataObj.Tables["tmpProList"].Rows.Count - 1;
            }
            else
            {
                MaxRow = dataObj.Tables["tmpProList"].Rows.Count;
            }
            for (int i = 0; i < MaxRow; i++)
            {
                SubNums += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.Nums].ToString());
                SumSubMoney += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.SubMoney].ToString());
                SumFactMoney += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.FactMoney].ToString());
                SumStoreNums += Convert.ToDouble(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.CurStoreNums].ToString());
            }
            //计算合计
            object[] row;
            // Appends a new summary row when there is none; otherwise the existing last row is
            // updated in place. Either way, at most one summary row stays at the end.
            if (dataObj.Tables["tmpProList"].Rows.Count == 0 || !dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
            {
                row = new object[dataObj.Tables["tmpProList"].Columns.Count];

                // ProcID is set to "0", which the int column converts to 0; AppendProList
                // therefore treats "0" as an ID already present.
                row[(int)TableCols.ProcID] = "0"; row[(int)TableCols.GoodsCode] = "合计";
                row[(int)TableCols.Model] = ""; row[(int)TableCols.Spec] = ""; row[(int)TableCols.Color] = ""; row[(int)TableCols.UnitName] = ""; row[(int)TableCols.ProcType] = "";
                row[(int)TableCols.CurStoreNums] = SumStoreNums;
                row[(int)TableCols.Nums] = SubNums;
                row[(int)TableCols.Price] = 0;
                row[(int)TableCols.Rate] = 100;
                row[(int)TableCols.SubMoney] = SumSubMoney;
                row[(int)TableCols.FactMoney] = SumFactMoney;
                row[(int)TableCols.Memo] = "";

                dataObj.Tables["tmpProList"].Rows.Add(row);
            }
            else
            {
                int RowNum = dataObj.Tables["tmpProList"].Rows.Count - 1;
                dataObj.Tables["tmpProList"].Rows[RowNum][(int)TableCols.CurStoreNums] = SumStoreNums;
                dataObj.Tables["tmpProList"].Rows[RowNum][(int)TableCols.Rate] = 100;
                dataObj.Tables["tmpProList"].Rows[RowNum][(int)TableCols.Nums] = SubNums;
                dataObj.Tables["tmpProList"].Rows[RowNum][(int)TableCols.SubMoney] = SumSubMoney;
                dataObj.Tables["tmpProList"].Rows[RowNum][(int)TableCols.FactMoney] = SumFactMoney;
            }
        }

        public void AppendProList(string[] proIDList, DataSet dataObj)
        {
            // A null list adds nothing and only refreshes the totals.
            if (proIDList != null)
            {
                if (dataObj.Tables.Count <= 0)
                {
                    dataObj.Tables.Add("tmpProList");
                    NewColumns(dataObj.Tables["tmpProList"].Columns);
                }
                if (dataObj.Tables["tmpProList"].Rows.Count > 0)
                {
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        bool CanAdd = true;
                        for (int j = 0; j < dataObj.Tables["tmpProList"].Rows.Count; j++)
                        {
                            // An ID is skipped when any existing row, the summary row included,
                            // has the same ProcID text. For example, rows 5 and 7 with the list
                            // ["7","9"] add only 9.
                            if (dataObj.Tables["tmpProList"].Rows[j].ItemArray[(int)TableCols.ProcID].ToString().Equals(proIDList[i]))
                            {
                                CanAdd = false;
                                break;
                            }
                        }
                        if (CanAdd)
                        {
                            // The summary row is deleted before the first new product is appended.
                            // Delete on a row that was added and not yet accepted removes it from
                            // Rows immediately, and CalTotalInfo later appends a fresh summary
                            // row.
                            if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
                            {
                                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                            }
                            AppendProDetail(dataObj, proIDList[i]);
                        }
                    }
                }
                else
                {
                    // This branch makes no duplicate check, so an ID repeated in proIDList yields
                    // repeated rows.
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        AppendProDetail(dataObj, proIDList[i]);
                    }
                }

            }
            CalTotalInfo(dataObj);
        }

        public void AppendProDetail(DataSet dataObj, string proID)
        {
            // The literal "undefined" is ignored. Any other non-numeric text makes Int32.Parse
            // throw.
            if (proID != "undefined")
            {
                object[] row = new object[dataObj.Tables["tmpProList"].Columns.Count];
                TDetailOfSell sellDetail = new TDetailOfSell();
                SqlDataReader DR = sellDetail.GetProDetailInfo(Int32.Parse(proID));
                // A null reader leaves the table unchanged but still releases the connection.
                if (DR == null)
                {
                    DBClass.CloseConnection();
                    return;
                }
                // Only the first returned row is used, and every tmpProList column name must exist
                // in the reader.
                if (DR.Read())
                {
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        row[i] = DR[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                    dataObj.Tables["tmpProList"].Rows.Add(row);
                }
                DR.Close();
                DBClass.CloseConnection();
            }
        }

        public void ProcessSumRow(DataGrid DG)
        {
            // Assumes the last grid item is the summary row and that the grid has at least one
            // item; an empty grid gives index -1 and throws. It must run after binding.
            DG.Items[DG.Items.Count - 1].FindControl("tbMemo").Visible = false;	//备注
            ((TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly=true;
            DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count-1].Text = "";            
            DG.Items[DG.Items.Count - 1].Cells[8].Text = "";
            DG.Items[DG.Items.Count - 1].Cells[12].Text = "";
            DG.Items[DG.Items.Count - 1].Cells[13].Text = "";
            DG.Items[DG.Items.Count - 1].Cells[14].Text = "";
        }

        public void UpdateDataSet(DataSet DS, DataGrid DG)
        {
            // Grid items and the first table's rows are matched by position, so the grid must be
            // bound to that table in the same order, with the summary row last.
            for (int j = 0; j < DG.Items.Count; j++)
            {
                if (j == DG.Items.Count - 1)
                {
                    // The last item only re-stamps the summary marker; its totals are left for
                    // CalTotalInfo.
                    DS.Tables[0].Rows[j][(int)TableCols.GoodsCode] = "合计";
                }
                else
                {
                    // Double.Parse throws on empty or non-numeric text.
                    DS.Tables[0].Rows[j][(int)TableCols.Nums] = Double.Parse(((TextBox)DG.Items[j].FindControl("tbNum")).Text);
                    DS.Tables[0].Rows[j][(int)TableCols.Price] = Double.Parse(((TextBox)DG.Items[j].FindControl("tbPrice")).Text);
                    DS.Tables[0].Rows[j][(int)TableCols.Rate] = Double.Parse(((TextBox)DG.Items[j].FindControl("tbRate")).Text);
                    DS.Tables[0].Rows[j][(int)TableCols.SubMoney] = Double.Parse(((TextBox)DG.Items[j].FindControl("tbSubMoney")).Text);
                    DS.Tables[0].Rows[j][(int)TableCols.FactMoney] = Double.Parse(((TextBox)DG.Items[j].FindControl("tbFactMoney")).Text);
                    DS.Tables[0].Rows[j][(int)TableCols.Memo] = ((TextBox)DG.Items[j].FindControl("tbMemo")).Text;
                    // These three values are assigned as text, and the DateTime, int and string
                    // columns convert them on assignment. Text that cannot be converted throws.
                    DS.Tables[0].Rows[j][(int)TableCols.MadeDate] = ((TextBox)DG.Items[j].FindControl("tbMadeDate")).Text;
                    DS.Tables[0].Rows[j][(int)TableCols.StoreDays] = ((TextBox)DG.Items[j].FindControl("tbStoreDays")).Text;
                    DS.Tables[0].Rows[j][(int)TableCols.BatchNO] = ((TextBox)DG.Items[j].FindControl("tbBatchNO")).Text;
                }
            }
        }
    }
}
