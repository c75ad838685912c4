using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace ZDClass
{
	/// <summary>
	/// 数据访问类：连接串、公司名称和电话取自 Web.config；每次调用使用自己的连接
	/// </summary>
	public class Database
	{
		public static string connString = ConfigurationManager.ConnectionStrings["ConnectionString"] == null ? "" : ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;
		public static string COMPANYNAME = ConfigurationManager.AppSettings["CompanyName"] ?? "";
		public static string COMPANYPHONE = ConfigurationManager.AppSettings["CompanyPhone"] ?? "";

		[ThreadStatic]
		private static List<SqlConnection> _openReaders;

		/// <summary>
		/// 数据库对象的全名（所有者.名称）
		/// </summary>
		public static string GetDBFuncFullName(string pName)
		{
			return (ConfigurationManager.AppSettings["DBOwner"] ?? "dbo.") + pName;
		}

		protected static SqlConnection Open()
		{
			SqlConnection conn = new SqlConnection(connString);
			conn.Open();
			return conn;
		}

		public static DataSet dataSetQuery(string sql)
		{
			DataSet ds = new DataSet();
			using (SqlConnection conn = Open())
				new SqlDataAdapter(sql, conn).Fill(ds);
			return ds;
		}

		public static string QueryScalar(string sql)
		{
			using (SqlConnection conn = Open())
			{
				object o = new SqlCommand(sql, conn).ExecuteScalar();
				return o == null || o == DBNull.Value ? "" : o.ToString();
			}
		}

		public static void SQLOperation(string sql)
		{
			using (SqlConnection conn = Open())
				new SqlCommand(sql, conn).ExecuteNonQuery();
		}

		/// <summary>
		/// 返回读取器，连接随读取器关闭，或由 Close() 关闭
		/// </summary>
		public static SqlDataReader Query(string sql)
		{
			SqlConnection conn = Open();
			if (_openReaders == null) _openReaders = new List<SqlConnection>();
			_openReaders.RemoveAll(c => c.State == ConnectionState.Closed);
			_openReaders.Add(conn);
			return new SqlCommand(sql, conn).ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// 关闭本线程 Query 打开的连接
		/// </summary>
		public static void Close()
		{
			if (_openReaders == null) return;
			foreach (SqlConnection conn in _openReaders) conn.Close();
			_openReaders.Clear();
		}

		/// <summary>
		/// 分页查询：返回第 cur 页（从1开始）的数据，RecNums 记录数，RecPages 页数
		/// </summary>
		public static DataSet procedurePageQuery(string sql, string keyCol, string order, int cur, int size, ref int RecNums, ref int RecPages)
		{
			DataSet all = dataSetQuery(sql);
			DataTable src = all.Tables[0];
			if (!String.IsNullOrEmpty(order)) src.DefaultView.Sort = order;
			else if (src.Columns.Contains(keyCol)) src.DefaultView.Sort = keyCol;
			if (size < 1) size = 15;
			RecNums = src.Rows.Count;
			RecPages = Math.Max(1, (RecNums + size - 1) / size);
			if (cur < 1) cur = 1;
			if (cur > RecPages) cur = RecPages;
			DataTable page = src.Clone();
			DataView dv = src.DefaultView;
			for (int i = (cur - 1) * size; i < dv.Count && i < cur * size; i++)
				page.ImportRow(dv[i].Row);
			DataSet ds = new DataSet();
			ds.Tables.Add(page);
			return ds;
		}

		public static DataSet procedurePageQuery<T>(T sql, string keyCol, string order, int cur, int size, out int RecNums, out int RecPages)
		{
			RecNums = 0; RecPages = 0;
			return procedurePageQuery(sql.ToString(), keyCol, order, cur, size, ref RecNums, ref RecPages);
		}

		public static DataSet procedurePageQuery(string sql, string keyCol, int cur, int size, ref int RecNums, ref int RecPages)
		{
			return procedurePageQuery(sql, keyCol, "", cur, size, ref RecNums, ref RecPages);
		}

		public static DataSet procedurePageQuery<T>(T sql, string keyCol, int cur, int size, out int RecNums, out int RecPages)
		{
			RecNums = 0; RecPages = 0;
			return procedurePageQuery(sql.ToString(), keyCol, "", cur, size, ref RecNums, ref RecPages);
		}

		public DataSet SelectDataBase(string sql)
		{
			return dataSetQuery(sql);
		}

		/// <summary>
		/// 执行更新，返回影响行数
		/// </summary>
		public int UpdateDataBase(string sql)
		{
			using (SqlConnection conn = Open())
				return new SqlCommand(sql, conn).ExecuteNonQuery();
		}

		public DataSet ProcPages(string sql, string keyCol, string order, int curPage, int pageSize, ref int pageCount)
		{
			int recNums = 0;
			return procedurePageQuery(sql, keyCol, order, curPage, pageSize, ref recNums, ref pageCount);
		}

		public DataSet ProcPages<T>(T sql, string keyCol, string order, int curPage, int pageSize, out int pageCount)
		{
			pageCount = 0;
			return ProcPages(sql.ToString(), keyCol, order, curPage, pageSize, ref pageCount);
		}

		public SqlParameter MakeInParam(string name, SqlDbType type, int size, object value)
		{
			SqlParameter p = new SqlParameter(name, type, size);
			p.Value = value == null ? DBNull.Value : value;
			return p;
		}

		public SqlParameter MakeOutParam(string name, SqlDbType type, int size)
		{
			SqlParameter p = new SqlParameter(name, type, size);
			p.Direction = ParameterDirection.Output;
			return p;
		}

		private static SqlCommand ProcCommand(string proc, SqlParameter[] prams, SqlConnection conn)
		{
			SqlCommand cmd = new SqlCommand(proc, conn);
			cmd.CommandType = CommandType.StoredProcedure;
			if (prams != null)
				foreach (SqlParameter p in prams) cmd.Parameters.Add(p);
			SqlParameter ret = new SqlParameter("@RETURN_VALUE", SqlDbType.Int);
			ret.Direction = ParameterDirection.ReturnValue;
			cmd.Parameters.Add(ret);
			return cmd;
		}

		/// <summary>
		/// 执行存储过程，返回存储过程的返回值
		/// </summary>
		public int RunProc(string proc, SqlParameter[] prams)
		{
			using (SqlConnection conn = Open())
			{
				SqlCommand cmd = ProcCommand(proc, prams, conn);
				cmd.ExecuteNonQuery();
				int ret = Convert.ToInt32(cmd.Parameters["@RETURN_VALUE"].Value);
				cmd.Parameters.Clear();
				return ret;
			}
		}

		public int RunProc(string proc, SqlParameter[] prams, out SqlDataReader dataReader)
		{
			SqlConnection conn = Open();
			dataReader = ProcCommand(proc, prams, conn).ExecuteReader(CommandBehavior.CloseConnection);
			return 0;
		}

		public DataSet dsRunProc(string proc, SqlParameter[] prams)
		{
			DataSet ds = new DataSet();
			using (SqlConnection conn = Open())
			{
				SqlCommand cmd = ProcCommand(proc, prams, conn);
				new SqlDataAdapter(cmd).Fill(ds);
				cmd.Parameters.Clear();
			}
			return ds;
		}
	}
}
