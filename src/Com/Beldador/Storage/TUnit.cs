/*
 * Reads units of measure from tUnit, filtered by a goods type that defaults to 2. getList returns
 * every unit of the current GoodsType as an open reader. Refurbish loads one unit's name through
 * the inherited getObjInfo, logging any error and returning -1.
 */
using System;
using System.Data.SqlClient;
using ZDClass;
using Sentinel;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 物品单位操作类
    /// </summary>
    public class TUnit : TBaseObject
    {
        #region 变量
        private int _GoodsType;
        private string _UnitName;
        #endregion


        #region 构造函数
        public TUnit()
        {
            _UnitName = "";
            _GoodsType = 2;
            this.TableName = "tUnit";
            this.IDColumnName = "UnitID";
        }

        /// <summary>
        /// The argument is a goods type, not a unit id, so this constructor loads no record.
        /// </summary>
        public TUnit(int pGoodsType)
        {
            _UnitName = "";
            _GoodsType = 2;
            this.TableName = "tUnit";
            this.IDColumnName = "UnitID";
            _GoodsType = pGoodsType;
        }
        #endregion

        public SqlDataReader getList()
        {
            // The returned reader is left open, so the caller must close it and then the
            // connection.
            return DBClass.Query("select * from " + TableName + " where GoodsType = " + _GoodsType.ToString());

        }

        public override int Refurbish()
        {
            try
            {
                SqlDataReader dr = getObjInfo();
                // Validity is set only when a row is read, and if several rows come back the last
                // UnitName wins.
                while (dr.Read())
                {
                    this._UnitName = dr["UnitName"].ToString();
                    this.Validity = true;
                }
                dr.Close();
                DBClass.CloseConnection();

                return 0;
            }
            catch (Exception e)
            {
                TEProcess objProcess = new TEProcess(e);
                objProcess.SaveExceptionInfo();
                return -1;
            }

        }



        #region 属性
        /// <summary>
        /// 类别,0:原料,2:可加工物料(包括成品、加工件、毛坯)
        /// </summary>
        public int GoodsType
        {
            get { return _GoodsType; }
            set { _GoodsType = value; }
        }


        public string UnitName
        {
            get { return _UnitName; }
            set { _UnitName = value; }
        }
        #endregion

    }
}
