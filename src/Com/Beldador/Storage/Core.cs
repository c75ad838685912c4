/*
 * Builds SQL text for one table from the table name, key column, current ID and sort settings that
 * a subclass stores through the protected properties, and runs it through the static
 * ZDClass.Database helpers. Most write methods go through _ExecuteSQL, which logs any exception
 * with TEProcess and turns it into -1. The overloads that check uniqueness first query for a
 * clashing value and return -2 without writing. Subclasses must set TableName and IDColumnName,
 * and must set ID before calling the single-record Delete, Update or getObjInfo. TBaseProduce adds
 * bill fields and requires subclasses to implement GetNewNO.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// TBaseObject类
	/// 专门用来处理Lxtx Storage管理系统中数据库的文件类
	/// </summary>
	public abstract class TBaseObject
	{
		///
        /// 刷新数据对象
		///

        public  abstract int Refurbish();

		/// <summary>
		/// 对象ID
		/// </summary>
		private int _ID=0;
		/// <summary>
		/// 对象ID的字段名称
		/// </summary>
		private string _IDColumnName="";
		/// <summary>
		/// 用于显示排序的字符串
		/// </summary>
		private string _SortString="";
		/// <summary>
		/// 排序的方式
		/// </summary>
		private string _SortType="U";
		/// <summary>
		/// 操作的数据表的名称
		/// </summary>
		private string _TableName="";
		/// <summary>
		/// 单据是否有效
		/// </summary>
		private bool _Valid=false;

   
		///
		#region 构造函数
		/// 无参构造函数，以及参数数量的构造函数，要保证他们不能使其它程序初始化TBaseObject。

		protected TBaseObject():base()
		{

		}

		#endregion

		/// <summary>
		/// 执行sql语句并返回影响行数
		/// </summary>
		/// <param name="pstrSQL">sql语句</param>
		/// <returns>影响行数</returns>
		protected int _ExecuteSQL(string pstrSQL)
		{
			//执行sql语句，失败时返回-1
			int intincidence=0;
			// The result is 0 when SQLOperation does not throw and -1 when it does; it is a
			// success flag, not a count of affected rows.
			try
			{
                ZDClass.Database.SQLOperation(pstrSQL);
			}
			catch(Exception objError)
			{
				intincidence=-1;
				// The exception is handed to TEProcess and saved, not rethrown, so callers see
				// only -1.
				TEProcess objEProcess=new TEProcess(objError);
				objEProcess.SaveExceptionInfo();
			}
			return intincidence;
		}
		
		////
		///
		///增加一条新的纪录
		///

		public int Add(string sColumns, string sValues)
		{
            // Columns and values are spliced in as given, so sValues must already hold SQL
            // literals, e.g. sColumns "Name,Qty" with sValues "'Bolt',5".
            string sSQL = "insert into " + this._TableName + "(" + sColumns + ") values(" + sValues + ")";
			return _ExecuteSQL(sSQL);
		}

		////
		///
		///增加一条新的纪录
		///

		public int Add(string sColumns, string sValues, struUniqueDescribe pUnique)
		{
			int intincidence=0;
			// Looks for an existing row with the same value in the unique field; single quotes in
			// the value are doubled, so O'Neil is searched for as 'O''Neil'.
			string sSQL="select {0} from {1} where {2} = '{3}'";
			sSQL=String.Format(sSQL ,pUnique.pstrField.ToString(),_TableName,pUnique.pstrField.ToString(),pUnique.pstrValue.ToString().Replace("'","''"));
			try
			{
                // Any matching row stops the insert and returns -2, which callers can tell apart
                // from -1 for an error.
                if (ZDClass.Database.dataSetQuery(sSQL).Tables[0].Rows.Count > 0)
                {
                    return -2;//数据重复
                }

				sSQL="insert into "+this._TableName+"("+sColumns+") values("+sValues+")";
				intincidence=_ExecuteSQL(sSQL);
			}
			catch(Exception objError)
			{
				// Reached only when the check query throws; a failing insert is already caught
				// inside _ExecuteSQL and arrives as -1 without coming here.
				intincidence=-1;
				TEProcess objEProcess=new TEProcess(objError);
				objEProcess.SaveExceptionInfo();
			}
			return intincidence;
		}

		////
		///
		///删除指定的纪录(_IDColumnName和_ID确认主键)
		///

		public  int Delete()
		{
            // Deletes the row whose key equals the current ID, so ID must be set first; while ID
            // is still 0 the statement targets key 0.
            StringBuilder sbd = new StringBuilder();
			sbd.Append("delete from ");
			sbd.Append(_TableName);
			sbd.Append(" where ");
			sbd.Append(_IDColumnName);
			sbd.Append("=");
			sbd.Append(_ID.ToString());
			return _ExecuteSQL(sbd.ToString());
		}

		////
		///
		///删除指定的纪录
		///

		public int Delete(int piObjID)
		{
			string sSQL="delete from "+this._TableName+" where "+this._IDColumnName+"="+piObjID.ToString();
			return _ExecuteSQL(sSQL);
		}


		////
		///
		///删除指定的纪录
		///

		public  int Delete(string psIDS)
		{
            // psIDS is placed inside in(...), so it must be a comma-separated list such as
            // "3,7,9".
            string sSQL = "delete from " + this._TableName + " where " + this._IDColumnName + " in(" + psIDS + ")";
			return _ExecuteSQL(sSQL);
		}


		////
		///
		///删除指定的纪录
		///

		public  int Delete(string pstrWhere, int piTemp)
		{
			// pstrWhere is appended after where as raw SQL, so it decides which rows go.
			string sSQL="delete from "+this._TableName+" where "+pstrWhere;
			return _ExecuteSQL(sSQL);
		}
		
		////
		///
		///获取记录列表
		///

		public virtual DataSet getList()
		{
			DataSet dsDataSet = new DataSet();
            StringBuilder strSQL = new StringBuilder();
			strSQL.Append("select * from ");
			strSQL.Append(_TableName);
			// An empty SortString leaves the query unordered. Otherwise SortType "D" adds desc,
			// and because the SortType setter upper-cases, "d" also works: SortString "Name" with
			// SortType "d" gives select * from T order by Name desc.
			if(_SortString!="")
			{

				strSQL.Append(" order by ");
				strSQL.Append(_SortString);
				if(_SortType=="D")
				{
					//默认的排序类型,如果等于"D"，则为降序排列
					strSQL.Append(" desc");
				}
			}		
			// The query runs directly, so unlike _ExecuteSQL any error here reaches the caller.
			dsDataSet=ZDClass.Database.dataSetQuery(strSQL.ToString());
			return dsDataSet;
		}

		////
		///
		///获取记录列表
		///

		public DataSet getList(int CurPage,int PageSize,out int RecNums,out int RecPages)
		{	
			// Paging is handed to procedurePageQuery with the key column as the paging column;
			// RecNums and RecPages are filled by that call.
			return ZDClass.Database.procedurePageQuery(getListSQL(),this._IDColumnName,CurPage,PageSize,out RecNums,out RecPages);
		}

		////
		///
		///获取记录列表
		///

		public DataSet getListProcPage(string strSQL,string strIDColName,int CurPage,int PageSize,out int RecNums,out int RecPages)
		{
			// With no SortString, the overload without a sort argument is used; otherwise
			// SortString is passed as the sort expression, and SortType is not consulted here.
			if(this.SortString.Equals(""))
			{
				return ZDClass.Database.procedurePageQuery(strSQL,strIDColName,CurPage,PageSize,out RecNums,out RecPages);
			}
			else
				return ZDClass.Database.procedurePageQuery(strSQL,strIDColName,this.SortString,CurPage,PageSize,out RecNums,out RecPages);
		}

		/// <summary>
		/// 获取列表的记录
		/// </summary>
		/// <returns>SQL查询语句</returns>
		private string getListSQL()
		{
            // Builds the same text as getList, for use by the paged getList.
            StringBuilder strSQL = new StringBuilder();
			strSQL.Append("select * from ");
			strSQL.Append(_TableName);
			if(_SortString!="")
			{

				strSQL.Append(" order by ");
				strSQL.Append(_SortString);
				if(_SortType=="D")
				{
					//默认的排序类型,如果等于"D"，则为降序排列
					strSQL.Append(" desc");
				}
			}
			return strSQL.ToString();
		}
		
		////
		///
		///获取指定的一份单据
		///

		public SqlDataReader getObjInfo()
		{
            // The reader is returned open; Insert shows the release order used in this class:
            // close the reader, then call ZDClass.Database.Close().
            StringBuilder strSQL = new StringBuilder();
			strSQL.Append("select * from ");
			strSQL.Append(_TableName);
			strSQL.Append(" where ");
			strSQL.Append(_IDColumnName);
			strSQL.Append("=");
			strSQL.Append(_ID.ToString());
            return ZDClass.Database.Query(strSQL.ToString());
		}

		////
		///
		///增加一条新的纪录(增加自动编号)
		///

		public int Insert(string sColumns, string sValues)
		{
			int intincidence=-1;
			SqlDataReader myDataReader;
			// Appending select @@IDENTITY makes the same batch return the identity value the
			// insert generated, which the loop below reads.
			string sSQL="insert into "+this._TableName+"("+sColumns+") values("+sValues+");select @@IDENTITY";
			myDataReader=ZDClass.Database.Query(sSQL);
			// If no row comes back the result stays -1; if several rows are read, the last one
			// wins.
			while(myDataReader.Read())
			{
				intincidence=int.Parse(myDataReader[0].ToString());	
			}
			myDataReader.Close();
			ZDClass.Database.Close();
			return intincidence;
		}
		
		////
		///
		///更新一份单据
		///

		public int Update(string psSet)
		{
            // psSet is raw SQL applied to the row keyed by the current ID, e.g.
            // "Qty=5,Name='Bolt'".
            StringBuilder strSQL = new StringBuilder();
			strSQL.Append("update ");
			strSQL.Append(_TableName);
			strSQL.Append(" set ");
			strSQL.Append(psSet);
			strSQL.Append(" where ");
			strSQL.Append(_IDColumnName);
			strSQL.Append("=");
			strSQL.Append(_ID.ToString());
			return _ExecuteSQL(strSQL.ToString());
		}
		
		////
		///
		///更新一份单据(检查唯一性)
		///

		public int Update(string sSet, struUniqueDescribe pUnique)
		{
			int intincidence=0;
			// The extra {4}<>{5} test leaves out the record being updated, so keeping its own
			// value does not count as a duplicate.
			string sSQL="select {0} from {1} where {2} = '{3}' and {4}<>{5}";
			sSQL=String.Format(sSQL ,pUnique.pstrField.ToString(),_TableName,pUnique.pstrField.ToString(),pUnique.pstrValue.ToString().Replace("'","''"),_IDColumnName,_ID);
			try
			{
                if (ZDClass.Database.dataSetQuery(sSQL).Tables[0].Rows.Count > 0)
                {
                    return -2;//数据重复
                }
				sSQL="update "+this._TableName+" set "+sSet+" where "+this._IDColumnName+"="+this._ID;
				intincidence=this._ExecuteSQL(sSQL);
			}
			catch(Exception objError)
			{
				intincidence=-1;
				TEProcess objEProcess=new TEProcess(objError);
				objEProcess.SaveExceptionInfo();
			}
			return intincidence;
		}
		
		////
		///
		///按条件更新纪录
		///

		public int Update(string sSet, string sWhere)
		{
			string sSQL="update "+this._TableName+" set "+sSet+" where "+sWhere;
			return _ExecuteSQL(sSQL);
		}

		////
		///
		///按条件更新纪录(检查唯一性)
		///

		public int Update(string sSet, string sWhere, struUniqueDescribe pUnique)
		{
			int intincidence=0;
			string sSQL="select {0} from {1} where {2} = '{3}' and {4}<>{5}";
			// The duplicate check leaves out only the row with the current ID, while the update
			// itself applies to every row that matches sWhere.
			sSQL=String.Format(sSQL ,pUnique.pstrField.ToString(),_TableName,pUnique.pstrField.ToString(),pUnique.pstrValue.ToString().Replace("'","''"),_IDColumnName,ID);
			try
			{
                if (ZDClass.Database.dataSetQuery(sSQL).Tables[0].Rows.Count > 0)
                {
                    return -2;//数据重复
                }
				sSQL="update "+this._TableName+" set "+sSet+" where "+sWhere;
				intincidence=this._ExecuteSQL(sSQL);
			}
			catch(Exception objError)
			{
				intincidence=-1;
				TEProcess objEProcess=new TEProcess(objError);
				objEProcess.SaveExceptionInfo();
			}
			return intincidence;
		}

		////
		///
		///对象的属性
		///

		public  int ID
		{
			///
			#region 获取_ID
			/// 获取对象的ID

			get
			{
				// The current key value; Delete(), getObjInfo, Update(psSet), Update(sSet,
				// pUnique) and the duplicate check of Update(sSet, sWhere, pUnique) all read it.
				return this._ID;
			}
			#endregion
			///
			#region 赋予_ID
			/// 对象的ID赋予_ID
			set
			{
				this._ID=value;
			}
			#endregion
		}


		/// <summary>
		/// Protected, so only subclasses choose the key column.
		/// </summary>
		protected string IDColumnName
		{
			///
			#region 返回_IDColumnName
			/// 返回对象的_IDColumnName

			get
			{
				return this._IDColumnName;
			}
			#endregion
			///
			#region 赋予_IDColumnName
			/// 对象的对象的_IDColumnName赋予_IDColumnName
			set
			{
				this._IDColumnName=value;
			}
			#endregion
		}


		public string SortString
		{
			///
			#region 获取_SortString
			/// 获取对象的排序
			get
			{
				return this._SortString;
			}
			#endregion
			///
			#region 赋予_SortString
			/// 对象赋予对象的排序
			set
			{
				this._SortString=value;
			}
			#endregion
		}


		public string SortType
		{
			///
			#region 获取_SortType
			/// 获取对象的排序类型

			get
			{
				return this._SortType;
			}
			#endregion
			///
			#region 赋予_SortType
			/// 对象的排序类型赋予_SortType
			set
			{
				// Stored upper-case so that getList and getListSQL only need to compare against
				// "D".
				this._SortType=value.ToUpper();
			}
			#endregion
		}


		/// <summary>
		/// The table name every query builder in this class uses; it is protected like
		/// IDColumnName.
		/// </summary>
		protected string TableName
		{
			///
			#region 获取_tablename
			/// <summary>
			/// 获取对象的数据表名称
			/// </summary>
			get
			{
				return this._TableName;
			}
			#endregion
			///
			#region 赋予_tablename
			/// <summary>
			/// 对象的数据表名称赋予_tablename
			/// </summary>
			set
			{
				this._TableName=value;
			}
			#endregion
		}


		/// <summary>
		/// Only stored and returned here; no code in this class reads it.
		/// </summary>
		public  bool Validity
		{
			///
			#region 返回_Valid
			/// 获取单据是否有效
			///
			get
			{
				return this._Valid;
			}
			#endregion
			///
			#region 赋予_Valid
			/// 单据是否有效赋予_Valid
			///
			set
			{
				this._Valid=value;
			}
			#endregion
		}
				
	}

    /// <summary>
    /// 生产系统帐单基类
    /// </summary>
    public abstract class TBaseProduce : TBaseObject
    {
        /// <summary>
        /// 审核人
        /// </summary>
        private string _CheckMan;
        /// <summary>
        /// 审核日期
        /// </summary>
        private DateTime _CheckTime;
        /// <summary>
        /// 单据编号
        /// </summary>
        private string _NO;
        /// <summary>
        /// 填写人
        /// </summary>
        private string _WriteMan;
        /// <summary>
        /// 填写时间
        /// </summary>
        private DateTime _WriteTime;
        
        /// <summary>
        /// 初始化记录
        /// </summary>
        protected TBaseProduce() : base()
        {
        }

        /// <summary>
        /// 审核人
        /// </summary>
        public string CheckMan
        {
            get { return _CheckMan; }
            set { _CheckMan = value; }
        }
        /// <summary>
        /// 审核日期
        /// </summary>
        public DateTime CheckTime
        {
            // Holds DateTime.MinValue until it is assigned.
            get { return _CheckTime; }
            set { _CheckTime = value; }
        }
        /// <summary>
        /// 单据编号
        /// </summary>
        public string NO
        {
            get { return _NO; }
            set { _NO = value; }
        }
        /// <summary>
        /// 填写人
        /// </summary>
        public string WriteMan
        {
            get { return _WriteMan; }
            set { _WriteMan = value; }
        }
        /// <summary>
        /// 填写时间
        /// </summary>
        public DateTime WriteTime
        {
            get { return _WriteTime; }
            set { _WriteTime = value; }
        }

        /// <summary>
        /// 获取新的单据编号
        /// 由子类实现
        /// </summary>
        public abstract string GetNewNO();
    }
}
