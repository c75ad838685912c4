/*
 * Reads and writes production master plans, wage-calculation sheet details and their piece-work
 * lines by building SQL text from properties or arguments and passing it to a ZDClass.Database
 * instance that each object creates for itself. In TPdMainPlan, DataList copies one
 * tProductMainPlan row into the string properties, and AddMainSheet, UpMainSheet and
 * UpdateMainPlanSheet write those properties back, so the properties must be filled before any
 * write. Paged reads go through ProcPages with a page size of 15 and return the page count through
 * an out parameter. Plan generation, worker assignment and calc-detail generation run as stored
 * procedures whose names are resolved by GetDBFuncFullName. TPdCalcWork derives from
 * TPdCalcDetail, so it reuses the header properties and adds fields for the piece-work lines.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;

namespace  Com.Beldador.Storage
{
	/// <summary>
	/// Summary description for TPdMainPlan.
	/// </summary>
	public class TPdMainPlan : TBaseProduce 
		{

			public TPdMainPlan()
			{
			}

			/// <summary>
			/// Every query in TPdMainPlan goes through this instance, which the field initializer
			/// creates once per TPdMainPlan object.
			/// </summary>
			ZDClass.Database db = new ZDClass.Database();

            public static DataSet Dsprint = null;
        
            #region 私有成员

            /// <summary>
            /// All plan fields are strings, including numeric ones. Their text is pasted into SQL,
            /// so each value must already be valid for the column it lands in.
            /// </summary>
            private string _SheetID;        //生产计划单ID
            private string _SheetNo;        //生产计划单号
            /// <summary>
            /// AddMainSheet and both update methods insert this value without quotes, so it must
            /// hold numeric text.
            /// </summary>
            private string _PlanType;       //计划类别
            private string _PlanDate;       //计划时间
            private string _pNo;            //生产批号
            private string _TableMan;       //制单人
            private string _RecordTime;     //制单日期
            private string _Status;         //状态
            private string _CheckMan;      //审核人
            private string _CheckDate;     //审核时间
            /// <summary>
            /// This value is inserted without quotes like PlanType. An empty string leaves a gap in
            /// the statement, and the database rejects it.
            /// </summary>
            private string _TotalMoney;     //总金额
            private string _Memo;

            #endregion

            #region 公共属性定义

            /// <summary>
            /// The properties below are plain get/set pairs with no validation. Whatever they hold
            /// goes straight into the SQL built by the write methods.
            /// </summary>
            public string SheetID
            {
                set
                {
                    this._SheetID = value;
                }
                get
                {
                    return this._SheetID;
                }
            } 

            public string SheetNo
            {
                set
                {
                    this._SheetNo = value;
                }
                get
                {
                    return this._SheetNo;
                }
            } 

            public string PlanType
            {
                set
                {
                    this._PlanType = value;
                }
                get
                {
                    return this._PlanType;
                }
            } 

            public string PlanDate
            {
                set
                {
                    this._PlanDate = value;
                }
                get
                {
                    return this._PlanDate;
                }
            } 

            public string pNo
            {
                set
                {
                    this._pNo = value;
                }
                get
                {
                    return this._pNo;
                }
            } 

            public string TableMan
            {
                set
                {
                    this._TableMan = value;
                }
                get
                {
                    return this._TableMan;
                }
            } 

            public string RecordTime
            {
                set
                {
                    this._RecordTime = value;
                }
                get
                {
                    return this._RecordTime;
                }
            } 

            public string Status
            {
                set
                {
                    this._Status = value;
                }
                get
                {
                    return this._Status;
                }
            } 

            public string CheckMan
            {
                set
                {
                    this._CheckMan = value;
                }
                get
                {
                    return this._CheckMan;
                }
            } 

            public string  CheckDate
            {
                set
                {
                    this._CheckDate = value;
                }
                get
                {
                    return this._CheckDate;
                }
            } 

            public string TotalMoney
            {
                set
                {
                    this._TotalMoney = value;
                }
                get
                {
                    return this._TotalMoney;
                }
            }

            public string Memo
            {
                get{return _Memo;}
                set{_Memo = value;}
            }

            #endregion

            /// <summary>
            ///  销售订单生产计划单修改后刷新操作
            /// </summary>
            /// <returns></returns>
            public override int Refurbish()
            {
                return 0;
            }
        
            /// <summary>
            /// 获取新单号
            /// </summary>
            /// <returns></returns>
            public override string GetNewNO()
            {
                return null;
            }

            #region 获得销售订单生产计划单

            /// <summary>
            /// 获得销售订单生产计划单
            /// </summary>
            /// <param name="CurrentPageIndex">当前页</param>
            /// <param name="pag">总页数</param>
            /// <returns></returns>
            public DataSet GetPages(int CurrentPageIndex,out int pag)
            {
                // Lists rows from tProductPlan, not tProductMainPlan, and keeps only PlanType=0.
                // SheetID is passed as the key column and "SheetNo desc" as the ordering. Each
                // page holds 15 rows, and pag receives the page count from ProcPages.
                return db.ProcPages( "select SheetID,SheetNo,SalesOrderNO,RecordTime,StartWorkTime,FinishWorkTime,ClientName,PNO," + 
                    "CreatTablePerson,Status,CheckPerson,CheckDate,TotalMoney,Memo from tProductPlan where PlanType=0" ,
                    "SheetID", "SheetNo desc", CurrentPageIndex, 15, out pag );
            }

            /// <summary>
            /// 销售订单生产计划单
            /// </summary>
            /// <param name="where">sql条件</param>
            /// <param name="CurrentPageIndex">当前页</param>
            /// <param name="pag">总页数</param>
            /// <returns></returns>
            public DataSet GetSerchPages(string where, int CurrentPageIndex,out int pag)
            {

                // The where text is appended right after "PlanType=0 ", so it must start with a
                // connective such as "and ClientName like '%x%'". An empty string lists every
                // PlanType=0 row. The ordering argument is empty here, unlike GetPages.
                return db.ProcPages( "select SheetID,SheetNo,SalesOrderNO,RecordTime,StartWorkTime,FinishWorkTime,ClientName,PNO," + 
                    "CreatTablePerson,Status,CheckPerson,CheckDate,TotalMoney,Memo from tProductPlan where PlanType=0 " + where,
                    "SheetID", "", CurrentPageIndex,15, out pag );
            }

            #endregion

            /// <summary>
            ///  根据销售订单生成生产计划单
            /// </summary>
            public void CreatePlan(string SheetID,string OrderNO)
            {
                // A non-numeric or empty SheetID throws FormatException here, and a value past
                // Int32 range throws OverflowException. Both happen before any database call and
                // outside the try block, so they are not wrapped.
                int sID = int.Parse(SheetID);

                // The parameter types and sizes (Int of 4 bytes, VarChar of 50) must match the
                // declaration of sp_AddPdplan.
                SqlParameter[] pms = 
                    {
                        db.MakeInParam("@SheetID",SqlDbType.Int,4,sID),
                        db.MakeInParam("@OrderNO",SqlDbType.VarChar,50,OrderNO)
                    };
                try
                {
                    db.RunProc(ZDClass.Database.GetDBFuncFullName("sp_AddPdplan"), pms);

                }
                catch(Exception ex)
                {
                    // Any failure from the procedure call is rethrown with a generic message. The
                    // original exception is kept as InnerException, so callers should inspect it
                    // for the real cause.
                    throw new Exception("存储过程执行错误!",ex);
                }
                
            }
            /// <summary>
            /// 根据计划号更改订单
            /// </summary>
            /// <param name="OrderNo"></param>
            /// <returns></returns>
            public int SetOrder(string OrderNo)
            {
                string sSQL;
                // Moves the order with this OrderNo to status 4 and returns whatever
                // UpdateDataBase reports. SetOrderPlan does the same with status 6, so the two
                // methods differ only in the status value they write.
                sSQL = "update tOrder set Status = 4 where OrderNo='" + OrderNo + "'";
                return db.UpdateDataBase(sSQL);
            }
            
            /// <summary>
            /// 根据计划号更改订单[自动运算采购计划]
            /// </summary>
            /// <param name="OrderNo"></param>
            /// <returns></returns>
            public int SetOrderPlan(string OrderNo)
            {
                string sSQL;
                // Writes status 6 instead of the 4 used by SetOrder. The summary ties this variant
                // to automatic purchase-plan calculation.
                sSQL = "update tOrder set Status = 6 where OrderNo='" + OrderNo + "'";
                return db.UpdateDataBase(sSQL);
            }

            /// <summary>
            /// 获取当前主计划表的编号
            /// </summary>
            /// <param name="EmpID">经手人ID</param>
            /// <returns>单号</returns>
            public string GetSheetNo(string EmpID)
            {
                // Hands RowCounts the table, key column, number column and a sheet code from
                // TGlobal.GetSheetCode for this employee and the SheetNo_PdMainPlan kind. The
                // string it returns is the sheet number.
                return ZDClass.Tools.RowCounts("tProductMainPlan","SheetID","SheetNo",TGlobal.GetSheetCode(EmpID,TGlobal.SheetNo_PdMainPlan,false));
            }

            /// <summary>
            /// 取得主计划表编号
            /// </summary>
            /// <param name="SheetNo"></param>
            /// <returns></returns>
            public string GetSheetID(string SheetNo)
            {
                string sSQL;
                DataView dvResult;

                // SheetNo is compared as quoted text. If several rows share the number, the first
                // row in the result is used.
                sSQL = "select * from tProductMainPlan where SheetNo = '" + SheetNo + "'";
                dvResult = new DataView( db.SelectDataBase(sSQL).Tables[0] );

                // When no row matches, the view is empty and indexing row 0 throws
                // IndexOutOfRangeException instead of returning null.
                return dvResult[0]["SheetID"].ToString();
            }

#region 生产计划主表方法

            /// <summary>
            /// 根据ID取得主计划表信息
            /// </summary>
            /// <param name="SheetID">主计划表编号</param>
            public void DataList(string SheetID)
            {
                DataView dvResult;

                // SheetID is inserted without quotes, so it must be numeric text. A missing row
                // makes the dvResult[0] accesses below throw IndexOutOfRangeException.
                dvResult = new DataView( db.SelectDataBase("select * from tProductMainPlan where SheetID = " + SheetID).Tables[0] );

                // Every column is converted with ToString. NULL columns (DBNull) become empty
                // strings, and date columns become text in the current culture's default format,
                // which the write methods later paste back inside quotes.
                this.SheetID = dvResult[0]["SheetID"].ToString();
                this.SheetNo = dvResult[0]["SheetNo"].ToString();
                this.PlanType = dvResult[0]["PlanType"].ToString();
                this.PlanDate = dvResult[0]["PlanDate"].ToString();
                this.pNo = dvResult[0]["pNo"].ToString();
                this.TableMan = dvResult[0]["TableMan"].ToString();
                this.RecordTime = dvResult[0]["RecordTime"].ToString();
                this.Status = dvResult[0]["Status"].ToString();
                this.CheckMan = dvResult[0]["CheckMan"].ToString();
                this.CheckDate = dvResult[0]["CheckDate"].ToString();
                this.TotalMoney = dvResult[0]["TotalMoney"].ToString();
                this.Memo = dvResult[0]["Memo"].ToString();
            }

            /// <summary>
            /// 添加主计划表的相应信息
            /// </summary>
            public int AddMainSheet()
            {
                // Status is always inserted as 0, which means not checked by IsCheck. CheckMan and
                // CheckDate are left out and stay unset until CheckSheet runs. SheetID is not
                // supplied; GetSheetID can look it up afterwards by SheetNo.
                return db.UpdateDataBase("insert into tProductMainPlan(SheetNo,PlanType,PlanDate,pNo,TableMan,RecordTime,Status,TotalMoney,Memo) " + 
                    "values('" + SheetNo + "'," + PlanType + ",'" + PlanDate + "','" + pNo + "','" + TableMan + "','" + RecordTime + "',0," + TotalMoney + ",'" + Memo + "')");

            }

            /// <summary>
            /// 修改主计划表的相应信息
            /// </summary>
            /// <param name="SheetID">主计划表编号</param>
            /// <returns>-1为失败，1为成功</returns>
            public int UpMainSheet(string SheetID)
            {
                // Rewrites PlanType, PlanDate, pNo, TableMan, RecordTime, TotalMoney and Memo.
                // SheetNo, Status, CheckMan and CheckDate are never touched by this method.
                return db.UpdateDataBase("update tProductMainPlan set PlanType=" + PlanType + ",PlanDate='" + PlanDate + "',pNo='" + pNo + "',TableMan='" + TableMan + 
                    "',RecordTime='" + RecordTime + "',TotalMoney=" + TotalMoney + ",Memo='"+ Memo + "' where SheetID=" + SheetID + "");
            }

            /// <summary>
            /// 更新主计划表的相应信息
            /// </summary>
            /// <param name="SheetID">主计划表编号</param>
            /// <returns></returns>
            public int UpdateMainPlanSheet(string SheetID)
            {
                // Sets the same seven columns as UpMainSheet in a different order, so the two
                // methods have the same effect on a row.
                return db.UpdateDataBase("UPDATE tProductMainPlan SET PlanType = " + PlanType + ",PlanDate = '" + PlanDate + "',PNO = '" + pNo + 
                    "',Memo = '" + Memo + "',TotalMoney = " + TotalMoney + ",TableMan = '" + TableMan + "',RecordTime = '" + RecordTime + "' where SheetID = " + SheetID);
            }

            /// <summary>
            /// 根据日期取得当前主计划表信息
            /// </summary>
            /// <param name="sToDay"></param>
            /// <returns></returns>
            public DataSet GetCurSheet(DateTime sToDay)
            {
                // The DateTime is turned into text by its default ToString, which follows the
                // current culture and includes the time. RecordTime is then compared for exact
                // equality, so a value at midnight only matches rows stamped at midnight.
                return db.SelectDataBase("select SheetNo,SheetID,PlanType,PlanDate,pNo,TableMan,RecordTime,Status,CheckMan,CheckDate,TotalMoney,Memo from tProductMainPlan where RecordTime='" + sToDay + "'");
            }

            /// <summary>
            /// 获取主计划表所有信息
            /// </summary>
            /// <returns></returns>
            public DataSet GetMainPages(string where, int CurrentPageIndex,out int pag)
            {
                // The always-present "SheetID <> 0" clause lets the where argument start with "and
                // ...". An empty where returns every row except SheetID 0, 15 per page, newest
                // SheetNo first.
                return db.ProcPages( "select SheetNo,SheetID,PlanType,PlanDate,pNo,TableMan,RecordTime,Status,CheckMan,CheckDate,TotalMoney,Memo from tProductMainPlan where SheetID <> 0 " + where,"SheetID", "SheetNo desc", CurrentPageIndex, 15, out pag );

            }

            /// <summary>
            /// 审核主计划表
            /// </summary>
            /// <returns></returns>
            public int CheckSheet(string SheetID,string CheckMan)
            {
                // Marks the sheet as checked with status 1 and records the checker and the current
                // date. Unlike the other methods, SheetID is quoted here.
                return db.UpdateDataBase("update tProductMainPlan set Status = 1,CheckMan='" + CheckMan + "',CheckDate = '" + System.DateTime.Now.ToString("yyy-MM-dd") + "' where SheetID = '" + SheetID + "'");
            }

            /// <summary>
            /// 根据ID删除主计划表信息
            /// </summary>
            /// <returns></returns>
            public int DelSheet(string SheetID)
            {
                // Detail rows are deleted first so that no tProductMainPlanDetail rows remain for
                // a removed master. A result of 0, meaning no details, still counts as success. A
                // negative result keeps the master row and returns -1.
                if (db.UpdateDataBase("delete from tProductMainPlanDetail where SheetID = " + SheetID + "") >= 0)
                {
                     return  db.UpdateDataBase("delete from tProductMainPlan where SheetID = " + SheetID + "");
                }
                else
                    return -1;
            }

            /// <summary>
            /// 判断表单是否审核
            /// </summary>
            /// <returns></returns>
            public bool IsCheck(string SheetID)
            {
                DataView dvResult;

                // A missing SheetID leaves the view empty, and the dvResult[0] access below throws
                // IndexOutOfRangeException.
                dvResult = new DataView( db.SelectDataBase("select Status from tProductMainPlan where SheetID = " + SheetID + "").Tables[0] );

                // Status "1" (set by CheckSheet) and status "2" both count as checked, while 0,
                // written by AddMainSheet, does not.
                return (dvResult[0]["Status"].ToString() =="1" || dvResult[0]["Status"].ToString() =="2");
            }

            /// <summary>
            /// 判断计划表单是否已下达
            /// </summary>
            /// <returns></returns>
            public bool IsSend(string DetailID)
            {
                DataView dvResult;

                // DetailID is a comma-separated list of ids pasted into IN(...), for example
                // "3,5,8". The ids are matched against tProductMainPlan.SheetID.
                dvResult = new DataView( db.SelectDataBase("select Status from tProductMainPlan where SheetID in(" + DetailID + ")").Tables[0] );

                int intRow = dvResult.Count;
                // Returns true at the first row whose status is "1". An empty list of matches, or
                // rows with any other status, ends in false.
                for (int i = 0; i < intRow; i++)
                {
                    if (dvResult[i]["status"].ToString() == "1")
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// 根据选择下达生产工人规划工作表并更改主计划表的状态
            /// </summary>
            /// <param name="DetailID">主计划表ID</param>
            /// <returns></returns>
            public bool CreatePdSendWorker(string SheetNo, string PlanID, string DetailID)
            {
                // PlanID is parsed before the try block, so a non-numeric value throws instead of
                // producing the false result.
                int pID = int.Parse(PlanID);

                SqlParameter[] pms = 
                    {
                        db.MakeInParam("@SheetNo", SqlDbType.VarChar, 50, SheetNo),
                        db.MakeInParam("@PlanID",SqlDbType.Int,8,pID),
                        db.MakeInParam("@DetailID",SqlDbType.VarChar,50,DetailID)
                    };
                try
                {
                    // The detail rows named in DetailID are set to status 1 only after the
                    // procedure returns without throwing. The two statements are separate calls.
                    db.RunProc(ZDClass.Database.GetDBFuncFullName("sp_CreatePdSendWorker"), pms);
                    db.UpdateDataBase("update tProductPlanDetail set status = 1 where DetailID in(" + DetailID + ")");

                    return true;
                }
                catch
                {
                    // Any exception from either statement is swallowed, so callers get only false
                    // and no error detail.
                    return false;
                }
            }

            /// <summary>
            /// 获取当前生产工人规划工作表的编号
            /// </summary>
            /// <param name="EmpID">经手人ID</param>
            /// <returns>单号</returns>
            public string GetSendWorkSheetNo(string EmpID)
            {
                // Works the same way as GetSheetNo but for the tSendWorker table and the
                // SheetNo_PdSendWorker sheet kind.
                return ZDClass.Tools.RowCounts("tSendWorker", "SheetID", "SheetNo", TGlobal.GetSheetCode(EmpID, TGlobal.SheetNo_PdSendWorker, false));
            }
#endregion

        }

    /// <summary>
    /// 生产工人工资核算明细表
    /// </summary>
    public class TPdCalcDetail
    {
        public TPdCalcDetail()
        {
        }
        /// <summary>
        /// TPdCalcDetail's own Database instance. Because it is private, TPdCalcDetail's methods
        /// keep using it even when called on a TPdCalcWork.
        /// </summary>
        ZDClass.Database db = new ZDClass.Database();

        #region 私有成员
        private string _SheetID;  //表单ID
        private string _EmpID;    //员工ID 
        private string _EmpName;  //工人姓名
        private string _pNo;      //生产批号
        private string _CalcDate; //核算日期 
        private string _StartDate;  //计件起始日期
        private string _CompleteDate;  //计件完成日期
        /// <summary>
        /// Kept as a double, unlike the string fields. AddCalcSheetDetail turns it into SQL text
        /// through its default ToString.
        /// </summary>
        private double _ManFee;  //金额

        #endregion

        #region 公共属性定义

        public string SheetID
        {
            set
            {
                this._SheetID = value;
            }
            get
            {
                return this._SheetID;
            }
        } 

        public string EmpID
        {
            set
            {
                this._EmpID = value;
            }
            get
            {
                return this._EmpID;
            }
        } 

        public string EmpName
        {
            set
            {
                this._EmpName = value;
            }
            get
            {
                return this._EmpName;
            }
        } 

        public string pNo
        {
            set
            {
                this._pNo = value;
            }
            get
            {
                return this._pNo;
            }
        } 

        public string CalcDate
        {
            set
            {
                this._CalcDate = value;
            }
            get
            {
                return this._CalcDate;
            }
        } 

        public string StartDate
        {
            set
            {
                this._StartDate = value;
            }
            get
            {
                return this._StartDate;
            }
        } 

        public string CompleteDate
        {
            set
            {
                this._CompleteDate = value;
            }
            get
            {
                return this._CompleteDate;
            }
        } 


        public double ManFee
        {
            set
            {
                this._ManFee = value;
            }
            get
            {
                return this._ManFee;
            }
        }

        #endregion

        #region 工资核算单明细表

        /// <summary>
        /// 根据选择生成工资核算单明细
        /// </summary>
        /// <param name="sID"></param>
        /// <param name="SheetID"></param>
        public void AddDetail(string sID,string SheetID)
        {
            // Int32.Parse runs while the parameter array is built, before the try block. A
            // non-numeric SheetID therefore throws FormatException directly, not the wrapped
            // exception, while sID is passed through unparsed as VarChar(50).
            SqlParameter[] pms = 
                    {
                        db.MakeInParam("@sID",SqlDbType.VarChar,50,sID),
                        db.MakeInParam("@SheetID",SqlDbType.Int,4,Int32.Parse(SheetID)),
                    };
            try
            {
                db.RunProc(ZDClass.Database.GetDBFuncFullName("sp_AddPdCalcDetail"), pms);

            }
            catch (Exception ex)
            {
                // Procedure failures are rethrown with a generic message, and the original
                // exception is kept as InnerException.
                throw new Exception("存储过程执行错误!", ex);
            }
        }

        /// <summary>
        /// 添加工资核算单明细表
        /// </summary>
        /// <returns>-1为失败，1为成功</returns>
        public int AddCalcSheetDetail()
        {
            // SheetID, EmpID and the three date values are inserted without quotes. Callers must
            // set the dates to already-quoted text or to NULL, and set the ids to numeric text.
            return db.UpdateDataBase("insert into tCalcSheetDetail(SheetID,EmpID,EmpName,pNo,CalcDate,StartDate,CompleteDate,ManFee) " + 
                "values(" + SheetID + "," + EmpID + ",'" + EmpName + "','" + pNo +"'," + CalcDate + "," + 
            StartDate + "," + CompleteDate + "," + ManFee + ")");
        }

        /// <summary>
        /// 获取工资核算单明细表
        /// </summary>
        /// <returns></returns>
        public DataSet  GetDetailPages(string where)
        {
            // Despite its name, where is only the SheetID value compared by equality, not a
            // condition clause.
            return db.SelectDataBase("select DetailID,EmpID,EmpName,pNo,CalcDate,StartDate,CompleteDate,ManFee from tCalcSheetDetail where SheetID = " + where + "");
        }

        /// <summary>
        /// 修改工资核算单明细
        /// </summary>
        /// <param name="pno">生产批号</param>
        /// <param name="calcdate">核算日期</param>
        /// <param name="startdate">计件起始日期</param>
        /// <param name="completedate">计件完成日期</param>
        /// <param name="detailid">明细ID</param>
        /// <returns>-1为失败，1为成功</returns>
        public int UpdateSheetDetail(string pno,string calcdate,string startdate,string completedate, string detailid)
        {
            // calcdate, startdate and completedate are inserted without quotes, so they must
            // arrive already quoted or as NULL. Only pno gets quotes added here.
            return db.UpdateDataBase("update tCalcSheetDetail set pNo = '" + pno +"',CalcDate = " + calcdate + 
                ",StartDate = " + startdate + ",CompleteDate = " + completedate + " where DetailID = " + detailid + "");
        }

        /// <summary>
        /// 根据DetailID删除工资核算单明细表信息
        /// </summary>
        /// <returns></returns>
        public int DelSheetDetail(string DetailID)
        {
            // First removes the tCalcDetail piece-work lines that belong to this detail, then the
            // tCalcSheetDetail row itself. A result of 0, meaning no lines, still counts as
            // success, while a negative result leaves the detail row and returns -1.
            if (db.UpdateDataBase("delete from tCalcDetail where DetailID = " + DetailID + "") >= 0)
            {
                return  db.UpdateDataBase("delete from tCalcSheetDetail where DetailID = " + DetailID + "");
            }
            else
                return -1;
        }

#endregion

    }

    /// <summary>
    /// 工资核算明细表[非表格]
    /// </summary>
    public class TPdCalcWork : TPdCalcDetail
    {
        public TPdCalcWork()
        {
        }

        /// <summary>
        /// A second Database instance, separate from the private one in TPdCalcDetail. Methods
        /// declared in this class use this one.
        /// </summary>
        ZDClass.Database db = new ZDClass.Database();

        #region 私有成员
        private string _CalcID;  //工资计件ID
        private string _GoodsID; //计件名称单号
        private string _Unit;   //计件单位
        /// <summary>
        /// Holds the DetailID of the tCalcSheetDetail row that owns these piece-work lines.
        /// uptCalcSheetDetail uses it as its key.
        /// </summary>
        private string _DetailID;
        private string _Number; //计件数量
        private string _Fee; //金额
        #endregion

        #region 公共属性定义

        public string CalcID
        {
            set
            {
                this._CalcID = value;
            }
            get
            {
                return this._CalcID;
            }
        } 

        public string GoodsID
        {
            set
            {
                this._GoodsID = value;
            }
            get
            {
                return this._GoodsID;
            }
        } 

        public string Unit
        {
            set
            {
                this._Unit = value;
            }
            get
            {
                return this._Unit;
            }
        } 

        public string DetailID
        {
            set
            {
                this._DetailID = value;
            }
            get
            {
                return this._DetailID;
            }
        } 

        public string Number
        {
            set
            {
                this._Number = value;
            }
            get
            {
                return this._Number;
            }
        } 

        public string Fee
        {
            set
            {
                this._Fee = value;
            }
            get
            {
                return this._Fee;
            }
        } 

        #endregion

        #region 获取工资计件单列表

        /// <summary>
        /// 根据明细ID取得工资核算单明细信息
        /// </summary>
        /// <param name="DetailID">明细ID</param>
        public void DataList(string DetailID)
        {
            DataView dvResult;
            string sSQL;

            // A missing DetailID leaves the view empty, and the dvResult[0] accesses below throw
            // IndexOutOfRangeException. SheetID and this object's DetailID property are not set by
            // this method.
            sSQL = "select * from tCalcSheetDetail where DetailID = " + DetailID + "";
            dvResult = new DataView( db.SelectDataBase(sSQL).Tables[0] );

            this.EmpID = dvResult[0]["EmpID"].ToString();
            this.EmpName = dvResult[0]["EmpName"].ToString();
            this.pNo = dvResult[0]["pNo"].ToString();
            // An empty value, meaning NULL in the database, stays an empty string. Any other value
            // is parsed back from its culture-formatted text and reformatted as yyyy-MM-dd, and
            // the next two lines do the same.
            this.CalcDate = (dvResult[0]["CalcDate"].ToString()==""?"":DateTime.Parse(dvResult[0]["CalcDate"].ToString()).ToString("yyyy-MM-dd"));
            this.StartDate = (dvResult[0]["StartDate"].ToString()==""?"":DateTime.Parse(dvResult[0]["StartDate"].ToString()).ToString("yyyy-MM-dd"));
            this.CompleteDate = (dvResult[0]["CompleteDate"].ToString()==""?"":DateTime.Parse(dvResult[0]["CompleteDate"].ToString()).ToString("yyyy-MM-dd"));
            // A NULL ManFee becomes an empty string, which double.Parse rejects with
            // FormatException.
            this.ManFee = double.Parse(dvResult[0]["ManFee"].ToString());
        }

        /// <summary>
        /// 获取工资计件单明细表
        /// </summary>
        /// <returns></returns>
        public DataSet  GetDetailPages(string where)
        {
            // where is the DetailID value. The inner join drops any tCalcDetail line whose GoodsID
            // has no matching tGoods row, so such lines never appear in the result.
            return db.SelectDataBase("select B.GoodsName,A.CalcID,B.GoodsCode,A.DetailID,A.GoodsID,A.Unit,A.Number,A.Fee from tCalcDetail as A inner join tGoods as B on A.GoodsID = B.GoodsID where A.DetailID =" + where);
        }

        /// <summary>
        /// 修改计件数量
        /// </summary>
        /// <returns></returns>
        public int uptCalcDetail()
        {
            // Only Number is written, keyed by CalcID, so both properties must be set first. Fee
            // and the sheet total are not recalculated here.
            return db.UpdateDataBase("update tCalcDetail set Number=" + Number + " where CalcID=" + CalcID )  ;
        }

        /// <summary>
        /// 更改总金额
        /// </summary>
        /// <returns></returns>
        public int uptCalcSheetDetail()
        {
            // Writes the ManFee property as the total for the detail row in DetailID. The caller
            // must work out the new total and set both properties first.
            return db.UpdateDataBase("update tCalcSheetDetail set ManFee=" + ManFee + " where DetailID=" + DetailID + ""); ;
        }

        #endregion

    }

}
