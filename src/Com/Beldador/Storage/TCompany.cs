/*
 * Loads a customer or supplier row from tCompany into the inherited name, number, parent,
 * principal and telephone fields, and looks up its full name through a database function. Both
 * constructors set the table and key column that the base class queries with. The ID constructor
 * then calls Refurbish at once, so the object is filled on creation.
 */
using System;
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 客户、供应商类
    /// </summary>
    public class TCompany:TBaseOrg
    {
        #region 成员变量

        /// <summary>
        /// 用于对客户、供应商操作的类
        /// </summary>
        public TCompany()
        {
            TableName = "tCompany";
            IDColumnName = "CompID";
        }

        /// <summary>
        /// 指定客户、供应商内码，建立客户、供应商类
        /// </summary>
        /// <param name="objID"></param>
        public TCompany(Int32 objID)
        {
            TableName = "tCompany";
            IDColumnName = "CompID";
            ID = objID;
            Refurbish();
        }
        #endregion

        #region 其他方法

        /// <summary>
        /// 获取客户名称全称
        /// </summary>
        /// <returns></returns>
        public override string GetFullName()
        {
            string str = "";
            // Returns the first column of the last row the function yields, or an empty string
            // when it yields none.
            SqlDataReader ds = DBClass.Query("select "+TGlobal.GetDBFuncFullName("fnGetParentCompanyStr(" + ID.ToString() + ")"));
            while (ds.Read())
            {
                str = ds[0].ToString();
            }
            ds.Close();
            DBClass.CloseConnection();
            return str;
        }

        public override int Refurbish()
        {
            int res = -1;
            try
            {
                SqlDataReader ds = getObjInfo();
                while (ds.Read())
                {
                    Name = ds["CompName"].ToString();
                    NO = ds["CompNO"].ToString();
                    String tmp = ds["ParentCompID"].ToString();
                    // An empty ParentCompID, which is what a null column reads as, becomes 0, so a
                    // company with no parent gets ParentID 0.
                    ParentID = int.Parse(tmp == "" ? "0" : tmp);
                    Principal = ds["Corporation"].ToString();
                    Tel = ds["Tel1"].ToString();
                    Validity = true;
                }
                // Returns 0 even when no row was read, and Validity and the fields then keep their
                // prior values; any exception is logged and gives -1.
                res = 0;
                ds.Close();
                DBClass.CloseConnection();
            }
            catch (Exception e)
            {
                new TEProcess(e).SaveExceptionInfo();
                res = -1;
            }
            return res;
        }
        #endregion
    }
}
