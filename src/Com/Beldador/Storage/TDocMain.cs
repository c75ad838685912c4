using System;
using System.Data;
using System.Text;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 内部公文：tDocMain（公文，sType 0 草稿 1 已发），tDocRS（接收人/接收部门，Status 0 未签收 1 已签收），
	/// tDocReInfo（回复）。人员、部门按名称查找（tEmployee、tDepartment、tCompany）。
	/// </summary>
	public class TDocMain
	{
		private Database db = new Database();

		#region 属性
		public string DocID { get; set; } = "";
		public string DocNo { get; set; } = "";
		public string Title { get; set; } = "";
		public string Object { get; set; } = "";
		public string ObjSend { get; set; } = "";
		public string CSend { get; set; } = "";
		public string Description { get; set; } = "";
		public string sType { get; set; } = "";
		public string DocUrl { get; set; } = "";
		public string CompID { get; set; } = "";
		public string DeptID { get; set; } = "";
		public string EmpID { get; set; } = "";
		public string SendNo { get; set; } = "";
		public string SendName { get; set; } = "";
		public string WriteTime { get; set; } = "";
		public string SendTime { get; set; } = "";
		public string SendCompany { get; set; } = "";
		public string RevName { get; set; } = "";
		public string RevDepName { get; set; } = "";
		public string Status { get; set; } = "";
		public string RevTime { get; set; } = "";
		public string EmpNo { get; set; } = "";
		public string RePersonName { get; set; } = "";
		public string DepNo { get; set; } = "";
		public string ReDepName { get; set; } = "";
		public string Content { get; set; } = "";
		public string ReTime { get; set; } = "";
		public string Attach { get; set; } = "";
		#endregion

		#region 工具
		private static string SqlText(string pValue)
		{
			return pValue == null ? "" : pValue.Replace("'", "''");
		}

		/// <summary>
		/// 数字值，非数字为 NULL
		/// </summary>
		private static string SqlNum(string pValue)
		{
			long n;
			return long.TryParse(pValue, out n) ? n.ToString() : "NULL";
		}

		/// <summary>
		/// 执行更新，返回影响的行数，出错返回 -1
		/// </summary>
		private int Execute(string sSql)
		{
			try
			{
				return db.UpdateDataBase(sSql);
			}
			catch (Exception e)
			{
				new TEProcess(e).SaveExceptionInfo();
				return -1;
			}
		}

		/// <summary>
		/// 查询结果第一列的值以逗号连接，没有记录返回 sNone
		/// </summary>
		private static string JoinColumn(string sSql, string sNone)
		{
			StringBuilder sb = new StringBuilder();
			foreach (DataRow dr in Database.dataSetQuery(sSql).Tables[0].Rows)
			{
				if (dr[0].ToString() == "") continue;
				if (sb.Length > 0) sb.Append(",");
				sb.Append(dr[0].ToString());
			}
			return sb.Length == 0 ? sNone : sb.ToString();
		}

		private static DataSet Pages(string sSql, string sKey, string sOrder, int iCurPage, out int iPages)
		{
			int iRecNums = 0;
			iPages = 1;
			return Database.procedurePageQuery(sSql, sKey, sOrder, iCurPage, TGlobal.PAGESIZE, ref iRecNums, ref iPages);
		}

		private const string RevSql = "SELECT R.RevID,R.DocID,R.Status,R.RevTime,R.RevName,R.RevDepName,D.DocNo,D.Title,D.Object,D.SendName,D.SendTime,D.DocUrl"
			+ " FROM tDocRS as R INNER JOIN tDocMain as D ON R.DocID=D.DocID WHERE D.sType=1";
		#endregion

		#region 公文
		/// <summary>
		/// 新增公文（草稿或发布），返回影响的行数
		/// </summary>
		public int InsertNewDoc()
		{
			return Execute("insert into tDocMain(DocNo,Title,Object,ObjSend,CSend,Description,sType,DocUrl,CompID,DeptID,EmpID,SendNo,SendName,WriteTime,SendTime) values('"
				+ SqlText(DocNo) + "','" + SqlText(Title) + "','" + SqlText(Object) + "','" + SqlText(ObjSend) + "','" + SqlText(CSend) + "','" + SqlText(Description) + "',"
				+ SqlNum(sType) + ",'" + SqlText(DocUrl) + "'," + SqlNum(CompID) + "," + SqlNum(DeptID) + "," + SqlNum(EmpID) + ",'" + SqlText(SendNo) + "','" + SqlText(SendName) + "','"
				+ SqlText(WriteTime) + "','" + SqlText(SendTime) + "')");
		}

		/// <summary>
		/// 修改公文（草稿发布），返回影响的行数
		/// </summary>
		public int UpdateNewDoc(string sDocID)
		{
			return Execute("update tDocMain set DocNo='" + SqlText(DocNo) + "',Title='" + SqlText(Title) + "',Object='" + SqlText(Object) + "',ObjSend='" + SqlText(ObjSend)
				+ "',CSend='" + SqlText(CSend) + "',Description='" + SqlText(Description) + "',sType=" + SqlNum(sType) + ",DocUrl='" + SqlText(DocUrl) + "',CompID=" + SqlNum(CompID)
				+ ",DeptID=" + SqlNum(DeptID) + ",EmpID=" + SqlNum(EmpID) + ",SendNo='" + SqlText(SendNo) + "',SendName='" + SqlText(SendName) + "',WriteTime='" + SqlText(WriteTime)
				+ "',SendTime='" + SqlText(SendTime) + "' where DocID=" + SqlNum(sDocID));
		}

		/// <summary>
		/// 新增接收人（或接收部门），未签收时间为 1900-1-1，返回影响的行数
		/// </summary>
		public int InsertRevDoc()
		{
			return Execute("insert into tDocRS(DocID,Status,RevTime,RevName,RevDepName,CompID,DeptID,EmpID) values(" + SqlNum(DocID) + "," + SqlNum(Status) + ",'1900-1-1','"
				+ SqlText(RevName) + "','" + SqlText(RevDepName) + "'," + SqlNum(CompID) + "," + SqlNum(DeptID) + "," + SqlNum(EmpID) + ")");
		}

		/// <summary>
		/// 新增回复，返回影响的行数
		/// </summary>
		public int InsertReInfo()
		{
			return Execute("insert into tDocReInfo(DocID,EmpNo,RePersonName,DepNo,ReDepName,Content,ReTime,Attach) values(" + SqlNum(DocID) + ",'" + SqlText(EmpNo) + "','"
				+ SqlText(RePersonName) + "','" + SqlText(DepNo) + "','" + SqlText(ReDepName) + "','" + SqlText(Content) + "','" + SqlText(ReTime) + "','" + SqlText(Attach) + "')");
		}

		/// <summary>
		/// 读取公文
		/// </summary>
		public void DataList(string sDocID)
		{
			DataTable dt = Database.dataSetQuery("SELECT * FROM tDocMain WHERE DocID=" + SqlNum(sDocID)).Tables[0];
			if (dt.Rows.Count == 0) return;
			DataRow dr = dt.Rows[0];
			DocID = dr["DocID"].ToString();
			DocNo = dr["DocNo"].ToString();
			Title = dr["Title"].ToString();
			Object = dr["Object"].ToString();
			ObjSend = dr["ObjSend"].ToString();
			CSend = dr["CSend"].ToString();
			Description = dr["Description"].ToString();
			sType = dr["sType"].ToString();
			DocUrl = dr["DocUrl"].ToString();
			CompID = dr["CompID"].ToString();
			DeptID = dr["DeptID"].ToString();
			EmpID = dr["EmpID"].ToString();
			SendNo = dr["SendNo"].ToString();
			SendName = dr["SendName"].ToString();
			WriteTime = dr["WriteTime"].ToString();
			SendTime = dr["SendTime"].ToString();
		}

		/// <summary>
		/// 读取收到的公文（按接收记录）及发文单位
		/// </summary>
		public void RevDataList(string sRevID)
		{
			DataTable dt = Database.dataSetQuery("SELECT R.RevTime,R.Status,R.RevName,R.RevDepName,D.*,C.CompName FROM tDocRS as R INNER JOIN tDocMain as D ON R.DocID=D.DocID"
				+ " LEFT JOIN tCompany as C ON D.CompID=C.CompID WHERE R.RevID=" + SqlNum(sRevID)).Tables[0];
			if (dt.Rows.Count == 0) return;
			DataRow dr = dt.Rows[0];
			DocID = dr["DocID"].ToString();
			DocNo = dr["DocNo"].ToString();
			Title = dr["Title"].ToString();
			Description = dr["Description"].ToString();
			DocUrl = dr["DocUrl"].ToString();
			SendName = dr["SendName"].ToString();
			SendTime = dr["SendTime"].ToString();
			SendCompany = dr["CompName"].ToString();
			RevTime = dr["RevTime"].ToString();
			Status = dr["Status"].ToString();
			RevName = dr["RevName"].ToString();
			RevDepName = dr["RevDepName"].ToString();
		}

		/// <summary>
		/// 回复公文时的内容：公文标题，回复人所在单位，回复时间（当前时间）
		/// </summary>
		public void EmpAnswerDataList(string sDocID, string sEmpName)
		{
			DataList(sDocID);
			SendCompany = GetCompanyName(sEmpName);
			ReTime = DateTime.Now.ToString();
		}
		#endregion

		#region 列表（分页，每页 TGlobal.PAGESIZE 条）
		/// <summary>我写的所有公文</summary>
		public DataSet GetAllPages(int iCurPage, out int iPages, string sEmpName)
		{
			return Pages("SELECT * FROM tDocMain WHERE SendName='" + SqlText(sEmpName) + "'", "DocID", "DocID desc", iCurPage, out iPages);
		}

		/// <summary>我发布的公文</summary>
		public DataSet GetSendPages(int iCurPage, out int iPages, string sEmpName)
		{
			return Pages("SELECT * FROM tDocMain WHERE sType=1 and SendName='" + SqlText(sEmpName) + "'", "DocID", "DocID desc", iCurPage, out iPages);
		}

		/// <summary>我的草稿</summary>
		public DataSet GetDraftPages(int iCurPage, out int iPages, string sEmpName)
		{
			return Pages("SELECT * FROM tDocMain WHERE sType=0 and SendName='" + SqlText(sEmpName) + "'", "DocID", "DocID desc", iCurPage, out iPages);
		}

		/// <summary>公文搜索（sAndWhere 以 AND 开头）</summary>
		public DataSet GetSearchPages(string sAndWhere, int iCurPage, out int iPages)
		{
			return Pages("SELECT * FROM tDocMain WHERE 1=1" + sAndWhere, "DocID", "DocID desc", iCurPage, out iPages);
		}

		/// <summary>发给我的所有公文</summary>
		public DataSet GetRevAllPages(int iCurPage, out int iPages, string sEmpName)
		{
			return Pages(RevSql + " and R.RevName='" + SqlText(sEmpName) + "'", "RevID", "RevID desc", iCurPage, out iPages);
		}

		/// <summary>发给我的未签收公文</summary>
		public DataSet GetNoRevPages(int iCurPage, out int iPages, string sEmpName)
		{
			return Pages(RevSql + " and R.Status=0 and R.RevName='" + SqlText(sEmpName) + "'", "RevID", "RevID desc", iCurPage, out iPages);
		}

		/// <summary>发给我的已签收公文</summary>
		public DataSet GetReceivePages(int iCurPage, out int iPages, string sEmpName)
		{
			return Pages(RevSql + " and R.Status=1 and R.RevName='" + SqlText(sEmpName) + "'", "RevID", "RevID desc", iCurPage, out iPages);
		}

		/// <summary>发给部门的公文</summary>
		public DataSet GetDepPages(int iCurPage, out int iPages, string sDeptName)
		{
			return Pages(RevSql + " and R.RevDepName='" + SqlText(sDeptName) + "'", "RevID", "RevID desc", iCurPage, out iPages);
		}

		/// <summary>收文搜索（sAndWhere 以 AND 开头）</summary>
		public DataSet GetRSearchPages(string sAndWhere, int iCurPage, out int iPages)
		{
			return Pages(RevSql + sAndWhere, "RevID", "RevID desc", iCurPage, out iPages);
		}

		/// <summary>我对该公文的回复</summary>
		public DataSet GetRevAnswerPages(int iCurPage, out int iPages, string sEmpName, string sDocID)
		{
			return Pages("SELECT * FROM tDocReInfo WHERE DocID=" + SqlNum(sDocID) + " and RePersonName='" + SqlText(sEmpName) + "'", "ReID", "ReID desc", iCurPage, out iPages);
		}

		/// <summary>该公文的所有回复</summary>
		public DataSet GetSendAnswerPages(int iCurPage, out int iPages, string sDocID)
		{
			return Pages("SELECT * FROM tDocReInfo WHERE DocID=" + SqlNum(sDocID), "ReID", "ReID desc", iCurPage, out iPages);
		}
		#endregion

		#region 公文查找、删除
		/// <summary>员工所在公司的公文头，没有返回空串</summary>
		public string GetDocHead(string sEmpName)
		{
			return Database.QueryScalar("SELECT TOP 1 DocHeadName FROM tDocType WHERE CompID in(SELECT CompID FROM tEmployee WHERE EmpName='" + SqlText(sEmpName) + "') ORDER BY DocHeadID");
		}

		/// <summary>公文类型：0 草稿，1 已发</summary>
		public string GetDocType(string sDocID)
		{
			return Database.QueryScalar("SELECT sType FROM tDocMain WHERE DocID=" + SqlNum(sDocID));
		}

		/// <summary>接收记录的签收状态：0 未签收，1 已签收</summary>
		public string GetRevDocType(string sRevID)
		{
			return Database.QueryScalar("SELECT Status FROM tDocRS WHERE RevID=" + SqlNum(sRevID));
		}

		/// <summary>公文各接收记录的签收状态，以逗号连接</summary>
		public string QuStatus(string sDocID)
		{
			return JoinColumn("SELECT Status FROM tDocRS WHERE DocID=" + SqlNum(sDocID), "");
		}

		/// <summary>公文附件</summary>
		public string GetMainUrl(string sDocID)
		{
			return Database.QueryScalar("SELECT DocUrl FROM tDocMain WHERE DocID=" + SqlNum(sDocID));
		}

		/// <summary>公文所有回复的附件，没有返回 "0"</summary>
		public string GetReUrl(string sDocID)
		{
			return JoinColumn("SELECT Attach FROM tDocReInfo WHERE DocID=" + SqlNum(sDocID), "0");
		}

		/// <summary>删除已发公文及其接收记录和回复</summary>
		public int DelDoc(string sDocID)
		{
			string sID = SqlNum(sDocID);
			Execute("delete from tDocReInfo where DocID=" + sID);
			Execute("delete from tDocRS where DocID=" + sID);
			return Execute("delete from tDocMain where DocID=" + sID);
		}

		/// <summary>删除草稿</summary>
		public int DelRDoc(string sDocID)
		{
			return Execute("delete from tDocMain where sType=0 and DocID=" + SqlNum(sDocID));
		}

		public string GetRevDocID(string sRevID)
		{
			return Database.QueryScalar("SELECT DocID FROM tDocRS WHERE RevID=" + SqlNum(sRevID));
		}

		public string GetDocNo(string sDocID)
		{
			return Database.QueryScalar("SELECT DocNo FROM tDocMain WHERE DocID=" + SqlNum(sDocID));
		}

		public string GetDocTitle(string sDocNo)
		{
			return Database.QueryScalar("SELECT TOP 1 Title FROM tDocMain WHERE DocNo='" + SqlText(sDocNo) + "' ORDER BY DocID desc");
		}

		public string GetDocUrl(string sDocNo)
		{
			return Database.QueryScalar("SELECT TOP 1 DocUrl FROM tDocMain WHERE DocNo='" + SqlText(sDocNo) + "' ORDER BY DocID desc");
		}

		/// <summary>该文号最新的公文ID</summary>
		public string GetSendDocID(string sDocNo)
		{
			return Database.QueryScalar("SELECT max(DocID) FROM tDocMain WHERE DocNo='" + SqlText(sDocNo) + "'");
		}

		/// <summary>公文的接收人，没有返回 "0"</summary>
		public string GetSendToEmpName(string sDocID)
		{
			return JoinColumn("SELECT RevName FROM tDocRS WHERE DocID=" + SqlNum(sDocID) + " ORDER BY RevID", "0");
		}

		/// <summary>公文的接收部门，没有返回 "0"</summary>
		public string GetSendToDepName(string sDocID)
		{
			return JoinColumn("SELECT RevDepName FROM tDocRS WHERE DocID=" + SqlNum(sDocID) + " ORDER BY RevID", "0");
		}
		#endregion

		#region 人员、部门、公司
		/// <summary>员工所在公司名称</summary>
		public string GetCompanyName(string sEmpName)
		{
			return Database.QueryScalar("SELECT TOP 1 C.CompName FROM tEmployee as E INNER JOIN tCompany as C ON E.CompID=C.CompID WHERE E.EmpName='" + SqlText(sEmpName) + "'");
		}

		/// <summary>员工所在公司名称</summary>
		public string GetCompanyNameByName(string sEmpName)
		{
			return GetCompanyName(sEmpName);
		}

		public string GetCompanyIDByName(string sEmpName)
		{
			return Database.QueryScalar("SELECT TOP 1 CompID FROM tEmployee WHERE EmpName='" + SqlText(sEmpName) + "'");
		}

		public string GetDepIDByName(string sEmpName)
		{
			return Database.QueryScalar("SELECT TOP 1 DeptID FROM tEmployee WHERE EmpName='" + SqlText(sEmpName) + "'");
		}

		public string GetEmpID(string sEmpName)
		{
			return Database.QueryScalar("SELECT TOP 1 EmpID FROM tEmployee WHERE EmpName='" + SqlText(sEmpName) + "'");
		}

		public string GetEmpNo(string sEmpName)
		{
			return Database.QueryScalar("SELECT TOP 1 EmpNO FROM tEmployee WHERE EmpName='" + SqlText(sEmpName) + "'");
		}

		public string GetEmpName(int iEmpID)
		{
			return Database.QueryScalar("SELECT EmpName FROM tEmployee WHERE EmpID=" + iEmpID);
		}

		public string GetCompanyIDByDepName(string sDeptName)
		{
			return Database.QueryScalar("SELECT TOP 1 CompID FROM tDepartment WHERE DeptName='" + SqlText(sDeptName) + "'");
		}

		public string GetDepID(string sDeptName)
		{
			return Database.QueryScalar("SELECT TOP 1 DeptID FROM tDepartment WHERE DeptName='" + SqlText(sDeptName) + "'");
		}

		public string GetDepName(int iDeptID)
		{
			return Database.QueryScalar("SELECT DeptName FROM tDepartment WHERE DeptID=" + iDeptID);
		}

		public string GetDepName(string sDeptID)
		{
			return Database.QueryScalar("SELECT DeptName FROM tDepartment WHERE DeptID=" + SqlNum(sDeptID));
		}
		#endregion
	}
}
