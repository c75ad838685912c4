/*
 * Loads and saves the goods lines of a sale bill in tDetailOfSell. Product lookups return open
 * SqlDataReaders whose column aliases match the tmpProList column names. GetProDetailList fills a
 * tmpProList table in the caller's DataSet by matching those names, optionally taking stock from
 * one storehouse. SaveProDetailList deletes a bill's lines and re-inserts every table row except
 * the last one, which holds the totals, through a SqlCommand supplied by the caller; one overload
 * also deducts the sold quantities from storehouse and overall stock. Methods that catch errors
 * log them through TEProcess and return false or null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{

    #region 机械产品销售单明细类
    public class TDetailOfSell : TBaseDetail
    {
        public string Color;
        public float FactMoney;
        public string Model;
        public float Price;
        public string Spec;
        public int Status;
        public float SubMoney;
        public long UnitID;
        public string UnitName;

        /// <summary>
        /// Passed to storage.fnGetProductPrice, so the looked-up price depends on the customer.
        /// </summary>
        public int CustomerID = 0;
        public float Rate = (float)100.0;

        public TDetailOfSell()
        {
            TableName = "tDetailOfSell";
            IDColumnName = "DetailID";
            SortString = "ProcID";
        }

        /// <summary>
        /// Deletes every line of the bill through the caller's command, so it runs on whatever
        /// connection and transaction that command carries. If the delete throws, the error is
        /// logged and false is returned.
        /// </summary>
        protected bool ClearDetailList(int BillOfSellID, SqlCommand CommObj)
        {
            bool pmResult = true;
            try
            {
                CommObj.CommandText = "delete from tDetailOfSell where BillOfSellID=" + BillOfSellID;
                CommObj.ExecuteNonQuery();
                return pmResult;
            }
            catch (Exception ErrMsg)
            {
                TEProcess clEProcess = new TEProcess(ErrMsg.Message);
                clEProcess.SaveExceptionInfo();
                clEProcess = null;
                return false;
            }
        }

        /// <summary>
        /// Returns the enabled tBaseData entries of the given DataType as DataID/DataValue pairs.
        /// </summary>
        public DataSet GetClassList(int curNode, int DataType)
        {
            return (DBClass.dataSetQuery("select DataID,DataValue from tBaseData where Enabled=1 and DataType=" + DataType));
        }

        /// <summary>
        /// Returns an open reader on the tGoods row for ProID, with Nums, SubMoney and FactMoney
        /// set to 0, Rate set to 100 and the price computed for CustomerID. The caller must read
        /// it, then close it and the connection. Returns null when the goods id matches nothing or
        /// the query throws.
        /// </summary>
        public SqlDataReader GetProDetailInfo(int ProID)
        {
            try
            {
                SqlDataReader pmDataReader = DBClass.Query("Select GoodsID as ProcID,GoodsCode,GoodsName,Model,Spec,Color,BuyPrice,UnitID,UnitName,case procType when 0 then '套件' when 1 then '组件' end as procType,0 as Nums,storage.fnGetProductPrice(GoodsID," + CustomerID.ToString() + ") as price,100 as Rate,0 as SubMoney,0 as FactMoney,Memo,CurStoreNums,GoodsCode,'' as PutInStatus,0 as height,0 as width,0 as StoreroomID from tGoods where GoodsID=" + ProID.ToString());
                if (pmDataReader.HasRows)
                {
                    return pmDataReader;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ErrMsg)
            {
                TEProcess clEProcess = new TEProcess(ErrMsg.Message);
                clEProcess.SaveExceptionInfo();
                clEProcess = null;
                return null;
            }
        }

        /// <summary>
        /// Same lookup, except CurStoreNums comes from tProductStoreNums for storehouse
        /// Storeroomid. A goods without a stock row in that storehouse yields no rows, so the
        /// reader and connection are closed and null is returned.
        /// </summary>
        public SqlDataReader GetProDetailInfo(int ProID, int Storeroomid)
        {
            try
            {
                SqlDataReader pmDataReader = DBClass.Query("select a.*,tp.CurStoreNums from (Select GoodsID as ProcID,GoodsCode,GoodsName,Model,Spec,Color,BuyPrice,UnitID,UnitName,case procType when 0 then '套件' when 1 then '组件' end as procType,0 as Nums,storage.fnGetProductPrice(GoodsID," + CustomerID.ToString() + ") as price,100 as Rate,0 as SubMoney,0 as FactMoney,Memo,'' as PutInStatus,0 as height,0 as width,0 as StoreroomID from tGoods where goodsid=" + ProID.ToString() + ") a,tProductStoreNums tp where a.ProcID=tp.goodsid and storehouseid=" + Storeroomid);
                if (pmDataReader.HasRows)
                {
                    return pmDataReader;
                }
                else
                {
                    pmDataReader.Close();
                    DBClass.CloseConnection();
                    return null;
                }
            }
            catch (Exception ErrMsg)
            {
                TEProcess clEProcess = new TEProcess(ErrMsg.Message);
                clEProcess.SaveExceptionInfo();
                clEProcess = null;
                return null;
            }
        }

        /// <summary>
        /// Appends the saved lines of sell bill BillID to tmpProList without clearing it first,
        /// creating the table through TtmpProTable.NewColumns if the DataSet has none. A BillID of
        /// zero or less adds nothing.
        /// </summary>
        public void GetProDetailList(int BillID, DataSet dataObj)
        {
            try
            {
                if (BillID > 0)
                {
                    if (dataObj.Tables.Count<=0)
                    {
                        dataObj.Tables.Add("tmpProList");
                        TtmpProTable clProDataTable = new TtmpProTable();
                        clProDataTable.NewColumns(dataObj.Tables["tmpProList"].Columns);
                    }
                    object[] objValues = new object[dataObj.Tables["tmpProList"].Columns.Count];
                    // PutInStatus comes back as text: an HTML font snippet when TakeOutBillID is
                    // null or 0, otherwise a plain label. Height, width and StoreroomID come back
                    // as 0, and stock comes from tGoods.
                    SqlDataReader pmDataReader = DBClass.Query("Select a.ProcID,a.GoodsCode,a.GoodsName,a.Model,a.Spec,a.Color,a.BuyPrice,a.UnitID,a.UnitName,case a.procType when 0 then '套件' when 1 then '组件' end as procType,b.CurStoreNums,a.Nums,a.Price,a.Rate,a.SubMoney,a.FactMoney,a.Memo,case isnull(TakeOutBillID,0) when 0 then '<font style=''color:red'' >未出库</font>' else '已出库' end PutInStatus,0 as height,0 as width, 0 as StoreroomID from tDetailOfSell a join tGoods b on a.ProcID=b.GoodsID where a.BillOfSellID=" + BillID);
                    while (pmDataReader.Read())
                    {
                        for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                        {
                            // Each column is read by name from the reader, so every table column
                            // must appear among the query's aliases or the indexer throws.
                            objValues[i] = pmDataReader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                        }
                        dataObj.Tables["tmpProList"].Rows.Add(objValues);

                    }
                    pmDataReader.Close();
                    DBClass.CloseConnection();

                }
            }
            catch (Exception ErrMsg)
            {
                // This clears only the local parameter; the caller's DataSet keeps any rows added
                // before the failure.
                dataObj = null;
                TEProcess clEProcess = new TEProcess(ErrMsg.Message);
                clEProcess.SaveExceptionInfo();
                clEProcess = null;
            }
        }

        /// <summary>
        /// Works like the overload above, but stock comes from tProductStoreNums for storehouse
        /// storeroomid. Height, width and StoreroomID are read from the saved line, with a null
        /// StoreroomID returned as 0. The inner join leaves out any line whose goods has no stock
        /// row for that storehouse.
        /// </summary>
        public void GetProDetailList(int BillID, DataSet dataObj, string storeroomid)
        {
            try
            {
                if (BillID > 0)
                {
                    if (dataObj.Tables.Count <= 0)
                    {
                        dataObj.Tables.Add("tmpProList");
                        TtmpProTable clProDataTable = new TtmpProTable();
                        clProDataTable.NewColumns(dataObj.Tables["tmpProList"].Columns);
                    }
                    object[] objValues = new object[dataObj.Tables["tmpProList"].Columns.Count];
                    // int.Parse throws on a non-numeric storeroomid before any row is added; the
                    // catch below logs it.
                    SqlDataReader pmDataReader = DBClass.Query("Select a.ProcID,a.GoodsCode,a.GoodsName,a.Model,a.Spec,a.Color,a.BuyPrice,a.UnitID,a.UnitName,case a.procType when 0 then '套件' when 1 then '组件' end as procType,tp.CurStoreNums,a.Nums,a.Price,a.Rate,a.SubMoney,a.FactMoney,a.Memo,case isnull(TakeOutBillID,0) when 0 then '<font style=''color:red'' >未出库</font>' else '已出库' end PutInStatus,a.height,a.width,isnull(a.StoreroomID,0) as StoreroomID from tDetailOfSell a join tGoods b on a.ProcID=b.GoodsID join tproductstorenums tp on tp.goodsid=a.procid where a.BillOfSellID="+ BillID+" and tp.StoreHouseID="+int.Parse(storeroomid));
                    while (pmDataReader.Read())
                    {
                        for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                        {
                            objValues[i] = pmDataReader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                        }
                        dataObj.Tables["tmpProList"].Rows.Add(objValues);

                    }
                    pmDataReader.Close();
                    DBClass.CloseConnection();

                }
            }
            catch (Exception ErrMsg)
            {
                dataObj = null;
                TEProcess clEProcess = new TEProcess(ErrMsg.Message);
                clEProcess.SaveExceptionInfo();
                clEProcess = null;
            }
        }

        public override int Refurbish()
        {
            return 0;
        }

        /// <summary>
        /// Replaces the saved lines of bill BillID with the rows of tmpProList. Status is written
        /// as 0, and a null SellDate is stored as an empty string. Returns false if DS is null, if
        /// clearing fails or if any insert throws.
        /// </summary>
        public bool SaveProDetailList(int BillID, DataSet DS, bool InsertSign, SqlCommand CommObj, string SellDate)
        {
            try
            {
                if (DS != null)
                {
                    // Clearing happens before any insert, so the bill's old lines are gone even
                    // when no row gets saved.
                    if (!ClearDetailList(BillID, CommObj))
                    {
                        return false;
                    }
                    // The loop stops at Rows.Count - 2, so the final row, the sum row, is not
                    // saved. With 4 rows, i runs from 0 to 2; with 0 or 1 rows, nothing is
                    // inserted.
                    for (int i = 0; i <= DS.Tables["tmpProList"].Rows.Count - 2; i++)
                    {
                        string procType;
                        // Columns are read by position: 0 ProcID, 1 GoodsName, 2 Model, 3 Spec, 4
                        // Color, 5 UnitName, 6 procType label, 8 Nums, 9 Price, 10 Rate, 11
                        // SubMoney, 12 FactMoney, 13 Memo, 14 UnitID, 15 GoodsCode and 16 buy
                        // price.
                        string procID = DS.Tables["tmpProList"].Rows[i][0].ToString();
                        // Text values have their single quotes doubled because they are placed
                        // inside quoted SQL literals; numeric values go in as their ToString text
                        // without quotes.
                        string goodscode = DS.Tables["tmpProList"].Rows[i][15].ToString().Replace("'", "''");
                        string goodsname = DS.Tables["tmpProList"].Rows[i][1].ToString().Replace("'", "''");
                        string model = DS.Tables["tmpProList"].Rows[i][2].ToString().Replace("'", "''");
                        string spec = DS.Tables["tmpProList"].Rows[i][3].ToString().Replace("'", "''");
                        string buyprice = DS.Tables["tmpProList"].Rows[i][16].ToString();
                        string color = DS.Tables["tmpProList"].Rows[i][4].ToString().Replace("'", "''");
                        string unitname = DS.Tables["tmpProList"].Rows[i][5].ToString().Replace("'", "''");
                        string unitid = DS.Tables["tmpProList"].Rows[i][14].ToString();
                        string nums = DS.Tables["tmpProList"].Rows[i][8].ToString();
                        string price = DS.Tables["tmpProList"].Rows[i][9].ToString();
                        string subMoney = DS.Tables["tmpProList"].Rows[i][11].ToString();
                        string rate = DS.Tables["tmpProList"].Rows[i][10].ToString();
                        string factMoney = DS.Tables["tmpProList"].Rows[i][12].ToString();
                        string memo = DS.Tables["tmpProList"].Rows[i][13].ToString().Replace("'", "''");
                        string status = "0";
                        // Maps the label back to its code: "组件" becomes 1 and anything else
                        // becomes 0, the inverse of the case expression used when reading.
                        if (DS.Tables["tmpProList"].Rows[i][6].ToString().Equals("组件"))
                        {
                            procType = "1";
                        }
                        else
                        {
                            procType = "0";
                        }

                        String strSQLField, strSQLValue;
                        strSQLField = "BillOfSellID,ProcID,GoodsCode,GoodsName,Model,Spec,Color,UnitID,UnitName,procType,Nums,Price,SubMoney,Rate,FactMoney,Memo,Status,SellDate,BuyPrice";
                        // The values must follow strSQLField field by field; the only quoted ones
                        // are the text fields and SellDate.
                        strSQLValue = BillID + "," + procID + ",'" + goodscode + "','" + goodsname + "','" + model + "','" + spec + "','" + color + "'," + unitid + ",'" + unitname + "'," + procType + "," + nums + "," + price + "," + subMoney + "," + rate + "," + factMoney + ",'" + memo + "'," + status + ",'" + (SellDate ?? "").Replace("'", "''") + "'," + buyprice;

                        CommObj.CommandText = "Insert into tDetailOfSell (" + strSQLField + ") values(" + strSQLValue + ")";
                        CommObj.ExecuteNonQuery();
                    }
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ErrMsg)
            {
                TEProcess clEProcess = new TEProcess(ErrMsg.Message);
                clEProcess.SaveExceptionInfo();
                clEProcess = null;
                return false;
            }
        }

        /// <summary>
        /// Same as the overload above, except each inserted line gets takeoutbillid 1. When
        /// InsertSign is false, the line's quantity is also deducted from storehouse str and from
        /// the goods total; str is parsed only in that case.
        /// </summary>
        public bool SaveProDetailList(int BillID, DataSet DS, bool InsertSign, SqlCommand CommObj, string SellDate,string str)
        {
            try
            {
                if (DS != null)
                {
                    if (!ClearDetailList(BillID, CommObj))
                    {
                        return false;
                    }
                    for (int i = 0; i <= DS.Tables["tmpProList"].Rows.Count - 2; i++)
                    {
                        string procType;
                        string procID = DS.Tables["tmpProList"].Rows[i][0].ToString();
                        string goodscode = DS.Tables["tmpProList"].Rows[i][15].ToString().Replace("'", "''");
                        string goodsname = DS.Tables["tmpProList"].Rows[i][1].ToString().Replace("'", "''");
                        string model = DS.Tables["tmpProList"].Rows[i][2].ToString().Replace("'", "''");
                        string spec = DS.Tables["tmpProList"].Rows[i][3].ToString().Replace("'", "''");
                        string buyprice = DS.Tables["tmpProList"].Rows[i][16].ToString();
                        string color = DS.Tables["tmpProList"].Rows[i][4].ToString().Replace("'", "''");
                        string unitname = DS.Tables["tmpProList"].Rows[i][5].ToString().Replace("'", "''");
                        string unitid = DS.Tables["tmpProList"].Rows[i][14].ToString();
                        string nums = DS.Tables["tmpProList"].Rows[i][8].ToString();
                        string price = DS.Tables["tmpProList"].Rows[i][9].ToString();
                        string subMoney = DS.Tables["tmpProList"].Rows[i][11].ToString();
                        string rate = DS.Tables["tmpProList"].Rows[i][10].ToString();
                        string factMoney = DS.Tables["tmpProList"].Rows[i][12].ToString();
                        string memo = DS.Tables["tmpProList"].Rows[i][13].ToString().Replace("'", "''");
                        string status = "0";
                        if (DS.Tables["tmpProList"].Rows[i][6].ToString().Equals("组件"))
                        {
                            procType = "1";
                        }
                        else
                        {
                            procType = "0";
                        }

                        String strSQLField, strSQLValue;
                        strSQLField = "BillOfSellID,ProcID,GoodsCode,GoodsName,Model,Spec,Color,UnitID,UnitName,procType,Nums,Price,SubMoney,Rate,FactMoney,Memo,Status,SellDate,BuyPrice,takeoutbillid";
                        strSQLValue = BillID + "," + procID + ",'" + goodscode + "','" + goodsname + "','" + model + "','" + spec + "','" + color + "'," + unitid + ",'" + unitname + "'," + procType + "," + nums + "," + price + "," + subMoney + "," + rate + "," + factMoney + ",'" + memo + "'," + status + ",'" + (SellDate ?? "").Replace("'", "''") + "'," + buyprice+","+1;

                        CommObj.CommandText = "Insert into tDetailOfSell (" + strSQLField + ") values(" + strSQLValue + ")";
                        CommObj.ExecuteNonQuery();

                        if (!InsertSign)
                        {
                            int storeHouseID = int.Parse(str);

                            // ExecuteScalar returns null when the goods has no stock row in this
                            // storehouse; ToString then throws, the exception is caught, and the
                            // method returns false.
                            CommObj.CommandText = "select CurStoreNums from tProductStoreNums where goodsid=" + procID +" and StoreHouseID="+storeHouseID;
                            double number =Double.Parse( CommObj.ExecuteScalar().ToString());

                            // Insufficient stock stops the save with false. The current line is
                            // already inserted, and earlier lines are already inserted and
                            // deducted through CommObj; this method does not undo them. Example:
                            // with stock 5 and nums 7 it returns false; with stock 10 and nums 7
                            // the storehouse is left with 3 and the tGoods total drops by 7.
                            if (number < Double.Parse(nums)) return false;

                            // 更新各仓库库存商品储存数量
                            string sql = "update tProductStoreNums set CurStoreNums=CurStoreNums- " + nums + " where goodsid=" + procID +" and StoreHouseID="+storeHouseID;
                            CommObj.CommandText = sql;
                            CommObj.ExecuteNonQuery();

                            // 更新总库存商品储存数量
                            sql = "update tgoods set CurStoreNums=CurStoreNums- " + nums + " where goodsid=" + procID;
                            CommObj.CommandText = sql;
                            CommObj.ExecuteNonQuery();
                        }
                    }
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ErrMsg)
            {
                TEProcess clEProcess = new TEProcess(ErrMsg.Message);
                clEProcess.SaveExceptionInfo();
                clEProcess = null;
                return false;
            }
        }
    }
    #endregion
}
