/*
 * Keeps an in-memory product list for an order in a DataSet table named tmpProList, whose last row
 * is a total row marked by 合计 in column 1. AppendProList creates the table on first use and
 * appends a row for each ID not yet listed, removing the total row first. CalTotalInfo then
 * rebuilds or refreshes the total. Product data comes from TDetailOfSell.GetProDetailInfo using
 * CustomerID. ProcessSumRow and UpdateDataSet work on a DataGrid showing the same table, treat its
 * last item as the total row and copy edits back by position.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using ZDClass;

namespace Com.Beldador.Storage
{
	public class TtmpOrderProTable
	{
		public TtmpOrderProTable()
		{
		}
        //增加行变量函数
        public void AppendProDetail(DataSet dataObj, string proID)
        {
            // The text "undefined" is skipped, and no row is added for it.
            if (!proID.Equals("undefined"))
            {
                object[] row = new object[dataObj.Tables["tmpProList"].Columns.Count];
                TDetailOfSell sellDetail = new TDetailOfSell();
                sellDetail.CustomerID = this.CustomerID;
                // Convert.ToInt32 throws if proID is not numeric. Values are copied by name, so
                // the reader must expose a column for each table column name.
                SqlDataReader reader = sellDetail.GetProDetailInfo(Convert.ToInt32(proID));
                // When no reader comes back, the connection is still closed before returning, and
                // no row is added.
                if (reader == null)
                {
                    DBClass.CloseConnection();
                    return;
                }
                if (reader.Read())
                {
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        row[i] = reader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                }
                dataObj.Tables["tmpProList"].Rows.Add(row);
                reader.Close();
                DBClass.CloseConnection();
            }
        }

        public void AppendProList(string[] proIDList, DataSet dataObj)
        {
            if (proIDList != null)
            {
                // On first use the DataSet has no tables, so tmpProList is created with the column
                // layout that the index-based code relies on.
                if (!(dataObj.Tables.Count > 0))
                {
                    dataObj.Tables.Add("tmpProList");
                    this.NewColumns(dataObj.Tables["tmpProList"].Columns);
                }

                if (dataObj.Tables["tmpProList"].Rows.Count > 0)
                {
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        bool canAdd = true;
                        for (int j = 0; j < dataObj.Tables["tmpProList"].Rows.Count; j++)
                        {
                            // Column 0 holds ProcID, and an ID already present is not added again.
                            // Because the live table is scanned, IDs added earlier in this same
                            // loop are also caught.
                            if (dataObj.Tables["tmpProList"].Rows[j].ItemArray[0].ToString().Equals(proIDList[i]))
                            {
                                canAdd = false;
                                break;
                            }
                        }
                        if (canAdd)
                        {
                            // The total row is dropped before appending so the new product lands
                            // above it; CalTotalInfo adds a fresh total afterwards.
                            if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
                            {
                                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                            }
                            AppendProDetail(dataObj,proIDList[i]);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < proIDList.Length; i++) AppendProDetail(dataObj,proIDList[i]);
                }
            }
            // Runs even when proIDList is null, so the total row is brought up to date on every
            // call.
            CalTotalInfo(dataObj);
        }
		/// <summary>
		/// 摘要:
		///     计算合计
		/// </summary>
		/// <param name="dataObj">报价单DataSet对象</param>
		public void CalTotalInfo(DataSet dataObj)
		{
			double rowCount;
			double totalCurStoreNums=0.0;
			double totalFactMoney=0.0;
			double unusedFactMoney=0.0;
			double totalNums=0.0;
			if (dataObj.Tables["tmpProList"].Rows.Count > 0) 
			{
				// A trailing 合计 row is left out of the sums, and an empty table gets no total at
				// all. Example: products with Nums 2 and 3 and FactMoney 10 and 15 give totals of
				// 5 and 25.
				if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
				{
					rowCount = dataObj.Tables["tmpProList"].Rows.Count - 1;
				}
				else
				{
					rowCount = dataObj.Tables["tmpProList"].Rows.Count;
				}
				for (int i = 0; i < rowCount; i++)
				{
					// Sums by index: 8 is CurStoreNums, 9 is Nums and 11 is FactMoney.
					// double.Parse throws on empty or non-numeric cells.
					totalNums += double.Parse(dataObj.Tables["tmpProList"].Rows[i][9].ToString());
					totalFactMoney += double.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
					unusedFactMoney += double.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
					totalCurStoreNums += double.Parse(dataObj.Tables["tmpProList"].Rows[i][8].ToString());
				}
				if (!dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
				{
					object[] row = new object[dataObj.Tables["tmpProList"].Columns.Count];
					// A new total row gets ProcID 0, 合计 in both GoodsName (1) and GoodsCode (14),
					// and a Price (10) of 0.
					row[0] = "0";
					row[1] = "合计";
					row[14] = "合计";
					row[3] = "";
					row[6] = "";
					row[7] = "";
					row[8] = totalCurStoreNums;
					row[9] = totalNums;
					row[10] = 0;
					row[11] = totalFactMoney;
					row[12] = "";
					dataObj.Tables["tmpProList"].Rows.Add(row);
				}
				else
				{
					// An existing total row gets only Nums and FactMoney refreshed.
					int index = dataObj.Tables["tmpProList"].Rows.Count - 1;
					dataObj.Tables["tmpProList"].Rows[index][9] = totalNums;
					dataObj.Tables["tmpProList"].Rows[index][11] = totalFactMoney;
				}
			}
		}

        //初始化datatable
        public void NewColumns(DataColumnCollection tblColumns)
        {
            DataColumnCollection dataCols = tblColumns;
            // Order matters, because the other methods read and write these columns by position,
            // e.g. 9 is Nums and 11 is FactMoney.
            dataCols.Add("ProcID", typeof(int));
            dataCols.Add("GoodsName", typeof(string));
            dataCols.Add("Model", typeof(string));
            dataCols.Add("Spec", typeof(string));
            dataCols.Add("Color", typeof(string));
            dataCols.Add("UnitID", typeof(int));
            dataCols.Add("UnitName", typeof(string));
            dataCols.Add("ProcType", typeof(string));
            dataCols.Add("CurStoreNums", typeof(double));
            dataCols.Add("Nums", typeof(double));
            dataCols.Add("Price", typeof(double));
            dataCols.Add("FactMoney", typeof(double));
            dataCols.Add("Memo", typeof(string));
            dataCols.Add("BuyPrice", typeof(double));
            dataCols.Add("GoodsCode", typeof(string));
            dataCols.Add("height", typeof(string));
            dataCols.Add("width", typeof(string));
        }

        public void ProcessSumRow(DataGrid DG)
        {
            // Assumes the grid has at least one item. The last item is the total row, so its memo
            // box is hidden, its quantity is made read-only and its last cell is blanked.
            DG.Items[DG.Items.Count - 1].FindControl("tbMemo").Visible = false;
            ((TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly = true;
            DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count - 1].Text = "";
        }

        /// <summary>
        /// 摘要：
        ///     修改Dataset数据；
        /// </summary>
        /// <param name="DS"></param>
        /// <param name="DG"></param>
        public void UpdateDataSet(DataSet DS, DataGrid DG)
        {
            for (int i = 0; i < DG.Items.Count; i++)
            {
                if (i == DG.Items.Count - 1)
                {
                    // Grid items map to table rows by index. The last row's GoodsName is reset to
                    // 合计 so CalTotalInfo still recognises it as the total.
                    DS.Tables[0].Rows[i][1] = "合计";
                }
                // double.Parse throws on an empty or non-numeric box, and rows before it are
                // already updated by then.
                DS.Tables[0].Rows[i][9] = double.Parse(((TextBox)DG.Items[i].FindControl("tbNum")).Text);
                DS.Tables[0].Rows[i][10] = double.Parse(((TextBox)DG.Items[i].FindControl("tbPrice")).Text);
                DS.Tables[0].Rows[i][11] = double.Parse(((TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);
                DS.Tables[0].Rows[i][12] = ((TextBox)DG.Items[i].FindControl("tbMemo")).Text;
            }
        }
        /// <summary>
        /// Passed to TDetailOfSell before each product lookup; it stays 0 unless the caller sets
        /// it.
        /// </summary>
        public int CustomerID = 0;//客户ID

	}
}
