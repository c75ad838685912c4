/*
 * Builds and maintains an in-memory tmpProList table of goods lines for an outbound bill. Lines
 * come either from individual product IDs (AppendProList calling AppendProDetail) or from an
 * existing order or material bill (ImportOrderProList). Every path ends in CalTotalInfo, which
 * keeps one total row, marked "合计" in GoodsCode, as the last row. NewColumns and the TableCols
 * enum must list the columns in the same order, because all cell access uses enum ordinals.
 * ProcessSumRow and UpdateDataSet match a DataGrid's items against these rows, treating the last
 * item as the total row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;
using System.Web.UI.WebControls;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 销售出库单
    /// </summary>
    public class TTmpTakeout
    {
        /// <summary>
        /// Warehouse ID passed to the stock function in the first ImportOrderProList overload; it
        /// stays 0 unless set before the call.
        /// </summary>
        public int StoreHouseID = 0;

		public void AppendProDetail(DataSet dataObj, string proID)
        {
            // An ID of "undefined" is skipped, with no query and no row added. Values are copied
            // by column name, so the reader from GetProDetailInfo must supply a field for every
            // tmpProList column, or the indexer throws.
            if (proID.Equals("undefined") == false)
            {
                object[] objTmp = new object[dataObj.Tables["tmpProList"].Columns.Count];
                SqlDataReader dr = new TDetailOfSell().GetProDetailInfo(int.Parse(proID));
                if (dr == null)
                {
                    // The connection is closed even when no reader came back.
                    DBClass.CloseConnection();
                    return;
                }
                if (dr.Read())
                {
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        objTmp[i] = dr[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                    dataObj.Tables["tmpProList"].Rows.Add(objTmp);
                }
                dr.Close();
                DBClass.CloseConnection();
            }
        }
        /// <summary>
		/// 增添商品信息
		/// </summary>
		/// <param name="proIDList">商品</param>
        public void AppendProList(string[] proIDList, DataSet dataObj)
        {
            if (proIDList != null)
            {
                // Creates the table and its columns on first use, so the DataSet passed in may
                // start with no tables.
                if (dataObj.Tables.Count <= 0)
                {//临时表数据对象
                    dataObj.Tables.Add("tmpProList");//为数据对象建立一个表tmpProList
                    NewColumns(dataObj.Tables["tmpProList"].Columns);//为临时表建立列
                }
                if (dataObj.Tables["tmpProList"].Rows.Count > 0)
                {
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        //若最后一行为合计行，则删除
                        if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
                        {
                            dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                        }
                        AppendProDetail(dataObj, proIDList[i]);
                    }
                }
                else
                {//临时数据表还没有产品数据
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        AppendProDetail(dataObj, proIDList[i]);
                    }
                }
            }
            // Runs even when proIDList is null, so the total row is refreshed in every case.
            CalTotalInfo(dataObj);  //计算合计行各列数据
        }//end
        /// <summary>
        /// 计算合计行各列数据
        /// </summary>
        /// <param name="dataObj"></param>
        public void CalTotalInfo(DataSet dataObj)
        {
            double procCount;
            double actCost = 0;
            double actMoney = 0;
            double num = 0;
            double kc = 0;
            // The total row is left out of the sums so its previous values are not added to
            // themselves. Example: lines with Nums 2 and 3 and SubMoney 10 and 15 give a total row
            // with Nums 5 and SubMoney 25.
            if (dataObj.Tables["tmpProList"].Rows.Count > 0 && dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][(int)TableCols.GoodsCode].ToString().Equals("合计"))
            { procCount = dataObj.Tables["tmpProList"].Rows.Count - 1; }//若为合计行，则合计行只作计算，不作叠加，所以要-1
            else
            { procCount = dataObj.Tables["tmpProList"].Rows.Count; }//否则不-1
            for (int i = 0; i < procCount; i++)
            {
                // Each of the four summed cells must hold numeric text, since Parse throws on an
                // empty or non-numeric value.
                num += double.Parse(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.Nums].ToString());
                actCost += double.Parse(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.SubMoney].ToString());
                actMoney += double.Parse(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.FactMoney].ToString());
                kc += double.Parse(dataObj.Tables["tmpProList"].Rows[i][(int)TableCols.CurStoreNums].ToString());
            }
            // An empty table, or one without a total row, gets a new total row; otherwise the
            // existing one is overwritten, so repeated calls keep a single total row at the end.
            if (dataObj.Tables["tmpProList"].Rows.Count == 0 || dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count-1][(int)TableCols.GoodsCode].ToString().Equals("合计") == false)
            {//最后一行均为合计行，若没有则增一行
                object[] objTmp = new object[dataObj.Tables["tmpProList"].Columns.Count];
                objTmp[(int)TableCols.ProcID] = "0";
                objTmp[(int)TableCols.GoodsCode] = "合计";
                objTmp[(int)TableCols.Model] = "";
                objTmp[(int)TableCols.Spec] = "";
                objTmp[(int)TableCols.Color] = "";
                objTmp[(int)TableCols.UnitName] = "";
                objTmp[(int)TableCols.ProcType] = "";
                objTmp[(int)TableCols.CurStoreNums] = kc;
                objTmp[(int)TableCols.Nums] = num;
                objTmp[(int)TableCols.Price] = 0;
                // Rate is fixed at 100 and Price at 0 in the total row, because neither is summed.
                objTmp[(int)TableCols.Rate] = 100;
                objTmp[(int)TableCols.SubMoney] = actCost;
                objTmp[(int)TableCols.FactMoney] = actMoney;
                objTmp[(int)TableCols.Memo] = "";
                dataObj.Tables["tmpProList"].Rows.Add(objTmp);
            }
            else
            {//最后一行已有合计行，直接赋值
                int n=dataObj.Tables["tmpProList"].Rows.Count-1;
                dataObj.Tables["tmpProList"].Rows[n][(int)TableCols.CurStoreNums] = kc;
                dataObj.Tables["tmpProList"].Rows[n][(int)TableCols.Rate] = 100;
                dataObj.Tables["tmpProList"].Rows[n][(int)TableCols.Nums] = num;
                dataObj.Tables["tmpProList"].Rows[n][(int)TableCols.SubMoney] = actCost;
                dataObj.Tables["tmpProList"].Rows[n][(int)TableCols.FactMoney] = actMoney;
            }
        }
        #region 从订单中自动生成出库单
        /// <summary>
        /// 销售 自动生成出库单
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="dataObj"></param>
        public void ImportOrderProList(int OrderID, DataSet dataObj)
        {
            // A non-positive OrderID leaves the table as it is and only recomputes the totals.
            // Otherwise all existing rows, the total row included, are cleared first, so the
            // import replaces the lines rather than adding to them.
            if (OrderID > 0)
            {
                if (dataObj.Tables.Count <= 0)
                {//临时表数据对象
                    dataObj.Tables.Add("tmpProList");//为数据对象建立一个表tmpProList
                    NewColumns(dataObj.Tables["tmpProList"].Columns);//为临时表建立列
                }
                else
                {
                    dataObj.Tables["tmpProList"].Clear();//清空现有数据
                }
                object[] objTmp = new object[dataObj.Tables["tmpProList"].Columns.Count];
                SqlDataReader dr;
                int ii;
                // Selects only order lines not yet linked to a takeout bill (TakeoutBillID null).
                // It prices them at the goods' BuyPrice, with SubMoney as BuyPrice times Nums, and
                // reads current stock for StoreHouseID through the database function.
                dr = ZDClass.DBClass.Query("Select s.ProcID,s.GoodsCode,s.GoodsName,s.Model,s.Spec,s.Color,s.UnitID,s.UnitName,'套件' as ProcType,s.Nums,g.BuyPrice Price,s.Rate,g.BuyPrice*s.Nums as SubMoney,s.FactMoney,s.Memo,"+TGlobal.GetDBFuncFullName("fnGetGoodsStoreNums")+"(g.GoodsID,"+StoreHouseID.ToString()+") CurStoreNums,s.GoodsCode,s.DetailID,'' BatchNO From tDetailOfSell s,tGoods g where s.BillOfSellID=" + OrderID.ToString()+" and s.TakeoutBillID is null and s.ProcID=g.GoodsID");
                
                while(dr.Read())
                {
                    for (ii = 0; ii < dataObj.Tables["tmpProList"].Columns.Count; ii++)
                    {
                        objTmp[ii] = dr[dataObj.Tables["tmpProList"].Columns[ii].ColumnName];
                    }
                    // Rows.Add copies the array's values into a new row, so objTmp can be reused
                    // for the next record.
                    dataObj.Tables["tmpProList"].Rows.Add(objTmp);
                }
                dr.Close();
                DBClass.CloseConnection();
            }
            CalTotalInfo(dataObj);//计算合计行各列数据
        }//end

        // 从订单自动生成套件信息
        public void ImportOrderProList(int OrderID, DataSet dataObj, String str)
        {
            if (OrderID > 0)
            {
                if (dataObj.Tables.Count <= 0)
                {//临时表数据对象
                    dataObj.Tables.Add("tmpProList");//为数据对象建立一个表tmpProList
                    NewColumns(dataObj.Tables["tmpProList"].Columns);//为临时表建立列
                }
                else
                {
                    dataObj.Tables["tmpProList"].Clear();//清空现有数据
                }
                object[] objTmp = new object[dataObj.Tables["tmpProList"].Columns.Count];
                // Reads the lines of the given material bill that have not yet been taken out
                // (takeoutid null). It maps OutNums to Nums and AllMoney to FactMoney, with Rate
                // fixed at 100.
                SqlDataReader dr = DBClass.Query("Select s.GoodsID as procID,g.GoodsCode,g.GoodsName,g.Model,g.Spec,g.Color,g.UnitID,g.UnitName,'套件' as ProcType,s.OutNums as Nums,g.BuyPrice Price,100 as Rate,g.BuyPrice*s.OutNums as SubMoney,s.AllMoney as FactMoney,'' as Memo,storage.fnGetGoodsStoreNums(g.GoodsID,16) CurStoreNums,s.GoodsCode,s.DetailID,'' BatchNO From tGetMaterialDetail s,tGoods g where s.BillOfTakeoutID=" + OrderID.ToString() + " and s.takeoutid is null and s.GoodsID=g.GoodsID");
                while (dr.Read())
                {
                    for (int ii = 0; ii < dataObj.Tables["tmpProList"].Columns.Count; ii++)
                    {
                        objTmp[ii] = dr[dataObj.Tables["tmpProList"].Columns[ii].ColumnName];
                    }
                    dataObj.Tables["tmpProList"].Rows.Add(objTmp);
                }
                dr.Close();
                DBClass.CloseConnection();
            }
            CalTotalInfo(dataObj);//计算合计行各列数据
        }//end
        #endregion
        /// <summary>
		/// 新建临时数据表表头
		/// </summary>
		/// <param name="tblColumns"></param>
		public void NewColumns(DataColumnCollection tblColumns)
        {
            DataColumnCollection dtColumns = tblColumns;
            //建立数据表的列
            dtColumns.Add("ProcID", typeof(Int32));
            dtColumns.Add("GoodsName", typeof(String));
            dtColumns.Add("Model", typeof(String));
            dtColumns.Add("Spec", typeof(String));
            dtColumns.Add("Color", typeof(String));
            dtColumns.Add("UnitName", typeof(String));
            dtColumns.Add("ProcType", typeof(String));
            dtColumns.Add("CurStoreNums", typeof(Double));
            dtColumns.Add("Nums", typeof(Double));
            dtColumns.Add("Price", typeof(Double));
            dtColumns.Add("Rate", typeof(Double));
            dtColumns.Add("SubMoney", typeof(Double));
            dtColumns.Add("FactMoney", typeof(Double));
            dtColumns.Add("Memo", typeof(String));
            dtColumns.Add("UnitID", typeof(Int32));
            dtColumns.Add("GoodsCode", typeof(String));
            dtColumns.Add("DetailID", typeof(Int32));
            dtColumns.Add("BatchNO", typeof(String));
        }
        /// <summary>
        /// Each member's ordinal is the index of the column NewColumns adds under the same name,
        /// e.g. Nums is 8. Every (int) cast in this class depends on this, so a new column must be
        /// added at the same position in both places.
        /// </summary>
        public enum TableCols
        {
            ProcID, GoodsName, Model, Spec, Color, UnitName, ProcType, CurStoreNums, Nums, Price, Rate, SubMoney, FactMoney, Memo, UnitID, GoodsCode, DetailID, BatchNO
        }
        /// <summary>
		/// 处理汇总行
		/// </summary>
		/// <param name="DG"></param>
		public void ProcessSumRow(DataGrid DG)
        {
            // Works on the last grid item, the total row, and requires the grid to have at least
            // one item. Cells is indexed with TableCols ordinals, so the grid columns must follow
            // the table's column order.
            DG.Items[DG.Items.Count - 1].FindControl("tbMemo").Visible = false;
            ((TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly = true;
            DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count - 1].Text = "";
            DG.Items[DG.Items.Count - 1].Cells[(int)TableCols.Nums].Text = "";
            DG.Items[DG.Items.Count - 1].Cells[(int)TableCols.FactMoney].Text = "";
        }
        /// <summary>
		/// 更新数据集
		/// </summary>
		/// <param name="DS"></param>
		/// <param name="DG"></param>
		public void UpdateDataSet(DataSet DS, DataGrid DG)
        {
            for (int i = 0; i < DG.Items.Count; i++)
            {
                // Grid item i is written back to table row i, so the grid must show the rows in
                // table order. The last item is the total row and only has its marker restored,
                // and totals are not recalculated here. Double.Parse throws on a non-numeric
                // entry, leaving the rows before it already updated.
                if(i==DG.Items.Count-1)
                {
                    DS.Tables[0].Rows[i][(int)TableCols.GoodsCode] = "合计";
                }
                else
                {
                    //get data from datagrid
                    DS.Tables[0].Rows[i][(int)TableCols.Nums] = Double.Parse(((TextBox)DG.Items[i].FindControl("tbNum")).Text);
                    DS.Tables[0].Rows[i][(int)TableCols.Price] = Double.Parse(((TextBox)DG.Items[i].FindControl("tbPrice")).Text);
                    DS.Tables[0].Rows[i][(int)TableCols.Rate] = Double.Parse(((TextBox)DG.Items[i].FindControl("tbRate")).Text);
                    DS.Tables[0].Rows[i][(int)TableCols.SubMoney] = Double.Parse(((TextBox)DG.Items[i].FindControl("tbSubMoney")).Text);
                    DS.Tables[0].Rows[i][(int)TableCols.FactMoney] = Double.Parse(((TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);
                    DS.Tables[0].Rows[i][(int)TableCols.Memo] = ((TextBox)DG.Items[i].FindControl("tbMemo")).Text;
                    DS.Tables[0].Rows[i][(int)TableCols.BatchNO] = ((TextBox)DG.Items[i].FindControl("tbBatchNO")).Text;
                }
            }
        }//end
    }
}//end namespace
