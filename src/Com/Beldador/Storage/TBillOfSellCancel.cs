/*
 * Records cancellations against sales bill lines in tDetailOfSell, and loads one such line back
 * into properties. SaveCancelInfo opens its own connection and transaction, then runs
 * SaveCancelMoney, SaveCancelDetail and SaveCancelMain in that order on one shared SqlCommand. It
 * commits only when all three report success and rolls back otherwise. The caller's DataSet must
 * hold a tmpProList table: every row but the last is a line to cancel, and column 11 of the last
 * row is read as the total cancel money. With CancelStatus false the request is only staged (line
 * Status 1, bill CancelStatus 1); with true it is confirmed, so quantities and money accumulate,
 * the bill total drops and a tSellPay row is written.
 */
namespace Com.Beldador.Storage
{
  using System;
  using System.Data;
  using System.Data.SqlClient;

  public class TBillOfSellCancel : TBaseObject
  {
    private long _BillOfSellID;
    private DateTime _CancelDate;
    private string _CancelMan;
    private float _CancelMoney;
    private float _CancelNums;
    private string _CancelReason;
    private string _Color;
    private long _DetailID;
    private float _FactMoney;
    private string _GoodsName;
    private int _IsPayCancelMoney;
    private string _Memo;
    private string _Model;
    private float _Nums;
    private float _Price;
    private long _ProcID;
    /// <summary>
    /// Holds a display label that Refurbish maps from the stored code, not the raw code itself.
    /// </summary>
    private string _ProcType;
    private float _Rate;
    private string _Spec;
    private int _Status;
    private float _SubMoney;
    private string _UnitName;

    /// <summary>
    /// Starts with ID 0, so Refurbish returns -1 until a positive ID is set.
    /// </summary>
    public TBillOfSellCancel()
    {
      TableName = "tDetailOfSell";
      IDColumnName = "DetailID";
      SortString = "ProcID";
      ID = 0;
    }

    /// <summary>
    /// Sets ID to the given detail key so that Refurbish can load that tDetailOfSell row.
    /// </summary>
    public TBillOfSellCancel(int DetailID)
    {
      TableName = "tDetailOfSell";
      IDColumnName = "DetailID";
      SortString = "ProcID";
      ID = DetailID;
    }

    /// <summary>
    /// Loads the row whose DetailID equals ID into the properties. Returns 0 when the row exists,
    /// and -1 when ID is not positive, when no row matches, or when any read or parse throws (the
    /// exception is logged through TEProcess).
    /// </summary>
    public override int Refurbish()
    {
      if (ID > 0)
      {
        try
        {
          SqlDataReader reader;
          reader = ZDClass.DBClass.ProcedureQuery("select * from "+TableName+" where DetailID="+ID);
          if (reader.HasRows)
          {
            if (reader.Read())
            {
              // Numeric columns are parsed from their text form, so a NULL numeric column gives an
              // empty string, the parse throws and the method returns -1.
              BillOfSellID = int.Parse(reader["BillOfSellID"].ToString());
              ProcID = int.Parse(reader["ProcID"].ToString());
              DetailID = int.Parse(reader["DetailID"].ToString());
              GoodsName = reader["GoodsName"].ToString();
              Model = reader["Model"].ToString();
              Spec = reader["Spec"].ToString();
              Color = reader["Color"].ToString();
              UnitName = reader["UnitName"].ToString();
              // Codes 0 and 1 map to the two labels; any other code leaves ProcType unchanged.
              if (reader["ProcType"].ToString().Equals("0"))
                ProcType = "套件";
              if (reader["ProcType"].ToString().Equals("1"))
                ProcType = "组件";
              Nums = float.Parse(reader["Nums"].ToString());
              Price = float.Parse(reader["Price"].ToString());
              SubMoney = float.Parse(reader["SubMoney"].ToString());
              Rate = float.Parse(reader["Rate"].ToString());
              FactMoney = float.Parse(reader["FactMoney"].ToString());
              Memo = reader["Memo"].ToString();
              Status = int.Parse(reader["Status"].ToString());
              CancelNums = float.Parse(reader["CancelNums"].ToString());
              // A NULL cancel date becomes DateTime.MinValue instead of making the parse throw.
              if (reader["CancelDate"] == null || reader["CancelDate"] == DBNull.Value)
                CancelDate = new DateTime();
              else
                CancelDate = DateTime.Parse(reader["CancelDate"].ToString());
              CancelReason = reader["CancelReason"].ToString();
              CancelMan = reader["CancelMan"].ToString();
              CancelMoney = float.Parse(reader["CancelMoney"].ToString());
              IsPayCancelMoney = int.Parse(reader["IsPayCancelMoney"].ToString());
            }
            // The reader and connection are closed on both the found and the not-found paths
            // before returning.
            reader.Close();
            ZDClass.DBClass.CloseConnection();
            return 0;
          }
          else
          {
            reader.Close();
            ZDClass.DBClass.CloseConnection();
            return -1;
          }
         }
          catch(Exception ex)
          {
            new TEProcess(ex.Message).SaveExceptionInfo();
            return -1;
          }
      }
      else
        return -1;
    }

