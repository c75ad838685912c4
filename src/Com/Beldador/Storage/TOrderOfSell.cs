/*
 * Holds one sales order header and moves it between memory and the TOrder table. Refurbish loads a
 * row by ID through the shared ZDClass.DBClass connection, closing the reader and that connection
 * once the row is read or found missing. SaveOrderOfSell and Delete open their own connection and
 * run all their statements in one transaction on a single SqlCommand. Saving writes the header by
 * insert or update, then a tSellPay row for checked orders with a deposit, then hands the same
 * command to TDetailOfOrder for the detail lines, committing only if every step reports success.
 * GetNewNo, GetSellerID and MultPageList read through the shared connection.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace Com.Beldador.Storage
{
    public class TOrderOfSell : TBaseBill
    {
        /// <summary>
        /// 定货管理操作类(销售订单)
        /// 
        /// 属性：ID,OrderNo
        /// 方法：Refurbish,SaveOrderOfSell,Delete,Check,Cancel
        /// </summary>
        
        public TDetailOfOrder[] objBillOfSell;//单据明细
        private string _OrderType;//订单类型
        private string _FactoryDeputy;//厂方代表
        private int _UnitID;
        private string _UnitName;
      
        /// <summary>
        /// Set by SaveOrderOfSell from its argument and then from the new identity; Refurbish fills
        /// the base ID instead, not this field.
        /// </summary>
        private int _OrderID;//订单编号
        private string _OrderNO;//订单号
        /// <summary>
        /// Read by Refurbish, but on insert the SequenceNum column gets the database function's
        /// value rather than this field, and the update leaves the column as it is.
        /// </summary>
        private int _SequenceNum;//序列号
        private long _CustomerID;//客户编号
        private string _CustomerName;//客户名称
        private long _AreaID;//客户地区
        private long _TransTypeID;//运输方式
        private int _SellerID;//销售人员编号        
        private string _LinkMan;//联系人        
        private string _Tel;//联系电话        
        private string _Mobile;//联系手机        
        private string _Address;//送货地址

        private DateTime _BuyDate;//订购日期
        private DateTime _GiveDate;//交货日期
        /// <summary>
        /// Overwritten by SaveOrderOfSell from the detail DataSet whenever one is passed.
        /// </summary>
        private double _AllMoney;//总金额
        /// <summary>
        /// When this is above 0 and Status is 1, SaveOrderOfSell also writes a tSellPay row for
        /// this amount.
        /// </summary>
        private double _UpfrontMoney;//订金金额
        private string _memo;//备注
        /// <summary>
        /// The value 1 makes SaveOrderOfSell write CheckMan and CheckTime and allows the deposit
        /// payment row; other values skip both.
        /// </summary>
        private int _Status;//状态        
        private string _WriteMan;//填写人        
        private DateTime _WriteTime;//填写时间        
        private string _CheckMan;//检查人        
        private DateTime _CheckTime;//检查时间
     
        /// <summary>
        /// 初始化构造函数
        /// </summary>
        public TOrderOfSell()
        {
            // Only sets the table, key column and sort column held by the base class; no row is
            // loaded, so all fields keep their defaults.
            TableName = "TOrder";
            IDColumnName = "OrderID";
            SortString = "OrderNO";
        }
        /// <summary>
        /// 取得信息构造函数
        /// 使用 订 单 编 号
        /// </summary>
        /// <param name="OrderID"></param>
        public TOrderOfSell(int OrderID)
        {
            // ID must be set before Refurbish runs, since the load reads the row for this ID; if
            // no row matches, Validity ends up false.
            ID = OrderID;
            TableName = "TOrder";
            IDColumnName = "OrderID";
            SortString = "OrderNO";
            this.Refurbish();//取得信息
        }
        /// <summary>
        /// 新增加的字段
        /// </summary>
        public string OrderType
        {
            get { return _OrderType; }
            set { _OrderType = value; }
        }
        public string FactoryDeputy
        {
            get { return _FactoryDeputy; }
            set { _FactoryDeputy = value; }
        }
        public int UnitID
        {
            get { return _UnitID; }
            set { _UnitID = value; }
        }
        public string UnitName
        {
            get { return _UnitName; }
            set { _UnitName = value; }
        }
        public int OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
        }
        public string OrderNO
        {
            get { return _OrderNO; }
            set { _OrderNO = value; }
        }
        public int SequenceNum
        {
            get { return _SequenceNum; }
            set { _SequenceNum = value; }
        }
        public long CustomerID
        {
            get { return _CustomerID; }
            set { _CustomerID = value; }
        }
        public string CustomerName
        {
            get { return _CustomerName; }
            set { _CustomerName = value; }
        }
        public long AreaID
        {
            get { return _AreaID; }
            set { _AreaID = value; }
        }
        public long TransTypeID
        {
            get { return _TransTypeID; }
            set { _TransTypeID = value; }
        }
        public int SellerID
        {
            get { return _SellerID; }
            set { _SellerID = value; }
        }
        public string LinkMan
        {
            get { return _LinkMan; }
            set { _LinkMan = value; }
        }
        public string Tel
        {
            get { return _Tel; }
            set { _Tel = value; }
        }
        public string Mobile
        {
            get { return _Mobile; }
            set { _Mobile = value; }
        }
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }
        public DateTime BuyDate
        {
            get { return _BuyDate; }
            set { _BuyDate = value; }
        }
        public DateTime GiveDate
        {
            get { return _GiveDate; }
            set { _GiveDate = value; }
        }
        public double AllMoney
        {
            get { return _AllMoney; }
            set { _AllMoney = value; }
        }
        public double UpfrontMoney
        {
            get { return _UpfrontMoney; }
            set { _UpfrontMoney = value; }
        }
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }
        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        public string WriteMan
        {
            get { return _WriteMan; }
            set { _WriteMan = value; }
        }
        public DateTime WriteTime
        {
            get { return _WriteTime; }
            set { _WriteTime = value; }
        }
        public string CheckMan
        {
            get { return _CheckMan; }
            set { _CheckMan = value; }
        }
        public DateTime CheckTime
        {
            get { return _CheckTime; }
            set { _CheckTime = value; }
        }
        /// <summary>
        /// 加载
        /// </summary>
        /// <returns></returns>
        public override int Refurbish()
        {
            //取得信息
            try
            {
                // The reader comes from the shared connection, so both the found and not-found
                // branches close the reader and then call CloseConnection.
                SqlDataReader objTable = this.getObjInfo();
                if (objTable.Read())
                {
                    // Numeric columns are parsed from their text, so a NULL value (which gives "")
                    // makes Parse throw and the catch returns 0 with Validity false.
                    ID = int.Parse(objTable["OrderID"].ToString());
                    OrderNO = objTable["OrderNO"].ToString();
                    SequenceNum = int.Parse(objTable["SequenceNum"].ToString());
                    CustomerID = int.Parse(objTable["CustomerID"].ToString());
                    CustomerName = objTable["CustomerName"].ToString();
                    AreaID = int.Parse(objTable["AreaID"].ToString());
                    TransTypeID = int.Parse(objTable["TransTypeID"].ToString());
                    SellerID = int.Parse(objTable["SellerID"].ToString());
                    LinkMan = objTable["LinkMan"].ToString();
                    Tel = objTable["Tel"].ToString();
                    Mobile = objTable["Mobile"].ToString();
                    Address = objTable["Address"].ToString();
                    AllMoney = double.Parse(objTable["AllMoney"].ToString());
                    UpfrontMoney = double.Parse(objTable["UpfrontMoney"].ToString());
                    Status = int.Parse(objTable["Status"].ToString());
                    FactoryDeputy = objTable["FactoryDeputy"].ToString();
                    Memo = objTable["memo"].ToString();
                    WriteMan = objTable["writeMan"].ToString();
                    // A NULL date reads as "", which is mapped to the default DateTime
                    // (DateTime.MinValue) instead of being parsed.
                    if (objTable["BuyDate"].ToString().Equals(""))
                        this.BuyDate = new DateTime();
                    else
                        this.BuyDate = DateTime.Parse(objTable["BuyDate"].ToString());

                    if (objTable["GiveDate"].ToString().Equals(""))
                        this.GiveDate = new DateTime();
                    else
                        this.GiveDate = DateTime.Parse(objTable["GiveDate"].ToString());

                    if (objTable["CheckTime"].ToString().Equals(""))
                        this.CheckTime = new DateTime();
                    else
                        this.CheckTime = DateTime.Parse(objTable["CheckTime"].ToString());

                    if (objTable["WriteTime"].ToString().Equals(""))
                        this.WriteTime = new DateTime();
                    else
                        this.WriteTime = DateTime.Parse(objTable["writeTime"].ToString());
                    this.OrderType = objTable["OrderType"].ToString();

                    this.CheckMan = objTable["CheckMan"].ToString();
                    objTable.Close();
                    ZDClass.DBClass.CloseConnection();

                    // Returning 1 with Validity true is the only success path; callers tell
                    // success from failure by this value.
                    Validity = true;
                    return 1;
                }
                else
                {
                    objTable.Close();
                    ZDClass.DBClass.CloseConnection();
                    Validity = false;
                    return 0;
                }
            }
            catch (Exception e)
            {
                // Any exception is logged through TEProcess and returns 0, the same value as a
                // missing row.
                Validity = false;
                new TEProcess(e.Message).SaveExceptionInfo();
                return 0;
            }
        }
        
        /// <summary>
        /// Builds the number as the GetSheetCode prefix for EmpID and the order bill type, followed
        /// by the database function's result padded on the left with '0' to BILLNONUMSLENGTH; for
        /// example "37" with a length of 4 gives the suffix "0037".
        /// </summary>
        public string GetNewNo(string EmpID)//获取新的订单号
        {
            SqlDataReader objTable;
            string strMaxCode;

            // The select only evaluates the database function; it reads no table row itself.
            objTable = ZDClass.DBClass.Query("select " + TGlobal.GetDBFuncFullName("fnGetNewOrderOfSellNo()"));
            if (objTable.Read())
                strMaxCode = objTable[0].ToString();
            else
                strMaxCode = "";
            // The reader and the shared connection are closed before the number is assembled, so
            // the caller does not need to close anything.
            objTable.Close();
            ZDClass.DBClass.CloseConnection();

            // PadLeft never shortens, so a result longer than BILLNONUMSLENGTH is kept whole, and
            // an empty result becomes all zeros.
            return TGlobal.GetSheetCode(EmpID, TGlobal.C_BillType_Order, true)
                + strMaxCode.PadLeft(TGlobal.BILLNONUMSLENGTH, '0');
        }

        public TDetailOfOrder getItems(long pBillID)//返回单据明细列表
        {
            return new TDetailOfOrder();
        }
        public int Check()//检查单据
        {
            return 0;
        }
        public int Cancel()//取消检查
        {
            return 0;
        }
        /// <summary>
        /// Uses a private connection and transaction, so the detail and header deletes either both
        /// happen or neither does.
        /// </summary>
        public int Delete(int OrderID)//删除
        {
            int iResult;
            SqlConnection myConnection;
            SqlCommand objCommand;

            myConnection = new SqlConnection(ZDClass.DBClass.getConnStr());
            myConnection.Open();
            objCommand = new SqlCommand();
            objCommand.Connection = myConnection;
            objCommand.Transaction = myConnection.BeginTransaction();

            // Returns 0 after a commit even when no row matched OrderID, and -1 after a rollback.
            iResult = 0;
            try
            {
                // Detail rows for the order are removed before the header row, in the same
                // transaction.
                objCommand.CommandText =
                    "delete from tDetailOfOrder where OrderID=" + OrderID.ToString();
                objCommand.ExecuteNonQuery();

                objCommand.CommandText =
                    "delete from tOrder where OrderID=" + OrderID.ToString();
                objCommand.ExecuteNonQuery();

                objCommand.Transaction.Commit();
                return iResult;
            }
            catch (Exception e)
            {
                objCommand.Transaction.Rollback();
                new TEProcess(e.Message).SaveExceptionInfo();
                iResult = -1;
                return iResult;
            }
            finally
            {
                // Runs after both commit and rollback, so the private connection is always closed
                // and disposed.
                objCommand.Dispose();
                myConnection.Close();
                myConnection.Dispose();
            }
        }
        public int PutIn()//进货
        {
            return 0;
        }
        /// <summary>
        /// 取得销售人员编号
        /// </summary>
        /// <returns></returns>
        public SqlDataReader GetSellerID()
        {
            SqlDataReader objTable;
            try
            {
                string strSqlStr;
                strSqlStr = "select empID,empName from tEmployee where Type=1 order by empID asc";
                
                objTable = ZDClass.DBClass.Query(strSqlStr);
                return objTable;
            }
            catch (Exception e)
            {
                new TEProcess(e.Message).SaveExceptionInfo();
                return null;
            }
        }
        /// <summary>
        /// RecordCount and MaxPage are filled by procedurePageQuery through ref, and pages are
        /// keyed on OrderID and ordered newest ID first.
        /// </summary>
        public DataSet MultPageList(string SqlStr, int CurPage, int PageSize, ref int RecordCount, ref int MaxPage)
        {
            DataSet objDataSet = null;
            try
            {
                // An empty query string skips the database call and returns null with RecordCount
                // and MaxPage unchanged; a null string throws here and also ends in null.
                if (!SqlStr.Equals(""))
                {
                    objDataSet = ZDClass.DBClass.procedurePageQuery(SqlStr, "OrderID",
                        "OrderID Desc", CurPage, PageSize, ref RecordCount, ref MaxPage);
                }
                return objDataSet;
            }
            catch (Exception e)
            {
                new TEProcess(e.Message).SaveExceptionInfo();
                return null;
            }
        }
        public override string GetNewNO()
        {
            return "";
        }

        /// <summary>
        /// A null value is stored as an empty string, so these text columns receive "" rather than
        /// NULL.
        /// </summary>
        private static void AddTextParameter(SqlCommand objCommand, string name, string value)
        {
            objCommand.Parameters.AddWithValue(name, value ?? "");
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null becomes "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void AddOrderParameters(SqlCommand objCommand)
        {
            AddTextParameter(objCommand, "@OrderNO", OrderNO);
            AddTextParameter(objCommand, "@CustomerName", CustomerName);
            AddTextParameter(objCommand, "@LinkMan", LinkMan);
            AddTextParameter(objCommand, "@Tel", Tel);
            AddTextParameter(objCommand, "@Mobile", Mobile);
            AddTextParameter(objCommand, "@Address", Address);
            AddTextParameter(objCommand, "@CheckMan", CheckMan);
            AddTextParameter(objCommand, "@FactoryDeputy", FactoryDeputy);
            AddTextParameter(objCommand, "@WriteMan", WriteMan);
            AddTextParameter(objCommand, "@OrderType", OrderType);
            AddTextParameter(objCommand, "@Memo", Memo);
        }

        /// <summary>
        /// 增加与3个数据之间的存储对象生成方法
        /// </summary>
        /// <param name="getOrderID"></param>
        /// <param name="DS"></param>
        /// <returns></returns>
        public bool SaveOrderOfSell(int getOrderID, DataSet DS)
        {
            // An OrderID of 0 selects the insert branch; any other value updates the row with that
            // ID.
            OrderID = getOrderID;

            SqlConnection myConnection;
            SqlCommand objCommand;

            // A private connection and a single command carry the header, payment and detail
            // statements so that one commit or rollback covers them all.
            myConnection = new SqlConnection(ZDClass.DBClass.getConnStr());
            myConnection.Open();
            objCommand = new SqlCommand();
            objCommand.Connection = myConnection;
            objCommand.Transaction = myConnection.BeginTransaction();
            try
            {
                if (DS != null)
                {
                    // AllMoney is taken from column index 11 of the last row of "tmpProList"; for
                    // example a last-row value of "1250.5" gives 1250.5. An empty table makes the
                    // index -1 and throws, which rolls everything back.
                    AllMoney = Double.Parse(
                        DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][11].ToString()
                        );
                }

                bool blnExec;
                bool added;
                string checkColumns;
                string checkValues;
                if (OrderID == 0)
                {
                    // checkColumns and checkValues are inserted at the same position in the column
                    // and value lists so that each value still lines up with its column.
                    if (this._Status == 1)
                    {
                        checkColumns = "CheckMan,CheckTime,";
                        checkValues = "@CheckMan,'" + CheckTime.ToShortDateString() + "',";
                    }
                    else
                    {
                        checkColumns = "";
                        checkValues = "";
                    }
                    StringBuilder strAdd = new StringBuilder();
                    string columns = "OrderNO,SequenceNum,CustomerID,AreaID,TransTypeID,SellerID,CustomerName,LinkMan,Tel,Mobile,Address,"
                        + checkColumns + "BuyDate,GiveDate,AllMoney,UpfrontMoney,FactoryDeputy,Status,WriteTime,WriteMan,OrderType,memo";
                    // The SequenceNum column gets the database function evaluated inside the
                    // insert, while the IDs are concatenated as numbers and the text fields go in
                    // as parameters.
                    strAdd.Append("@OrderNO," +
                       TGlobal.GetDBFuncFullName("fnGetNewOrderOfSellNo()") + "," +
                       CustomerID + "," + AreaID + "," + TransTypeID + "," + SellerID +
                       ",@CustomerName,@LinkMan,@Tel,@Mobile,@Address,"
                       + checkValues
                       );
                    strAdd.Append("'" + BuyDate.ToShortDateString() + "','" + GiveDate.ToShortDateString() + "'," +
                        AllMoney + "," + UpfrontMoney + ",@FactoryDeputy," +
                        Status + ",'" + WriteTime.ToShortDateString() + "',@WriteMan,@OrderType,@Memo");
                    // The batch ends by selecting @@identity (or 0) so ExecuteScalar returns the
                    // new OrderID in the same call.
                    objCommand.CommandText = "Insert into TOrder (" + columns +
                        ") values(" + strAdd.ToString() + ");" +
                        "select isnull(@@identity,0) as newID;";
                    AddOrderParameters(objCommand);
                    // OrderID now holds the new row's ID, and a value of 0 marks the insert as
                    // failed so the details are not saved.
                    OrderID = int.Parse(objCommand.ExecuteScalar().ToString());

                    if (OrderID > 0)
                        blnExec = true;
                    else
                        blnExec = false;
                    // added tells SaveProDetailList whether the order was just created or already
                    // existed.
                    added = true;
                }
                else
                {
                    StringBuilder strAdd = new StringBuilder();
                    // The update leaves OrderNO, SequenceNum and WriteMan untouched.
                    strAdd.Append("CustomerID=" + CustomerID + ",AreaID=" + AreaID + ",TransTypeID=" + TransTypeID +
                        ",SellerID=" + SellerID + ",CustomerName=@CustomerName" +
                            ",LinkMan=@LinkMan,Tel=@Tel,Mobile=@Mobile,Address=@Address,");
                    if (this._Status == 1)
                    {
                        // Here CheckTime is written with its full ToString text, while the insert
                        // branch writes only the short date.
                        strAdd.Append("CheckMan=@CheckMan" + ",CheckTime='" + CheckTime.ToString() + "'," );
                    }
                    strAdd.Append("BuyDate='" + BuyDate.ToShortDateString() + "',GiveDate='" + GiveDate.ToShortDateString() + "',AllMoney=" + AllMoney +
                        ",UpfrontMoney=" + UpfrontMoney + ",FactoryDeputy=@FactoryDeputy,Status=" + Status +
                            ",WriteTime='" + WriteTime.ToShortDateString() + "',OrderType=@OrderType,memo=@Memo");

                    string strWhere = " OrderID=" + OrderID;
                    objCommand.CommandText = "update TOrder set " + strAdd.ToString() +
                        " where " + strWhere;
                    AddOrderParameters(objCommand);
                    // blnExec is set true regardless of how many rows the update matched.
                    objCommand.ExecuteNonQuery();

                    blnExec = true;
                    added = false;//确定订单保存，还是修改订单。保存单据明细用
                }
                // Clears the header's parameters so the payment and detail statements that reuse
                // this command start with none.
                objCommand.Parameters.Clear();
                    
                //add to append a tSellPay
                if (this._Status == 1 && this.UpfrontMoney > 0.0)
                {
                    TSellPay tSell = new TSellPay();
                    StringBuilder strAdd = new StringBuilder();
                    strAdd.Append("Insert into tSellPay (BillOfSellID,PayMan,PayMoney,PayTime,RecvedMan,Memo," +
                       "PayTypeID,Type,WriteMan,WriteTime,CustomerID) values(");
                    strAdd.Append("null,'" + SqlText(CustomerName) + "'," + UpfrontMoney.ToString() + ",'" + CheckTime.ToString() +
                        "','" + SqlText(CheckMan) + "','" + SqlText(Memo) + "',null" +
                        ",0,'" + SqlText(CheckMan) + "','" + CheckTime.ToShortDateString() + "'," + CustomerID);
                    
                    strAdd.Append(")");
                    // The payment result replaces blnExec, so a failed payment insert skips the
                    // details and leads to a rollback.
                    blnExec = tSell.Add(strAdd.ToString(), objCommand);
                }

                // Details are saved only if the earlier steps succeeded, using the new OrderID
                // after an insert and the same command so that they join the transaction.
                if (blnExec)
                    blnExec = new TDetailOfOrder().SaveProDetailList(OrderID, DS, added, objCommand, BuyDate.ToShortDateString());
                // Nothing is committed unless the header, any payment and the details all returned
                // true.
                if (blnExec)
                    objCommand.Transaction.Commit();
                else
                    objCommand.Transaction.Rollback();
                return blnExec;
            }
            catch (Exception e)
            {
                // Any exception, including a bad AllMoney value or a missing table, rolls back the
                // whole save, is logged, and returns false.
                objCommand.Transaction.Rollback();
                new TEProcess(e.Message).SaveExceptionInfo();
                return false;
            }
            finally
            {
                // Runs after commit, rollback or exception, so the private connection is always
                // closed and disposed.
                objCommand.Dispose();
                myConnection.Close();
                myConnection.Dispose();
            }
        }
    }
}
