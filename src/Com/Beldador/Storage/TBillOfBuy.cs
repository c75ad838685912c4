/*
 * Models one purchase bill stored in tBillOfBuy. Refurbish loads it into the fields through the
 * base class's getObjInfo. SaveBillOfBuy inserts or updates it in one transaction, together with
 * its payment rows and its detail lines. Delete removes the bill and its dependent rows. The
 * remaining methods are lookups for employees, departments, orders and related put-in and take-out
 * bills. The fields are the shared state: they are filled by Refurbish or by the caller, and
 * SaveBillOfBuy reads them, so a bill must be loaded or populated before it is saved. Lookups
 * through DBClass.Query read a reader and then call DBClass.CloseConnection, while other lookups
 * open their own SqlConnection.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Management;
using ZDClass;


namespace Com.Beldador.Storage
{
    /// <summary>
    /// 购货单
    /// </summary>
    public class TBillOfBuy: TBaseBill
    {

        /// <summary>
        /// Backing fields for the properties below. Refurbish writes most of them from the row, and
        /// SaveBillOfBuy reads them to build its insert or update.
        /// </summary>
        private string _Address;
        private double _AllMoney;
        private string _ApplyPerson;
        private string _ApplyTime;
        private string _AreaID;
        private string _BillNO;
        /// <summary>
        /// Zero makes SaveBillOfBuy insert a new row. The insert then sets this field from the
        /// identity value.
        /// </summary>
        private int _BillOfBuyID;
        private System.DateTime _BuyDate;
        private string _BuyerID;
        private string _BuyReason;
        private int _CancelStatus;
        private string _CheckMan;
        private System.DateTime _CheckTime;
        private double _CountAllMoney;
        private string _CustomerID;
        private string _CustomerName;
        private string _DeptID;
        private double _Discount;
        private double _FactAllMoney;
        private string _FactoryDeputy;
        private string _GatheringTypeID;
        private System.DateTime _GiveDate;
        private string _GoodsType;
        private int _IsPayAllMoney;
        private string _LinkMan;
        private string _Memo;
        private double _NoPayMoney;
        private int _OrderID;
        private string _OrderNo;
        private string _OrderType;
        private double _PayMoney;
        private string _Payouter;
        private int _ProcType;
        private string _QcID;
        private string _QualityMan;
        private int _SequenceNum;
        /// <summary>
        /// A value of 1 makes SaveBillOfBuy write the check columns, mark a linked order processed
        /// on insert, and rebuild the bill's payment records.
        /// </summary>
        private int _Status;
        private string _StoreMan;
        private string _Tel;
        private string _TransTypeID;
        private double _UpfrontMoney;
        private string _WriteMan;
        private System.DateTime _WriteTime;
        /// <summary>
        /// In the code shown, only GetBuyID reads through this object.
        /// </summary>
        private Database db;
        public TDetailOfSell[] objBillOfBuy;
        #region Construct
        public TBillOfBuy()
        {
            // ProcType is read only in GetNewNo, where both of its branches build the same number.
            _ProcType = 0; //新建
            // Sets the base class's table, key column and sort column for this bill type.
            db = new Database();
            TableName = "tBillOfBuy";
            IDColumnName = "BillOfBuyID";
            SortString = "BillNO";
        }
        /// <summary>
        /// Assigns ID and then calls Refurbish, so the new object is loaded at once. If no row is
        /// found or loading fails, Validity ends up false.
        /// </summary>
        public TBillOfBuy(int BillOfBuyID)
        {
            _ProcType = 0; //新建
            db = new Database();
            ID = BillOfBuyID;
            TableName = "tBillOfBuy";
            IDColumnName = "BillOfBuyID";
            SortString = "BillNO";
            Refurbish();
        }
        #endregion

        /// <summary>
        /// 会计撤消
        /// </summary>
        /// <returns></returns>
        public int Cancel()
        {
            return 0;
        }

        /// <summary>
        /// 审核
        /// </summary>
        /// <returns></returns>
        public int Check()
        {
            return 0;
        }
        /// <summary>
        /// 删除购货单
        /// </summary>
        /// <param name="BillOfBuyID"></param>
        /// <returns></returns>
        public int Delete(int BillOfBuyID)
        {
            // Uses the BillOfBuyID argument rather than the instance field. Returns 0 on success,
            // even when no rows matched, and -1 after rollback.
            int nReturn;
            SqlConnection SqlCon = new SqlConnection(DBClass.getConnStr());
            SqlCon.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = SqlCon;
            // Binding one transaction to the command makes all three deletes commit or roll back
            // together.
            cmd.Transaction = SqlCon.BeginTransaction();
            nReturn = 0;
            try
            {
                //存货单付款记录							
                cmd.CommandText = "delete from tBuyPay where BillOfBuyID=" + BillOfBuyID.ToString();
                cmd.ExecuteNonQuery();

                //存货单商品明细
                cmd.CommandText = "delete from tDetailOfBuy where BillOfBuyID=" + BillOfBuyID.ToString();
                cmd.ExecuteNonQuery();
                //存货单										
                cmd.CommandText = "delete from tBillOfBuy where BillOfBuyID=" + BillOfBuyID.ToString();
                cmd.ExecuteNonQuery();
                cmd.Transaction.Commit();
                nReturn = 0;
            }
            catch (Exception ex)
            {
                // Rolls back before logging, so a failed delete leaves all three tables as they
                // were.
                cmd.Transaction.Rollback();
                (new TEProcess(ex.Message)).SaveExceptionInfo();
                nReturn = -1;
            }
            finally
            {
                // Runs on both paths, so the connection is released whether the transaction
                // committed or rolled back.
                cmd.Dispose();
                SqlCon.Close();
                SqlCon.Dispose();
            }
            return (nReturn);
        }
        /// <summary>
        /// 取得入库单单号列表
        /// </summary>
        /// <returns></returns>
        public SqlDataReader getBillNoOfPutIn()
        {
            try
            {
                // Joins the detail lines to put-in bills through PutInBillID. DISTINCT lists a
                // put-in bill once even if several lines point to it. The query reads
                // _BillOfBuyID, so the bill must be loaded first. The reader is returned open for
                // the caller to read and close, and on an exception the method returns null
                // without logging.
                return (DBClass.Query("select distinct Sub.BillOfPutinID,Sub.BillNO,Sub.GoodsType from tDetailOfBuy Main join tBillOfPutIn Sub " +
                    "on Main.PutInBillID=Sub.BillOfPutinID where Main.BillOfBuyID=" + this._BillOfBuyID.ToString()));
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 取得出库单单号列表
        /// </summary>
        /// <returns></returns>
        public SqlDataReader getBillNoOfTakeOut()
        {
            try
            {
                // Same as getBillNoOfPutIn, but follows BackBillID into tBillOfTakeout.
                return (DBClass.Query("select distinct Sub.BillOfTakeoutID,Sub.BillNO,Sub.GoodsType from tDetailOfBuy Main join tBillOfTakeout Sub " +
                  "on Main.BackBillID=Sub.BillOfTakeoutID where Main.BillOfBuyID=" + this._BillOfBuyID.ToString()));
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 得到购货人列表
        /// </summary>
        /// <returns></returns>
        public SqlDataReader GetBuyerID()
        {
            try
            {
                // Only employees with Type 0 are returned, ordered by empID. The reader is left
                // open for the caller.
                string strSql = "select empID,empName from tEmployee where Type=0 order by empID asc";
                return (DBClass.Query(strSql));
            }
            catch (Exception ex)
            {
                (new TEProcess(ex.Message)).SaveExceptionInfo();
                return null;

            }
        }

        /// <summary>
        /// 取得单据ID
        /// </summary>
        /// <param name="SheetNo"></param>
        /// <returns></returns>
        public string GetBuyID(string SheetNo)
        {
            // Null SheetNo becomes an empty string, and single quotes are doubled so the value
            // stays inside the SQL literal. If no bill has that number, dv[0] throws because the
            // view is empty. If several bills match, the first one is returned.
            DataView dv = new DataView(db.SelectDataBase("select BillOfBuyID from tBillOfBuy where BillNo='" + (SheetNo ?? "").Replace("'", "''") + "'").Tables[0]);
            return dv[0]["BillOfBuyID"].ToString();
        }

        /// <summary>
        /// 根据员工ID获取该员工所属部门
        /// </summary>
        /// <param name="EmpID">员工编号</param>
        /// <returns></returns>
        public DataSet GetDept(string EmpID)
        {
            // The subquery finds the employee's company and the outer query returns every
            // department of it. A null EmpID matches nothing, which gives an empty table.
            // SqlDataAdapter.Fill opens and closes the connection itself. Exceptions are not
            // caught here.
            DataSet ds = new DataSet();
            using (SqlConnection SqlCon = new SqlConnection(DBClass.getConnStr()))
            using (SqlDataAdapter da = new SqlDataAdapter("select * from tDepartment where CompID=(select CompID from tCompanyEmployee where EmpID=@EmpID)", SqlCon))
            {
                da.SelectCommand.Parameters.AddWithValue("@EmpID", (object)EmpID ?? DBNull.Value);
                da.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// 将字符串转换为命令参数值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static object ToDbValue(string value)
        {
            // Examples: " 'A01' " becomes "A01", "" and "NULL" become DBNull, and "12" stays "12".
            // The quote test runs first, so "''" becomes an empty string rather than DBNull, and
            // "'null'" becomes the text "null".
            string text = (value ?? "").Trim();
            if (text.Length >= 2 && text.StartsWith("'") && text.EndsWith("'"))
                return text.Substring(1, text.Length - 2);
            if (text.Length == 0 || text.Equals("null", StringComparison.OrdinalIgnoreCase))
                return DBNull.Value;
            return text;
        }


        /// <summary>
        /// 根据部门ID获取部门名称
        /// </summary>
        /// <param NAME="Deptid">部门ID</param>
        /// <returns></returns>
        public string GetDeptName(int DeptID)
        {
            // An integer DeptID is concatenated straight into the query. The method returns ""
            // when there is no matching department or the query fails.
            string strReturn = "";	//防止传入非法参数
            try
            {
                SqlDataReader dr = DBClass.Query("select DeptName from tDepartment where DeptID=" + DeptID);
                if (dr.HasRows)
                {
                    if (dr.Read())
                    {
                        strReturn = dr[0].ToString();
                    }
                    else
                    {
                        strReturn = "";
                    }
                }
                // Closes the reader first and then DBClass's connection, in the same pair
                // GetOrderNo and GetNewNo use.
                dr.Close();
                DBClass.CloseConnection();
                return (strReturn);
            }
            catch (Exception ex)
            {
                (new TEProcess(ex.Message)).SaveExceptionInfo();
                return "";
            }
        }

        /// <summary>
        /// 取得员工姓名
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string GetEmpName(string ID)
        {
            // A null ID is sent as DBNull, which matches no employee, so the method returns "". It
            // also returns "" on any failure, after logging.
            string strReturn = "";						//防止传入非法参数
            try
            {
                // The using blocks dispose the reader, command and connection even when a read
                // throws.
                using (SqlConnection SqlCon = new SqlConnection(DBClass.getConnStr()))
                using (SqlCommand cmd = new SqlCommand("select EmpName from tEmployee where EmpID=@EmpID", SqlCon))
                {
                    cmd.Parameters.AddWithValue("@EmpID", (object)ID ?? DBNull.Value);
                    SqlCon.Open();
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            if (dr.Read())
                            {
                                strReturn = dr[0].ToString();
                            }
                            else
                            {
                                strReturn = "";
                            }
                        }
                    }
                }
                return (strReturn);
            }
            catch (Exception ex)
            {
                (new TEProcess(ex.Message)).SaveExceptionInfo();
                return "";
            }
        }
        /// <summary>
        /// SheetID is passed as a string parameter and compared with BillOfBuyID. As in GetBuyID,
        /// dv[0] throws when no row matches, and exceptions are not caught here.
        /// </summary>
        public string GetGoodsType(string SheetID)
        {
            DataTable dt = new DataTable();
            using (SqlConnection SqlCon = new SqlConnection(DBClass.getConnStr()))
            using (SqlDataAdapter da = new SqlDataAdapter("select GoodsType from tBillOfBuy where BillOfBuyID=@BillOfBuyID", SqlCon))
            {
                da.SelectCommand.Parameters.AddWithValue("@BillOfBuyID", (object)SheetID ?? DBNull.Value);
                da.Fill(dt);
            }
            DataView dv = new DataView(dt);
            return dv[0]["GoodsType"].ToString();
        }

        public TDetailOfSell getItems(long pBillID)
        {
            return new TDetailOfSell();
        }
        /// <summary>
        /// 取得新单据号码
        /// </summary>
        /// <returns></returns>
        public string GetNewNo(string EmpID)
        {
            // The serial comes from the database function fnGetNewBillOfBuyNo, named through
            // TGlobal.GetDBFuncFullName. It is left-padded with zeros to BILLNONUMSLENGTH and
            // prefixed with the sheet code for this employee and the purchase bill type. For
            // example, with a length of 5 the serial "57" becomes "00057". An empty result becomes
            // all zeros, and PadLeft never shortens a longer serial.
            string newNumSerials;
            SqlDataReader dr = DBClass.Query("select " + TGlobal.GetDBFuncFullName("fnGetNewBillOfBuyNo()"));
            if (dr.Read())
            {
                newNumSerials = dr[0].ToString();
            }
            else
            {
                newNumSerials = "";
            }
            // The reader and then DBClass's connection are closed before the number is built.
            dr.Close();
            DBClass.CloseConnection();

            if (ProcType.Equals(0))
            {
                return (TGlobal.GetSheetCode(EmpID, TGlobal.C_BillType_Buy, true) + newNumSerials.PadLeft(TGlobal.BILLNONUMSLENGTH, '0'));
            }
            else
                return (TGlobal.GetSheetCode(EmpID, TGlobal.C_BillType_Buy, true) + newNumSerials.PadLeft(TGlobal.BILLNONUMSLENGTH, '0'));

        }
        public override string GetNewNO()
        {
            return "";
           
        }
        /// <summary>
        /// 取得定单号码
        /// </summary>
        /// <param name="OrderID"></param>
        /// <returns></returns>
        public string GetOrderNo(long OrderID)
        {
            string strReturn = "";						//防止传入非法参数
            try
            {
                SqlDataReader dr;
                // The long OrderID is concatenated as a number. The method returns "" when the
                // order is missing or the query fails.
                dr = DBClass.Query("select orderNO from tOrder where orderID=" + OrderID.ToString());
                if (dr.HasRows)
                {
                    if (dr.Read())
                    {
                        strReturn = dr[0].ToString();
                    }
                    else
                    {
                        strReturn = "";
                    }
                }
                dr.Close();
                DBClass.CloseConnection();
                return (strReturn);
            }
            catch (Exception ex)
            {
                (new TEProcess(ex.Message)).SaveExceptionInfo();
                return "";
            }
        }
        /// <summary>
        /// 余额记录
        /// </summary>
        /// <param name="CustID"></param>
        /// <param name="EsID"></param>
        /// <returns></returns>
        public DataSet getPayList(int CustID, int EsID)
        {
            string strSql;
            // Returns only payment rows whose Type is 1 or 2 and whose Status is 1, filtered by
            // customer and EsID, with both integers concatenated into the query.
            strSql = "select Type,PayMoney,PayTime,Memo from tBuyPay where Type in (1,2) and Status=1";
            strSql = strSql + " and CustomerID=" + CustID + " and EsID=" + EsID + "";
            return DBClass.dataSetQuery(strSql);
        }
        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="SqlStr"></param>
        /// <param name="CurPage"></param>
        /// <param name="PageSize"></param>
        /// <param name="RecordCount"></param>
        /// <param name="MaxPage"></param>
        /// <returns>返回得到的记录集合</returns>
        public DataSet MultPageList(string SqlStr, int CurPage, int PageSize, ref int RecordCount, ref int MaxPage)
        {
            DataSet MultPage = null;
            try
            {
                // An empty SqlStr skips the query and returns null, leaving RecordCount and
                // MaxPage unchanged. A null SqlStr throws here, which the catch logs before
                // returning null.
                if (!SqlStr.Equals(""))
                {
                    // Pages on DetailID as the key column and orders by BillOfBuyID descending.
                    // RecordCount and MaxPage are passed by ref to procedurePageQuery.
                    MultPage = DBClass.procedurePageQuery(SqlStr, "DetailID", "BillOfBuyID Desc", CurPage, PageSize, ref RecordCount, ref MaxPage);
                }
                return (MultPage);
            }
            catch (Exception ex)
            {
                (new TEProcess(ex.Message)).SaveExceptionInfo();
                return null;

            }
        }
        /// <summary>
        /// 分页查询，复杂查询语句
        /// </summary>
        /// <param name="SqlStr"></param>
        /// <param name="CurPage"></param>
        /// <param name="PageSize"></param>
        /// <param name="RecordCount"></param>
        /// <param name="MaxPage"></param>
        /// <returns>返回得到的记录集合</returns>
        public DataSet MultPageList2(string SqlStr, int CurPage, int PageSize, ref int RecordCount, ref int MaxPage)
        {
            DataSet MultPage = null;
            try
            {
                if (!SqlStr.Equals(""))
                {
                    // Differs from MultPageList only in using BillOfBuyID as the paging key, for
                    // queries that return one row per bill.
                    MultPage = DBClass.procedurePageQuery(SqlStr, "BillOfBuyID", "BillOfBuyID Desc", CurPage, PageSize, ref RecordCount, ref MaxPage);
                }
                return (MultPage);
            }
            catch (Exception ex)
            {
                (new TEProcess(ex.Message)).SaveExceptionInfo();
                return null;

            }
        }

        /// <summary>
        /// 入库 
        /// </summary>
        /// <returns></returns>
        public int PutIn()
        {
            return 0;
        }
        /// <summary>
        /// 赋值
        /// </summary>
        /// <returns></returns>
        public override int Refurbish()
        {
            try
            {
                // Only the first row of the reader is used.
                SqlDataReader dr = this.getObjInfo();
                if (dr.Read())
                {
                    this.BillOfBuyID = int.Parse(dr["BillOfBuyID"].ToString());
                    this.BillNO = dr["BillNO"].ToString();
                    this.SequenceNum = int.Parse(dr["SequenceNum"].ToString());
                    this.CustomerID = dr["CustomerID"].ToString();
                    this.CustomerName = dr["CustomerName"].ToString();
                    this.Tel = dr["Tel"].ToString();
                    this.Address = dr["Address"].ToString();
                    this.AreaID = dr["AreaID"].ToString();
                    this.GatheringTypeID = dr["GatheringTypeID"].ToString();
                    this.BuyerID = dr["BuyerID"].ToString();
                    this.WriteMan = dr["WriteMan"].ToString();
                    // BuyDate, the numeric columns and SequenceNum are parsed without an empty
                    // check. A null in any of them throws, and the catch then sets Validity false
                    // and returns 0. Fields assigned before the failing column keep their new
                    // values.
                    this.BuyDate = DateTime.Parse(dr["BuyDate"].ToString());
                    this.OrderType = dr["OrderType"].ToString();
                    this.FactoryDeputy = dr["FactoryDeputy"].ToString();
                    this.LinkMan = dr["linkman"].ToString();
                    this.Discount = double.Parse(dr["Discount"].ToString());
                    this.CancelStatus = int.Parse(dr["CancelStatus"].ToString());
                    // A DBNull column converts to "". In that case WriteTime, and CheckTime below,
                    // fall back to DateTime's default instead of being parsed.
                    if (dr["WriteTime"].ToString().Equals(""))
                        this.WriteTime = new System.DateTime();
                    else
                        this.WriteTime = DateTime.Parse(dr["WriteTime"].ToString());
                    this.CheckMan = dr["CheckMan"].ToString();
                    if (dr["CheckTime"].ToString().Equals(""))
                        this.CheckTime = new System.DateTime();
                    else
                        this.CheckTime = DateTime.Parse(dr["CheckTime"].ToString());
                    this.Payouter = dr["Payouter"].ToString();
                    this.StoreMan = dr["StoreMan"].ToString();
                    this.QualityMan = dr["QualityMan"].ToString();
                    this.UpfrontMoney = double.Parse(dr["UpfrontMoney"].ToString());
                    this.AllMoney = double.Parse(dr["AllMoney"].ToString());
                    this.FactAllMoney = double.Parse(dr["FactAllMoney"].ToString());
                    this.CountAllMoney = double.Parse(dr["CountAllMoney"].ToString());
                    this.Memo = dr["memo"].ToString();
                    this.Status = int.Parse(dr["Status"].ToString());
                    this.PayMoney = double.Parse(dr["PayMoney"].ToString());
                    this.NoPayMoney = double.Parse(dr["NoPayMoney"].ToString());
                    this.IsPayAllMoney = int.Parse(dr["IsPayAllMoney"].ToString());
                    this.TransTypeID = dr["TransTypeID"].ToString();
                    // ApplyTime is kept as a "yyyy-MM-dd" string, or "" when the column is null.
                    // SaveBillOfBuy passes it through ToDbValue, so "" is stored as null.
                    this.ApplyTime = ((dr["ApplyTime"].ToString() == "") ? "" : DateTime.Parse(dr["ApplyTime"].ToString()).ToString("yyyy-MM-dd"));
                    this.BuyReason = dr["BuyReason"].ToString();
                    this.ApplyPerson = dr["ApplyPerson"].ToString();
                    this.DeptID = dr["DeptID"].ToString();
                    this.GoodsType = dr["GoodsType"].ToString();
                    this.QcID = dr["QcID"].ToString();
                    // OrderID is reset to 0 instead of read from the row. A later update therefore
                    // leaves OrderID and OrderNo alone unless the caller sets OrderID.
                    this.OrderID = 0;
                    dr.Close();
                    DBClass.CloseConnection();

                    // Returns 1 with Validity true when a row was loaded, and 0 with Validity
                    // false otherwise.
                    this.Validity = true;
                    return 1;
                }
                else
                {
                    dr.Close();
                    DBClass.CloseConnection();
                    this.Validity = false;
                    return 0;
                }
            }
            catch (Exception ex)
            {
                this.Validity = false;
                (new TEProcess(ex.Message)).SaveExceptionInfo();
                return 0;

            }
        }

        /// <summary>
        /// 新建或修改,如果是新建单则BillID为0
        /// </summary>
        /// <param NAME="BillID"></param>
        /// <param name="DS"></param>
        /// <returns></returns>
        public bool SaveBillOfBuy(int BillID, DataSet DS)
        {
            // Insert or update is chosen by the instance's BillOfBuyID, where 0 means insert. All
            // statements share one command and transaction, and the method returns true only if
            // the whole unit committed.
            bool blReturn;
            SqlConnection SqlCon = new SqlConnection(DBClass.getConnStr());
            SqlCon.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = SqlCon;
            cmd.Transaction = SqlCon.BeginTransaction();
            try
            {
                if (DS != null)
                {
                    // Totals come from the last row of tmpProList: column 10 gives Discount,
                    // column 11 gives AllMoney, and column 12 gives both FactAllMoney and
                    // CountAllMoney. For example, a last row with "0.9", "1000" and "900" gives
                    // 0.9, 1000, 900 and 900. An empty table makes Rows[-1] throw, which rolls
                    // back and returns false. A null DS keeps the existing totals.
                    this.Discount = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][10].ToString());
                    this.AllMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][11].ToString());
                    this.FactAllMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][12].ToString());
                    this.CountAllMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][12].ToString());
                }
                bool blInToDay;
                string strCheck;
                string strCheckValue;
                string strSql;
                // Text fields are sent as "" when null. The ID-like fields below go through
                // ToDbValue, so blank values are stored as null instead.
                cmd.Parameters.AddWithValue("@BillNO", this.BillNO ?? "");
                cmd.Parameters.AddWithValue("@CustomerName", this.CustomerName ?? "");
                cmd.Parameters.AddWithValue("@LinkMan", this.LinkMan ?? "");
                cmd.Parameters.AddWithValue("@Tel", this.Tel ?? "");
                cmd.Parameters.AddWithValue("@Address", this.Address ?? "");
                cmd.Parameters.AddWithValue("@OrderType", this.OrderType ?? "");
                cmd.Parameters.AddWithValue("@OrderNo", this.OrderNo ?? "");
                cmd.Parameters.AddWithValue("@WriteMan", this.WriteMan ?? "");
                cmd.Parameters.AddWithValue("@CheckMan", this.CheckMan ?? "");
                cmd.Parameters.AddWithValue("@Payouter", this.Payouter ?? "");
                cmd.Parameters.AddWithValue("@StoreMan", this.StoreMan ?? "");
                cmd.Parameters.AddWithValue("@QualityMan", this.QualityMan ?? "");
                cmd.Parameters.AddWithValue("@FactoryDeputy", this.FactoryDeputy ?? "");
                cmd.Parameters.AddWithValue("@Memo", this.Memo ?? "");
                cmd.Parameters.AddWithValue("@BuyReason", this.BuyReason ?? "");
                cmd.Parameters.AddWithValue("@ApplyPerson", this.ApplyPerson ?? "");
                cmd.Parameters.AddWithValue("@CustomerID", ToDbValue(this.CustomerID));
                cmd.Parameters.AddWithValue("@BuyerID", ToDbValue(this.BuyerID));
                cmd.Parameters.AddWithValue("@AreaID", ToDbValue(this.AreaID));
                cmd.Parameters.AddWithValue("@GatheringTypeID", ToDbValue(this.GatheringTypeID));
                cmd.Parameters.AddWithValue("@TransTypeID", ToDbValue(this.TransTypeID));
                cmd.Parameters.AddWithValue("@DeptID", ToDbValue(this.DeptID));
                cmd.Parameters.AddWithValue("@GoodsType", ToDbValue(this.GoodsType));
                cmd.Parameters.AddWithValue("@ApplyTime", ToDbValue(this.ApplyTime));
                if (this.BillOfBuyID == 0)
                {
                    // When the bill is checked, CheckMan and CheckTime are added to both the
                    // column list and the value list.
                    if (_Status.Equals(1))
                    {
                        strCheck = "CheckMan,CheckTime,";
                        strCheckValue = "@CheckMan,'" + this.CheckTime.ToShortDateString() + "',";
                        if (OrderID > 0)
                        {
                            // SetOrderProcessed runs before CommandText is set for the insert,
                            // because it overwrites the shared command's text. Running inside the
                            // transaction means a rollback also undoes the order flag.
                            this.SetOrderProcessed(cmd, OrderID);
                        }
                    }
                    else
                    {
                        // strCheck and strCheckValue are either both empty or both two entries,
                        // which keeps the column list and the value list aligned.
                        strCheck = "";
                        strCheckValue = "";
                    }
                    //新建
                    System.Text.StringBuilder sbValues = new System.Text.StringBuilder();
                    // Each name here must match the value at the same position in sbValues.
                    // GiveDate is written as null, and OrderNo and QcID are not inserted.
                    strSql = "BillNO,SequenceNum,CustomerID,BuyDate,BuyerID,AreaID,CustomerName,LinkMan,Tel,Address,GiveDate,GatheringTypeID,TransTypeID,OrderID,OrderType,WriteTime,WriteMan,"+strCheck+"Payouter,StoreMan,QualityMan,FactoryDeputy,UpfrontMoney,AllMoney,FactAllMoney,CountAllMoney,Memo,Status,PayMoney,NoPayMoney,IsPayAllMoney,CancelStatus,Discount,ApplyTime,BuyReason,ApplyPerson,DeptID,GoodsType";
                    // SequenceNum is filled by calling the database function inside the insert
                    // itself. The dates are embedded as short-date literals.
                    sbValues.Append("@BillNO," + TGlobal.GetDBFuncFullName("fnGetNewBillOfBuyNo()") + ",@CustomerID,'" + this.BuyDate.ToShortDateString() + "',@BuyerID,@AreaID,@CustomerName,@LinkMan,@Tel,@Address,null,@GatheringTypeID,@TransTypeID,");
                    if (this.OrderID == 0)
                    {
                        // An OrderID of 0 is stored as null rather than 0.
                        sbValues.Append("null,");
                    }
                    else
                    {
                        sbValues.Append(this.OrderID + ",");
                    }
                    sbValues.Append("@OrderType,'" + this.WriteTime.ToShortDateString() + "',@WriteMan," + strCheckValue + "@Payouter,@StoreMan,@QualityMan,@FactoryDeputy," + this.UpfrontMoney + "," + this.AllMoney + "," + this.FactAllMoney + "," + this.CountAllMoney + ",@Memo," + this.Status + "," + this.PayMoney + "," + this.NoPayMoney + "," + this.IsPayAllMoney + "," + this.CancelStatus + "," + this.Discount + ",@ApplyTime,@BuyReason,@ApplyPerson,@DeptID,@GoodsType");
                    // The identity is read in the same batch. isnull returns 0 when no identity
                    // was produced, which makes blReturn false below.
                    cmd.CommandText = "Insert into tBillOfBuy (" + strSql + ") values(" + sbValues.ToString() + ");select isnull(@@identity,0) as newID;";
                    this.BillOfBuyID = int.Parse(cmd.ExecuteScalar().ToString());
                    if (this.BillOfBuyID > 0)
                    {
                        blReturn = true;
                    }
                    else
                    {
                        blReturn = false;
                    }
                    // blInToDay is true for a new bill and false for an update. It is passed on to
                    // SaveProDetailList.
                    blInToDay = true;
                }
                else
                {
                    //修改
                    System.Text.StringBuilder sbValue = new System.Text.StringBuilder();
                    // The update leaves BillNO, SequenceNum, GoodsType, ApplyTime, PayMoney,
                    // NoPayMoney and QcID unchanged, and resets GiveDate to null. Parameters added
                    // above but not used here are ignored by the server.
                    sbValue.Append("BuyDate='" + this.BuyDate.ToShortDateString() + "',CustomerID=@CustomerID,CustomerName=@CustomerName,AreaID=@AreaID,Tel=@Tel,LinkMan=@LinkMan," + "Address=@Address,GiveDate=null,AllMoney=" + this.AllMoney.ToString() + ",FactAllMoney=" + this.FactAllMoney + ",CountAllMoney=" + this.CountAllMoney + ",UpfrontMoney=" + this.UpfrontMoney + ",FactoryDeputy=@FactoryDeputy," + "Status=" + this.Status.ToString() + ",WriteTime='" + this.WriteTime.ToShortDateString() + "',WriteMan=@WriteMan,OrderType=@OrderType,");
                    if (this.OrderID != 0)
                    {
                        // OrderID and OrderNo are written only when OrderID is nonzero, which is
                        // never the case right after Refurbish.
                        sbValue.Append("OrderID=" + this.OrderID + ",OrderNo=@OrderNo," );
                    }
                    if (this.Status.Equals(1))
                    {
                        // On update, a checked bill writes CheckTime with the full date and time,
                        // while the insert writes a short date. The update path does not mark the
                        // order processed.
                        sbValue.Append("CheckMan=@CheckMan,CheckTime='" + this.CheckTime.ToString() + "',IsPayAllMoney=" + this.IsPayAllMoney.ToString() + ",");
                    }

                    sbValue.Append("Payouter=@Payouter," + "StoreMan=@StoreMan,QualityMan=@QualityMan,BuyerID=@BuyerID,Memo=@Memo," + "TransTypeID=@TransTypeID,GatheringTypeID=@GatheringTypeID,CancelStatus=" + this.CancelStatus.ToString() + ",Discount=" + this.Discount + ",BuyReason=@BuyReason,ApplyPerson=@ApplyPerson,DeptID=@DeptID");
                    strSql = " BillOfBuyID=" + this.BillOfBuyID;
                    cmd.CommandText = "update tBillOfBuy set " + sbValue.ToString() + " where " + strSql;
                    cmd.ExecuteNonQuery();
                    // Any update that does not throw counts as success, even one that matched no
                    // row.
                    blReturn = true;
                    blInToDay = false;
                }
                // The same command is reused for the payment and detail statements, so the bill's
                // parameters are cleared first to avoid clashing with @PayTypeID and later
                // parameters.
                cmd.Parameters.Clear();
                if (this.Status.Equals(1) && blReturn == true)
                {
                    //入账

                    TSellPay objTEsPay = new TSellPay();
                    //先清除已经存在的入账记录
                    blReturn = objTEsPay.ClearList(this.BillOfBuyID, cmd);
                    //付款记录
                    if (blReturn == true)
                    {
                        // At most one payment row is written, with Type 0, and only when
                        // UpfrontMoney is positive. At zero, no row is added and blReturn keeps
                        // the result of ClearList.
                        if (this.UpfrontMoney > 0)
                        {
                            System.Text.StringBuilder sbForColumns = new System.Text.StringBuilder();
                            sbForColumns.Append("Insert into tBuyPay (BillOfBuyID,PayMan,PayMoney,PayTime,RecvedMan,Memo,PayTypeID,Type,WriteMan,WriteTime) values(");
                            // Names and memo have their quotes doubled so that an apostrophe
                            // cannot end the literal early.
                            sbForColumns.Append(BillOfBuyID.ToString() + ",'" + (CheckMan ?? "").Replace("'", "''") + "'," + UpfrontMoney.ToString() + ",'" + CheckTime.ToString() + "'" + ",'" + (CustomerName ?? "").Replace("'", "''") + "'" + ",'" + (Memo ?? "").Replace("'", "''") + "'" + ",@PayTypeID,0,'" + (this.CheckMan ?? "").Replace("'", "''") + "','" + CheckTime.ToShortDateString() + "'");
                            sbForColumns.Append(")");
                            cmd.Parameters.AddWithValue("@PayTypeID", ToDbValue(GatheringTypeID));
                            blReturn = objTEsPay.Add(sbForColumns.ToString(), cmd);
                            cmd.Parameters.Clear();
                        }
                    }
                }
                if (blReturn == true)
                {
                    TDetailOfBuy objBOB = new TDetailOfBuy();
                    // Detail lines are saved last, on the same command and inside the transaction,
                    // and DS is passed on even when null.
                    blReturn = objBOB.SaveProDetailList(this.BillOfBuyID, DS, blInToDay, cmd, BuyDate.ToShortDateString());
                }

                if (blReturn == true)
                {
                    // This is the single commit point. A false from any earlier step rolls back
                    // the bill, the order flag and the payments together.
                    cmd.Transaction.Commit();
                }
                else
                {
                    cmd.Transaction.Rollback();
                }

            }
            catch (Exception ex)
            {
                // Exceptions from parsing, SQL or the helper classes all roll back and return
                // false after logging.
                cmd.Transaction.Rollback();
                (new TEProcess(ex.Message)).SaveExceptionInfo();
                blReturn = false;

            }
            finally
            {
                cmd.Dispose();
                SqlCon.Close();
                SqlCon.Dispose();
            }
            return blReturn;
        }

        /// <summary>
        /// 将定单设为已处理
        /// </summary>
        /// <param name="OrderID"></param>
        private void SetOrderProcessed(SqlCommand cmd, long OrderID)
        {
            // Runs on the caller's command, so it joins that command's transaction and replaces
            // its CommandText.
            cmd.CommandText = "update tOrder set Processed=1 where OrderID=" + OrderID.ToString();
            cmd.ExecuteNonQuery();
        }
        #region Properties
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }
        /// <summary>
        /// 总价
        /// </summary>
        public double AllMoney
        {
            get { return _AllMoney; }
            set { _AllMoney = value; }
        }

        public string ApplyPerson
        {
            get { return _ApplyPerson; }
            set { _ApplyPerson = value; }
        }
        public string ApplyTime
        {
            // Holds either "" or a "yyyy-MM-dd" string rather than a DateTime.
            get { return _ApplyTime; }
            set { _ApplyTime = value; }
        }
        /// <summary>
        /// 地区
        /// </summary>
        public string AreaID
        {
            get { return _AreaID; }
            set { _AreaID = value; }
        }
        /// <summary>
        /// 购货单号
        /// </summary>
        public string BillNO
        {
            get { return _BillNO; }
            set { _BillNO = value; }
        }
        /// <summary>
        /// 购货单ID
        /// </summary>
        public int BillOfBuyID
        {
            // Refurbish sets this from the row, and a successful insert sets it to the new
            // identity.
            get { return _BillOfBuyID; }
            set { _BillOfBuyID = value; }
        }
        /// <summary>
        /// 购货日期
        /// </summary>
        public System.DateTime BuyDate
        {
            get { return _BuyDate; }
            set { _BuyDate = value; }
        }
        /// <summary>
        /// 购货员ID
        /// </summary>
        public string BuyerID
        {
            get { return _BuyerID; }
            set { _BuyerID = value; }
        }
        /// <summary>
        /// 购货原因
        /// </summary>
        public string BuyReason
        {
            get { return _BuyReason; }
            set { _BuyReason = value; }
        }
        /// <summary>
        /// 会计撤销
        /// </summary>
        public int CancelStatus
        {
            // Loaded by Refurbish and written on both insert and update.
            get { return _CancelStatus; }
            set { _CancelStatus = value; }
        }
        /// <summary>
        /// 审核人
        /// </summary>
        public string CheckMan
        {
            get { return _CheckMan; }
            set { _CheckMan = value; }
        }

        public System.DateTime CheckTime
        {
            // Keeps DateTime's default value when the loaded row has no check time. It is used for
            // the check columns and the payment row only when Status is 1.
            get { return _CheckTime; }
            set { _CheckTime = value; }
        }


        public double CountAllMoney
        {
            // SaveBillOfBuy overwrites this with column 12 of the last tmpProList row, the same
            // value as FactAllMoney.
            get { return _CountAllMoney; }
            set { _CountAllMoney = value; }
        }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerID
        {
            get { return _CustomerID; }
            set { _CustomerID = value; }
        }
        /// <summary>
        /// 客户名
        /// </summary>
        public string CustomerName
        {
            get { return _CustomerName; }
            set { _CustomerName = value; }
        }


        public string DeptID
        {
            get { return _DeptID; }
            set { _DeptID = value; }
        }

        public double Discount
        {
            // Taken from column 10 of the last tmpProList row when a DataSet is supplied to
            // SaveBillOfBuy.
            get { return _Discount; }
            set { _Discount = value; }
        }
        public double FactAllMoney
        {
            get { return _FactAllMoney; }
            set { _FactAllMoney = value; }
        }
        /// <summary>
        /// 厂商经理
        /// </summary>
        public string FactoryDeputy
        {
            get { return _FactoryDeputy; }
            set { _FactoryDeputy = value; }
        }
        /// <summary>
        /// 收款方式
        /// </summary>
        public string GatheringTypeID
        {
            // Also supplies @PayTypeID for the upfront payment row, through ToDbValue.
            get { return _GatheringTypeID; }
            set { _GatheringTypeID = value; }
        }
        /// <summary>
        /// 交货日期
        /// </summary>
        public System.DateTime GiveDate
        {
            // Not loaded by Refurbish, and the insert and update both store null for it.
            get { return _GiveDate; }
            set { _GiveDate = value; }
        }
        /// <summary>
        /// 商品种类
        /// </summary>
        public string GoodsType
        {
            get { return _GoodsType; }
            set { _GoodsType = value; }
        }
        /// <summary>
        /// 是否结清
        /// </summary>
        public int IsPayAllMoney
        {
            // Written on update only when Status is 1. The insert always includes it.
            get { return _IsPayAllMoney; }
            set { _IsPayAllMoney = value; }
        }
        /// <summary>
        /// 客户联系人
        /// </summary>
        public string LinkMan
        {
            get { return _LinkMan; }
            set { _LinkMan = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo
        {
            get { return _Memo; }
            set { _Memo = value; }
        }

        public double NoPayMoney
        {
            get { return _NoPayMoney; }
            set { _NoPayMoney = value; }
        }
        /// <summary>
        /// 定单ID
        /// </summary>
        public int OrderID
        {
            // Refurbish resets it to 0. On insert, 0 is stored as null, and a positive value with
            // Status 1 marks that order processed.
            get { return _OrderID; }
            set { _OrderID = value; }
        }
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo
        {
            // Sent on update only when OrderID is nonzero. The insert does not write it.
            get { return _OrderNo; }
            set { _OrderNo = value; }
        }
        /// <summary>
        /// 定单类型
        /// </summary>
        public string OrderType
        {
            get { return _OrderType; }
            set { _OrderType = value; }
        }
        public double PayMoney
        {
            get { return _PayMoney; }
            set { _PayMoney = value; }
        }
        /// <summary>
        /// 开票人
        /// </summary>
        public string Payouter
        {
            get { return _Payouter; }
            set { _Payouter = value; }
        }
        /// <summary>
        /// 单据类型,新建，修改，删除
        /// </summary>
        public int ProcType
        {
            // Starts at 0 in both constructors, and only GetNewNo reads it.
            get { return _ProcType; }
            set { _ProcType = value; }
        }
        /// <summary>
        /// 质检人
        /// </summary>
        public string QcID
        {
            // Loaded by Refurbish but written by neither the insert nor the update.
            get { return _QcID; }
            set { _QcID = value; }
        }
        public string QualityMan
        {
            get { return _QualityMan; }
            set { _QualityMan = value; }
        }

        public int SequenceNum
        {
            get { return _SequenceNum; }
            set { _SequenceNum = value; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            // SaveBillOfBuy compares this with 1 to decide on check columns, order processing and
            // payment records.
            get { return _Status; }
            set { _Status = value; }
        }
        /// <summary>
        /// 库管员
        /// </summary>
        public string StoreMan
        {
            get { return _StoreMan; }
            set { _StoreMan = value; }
        }
        /// <summary>
        /// 电话
        /// </summary>
        public string Tel
        {
            get { return _Tel; }
            set { _Tel = value; }
        }
        /// <summary>
        /// 收支类别
        /// </summary>
        public string TransTypeID
        {
            get { return _TransTypeID; }
            set { _TransTypeID = value; }
        }
        /// <summary>
        /// 预付货款
        /// </summary>
        public double UpfrontMoney
        {
            // A positive value makes a checked save add one tBuyPay row for this amount.
            get { return _UpfrontMoney; }
            set { _UpfrontMoney = value; }
        }

        public string WriteMan
        {
            get { return _WriteMan; }
            set { _WriteMan = value; }
        }
        public System.DateTime WriteTime
        {
            // Keeps DateTime's default value when the loaded row has none, and is written as a
            // short date on save.
            get { return _WriteTime; }
            set { _WriteTime = value; }
        }
        #endregion
    }
}
