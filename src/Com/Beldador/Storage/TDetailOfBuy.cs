/*
 * Loads and saves purchase bill lines kept in tDetailOfBuy, using a DataSet table named tmpProList
 * as the working copy. GetProDetailInfo returns a blank line for one product, priced per customer.
 * GetProDetailList fills tmpProList with a bill's saved lines joined to the product's current
 * stock. SaveProDetailList works on a command supplied by the caller: it deletes every line of the
 * bill through ClearDetailList, reinserts the rows and refreshes each product's average purchase
 * price, so the caller's transaction decides whether all of it is kept.
 */
namespace Com.Beldador.Storage
{
  using System;
  using System.Data;
  using System.Data.SqlClient;

  public class TDetailOfBuy : TBaseDetail
  {
    public string Color;
    /// <summary>
    /// Passed to storage.fnGetProductPrice in GetProDetailInfo; it stays 0 unless it is set before
    /// that call.
    /// </summary>
    public int CustomerID = 0;
    public float FactMoney;


    public string Model;
    public float Price;
    /// <summary>
    /// Starts at 100, the same Rate value the template query in GetProDetailInfo returns for new
    /// lines.
    /// </summary>
    public float Rate = 100;
    public string Spec;
    public int Status;
    public float SubMoney;
    public long UnitID;
    public string UnitName;

    public TDetailOfBuy()
    {
      this.TableName = "tDetailOfBuy";
      this.IDColumnName = "DetailID";
      this.SortString = "ProcID";
    }

    /// <summary>
    /// Deletes every line whose BillOfBuyID equals the given ID. If the delete throws, it logs the
    /// exception and returns false.
    /// </summary>
    protected bool ClearDetailList(int BillOfSellID, SqlCommand CommObj)
    {
      bool tRValue = true;
      try
      {
        CommObj.CommandText ="delete from tDetailOfBuy where BillOfBuyID="+BillOfSellID;
        CommObj.ExecuteNonQuery();
        return tRValue;
      }
      catch(Exception ex)
      {
        new TEProcess(ex.Message).SaveExceptionInfo();
        return false;
      }
    }

    public DataSet GetClassList(int curNode, int DataType)
    {
      DataSet sn = new DataSet();
      // Returns DataID and DataValue for the enabled tBaseData entries of the given DataType.
      return ZDClass.DBClass.dataSetQuery("select DataID,DataValue from tBaseData where Enabled=1 and DataType="+DataType);
    }

    /// <summary>
    /// Builds one line for the product with Nums, SubMoney and FactMoney set to 0 and Rate set to
    /// 100, aliasing columns to the tmpProList names. Returns the open reader for the caller to
    /// read and close, or null when no product matches or the query throws.
    /// </summary>
    public SqlDataReader GetProDetailInfo(int ProID)
    {
      try
      {
        SqlDataReader reader = ZDClass.DBClass.Query("Select GoodsID as ProcID,GoodsCode,GoodsName,Model,Spec,Color,UnitID,UnitName,case procType when 0 then '套件' when 1 then '组件' end as procType,0 as Nums,storage.fnGetProductPrice(GoodsID,"+CustomerID.ToString()+") as price,100 as Rate,0 as SubMoney,0 as FactMoney,Memo,CurStoreNums,GoodsCode,'' as PutInStatus from tGoods where GoodsID="+ProID);
        if (reader.HasRows)
        {
          return reader;
        }
        else
        {
          return null;
        }
      }
      catch(Exception ex)
      {
        new TEProcess(ex.Message).SaveExceptionInfo();
        return null;
      }
    }

    /// <summary>
    /// Does nothing when BillID is 0 or less. If the DataSet has no tables yet, tmpProList is
    /// created with the TBuytmpProTable columns. Rows are appended, and the table is never cleared
    /// first.
    /// </summary>
    public void GetProDetailList(int BillID, DataSet dataObj)
    {
      try
      {
        if (BillID > 0)
        {
          if (dataObj.Tables.Count <= 0)
          {
            dataObj.Tables.Add("tmpProList");
            new TBuytmpProTable().NewColumns(dataObj.Tables["tmpProList"].Columns);
          }
          object[] obj = new object[dataObj.Tables["tmpProList"].Columns.Count];
          // PutInStatus becomes a red HTML label when PutInBillID is NULL or 0, and a plain label
          // otherwise.
          SqlDataReader reader = ZDClass.DBClass.Query("Select a.GoodsID as ProcID,a.GoodsCode,a.GoodsName,a.Model,a.Spec,a.Color,a.UnitID,a.UnitName,case a.procType when 0 then '套件' when 1 then '组件' end as procType,b.CurStoreNums,a.Nums,a.Price,a.Rate,a.SubMoney,a.FactMoney,a.Memo,case isnull(PutInBillID,0) when 0 then '<font style=''color:red'' >未入库</font>' else '已入库' end PutInStatus from tDetailOfBuy a join tGoods b on a.GoodsID=b.GoodsID where a.BillOfBuyID=" + BillID);
          while (reader.Read())
          {
            // Each value is fetched by the table's column name, so every tmpProList column must
            // appear in the query. A missing column throws; the exception is logged and rows
            // already added stay in place.
            for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
            {
              obj[i] = reader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
            }
            dataObj.Tables["tmpProList"].Rows.Add(obj);
          }
          reader.Close();
          ZDClass.DBClass.CloseConnection();
        }
      }
      catch (Exception ex)
      {
        dataObj = null;
        new TEProcess(ex.Message).SaveExceptionInfo();
      }
    }

