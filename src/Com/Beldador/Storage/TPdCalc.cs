/*
 * Reads and writes calculation sheets in tCalcSheet and runs the stored procedures that build and
 * compute their wage tables. All sheet fields are held as strings: DataList fills them from one
 * row, and AddCalcSheet and UpdateSheet write them back after quoting text through SqlText and
 * checking numeric fields through SqlNum. Most sheet-level calls parse the SheetID string to int
 * first, so non-numeric input fails before any SQL runs. CheckSheet sets Status to 1, which
 * IsChecked tests, and DelSheet removes a sheet's detail and link rows before the sheet itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// Summary description for TPdCalc.
	/// </summary>
	public class TPdCalc:TBaseProduce
	{
		/// <summary>
		/// Static, so one DataSet is shared by every instance and thread.
		/// </summary>
		public static DataSet Dsprint=null;
		/// <summary>
		/// Each instance creates its own Database helper, which every query below uses.
		/// </summary>
		Database db = new Database();

		public TPdCalc()
		{

		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string SqlText(string value)
		{
			// Doubling each quote keeps text inside a SQL string literal, for example O'Neil
			// becomes O''Neil; null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		private static string SqlNum(string value)
		{
			// Parses with invariant culture, so the decimal point is always '.', and
			// NumberStyles.Float also allows a sign and an exponent: "1e3" becomes "1000". Empty,
			// null or non-numeric text throws before any SQL is built.
			return decimal.Parse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		private static string SqlIntList(string value)
		{
			// Every comma-separated part must be an integer; int.Parse accepts surrounding spaces,
			// so "3, 7" becomes "3,7", while an empty part from a trailing comma throws
			// FormatException.
			string[] parts = value.Split(',');
			for (int i = 0; i < parts.Length; i++)
				parts[i] = int.Parse(parts[i]).ToString();
			return string.Join(",", parts);
		}

		#region "属性"
        private string _CheckDate;
		public string CheckDate
		{
            get{return _CheckDate;}
            set{ _CheckDate = value;}
		}

        private string _CheckPerson;
		public string CheckPerson
		{
            get{return _CheckPerson;}
            set{_CheckPerson = value;}
		}

		private string _ClassID;
		public string ClassID
		{
			get{return _ClassID;}
			set{_ClassID = value;}
		}

		private string _Memo;
		public string Memo
		{
			get{return _Memo;}
			set{_Memo = value;}
		}

		private string _pNo;
		public string pNo
		{
			get{return _pNo;}
			set{_pNo = value;}
		}

		private string _SendWorkID;
        public string SendWorkID
		{
            get{return _SendWorkID;}
            set{_SendWorkID = value;}
		}

		private string _SheetNo;
		public string SheetNo
		{
			get{return _SheetNo;}
			set{_SheetNo = value;}
		}

		private string _Status;
		public string Status
		{
			get{return _Status;}
			set{_Status = value;}
		}

		private string _TableDate;
		public string TableDate
		{
			get{return _TableDate;}
			set{_TableDate = value;}
		}

		private string _TableMan;
		public string TableMan
		{
			get{return _TableMan;}
			set{_TableMan = value;}
		}

        private string _ToManFee;
		public string ToManFee
		{
            get{return _ToManFee;}
            set{_ToManFee = value;}
		}

		#endregion

		/// <summary>
		/// 新增核算单
		/// </summary>
		/// <returns></returns>
		public int AddCalcSheet()
		{
			// SendWorkID, ClassID, ToManFee and Status go through SqlNum, so each must hold a
			// number. TableDate comes from the database's getDate(), not from the TableDate
			// property, and CheckPerson and CheckDate are left for CheckSheet.
			return db.UpdateDataBase("insert into tCalcSheet(" +
				"SheetNo," +
                "SendWorkID," +
				"pNo," +
				"ClassID," +
                "ToManFee," +
				"Status," +
				"Memo," +
				"TableMan," +
				"TableDate) values('"+
				SqlText(SheetNo)+"',"+
                SqlNum(SendWorkID)+",'"+
				SqlText(pNo)+"',"+
				SqlNum(ClassID)+","+
                SqlNum(ToManFee)+","+
				SqlNum(Status)+",'"+
				SqlText(Memo)+"','"+
				SqlText(TableMan)+"',getDate())");
		}

        /// <summary>
        /// 根据发工序单创建核算分表
        /// </summary>
        /// <param name="SheetID"></param>
        public void AddCreateCalcWage(string SheetID)
        {
            // Parsing first means a non-integer SheetID throws FormatException before the
            // procedure is reached.
            int SheetIDInt = int.Parse(SheetID);
			
            SqlParameter[] parm = new SqlParameter[1];
            parm[0] = db.MakeInParam("@SheetID",SqlDbType.Int,8, SheetIDInt);
			
            try
            {
                db.RunProc(Database.GetDBFuncFullName("sp_CreateCalcWage"),parm);
            }
            catch (Exception ex)
            {
                // Any failure of the procedure is rethrown as a general Exception that keeps the
                // original as InnerException; the other procedure calls here do the same.
                throw new Exception("存储过程执行错误!",ex);
            }
        }

        /// <summary>
        /// 核算工资过程(对当前核算人员进行核算)
        /// </summary>
        /// <param name="SheetID"></param>
        public void CalcWage(string SheetID)
        {
            int SheetIDInt = int.Parse(SheetID);
			
            SqlParameter[] parm = new SqlParameter[1];
            parm[0] = db.MakeInParam("@SheetID",SqlDbType.Int,8, SheetIDInt);
			
            try
            {
                db.RunProc(Database.GetDBFuncFullName("sp_CalcWage"),parm);
            }
            catch (Exception ex)
            {
                throw new Exception("存储过程执行错误!",ex);
            }
        }


		/// <summary>
		/// 审核核算单
		/// </summary>
        /// <param name="SheetID"></param>
		/// <param name="CheckPerson"></param>
		/// <returns></returns>
		public int CheckSheet(string SheetID,string CheckPerson)
		{
            // Status 1 is the value IsChecked looks for. CheckDate is the web server's
            // DateTime.Now turned into text by the current culture, unlike TableDate, which uses
            // the database clock.
            return db.UpdateDataBase("update tCalcSheet set Status = 1,CheckPerson='" + SqlText(CheckPerson) +
                "',CheckDate = '" + System.DateTime.Now + "' where SheetID = " + int.Parse(SheetID));
		}

        /// <summary>
        /// 将加工奖扣 更新到核算分表中
        /// </summary>
        /// <param name="SheetID"></param>
        /// <param name="IDs">加工奖扣IDs,IDs中用逗号分开</param>
        public void CreateCalcWageAdd(string SheetID, string IDs)
        {
            int SheetIDInt = int.Parse(SheetID);
			
            SqlParameter[] parm = new SqlParameter[2];
            parm[0] = db.MakeInParam("@SheetID",SqlDbType.Int,8, SheetIDInt);
            // IDs is passed unchanged as one varchar parameter; unlike GetEmpDoc's list, its items
            // are not checked one by one.
            parm[1] = db.MakeInParam("@EmpIDs",SqlDbType.VarChar,50, IDs);
			
            try
            {
                db.RunProc(Database.GetDBFuncFullName("sp_CreateCalcWageAdd"),parm);
            }
            catch (Exception ex)
            {
                throw new Exception("存储过程执行错误!",ex);
            }
        }


        /// <summary>
        /// 数据列表
        /// </summary>
        /// <param name="SheetID"></param>
        public void DataList(string SheetID)
        {
            // Only the first row is used, and a missing sheet makes dv[0] throw
            // IndexOutOfRangeException. Null columns, such as CheckPerson on an unchecked sheet,
            // become empty strings, which GetClassName and GetSendWorkNo treat as absent.
            DataSet ds = db.SelectDataBase("select * from tCalcSheet where SheetID = " + int.Parse(SheetID));
            DataView dv = new DataView(ds.Tables[0]);
            SheetNo = dv[0]["SheetNo"].ToString();
            ClassID = dv[0]["ClassID"].ToString();
            pNo = dv[0]["pNo"].ToString();
            ToManFee = dv[0]["ToManFee"].ToString();
            TableMan = dv[0]["TableMan"].ToString();
            TableDate = dv[0]["TableDate"].ToString();
            CheckPerson = dv[0]["CheckPerson"].ToString();
            CheckDate = dv[0]["CheckDate"].ToString();
            Memo = dv[0]["Memo"].ToString();
            Status = dv[0]["Status"].ToString();
            SendWorkID = dv[0]["SendWorkID"].ToString();
        }

        /// <summary>
		/// 删除核算单
		/// </summary>
		/// <param name="SheetID"></param>
		/// <returns></returns>
		public int DelSheet(string SheetID)
		{
			// Details go first because this subquery finds them through tCalcSheetDetail; deleting
			// the link rows first would leave those tCalcDetail rows unreachable. A negative
			// result stops the method with -1.
			if (db.UpdateDataBase("delete from tCalcDetail where DetailID in (select DetailID from tCalcSheetDetail where SheetID=" + int.Parse(SheetID) + ")") < 0)
			{
				return -1;
			}

            if (db.UpdateDataBase("delete from tCalcSheetDetail where SheetID = " + int.Parse(SheetID)) < 0)
                return 1;

			return db.UpdateDataBase("delete from tCalcSheet where SheetID = " + int.Parse(SheetID));
		}


        /// <summary>
        /// 获取核算总费用
        /// </summary>
        /// <param name="SheetID"></param>
        /// <returns></returns>
        public string GetCalcFee(string SheetID)
        {
            string Fee;
            int SheetIDInt = int.Parse(SheetID);
			
            SqlParameter[] parm = new SqlParameter[2];
            parm[0] = db.MakeInParam("@SheetID",SqlDbType.Int,8, SheetIDInt);
            // The procedure returns the total through this float output parameter; after the call
            // its Value is turned into text, and a DBNull gives an empty string.
            parm[1] = db.MakeOutParam("@Fee",SqlDbType.Float,12);
			
            try
            {
                db.RunProc(Database.GetDBFuncFullName("sp_GetCalcFee"),parm);
                Fee = parm[1].Value.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("存储过程执行错误!",ex);
            }
            return Fee;
        }


        /// <summary>
        /// 获取班组员工信息
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public DataSet GetClassEmpDoc(string ClassID)
        {
            return db.SelectDataBase("select * from tCompanyEmployee where ClassID =" + ClassID);
        }

        /// <summary>
        /// 获取核算单班组名称
        /// </summary>
        /// <returns></returns>
        public string GetClassName()
        {
            // Uses the ClassID loaded by DataList; an empty ClassID returns an empty name without
            // a query, while an unknown one throws when dv[0] is read.
            if (ClassID != "")
            {
                DataSet ds = db.SelectDataBase("select ClassName from tClassDoc where ClassID = " + ClassID);
                DataView dv =new DataView(ds.Tables[0]);
                return dv[0]["ClassName"].ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取班组名称
        /// </summary>
        /// <param name="sClassID"></param>
        /// <returns></returns>
        public string GetClassName(string sClassID)
        {
            // Same lookup as the parameterless overload, but for a given ClassID.
            if (sClassID != "")
            {
                DataSet ds = db.SelectDataBase("select ClassName from tClassDoc where ClassID = " + sClassID);
                DataView dv =new DataView(ds.Tables[0]);
                return dv[0]["ClassName"].ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取员工的工厂ID
        /// </summary>
        /// <param name="EmpID"></param>
        /// <returns></returns>
        public string GetCompID(string EmpID)
        {
            // An empty EmpID returns an empty string; an EmpID with no employee row throws at
            // dv[0].
            if (EmpID != "")
            {
                DataSet ds = db.SelectDataBase("select CompID from tCompanyEmployee where EmpID =" + EmpID);
                DataView dv =new DataView(ds.Tables[0]);
                return dv[0]["CompID"].ToString();
            }
            return "";

        }

        /// <summary>
        /// 获取员工信息
        /// </summary>
        /// <param name="sID"></param>
        /// <returns></returns>
        public DataSet GetEmpDoc(string sID)
        {
            // SqlIntList turns "3,7" into IN(3,7) and throws on any non-integer item.
            return db.SelectDataBase("select * from tCompanyEmployee where EmpID in(" + SqlIntList(sID) + ")");
        }

        public override string GetNewNO()
        {
            return null;
        }
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="where"></param>
        /// <param name="CurrentPageIndex"></param>
        /// <param name="pag"></param>
        /// <returns></returns>
        public DataSet GetPages(string where,int CurrentPageIndex,out int pag)
        {
            // The where text follows SheetID<>0, so it must be empty or start with an operator
            // such as " and ". Send-work number and class name come from per-row subqueries; pages
            // hold 15 rows, highest SheetID first.
            return db.ProcPages(
                "select SheetID," +
                "SheetNo," +
                "(select SheetNo from tSendWorker where SheetID=A.SendWorkID)as SendWorkNo," +
                "(select ClassName from tClassDoc where ClassID=A.ClassID)as ClassName," +
                "pNo," +
                "ToManFee," +
                "Status," +
                "CheckPerson," +
                "CheckDate," +
                "Memo" +
                " from tCalcSheet A where SheetID<>0 "+where,
                "SheetID",
                "SheetID desc",
                CurrentPageIndex,
                15,
                out pag);
        }

        /// <summary>
        /// 获取关联的发工序单号
        /// </summary>
        /// <returns></returns>
        public string GetSendWorkNo()
        {
            if (SendWorkID != "")
            {
                // Resolves the tSendWorker sheet number from the SendWorkID set by DataList; an
                // unknown ID throws at dv[0].
                DataSet ds = db.SelectDataBase("select SheetNo from tSendWorker where SheetID = " + SendWorkID);
                DataView dv =new DataView(ds.Tables[0]);
                return dv[0]["SheetNo"].ToString();
            }
            return "";
        }

		/// <summary>
		/// 根据单据编号获取核算单ID
		/// </summary>
		/// <returns>SheetID</returns>
		public string GetSheetID(string SheetNo)
		{
			// Returns the first matching sheet's ID; an unknown SheetNo throws at dv[0].
			DataSet ds= db.SelectDataBase("select * from tCalcSheet where SheetNo = '"+SqlText(SheetNo)+"'");
			DataView dv =new DataView(ds.Tables[0]);
            return dv[0]["SheetID"].ToString();
		}

		/// <summary>
		/// 获取核算单号
		/// </summary>
		/// <param name="EmpID"></param>
		/// <returns></returns>
		public string GetSheetNo(string EmpID)
		{
			// Passes the table, key column, number column and the code that TGlobal.GetSheetCode
			// builds for EmpID to Tools.RowCounts, which produces the number.
			return Tools.RowCounts("tCalcSheet", "SheetID", "SheetNo", TGlobal.GetSheetCode(EmpID,TGlobal.SheetNo_PdCalc,false));
		}

		/// <summary>
		/// 判断核算单是否已经核算
		/// </summary>
		/// <param name="SheetID"></param>
		/// <returns></returns>
		public bool IsChecked(string SheetID)
		{
			DataSet ds = db.SelectDataBase("select Status from tCalcSheet where SheetID = "+int.Parse(SheetID));
			DataView dv =new DataView(ds.Tables[0]);
			// Any Status other than "1", including null, counts as not checked; a missing sheet
			// throws.
			return dv[0]["Status"].ToString()=="1";
		}

        /// <summary>
        /// 判断发工序单是否已经核算过
        /// </summary>
        /// <param name="WorkID"></param>
        /// <returns></returns>
        public bool IsSendWorkCalc(string WorkID)
        {
            DataSet ds = db.SelectDataBase("select * from tCalcSheet where SendWorkID = "+WorkID);
            DataView dv =new DataView(ds.Tables[0]);
            // True when at least one calculation sheet references WorkID, which shows that the
            // send-work sheet has already been used.
            return !(dv.Count==0);
        }

        public override int Refurbish()
        {
            return 0;
        }
        /// <summary>
		/// 更新核算单
		/// </summary>
		/// <param name="SheetID"></param>
		/// <returns></returns>
		public int UpdateSheet(string SheetID)
		{
			// Status, TableMan, TableDate and the check fields are left untouched; the numeric
			// fields again pass through SqlNum.
			return db.UpdateDataBase("update tCalcSheet set SheetNo = '"+SqlText(SheetNo)+
                "' ,SendWorkID = "+SqlNum(SendWorkID)+
				" ,ClassID = "+SqlNum(ClassID)+
				" ,pNo       = '"+SqlText(pNo)+
                "' ,ToManFee  = " + SqlNum(ToManFee) +
				" ,Memo       = '"+SqlText(Memo)+
				"' where SheetID = "+int.Parse(SheetID));
		}

	}
}
