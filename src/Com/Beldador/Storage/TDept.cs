/*
 * Department record over the tDepartment table. Refurbish copies one row's name, number, parent
 * id, principal and phone into the TBaseOrg members. GetFullName returns the string that the
 * database function fnGetParentDeptStr gives for this ID. getListW returns the rows that match a
 * caller-supplied condition. Both constructors set the table and ID column first, because
 * getObjInfo and the queries depend on them.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 部类
    /// </summary>
    public class TDept : TBaseOrg
    {
        public TDept()
        {
            TableName = "tDepartment";
            IDColumnName = "DeptID";
        }

        public TDept(int objID)
        {
            TableName = "tDepartment";
            IDColumnName = "DeptID";
            ID = objID;
            Refurbish();
        }

        public override string GetFullName()
        {
            string strName = "";
            // TGlobal.GetDBFuncFullName supplies the function's full name; the last value read is
            // returned, or "" when no row comes back.
            SqlDataReader dr = DBClass.Query("select " + TGlobal.GetDBFuncFullName("fnGetParentDeptStr(" + ID.ToString() + ")"));
            while (dr.Read())
                strName = dr[0].ToString();
            dr.Close();
            DBClass.CloseConnection();
            return strName;
        }

        public DataSet getListW(string sWhere)
        {
            DataSet objData = new DataSet();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from ");
            strSql.Append(TableName);
            strSql.Append(" where ");
            // sWhere is only the condition, without the word where, which is already appended.
            if (sWhere != "")
            {
                strSql.Append(sWhere);
            }

            return DBClass.dataSetQuery(strSql.ToString());
        }

        public override int Refurbish()
        {
            int result = -1;
            try
            {
                SqlDataReader dr = getObjInfo();
                string lStr;
                while (dr.Read())
                {
                    Name = dr["DeptName"].ToString();
                    NO = dr["DeptNO"].ToString();
                    lStr = dr["ParentDeptID"].ToString();
                    // A NULL or empty ParentDeptID becomes 0.
                    ParentID = int.Parse((lStr==""?"0":lStr));
                    Principal = dr["Principal"].ToString();
                    Tel = dr["Tel"].ToString();
                    // Set only when a row was found, so a missing ID leaves Validity as it was.
                    Validity = true;
                }
                result = 0;
                dr.Close();
                DBClass.CloseConnection();
            }
            catch (Exception ex)
            {
                new TEProcess(ex).SaveExceptionInfo();
                result = -1;
            }
            return result;
        }
    }
}
