/*
 * Backs up and restores a SQL Server database. BackDatabase runs a stored procedure over the
 * application's connection string and treats a return value of 0 as success. RestoreDatabase first
 * calls exepro, which ends connections through the killspid procedure in master. Only if that
 * succeeds does it run an SQL-DMO restore that replaces the target database from the .bak file.
 * Every failure is logged through TEProcess and reported as false rather than thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// BackDB 的摘要说明。
	/// </summary>
	public class BackDB
	{
		// 数据库备份功能,返回备份是否成功
		public bool BackDatabase(string DBName, string DiskUrl)
		{
			SqlConnection Conn = new SqlConnection();
			SqlCommand	Comm	=	new	SqlCommand();
			bool result = false;
			try
			{	
				Conn.ConnectionString = ZDClass.DBClass.getConnStr();
				Comm.CommandText = TGlobal.GetDBFuncFullName("sp_BackDatabase");
				Comm.Connection = Conn;
				//说明是存储过程
				Comm.CommandType = CommandType.StoredProcedure;
				//分别进行输入、输出参数赋值
				Comm.Parameters.Add("@DBName",  SqlDbType.VarChar).Value	=	DBName;
				Comm.Parameters.Add("@DiskUrl",  SqlDbType.VarChar).Value = DiskUrl;
				Comm.Parameters.Add("ReturnValue", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				//打开数据库
				Comm.Connection.Open();
				Comm.ExecuteNonQuery();

				// The procedure's return code, not a row count, decides success: 0 gives true and
				// any other code gives false.
				result = (int.Parse(Comm.Parameters["ReturnValue"].Value.ToString()) == 0);		
			}
			catch (Exception ex)
			{
				TEProcess TEP = new TEProcess(ex);
				TEP.SaveExceptionInfo();
				result = false;
			}
			finally
			{
				Comm.Dispose();
				Conn.Close();
			}
			return result;
		}

		// 结束数据库上的所有连接,为恢复数据库做准备
		private bool exepro()
		{
			SqlConnection con=new SqlConnection("server=(local);uid=sa;pwd=;database=master");//连接master数据库
			SqlCommand com=new SqlCommand("killspid",con);  //killspid在master数据库中建的存储过程
			com.CommandType=CommandType.StoredProcedure;
			com.Parameters.Add("@dbname","LXTXERP");
			try
			{
				con.Open();
				com.ExecuteNonQuery();
				return true;  //执行成功
			}
			catch (Exception e)
			{
				new TEProcess(e).SaveExceptionInfo();
				return false;  //执行错误
			}
			finally
			{
				con.Close();
			}
		}

		// 执行从数据库备份文件恢复数据库数据(备份文件之后的操作数据将丢失)
		public bool RestoreDatabase(string DBName, string DiskUrl)
		{
			bool result = false;
			// If ending connections fails, no restore is attempted and false is returned.
			if (exepro())
			{
				SQLDMO.Restore	r	=	new	SQLDMO.RestoreClass();
				SQLDMO.SQLServer s	=	new	SQLDMO.SQLServerClass();
				try
				{
					s.LoginSecure = false;//关闭数据库安全验证
					s.Connect("(local)","sa","<password>");
					r.Action = SQLDMO.SQLDMO_RESTORE_TYPE.SQLDMORestore_Database;//说明是恢复数据库
					r.Database = DBName;								//数据库名称
					r.Files = DiskUrl;						//数据库备份文件的路径（.bak文件）
					// FileNumber 1 selects the first backup set inside the file.
					r.FileNumber = 1;											//备份文件的序号
					r.ReplaceDatabase = true;									//覆盖同名数据库
					r.SQLRestore(s);
					result = true;
				}
				catch (Exception ex)
				{
					new TEProcess(ex).SaveExceptionInfo();
					result = false;
				}
				finally
				{
					// Runs whether or not SQLRestore threw, so the SQL-DMO server session is
					// disconnected on both paths.
					s.DisConnect();
				}
			}
			return result;		
		}	
	}
}
