/*
 * Loads, saves, deletes and lists sales bills stored in tBillOfSell, along with their payment rows
 * in tSellPay and detail rows in tDetailOfSell. Refurbish fills the properties from one row that
 * the base getObjInfo reader returns, then looks up the department and order names. SaveBillOfSell
 * takes those properties plus the totals row of a tmpProList table and writes the bill, and
 * optionally a payment row, in one SqlTransaction. It then hands the detail rows to TDetailOfSell
 * on the same command. BillOfSellID decides insert versus update, and Status 1 adds the check
 * fields and the order-processed step.
 */
using System;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using Com.Beldador.Storage;

namespace Com.Beldador.Storage
{
    public class TBillOfSell : TBaseBill
    {

        private string _Address;
        private double _AllMoney;
        private long _AreaID;
        private string _BillNO;
        private int _BillOfSellID;
        private int _CancelStatus;
        private string _CompID;
        private double _CountAllMoney;
        private long _CustomerID;
        private string _CustomerName;
        private int _DeptID;
        private string _DeptName;
        private double _Discount;
        private double _FactAllMoney;
        /// <summary>
        /// Refurbish fills both this and _GatheringTypeID from the same GatheringTypeID column, but
        /// only _GatheringTypeID is written back by SaveBillOfSell.
        /// </summary>
        private int _GatheringType;
        private long _GatheringTypeID;
        private double _GetCash;
        private int _InvoiceType;
        private int _IsPayAllMoney;
        private string _LinkMan;
        private string _Memo;
        private string _Mobile;
        private double _NoPayMoney;
        private long _OrderID;
        private string _OrderNo;
        private double _PayMoney;
        private string _Payouter;
        private string _QualityMan;
        private DateTime _SellDate;
        private int _SellerID;
        private DateTime _SendDate;
        private string _SendGoodsMan;
        private int _SequenceNum;
        private int _Status;
        private string _StoreMan;
        private string _Tel;
        private long _TransTypeID;
        private double _UpfrontMoney;
        public string StoreroomID; //仓库ID
        public TDetailOfSell[] objBillOfSell;
        private ZDClass.Database db 	= new ZDClass.Database();

        /// <summary>
        /// _BillOfSellID starts at 0, so a bill built with this constructor takes the insert path
        /// in SaveBillOfSell.
        /// </summary>
        public TBillOfSell()
        {
            TableName			= "tBillOfSell";
            IDColumnName		= "BillOfSellID";
            SortString			= "BillNO";
        }

        public TBillOfSell(int BillOfSellID)
        {
            // ID and the three table settings are assigned before Refurbish so the row is read
            // only after they are in place.
            this.ID = BillOfSellID;
            TableName = "tBillOfSell";
            IDColumnName = "BillOfSellID";
            SortString = "BillNO";
            Refurbish();
        }
        //取消
        public int Cancel()
        {
            return 0;
        }
        //审核
        public int Check()
        {
            return 0;
        }
        /// <summary>
        /// 删除销售单
        /// </summary>
        /// <param name="BillOfSellID">ID</param>
        /// <returns></returns>
        public int Delete(int BillOfSellID)
        {
            SqlConnection SqlCon = new SqlConnection(ZDClass.DBClass.getConnStr());
            SqlCon.Open();
            SqlCommand SqlCom = new SqlCommand();
            SqlCom.Connection = SqlCon;
            // All three deletes share this transaction, so a failure in any one leaves all three
            // tables unchanged.
            SqlCom.Transaction = SqlCon.BeginTransaction();

            int iRes = 0;

            try
            {
                //删除付款记录
                SqlCom.CommandText = "delete from tSellPay where BillOfSellID=" + BillOfSellID.ToString();
                SqlCom.ExecuteNonQuery();

                //删除商品明细
                SqlCom.CommandText = "delete from tDetailOfSell where BillOfSellID=" + BillOfSellID.ToString();
                SqlCom.ExecuteNonQuery();

                SqlCom.CommandText = "delete from tBillOfSell where BillOfSellID=" + BillOfSellID.ToString();
                SqlCom.ExecuteNonQuery();

                SqlCom.Transaction.Commit();
                return iRes;
            }
            catch (Exception ee)
            {
                // Undoes whichever deletes had already run, then passes the message to
                // TEProcess.SaveExceptionInfo.
                SqlCom.Transaction.Rollback();
                TEProcess TEPro = new TEProcess(ee.Message);
                TEPro.SaveExceptionInfo();

                iRes = -1;
                return iRes;

            }
            finally
            {
                // Runs on both the success and failure paths, after the return value has been
                // chosen.
                SqlCom.Dispose();
                SqlCon.Close();
                SqlCon.Dispose();
            }

        }

        // Modify on 2005.9.19

        public DataSet DetailMultPageList(string SqlStr, int CurPage, int PageSize, ref int RecordCount, ref int MaxPage)
        {
            DataSet MyData = null;
            try
            {
                // A null SqlStr throws here, and the catch turns that into a null result.
                if (!SqlStr.Equals(""))
                {
                    MyData = ZDClass.DBClass.procedurePageQuery(SqlStr, "DetailID", "FactMoney Desc",
                        CurPage, PageSize, out RecordCount, out MaxPage);
                }
                return MyData;
            }
            catch (Exception ee)
            {

                TEProcess TEPro = new TEProcess(ee.Message);
                TEPro.SaveExceptionInfo();
                return null;
            }
        }

