/*
 * Loads the lines of one sell bill from tDetailOfSell into a DataSet table named tmpProList, where
 * cancelled quantities and amounts can be edited, and keeps a trailing 合计 total row.
 * AppendProDetail creates the table on first use, copies each row that GetProDetailInfo returns by
 * column name, and then calls CalTotalInfo. GetProDetailInfo uses the bill's CancelStatus to pick
 * which columns feed CancelNums and CancelMoney. UpdateDataSet copies a DataGrid's edits back into
 * the table by row and column position.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using ZDClass;

namespace Com.Beldador.Storage
{
	public class TtmpSellCancelTable
	{
		public TtmpSellCancelTable()
		{
		}

      

        public void AppendProDetail(DataSet dataObj, int BillID)
        {
            
            try
            {

                // Creates tmpProList with the column layout that CalTotalInfo and UpdateDataSet
                // index by position.
                if (!(dataObj.Tables.Count > 0))
                {
                    dataObj.Tables.Add("tmpProList");
                    this.NewColumns(dataObj.Tables["tmpProList"].Columns);
                }

                // A BillID of 0 or less leaves the table as it is and adds no total.
                if (BillID > 0)
                {
                    // One array is reused for every row, which works because Rows.Add copies the
                    // values into a new DataRow.
                    object[] row = new object[dataObj.Tables["tmpProList"].Columns.Count];
                    SqlDataReader reader = this.GetProDetailInfo(BillID);
                    // A null reader from GetProDetailInfo makes this line throw, and the catch
                    // below logs it.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                            {
                                row[i] = reader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                            }
                            dataObj.Tables["tmpProList"].Rows.Add(row);
                        }
                    }
                    reader.Close();
                    DBClass.CloseConnection();

                    this.CalTotalInfo(dataObj);
                }
            }
            catch (Exception e)
            {
                // Errors are logged through TEProcess and not rethrown, so the caller gets no
                // signal and the table may hold a partial load.
                TEProcess ero = new TEProcess(e.Message);
                ero.SaveExceptionInfo();
            }
        }

        public void CalTotalInfo(DataSet dataObj)
        {
            float rowCount;
            double totalCancelNums = 0.0;
            double totalCancelMoney = 0.0;
            double totalSubMoney = 0.0;
            double totalFactMoney = 0.0;
            float totalNums = 0f;
                // Needs at least one row, since Rows[Count - 1] throws on an empty table. A
                // trailing 合计 row is left out of the sums.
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
                    // Sums by index: 7 is Nums, 8 SubMoney, 9 FactMoney, 10 CancelNums and 11
                    // CancelMoney, each parsed with float.Parse. Example: CancelNums of 1 and 2
                    // give a total of 3.
                    totalNums += float.Parse(dataObj.Tables["tmpProList"].Rows[i][7].ToString());
                    totalSubMoney += float.Parse(dataObj.Tables["tmpProList"].Rows[i][8].ToString());
                    totalFactMoney += float.Parse(dataObj.Tables["tmpProList"].Rows[i][9].ToString());
                    totalCancelNums += float.Parse(dataObj.Tables["tmpProList"].Rows[i][10].ToString());
                    totalCancelMoney += float.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
                }
                if (!dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
                {
                    // The array holds 14 values for 15 columns, so CancelStatus (14) keeps its
                    // default. Price (5) and Rate (6) end as 0 because the later assignments
                    // replace the empty strings.
                    object[] row = new object[14];
                    row[0] = "0";
                    row[1] = "合计";
                    row[2] = "";
                    row[3] = "";
                    row[4] = "";
                    row[5] = "";
                    row[6] = "";
                    row[7] = totalNums;
                    row[5] = 0;
                    row[6] = 0;
                    row[8] = totalSubMoney;
                    row[9] = totalFactMoney;
                    row[10] = totalCancelNums;
                    row[11] = totalCancelMoney;
                    row[13] = "";
                    dataObj.Tables["tmpProList"].Rows.Add(row);
                }
                else
                {
                    int index = dataObj.Tables["tmpProList"].Rows.Count - 1;
                    // An existing total row gets its Rate zeroed and all five sums refreshed; its
                    // Price is left as it was.
                    dataObj.Tables["tmpProList"].Rows[index][6] = 0;
                    dataObj.Tables["tmpProList"].Rows[index][7] = totalNums;
                    dataObj.Tables["tmpProList"].Rows[index][8] = totalSubMoney;
                    dataObj.Tables["tmpProList"].Rows[index][9] = totalFactMoney;
                    dataObj.Tables["tmpProList"].Rows[index][10] = totalCancelNums;
                    dataObj.Tables["tmpProList"].Rows[index][11] = totalCancelMoney;
                }
        }

        protected SqlDataReader GetProDetailInfo(int BillID)
        {
            try
            {
                // The bill's CancelStatus picks the source. Unless it is "2", the width and height
                // columns are read under the names CancelNums and CancelMoney; otherwise the real
                // CancelNums and CancelMoney columns are read. Both queries return the same column
                // names as NewColumns, so AppendProDetail can copy by name.
                if (Database.QueryScalar("select CancelStatus from tbillofsell where billofsellid=" + BillID) != "2")
                    return DBClass.Query("Select DetailID,GoodsCode,GoodsName,Model,Spec,Price,Rate,Nums,SubMoney,FactMoney,width as CancelNums,height as CancelMoney,isnull(CancelMan,'') CancelMan,isnull(CancelReason,'') CancelReason,case isnull(BackBillID,0) when 0 then '<font style=''color:red'' >未入库</font>' else '已入库' end CancelStatus From tDetailOfSell where BillOfSellID=" + BillID);
                // CancelStatus in the result is computed from BackBillID: 0 or NULL yields
                // HTML-styled text, and any other value yields plain text.
                return DBClass.Query("Select DetailID,GoodsCode,GoodsName,Model,Spec,Price,Rate,Nums,SubMoney,FactMoney,CancelNums,CancelMoney,isnull(CancelMan,'') CancelMan,isnull(CancelReason,'') CancelReason,case isnull(BackBillID,0) when 0 then '<font style=''color:red'' >未入库</font>' else '已入库' end CancelStatus From tDetailOfSell where BillOfSellID=" + BillID);
            }
            catch (Exception e)
            {
                // Query errors are logged and null is returned to the caller.
                TEProcess ero = new TEProcess(e.Message);
                ero.SaveExceptionInfo();
                return null;
            }
        }

        public void NewColumns(DataColumnCollection tblColumns)
        {
            DataColumnCollection dataCols = tblColumns;
            // The order defines the indexes used elsewhere: 7 Nums, 9 FactMoney, 10 CancelNums, 11
            // CancelMoney, 12 CancelMan and 13 CancelReason.
            dataCols.Add("DetailID", typeof(int));
            dataCols.Add("GoodsCode", typeof(string));
            dataCols.Add("GoodsName", typeof(string));
            dataCols.Add("Model", typeof(string));
            dataCols.Add("Spec", typeof(string));
            dataCols.Add("Price", typeof(float));
            dataCols.Add("Rate", typeof(float));
            dataCols.Add("Nums", typeof(float));
            dataCols.Add("SubMoney", typeof(float));
            dataCols.Add("FactMoney", typeof(float));
            dataCols.Add("CancelNums", typeof(float));
            dataCols.Add("CancelMoney", typeof(float));
            dataCols.Add("CancelMan", typeof(string));
            dataCols.Add("CancelReason", typeof(string));
            dataCols.Add("CancelStatus", typeof(string));
        }

        public void UpdateDataSet(DataSet DS, DataGrid DG)
        {
            for (int i = 0; i < DG.Items.Count; i++)
            {
                // Grid items map to table rows by index, and the total row is included.
                string cancelNumsText = ((TextBox)DG.Items[i].FindControl("tbCancelNums")).Text;
                string cancelMoneyText = ((TextBox)DG.Items[i].FindControl("tbCancelMoney")).Text;
                // Quantity and FactMoney must parse as numbers or double.Parse throws. An empty
                // cancel box is stored as 0 instead, e.g. a blank tbCancelMoney gives a
                // CancelMoney of 0.
                DS.Tables[0].Rows[i][7] = double.Parse(((TextBox)DG.Items[i].FindControl("tbNum")).Text);
                DS.Tables[0].Rows[i][9] = double.Parse(((TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);
                if (!string.IsNullOrEmpty(cancelNumsText)) DS.Tables[0].Rows[i][10] = double.Parse(cancelNumsText); else DS.Tables[0].Rows[i][10] = 0;
                if (!string.IsNullOrEmpty(cancelMoneyText)) DS.Tables[0].Rows[i][11] = double.Parse(cancelMoneyText); else DS.Tables[0].Rows[i][11] = 0;
                DS.Tables[0].Rows[i][12] = ((TextBox)DG.Items[i].FindControl("tbCancelMan")).Text;
                DS.Tables[0].Rows[i][13] = ((TextBox)DG.Items[i].FindControl("tbCancelReason")).Text;
            }
        }

	}
}
