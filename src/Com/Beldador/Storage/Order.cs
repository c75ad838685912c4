/*
 * Loads and saves the line items of a return bill, kept in a DataSet table named tmpProList.
 * GetProDetailList fills that table from stored TDetailOfBuyBack rows joined with tGoods for
 * current stock. GetProDetailInfo returns one product as an open reader, priced by a database
 * function for the CustomerID field. SaveProDetailList writes the table back on the caller's
 * SqlCommand: it first deletes the bill's rows, then inserts one row per grid row, reading cells
 * by position. Errors are logged through TEProcess and come back as false or null instead of being
 * thrown.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// Column positions of the tmpProList grid table. SaveProDetailList reads row cells by these
    /// same indexes, for example 7 is ProcType and 14 is GoodsCode.
    /// </summary>
    public enum OrderTableCols
    {
        ProcID,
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
        AllMoney,
        Memo,
        BuyPrice,
        GoodsCode
    }

    /// <summary>
    /// Same members in the same order as OrderTableCols, so an index means the same column in
    /// either enum.
    /// </summary>
    public enum SellBackTableCols
    {
        ProcID,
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
        AllMoney,
        Memo,
        BuyPrice,
        GoodsCode
    }
    /// <summary>
    /// Same members in the same order as OrderTableCols and SellBackTableCols.
    /// </summary>
    public enum BuyBackTableCols
    {
        ProcID,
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
        AllMoney,
        Memo,
        BuyPrice,
        GoodsCode
    }
    /// <summary>
    /// 销售退单明细
    /// </summary>
    public class TDetailOfBuyBack : TBaseDetail
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public int CustomerID = 0;
        public float AllMoney;
        /// <summary>
        /// 颜色
        /// </summary>
        public string Color;
        /// <summary>
        /// 型号
        /// </summary>
        public string Model;
        public float Price;
        public long SellBackID;
        /// <summary>
        /// 规格
        /// </summary>
        public string Spec;
        /// <summary>
        /// 产品状态
        /// </summary>
        public int Status;
        /// <summary>
        /// 单位ID
        /// </summary>
        public long UnitID;
        /// <summary>
        /// 单位
        /// </summary>
        public string UnitName;
        /// <summary>
        /// 销售退单明细
        /// </summary>
        public TDetailOfBuyBack()
        {
            TableName = "tDetailOfSell";
            IDColumnName = "DetailID";
            SortString = "ProcID";
        }
        /// <summary>
        /// 清空销售退单从表
        /// </summary>
        /// <param name="SellBackID">销售退单ID</param>
        protected bool ClearDetailList(int SellBackID, SqlCommand CommObj)
        {
            bool flag = true;
            try
            {
                // Removes every stored detail row of the bill. It runs on the caller's command, so
                // it uses that command's connection and any transaction assigned to it.
                CommObj.CommandText = "delete from TDetailOfBuyBack where SellBackID=" + SellBackID;
                CommObj.ExecuteNonQuery();
                return flag;
            }
            catch (Exception exception)
            {
                // The failure is logged and returned as false, so SaveProDetailList stops before
                // inserting anything.
                new TEProcess(exception.Message).SaveExceptionInfo();
                return false;
            }
        }
        /// <summary>
        /// 获取基础数据列表
        /// </summary>
        public DataSet GetClassList(int curNode, int DataType)
        {
            DataSet set = new DataSet();
            return DBClass.dataSetQuery("select DataID,DataValue from tBaseData where Enabled=1 and DataType=" + DataType);
        }
        /// <summary>
        /// 获取产品信息
        /// </summary>
        public SqlDataReader GetProDetailInfo(int ProID)
        {
            try
            {
                // procType code 0 comes out as '套件' and 1 as '组件'. Nums and FactMoney start at 0.
                // The price depends on the CustomerID field, so set CustomerID before calling.
                SqlDataReader reader = DBClass.Query("Select GoodsID as ProcID,GoodsCode,GoodsName,Model,Spec,Color,UnitName,UnitID,case procType when 0 then '套件' when 1 then '组件' end as procType,0 as Nums,storage.fnGetProductPrice(GoodsID," + CustomerID.ToString() + ") as price,0 as FactMoney,Memo,CurStoreNums from tGoods where GoodsID=" + ProID.ToString());
                // A reader is returned only when it has at least one row, and the caller must read
                // and close it. An unknown goods ID gives null, the same result as an error.
                if (reader.HasRows)
                {
                    return reader;
                }
                return null;
            }
            catch (Exception exception)
            {
                new TEProcess(exception.Message).SaveExceptionInfo();
                return null;
            }
        } 
        /// <summary>
        /// 获取产品列表
        /// </summary>
        public void GetProDetailList(int BillID, DataSet dataObj)
        {
            try
            {
                // A bill ID of zero or below leaves the DataSet unchanged.
                if (BillID > 0)
                {
                    // The table and its columns are created only when the DataSet has no tables
                    // yet. Later calls append to the existing rows rather than replacing them.
                    if (dataObj.Tables.Count <= 0)
                    {
                        dataObj.Tables.Add("tmpProList");
                        new TtmpBuyBackProTable().NewColumns(dataObj.Tables["tmpProList"].Columns);
                    }
                    // One buffer serves every row, because Rows.Add copies the values into a new
                    // DataRow.
                    object[] values = new object[dataObj.Tables["tmpProList"].Columns.Count];
                    // Every tmpProList column name must appear in this select, because each value
                    // is looked up by name. For example, CancelNums comes out as Nums, CancelMoney
                    // as FactMoney, CancelReason as Memo, and a.Price fills both BuyPrice and
                    // Price.
                    SqlDataReader reader = DBClass.Query("Select a.ProcID,a.GoodsCode,a.GoodsName,a.Model,a.Spec,a.Color,A.Price as BuyPrice,a.UnitName,a.UnitID,case a.procType when 0 then '套件' when 1 then '组件' end as procType,b.CurStoreNums,a.CancelNums as Nums,a.Price,a.Rate,a.CancelMoney as FactMoney,a.CancelReason as Memo from tDetailOfBuyBack a join tGoods b on a.ProcID=b.GoodsID where a.SellBackID=" + BillID.ToString());
                    while (reader.Read())
                    {
                        for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                        {
                            // A column name the reader does not return throws here; the catch
                            // below logs it.
                            values[i] = reader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                        }
                        dataObj.Tables["tmpProList"].Rows.Add(values);
                    }
                    reader.Close();
                    DBClass.CloseConnection();
                }
            }
            catch (Exception exception)
            {
                dataObj = null;
                // The error is only logged, so the caller gets no return value that signals the
                // failure.
                new TEProcess(exception.Message).SaveExceptionInfo();
            }
        }
        /// <summary>
        /// 刷新
        /// </summary>
        public override int Refurbish()
        {
            return 0;
        }
        /// <summary>
        /// 保存退货单从表
        /// </summary>
        /// <param name="SellBackID">退货单ID</param>
        /// <param name="DS">退货单DataSet</param>
        /// <param name="InsertSign">插入标志</param>
        /// <param name="CommObj">Sql语句对象</param>
        /// <param name="CancelDate">日期</param>
        public bool SaveProDetailList(int SellBackID, DataSet DS, bool InsertSign, SqlCommand CommObj, string CancelDate)
        {
            try
            {
                // A null DataSet returns false without deleting any stored rows.
                if (DS != null)
                {
                    // Deleting first and then inserting replaces the bill's whole detail set, so
                    // edited or removed grid rows are not left behind in the database.
                    if (!ClearDetailList(SellBackID, CommObj))
                    {
                        return false;
                    }
                    for (int i = 0; i < (DS.Tables["tmpProList"].Rows.Count - 1); i++)
                    {
                        string ProType;
                        // Cells are read by position in OrderTableCols order: cell 9 is saved as
                        // CancelNums, 11 as CancelMoney and 12 as CancelReason.
                        string IDNum = DS.Tables["tmpProList"].Rows[i][0].ToString();
                        string GoodsName = DS.Tables["tmpProList"].Rows[i][1].ToString();
                        string Model = DS.Tables["tmpProList"].Rows[i][2].ToString();
                        string Spec = DS.Tables["tmpProList"].Rows[i][3].ToString();
                        string Color = DS.Tables["tmpProList"].Rows[i][4].ToString();
                        string UnitName = DS.Tables["tmpProList"].Rows[i][6].ToString();
                        string UnitID = DS.Tables["tmpProList"].Rows[i][5].ToString();
                        string Nums = DS.Tables["tmpProList"].Rows[i][9].ToString();
                        string Price = DS.Tables["tmpProList"].Rows[i][10].ToString();
                        string FactMoney = DS.Tables["tmpProList"].Rows[i][11].ToString();
                        string Memo = DS.Tables["tmpProList"].Rows[i][12].ToString();
                        string GoodsCode = DS.Tables["tmpProList"].Rows[i][14].ToString();
                        string BuyPrice = DS.Tables["tmpProList"].Rows[i][13].ToString();
                        string PutInStatus = "0";
                        // The display text is mapped back to its code: '组件' gives 1, while '套件',
                        // blank or any other text gives 0.
                        if (DS.Tables["tmpProList"].Rows[i][7].ToString().Equals("组件"))
                        {
                            ProType = "1";
                        }
                        else
                        {
                            ProType = "0";
                        }
                        string FieldVal = "SellBackID,ProcID,GoodsCode,GoodsName,Model,Spec,Color,UnitName,UnitID,procType,CancelNums,Price,CancelMoney,CancelReason,Status,CancelDate";
                        // SellBackID, ProType and PutInStatus go into the SQL text as literal
                        // numbers, and every other value is passed as a parameter. Status is
                        // always stored as 0.
                        string DataVal = SellBackID + ",@ProcID,@GoodsCode,@GoodsName,@Model,@Spec,@Color,@UnitName,@UnitID," + ProType + ",@CancelNums,@Price,@CancelMoney,@CancelReason," + PutInStatus + ",@CancelDate";
                        CommObj.CommandText = "Insert into TDetailOfBuyBack (" + FieldVal + ") values(" + DataVal + ")";
                        // The parameters are cleared so that each insert carries only this row's
                        // values.
                        CommObj.Parameters.Clear();
                        CommObj.Parameters.AddWithValue("@ProcID", IDNum);
                        CommObj.Parameters.AddWithValue("@GoodsCode", GoodsCode);
                        CommObj.Parameters.AddWithValue("@GoodsName", GoodsName);
                        CommObj.Parameters.AddWithValue("@Model", Model);
                        CommObj.Parameters.AddWithValue("@Spec", Spec);
                        CommObj.Parameters.AddWithValue("@Color", Color);
                        CommObj.Parameters.AddWithValue("@UnitName", UnitName);
                        CommObj.Parameters.AddWithValue("@UnitID", UnitID);
                        CommObj.Parameters.AddWithValue("@CancelNums", Nums);
                        CommObj.Parameters.AddWithValue("@Price", Price);
                        CommObj.Parameters.AddWithValue("@CancelMoney", FactMoney);
                        CommObj.Parameters.AddWithValue("@CancelReason", Memo);
                        // A null CancelDate is sent as an empty string.
                        CommObj.Parameters.AddWithValue("@CancelDate", CancelDate ?? string.Empty);
                        CommObj.ExecuteNonQuery();
                        CommObj.Parameters.Clear();
                    }
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                // Rows already inserted by this call are not removed here; whether they are kept
                // depends on the caller's handling of CommObj.
                new TEProcess(exception.Message).SaveExceptionInfo();
                return false;
            }
        }

    }
}
