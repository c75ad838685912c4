/*
 * Reads and edits the check-item rows of tProductQCRecDetail that belong to one record: reads are
 * keyed by RecordID, and edits and deletes by DetailID. AddSheetDetail inserts one row from the
 * properties. AddDetail hands a comma list of project IDs to the stored procedure sp_AddQCRecord,
 * and GetQCStandard reads the tQuantityCheckstandard rows for such a list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 工序检验记录详细 之摘要说明。
	/// </summary>
	public class TQualityCheckRecordDetail
	{
		public TQualityCheckRecordDetail()
		{
		}
        private Database db = new Database();
        private string _ProjectID;
        private string _RecordID;
        private string _QCProject;
        private string _QCStandard;
        private string _QCResult;
        private string _Result;
        private string _Memo;

        /// <summary>
        /// Doubles single quotes for use inside '...' literals; null stays null and concatenates as
        /// nothing.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 检验项目ID
        /// </summary>
        public string ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }

        /// <summary>
        /// 工序检验记录表 ID
        /// </summary>
        public string RecordID
        {
            get { return _RecordID; }
            set { _RecordID = value; }
        }

        /// <summary>
        /// 检验项目
        /// </summary>
        public string QCProject
        {
            get { return _QCProject; }
            set { _QCProject = value; }
        }

        /// <summary>
        /// 检验标准
        /// </summary>
        public string QCStandard
        {
            get { return _QCStandard; }
            set { _QCStandard = value; }
        }

        /// <summary>
        /// 检验结果 
        /// </summary>
        public string QCResult
        {
            get { return _QCResult; }
            set { _QCResult = value; }
        }

        /// <summary>
        /// 处理结果
        /// </summary>
        public string Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Memo
        {
            get { return _Memo; }
            set { _Memo = value; }
        }

        /// <summary>
        /// 取得SheetDetail的内容
        /// </summary>
        /// <param name="where">sql的where条件</param>
        /// <returns>DataSet SheetDetail对象集</returns>
        public DataSet GetDetailPages(string where)
        {
            // Despite its name, where is a RecordID value compared for equality, not a SQL
            // condition.
            return db.SelectDataBase("SELECT * FROM tProductQCRecDetail WHERE RecordID='"+SqlText(where)+"'");
        }

        public int AddSheetDetail()//添加工序检验记录详细
        {
            // RecordID is inserted unquoted, so it must be numeric text. ProjectID and the
            // DetailID key are not written by this insert.
            return db.UpdateDataBase("insert into tProductQCRecDetail(RecordID,QCproject,QCStandard," +
                "QCResult,Result,Memo) " +
                "values(" + this.RecordID + ",'" +
                SqlText(this.QCProject) + "','" +
                SqlText(this.QCStandard) + "','" +
                SqlText(this.QCResult) + "','" +
                SqlText(this.Result) + "','" +
                SqlText(this.Memo) +
                "')");
	    }

	    /// <summary>
	    /// 删除工序检验记录详细
	    /// </summary>
	    /// <param name="DetailID">SheetDetail_ID</param>
	    /// <returns></returns>
	    public int DelSheetDetail(string DetailID)
	    {
		    return db.UpdateDataBase("delete from tProductQCRecDetail where DetailID = '" + SqlText(DetailID) + "'");
	    }

	    public int UpdateSheetDetail(string qcresult,string resultmanage,string memo,string detailid)//修改工序检验记录详细
	    {
		    // Updates only QCResult, Result and Memo of the single row with this DetailID; the
		    // properties are not used.
		    return db.UpdateDataBase("update tProductQCRecDetail set QCResult = '"+SqlText(qcresult)+"',Result = '"+SqlText(resultmanage)+"',Memo = '"+SqlText(memo)+"' where DetailID = '" + SqlText(detailid) + "'");
	    }

        public DataSet GetQCStandard(string sID)
        {
            // Turns a comma list into a SQL IN list: "3,5" becomes in('3','5'). A null becomes
            // in(''), a single empty value.
            return db.SelectDataBase("select * from tQuantityCheckstandard where ProjectID in('" + SqlText(sID ?? "").Replace(",", "','") + "')");
        }

        public void AddDetail(string RecordID, string sID)
        {
            // int.Parse throws FormatException for a non-numeric RecordID before any database call
            // is made.
            int recordid = int.Parse(RecordID);
            SqlParameter[] parms = new SqlParameter[] {
                db.MakeInParam("@sID", SqlDbType.VarChar, 50, sID),
                db.MakeInParam("@RecordID", SqlDbType.Int, 4, recordid) };
            // Any failure from the procedure is rethrown with a fixed message, and the original
            // exception is kept as the inner exception.
            try
            {
                db.RunProc(Database.GetDBFuncFullName("sp_AddQCRecord"), parms);
            }
            catch (Exception exp)
            {
                throw new Exception("存储过程执行错误!", exp);
            }
        }
	}
}
