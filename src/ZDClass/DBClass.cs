using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace ZDClass
{
	/// <summary>
	/// 数据访问的静态方法，与 Database 共用同一实现
	/// </summary>
	public class DBClass : Database
	{
		public static string getConnStr()
		{
			return connString;
		}

		public static void CloseConnection()
		{
			Close();
		}

		/// <summary>
		/// 执行 SQL 语句，返回读取器
		/// </summary>
		public static SqlDataReader ProcedureQuery(string sql)
		{
			return Query(sql);
		}

		private static SqlCommand ProcCommand(string proc, ArrayList sqlParams, SqlConnection conn)
		{
			SqlCommand cmd = new SqlCommand(proc, conn);
			cmd.CommandType = CommandType.StoredProcedure;
			foreach (SqlParameter p in sqlParams) cmd.Parameters.Add(p);
			return cmd;
		}

		/// <summary>
		/// 执行存储过程，输出参数的值写回 sqlParams
		/// </summary>
		public static void ProcedureNOQuery(string proc, ref ArrayList sqlParams)
		{
			using (SqlConnection conn = Open())
			{
				SqlCommand cmd = ProcCommand(proc, sqlParams, conn);
				cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
			}
		}

		public static DataSet ProcedureQueryDataSet(string proc, ref ArrayList sqlParams)
		{
			DataSet ds = new DataSet();
			using (SqlConnection conn = Open())
			{
				SqlCommand cmd = ProcCommand(proc, sqlParams, conn);
				new SqlDataAdapter(cmd).Fill(ds);
				cmd.Parameters.Clear();
			}
			return ds;
		}
	}
}
