/*
 * Keeps an in-memory DataTable "tmpProList" of product lines for an editable DataGrid, with a
 * total row marked "合计" in column 1 kept last. AppendProList adds products looked up through
 * TDetailOfSell and skips IDs already listed; ImportOrderProList replaces the rows with an order's
 * detail lines. Both end with CalTotalInfo, which adds or refreshes the total row. NewColumns
 * fixes the column order that the by-name reader copies and the by-index sums depend on, and
 * ProcessSumRow and UpdateDataSet assume grid items and table rows line up one to one.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using ZDClass;
namespace Com.Beldador.Storage
{
	public class TtmpProTable
	{
        /// <summary>
        /// Set CustomerID and StoreroomID before appending products, because AppendProDetail passes
        /// them to the detail lookup.
        /// </summary>
        public int CustomerID = 0;
        public int StoreroomID = 0;
        public void AppendProDetail(DataSet dataObj,string proID)
        {
            // The ID "undefined" is skipped, and no row is added for it.
            if (!proID.Equals("undefined"))
            {
                object[] objArr = new object[dataObj.Tables["tmpProList"].Columns.Count];

                TDetailOfSell tdet = new TDetailOfSell();
                tdet.CustomerID = this.CustomerID;
                SqlDataReader reader;
                // A StoreroomID of 0 uses the lookup overload without a store room.
                if (this.StoreroomID == 0)
                    reader = tdet.GetProDetailInfo(int.Parse(proID));
                else
                    reader = tdet.GetProDetailInfo(int.Parse(proID), this.StoreroomID);
                if (reader != null)
                {
                    if (reader.Read())
                    {
                        for (int j = 0; j < dataObj.Tables["tmpProList"].Columns.Count; j++)
                        {
                            // Each column is filled by name from the reader, so the lookup must
                            // return a field for every column name in tmpProList.
                            objArr.SetValue(reader[dataObj.Tables["tmpProList"].Columns[j].ColumnName], j);
                        }
                        dataObj.Tables["tmpProList"].Rows.Add(objArr);
                    }
                    reader.Close();
                }
                // The DBClass connection is closed even when the lookup returned no reader.
                DBClass.CloseConnection();
            }
        }

		public void AppendProList(string[] proIDList,DataSet dataObj)
		{
            if (proIDList != null)
            {
                // The first call creates tmpProList with the standard columns.
                if (dataObj.Tables.Count <= 0)
                {
                    dataObj.Tables.Add("tmpProList");
                    NewColumns(dataObj.Tables["tmpProList"].Columns);
                }
                if (dataObj.Tables["tmpProList"].Rows.Count > 0)
                {
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        bool existFlag = false;
                        for (int j = 0; j < dataObj.Tables["tmpProList"].Rows.Count; j++)
                        {
                            // Column 0 is ProcID, compared as text, so an ID "7" that matches an
                            // existing ProcID of 7 is not added again.
                            if (dataObj.Tables["tmpProList"].Rows[j].ItemArray[0].ToString().Equals(proIDList[i]))
                            {
                                existFlag = true;
                                break;
                            }
                        }
                        if (!existFlag)//如果当前明细表中没有正要添加的产品，则将表格中最后一行“合计”先删去，再添加新的产品信息行
                        {
                            if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
                            {
                                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                            }
                            // The total row is removed first so the new product is added above it,
                            // and CalTotalInfo rebuilds it at the end.
                            AppendProDetail(dataObj, proIDList[i]);
                        }
                    }
                }
                else//如果tmpProList中没有数据
                {
                    for (int j = 0; j < proIDList.Length; j++)
                    {
                        AppendProDetail(dataObj, proIDList[j]);
                    }
                }
            }
            // The total is recalculated even when proIDList is null.
            CalTotalInfo(dataObj);
		}

		public void CalTotalInfo(DataSet dataObj)
		{
            // An empty table gets no total row.
            if (dataObj.Tables.Count == 0 || dataObj.Tables[0].Rows.Count == 0)
                return;
			double rowCount;
			double subTotal = 0;
			double factTotal = 0;
			double theoricalNums = 0;
			double nums = 0;
			
			// A trailing total row is left out of the sums.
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
				// Indexes follow NewColumns (7 CurStoreNums, 8 Nums, 11 SubMoney, 12 FactMoney),
				// so reordering columns changes these sums; two rows with Nums 2 and 3 give nums
				// 5.
				nums += double.Parse(dataObj.Tables["tmpProList"].Rows[i][8].ToString());
				subTotal += double.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
				factTotal += double.Parse(dataObj.Tables["tmpProList"].Rows[i][12].ToString());
				theoricalNums += double.Parse(dataObj.Tables["tmpProList"].Rows[i][7].ToString());
			}
            if (!dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
            {
                object[] objArr = new object[dataObj.Tables["tmpProList"].Columns.Count];

                // The new total row has ProcID 0, the marker in GoodsName (1) and GoodsCode (15),
                // Price 0 and Rate 100; columns 14, 16 and later stay empty.
                objArr.SetValue("0", 0);
                objArr.SetValue("合计", 15);
                objArr.SetValue("合计", 1);
                objArr.SetValue("", 2);
                objArr.SetValue("", 3);
                objArr.SetValue("", 4);
                objArr.SetValue("", 5);
                objArr.SetValue("", 6);
                objArr.SetValue(theoricalNums, 7);
                objArr.SetValue(nums, 8);
                objArr.SetValue(0, 9);
                objArr.SetValue(100, 10);
                objArr.SetValue(subTotal, 11);
                objArr.SetValue(factTotal, 12);
                objArr.SetValue("", 13);
                dataObj.Tables["tmpProList"].Rows.Add(objArr);
            }
            else
            {
                // For an existing total row, only Rate, Nums, SubMoney and CurStoreNums are
                // refreshed.
                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1]["Rate"] = 100;
                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1]["Nums"] = nums;
                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1]["SubMoney"] = subTotal;
                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1]["CurStoreNums"] = theoricalNums;
            }
		}

		public void ImportOrderProList(int OrderID,DataSet dataObj)
		{
			if (OrderID>0)
			{
                if (dataObj.Tables.Count <= 0)
                {
                    dataObj.Tables.Add("tmpProList");
                    NewColumns(dataObj.Tables["tmpProList"].Columns);
                }
                else
                {
                    // Existing rows are cleared so the import replaces the list rather than adding
                    // to it.
                    dataObj.Tables["tmpProList"].Clear();
                }
				object[] objArr = new object[dataObj.Tables["tmpProList"].Columns.Count];
                // Column aliases match the NewColumns names; procType 0 maps to 套件 and 1 to 组件,
                // Rate is fixed at 100, and FactMoney fills both SubMoney and FactMoney.
                string sql = "Select a.ProcID,a.GoodsCode,a.GoodsName,a.Model,a.Spec,a.Color,a.BuyPrice,a.UnitID,a.UnitName," +
                             "case a.procType when 0 then '套件' when 1 then '组件' end as procType,a.Nums,a.Price,100 as Rate,a.FactMoney as SubMoney,a.FactMoney as FactMoney,a.Memo," +
                             "b.CurStoreNums,a.GoodsCode,'' as PutInStatus,0 as StoreroomID " +
                            "from tDetailOfOrder a join tGoods b on a.procID=b.GoodsID where a.OrderID="+OrderID;

                SqlDataReader reader = DBClass.Query(sql);
				while(reader.Read())
				{
					for (int j = 0;j < dataObj.Tables["tmpProList"].Columns.Count;j++)
					{
						objArr.SetValue(reader[dataObj.Tables["tmpProList"].Columns[j].ColumnName],j);
					}
					// Rows.Add copies the array's values, so reusing objArr for every row is fine.
					dataObj.Tables["tmpProList"].Rows.Add(objArr);
				}
                reader.Close();
                DBClass.CloseConnection();
			}
			// Runs even when OrderID is 0 or less, so an existing table still gets its total row.
			CalTotalInfo(dataObj);
		}

        /// <summary>
        /// This order sets the positional indexes used by CalTotalInfo, including column 1 as the
        /// total marker.
        /// </summary>
        public void NewColumns(DataColumnCollection tblColumns)
        {
            DataColumnCollection newCols=tblColumns;
            newCols.Add("ProcID", typeof(int));
            newCols.Add("GoodsName", typeof(string));
            newCols.Add("Model", typeof(string));
            newCols.Add("Spec", typeof(string));
            newCols.Add("Color", typeof(string));
            newCols.Add("UnitName", typeof(string));
            newCols.Add("ProcType", typeof(string));
            newCols.Add("CurStoreNums", typeof(double));
            newCols.Add("Nums", typeof(double));
            newCols.Add("Price", typeof(double));
            newCols.Add("Rate", typeof(double));
            newCols.Add("SubMoney", typeof(double));
            newCols.Add("FactMoney", typeof(double));
            newCols.Add("Memo", typeof(string));
            newCols.Add("UnitID", typeof(int));
            newCols.Add("GoodsCode", typeof(string));
            newCols.Add("BuyPrice", typeof(double));
            newCols.Add("PutInStatus", typeof(string));
            newCols.Add("StoreroomID", typeof(string));
        }

        public void ProcessSumRow(DataGrid DG)
        {
            if (DG.Items.Count == 0)
                return;
            // The last grid item is the total row, so its memo box is hidden, its quantity is made
            // read-only and its last cell is blanked.
            DG.Items[DG.Items.Count - 1].FindControl("tbMemo").Visible = false;
            ((TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly = true;
            DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count-1].Text = "";
        }

        public void UpdateDataSet(DataSet DS,DataGrid DG)
        {
            // Grid item i is written to table row i, and the last row is forced to the total
            // marker; the double.Parse calls throw on empty or non-numeric text.
            for (int i = 0; i < DG.Items.Count; i++)
            {
                if (i == DG.Items.Count - 1)
                {
                    DS.Tables[0].Rows[i][1] = "合计";
                }
                DS.Tables[0].Rows[i]["Nums"] = double.Parse(((TextBox)DG.Items[i].FindControl("tbNum")).Text);
                DS.Tables[0].Rows[i]["Price"] = double.Parse(((TextBox)DG.Items[i].FindControl("tbPrice")).Text);
                DS.Tables[0].Rows[i]["FactMoney"] = double.Parse(((TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);
                DS.Tables[0].Rows[i]["Memo"] = ((TextBox)DG.Items[i].FindControl("tbMemo")).Text;
            }
        }
	}
}
