/*
 * Maintains an in-memory product list table named tmpProList inside a caller's DataSet, ending in
 * one sum row that is marked by "合计" in column 1. AppendProList and ImportOrderProList create the
 * table through NewColumns when the DataSet has no tables. They fill it with product rows read by
 * column name from the database, then call CalTotalInfo to add or refresh the sum row.
 * ProcessSumRow and UpdateDataSet work on a DataGrid bound to that table: they treat its last item
 * as the sum row and copy edited text-box values back into the rows by column position.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using ZDClass;


namespace Com.Beldador.Storage
{
    /// <summary>
    /// Summary description for TBuytmpProTable.
    /// </summary>
    public class TBuytmpProTable
    {
        /// <summary>
        /// Copied into each TDetailOfBuy that AppendProDetail creates, before it queries product
        /// details.
        /// </summary>
        public int CustomerID = 0;

        /// <summary>
        /// Adds one product row by looking up proID, ignoring the text "undefined"; int.Parse
        /// throws on any other non-numeric id. Each table column is filled from the reader field of
        /// the same name, so the lookup must return every column name the table has.
        /// </summary>
        public void AppendProDetail(DataSet dataObj, string proID)
        {
            if (!proID.Equals("undefined"))
            {
                object[] objValues = new object[dataObj.Tables["tmpProList"].Columns.Count];
                TDetailOfBuy detailObj = new TDetailOfBuy();
                detailObj.CustomerID = CustomerID;
                SqlDataReader pmDataReader = detailObj.GetProDetailInfo(int.Parse(proID));
                // With no reader there is nothing to add, but the connection is still closed
                // before returning.
                if (pmDataReader == null)
                {
                    DBClass.CloseConnection();
                    return;
                }
                if (pmDataReader.Read())
                {
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        objValues[i] = pmDataReader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                }
                dataObj.Tables["tmpProList"].Rows.Add(objValues);
                // The reader is closed before the shared connection it was read from.
                pmDataReader.Close();
                DBClass.CloseConnection();
            }
        }

        public void AppendProList(string[] proIDList, DataSet dataObj)
        {
            if (proIDList != null)
            {
                // A DataSet with no tables gets tmpProList created; one that already has tables is
                // expected to contain it.
                if (dataObj.Tables.Count <= 0)
                {
                    dataObj.Tables.Add("tmpProList");
                    this.NewColumns(dataObj.Tables["tmpProList"].Columns);
                }
                // When rows exist, each id is compared as a string with column 0 (ProcID) of every
                // row and skipped if already present, so re-adding a product leaves its row
                // untouched. A repeated id within proIDList is skipped as well, because its first
                // occurrence has already been added by then.
                if (dataObj.Tables["tmpProList"].Rows.Count > 0)
                {
                    for (int l = 0; l < proIDList.Length; l++)
                    {
                        bool pmAppend = true;
                        for (int i = 0; i < dataObj.Tables["tmpProList"].Rows.Count; i++)
                        {
                            if (dataObj.Tables["tmpProList"].Rows[i].ItemArray[0].ToString().Equals(proIDList[l]))
                            {
                                pmAppend = false;
                                break;
                            }
                        }
                        if (pmAppend)
                        {
                            // The sum row is removed before a new product is appended, so products
                            // stay above it; CalTotalInfo puts a fresh sum row back at the end.
                            if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
                            {
                                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                            }
                            AppendProDetail(dataObj, proIDList[l]);
                        }
                    }
                }
                else
                {
                    // With an empty table no duplicate check is made, so repeated ids in proIDList
                    // each produce a row.
                    for (int l = 0; l < proIDList.Length; l++)
                    {
                        AppendProDetail(dataObj, proIDList[l]);
                    }
                }
            }
            // Runs even when proIDList is null, so the sum row is still refreshed.
            this.CalTotalInfo(dataObj);
        }

        /// <summary>
        /// Sums Nums (8), SubMoney (11), FactMoney (12) and CurStoreNums (7) over the product rows
        /// and writes the totals into the sum row. Example: products with Nums 2 and 3 and SubMoney
        /// 10.5 and 4.5 give a sum row with Nums 5 and SubMoney 15.
        /// </summary>
        public void CalTotalInfo(DataSet dataObj)
        {
            double iCheckRow;
            double sumSubMoney = 0;
            double sumFactMoney = 0;
            double sumStoreNums = 0;
            double sumNums = 0;

            // iCheckRow stops before an existing trailing sum row, so its previous totals are not
            // added into the new ones.
            if (dataObj.Tables["tmpProList"].Rows.Count > 0 && dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
            {
                iCheckRow = dataObj.Tables["tmpProList"].Rows.Count - 1;
            }
            else
            {
                iCheckRow = dataObj.Tables["tmpProList"].Rows.Count;
            }
            for (int i = 0; i < iCheckRow; i++)
            {
                // Each cell is parsed from its text; a DBNull cell converts to an empty string and
                // makes double.Parse throw FormatException.
                sumNums += double.Parse(dataObj.Tables["tmpProList"].Rows[i][8].ToString());
                sumSubMoney += double.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
                sumFactMoney += double.Parse(dataObj.Tables["tmpProList"].Rows[i][12].ToString());
                sumStoreNums += double.Parse(dataObj.Tables["tmpProList"].Rows[i][7].ToString());
            }
            if (dataObj.Tables["tmpProList"].Rows.Count == 0 || !dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
            {
                // A new sum row gets ProcID "0", Rate 100 and empty text fields, and "合计" is also
                // placed in GoodsCode (15).
                dataObj.Tables["tmpProList"].Rows.Add(new object[] { "0", "合计", "", "", "", "", "", sumStoreNums, sumNums, 0, 100, sumSubMoney, sumFactMoney, "", null, "合计", null });

            }
            else
            {
                // An existing sum row is updated in place; its CurStoreNums (7) keeps the value it
                // was given when the row was created.
                int CheckRow = dataObj.Tables["tmpProList"].Rows.Count - 1;

                dataObj.Tables["tmpProList"].Rows[CheckRow][10] = 100;
                dataObj.Tables["tmpProList"].Rows[CheckRow][8] = sumNums;
                dataObj.Tables["tmpProList"].Rows[CheckRow][11] = sumSubMoney;
                dataObj.Tables["tmpProList"].Rows[CheckRow][12] = sumFactMoney;
            }
        }

        /// <summary>
        /// Replaces the table's contents with the lines of order OrderID, taken from tDetailOfOrder
        /// joined to tGoods for current stock, then recalculates the sum row. An OrderID of zero or
        /// less leaves the rows as they are and only recalculates.
        /// </summary>
        public void ImportOrderProList(int OrderID, DataSet dataObj)
        {
            if (OrderID > 0)
            {
                if (dataObj.Tables.Count <= 0)
                {
                    dataObj.Tables.Add("tmpProList");
                    this.NewColumns(dataObj.Tables["tmpProList"].Columns);
                }
                else
                {
                    dataObj.Tables["tmpProList"].Clear();
                }
                object[] objValues = new object[dataObj.Tables["tmpProList"].Columns.Count];
                // procType codes 0 and 1 come back as the text labels the table stores; Rate is
                // fixed at 100 and SubMoney is set equal to FactMoney.
                SqlDataReader pmDataReader = DBClass.Query("Select a.ProcID,a.GoodsCode,a.GoodsName,a.Model,a.Spec,a.Color,a.UnitID,a.UnitName,case a.procType when 0 then '套件' when 1 then '组件' end as procType,a.Nums,a.Price,100 as Rate,a.FactMoney as SubMoney,a.FactMoney as FactMoney,a.Memo,b.CurStoreNums,a.GoodsCode from tDetailOfOrder a join tGoods b on a.procID=b.GoodsID where a.OrderID=" + OrderID.ToString());
                while (pmDataReader.Read())
                {
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        // objValues is reused for every record; Rows.Add copies the values into
                        // the new row, so overwriting the array for the next record does not
                        // change rows already added.
                        objValues[i] = pmDataReader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                    dataObj.Tables["tmpProList"].Rows.Add(objValues);
                }
                pmDataReader.Close();
                DBClass.CloseConnection();
            }
            this.CalTotalInfo(dataObj);
        }

        /// <summary>
        /// Column order matters, because other methods address columns by index: 1 GoodsName, 7
        /// CurStoreNums, 8 Nums, 10 Rate, 11 SubMoney, 12 FactMoney, 13 Memo.
        /// </summary>
        public void NewColumns(DataColumnCollection tblColumns)
        {
            DataColumnCollection mDataCol = tblColumns;
            mDataCol.Add("ProcID", typeof(int));
            mDataCol.Add("GoodsName", typeof(string));
            mDataCol.Add("Model", typeof(string));
            mDataCol.Add("Spec", typeof(string));
            mDataCol.Add("Color", typeof(string));
            mDataCol.Add("UnitName", typeof(string));
            mDataCol.Add("ProcType", typeof(string));
            mDataCol.Add("CurStoreNums", typeof(double));
            mDataCol.Add("Nums", typeof(double));
            mDataCol.Add("Price", typeof(double));
            mDataCol.Add("Rate", typeof(double));
            mDataCol.Add("SubMoney", typeof(double));
            mDataCol.Add("FactMoney", typeof(double));
            mDataCol.Add("Memo", typeof(string));
            mDataCol.Add("UnitID", typeof(int));
            mDataCol.Add("GoodsCode", typeof(string));
            mDataCol.Add("PutInStatus", typeof(string));
        }

        /// <summary>
        /// Expects the grid's last item to be the sum row and to contain tbMemo and tbNum text
        /// boxes; on an empty grid, Items[Count - 1] throws.
        /// </summary>
        public void ProcessSumRow(DataGrid DG)
        {
            ((TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbMemo")).Visible = false;
            ((TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly = true;
            // Blanks the text of the sum row's last cell.
            DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count - 1].Text = "";
        }

        /// <summary>
        /// Writes grid text-box values back into DS.Tables[0] row by row, so grid item i must
        /// correspond to table row i.
        /// </summary>
        public void UpdateDataSet(DataSet DS, DataGrid DG)
        {
            for (int i = 0; i < DG.Items.Count; i++)
            {
                if (i == DG.Items.Count - 1)
                {
                    // Re-stamps column 1 of the last row so that CalTotalInfo still recognizes it
                    // as the sum row.
                    DS.Tables[0].Rows[i][1] = "合计";
                }
                // Empty or non-numeric box text makes double.Parse throw, and the rows before it
                // stay updated.
                DS.Tables[0].Rows[i][8] = double.Parse(((TextBox)DG.Items[i].FindControl("tbNum")).Text);
                DS.Tables[0].Rows[i][9] = double.Parse(((TextBox)DG.Items[i].FindControl("tbPrice")).Text);
                DS.Tables[0].Rows[i][10] = double.Parse(((TextBox)DG.Items[i].FindControl("tbRate")).Text);
                DS.Tables[0].Rows[i][11] = double.Parse(((TextBox)DG.Items[i].FindControl("tbSubMoney")).Text);
                DS.Tables[0].Rows[i][12] = double.Parse(((TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);
                DS.Tables[0].Rows[i][13] = ((TextBox)DG.Items[i].FindControl("tbMemo")).Text;
            }
        }


    }
}