    /// <summary>
    /// Updates tmpProList rows on the caller's transactional command. Returns false as soon as one
    /// row asks to cancel more than its remaining quantity, which makes SaveCancelInfo roll back
    /// every earlier update as well.
    /// </summary>
    protected bool SaveCancelDetail(DataSet DS, bool CancelStatus, SqlCommand CommObj)
    {
      try
      {
        int i = 0;
        // Rows.Count - 1 leaves out the final row, which the money steps read as the total.
        while (i < DS.Tables["tmpProList"].Rows.Count - 1)
        {
          string detailID = DS.Tables["tmpProList"].Rows[i][(int)SellCancelTableCols.DetailID].ToString();
          string strSql;
          double cancelNumsValue = double.Parse(DS.Tables["tmpProList"].Rows[i][(int)SellCancelTableCols.CancelNums].ToString());
          string statusStr;
          string cancelDateStr;
          string cancelNums;
          string cancelReason;
          string cancelMan;
          string cancelMoney;
          string selltotolnums;
          // Pending mode writes Status 1 and no date. Confirm mode writes Status 2 and today's
          // short date, which is embedded directly in the SQL text.
          if (!CancelStatus)
          {
            statusStr = "1";
            cancelDateStr = "null";
          }
          else
          {
            statusStr = "2";
            cancelDateStr = DateTime.Now.ToShortDateString();
          }
          cancelNums = DS.Tables["tmpProList"].Rows[i][(int)SellCancelTableCols.CancelNums].ToString();
          cancelReason = DS.Tables["tmpProList"].Rows[i][(int)SellCancelTableCols.CancelReason].ToString();
          cancelMan = DS.Tables["tmpProList"].Rows[i][(int)SellCancelTableCols.CancelMan].ToString();
          cancelMoney = DS.Tables["tmpProList"].Rows[i][(int)SellCancelTableCols.CancelMoney].ToString();

          // The remaining quantity is Nums minus what was already cancelled. For example, Nums 10
          // and CancelNums 3 leave 7, so a request of 8 returns false and a request of 5 goes
          // ahead.
          CommObj.CommandText = "select Nums-CancelNums from tdetailofsell where detailid=@DetailID";
          CommObj.Parameters.Clear();
          CommObj.Parameters.AddWithValue("@DetailID", detailID);
          selltotolnums = CommObj.ExecuteScalar().ToString();
          // A non-numeric quantity makes double.Parse throw; the exception is logged and the
          // method returns false.
          if (double.Parse(cancelNums) == 0)		    //当退货数量为0的时候，不予操作
          {

          }
          else if (double.Parse(selltotolnums) < double.Parse(cancelNums))
            return false;
          else
          {
            // Pending mode overwrites the width and height columns with the requested quantity and
            // money as staged values. Confirm mode adds those staged width and height values onto
            // CancelNums and CancelMoney and resets BackBillID to 0; it does not use the DataSet
            // amounts.
            if (cancelDateStr.Equals("null"))
            {
              strSql = "Update tDetailOfSell SET Status=" + statusStr + ",width=@CancelNums,CancelReason=@CancelReason,CancelMan=@CancelMan,height=@CancelMoney WHERE DetailID=@DetailID";
            }
            else
            {
              strSql = "Update tDetailOfSell SET BackBillID=0, Status=" + statusStr + ",CancelNums=CancelNums+width,CancelDate='" + cancelDateStr + "',CancelReason=@CancelReason,CancelMan=@CancelMan,CancelMoney=CancelMoney+height WHERE DetailID=@DetailID";
            }

            CommObj.CommandText = strSql;
            CommObj.Parameters.Clear();
            CommObj.Parameters.AddWithValue("@CancelReason", cancelReason);
            CommObj.Parameters.AddWithValue("@CancelMan", cancelMan);
            CommObj.Parameters.AddWithValue("@DetailID", detailID);
            // Only the pending statement references @CancelNums and @CancelMoney, so they are
            // bound only in that case.
            if (cancelDateStr.Equals("null"))
            {
              CommObj.Parameters.AddWithValue("@CancelNums", cancelNums);
              CommObj.Parameters.AddWithValue("@CancelMoney", cancelMoney);
            }
            CommObj.ExecuteNonQuery();
          }
          i++;
        }
        return true;
      }
      catch(Exception ex)
      {
        new TEProcess(ex.Message).SaveExceptionInfo();
        return false;
      }
    }