    /// <summary>
    /// Loads nothing and always returns 0.
    /// </summary>
    public override int Refurbish()
    {
      return 0;
    }

    /// <summary>
    /// Returns false when the DataSet is null or clearing fails. Otherwise it inserts every
    /// tmpProList row except the last, with Status 0 and SellDate as BuyDate (a null SellDate
    /// becomes DBNull).
    /// </summary>
    public bool SaveProDetailList(int BillID, DataSet DS, bool InsertSign, SqlCommand CommObj, string SellDate)
  {      
        try
      {
          if (DS != null)
          {
              if (!ClearDetailList(BillID, CommObj))
              {
                  return false;
              }
              for (int i = 0; i < DS.Tables["tmpProList"].Rows.Count - 1; i++)
              {
                  string strProcType;
                  string procID = DS.Tables["tmpProList"].Rows[i][0].ToString();
                  string goodsCode = DS.Tables["tmpProList"].Rows[i][1].ToString();
                  string goodsName = DS.Tables["tmpProList"].Rows[i][2].ToString();
                  string model = DS.Tables["tmpProList"].Rows[i][3].ToString();
                  string spec = DS.Tables["tmpProList"].Rows[i][4].ToString();
                  string unitID = DS.Tables["tmpProList"].Rows[i][14].ToString();
                  string color = DS.Tables["tmpProList"].Rows[i][5].ToString();
                  string price = DS.Tables["tmpProList"].Rows[i][8].ToString();
                  string nums = DS.Tables["tmpProList"].Rows[i][9].ToString();
                  string subMoney = DS.Tables["tmpProList"].Rows[i][11].ToString();
                  string rate = DS.Tables["tmpProList"].Rows[i][10].ToString();
                  string factMoney = DS.Tables["tmpProList"].Rows[i][12].ToString();
                  string memo = DS.Tables["tmpProList"].Rows[i][13].ToString();
                  string unitName = DS.Tables["tmpProList"].Rows[i][15].ToString();
                  string buystatus = "0";
                  // Column 6 equal to 组件 is stored as procType 1; any other text, including 套件 or
                  // empty, is stored as 0.
                  if (DS.Tables["tmpProList"].Rows[i][6].ToString().Equals("组件"))
                  {
                      strProcType = "1";
                  }
                  else
                  {
                      strProcType = "0";
                  }
                  string sqlkeys = "BillOfBuyID,GoodsID,GoodsCode,GoodsName,Model,Spec,Color,UnitID,UnitName,procType,Nums,Price,SubMoney,Rate,FactMoney,Memo,Status,BuyDate";
                  string sqlvalues = BillID + ",@procID,@unitName,@goodsCode,@goodsName,@model,@spec,@unitID,@color," + strProcType + ",@price,@nums,@subMoney,@rate,@factMoney,@memo," + buystatus + ",@SellDate";
                  CommObj.CommandText = "Insert into tDetailOfBuy (" + sqlkeys + ") values(" + sqlvalues + ")";
                  CommObj.Parameters.Clear();
                  CommObj.Parameters.AddWithValue("@procID", procID);
                  CommObj.Parameters.AddWithValue("@unitID", unitID);
                  CommObj.Parameters.AddWithValue("@price", price);
                  CommObj.Parameters.AddWithValue("@nums", nums);
                  CommObj.Parameters.AddWithValue("@subMoney", subMoney);
                  CommObj.Parameters.AddWithValue("@rate", rate);
                  CommObj.Parameters.AddWithValue("@factMoney", factMoney);
                  CommObj.Parameters.AddWithValue("@unitName", unitName);
                  CommObj.Parameters.AddWithValue("@goodsCode", goodsCode);
                  CommObj.Parameters.AddWithValue("@goodsName", goodsName);
                  CommObj.Parameters.AddWithValue("@model", model);
                  CommObj.Parameters.AddWithValue("@spec", spec);
                  CommObj.Parameters.AddWithValue("@color", color);
                  CommObj.Parameters.AddWithValue("@memo", memo);
                  CommObj.Parameters.AddWithValue("@SellDate", (object)SellDate ?? DBNull.Value);
                  CommObj.ExecuteNonQuery();
                  // Recomputes the product's price as the quantity-weighted average over lines of
                  // bills whose status is not 0, rounded to 2 places, or 0 when there are no such
                  // lines. For example, 10 at 5 and 30 at 7 give (50+210)/40 = 6.5. The statement
                  // reuses @procID from the insert's parameters.
                  CommObj.CommandText = "update tgoods set price=(select isnull(ROUND(sum(td.nums*td.price)/sum(td.nums),2),0) from tdetailofbuy td,tbillofbuy tb where td.billofbuyid=tb.billofbuyid and tb.status<>0 and td.goodsid=@procID) where goodsid=@procID";
                  CommObj.ExecuteNonQuery();
              }
              return true;
          }
          else
          {
              return false;
          }
      }
      catch (Exception ex)
      {
          new TEProcess(ex.Message).SaveExceptionInfo();
          return false;
      }
  }
  }
}
