/*
 * Loads and saves per-customer yearly records in tYearTaskMoney (year, total money, start and end
 * dates, base rate), joined to tCustomer for a display name. The constructor that takes an ID sets
 * the table and key names, then calls Refurbish, which reads that one row through TaskList into
 * the properties and closes the reader and the DBClass connection. TaskAdd and TaskUpdate first
 * look for another row with the same Year and CustomerID and return -2 if one exists, -1 after
 * logging an exception, and otherwise the result of _ExecuteSQL. GetCustList pages a joined
 * listing ordered by Year descending.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;
using System.Web.UI.WebControls;

namespace Com.Beldador.Storage
{
	public class TCustTaskMoney : TCustomerAbout
	{
		//本地类私有变量
		private SqlDataReader dr;

		//本地类私有变量和属性
		private int _Year;
		public int Year
		{
			get{return _Year;}
			set{_Year = value;}
		}
		private double _TotalMoney;
		public double TotalMoney
		{
			get{return _TotalMoney;}
			set{_TotalMoney = value;}
		}
		private string _StartDate;
		public string StartDate
		{
			get{return _StartDate;}
			set{_StartDate = value;}
		}
		private string _EndDate;
		public string EndDate
		{
			get{return _EndDate;}
			set{_EndDate = value;}
		}
		private int _BaseRate;
		public int BaseRate
		{
			get{return _BaseRate;}
			set{_BaseRate = value;}
		}
		private string _CustName;
		public string CustName
		{
			get{return _CustName;}
			set{_CustName = value;}
		}
		private int _CustomerID1;
		public int CustomerID1
		{
			get{return _CustomerID1;}
			set{_CustomerID1 = value;}
		}

		//方法
		public TCustTaskMoney()
		{
			dr=null;
			// TableName and IDColumnName must be set before any query, because TaskAdd, TaskUpdate
			// and TaskList build their SQL from them.
			TableName="tYearTaskMoney";
			IDColumnName="TaskID";
		}
		public TCustTaskMoney(int piID)
		{
			dr=null;
			TableName="tYearTaskMoney";
			IDColumnName="TaskID";
			ID= piID;
			// Refurbish selects the row whose TaskID equals ID, so ID has to be assigned before
			// this call.
			Refurbish();
		}
		public override int Add()
		{
			return 0;
		}

		//列出年度计划列表
		public DataSet GetCustList(string sWhere,int iCurPage,int PageSize,out int iRecNums,out int iRecPages)
		{
			// sWhere is appended after WHERE as raw SQL, so the caller must pass a complete
			// condition such as "1=1" to list all rows; CustName here is the customer's ShortName,
			// while TaskList uses FullName.
			return DBClass.procedurePageQuery("SELECT Y.*,C.ShortName as CustName FROM tYearTaskMoney as Y INNER JOIN tCustomer as C ON Y.CustomerID=C.CustomerID WHERE " + sWhere, "TaskID","Year desc", iCurPage, PageSize,out iRecNums,out iRecPages);
		}
		public override SqlDataReader GetList(long pCustomerID)
		{
			return dr;
		}
		public SqlDataReader GetList(long pCustomerID,int pYear)
		{
			return dr;
		}

		//更新过程 
		public override int Refurbish()
		{
			SqlDataReader dr;
			dr = this.TaskList();
			// When no row matches, the properties keep their earlier values and the method still
			// returns 0.
			if( dr.Read()  )
			{
				this.Year= Convert.ToInt32(dr["Year"]);
				this.TotalMoney = Convert.ToDouble(dr["TotalMoney"]);
				this.StartDate = dr["StartDate"].ToString();
				this.EndDate = dr["EndDate"].ToString();
				this.BaseRate = Convert.ToInt32(dr["BaseRate"]);
				this.CustName = dr["CustName"].ToString();
				this.CustomerID1 = Convert.ToInt32(dr["CustomerID"]);
			}
			// The reader and the shared DBClass connection are closed whether or not a row was
			// read.
			dr.Close();
			DBClass.CloseConnection();
			return 0;
		}

		//增加
		public int TaskAdd(string sColumns, string sValues,int sYear,int sCustID)
		{
			string sSql = "select {0} from {1} where Year = {2} and CustomerID={3}";
			// For sYear 2010 and sCustID 5 this gives "select TaskID from tYearTaskMoney where
			// Year = 2010 and CustomerID=5".
			sSql = string.Format(sSql,"TaskID",base.TableName,sYear,sCustID);
			try
			{
				if (DBClass.dataSetQuery(sSql).Tables[0].Rows.Count>0)
				{
					// -2 tells the caller that a record for this year and customer already exists,
					// and nothing is inserted.
					return -2;
				}
				// sColumns and sValues are inserted verbatim, so they must match in count and
				// order.
				sSql = "insert into " + base.TableName + "(" + sColumns + ") values(" + sValues + ")";	
				return this._ExecuteSQL(sSql);
			}
			catch(Exception e)
			{
				// Any exception from the check or the insert is logged through TEProcess and
				// reported as -1.
				new TEProcess(e.Message).SaveExceptionInfo();
				return -1;
			}
		}
		//列出年度计划信息
		public SqlDataReader TaskList()
		{
			string sSql = "SELECT Y.*,C.FullName as CustName FROM tYearTaskMoney as Y INNER JOIN tCustomer as C ON Y.CustomerID=C.CustomerID WHERE TaskID="+base.ID;
			return DBClass.Query(sSql);
		}
		//修改
		public int TaskUpdate(string sSet,int sYear,int sCustID)
		{
			int ret = 0;
			string sSql = "select {0} from {1} where Year = {2} and CustomerID={3} and {4}<>{5}";
			// The extra {4}<>{5} clause leaves out the record being edited, so with ID 12 it adds
			// "and TaskID<>12" and saving without changing year or customer is not seen as a
			// duplicate.
			sSql = string.Format(sSql,"TaskID",base.TableName,sYear,sCustID,base.IDColumnName,base.ID);
			try
			{
				if (DBClass.dataSetQuery(sSql).Tables[0].Rows.Count>0)
				{
					return -2;
				}
				// sSet is a raw "column=value, ..." list placed after SET.
				sSql = "update " + base.TableName + " set " + sSet + " where " + base.IDColumnName + "=" +base.ID;
				ret = this._ExecuteSQL(sSql);
			}
			catch(Exception e)
			{
				ret = -1;
				new TEProcess(e).SaveExceptionInfo();
			}
			return ret;
		}
		public override int Update()
		{
			return 0;
		}
	}
}
