/*
 * Holds one yearly task-money record from tCommYearTaskMoney, keyed by TaskID, and returns paged
 * lists of those records. Both constructors set the table and key column on the base class. The
 * id-taking constructor then calls Refurbish, which reads the record through the inherited
 * getObjInfo and copies it into the properties.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;
namespace Com.Beldador.Storage
{
    #region TCommTaskMoney类
    /// <summary>
    /// Summary description for TCommTaskMoney.
    /// </summary>
    public class TCommTaskMoney : TCustomerAbout
    {
        private int _BaseRate;
        private string _EndDate;
        private string _StartDate;
        private double _TotalMoney;
        private int _Year;
        private SqlDataReader dr = null;


        public TCommTaskMoney()
        {
            TableName = "tCommYearTaskMoney";
            IDColumnName = "TaskID";
        }

        /// <summary>
        /// Loads the record immediately, so the row for piID is read during construction.
        /// </summary>
        public TCommTaskMoney(int piID)
        {
            TableName = "tCommYearTaskMoney";
            IDColumnName = "TaskID";
            ID = piID;
            Refurbish();
        }

        public override int Add()
        {
            return 0;
        }

        /// <summary>
        /// sWhere is appended directly after "where", so it must be a complete, non-empty
        /// condition. Results are paged on TaskID with the highest Year first.
        /// </summary>
        public DataSet GetCustList(string sWhere, int iCurPage, int PageSize, out int iRecNums, out int iRecPages)
        {
            return (DBClass.procedurePageQuery("SELECT * FROM tCommYearTaskMoney where " + sWhere, "TaskID", "Year desc", iCurPage, PageSize, out iRecNums, out iRecPages));
        }

        public SqlDataReader GetList(int pYear)
        {
            return dr;
        }

        public override SqlDataReader GetList(long pCustomerID)
        {
            return dr;
        }

        /// <summary>
        /// Copies the first row returned into the properties; if no row comes back, they keep their
        /// previous values. It closes the reader and the shared connection in both cases and always
        /// returns 0.
        /// </summary>
        public override int Refurbish()
        {
            // This local reader hides the dr field of the same name.
            SqlDataReader dr = getObjInfo();
            if (dr.Read())
            {
                Year = Convert.ToInt32(dr["Year"]);
                TotalMoney = Convert.ToDouble(dr["TotalMoney"]);
                StartDate = dr["StartDate"].ToString();
                EndDate = dr["EndDate"].ToString();
                BaseRate = Convert.ToInt32(dr["BaseRate"]);
            }
            dr.Close();
            DBClass.CloseConnection();
            return 0;
        }

        public override int Update()
        {
            return 0;
        }

        #region Properties

        public int BaseRate
        {
            get { return _BaseRate; }
            set { _BaseRate = value; }
        }

        public string EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }

        public string StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }

        public double TotalMoney
        {
            get { return _TotalMoney; }
            set { _TotalMoney = value; }
        }

        public int Year
        {
            get { return _Year; }
            set { _Year = value; }
        }
        #endregion
    }
    #endregion
}
