/*
 * Keeps a product list for a web page in a DataSet table named tmpProList, which ends in a totals
 * row whose GoodsName is 合计. AppendProList creates the table's 15 columns on first use and adds
 * each product id not yet listed, reading its row through TDetailOfSell. CalTotalInfo then
 * recomputes or appends the totals row. UpdateDataSet copies edited grid values back into the
 * rows, and ProcessSumRow locks the grid's totals line. The methods address columns by position,
 * so they rely on the order set in NewColumns.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
    //产品管理临时表生成类
    public class TtmpBuyBackProTable
    {
        /// <summary>
        /// Passed to TDetailOfSell so that product details are looked up for this customer.
        /// </summary>
        public int CustomerID = 0;
        public TtmpBuyBackProTable()
        {
        }


        //将一个产品加入临时表
        public void AppendProDetail(DataSet dataObj, string proID)
        {
            // The id "undefined" is ignored, so nothing is read or added for it.
            if (!proID.Equals("undefined"))
            {
                object[] row = new object[dataObj.Tables["tmpProList"].Columns.Count];

                TDetailOfSell tmpDetail = new TDetailOfSell();
                tmpDetail.CustomerID = this.CustomerID;
                SqlDataReader dr = tmpDetail.GetProDetailInfo(int.Parse(proID));
                if (dr == null)
                {
                    DBClass.CloseConnection();
                    return;
                }
                if (dr.Read())
                {
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        // Each table column is read from the reader by its own name, so the reader
                        // must return all 15 column names; only the first row is used.
                        row[i] = dr[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                    dataObj.Tables["tmpProList"].Rows.Add(row);
                }

                dr.Close();
                DBClass.CloseConnection();
            }

        }
        //向临时表添加新的产品
        public void AppendProList(string[] proIDList, DataSet dataObj)
        {
            if (proIDList != null)
            {
                // The table is created only when the DataSet has no tables at all; otherwise a
                // table named tmpProList must already exist.
                if (!(dataObj.Tables.Count > 0))
                {
                    dataObj.Tables.Add("tmpProList");
                    NewColumns(dataObj.Tables["tmpProList"].Columns);
                }

                if (dataObj.Tables["tmpProList"].Rows.Count > 0)
                {
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        bool canAdd = true;
                        // Rows.Count is read again on every pass, so ids appended earlier in the
                        // same call also count as duplicates.
                        for (int j = 0; j < dataObj.Tables["tmpProList"].Rows.Count; j++)
                        {
                            if (dataObj.Tables["tmpProList"].Rows[j].ItemArray[0].ToString().Equals(proIDList[i]))
                            {
                                canAdd = false;
                                break;
                            }

                        }
                        if (canAdd)
                        {
                            // The old totals row is removed before a product is appended so the
                            // product does not land after it; CalTotalInfo adds a fresh totals row
                            // at the end.
                            if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
                            {
                                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                            }
                            AppendProDetail(dataObj, proIDList[i]);
                        }
                    }
                }
                else
                {
                    // An empty table takes every id with no duplicate check, including repeats
                    // within proIDList.
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        AppendProDetail(dataObj, proIDList[i]);
                    }
                }
            }

            CalTotalInfo(dataObj);

        }
        //计算合计值
        public void CalTotalInfo(DataSet dataObj)
        {
            double lSize;
            double UnusedFactMoney=0;
            double TotalNums = 0;
            double TotalFactMoney = 0;
            double TotalCurStoreNums = 0;
            if (dataObj.Tables["tmpProList"].Rows.Count == 0)
                return;
            if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
            {
                // The totals row itself is left out of the sums.
                lSize = dataObj.Tables["tmpProList"].Rows.Count - 1;
            }
            else
            {
                lSize = dataObj.Tables["tmpProList"].Rows.Count;
            }
            for (int i = 0; i < lSize; i++)
            {
                // Sums Nums (9), FactMoney (11) and CurStoreNums (8); each cell's text must parse
                // as a number, so an empty cell throws FormatException. Example: Nums 2 and 3 with
                // FactMoney 10 and 15 give totals of 5 and 25.
                TotalNums += double.Parse(dataObj.Tables["tmpProList"].Rows[i][9].ToString());
                TotalFactMoney += double.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
                UnusedFactMoney += double.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
                TotalCurStoreNums += double.Parse(dataObj.Tables["tmpProList"].Rows[i][8].ToString());
            }

            if (!dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
            {
                object[] row = new object[dataObj.Tables["tmpProList"].Columns.Count];
                // A new totals row gets ProcID "0", the 合计 label in both GoodsName and GoodsCode,
                // the three sums and a Price of 0.
                row[0] = "0";
                row[14] = "合计";
                row[1] = "合计";
                row[3] = "";
                row[6] = "";
                row[7] = "";
                row[8] = TotalCurStoreNums;
                row[9] = TotalNums;
                row[10] = 0;
                row[11] = TotalFactMoney;
                row[12] = "";

                dataObj.Tables["tmpProList"].Rows.Add(row);
            }
            else
            {
                // An existing totals row has only Nums and FactMoney rewritten; its CurStoreNums
                // keeps the earlier value.
                int i = dataObj.Tables["tmpProList"].Rows.Count-1;
                dataObj.Tables["tmpProList"].Rows[i][9] = TotalNums;
                dataObj.Tables["tmpProList"].Rows[i][11] = TotalFactMoney;
            }
        }
        //添加临时表字段
        public void NewColumns(DataColumnCollection tblColumns)
        {
            //订单临时表创建
            DataColumnCollection dataCols = tblColumns;
            // Other methods use these positions by index (ProcID 0, GoodsName 1, CurStoreNums 8,
            // Nums 9, Price 10, FactMoney 11, Memo 12, GoodsCode 14), so the order must stay as it
            // is.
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
        }


        public void ProcessSumRow(DataGrid DG)
        {
            // Treats the grid's last item as the totals row: its memo box is hidden, its quantity
            // box made read-only and its last cell cleared.
            DG.Items[DG.Items.Count - 1].FindControl("tbMemo").Visible = false;
            ((TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly = true;
            DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count - 1].Text = "";
        }

        //更新DataSet数据集
        public void UpdateDataSet(DataSet DS, DataGrid DG)
        {
            // Grid items and DS.Tables[0] rows are matched by position, so the grid must show the
            // rows in table order.
            for (int i = 0; i < DG.Items.Count; i++)
            {

                if (i == (DG.Items.Count - 1))
                {
                    // The last row is labelled as the totals row again so that CalTotalInfo
                    // recognises it.
                    DS.Tables[0].Rows[i][1] = "合计";
                }
                // Every item, the totals row included, needs numeric text in tbNum, tbPrice and
                // tbFactMoney, or double.Parse throws.
                DS.Tables[0].Rows[i][9] = double.Parse(((TextBox)DG.Items[i].FindControl("tbNum")).Text);
                DS.Tables[0].Rows[i][10] = double.Parse(((TextBox)DG.Items[i].FindControl("tbPrice")).Text);
                DS.Tables[0].Rows[i][11] = double.Parse(((TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);

                DS.Tables[0].Rows[i][12] = ((TextBox)DG.Items[i].FindControl("tbMemo")).Text;


            }
        }
    }

    
}