        /// <summary>
        /// 取来的商品是从哪些进货单来的
        /// </summary>
        /// <returns></returns>
        public SqlDataReader getBillNoOfPutIn()
        {
            try
            {
                // The reader is returned open. Callers close it and then call
                // DBClass.CloseConnection, as GetDeptName does.
                return ZDClass.DBClass.Query("select distinct Sub.BillOfPutinID,Sub.BillNO,Sub.GoodsType from tDetailOfSell Main join tBillOfPutIn Sub on Main.BackBillID=Sub.BillOfPutinID where Main.BillOfSellID=" + _BillOfSellID.ToString());
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same as getBillNoOfPutIn, but follows TakeOutBillID into tBillOfTakeout. Errors yield
        /// null.
        /// </summary>
        public SqlDataReader getBillNoOfTakeOut()
        {
            try
            {
                return ZDClass.DBClass.Query("select distinct Sub.BillOfTakeoutID,Sub.BillNO,Sub.GoodsType from tDetailOfSell Main join tBillOfTakeout Sub on Main.TakeOutBillID=Sub.BillOfTakeoutID where Main.BillOfSellID=" + _BillOfSellID.ToString());
            }
            catch
            {
                return null;
            }
        }




        /// <summary>
        /// Returns the department name for DeptID, or an empty string when no row matches or the
        /// query fails.
        /// </summary>
        public string GetDeptName(int DeptID)
        {
            string DeptNameS = "";
            try
            {
                SqlDataReader dr
                    = ZDClass.DBClass.Query("select DeptName from tDepartment where DeptID=" + DeptID);
                if (dr.HasRows)
                {
                    if (dr.Read())
                    {
                        DeptNameS = dr[0].ToString();
                    }
                    else
                    {
                        DeptNameS = "";
                    }
                }
                dr.Close();
                // Closes the shared DBClass connection that Query opened, so later DBClass calls
                // start clean.
                ZDClass.DBClass.CloseConnection();
                return DeptNameS;
            }
            catch (Exception ee)
            {
                TEProcess TEP = new TEProcess(ee.Message);
                TEP.SaveExceptionInfo();
                return "";
            }
        }


        /// <summary>
        /// 根据销售单ID得到其下面的商品明细
        /// </summary>
        /// <param name="pBillID"></param>
        /// <returns></returns>
        public TDetailOfSell getItems(long pBillID)
        {
            return new TDetailOfSell();
        }

        /// <summary>
        /// Builds a bill number from the sheet code for EmpID plus the database counter,
        /// zero-padded. For example, a counter of "37" with a length of 5 gives the prefix followed
        /// by "00037". PadLeft never truncates, so a longer counter stays whole. Exceptions are not
        /// caught here.
        /// </summary>
        public string GetNewNo(string EmpID)
        {
            string NewNo;
            SqlDataReader dr = ZDClass.DBClass.Query("select " + TGlobal.GetDBFuncFullName("fnGetNewBillOfSellNo()"));
            if (dr.Read())
            {
                NewNo = dr[0].ToString();
            }
            else
            {
                // With no row the numeric part becomes all zeros, BILLNONUMSLENGTH of them.
                NewNo = "";
            }
            dr.Close();
            ZDClass.DBClass.CloseConnection();
            return TGlobal.GetSheetCode(EmpID, TGlobal.C_BillType_Sell, true)
                + NewNo.PadLeft(TGlobal.BILLNONUMSLENGTH, '0');
        }

        /// <summary>
        /// 获取一个新的单据号
        /// </summary>
        /// <returns></returns>
        public override string GetNewNO()
        {
            return "";
        }

        /// <summary>
        /// Looks up orderNO in tOrder. Refurbish calls it with 0 when the bill has no order, which
        /// normally finds no row and yields an empty string.
        /// </summary>
        public string GetOrderNo(long OrderID)
        {
            string OrderNoS = "";
            try
            {
                SqlDataReader dr
                    = ZDClass.DBClass.Query("select orderNO from tOrder where orderID=" + OrderID.ToString());
                if (dr.HasRows)
                {
                    if (dr.Read())
                    {
                        OrderNoS = dr[0].ToString();
                    }
                    else
                    {
                        OrderNoS = "";
                    }
                }
                dr.Close();
                ZDClass.DBClass.CloseConnection();
                return OrderNoS;
            }
            catch (Exception ee)
            {
                TEProcess TEP = new TEProcess(ee.Message);
                TEP.SaveExceptionInfo();
                return "";
            }
        }

        /// <summary>
        /// Only Type 1 to 4 rows are returned, so the Type 0 rows that SaveBillOfSell inserts on
        /// check are not included.
        /// </summary>
        public DataSet getPayList(int CustID, int EsID)
        {
            return ZDClass.DBClass.dataSetQuery("select Type,PayMoney,PayTime,Memo from tSellPay where Type in (1,2,3,4) and CustomerID=" + CustID + " and EsID=" + EsID);
        }

        /// <summary>
        /// Returns an open reader over all employees with Type 1, ordered by empID, or null on
        /// error. The caller closes it.
        /// </summary>
        public SqlDataReader GetSellerID()
        {
            try
            {
                string SqlBill = "select empID,empName from tEmployee where Type=1 order by empID asc";
                return ZDClass.DBClass.Query(SqlBill);
            }
            catch (Exception ee)
            {
                TEProcess TEP = new TEProcess(ee.Message);
                TEP.SaveExceptionInfo();
                return null;
            }
        }

        // Modify on 2005.9.19
        /// <summary>
        ///  多页SQL查询,使用存储过程方式分页
        /// </summary>
        /// <param name="SqlStr">SQL查询语句</param>
        /// <param name="CurPage">当前页码</param>
        /// <param name="PageSize">页大小</param>
        /// <param name="RecordCount">记录数(out)</param>
        /// <param name="MaxPage">总页数(out)</param>
        /// <returns></returns>
        public DataSet MultPageList(string SqlStr, int CurPage, int PageSize, ref int RecordCount, ref int MaxPage)
        {
            DataSet MyData = null;
            try
            {
                if (!SqlStr.Equals(""))
                {
                    MyData = ZDClass.DBClass.procedurePageQuery(SqlStr, "BillOfSellID", "BillOfSellID Desc",
                        CurPage, PageSize, out RecordCount, out MaxPage);
                }
                return MyData;
            }
            catch (Exception ee)
            {

                TEProcess TEPro = new TEProcess(ee.Message);
                TEPro.SaveExceptionInfo();
                return null;
            }
        }

        //入库
        public int PutIn()
        {
            return 0;
        }




        /// <summary>
        /// 刷新销售单属性
        /// </summary>
        /// <returns></returns>
        public override int Refurbish()
        {
            SqlDataReader dr = this.getObjInfo();
            try
            {
                if (dr.Read())
                {
                    // The customer record is loaded first only to copy its LinkMan. A non-numeric
                    // CustomerID sends control to the catch.
                    TCustomer tcus = new TCustomer(int.Parse(dr["CustomerID"].ToString()));

                    this.LinkMan = tcus.LinkMan;

                    this.BillOfSellID = int.Parse(dr["BillOfSellID"].ToString());
                    this.BillNO = dr["BillNO"].ToString();
                    this.SequenceNum = int.Parse(dr["SequenceNum"].ToString());
                    this.CustomerID = int.Parse(dr["CustomerID"].ToString());
                    this.CustomerName = dr["CustomerName"].ToString();
                    this.Tel = dr["Tel"].ToString();
                    this.Address = dr["Address"].ToString();
                    this.AreaID = int.Parse(dr["AreaID"].ToString());
                    this.GatheringType = int.Parse(dr["GatheringTypeID"].ToString());
                    this.GatheringTypeID = this.GatheringType;
                    this.DeptID = int.Parse(dr["DeptID"].ToString());
                    this.SellerID = int.Parse(dr["SellerID"].ToString());
                    this.WriteMan = dr["WriteMan"].ToString();
                    this.CancelStatus = int.Parse(dr["CancelStatus"].ToString());
                    // A NULL column's ToString() is empty, so NULL dates become DateTime's default
                    // value instead of making DateTime.Parse throw. CheckDate, SellDate and
                    // SendDate are handled the same way.
                    if (dr["MakeBillDate"].ToString().Equals(""))
                    {
                        this.WriteTime = new DateTime();
                    }
                    else
                    {
                        this.WriteTime = DateTime.Parse(dr["MakeBillDate"].ToString());
                    }
                    this.CheckMan = dr["CheckMan"].ToString();
                    if (dr["CheckDate"].ToString().Equals(""))
                    {
                        this.CheckTime = new DateTime();
                    }
                    else
                    {
                        this.CheckTime = DateTime.Parse(dr["CheckDate"].ToString());
                    }
                    if (dr["SellDate"].ToString() == "")
                    {
                        this.SellDate = new DateTime();
                    }
                    else
                    {
                        this.SellDate = DateTime.Parse(dr["SellDate"].ToString());
                    }
                    this.Payouter = dr["Payouter"].ToString();
                    this.StoreMan = dr["StoreMan"].ToString();
                    this.SendGoodsMan = dr["SendGoodsMan"].ToString();
                    if (dr["SendDate"].ToString() == "")
                    {
                        this.SendDate = new DateTime();
                    }
                    else
                    {
                        this.SendDate = DateTime.Parse(dr["SendDate"].ToString());
                    }
                    this.QualityMan = dr["QualityMan"].ToString();
                    // Numeric columns have no empty check, so a NULL here makes Parse throw and
                    // the whole load returns 0.
                    this.InvoiceType = int.Parse(dr["InvoiceType"].ToString());
                    this.GetCash = double.Parse(dr["GetCash"].ToString());
                    this.UpfrontMoney = double.Parse(dr["UpfrontMoney"].ToString());
                    this.Discount = double.Parse(dr["Discount"].ToString());
                    this.AllMoney = double.Parse(dr["AllMoney"].ToString());
                    this.FactAllMoney = double.Parse(dr["FactAllMoney"].ToString());
                    this.CountAllMoney = double.Parse(dr["CountAllMoney"].ToString());
                    this.Memo = dr["memo"].ToString();
                    this.Status = int.Parse(dr["Status"].ToString());
                    this.PayMoney = double.Parse(dr["PayMoney"].ToString());
                    this.NoPayMoney = double.Parse(dr["NoPayMoney"].ToString());
                    this.IsPayAllMoney = int.Parse(dr["IsPayAllMoney"].ToString());
                    this.TransTypeID = int.Parse(dr["TransTypeID"].ToString());
                    this.DeptID = int.Parse(dr["DeptID"].ToString());
                    // A NULL OrderID becomes 0. SaveBillOfSell treats 0 as no order and writes SQL
                    // null on insert.
                    if (dr["OrderID"].ToString().Equals(""))
                    {
                        this.OrderID = 0;
                    }
                    else
                    {
                        this.OrderID = int.Parse(dr["OrderID"].ToString());
                    }
                    // The reader and DBClass connection are closed before the two lookups below,
                    // which run their own DBClass queries and close the connection themselves.
                    dr.Close();
                    ZDClass.DBClass.CloseConnection();
                    this.DeptName = GetDeptName(this.DeptID);
                    this.OrderNo = GetOrderNo(this.OrderID);
                    this.Validity = true;
                    return 1;
                }
                else
                {
                    dr.Close();
                    ZDClass.DBClass.CloseConnection();
                    this.Validity = false;
                    return 0;
                }
            }
            catch (Exception ee)
            {
                // Reader and connection are still closed on failure, before the exception message
                // is passed on.
                this.Validity = false;
                dr.Close();
                ZDClass.DBClass.CloseConnection();
                TEProcess TEP = new TEProcess(ee.Message);
                TEP.SaveExceptionInfo();
                return 0;
            }
        }

        /// <summary>
        /// Saves this bill in one transaction, in this order: totals from DS, the bill insert or
        /// update, the order check, the payment row on check, then the detail rows. Returns true
        /// only if every step succeeds and the commit runs. Otherwise everything run on SqlCom is
        /// rolled back.
        /// </summary>
        public bool SaveBillOfSell(int BillID, DataSet DS)
        {
            //保存销售单
            SqlConnection SqlCon = new SqlConnection(ZDClass.DBClass.getConnStr());
            SqlCon.Open();
            SqlCommand SqlCom = new SqlCommand();
            SqlCom.Connection = SqlCon;
            SqlCom.Transaction = SqlCon.BeginTransaction();

            try
            {
                if (DS != null)
                {
                    // The last row of tmpProList carries the totals. For example, 5, 100 and 95 in
                    // columns 10, 11 and 12 give Discount 5, AllMoney 100, and 95 for both
                    // FactAllMoney and CountAllMoney. An empty table makes the index -1, which
                    // throws and rolls back.
                    this.Discount = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][10].ToString());
                    this.AllMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][11].ToString());
                    this.FactAllMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][12].ToString());
                    this.CountAllMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][12].ToString());
                }
                bool ExecteRes;
                bool isNewBill = false;   //isNewBill是判断是否新建还是修改，true为新建，false为修改
                //设定新增字符串/更新字符串with a boolean...
                string TableFieldStr, TableFieldValueStr;
                StringBuilder FieldNameList;

                string WhereStr;
                StringBuilder MyFieldList;

                // A zero ID means the bill is not yet stored, so it is inserted. Any other ID
                // updates that row.
                if (this.BillOfSellID == 0)
                {
                    // For a checked bill, the extra column names and their values are added
                    // together so both lists stay the same length and order.
                    if (this._Status == 1)
                    {
                        TableFieldStr = "CheckMan,CheckDate,";
                        TableFieldValueStr = "'" + SqlText(this.CheckMan) + "','" + this.CheckTime.ToShortDateString() + "',";
                        //销售审核时如果有此定单且该定单已处理则返回
                        if (this.OrderID > 0)
                        {

                            // Reads Processed from the tbilloftakeout row whose BillOfTakeoutID
                            // equals OrderID, through DBClass rather than SqlCom. A nonzero value
                            // aborts before anything is inserted.
                            if (int.Parse(ZDClass.DBClass.QueryScalar("select Processed from  tbilloftakeout where BillOfTakeoutID=" + this.OrderID)) != 0)
                            {
                                SqlCom.Transaction.Rollback();
                                return false;
                            }
                            // Runs on SqlCom, so the order update belongs to the transaction and
                            // is undone by any later rollback.
                            this.SetOrderProcessed(SqlCom, this.OrderID);
                        }
                    }
                    else
                    {
                        TableFieldStr = "";
                        TableFieldValueStr = "";
                    }

                    FieldNameList = new StringBuilder();
                    // The column order here must match the value order built below. The optional
                    // CheckMan and CheckDate pair sits between MakeBillDate and Payouter in both
                    // lists.
                    FieldNameList.Append("BillNO,SequenceNum,CompID,CustomerID,AreaID,SellDate,CustomerName,Tel,Address,GatheringTypeID,TransTypeID,SellerID,DeptID,OrderID,WriteMan,MakeBillDate," + TableFieldStr + "Payouter,StoreMan,SendGoodsMan,QualityMan,InvoiceType,GetCash,PayMoney,UpfrontMoney,Discount,AllMoney,FactAllMoney,CountAllMoney,Memo,Status");

                    FieldNameList.Append(") values(");
                    // SequenceNum receives the database function call itself, evaluated by the
                    // server during the insert. CompID goes in as the @CompID parameter, not as
                    // text.
                    FieldNameList.Append("'" + SqlText(this.BillNO) + "'," + TGlobal.GetDBFuncFullName("fnGetNewBillOfSellNo()") + ",@CompID," + this.CustomerID + "," + this.AreaID + ",'" + this.SellDate.ToShortDateString() + "','" + SqlText(this.CustomerName) + "','" + SqlText(this.Tel) + "','" + SqlText(this.Address) + "'," + this.GatheringTypeID + "," + this.TransTypeID + "," + this.SellerID + ",");
                    //未设子单位时,DeptID为0
                    if (this.DeptID == 0)
                    {
                        FieldNameList.Append("0,");
                    }
                    else
                    {
                        FieldNameList.Append(this.DeptID + ",");
                    }
                    //是否是根据定单生成的销售单
                    if (this.OrderID == 0)
                    {
                        // With no order, OrderID is stored as SQL null rather than 0.
                        FieldNameList.Append("null,");
                    }
                    else
                    {
                        FieldNameList.Append(this.OrderID + ",");
                    }

                    FieldNameList.Append("'" + SqlText(this.WriteMan) + "','" + this.WriteTime.ToShortDateString() + "'," + TableFieldValueStr + "'" + SqlText(this.Payouter) + "','" + SqlText(this.StoreMan) + "','" + SqlText(this.SendGoodsMan) + "','" + SqlText(this.QualityMan) + "'," + this.InvoiceType + "," + this.GetCash + "," + this.PayMoney + "," + this.UpfrontMoney + "," + this.Discount + "," + this.AllMoney + "," + this.FactAllMoney + "," + this.CountAllMoney + ",'" + SqlText(this.Memo) + "'," + this.Status);

                    FieldNameList.Append(")");

                    //存储操作
                    SqlCom.CommandText = "Insert into tBillOfSell (" + FieldNameList + ";select isnull(@@identity,0) as newID;";
                    SqlCom.Parameters.AddWithValue("@CompID", this.CompID);

                    // The new ID is kept on the instance because the payment and detail steps
                    // below key their rows on it.
                    this.BillOfSellID = int.Parse(SqlCom.ExecuteScalar().ToString());
                    // Clears @CompID so later commands reusing SqlCom do not carry a stray
                    // parameter.
                    SqlCom.Parameters.Clear();

                    //Modify 2005-9-29
                    //设置保存结果
                    if (BillOfSellID > 0)
                        ExecteRes = true;
                    else
                        ExecteRes = false;
                    isNewBill = true;
                }
                else
                {
                    // The update path never writes BillNO, SequenceNum, CompID, WriteMan,
                    // MakeBillDate or PayMoney, so those keep their stored values.
                    MyFieldList = new StringBuilder();
                    MyFieldList.Append("CustomerID=" + this.CustomerID + ",AreaID=" + this.AreaID + ",SellDate='" + this.SellDate + "',CustomerName='" + SqlText(this.CustomerName) + "',Tel='" + SqlText(this.Tel) + "',Address='" + SqlText(this.Address) + "',GatheringTypeID=" + this.GatheringTypeID + ",TransTypeID=" + this.TransTypeID + ",DeptID=" + this.DeptID + ",SellerID=" + this.SellerID + ",");

                    // An OrderID of 0 leaves the stored OrderID as it is rather than clearing it.
                    if (this.OrderID != 0)
                    {
                        MyFieldList.Append("OrderID=" + this.OrderID + ",");
                    }

                    if (Status == 1)
                    {
                        MyFieldList.Append("CheckMan='" + SqlText(this.CheckMan) + "',CheckDate='" + this.CheckTime.ToString() + "',");
                        //销售审核时如果有此定单且该定单已处理则返回
                        if (this.OrderID > 0)
                        {
                            //调用此方法时已检测
                            string judge = ZDClass.DBClass.QueryScalar("if((select count(*) from tbilloftakeout where BillOfTakeoutID=" + this.OrderID + ")=0) select 0 else select Processed from  tbilloftakeout where BillOfTakeoutID=" + this.OrderID);

                            // Compared as text, so any result other than exactly "0" rolls back
                            // and returns false.
                            if (judge == "0")
                            {
                                this.SetOrderProcessed(SqlCom, this.OrderID);
                            }
                            else
                            {
                                SqlCom.Transaction.Rollback();
                                return false;
                            }
                        }
                    }
                    MyFieldList.Append("Payouter='" + SqlText(this.Payouter) + "',StoreMan='" + SqlText(this.StoreMan) + "',SendGoodsMan='" + SqlText(this.SendGoodsMan) + "',QualityMan='" + SqlText(this.QualityMan) + "',InvoiceType=" + this.InvoiceType + ",GetCash=" + this.GetCash + ",UpfrontMoney=" + this.UpfrontMoney + ",Discount=" + this.Discount + ",AllMoney=" + this.AllMoney + ",FactAllMoney=" + this.FactAllMoney + ",CountAllMoney=" + this.CountAllMoney + ",Memo='" + SqlText(this.Memo) + "',Status=" + this.Status);

                    //所有属性更新
                    WhereStr = " BillOfSellID=" + this.BillOfSellID;
                    SqlCom.CommandText = "update tBillOfSell set " + MyFieldList.ToString() + " where " + WhereStr;
                    SqlCom.ExecuteNonQuery();
                    ExecteRes = true;
                    isNewBill = false;
                }

                //保存付款记录(销售应收帐,如果是审核需要增加付款记录)
                if (this._Status == 1 && ExecteRes)
                {
                    // The customer total is updated with CountAllMoney. This call is not given
                    // SqlCom.
                    new TCustomer().CustomerAllPay((int)this.CustomerID, this.CountAllMoney);
                    TSellPay TBP = new TSellPay();

                    if (ExecteRes)
                    {
                        // ClearList runs with this bill's ID on SqlCom before the new row is
                        // added. A false result skips the insert and ends in rollback.
                        ExecteRes = TBP.ClearList(this.BillOfSellID, SqlCom);
                    }

                    if (ExecteRes)
                    {
                        StringBuilder MyPayForGoodsData = new StringBuilder();
                        MyPayForGoodsData.Append("Insert into tSellPay (BillOfSellID,PayMan,PayMoney,PayTime,RecvedMan,Memo,PayTypeID,Type,WriteMan,WriteTime,CustomerID) values(");
                        // Writes a Type 0 payment: the amount is GetCash, the time is CheckTime,
                        // and CheckMan is used as both receiver and writer.
                        MyPayForGoodsData.Append(this.BillOfSellID.ToString() + ",'" + SqlText(this.CustomerName) + "'," + this.GetCash.ToString() + ",'" + this.CheckTime.ToString() + "','" + SqlText(this.CheckMan) + "',\'" + SqlText(this.Memo) + "\'," + this.GatheringTypeID.ToString() + ",0,'" + SqlText(this.CheckMan) + "'" + ",'" + this.CheckTime.ToShortDateString() + "'," + this.CustomerID);
                        MyPayForGoodsData.Append(")");

                        ExecteRes = TBP.Add(MyPayForGoodsData.ToString(), SqlCom);
                    }
                }

                //保存商品信息明细
                if (ExecteRes)
                {
                    // Detail rows are saved last, on the same SqlCom, with the sell date as a
                    // short date string, and with isNewBill telling them whether the bill was just
                    // inserted.
                    TDetailOfSell MyTDOIS = new TDetailOfSell();
                    ExecteRes = MyTDOIS.SaveProDetailList(this.BillOfSellID, DS, isNewBill, SqlCom, this.SellDate.ToShortDateString());
                }

                // The single commit point. Any false step before this rolls back everything done
                // on SqlCom.
                if (ExecteRes) SqlCom.Transaction.Commit();
                else SqlCom.Transaction.Rollback();

                return ExecteRes;
            }
            catch (Exception exp)
            {
                SqlCom.Transaction.Rollback();
                TEProcess TEP = new TEProcess(exp.Message);
                TEP.SaveExceptionInfo();
                return false;
            }
            finally
            {
                SqlCom.Dispose();
                SqlCon.Close();
                SqlCon.Dispose();
            }
        }

        /// <summary>
        /// Follows the same flow as the two-argument overload, with these differences: it writes no
        /// payment row and does not call CustomerAllPay. It also omits PayMoney on insert, forces
        /// IsPayAllMoney and TakeOutStatus to 1 on update, and passes StoreHouseID to the detail
        /// save.
        /// </summary>
        public bool SaveBillOfSell(int BillID, DataSet DS, string StoreHouseID)
        {
            //保存销售单
            SqlConnection SqlCon = new SqlConnection(ZDClass.DBClass.getConnStr());
            SqlCon.Open();
            SqlCommand SqlCom = new SqlCommand();
            SqlCom.Connection = SqlCon;
            SqlCom.Transaction = SqlCon.BeginTransaction();

            try
            {
                if (DS != null)
                {
                    this.Discount = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][10].ToString());
                    this.AllMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][11].ToString());
                    this.FactAllMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][12].ToString());
                    this.CountAllMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][12].ToString());
                }
                bool ExecteRes;
                bool isNewBill = false;   //isNewBill是判断是否新增还是修改，true为新增，false为修改
                //设定新增字符串/更新字符串with a boolean...
                string TableFieldStr, TableFieldValueStr;
                StringBuilder FieldNameList;

                string WhereStr;
                StringBuilder MyFieldList;

                if (this.BillOfSellID == 0)
                {
                    if (this._Status == 1)
                    {
                        TableFieldStr = "CheckMan,CheckDate,";
                        TableFieldValueStr = "'" + SqlText(this.CheckMan) + "','" + this.CheckTime.ToShortDateString() + "',";
                        //销售审核时如果有此定单且该定单已处理则返回
                        if (this.OrderID > 0)
                        {

                            if (int.Parse(ZDClass.DBClass.QueryScalar("select Processed from  tbilloftakeout where BillOfTakeoutID=" + this.OrderID)) != 0)
                            {
                                SqlCom.Transaction.Rollback();
                                return false;
                            }
                            this.SetOrderProcessed(SqlCom, this.OrderID);
                        }
                    }
                    else
                    {
                        TableFieldStr = "";
                        TableFieldValueStr = "";
                    }


                    FieldNameList = new StringBuilder();
                    // Unlike the other overload, this list has no PayMoney, and the value list at
                    // the insert matches by leaving it out too.
                    FieldNameList.Append("BillNO,SequenceNum,CompID,CustomerID,AreaID,SellDate,CustomerName,Tel,Address,GatheringTypeID,TransTypeID,SellerID,DeptID,OrderID,WriteMan,MakeBillDate," + TableFieldStr + "Payouter,StoreMan,SendGoodsMan,QualityMan,InvoiceType,GetCash,UpfrontMoney,Discount,AllMoney,FactAllMoney,CountAllMoney,Memo,Status");

                    FieldNameList.Append(") values(");
                    FieldNameList.Append("'" + SqlText(this.BillNO) + "'," + TGlobal.GetDBFuncFullName("fnGetNewBillOfSellNo()") + ",@CompID," + this.CustomerID + "," + this.AreaID + ",'" + this.SellDate.ToShortDateString() + "','" + SqlText(this.CustomerName) + "','" + SqlText(this.Tel) + "','" + SqlText(this.Address) + "'," + this.GatheringTypeID + "," + this.TransTypeID + "," + this.SellerID + ",");
                    //未设子单位时,DeptID为0
                    if (this.DeptID == 0)
                    {
                        FieldNameList.Append("0,");
                    }
                    else
                    {
                        FieldNameList.Append(this.DeptID + ",");
                    }
                    //是否是根据定单生成的销售单
                    if (this.OrderID == 0)
                    {
                        FieldNameList.Append("null,");
                    }
                    else
                    {
                        FieldNameList.Append(this.OrderID + ",");
                    }

                    FieldNameList.Append("'" + SqlText(this.WriteMan) + "','" + this.WriteTime.ToShortDateString() + "'," + TableFieldValueStr + "'" + SqlText(this.Payouter) + "','" + SqlText(this.StoreMan) + "','" + SqlText(this.SendGoodsMan) + "','" + SqlText(this.QualityMan) + "'," + this.InvoiceType + "," + this.GetCash + "," + this.UpfrontMoney + "," + this.Discount + "," + this.AllMoney + "," + this.FactAllMoney + "," + this.CountAllMoney + ",'" + SqlText(this.Memo) + "'," + this.Status);

                    FieldNameList.Append(")");

                    //存储操作
                    SqlCom.CommandText = "Insert into tBillOfSell (" + FieldNameList + ";select isnull(@@identity,0) as newID;";
                    SqlCom.Parameters.AddWithValue("@CompID", this.CompID);

                    this.BillOfSellID = int.Parse(SqlCom.ExecuteScalar().ToString());
                    SqlCom.Parameters.Clear();

                    //Modify 2005-9-29
                    //设置保存结果
                    if (BillOfSellID > 0)
                        ExecteRes = true;
                    else
                        ExecteRes = false;
                    isNewBill = true;
                }
                else
                {
                    MyFieldList = new StringBuilder();
                    MyFieldList.Append("CustomerID=" + this.CustomerID + ",AreaID=" + this.AreaID + ",SellDate='" + this.SellDate + "',CustomerName='" + SqlText(this.CustomerName) + "',Tel='" + SqlText(this.Tel) + "',Address='" + SqlText(this.Address) + "',GatheringTypeID=" + this.GatheringTypeID + ",TransTypeID=" + this.TransTypeID + ",DeptID=" + this.DeptID + ",SellerID=" + this.SellerID + ",");

                    if (this.OrderID != 0)
                    {
                        MyFieldList.Append("OrderID=" + this.OrderID + ",");
                    }

                    if (Status == 1)
                    {
                        MyFieldList.Append("CheckMan='" + SqlText(this.CheckMan) + "',CheckDate='" + this.CheckTime.ToString() + "',");
                        //销售审核时如果有此定单且该定单已处理则返回
                        if (this.OrderID > 0)
                        {
                            //调用此方法时已检测
                            string judge = ZDClass.DBClass.QueryScalar("if((select count(*) from tbilloftakeout where BillOfTakeoutID=" + this.OrderID + ")=0) select 0 else select Processed from  tbilloftakeout where BillOfTakeoutID=" + this.OrderID);

                            // The result is parsed as a number, so non-numeric text throws and is
                            // handled by the catch, which rolls back.
                            if (int.Parse(judge) == 0)
                            {
                                this.SetOrderProcessed(SqlCom, this.OrderID);
                            }
                            else
                            {
                                SqlCom.Transaction.Rollback();
                                return false;
                            }
                        }
                    }
                    // IsPayAllMoney and TakeOutStatus are set to 1 on every update through this
                    // overload, whatever the instance's IsPayAllMoney holds.
                    MyFieldList.Append("Payouter='" + SqlText(this.Payouter) + "',StoreMan='" + SqlText(this.StoreMan) + "',SendGoodsMan='" + SqlText(this.SendGoodsMan) + "',QualityMan='" + SqlText(this.QualityMan) + "',InvoiceType=" + this.InvoiceType + ",GetCash=" + this.GetCash + ",UpfrontMoney=" + this.UpfrontMoney + ",Discount=" + this.Discount + ",AllMoney=" + this.AllMoney + ",FactAllMoney=" + this.FactAllMoney + ",CountAllMoney=" + this.CountAllMoney + ",Memo='" + SqlText(this.Memo) + "',Status=" + this.Status + ",IsPayAllMoney=" + 1 + ",TakeOutStatus=" + 1);

                    //所有属性更新
                    WhereStr = " BillOfSellID=" + this.BillOfSellID;
                    SqlCom.CommandText = "update tBillOfSell set " + MyFieldList.ToString() + " where " + WhereStr;
                    SqlCom.ExecuteNonQuery();
                    ExecteRes = true;
                    isNewBill = false;
                }



                //保存商品信息明细
                if (ExecteRes)
                {
                    TDetailOfSell MyTDOIS = new TDetailOfSell();
                    // StoreHouseID goes only to the detail save. The bill row itself stores no
                    // storeroom.
                    ExecteRes = MyTDOIS.SaveProDetailList(this.BillOfSellID, DS, isNewBill, SqlCom, this.SellDate.ToShortDateString(), StoreHouseID);
                }
                if (ExecteRes)
                { SqlCom.Transaction.Commit(); }
                else
                { SqlCom.Transaction.Rollback(); }
                return ExecteRes;
            }
            catch (Exception exp)
            {
                SqlCom.Transaction.Rollback();
                TEProcess TEP = new TEProcess(exp.Message);
                TEP.SaveExceptionInfo();
                return false;
            }
            finally
            {
                SqlCom.Dispose();
                SqlCon.Close();
                SqlCon.Dispose();
            }

        }
        /// <summary>
        /// 设定定单状态为已处理
        /// </summary>
        /// <param name="OrderID"></param>
        private void SetOrderProcessed(SqlCommand SqlCom, long OrderID)
        {
            SqlCom.CommandText = "update tOrder set Processed=1 where OrderID=" + OrderID;
            SqlCom.ExecuteNonQuery();
        }
        /// <summary>
        /// 设定出货单状态为已处理
        /// </summary>
        /// <param name="OrderID"></param>
        private void SetTakeoutProcessed(long OrderID)
        {
            string str_sql = "update tbilloftakeout set Processed=1 where BillOfTakeoutID=" + OrderID;
            ZDClass.DBClass.SQLOperation(str_sql);
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }


        #region Property
        //------------------------------ Property -----------------------------------
        public string Address
        {
            get
            {
                return this._Address;
            }
            set
            {
                this._Address = value;
            }
        }
        public double AllMoney
        {
            get
            {
                return this._AllMoney;
            }
            set
            {
                this._AllMoney = value;
            }
        }
        public long AreaID
        {
            get
            {
                return this._AreaID;
            }
            set
            {
                this._AreaID = value;
            }
        }
        public string BillNO
        {
            get
            {
                return this._BillNO;
            }
            set
            {
                this._BillNO = value;
            }
        }
        /// <summary>
        /// Zero means unsaved. SaveBillOfSell replaces it with the identity of the inserted row.
        /// </summary>
        public int BillOfSellID
        {
            get
            {
                return this._BillOfSellID;
            }
            set
            {
                this._BillOfSellID = value;
            }
        }
        public int CancelStatus
        {
            get
            {
                return this._CancelStatus;
            }
            set
            {
                this._CancelStatus = value;
            }
        }
        public string CompID
        {
            get
            {
                return this._CompID;
            }
            set
            {
                this._CompID = value;
            }
        }
        /// <summary>
        /// Filled from the last tmpProList row's column 12, then passed to CustomerAllPay when a
        /// bill is checked.
        /// </summary>
        public double CountAllMoney
        {
            get
            {
                return this._CountAllMoney;
            }
            set
            {
                this._CountAllMoney = value;
            }
        }
        public long CustomerID
        {
            get
            {
                return this._CustomerID;
            }
            set
            {
                this._CustomerID = value;
            }
        }
        public string CustomerName
        {
            get
            {
                return this._CustomerName;
            }
            set
            {
                this._CustomerName = value;
            }
        }
        public int DeptID
        {
            get
            {
                return this._DeptID;
            }
            set
            {
                this._DeptID = value;
            }
        }
        public string DeptName
        {
            get
            {
                return this._DeptName;
            }
            set
            {
                this._DeptName = value;
            }
        }
        public double Discount
        {
            get
            {
                return this._Discount;
            }
            set
            {
                this._Discount = value;
            }
        }
        public double FactAllMoney
        {
            get
            {
                return this._FactAllMoney;
            }
            set
            {
                this._FactAllMoney = value;
            }
        }
        public int GatheringType
        {
            get
            {
                return this._GatheringType;
            }
            set
            {
                this._GatheringType = value;
            }
        }
        /// <summary>
        /// The value SaveBillOfSell stores in GatheringTypeID and in the payment row's PayTypeID.
        /// </summary>
        public long GatheringTypeID
        {
            get
            {
                return this._GatheringTypeID;
            }
            set
            {
                this._GatheringTypeID = value;
            }
        }
        /// <summary>
        /// Becomes the PayMoney of the Type 0 payment row written on check.
        /// </summary>
        public double GetCash
        {
            get
            {
                return this._GetCash;
            }
            set
            {
                this._GetCash = value;
            }
        }
        public int InvoiceType
        {
            get
            {
                return this._InvoiceType;
            }
            set
            {
                this._InvoiceType = value;
            }
        }
        public int IsPayAllMoney
        {
            get
            {
                return this._IsPayAllMoney;
            }
            set
            {
                this._IsPayAllMoney = value;
            }
        }
        public string LinkMan
        {
            get
            {
                return this._LinkMan;
            }
            set
            {
                this._LinkMan = value;
            }
        }
        public string Memo
        {
            get
            {
                return this._Memo;
            }
            set
            {
                this._Memo = value;
            }
        }
        public string Mobile
        {
            get
            {
                return this._Mobile;
            }
            set
            {
                this._Mobile = value;
            }
        }
        public double NoPayMoney
        {
            get
            {
                return this._NoPayMoney;
            }
            set
            {
                this._NoPayMoney = value;
            }
        }
        /// <summary>
        /// Zero means the bill has no order. A positive value triggers the processed check and
        /// SetOrderProcessed when Status is 1.
        /// </summary>
        public long OrderID
        {
            get
            {
                return this._OrderID;
            }
            set
            {
                this._OrderID = value;
            }
        }
        public string OrderNo
        {
            get
            {
                return this._OrderNo;
            }
            set
            {
                this._OrderNo = value;
            }
        }
        public double PayMoney
        {
            get
            {
                return this._PayMoney;
            }
            set
            {
                this._PayMoney = value;
            }
        }
        public string Payouter
        {
            get
            {
                return this._Payouter;
            }
            set
            {
                this._Payouter = value;
            }
        }
        public string QualityMan
        {
            get
            {
                return this._QualityMan;
            }
            set
            {
                this._QualityMan = value;
            }
        }
        public DateTime SellDate
        {
            get
            {
                return this._SellDate;
            }
            set
            {
                this._SellDate = value;
            }
        }
        public int SellerID
        {
            get
            {
                return this._SellerID;
            }
            set
            {
                this._SellerID = value;
            }
        }
        public DateTime SendDate
        {
            get
            {
                return this._SendDate;
            }
            set
            {
                this._SendDate = value;
            }
        }
        public string SendGoodsMan
        {
            get
            {
                return this._SendGoodsMan;
            }
            set
            {
                this._SendGoodsMan = value;
            }
        }
        public int SequenceNum
        {
            get
            {
                return this._SequenceNum;
            }
            set
            {
                this._SequenceNum = value;
            }
        }
        /// <summary>
        /// A value of 1 makes both save methods write CheckMan and CheckDate and run the order
        /// check. In the two-argument overload it also adds the payment row.
        /// </summary>
        public int Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }
        public string StoreMan
        {
            get
            {
                return this._StoreMan;
            }
            set
            {
                this._StoreMan = value;
            }
        }
        public string Tel
        {
            get
            {
                return this._Tel;
            }
            set
            {
                this._Tel = value;
            }
        }
        public long TransTypeID
        {
            get
            {
                return this._TransTypeID;
            }
            set
            {
                this._TransTypeID = value;
            }
        }
        public double UpfrontMoney
        {
            get
            {
                return this._UpfrontMoney;
            }
            set
            {
                this._UpfrontMoney = value;
            }
        }
        #endregion


    }//----
}
