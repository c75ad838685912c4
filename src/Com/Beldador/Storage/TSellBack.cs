/*
 * Represents one sales-return bill held in tSellBack together with its detail lines, reading and
 * writing it through DBClass. The parameterised constructor sets the base ID and calls Refurbish,
 * which fills every header property from the reader that getObjInfo returns and sets Validity.
 * SaveSellBack inserts or updates the header, then hands the same command and transaction to
 * TDetailOfSellBack for the lines and to SaveCancelMoney for a payment record, committing only
 * when all three succeed. Delete removes lines and header in one transaction, and the two list
 * methods page query results through DBClass.procedurePageQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ZDClass;
namespace Com.Beldador.Storage
{
	/// <summary>
	/// TSellBack 的摘要说明。订单销售退货,继承BaseBill对象
	/// </summary>
	public class TSellBack:TBaseBill
	{
		//主单
		private string _Address; //string  送货地址
		private double _AllMoney; //float  退款金额
		private long _AreaID; //bigint  业务员
		private string _CheckMan; //char(16)  审核人
		private DateTime _CheckTime; //datetime  审核日期
		private string _CompID; //Char  公司ID
		private long _CustomerID; //bigInt  客户
		private string _CustomerName; //varchar(128)  客户名称
		private string _FactoryDeputy; //varchar(255)  负责人
		private string _LinkMan; //varchar(128)  送货联系人
		private string _Memo; //Varchar  备注
		private string _Mobile; //varchar(128)  送货联系人手机
		private DateTime _SellBackDate; //datetime  销售退货日期
		private int _SellBackID; //int  单据号码
		private string _SellBackNO; //char(11)  销售退货单号
		private int _SequenceNum; //int  排序数
		private int _Status; //int  状态
		private string _Tel; //string  送货人电话
		private int _UnitID; //int  库房
		private string _UnitName; //char(16)  库房
		private double _UpfrontMoney; //double 退订定金
		private string _WriteMan; //string  制单人
		private DateTime _WriteTime; //datetime  制单日期
		//子数据表
		public TDetailOfOrder[] objBillOfSell;		//子单

		public TSellBack()
		{
			// Tells the TBaseBill base which table, key column and sort column this bill uses.
			TableName="tSellBack";
			IDColumnName="SellBackID";
			SortString="SellBackNO";
		}
		public TSellBack(int SellBackID):this()
		{
			//主单ID
			ID=SellBackID;
			// Loads the header immediately. If the ID matches no row, Refurbish leaves Validity
			// false, so callers should check it before trusting the properties.
			Refurbish();
		}
		/// <summary>
		/// 作废数据
		/// </summary>
		/// <returns></returns>
		public int Cancel()
		{
			return 0;
		}//end
		/// <summary>
		/// 审核单据
		/// </summary>
		/// <returns></returns>
		public int Check()
		{
			return 0;
		}//end
		/// <summary>
		/// 删除一个记录数据
		/// </summary>
		/// <param name="SellBackID"></param>
		/// <returns></returns>
		public int Delete(int SellBackID)
		{
			SqlConnection sqlCon=new SqlConnection(DBClass.getConnStr());			
			sqlCon.Open();
			SqlCommand sqlCom=new SqlCommand();
			sqlCom.Connection=sqlCon;
			sqlCom.Transaction=sqlCon.BeginTransaction();
			int intReturn=0;
		
			try
			{
				// Detail rows are deleted first and the header second, inside one transaction, so
				// a failure in either step leaves both tables untouched after the rollback.
				sqlCom.CommandText="delete from tDetailOfSellBack where SellBackID="+SellBackID.ToString();
				sqlCom.ExecuteNonQuery();
				sqlCom.CommandText="delete from tSellBack where SellBackID="+SellBackID.ToString();
				sqlCom.ExecuteNonQuery();
				sqlCom.Transaction.Commit();
				// Returns 0 on success and -1 after rollback and logging; the finally block closes
				// the connection in both cases.
				return intReturn;
			}
			catch(Exception ex)
			{
				sqlCom.Transaction.Rollback();
				
				new TEProcess(ex.Message).SaveExceptionInfo();
				intReturn= -1;
				return intReturn;
			}
			finally
			{
				sqlCom.Dispose();
				sqlCon.Close();
				sqlCon.Dispose();
			}
		}//end
		/// <summary>
		///  多记录集列表查询
		/// </summary>
		/// <param name="SqlStr">明细查询液,第一表[DetailID],明细ID,第二列[m.SellBackID],单据ID</param>
		/// <param name="CurPage">当前页码</param>
		/// <param name="PageSize">分页大小</param>
		/// <param name="RecordCount">ref 数据库的记录数</param>
		/// <param name="MaxPage">ref 查询到的最大页码</param>
		/// <returns>DataSet</returns>
		public DataSet DetailMultPageList(string SqlStr,int CurPage,int PageSize,ref int RecordCount,ref int MaxPage)
		{
			// Stays null when SqlStr is empty, so an empty query returns null without touching the
			// database, and a null SqlStr throws inside the try and also yields null after
			// logging. The query must expose DetailID as the paging key and SellBackID as the sort
			// column, and procedurePageQuery fills RecordCount and MaxPage by reference.
			DataSet dw=null;
			//查询出预览信息
			try
			{
				//先判断是否采用多记录列表
				if(!SqlStr.Equals(""))
				{
					//采用多记录列表
					dw=DBClass.procedurePageQuery(SqlStr,"DetailID","SellBackID Desc",CurPage,PageSize,ref RecordCount,ref MaxPage);
				}
				return dw;
			}
			catch(Exception ex)
			{
				//处理异常信息
				new TEProcess(ex.Message).SaveExceptionInfo();
				return null;
			}
		}//end
		/// <summary>
		/// 取子单对象
		/// </summary>
		/// <param name="pBillID"></param>
		/// <returns></returns>
		public TDetailOfOrder getItems(long pBillID)
		{
			return new TDetailOfOrder();
		}//end
		/// <summary>
		/// 生成新的销售退货单号
		/// </summary>
		/// <param name="EmpID"></param>
		/// <returns></returns>
		public string GetNewNo(string EmpID)
		{
			string strNo;
			// Asks the database function for the next number. When it returns no row the number
			// part is empty, and the zero padding alone supplies the digits.
			SqlDataReader dr=DBClass.Query("select "+TGlobal.GetDBFuncFullName("fnGetNewSellBackNo()"));
			if(dr.Read())
			{strNo=dr[0].ToString();}
			else
			{strNo="";}
			dr.Close();
			DBClass.CloseConnection();
			// Prefixes the sheet code for this employee and the return bill type, then left-pads
			// the number with zeros; with a pad length of 5, "37" becomes "00037".
			return TGlobal.GetSheetCode(EmpID,TGlobal.C_BillType_Quit,true)+strNo.PadLeft(TGlobal.BILLNONUMSLENGTH,'0');
		}//end
		public override string GetNewNO()
		{
			return "";
		}//end
		/// <summary>
        /// 销售退货单 送货人对象
        /// </summary>
        /// <returns></returns>
        public SqlDataReader GetSellerID()
        {
            try
            {
                string strSQL = "select empID,empName from tEmployee where Type=1 order by empID asc";
                // The reader is returned still open. Elsewhere in this class each reader is closed
                // and DBClass.CloseConnection is called after reading, so a caller must do the
                // same once it has read the employees.
                return DBClass.Query(strSQL);
            }
            catch (Exception ex)
            {
                //处理异常信息
                new TEProcess(ex.Message).SaveExceptionInfo();
                return null;
            }
        }
		/// <summary>
		///  多记录集列表查询
		/// </summary>
		/// <param name="SqlStr">第一表[SellBackID],单据ID</param>
		/// <param name="CurPage">当前页码</param>
		/// <param name="PageSize">分页大小</param>
		/// <param name="RecordCount">ref 数据库的记录数</param>
		/// <param name="MaxPage">ref 查询到的最大页码</param>
		/// <returns>DataSet</returns>
		public DataSet MultPageList(string SqlStr,int CurPage,int PageSize,ref int RecordCount,ref int MaxPage)
		{
			// Works like DetailMultPageList but pages on SellBackID, so the query lists bill
			// headers rather than detail lines.
			DataSet dw=null;
			//查询出预览信息
			try
			{
				//先判断是否采用多记录列表
				if(!SqlStr.Equals(""))
				{
					//采用多记录列表
					dw=DBClass.procedurePageQuery(SqlStr,"SellBackID","SellBackID Desc",CurPage,PageSize,ref RecordCount,ref MaxPage);
				}
				return dw;
			}
			catch(Exception ex)
			{
				//处理异常信息
				new TEProcess(ex.Message).SaveExceptionInfo();
				return null;
			}
		}//end
		/// <summary>
		/// 将单据入库
		/// </summary>
		/// <returns></returns>
		public int PutIn()
		{
			return 0;
		}//end
		/// <summary>
		/// 刷新对象
		/// </summary>
		/// <returns></returns>
		public override int Refurbish()
		{
			//读单个对象
			try
			{
				// Every numeric column is parsed with Parse, so a NULL there throws, lands in the
				// catch, and leaves Validity false with a return of 0.
				SqlDataReader dr=getObjInfo();
				if(dr.Read())
				{
					//主单
					ID=int.Parse(dr["SellBackID"].ToString());
					SellBackNO=dr["SellBackNO"].ToString();
					SequenceNum=int.Parse(dr["SequenceNum"].ToString());
					CustomerID=int.Parse(dr["CustomerID"].ToString());
					CustomerName=dr["CustomerName"].ToString();
					AreaID=int.Parse(dr["AreaID"].ToString());
					LinkMan=dr["LinkMan"].ToString();
					Tel=dr["Tel"].ToString();
					Mobile=dr["Mobile"].ToString();
					Address=dr["Address"].ToString();
					AllMoney=double.Parse(dr["AllMoney"].ToString());
					UpfrontMoney=double.Parse(dr["UpfrontMoney"].ToString());
					Status=int.Parse(dr["Status"].ToString());
                    if(!dr["SellBackDate"].ToString().Equals("")) SellBackDate = DateTime.Parse(dr["SellBackDate"].ToString());
					FactoryDeputy=dr["FactoryDeputy"].ToString();
					Memo=dr["memo"].ToString();
					WriteMan=dr["writeMan"].ToString();
					//input: 添加是否为空判断   2005.6.30
					if(dr["SellBackDate"].ToString().Equals(""))
					{SellBackDate = DateTime.MinValue;}
				    else
					{SellBackDate = DateTime.Parse(dr["SellBackDate"].ToString());}
					// As with SellBackDate, an empty CheckTime or WriteTime becomes
					// DateTime.MinValue instead of being parsed.
					if(dr["CheckTime"].ToString().Equals(""))
					{CheckTime = DateTime.MinValue;}
				    else
					{CheckTime = DateTime.Parse(dr["CheckTime"].ToString());}

					if(dr["WriteTime"].ToString().Equals(""))
					{WriteTime = DateTime.MinValue;}
				    else
					{WriteTime = DateTime.Parse(dr["WriteTime"].ToString());}

					CheckMan=dr["CheckMan"].ToString();				
					//end
			
					dr.Close();
					DBClass.CloseConnection();
					// Validity records whether the last load found a row: a return of 1 means
					// loaded, and 0 means no row or an error.
					Validity=true;

					return 1;					
				}
				dr.Close();
				DBClass.CloseConnection();
				Validity=false;
				return 0;
			}
			catch(Exception ex)
			{
				//数据不生效
				Validity=false;
				//处理异常信息
				new TEProcess(ex.Message).SaveExceptionInfo();
				return 0;
			}
		}//end
		/// <summary>
		/// 取消退货款项记录信息
		/// </summary>
		/// <returns></returns>
		protected bool SaveCancelMoney(int CancelStatus, DataSet DS, SqlCommand CommObj,string WriteMan, string CustomerName, long CustomerID, string PayType)
		{
			try
			{
				// Only a checked bill (status 1) creates a payment. The amount is SubMoney from
				// the last row of tmpProList, the total row, so DS must be present and must end
				// with that row.
				if (CancelStatus.Equals(1))
				{
					double cancelCost=double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count-1][(int)TDetailOfSellBack.TableCols.SubMoney].ToString());
					
					if(cancelCost>0)
					{
						// Runs on the caller's command, so the insert joins the caller's
						// transaction and is rolled back with it. Parameters are cleared before
						// the insert so values left by earlier statements cannot clash, and after
						// it so the next statement starts empty. A zero or negative total inserts
						// nothing but still returns true.
						string strSQL="Insert into tSellPay (PayMan,RecvedMan,PayMoney,Type,WriteMan,WriteTime,PayTypeID,CustomerID) values(@PayWriteMan,@RecvedMan,"+cancelCost+",1,@PayWriteMan,'"+System.DateTime.Now.ToShortDateString()+"',@PayTypeID,"+CustomerID.ToString()+")";
						CommObj.CommandText=strSQL;
						CommObj.Parameters.Clear();
						CommObj.Parameters.AddWithValue("@PayWriteMan",WriteMan ?? "");
						CommObj.Parameters.AddWithValue("@RecvedMan",CustomerName ?? "");
						CommObj.Parameters.AddWithValue("@PayTypeID",(object)PayType ?? DBNull.Value);
						CommObj.ExecuteNonQuery();
						CommObj.Parameters.Clear();
					}
				}
				return true;
			}
			catch(Exception ex)
			{
				new TEProcess(ex.Message).SaveExceptionInfo();
				return false;
			}
		}//end
		/// <summary>
		/// 为命令添加退货单的文本参数
		/// </summary>
		/// <param name="CommObj"></param>
		private void AddTextParams(SqlCommand CommObj)
		{
			// Null strings become empty so every placeholder has a value. All eleven parameters
			// are added each time, even though the update statement does not use @SellBackNO,
			// @CompID or @WriteMan.
			CommObj.Parameters.AddWithValue("@SellBackNO",SellBackNO ?? "");
			CommObj.Parameters.AddWithValue("@CompID",CompID ?? "");
			CommObj.Parameters.AddWithValue("@CustomerName",CustomerName ?? "");
			CommObj.Parameters.AddWithValue("@LinkMan",LinkMan ?? "");
			CommObj.Parameters.AddWithValue("@Tel",Tel ?? "");
			CommObj.Parameters.AddWithValue("@Mobile",Mobile ?? "");
			CommObj.Parameters.AddWithValue("@Address",Address ?? "");
			CommObj.Parameters.AddWithValue("@CheckMan",CheckMan ?? "");
			CommObj.Parameters.AddWithValue("@FactoryDeputy",FactoryDeputy ?? "");
			CommObj.Parameters.AddWithValue("@WriteMan",WriteMan ?? "");
			CommObj.Parameters.AddWithValue("@Memo",Memo ?? "");
		}//end
		/// <summary>
		/// 保存退货单
		/// </summary>
		/// <param name="getSellBackID"> </param>
		/// <returns></returns>
		public bool SaveSellBack(int getSellBackID, DataSet DS, string GatherType)
		{
			// An ID of 0 selects the insert path; any other value updates the row with that ID.
			SellBackID = getSellBackID;
			SqlConnection sqlCon=new SqlConnection(DBClass.getConnStr());
			sqlCon.Open();
			SqlCommand sqlCom=new SqlCommand();
			sqlCom.Connection=sqlCon;
			sqlCom.Transaction=sqlCon.BeginTransaction();
			try
			{
				if (DS != null)
				{ AllMoney = double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count - 1][(int)TDetailOfSellBack.TableCols.SubMoney].ToString()); }
				bool returnngvalue;//返回值
				bool isNewRecord;//单据是否为新增
				string strCheckStatus1 = "", strCheckStatus2 = "";//若审核则有审核人和审核日期
				if (SellBackID == 0)
				{
					if (_Status == 1)
					{
						// A checked bill also writes CheckMan and CheckTime. The two strings add
						// the column names and the matching values at the same position, so fields
						// and values stay aligned.
						strCheckStatus1 = "CheckMan,CheckTime,";
						strCheckStatus2 = "@CheckMan,'" + CheckTime.ToShortDateString() + "',";
					}
					else
					{
						strCheckStatus1 = "";
						strCheckStatus2 = "";
					}
					StringBuilder strCol = new StringBuilder();
					string strFields;
					// SequenceNum is filled by the database function fnGetNewSellBackNo inside the
					// insert, while SellBackNO comes from the property. The values list follows
					// strFields column by column.
					strCol.Append("@SellBackNO," + TGlobal.GetDBFuncFullName("fnGetNewSellBackNo()") + "," + CustomerID + ",@CompID," + AreaID + ",@CustomerName,@LinkMan,@Tel,@Mobile,@Address," + strCheckStatus2);
					strCol.Append("'" + SellBackDate.ToShortDateString() + "'," + AllMoney + "," + UpfrontMoney + ",@FactoryDeputy," + Status + ",'" + WriteTime.ToShortDateString() + "',@WriteMan,@Memo");
					strFields = "SellBackNO,SequenceNum,CustomerID,CompID,AreaID,CustomerName,LinkMan,Tel,Mobile,Address," + strCheckStatus1 + "SellBackDate,AllMoney,UpfrontMoney,FactoryDeputy,Status,WriteTime,WriteMan,memo";
					// The trailing select returns the new identity, or 0 through isnull when none
					// was produced. A 0 stops the detail and payment steps and leads to a
					// rollback.
					sqlCom.CommandText = "Insert into tSellBack (" + strFields + ") values(" + strCol.ToString() + ");select isnull(@@identity,0) as newID;";//返回新添加单据的ID
					AddTextParams(sqlCom);
					SellBackID = int.Parse(sqlCom.ExecuteScalar().ToString());
					sqlCom.Parameters.Clear();
					if (SellBackID > 0)
					{ returnngvalue = true; }//作用为下步是否继续执行behind databases operations 
					else
					{ returnngvalue = false; }
					isNewRecord = true;
				}
				else
				{
					//先更新主单各字段的值
					StringBuilder SqlPart1 = new StringBuilder();//构造SQL语句前一部分 全局变量
					SqlPart1.Append("CustomerID=" + CustomerID + ",AreaID=" + AreaID + ",CustomerName=@CustomerName,LinkMan=@LinkMan,Tel=@Tel,Mobile=@Mobile,Address=@Address,");
					if (Status == 1)
					{
						SqlPart1.Append("CheckMan=@CheckMan,CheckTime='" + CheckTime.ToString() + "',");
					}
					StringBuilder SqlPart2 = new StringBuilder();//构造SQL语句后一部分 全局变量
					SqlPart2.Append("SellBackDate='" + SellBackDate.ToShortDateString() + "',AllMoney=" + AllMoney + ",UpfrontMoney=" + UpfrontMoney + ",FactoryDeputy=@FactoryDeputy,Status=" + Status + ",WriteTime='" + WriteTime.ToShortDateString() + "',memo=@Memo");
					
					string SqlPart3;//构造SQL语句中间一部分 全局变量
					//编辑定单SQL语句
					SqlPart3 = new string(' ', 1) + "SellBackID=" + SellBackID;//SellBackID前加一个空格
					// Example: for ID 12 with status 0 the statement ends "... memo=@Memo where
					// SellBackID=12", and CheckMan and CheckTime are left as they are.
					sqlCom.CommandText = "update tSellBack set " + SqlPart1.ToString() + SqlPart2.ToString() + " where " + SqlPart3;
					AddTextParams(sqlCom);
					sqlCom.ExecuteNonQuery();
					sqlCom.Parameters.Clear();
					returnngvalue = true;
					isNewRecord = false;
				}
				if (returnngvalue)
				{
					// The lines and the payment reuse sqlCom and its transaction, so they commit
					// or roll back together with the header. Each step runs only if the previous
					// one returned true.
					returnngvalue = new TDetailOfSellBack().SaveProDetailList(SellBackID, DS, isNewRecord, sqlCom, SellBackDate.ToShortDateString());
				}
				if (returnngvalue)
				{
					returnngvalue = SaveCancelMoney(Status, DS, sqlCom, WriteMan, CustomerName, CustomerID, GatherType);
				}
				if (returnngvalue)
				{ sqlCom.Transaction.Commit(); }
				else
				{ sqlCom.Transaction.Rollback(); }
				return returnngvalue;
			}
			catch (Exception ex)
			{
				// Any exception, including one from int.Parse on the identity, undoes all steps.
				// The finally block closes the connection whether or not the transaction
				// committed.
				sqlCom.Transaction.Rollback();
				new TEProcess(ex.Message).SaveExceptionInfo();
				return false;
			}
			finally
			{
				sqlCom.Dispose();
				sqlCon.Close();
				sqlCon.Dispose();
			}
		}//end

		#region 类属性
		/// <summary>
		/// 送货地址
		/// </summary>
		public string Address
		{
			get{return _Address;}
			set{_Address=value;}
		}//end
		/// <summary>
		/// 退款金额
		/// </summary>
		public double AllMoney
		{
			get{return _AllMoney;}
			set{_AllMoney=value;}
		}//end
		/// <summary>
		/// 业务员
		/// </summary>
		public long AreaID
		{
			get{return _AreaID;}
			set{_AreaID=value;}
		}//end
		/// <summary>
		/// 审核人
		/// </summary>
		public string CheckMan
		{
			get{return _CheckMan;}
			set{_CheckMan=value;}
		}//end
		/// <summary>
		/// 审核日期
		/// </summary>
		public DateTime CheckTime
		{
			get{return _CheckTime;}
			set{_CheckTime=value;}
		}//end
		/// <summary>
		/// 公司ID
		/// </summary>
		public string CompID
		{
			get{return _CompID;}
			set{_CompID=value;}
		}//end
		/// <summary>
		/// 客户
		/// </summary>
		public long CustomerID
		{
			get{return _CustomerID;}
			set{_CustomerID=value;}
		}//end
		/// <summary>
		/// 客户名称
		/// </summary>
		public string CustomerName
		{
			get{return _CustomerName;}
			set{_CustomerName=value;}
		}//end
		/// <summary>
		/// 负责人
		/// </summary>
		public string FactoryDeputy
		{
			get{return _FactoryDeputy;}
			set{_FactoryDeputy=value;}
		}//end
		/// <summary>
		/// 送货联系人
		/// </summary>
		public string LinkMan
		{
			get{return _LinkMan;}
			set{_LinkMan=value;}
		}//end
		/// <summary>
		/// 备注
		/// </summary>
		public string Memo
		{
			get{return _Memo;}
			set{_Memo=value;}
		}//end
		/// <summary>
		/// 送货联系人手机
		/// </summary>
		public string Mobile
		{
			get{return _Mobile;}
			set{_Mobile=value;}
		}//end
		/// <summary>
		/// 销售退货日期
		/// </summary>
		public DateTime SellBackDate
		{
			get{return _SellBackDate;}
			set{_SellBackDate=value;}
		}//end
		/// <summary>
		/// 单据号码
		/// </summary>
		public int SellBackID
		{
			get{return _SellBackID;}
			set{_SellBackID=value;}
		}//end
		/// <summary>
		/// 销售退货单号
		/// </summary>
		public string SellBackNO
		{
			get{return _SellBackNO;}
			set{_SellBackNO=value;}
		}//end
		/// <summary>
		/// 排序数
		/// </summary>
		public int SequenceNum
		{
			get{return _SequenceNum;}
			set{_SequenceNum=value;}
		}//end
		/// <summary>
		/// 状态 1 审核 0 未审核
		/// </summary>
		public int Status
		{
			get{return _Status;}
			set{_Status=value;}
		}//end
		/// <summary>
		/// 送货人电话
		/// </summary>
		public string Tel
		{
			get{return _Tel;}
			set{_Tel=value;}
		}//end
		/// <summary>
		/// 入库单位
		/// </summary>
		public int UnitID
		{
			get{return _UnitID;}
			set{_UnitID=value;}
		}//end
		public string UnitName
		{
			get{return _UnitName;}
			set{_UnitName=value;}
		}//end
		/// <summary>
		/// 退订定金
		/// </summary>
		public double UpfrontMoney
		{
			get{return _UpfrontMoney;}
			set{_UpfrontMoney=value;}
		}//end
		/// <summary>
		/// 制单人
		/// </summary>
		public string WriteMan
		{
			get{return _WriteMan;}
			set{_WriteMan=value;}
		}//end
		/// <summary>
		/// 制单日期
		/// </summary>
		public DateTime WriteTime
		{
			get{return _WriteTime;}
			set{_WriteTime=value;}
		}//end
		#endregion
	}//end class
}
