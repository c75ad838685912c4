/*
 * Loads one after-service record from the vwService view by its ServiceID and exposes its
 * customer, title, content, time and staff fields as properties, and pages through service records
 * for listing. The id constructor sets ID and calls Refurbish, which runs GetSList, copies the row
 * into the properties, then closes the reader and the shared connection. Add and Update only
 * return 0 and write nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ZDClass;
using Sentinel;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 售后服务
    /// </summary>
    public class TAfterService : TCustomerAbout
    {
        #region 变量
        private int _CustID;
        private string _CustName;
        private string _ServeContent;
        private string _ServeJoinMan;
        private string _ServeLogMan;
        private string _ServeTime;
        private string _ServeTitle;
        private SqlDataReader dr;

        #endregion

        #region 构造函数
        public TAfterService()
        {
            dr = null;
            this.TableName = "tAfterService";
            this.IDColumnName = "ServiceID";
        }

        /// <summary>
        /// TableName and IDColumnName are set before Refurbish because GetSList builds its WHERE
        /// clause from IDColumnName and ID.
        /// </summary>
        public TAfterService(int piID)
        {
            dr = null;
            this.TableName = "tAfterService";
            this.IDColumnName = "ServiceID";
            this.ID = piID;
            this.Refurbish();
        }
        #endregion

        #region 过程、函数
        /// <summary>
        /// 客户信息，按分页输出
        /// </summary>
        /// <param name="sWhere">过滤条件</param>
        /// <param name="iCurPage">当前页数</param>
        /// <param name="iRecNums">[OUT]总记录数</param>
        /// <param name="iRecPages">[OUT]总页数</param>
        /// <param name="PageSize">每页总书</param>
        public DataSet GetCustList(string sWhere, int iCurPage, int PageSize, out int iRecNums, out int iRecPages)
        {
            // sWhere follows a fixed "where", so it must be a non-empty condition. Paging keys on
            // ServiceID and orders by newest ServiceDate first. The total record count and page
            // count come back through the out parameters.
            return DBClass.procedurePageQuery(@"SELECT ServiceID,CustomerID,Title,ServiceDate,Operator,WriteMan,CustName FROM vwService where " + sWhere,
                "ServiceID", "ServiceDate desc", iCurPage, PageSize, out iRecNums, out iRecPages);
        }


        public override int Add()
        {
            return 0;
        }
        #endregion


        #region 重写父类方法
        public override SqlDataReader GetList(long ServerID)
        {
            return dr;
        }

        /// <summary>
        /// For ID 5 this sends SELECT * FROM vwService WHERE ServiceID = 5. The returned reader is
        /// still open, and the caller must close it and the connection.
        /// </summary>
        protected SqlDataReader GetSList()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ");
            strSql.Append("vwService");
            strSql.Append(" WHERE ");
            strSql.Append(this.IDColumnName);
            strSql.Append(" = ");
            strSql.Append(ID);
            return DBClass.Query(strSql.ToString());
        }

        public override int Refurbish()
        {
            // This local reader hides the dr field. If several rows matched, the last row's values
            // remain; if none matched, the properties keep their previous values.
            SqlDataReader dr = GetSList();
            while (dr.Read())
            {
                CustName = dr["CustName"].ToString();
                CustID = Convert.ToInt32(dr["CustomerID"]);
                ServeTitle = dr["Title"].ToString();
                ServeContent = dr["Content"].ToString();
                ServeTime = dr["ServiceDate"].ToString();
                ServeJoinMan = dr["Operator"].ToString();
                ServeLogMan = dr["WriteMan"].ToString();
            }
            // The reader is closed before CloseConnection so the connection it was reading from is
            // released afterwards.
            dr.Close();
            DBClass.CloseConnection();
            return 0;
        }

        public override int Update()
        {
            return 0;
        }
        #endregion




        #region 属性
        public int CustID
        {
            get { return _CustID; }
            set { _CustID = value; }
        }
        public string CustName
        {
            get { return _CustName; }
            set { _CustName = value; }
        }
        public string ServeContent
        {
            get { return _ServeContent; }
            set { _ServeContent = value; }
        }
        public string ServeJoinMan
        {
            get { return _ServeJoinMan; }
            set { _ServeJoinMan = value; }
        }
        public string ServeLogMan
        {
            get { return _ServeLogMan; }
            set { _ServeLogMan = value; }
        }
        public string ServeTime
        {
            get { return _ServeTime; }
            set { _ServeTime = value; }
        }
        public string ServeTitle
        {
            get { return _ServeTitle; }
            set { _ServeTitle = value; }
        }
        #endregion






    }
}