    /// <summary>
    /// The connection is opened and the transaction started outside the try, so a failure there
    /// reaches the caller as an exception rather than a false result.
    /// </summary>
    public bool SaveCancelInfo(int BillID, bool CancelStatus, DataSet DS,string writerMan, string CustomerName,string CustomerID,string PayType)
    {
      bool blnR;
      SqlConnection conn = new SqlConnection(ZDClass.DBClass.getConnStr());
      conn.Open();
      SqlCommand CommObj = new SqlCommand();
      CommObj.Connection = conn;
      CommObj.Transaction = conn.BeginTransaction();
      bool blsTransaction = true;
      try
      {
        if (blsTransaction)
        {
          // Each later step runs only while the flag is still true, so a false from any step skips
          // the rest and leads to a rollback.
          blsTransaction = SaveCancelMoney(BillID,CancelStatus, DS, CommObj,writerMan,CustomerName,CustomerID,PayType);
        }
        if (blsTransaction)
        {
          blsTransaction = SaveCancelDetail(DS, CancelStatus, CommObj);
        }
        if (blsTransaction)
        {
          blsTransaction = SaveCancelMain(BillID, CancelStatus, DS, CommObj);
        }
        // 提交或回滚事务
        if (blsTransaction)
          CommObj.Transaction.Commit();
        else
          CommObj.Transaction.Rollback();
        // This is true only when every step succeeded and the commit completed.
        blnR = blsTransaction;
      }
      catch (Exception ex)
      {
        new TEProcess(ex.Message).SaveExceptionInfo();
        // Each step catches its own exceptions, so this path is reached when Commit or Rollback
        // throws.
        CommObj.Transaction.Rollback();
        blnR = false;
      }
      finally
      {
        // 释放系统资源
        CommObj.Dispose();
        conn.Close();
        conn.Dispose();
      }
      return blnR;
    }

