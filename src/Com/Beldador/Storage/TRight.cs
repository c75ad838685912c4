/*
 * Builds permission-related data: menu HTML for a parent module, a grouped list of all modules,
 * grouped permission grids per module or per person, plus permission checks and saves. Most
 * methods run a stored procedure whose name comes from TGlobal.GetDBFuncFullName and read it with
 * a SqlDataReader. They copy the rows into HTML strings or a single-table DataSet, inserting
 * header rows whenever a grouping column changes. HaveRight, SaveForModel and SaveForObj read the
 * procedure's return value and treat 0 as success. They log any exception through TEProcess before
 * returning false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 数据访问基础类(基于SQLSERVER)
	/// 具体功能:权限相关功能类库
	/// </summary>
	public class  TRight
	{
		//通过模块类别获得菜单
		public SqlDataReader GetMenu(int pPModelID)
		{
			
		string sql;
			// pPModelID is an int, so its text can only be digits and a sign; rows come back in
			// OrderNums order.
			sql = "select ModelID,ModelName,PModelName,URL,URLDescribe from Model "
				  + "where PModelID = " + pPModelID.ToString() + " "
				  + "order by OrderNums";
			// The reader comes from DBClass.Query; callers must close it and then call
			// DBClass.CloseConnection, as GetMenuHtml does.
			return DBClass.Query(sql);
		}
		//获得菜单的Html
		public string GetMenuHtml(int pPmodelID)
		{
			string result ="";
			SqlDataReader	objSDR	=	GetMenu(pPmodelID);
			while (objSDR.Read())
			{
				// A module with no URL is shown as a plain indented label; one with a URL becomes
				// an icon and a link whose tooltip is URLDescribe.
				if (objSDR["URL"].ToString() == "")
				{
					result = result + "<br> &nbsp;&nbsp;&nbsp;&nbsp;　" + objSDR["ModelName"].ToString() + "";	
				}
				else
				{
					result = result + "<br> &nbsp;&nbsp;&nbsp;&nbsp; <img border=0 src=images/wjj.gif>" 
								   + "&nbsp;&nbsp;<a href=" + objSDR["URL"].ToString() + " title='" 
								   + objSDR["URLDescribe"].ToString() + "'>"
								   + objSDR["ModelName"].ToString() + "</a>";	
				}
			}
			objSDR.Close();
			// Closes the reader first, then the connection DBClass.Query used.
			DBClass.CloseConnection();
			// Each entry starts with <br>, and two more breaks close the block; with no rows the
			// result is just <br><br>.
			return result + "<br><br>";
		}
		//通过角色获得此角色的有权访问的菜单模块的Html
		public string GetMenuHtml(int pPmodelID, string pWorkerNo)
		{
			string result	=	"";
			SqlConnection objConn = new SqlConnection(DBClass.getConnStr());
			// Produces the same HTML as the one-argument overload, but the rows come from
			// sp_GetRoleMenu, which also receives the worker number.
			SqlCommand	objCmd	=	new	SqlCommand(TGlobal.GetDBFuncFullName("sp_GetRoleMenu"), objConn);
			objCmd.CommandType = CommandType.StoredProcedure;
			objCmd.Parameters.Add("@pPModelID", SqlDbType.Int).Value = pPmodelID;
			objCmd.Parameters.Add("@pWorkerNo", SqlDbType.VarChar).Value = pWorkerNo;
			//打开数据库
			objCmd.Connection.Open();
			SqlDataReader objSDR	=	objCmd.ExecuteReader();
			while (objSDR.Read())
			{
				if (objSDR["URL"].ToString() == "")
				{
					result = result + "<br> &nbsp;&nbsp;&nbsp;&nbsp;　" + objSDR["ModelName"].ToString() + "";	
				}
				else
				{
					result = result + "<br> &nbsp;&nbsp;&nbsp;&nbsp; <img border=0 src=images/wjj.gif>" 
								   + "&nbsp;&nbsp;<a href=" + objSDR["URL"].ToString() + " title='" 
								   + objSDR["URLDescribe"].ToString() + "'>"
								   + objSDR["ModelName"].ToString() + "</a>";	
				}
			}
			// Closes reader, command and connection in that order once all rows are read.
			objSDR.Close();
			objCmd.Dispose();
			objConn.Close();
			return result + "<br><br>";
		}
		//获得所有的模块名称
		public DataSet getModel()
		{
			string	strSql	=	"select ModelID,convert(varchar(10),ModelID) + '　' + ModelName "
							+	"as ModelName,pModelName from tModel order by PModelName,OrderNums";
			SqlDataReader	objSDR	=	DBClass.Query(strSql);
			DataSet DS		=	new	DataSet();
			DataTable	DT		=	new	DataTable();
			string	strPmodelName	=	"";
            DT.Columns.Add(new DataColumn("ModelID",typeof(string)));
            DT.Columns.Add(new DataColumn("ModelName",typeof(string)));

			while (objSDR.Read())
			{
				DataRow newRow;
				// A header row with ModelID "0" is added each time pModelName differs from the
				// previous row's. Starting from "", rows with parents A, A, B give header A, item,
				// item, header B, item.
				if (objSDR["pModelName"].ToString() != strPmodelName)
				{
					newRow = DT.NewRow();
					newRow[0] = "0";
					newRow[1] = "<div onclick=\"javascript:return false;\"><font color=blue><b>[" + objSDR["pModelName"] + "]</b></font></div>";
					DT.Rows.Add(newRow);
				}
				// Rows with an empty parent name add no module row.
				if (objSDR["pModelName"].ToString() != "")
				{
					newRow = DT.NewRow();
					newRow[0] = objSDR["ModelID"];
					newRow[1] = objSDR["ModelName"];
					DT.Rows.Add(newRow);
				}
				strPmodelName = objSDR["pModelName"].ToString();
			}
			objSDR.Close();
			DBClass.CloseConnection();
			DS.Tables.Add(DT);
			return DS;
		}

		//通过模块编号获得拥有该模块权限的所有人的权限信息
		public DataSet	getOneModelsRight(int	pModelID, string pObjType)
		{
			SqlConnection objConn = new SqlConnection(DBClass.getConnStr());
			SqlCommand	objCmd	=	new	SqlCommand(TGlobal.GetDBFuncFullName("sp_GetModelRightList"), objConn);
			objCmd.CommandType = CommandType.StoredProcedure;
			objCmd.Parameters.Add("@pModelID", SqlDbType.Int).Value = pModelID;
			objCmd.Parameters.Add("@pObjType", SqlDbType.VarChar).Value = pObjType;
			//打开数据库
			objCmd.Connection.Open();
			// CommandBehavior.CloseConnection makes closing the reader also close objConn.
			SqlDataReader objSDR	=	objCmd.ExecuteReader
				(CommandBehavior.CloseConnection);
			DataSet	DS		=	new	DataSet();
			DataTable	DT		=	new	DataTable();
			string	strPDeptName	=	"";
			string	strPPCompName	=	"";
			DT.Columns.Add(new DataColumn("选择",typeof(string)));
			DT.Columns.Add(new DataColumn("人员",typeof(string)));
			DT.Columns.Add(new DataColumn("操作",typeof(string)));
			DT.Columns.Add(new DataColumn("范围",typeof(string)));
			while (objSDR.Read())
			{
				DataRow newRow;
				// A red company header is added when PCompName changes and is not empty; the blue
				// department header below works the same way on PDeptName, independently.
				if (objSDR["PCompName"].ToString() != strPPCompName && objSDR["PCompName"].ToString() != "")
				{	
					newRow	=	DT.NewRow();
					newRow[0] = "";
					newRow[1] = "&nbsp;&nbsp;<font color=red>---<b>" + objSDR["PCompName"] + "</b>---</font>";
					newRow[2] = "";
					newRow[3] = "";
					DT.Rows.Add(newRow);
				}
				// Because the two checks are separate, rows (C1,D1),(C1,D1),(C1,D2),(C2,D2) give
				// C1, D1, row, row, D2, row, C2, row. No D2 header repeats under C2, since the
				// department name did not change.
				if (objSDR["PDeptName"].ToString() != strPDeptName && objSDR["PDeptName"].ToString() != "")
				{	
					newRow	=	DT.NewRow();
					newRow[0] = "";
					newRow[1] = "&nbsp;&nbsp;<font color=blue><b>[" + objSDR["PDeptName"] + "]</b></font>";
					newRow[2] = "";
					newRow[3] = "";
					DT.Rows.Add(newRow);
				}
				// Every reader row adds one data row with the check, name, operation and range
				// columns in that order.
				newRow	=	DT.NewRow();
				newRow[0] = objSDR["objChk"];
				newRow[1] = objSDR["objName"];
				newRow[2] = objSDR["Operator"];
				newRow[3] = objSDR["Range"];
				DT.Rows.Add(newRow);
				// Both trackers are updated on every row, including rows whose names are empty.
				strPDeptName = objSDR["PDeptName"].ToString();
				strPPCompName	=	objSDR["PCompName"].ToString();
			}
			objSDR.Close();
			objCmd.Dispose();
			objConn.Close();
			DS.Tables.Add(DT);
			return DS;
		}

		//通过人员编号获得此人拥有的所有模块权限
		public DataSet	getOneObjsRight(string	pObjID, int pModelID, int pobjType)
		{
			SqlConnection objConn = new SqlConnection(DBClass.getConnStr());
			SqlCommand	objCmd	=	new	SqlCommand(TGlobal.GetDBFuncFullName("sp_GetObjRightList"), objConn);
			objCmd.CommandType = CommandType.StoredProcedure;
			objCmd.Parameters.Add("@pObjID", SqlDbType.VarChar).Value = pObjID;
			objCmd.Parameters.Add("@pModelID", SqlDbType.Int).Value = pModelID;
			objCmd.Parameters.Add("@pObjType", SqlDbType.Int).Value = pobjType;
			//打开数据库
			objCmd.Connection.Open();
			SqlDataReader objSDR	=	objCmd.ExecuteReader
				(CommandBehavior.CloseConnection);
			DataSet	DS		=	new	DataSet();
			DataTable	DT		=	new	DataTable();
			string	strPModelName	=	"";
			DT.Columns.Add(new DataColumn("选择",typeof(string)));
			DT.Columns.Add(new DataColumn("模块名",typeof(string)));
			DT.Columns.Add(new DataColumn("操作",typeof(string)));
			DT.Columns.Add(new DataColumn("范围",typeof(string)));
			while (objSDR.Read())
			{
				DataRow newRow;
				// A blue module-group header is added when PModelName changes. Unlike getModel, a
				// data row is added for every reader row, even when PModelName is empty.
				if (objSDR["PModelName"].ToString() != strPModelName)
				{	
					newRow	=	DT.NewRow();
					newRow[0] = "";
					newRow[1] = "&nbsp;&nbsp;<font color=blue><b>[" + objSDR["pModelName"] + "]</b></font>";
					newRow[2] = "";
					newRow[3] = "";
					DT.Rows.Add(newRow);
				}
				newRow	=	DT.NewRow();
				newRow[0] = objSDR["objChk"];
				newRow[1] = objSDR["ModelName"];
				newRow[2] = objSDR["Operator"];
				newRow[3] = objSDR["Range"];
				DT.Rows.Add(newRow);
				strPModelName = objSDR["PModelName"].ToString();
			}
			objSDR.Close();
			objCmd.Dispose();
			objConn.Close();
			DS.Tables.Add(DT);
			return DS;
		}

		//查看是否有相关的权限
		public bool HaveRight(string pWorkerNo, int pModelID, string pOperator, string pRange)
		{
			SqlConnection	objConn	=	new	SqlConnection();
			SqlCommand	objCmd	=	new	SqlCommand();
			bool result = false;
			try
			{	
				objConn.ConnectionString = DBClass.getConnStr();
				objCmd.CommandText = TGlobal.GetDBFuncFullName("sp_CheckRight");
				objCmd.Connection = objConn;
				//说明是存储过程
				objCmd.CommandType = CommandType.StoredProcedure;
				//分别进行输入、输出参数赋值
				objCmd.Parameters.Add("@pWorkerNo",  SqlDbType.VarChar).Value = pWorkerNo;
				objCmd.Parameters.Add("@pModelID", SqlDbType.Int).Value	=	pModelID;
				objCmd.Parameters.Add("@pOperator", SqlDbType.VarChar).Value= pOperator;
				objCmd.Parameters.Add("@pRange", SqlDbType.VarChar).Value = pRange;
				objCmd.Parameters.Add("ReturnValue", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				//打开数据库
				objCmd.Connection.Open();
				objCmd.ExecuteNonQuery();

				// A return of 0 from sp_CheckRight gives true. Any other code, or any exception,
				// yields false, so false cannot tell a denied right from a failed call.
				result = (int.Parse(objCmd.Parameters["ReturnValue"].Value.ToString()) == 0);
			}
			catch (Exception ex)
			{
				TEProcess TEP = new TEProcess(ex);
				TEP.SaveExceptionInfo();
				result = false;
			}
			finally
			{
				objCmd.Dispose();
				objConn.Close();
			}
			return result;
		}

		//保存某人某模块的权限
		public bool SaveForModel(int pModelID, string pObjID, string pOperator, string pRange, string pObjType)
		{
			SqlConnection	objConn	=	new	SqlConnection();
			SqlCommand	objCmd	=	new	SqlCommand();
			bool result = false;
			try
			{	
				objConn.ConnectionString = DBClass.getConnStr();
				objCmd.CommandText = TGlobal.GetDBFuncFullName("sp_SaveRightForModel");
				objCmd.Connection = objConn;
				//说明是存储过程
				objCmd.CommandType = CommandType.StoredProcedure;
				//分别进行输入、输出参数赋值
				objCmd.Parameters.Add("@pModelID", SqlDbType.Int).Value	=	pModelID;
				objCmd.Parameters.Add("@pObjID", SqlDbType.VarChar).Value = pObjID;
				objCmd.Parameters.Add("@pOperator", SqlDbType.VarChar).Value= pOperator;
				objCmd.Parameters.Add("@pRange", SqlDbType.VarChar).Value = pRange;
				objCmd.Parameters.Add("@pObjType", SqlDbType.VarChar).Value = pObjType;
				objCmd.Parameters.Add("ReturnValue", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				//打开数据库
				objCmd.Connection.Open();
				objCmd.ExecuteNonQuery();

				result = (int.Parse(objCmd.Parameters["ReturnValue"].Value.ToString()) == 0);
			}
			catch (Exception ex)
			{
				TEProcess TEP = new TEProcess(ex);
				TEP.SaveExceptionInfo();
				result = false;
			}
			finally
			{
				objCmd.Dispose();
				objConn.Close();
			}
			return result;
		}

		//保存某人某模块的权限
		public bool SaveForObj(string pObjID, string pModelID, string pOperator, string pRange, string pObjType, int pPModelID)
		{
			SqlConnection	objConn	=	new	SqlConnection();
			SqlCommand	objCmd	=	new	SqlCommand();
			bool result = false;
			try
			{	
				objConn.ConnectionString = DBClass.getConnStr();
				objCmd.CommandText = TGlobal.GetDBFuncFullName("sp_SaveRightForObj");
				objCmd.Connection = objConn;
				//说明是存储过程
				objCmd.CommandType = CommandType.StoredProcedure;
				//分别进行输入、输出参数赋值
				objCmd.Parameters.Add("@pObjID", SqlDbType.VarChar).Value = pObjID;
				// pModelID is sent as VarChar here, while SaveForModel sends it as Int; pPModelID
				// is an extra Int input this procedure receives.
				objCmd.Parameters.Add("@pModelID", SqlDbType.VarChar).Value= pModelID;
				objCmd.Parameters.Add("@pOperator", SqlDbType.VarChar).Value= pOperator;
				objCmd.Parameters.Add("@pRange", SqlDbType.VarChar).Value = pRange;
				objCmd.Parameters.Add("@pObjType", SqlDbType.VarChar).Value = pObjType;
				objCmd.Parameters.Add("@pPModelID", SqlDbType.Int).Value = pPModelID;
				objCmd.Parameters.Add("ReturnValue", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				//打开数据库
				objCmd.Connection.Open();
				objCmd.ExecuteNonQuery();

				result = (int.Parse(objCmd.Parameters["ReturnValue"].Value.ToString()) == 0);
			}
			catch (Exception ex)
			{
				TEProcess TEP = new TEProcess(ex);
				TEP.SaveExceptionInfo();
				result = false;
			}
			finally
			{
				objCmd.Dispose();
				objConn.Close();
			}
			return result;
		}
    
	}
}
