/*
 * Entity and data access for rows of tCrafRouteDetail, each tied to a route by CrafID. The
 * properties mirror the columns, with times and fee held as text. AddCrafRouteDetail inserts the
 * current property values and GetDetailPages lists the rows of one route. UpdateSheetDetail and
 * DelSheetDetail change or remove a single row by DetailID. AddDetail passes a list of
 * tWorkpreface ids and the route id to the stored procedure sp_AddCrafRoute; GetWorkpreface lists
 * the same kind of ids.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
    /// 详细资料表实体层：TPdCrafRouteDetail
	/// </summary>
	public class TPdCrafRouteDetail
	{
		#region 私有变量
		
		private string _Conveyancetime;

		private int _CrafID;

		private int _DetailID;

		private int _EqID;

		private string _EqName;

		private string _KeyWork;

		private string _LinupTime;

		private string _PreparTime;

		private string _ProcessTime;

		private string _ProductFee;

		private int _Status;

		private string _WaitTime;

		private string _WorkName;

		private string _WorkNo;
		#endregion

		#region 属性

		/// <summary>
        /// 节拍
		/// </summary>
		public string Conveyancetime
		{
			set{ _Conveyancetime=value;}
			get{return _Conveyancetime;}
				
		}

		/// <summary>
        /// 详细资料CrafID
		/// </summary>
		public int CrafID
		{
			set{ _CrafID=value;}
			get{return _CrafID;}
				
		}

		/// <summary>
        /// 详细资料DetailID
		/// </summary>
		public int DetailID
		{
			set{ _DetailID=value;}
			get{return _DetailID;}
				
		}

		/// <summary>
        /// 设备
		/// </summary>
		public int EqID
		{
			set{ _EqID=value;}
			get{return _EqID;}
				
		}

		/// <summary>
        /// 设备
		/// </summary>
		public string EqName
		{
			get{ return _EqName;}
			set{_EqName =value;}
		}
        /// <summary>
        /// 要点
        /// </summary>
		public string KeyWork
		{
			set{ _KeyWork=value;}
			get{return _KeyWork;}
				
		}

		/// <summary>
        /// 排队时间
		/// </summary>
		public string LinupTime
		{
			set{ _LinupTime=value;}
			get{return _LinupTime;}
				
		}

		/// <summary>
        /// 准备时间
		/// </summary>
		public string PreparTime
		{
			set{ _PreparTime=value;}
			get{return _PreparTime;}
				
		}

		/// <summary>
        /// 加工时间
		/// </summary>
		public string ProcessTime
		{
			set{ _ProcessTime=value;}
			get{return _ProcessTime;}
				
		}

		/// <summary>
        /// 工费
		/// </summary>
		public string ProductFee
		{
			set{ _ProductFee=value;}
			get{return _ProductFee;}
				
		}

		/// <summary>
        /// 状套
		/// </summary>
		public int Status
		{
			set{ _Status=value;}
			get{return _Status;}
				
		}

		/// <summary>
        /// 等待时间
		/// </summary>
		public string WaitTime
		{
			set{ _WaitTime=value;}
			get{return _WaitTime;}
				
		}

		/// <summary>
        /// 工序
		/// </summary>
		public string WorkName
		{
			set{ _WorkName=value;}
			get{return _WorkName;}
				
		}

		/// <summary>
        /// 工序编号
		/// </summary>
		public string WorkNo
		{
			set{ _WorkNo=value;}
			get{return _WorkNo;}
				
		}

		#endregion
        
        //数据库操作类
        private ZDClass.Database db = new ZDClass.Database();

        //获取详细记录集
        public DataSet GetDetailPages(string where)
        {
            // where is the CrafID value itself, spliced in unquoted.
            string sql = "select DetailID,WorkName,EqName,Status,ProductFee,LinupTime,PreparTime,WaitTime,ProcessTime,Conveyancetime,KeyWork from tCrafRouteDetail where CrafID = "+ where+"";
            return this.db.SelectDataBase(sql);
        }

        //删除
        public int DelSheetDetail(string DetailID)
        {
            // DetailID is spliced in raw, so it must be a single numeric id.
            return this.db.UpdateDataBase("delete from tCrafRouteDetail where DetailID = "+ DetailID+"");
        }

        //获取计量单位表信息
        public DataSet Getunit()
        {
            return db.SelectDataBase("select * from tUnit");
        }

        //修改

        public int UpdateSheetDetail(string productfee,string DetailID)
        {
            // productfee is unquoted here, so it must be a numeric literal such as 12.5, unlike
            // the quoted ProductFee in AddCrafRouteDetail.
            return this.db.UpdateDataBase("update tCrafRouteDetail set ProductFee = " + productfee + " where DetailID = " + DetailID + "");
           
        }
        //转义字符串中的单引号
        private static string Esc(string s)
        {
            // Doubles single quotes for use inside quoted SQL literals; null stays null and
            // concatenates as empty text.
            return s == null ? null : s.Replace("'", "''");
        }

        //添加
        public int AddCrafRouteDetail()
        {
            // DetailID and EqID are not written; CrafID and Status go in as numbers and every
            // other value as an escaped quoted string, so an unset text property is stored as an
            // empty string.
            return db.UpdateDataBase("insert into tCrafRouteDetail (CrafID,WorkName,EqName,Status,ProductFee,LinupTime,PreparTime,WaitTime,ProcessTime,Conveyancetime,KeyWork) values("+
                    this.CrafID +",'"+ Esc(this.WorkName) +"','"+ Esc(this.EqName) +"',"+ this.Status +",'"+ Esc(this.ProductFee) +"','"+ Esc(this.LinupTime) +"','"+ Esc(this.PreparTime) +"','"
                    + Esc(this.WaitTime) +"','"+ Esc(this.ProcessTime) +"','"+ Esc(this.Conveyancetime) +"','"+ Esc(this.KeyWork) +"')");
        }

        //获取详细工步
        public DataSet GetWorkpreface(string sID)
        {
            // sID is a comma-separated id list placed inside IN (...).
            return db.SelectDataBase("select * from tWorkpreface where WorkID in("+sID+")");
        }

        //再根据ID查询tWorkpreface中相应的记录，
        //添加到tCrafRouteDetail表中。
        public void AddDetail(string sID, string SheetID)
        {
            // SheetID is parsed before any database call, so a non-numeric value throws
            // FormatException here.
            int crafID = int.Parse(SheetID);
            SqlParameter[] sqlParams = new SqlParameter[2];
            // The id list is sent as a varchar parameter declared with size 50.
            sqlParams[0] = this.db.MakeInParam("@sID", SqlDbType.VarChar, 50, sID);
            sqlParams[1] = this.db.MakeInParam("@crafID", SqlDbType.Int, 4, crafID); 
            try
            {
                this.db.RunProc(ZDClass.Database.GetDBFuncFullName("sp_AddCrafRoute"), sqlParams);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a general Exception, with the original kept as
                // InnerException.
                throw new Exception("存储过程执行错误!", ex);
            }
        }

		 
		#region 构造函数
		public TPdCrafRouteDetail()
		{}
		#endregion
        
    }
}
