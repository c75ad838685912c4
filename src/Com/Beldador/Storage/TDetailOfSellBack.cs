/*
 * Loads and saves the product lines of a sales-return bill in tDetailOfSellBack, using an
 * in-memory table named tmpProList as the exchange format. GetProDetailList fills that table from
 * the database by matching its column names to query aliases. GetProDetailInfo gives one product
 * row with a customer-specific price for adding new lines. SaveProDetailList deletes the bill's
 * stored lines and then inserts each row, reading cells by the positions in TableCols, so the enum
 * order must match the table's column order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using ZDClass;

namespace Com.Beldador.Storage
{
    #region 详细退货单管理类无详细单明细
    /// <summary>
    /// 退货单详细单管理类
    /// </summary>
    public class TDetailOfSellBack : TBaseDetail
    {
        public long SellBackID;
        /// <summary>
        /// Customer passed to storage.fnGetProductPrice in GetProDetailInfo; set it before that
        /// call, since otherwise 0 is passed as the customer.
        /// </summary>
        public int CustomerID = 0;
        public string Model, Spec, Color, UnitName;
        public float Price, AllMoney;
        public long UnitID;
        public int Status;
        /// 退货临时表 tmpProList 的列序（见 TtmpSellBackProTable），SubMoney 为金额列(FactMoney)
        public enum TableCols { ProcID, GoodsCode, GoodsName, Model, Spec, Color, Price, ProcType, CurStoreNums, UnitName, UnitID, Nums, Rate, Memo, SubMoney }

        public TDetailOfSellBack()
        {
            TableName = "tDetailOfSell";
            IDColumnName = "DetailID";
            SortString = "ProcID";
        }

        /// <summary>
        /// 清除一个单据详细列表
        /// </summary>
        protected bool ClearDetailList(int SellBackID, SqlCommand CommObj)
        {
            bool result = true;
            try
            {
                // Deletes every stored line of the bill so SaveProDetailList can insert the
                // current set afresh; on failure it logs the message and returns false, which
                // stops the save.
                CommObj.CommandText = "delete from TDetailOfSellBack where SellBackID=" + SellBackID;
                CommObj.ExecuteNonQuery();
                return result;
            }
            catch (Exception e)
            {
                TEProcess Proc = new TEProcess(e.Message);
                Proc.SaveExceptionInfo();
                return false;
            }
        }

        /// <summary>
        /// 从数据库读取类型列表
        /// </summary>
        public DataSet GetClassList(int curNode, int DataType)
        {
            // Only entries with Enabled=1 are returned, as DataID/DataValue pairs for the given
            // DataType.
            return DBClass.dataSetQuery("select DataID,DataValue from tBaseData where Enabled=1 and DataType=" + DataType);
        }

        /// <summary>
        /// 根据产品ID查询产品信息
        /// </summary>
        public SqlDataReader GetProDetailInfo(int ProID)
        {
            try
            {
                // The product type number becomes its text label (0 gives 套件, 1 gives 组件), and
                // Nums and FactMoney start at 0 for a fresh line. The reader is returned open and
                // this method does not close it, so the caller must; null means no such product or
                // a logged error.
                SqlDataReader myReader = DBClass.Query("Select GoodsID as ProcID,GoodsCode,GoodsName,Model,Spec,Color,UnitName,UnitID,case procType when 0 then '套件' when 1 then '组件' end as procType,0 as Nums,storage.fnGetProductPrice(GoodsID," + CustomerID.ToString() + ") as price,0 as FactMoney,Memo,CurStoreNums from tGoods where GoodsID=" + ProID.ToString());
                if (myReader.HasRows)
                {
                    return myReader;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                TEProcess Proc = new TEProcess(e.Message);
                Proc.SaveExceptionInfo();
                return null;
            }
        }

        /// <summary>
        /// 获取退货单详细单的详细列表
        /// </summary>
        public void GetProDetailList(int BillID, DataSet dataObj)
        {
            try
            {
                // A BillID of 0 or less, as for a new bill, leaves the DataSet untouched.
                if (BillID > 0)
                {
                    // The tmpProList columns are created only when the DataSet has no tables yet;
                    // a DataSet that already has tables is expected to hold tmpProList.
                    if (dataObj.Tables.Count <= 0)
                    {
                        dataObj.Tables.Add("tmpProList");
                        TtmpSellBackProTable tableObj = new TtmpSellBackProTable();
                        tableObj.NewColumns(dataObj.Tables["tmpProList"].Columns);
                    }

                    // One buffer serves every row: Rows.Add copies its values into a new DataRow,
                    // so refilling it for the next row leaves earlier rows unchanged.
                    object[] rowValues = new object[dataObj.Tables["tmpProList"].Columns.Count];

                    // Values are fetched by name, so the column aliases must equal the tmpProList
                    // column names; for example, CancelNums becomes Nums and CancelMoney becomes
                    // FactMoney. A table column with no matching alias makes the reader throw, and
                    // the error is logged.
                    SqlDataReader dataReader = DBClass.Query("Select a.ProcID,a.GoodsCode,a.GoodsName,a.Model,a.Spec,a.Color,A.Price as BuyPrice,a.UnitName,a.UnitID,case a.procType when 0 then '套件' when 1 then '组件' end as procType,b.CurStoreNums,a.CancelNums as Nums,a.Price,a.Rate,a.CancelMoney as FactMoney,a.CancelReason as Memo from tDetailOfSellBack a join tGoods b on a.ProcID=b.GoodsID where a.SellBackID=" + BillID);
                    while (dataReader.Read())
                    {
                        for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                        {
                            rowValues[i] = dataReader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                        }
                        dataObj.Tables["tmpProList"].Rows.Add(rowValues);
                    }
                    dataReader.Close();
                    DBClass.CloseConnection();
                }
            }
            catch (Exception e)
            {
                dataObj = null;
                TEProcess Proc = new TEProcess(e.Message);
                Proc.SaveExceptionInfo();
            }
        }

        /// <summary>
        /// Returns 0 without reading anything; lines are loaded only through GetProDetailList.
        /// </summary>
        public override int Refurbish()
        {
            return 0;
        }

        /// <summary>
        /// 保存退货单详细表
        /// </summary>
        public bool SaveProDetailList(int SellBackID, DataSet DS, bool InsertSign, SqlCommand CommObj, string CancelDate)
        {
            try
            {
                // A null DataSet returns false before anything is deleted.
                if (DS != null)
                {
                    //清除明细表信息
                    if (!ClearDetailList(SellBackID, CommObj))
                        return false;

                    string procType;
                    for (int i = 0; i < DS.Tables["tmpProList"].Rows.Count - 1; i++)
                    {
                        string ProcID = DS.Tables["tmpProList"].Rows[i][(int)TableCols.ProcID].ToString();
                        string GoodsCode = DS.Tables["tmpProList"].Rows[i][(int)TableCols.GoodsCode].ToString();
                        string GoodsName = DS.Tables["tmpProList"].Rows[i][(int)TableCols.GoodsName].ToString();
                        string Model = DS.Tables["tmpProList"].Rows[i][(int)TableCols.Model].ToString();
                        string Spec = DS.Tables["tmpProList"].Rows[i][(int)TableCols.Spec].ToString();
                        string Price = DS.Tables["tmpProList"].Rows[i][(int)TableCols.Price].ToString();
                        string Color = DS.Tables["tmpProList"].Rows[i][(int)TableCols.Color].ToString();
                        string UnitName = DS.Tables["tmpProList"].Rows[i][(int)TableCols.UnitName].ToString();
                        string UnitID = DS.Tables["tmpProList"].Rows[i][(int)TableCols.UnitID].ToString();
                        string Nums = DS.Tables["tmpProList"].Rows[i][(int)TableCols.Nums].ToString();
                        string FactMoney = DS.Tables["tmpProList"].Rows[i][(int)TableCols.SubMoney].ToString();
                        string ProcMemo = DS.Tables["tmpProList"].Rows[i][(int)TableCols.Memo].ToString();
                        string Status = "0";

                        // Turns the text label back into the stored number, the reverse of the
                        // CASE in the queries: 组件 gives 1, and any other text, including 套件 or an
                        // empty cell, gives 0.
                        if (DS.Tables["tmpProList"].Rows[i][(int)TableCols.ProcType].ToString().Equals("组件"))
                        {
                            procType = "1";
                        }
                        else
                        {
                            procType = "0";
                        }

                        string fieldsStr = "SellBackID,ProcID,GoodsCode,GoodsName,Model,Spec,Color,UnitName,UnitID,procType,CancelNums,Price,CancelMoney,CancelReason,Status,CancelDate";
                        string valueStr = "@SellBackID,@ProcID,@GoodsCode,@GoodsName,@Model,@Spec,@Color,@UnitName,@UnitID,@procType,@CancelNums,@Price,@CancelMoney,@CancelReason,@Status,@CancelDate";

                        // Values are sent as parameters rather than spliced into the SQL, and each
                        // line is stored with Status 0. All values except SellBackID go as strings
                        // for SQL Server to convert, and a value that fails to convert raises an
                        // error that is logged, making the method return false.
                        CommObj.CommandText = "Insert into TDetailOfSellBack (" + fieldsStr + ") values(" + valueStr + ")";
                        // Clearing before each insert keeps values from the previous row, or from
                        // earlier use of the caller's command, from being carried over.
                        CommObj.Parameters.Clear();
                        CommObj.Parameters.AddWithValue("@SellBackID", SellBackID);
                        CommObj.Parameters.AddWithValue("@ProcID", ProcID);
                        CommObj.Parameters.AddWithValue("@GoodsCode", GoodsCode);
                        CommObj.Parameters.AddWithValue("@GoodsName", GoodsName);
                        CommObj.Parameters.AddWithValue("@Model", Model);
                        CommObj.Parameters.AddWithValue("@Spec", Spec);
                        CommObj.Parameters.AddWithValue("@Color", Color);
                        CommObj.Parameters.AddWithValue("@UnitName", UnitName);
                        CommObj.Parameters.AddWithValue("@UnitID", UnitID);
                        CommObj.Parameters.AddWithValue("@procType", procType);
                        CommObj.Parameters.AddWithValue("@CancelNums", Nums);
                        CommObj.Parameters.AddWithValue("@Price", Price);
                        CommObj.Parameters.AddWithValue("@CancelMoney", FactMoney);
                        CommObj.Parameters.AddWithValue("@CancelReason", ProcMemo);
                        CommObj.Parameters.AddWithValue("@Status", Status);
                        // A null CancelDate is stored as database NULL.
                        CommObj.Parameters.AddWithValue("@CancelDate", (object)CancelDate ?? DBNull.Value);
                        CommObj.ExecuteNonQuery();
                        CommObj.Parameters.Clear();
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                TEProcess Proc = new TEProcess(e.Message);
                Proc.SaveExceptionInfo();
                return false;
            }
        }
    }
    #endregion
}
