using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 系统用户（tEmployee）
	/// </summary>
	public class TEmployee : TBaseObject
	{
		private string _cEmpID = "";
		private string _NO = "";
		private string _Name = "";
		private string _Account = "";
		private int _CompID = 0;
		private int _DeptID = 0;

		public TEmployee()
		{
			TableName = "tEmployee";
			IDColumnName = "EmpID";
		}

		public TEmployee(int objID) : this()
		{
			ID = objID;
			Refurbish();
		}

		public string cEmpID { get { return _cEmpID; } set { _cEmpID = value; } }
		public string NO { get { return _NO; } set { _NO = value; } }
		public string Name { get { return _Name; } set { _Name = value; } }
		public string Account { get { return _Account; } set { _Account = value; } }
		public int CompID { get { return _CompID; } set { _CompID = value; } }
		public int DeptID { get { return _DeptID; } set { _DeptID = value; } }

		/// <summary>
		/// 登录：账号或密码不对返回 -1，账号被禁用返回 0，成功返回员工ID
		/// </summary>
		public int Logon(string account, string pwd)
		{
			string hash = FormsAuthentication.HashPasswordForStoringInConfigFile(pwd, "SHA1");
			DataTable dt = Database.dataSetQuery("select EmpID,EnabledFlag from tEmployee where Account='" + account.Replace("'", "''") + "' and Password='" + hash + "'").Tables[0];
			if (dt.Rows.Count == 0) return -1;
			if (Convert.ToInt32(dt.Rows[0]["EnabledFlag"]) == 0) return 0;
			return Convert.ToInt32(dt.Rows[0]["EmpID"]);
		}

		public override int Refurbish()
		{
			DataTable dt = Database.dataSetQuery("select * from tEmployee where EmpID=" + ID).Tables[0];
			if (dt.Rows.Count == 0) return -1;
			DataRow dr = dt.Rows[0];
			_cEmpID = dr["cEmpID"].ToString();
			_NO = dr["EmpNO"].ToString();
			_Name = dr["EmpName"].ToString();
			_Account = dr["Account"].ToString();
			_CompID = dr["CompID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["CompID"]);
			_DeptID = dr["DeptID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["DeptID"]);
			Validity = true;
			return 0;
		}

		/// <summary>
		/// 启用的用户数未超过限制时返回 true
		/// </summary>
		public bool CheckMaxUserLimit(int limit)
		{
			return int.Parse(Database.QueryScalar("select count(*) from tEmployee where EnabledFlag=1")) <= limit;
		}

		public bool UserNameIsExists(string account)
		{
			return Database.QueryScalar("select count(*) from tEmployee where Account='" + account.Replace("'", "''") + "'") != "0";
		}

		/// <summary>
		/// 员工及其部门：EmpID, EmpName, DeptName
		/// </summary>
		public SqlDataReader CustList(string empId)
		{
			return DBClass.Query("select a.EmpID,a.EmpName,b.DeptName from tEmployee a left join tDepartment b on a.DeptID=b.DeptID where a.EmpID=" + empId);
		}
	}
}
