/*
 * Loads and describes one storehouse from tStoreHouse as a tree node whose parent is another
 * storehouse. Refurbish fills the tree base fields and the area and duty fields through the
 * inherited getObjInfo. Refurbish2 reads the row joined to its parent so the parent's name is also
 * available. Both close the reader and then the shared connection. HouseFullName asks a database
 * function for the full name on every access.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using ZDClass;
using Sentinel;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 库房的操作类
    /// </summary>
    public class TStoreHouse : TTreeBaseData
    {
        #region 变量
        private double _AreaNums;
        private string _DutyMan;
        private string _HouseName;
        private string _ParentHouseID;
        private string _ParentName;
        #endregion


        public TStoreHouse()
        {
            this.TableName = "tStoreHouse";
            this.IDColumnName = "StoreHouseID";
        }

        public TStoreHouse(int objID)
        {
            this.TableName = "tStoreHouse";
            this.IDColumnName = "StoreHouseID";
            this.ID = objID;
            this.Refurbish();
        }
        #region 过程、函数

        /// <summary>
        /// 获取明细行记录
        /// </summary>
        /// <returns>数据</returns>
        public SqlDataReader getList()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select StorehouseID,");
            strSql.Append(TGlobal.GetDBFuncFullName(""));
            strSql.Append(", from ");
            return DBClass.Query(strSql.ToString());
        }


        public SqlDataReader getUpdate()
        {
            // Self-join where S2 is the parent row, so PN holds the parent's HouseName, or NULL
            // for a top-level storehouse because of the LEFT JOIN.
            return DBClass.Query("select S1.*,S2.HouseName as PN from tStoreHouse AS S1 LEFT JOIN tStoreHouse AS S2 ON S1.ParentHouseID=S2.StoreHouseID WHERE S1.StoreHouseID=" + this.ID);
        }


        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        public override int Refurbish()
        {
            try
            {
                SqlDataReader dr = getObjInfo();

                // Validity becomes true only if a row is read, so an unknown ID leaves it at its
                // prior value.
                while (dr.Read())
                {
                    this.DataValue = dr["HouseName"].ToString();

                    // An empty ParentHouseID, which is how a database NULL arrives, maps to parent
                    // 0.
                    this.ParentID = dr["ParentHouseID"].ToString().Equals("") ? 0 : int.Parse(dr["ParentHouseID"].ToString());
                    this._DutyMan = dr["DutyMan"].ToString();
                    this._HouseName = this.DataValue;
                    // A NULL AreaNums arrives as an empty string and double.Parse throws; the
                    // catch then logs the error and Refurbish returns -1.
                    this._AreaNums = double.Parse(dr["AreaNums"].ToString());
                    this.Validity = true;
                }
                dr.Close();
                DBClass.CloseConnection();

                return 0;
            }
            catch (Exception e)
            {
                // Errors are logged and reported as -1 instead of being thrown, so callers must
                // check the return value.
                TEProcess objProcess = new TEProcess(e);
                objProcess.SaveExceptionInfo();
                return -1;
            }

        }

        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        /// <remarks>为修改纪事准备的</remarks>
        public int Refurbish2()
        {

            // Unlike Refurbish, this has no try block, so a conversion error on AreaNums reaches
            // the caller. ParentHouseID stays a string here, and PN is empty when there is no
            // parent.
            SqlDataReader dr = getUpdate();
            if (dr.Read())
            {
                this.HouseName = dr["HouseName"].ToString();
                this.DutyMan = dr["DutyMan"].ToString();
                this.AreaNums = Convert.ToDouble(dr["AreaNums"].ToString());
                this.ParentHouseID = dr["ParentHouseID"].ToString();
                this.ParentName = dr["PN"].ToString();
            }
            dr.Close();
            DBClass.CloseConnection();

            return 0;

        }

        #endregion

        #region 属性
        /// <summary>
        /// 库房面积
        /// </summary>
        public double AreaNums
        {
            get { return _AreaNums; }
            set { _AreaNums = value; }
        }

        /// <summary>
        /// 负责人
        /// </summary>
        public string DutyMan
        {
            get { return _DutyMan; }
            set { _DutyMan = value; }
        }

        /// <summary>
        /// 库房全名称
        /// </summary>
        public string HouseFullName
        {
            // Runs a query on every get, so each read costs one database round trip.
            get { return ZDClass.DBClass.QueryScalar(@"select storage.fnGetStoreHoueFullName(" + this.ID.ToString() + ")"); }
        }

        /// <summary>
        /// 库房名称
        /// </summary>
        public string HouseName
        {
            get { return _HouseName; }
            set { _HouseName = value; }
        }

        /// <summary>
        /// 父级库房编号
        /// </summary>
        public string ParentHouseID
        {
            get { return _ParentHouseID; }
            set { _ParentHouseID = value; }
        }

        /// <summary>
        /// 父级库房名称
        /// </summary>
        public string ParentName
        {
            get { return _ParentName; }
            set { _ParentName = value; }
        }
        #endregion


    }
}