    /// <summary>
    /// Confirm mode subtracts the total cancel money (last tmpProList row, column 11) from the
    /// bill's CountAllMoney, sets CancelStatus 2 and sets IsPayAllMoney to 0; for example, a total
    /// of 500 with 120 cancelled becomes 380. Pending mode only sets CancelStatus 1. Values are
    /// concatenated into the SQL text.
    /// </summary>
    protected bool SaveCancelMain(int BillID, bool CancelStatus, DataSet DS, SqlCommand CommObj)
    {
      try
      {
        double cancelMoney;
        string strSql;
        if (CancelStatus)
        {
          cancelMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][11].ToString());
          strSql = "Update tBillOfSell SET CountAllMoney=CountAllMoney-"+cancelMoney+",CancelStatus=2,IsPayAllMoney=0 where BillOfSellID="+BillID.ToString();
          CommObj.CommandText = strSql;
          CommObj.ExecuteNonQuery();
        }
        else
        {
          strSql = "Update tBillOfSell SET CancelStatus=1 where BillOfSellID="+BillID.ToString();
          CommObj.CommandText = strSql;
          CommObj.ExecuteNonQuery();
        }
        return true;
      }
      catch(Exception ex)
      {
        new TEProcess(ex.Message).SaveExceptionInfo();
        return false;
      }
    }

    /// <summary>
    /// Writes only in confirm mode and only when the total cancel money is positive. It then
    /// inserts a tSellPay row of Type 1 for the bill, with the writer as PayMan and WriteMan, the
    /// customer name as RecvedMan and today's date. In any other case it writes nothing and returns
    /// true.
    /// </summary>
    protected bool SaveCancelMoney(int BillID, bool CancelStatus, DataSet DS, SqlCommand CommObj, string WriteMan, string CustomerName,string CustomerID,string PayType)
    {
      try
      {
        if (CancelStatus)
        {
          double cancelMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][11].ToString());
          if (cancelMoney > 0)
          {
            string strSql = "Insert into tSellPay (BillOfSellID,PayMan,RecvedMan,PayMoney,Type,WriteMan,WriteTime,PayTypeID,CustomerID) values("+BillID.ToString()+",@WriteMan,@CustomerName,"+cancelMoney.ToString()+",1,@WriteMan,'"+System.DateTime.Now.ToShortDateString()+"',@PayType,@CustomerID)";
            CommObj.CommandText = strSql;
            CommObj.Parameters.Clear();
            // A null writer or customer name is bound as DBNull; PayType and CustomerID are bound
            // as given.
            CommObj.Parameters.AddWithValue("@WriteMan", (object)WriteMan ?? DBNull.Value);
            CommObj.Parameters.AddWithValue("@CustomerName", (object)CustomerName ?? DBNull.Value);
            CommObj.Parameters.AddWithValue("@PayType", PayType);
            CommObj.Parameters.AddWithValue("@CustomerID", CustomerID);
            CommObj.ExecuteNonQuery();

            // The insert's parameters are not cleared, so @CustomerID is still bound for this
            // query and for the update below. Clearing them here would break both statements.
            CommObj.CommandText = "select count(*) from tCustomerPay where Customerid=@CustomerID and status=0";
            // When the customer has no tCustomerPay row with status 0, the status 1 row with the
            // highest payid is switched to status 0. If the customer has no status 1 row either,
            // nothing changes.
            if(CommObj.ExecuteScalar().ToString()=="0")
            {
              CommObj.CommandText ="update tCustomerPay set status=0 where payid=(select top 1 payid from tCustomerPay where Customerid=@CustomerID and status=1 order by payid desc)";
              CommObj.ExecuteNonQuery();
            }
          }
        }
        return true;
      }
      catch(Exception ex)
      {
        new TEProcess(ex.Message).SaveExceptionInfo();
        return false;
      }
    }

    public long BillOfSellID
    {
      get { return _BillOfSellID; }
      set { _BillOfSellID = value; }
    }

    public DateTime CancelDate
    {
      get { return _CancelDate; }
      set { _CancelDate = value; }
    }

    public string CancelMan
    {
      get { return _CancelMan; }
      set { _CancelMan = value; }
    }

    public float CancelMoney
    {
      get { return _CancelMoney; }
      set { _CancelMoney = value; }
    }

    public float CancelNums
    {
      get { return _CancelNums; }
      set { _CancelNums = value; }
    }

    public string CancelReason
    {
      get { return _CancelReason; }
      set { _CancelReason = value; }
    }

    public string Color
    {
      get { return _Color; }
      set { _Color = value; }
    }

    public long DetailID
    {
      get { return _DetailID; }
      set { _DetailID = value; }
    }

    public float FactMoney
    {
      get { return _FactMoney; }
      set { _FactMoney = value; }
    }

    public string GoodsName
    {
      get { return _GoodsName; }
      set { _GoodsName = value; }
    }

    public int IsPayCancelMoney
    {
      get { return _IsPayCancelMoney; }
      set { _IsPayCancelMoney = value; }
    }

    public string Memo
    {
      get { return _Memo; }
      set { _Memo = value; }
    }

    public string Model
    {
      get { return _Model; }
      set { _Model = value; }
    }

    public float Nums
    {
      get { return _Nums; }
      set { _Nums = value; }
    }

    public float Price
    {
      get { return _Price; }
      set { _Price = value; }
    }

    public long ProcID
    {
      get { return _ProcID; }
      set { _ProcID = value; }
    }

    public string ProcType
    {
      get { return _ProcType; }
      set { _ProcType = value; }
    }

    public float Rate
    {
      get { return _Rate; }
      set { _Rate = value; }
    }

    public string Spec
    {
      get { return _Spec; }
      set { _Spec = value; }
    }

    public int Status
    {
      get { return _Status; }
      set { _Status = value; }
    }

    public float SubMoney
    {
      get { return _SubMoney; }
      set { _SubMoney = value; }
    }

    public string UnitName
    {
      get { return _UnitName; }
      set { _UnitName = value; }
    }
  }
}
