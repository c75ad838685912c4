/*
 * Creates, loads, lists and deletes return bills kept in tBuyBack with their lines in
 * tDetailOfBuyBack. SaveSellBack is the main write path. In one transaction it inserts or updates
 * the header, hands the new or existing SellBackID to TDetailOfBuyBack.SaveProDetailList, and
 * then, for a checked bill (Status 1), records the refund in tBuyPay through SaveCancelMoney.
 * Refurbish fills the properties from the row found by the base class's getObjInfo and sets
 * Validity. GetNewNo builds a bill number from the sheet code and a database counter, and the two
 * paging methods pass caller-built SQL to DBClass.procedurePageQuery.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// TBuyBack ,退货单实体类
	/// </summary>
	public class TBuyBack:TBaseBill
	{
		public TBuyBack()
		{
			this.TableName="tBuyBack";
			this.IDColumnName="SellBackID";
			this.SortString="SellBackNO";
		}

		/// <summary>
		/// Unlike the parameterless constructor, this one loads the bill at once; afterwards
		/// Validity tells whether a row was found.
		/// </summary>
		public TBuyBack(int SellBackID)
		{
			this.ID=SellBackID;
			this.TableName="tBuyBack";
			this.IDColumnName="SellBackID";
			this.SortString="SellBackNO";

			Refurbish();
			
		}
		private int _SellBackID;
		private string _SellBackNO;
		private int _SequenceNum;
		private long _CustomerID;
		private string _CompID;
		private long _AreaID;
		private string _CustomerName;
		private string _LinkMan;
		private string _Tel;
		private string _Mobile;
		private string _Address;
		private DateTime _SellBackDate;
		private double _AllMoney;
		private double _UpfrontMoney;
		private string _FactoryDeputy;
		private int _Status;
		private DateTime _WriteTime;
		private string _WriteMan;
		private string _Memo;
		private DateTime _CheckTime;
		private string _CheckMan;
		public TDetailOfOrder[] objBillOfSell;
		private int _UnitID;
		private string _UnitName;
		
		

		public int SellBackID
		{
			get{ return _SellBackID; }
			set{ _SellBackID=value; }
		}
		public string SellBackNO
		{
			get{ return _SellBackNO; }
			set{ _SellBackNO=value; }
		}
		public int SequenceNum
		{
			get{ return _SequenceNum; }
			set{ _SequenceNum=value; }
		}
		public long CustomerID
		{
			get{ return _CustomerID; }
			set{ _CustomerID=value; }
		}
		public string CompID
		{
			get{ return _CompID; }
			set{ _CompID=value; }
		}
		public long AreaID
		{
			get{ return _AreaID; }
			set{ _AreaID=value; }
		}
		public string CustomerName
		{
			get{ return _CustomerName; }
			set{ _CustomerName=value; }
		}
		public string LinkMan
		{
			get{ return _LinkMan; }
			set{ _LinkMan=value; }
		}
		public string Tel
		{
			get{ return _Tel; }
			set{ _Tel=value; }
		}
		public string Mobile
		{
			get{ return _Mobile; }
			set{ _Mobile=value; }
		}
		
		public string Address
		{
			get{ return _Address; }
			set{ _Address=value; }
		}
		public DateTime SellBackDate
		{
			get{ return _SellBackDate; }
			set{ _SellBackDate=value; }
		}
		public double AllMoney
		{
			get{ return _AllMoney; }
			set{ _AllMoney=value; }
		}
		public double UpfrontMoney
		{
			get{ return _UpfrontMoney; }
			set{ _UpfrontMoney=value; }
		}
		public string FactoryDeputy
		{
			get{ return _FactoryDeputy; }
			set{ _FactoryDeputy=value; }
		}
		public int Status
		{
			get{ return _Status; }
			set{ _Status=value; }
		}
		public DateTime WriteTime
		{
			get{ return _WriteTime; }
			set{ _WriteTime=value; }
		}
		public string WriteMan
		{
			get{ return _WriteMan; }
			set{ _WriteMan=value; }
		}
		public string Memo
		{
			get{ return _Memo; }
			set{ _Memo=value; }
		}
		public DateTime CheckTime
		{
			get{ return _CheckTime; }
			set{ _CheckTime=value; }
		}
		public string CheckMan
		{
			get{ return _CheckMan; }
			set{ _CheckMan=value; }
		}
		public int UnitID
		{
			get{ return _UnitID; }
			set{ _UnitID=value; }
		}
		public string UnitName
		{
			get{ return _UnitName; }
			set{ _UnitName = value; }
		}

		public TDetailOfOrder getItems(long pBillID)
		{
			return new TDetailOfOrder();
		}

		/// <summary>
		/// 取定员 给退供单用
		/// </summary>
		/// <returns></returns>
		public SqlDataReader GetSellerID()
		{
			// Lists the employees with Type 1 in empID order, or returns null after logging an
			// error. The caller owns the returned reader and has to close it.
			try
			{
				string sql=@"select empID,empName from tEmployee where Type=1 order by empID asc";
				return  DBClass.Query(sql);
			}
			catch(Exception err)
			{
				new TEProcess(err.Message).SaveExceptionInfo();
				return  null;
			}
		}

		#region 删除单据信息
		/// <summary>
		/// 删除单据信息
		/// </summary>
		/// <param name="SellBackID"></param>
		/// <returns></returns>
		public int Delete(int  SellBackID)
		{
			//取得Connection对象
			SqlConnection conn = new SqlConnection(DBClass.getConnStr());
			// Deletes a bill and its lines in one transaction and returns 0 on success or -1 after
			// rollback.
			conn.Open();

			SqlCommand comm = new SqlCommand();
			comm.Connection = conn;
			comm.Transaction = conn.BeginTransaction();
			int Ok=0;//0表示无任何异常 
			try
			{
				// The lines are deleted before the header, so both deletes commit together or
				// neither does.
				comm.CommandText = "delete from tDetailOfBuyBack where SellBackID=" + SellBackID.ToString();
				comm.ExecuteNonQuery();

				comm.CommandText = "delete from tBuyBack where SellBackID=" + SellBackID.ToString();
				comm.ExecuteNonQuery();
                
				//执行成功退出
				comm.Transaction.Commit();
				return  Ok;
			}
			catch(Exception err)
			{
				comm.Transaction.Rollback();
				new TEProcess(err.Message).SaveExceptionInfo();
				Ok=-1;
				return  Ok;
			}
			finally
			{
				comm.Dispose();
				conn.Close();
				conn.Dispose();
			}
		}
		#endregion

		//*************************************************************************
		//函数名：GetNewNo
		//作  用：取得最大的单据编号
		//参  数：empID
		//返回值：当前最大的单据编号
		//*************************************************************************
		public string GetNewNo(string EmpID)
		{
			string mNo="";
			// Asks the database function fnGetNewBuyBackNo for the next number. If no row comes
			// back, mNo stays empty and the padding below turns it into all zeros.
			SqlDataReader tmpReader=DBClass.Query("select " + TGlobal.GetDBFuncFullName("fnGetNewBuyBackNo()") );
			if(tmpReader.Read())
			{
				mNo=tmpReader[0].ToString();
			}
			else
			{
				mNo="";
			}
			tmpReader.Dispose();
			DBClass.CloseConnection ();
			
			// The number is left-padded with zeros to BILLNONUMSLENGTH and placed after the sheet
			// code; e.g. "37" with a length of 5 becomes "00037".
			return TGlobal.GetSheetCode (EmpID, TGlobal.C_BillType_Buy, true) + mNo.PadLeft (TGlobal.BILLNONUMSLENGTH, '0');
			
		}


		public override string GetNewNO()
		{
			return "";
		}

		//*************************************************************************
		//函数名：MultPageList
		//作  用：取得单据数据列表
		//参  数：select sql语句，用于选取相关的数据，如 select billno,...,from ..,where billno='..' order by billno...
		//返回值：单据的数据集
		//*************************************************************************
		public DataSet MultPageList(string SqlStr,int CurPage,int PageSize,ref int RecordCount,ref int MaxPage)
		{
			// Returns null for an empty query, and also for a null query, because the Equals call
			// then throws and the catch returns null. RecordCount and MaxPage are passed through
			// by reference to procedurePageQuery.
			DataSet tmpDS=null;
			try
			{
				if (!SqlStr.Equals(""))
				{
					tmpDS=DBClass.procedurePageQuery(SqlStr,"SellBackID","SellBackID Desc",CurPage,PageSize,ref RecordCount,ref MaxPage);
				}
				
				return tmpDS;
				
			}
			catch(Exception err)
			{
				new TEProcess(err.Message).SaveExceptionInfo();
				return null;
			}
			
		}

		//*************************************************************************
		//函数名：DetailMultPageList
		//作  用：取得单据明细集表
		//参  数：select sql语句，用于选取相关的数据，如 select billno,...,from ..,where billno='..' order by billno...
		//返回值：单据的数据集
		//*************************************************************************
		public DataSet DetailMultPageList(string SqlStr,int CurPage,int PageSize,ref int RecordCount,ref int MaxPage)
		{
			DataSet tmpDS=null;
			try
			{
				if (!SqlStr.Equals(""))
				{
					// Same as MultPageList, but pages are keyed on DetailID, while rows are still
					// sorted by SellBackID descending.
					tmpDS=DBClass.procedurePageQuery(SqlStr,"DetailID","SellBackID Desc",CurPage,PageSize,ref RecordCount,ref MaxPage);
				}
				return tmpDS;
			}
			catch(Exception err)
			{
				new TEProcess(err.Message).SaveExceptionInfo();
				return null;
			}
			
		}
        
		

		//*************************************************************************
		//函数名：Check
		//作  用：过帐
		//参  数：Check
		//返回值：0
		//*************************************************************************
		public int Check()
		{
			return 0;
		}


		//*************************************************************************
		//函数名：Cancel
		//作  用：作废
		//返回值：0
		//*************************************************************************
		public int Cancel()
		{
			return 0;
		}

		//*************************************************************************
		//函数名：PutIn
		//作  用：生成入库单
		//返回值：0
		//*************************************************************************
		public int PutIn()
		{
			return 0;
		}

		//*************************************************************************
		//函数名：Refurbish
		//作  用：刷新作废的数据信息
		//参  数：Refurbish
		//返回值：1 数据正常     0 异常
		//*************************************************************************

		public override int Refurbish()
		{
			// Returns 1 and sets Validity to true when getObjInfo yields a row; otherwise returns
			// 0 and sets Validity to false, and the same happens after a logged exception.
			SqlDataReader readerTB;
			try
			{
				readerTB=getObjInfo();

				if (readerTB.Read())
				{
						this.ID =int.Parse(readerTB["SellBackID"].ToString());
						this.SellBackNO =readerTB["SellBackNO"].ToString();
						this.SequenceNum =int.Parse(readerTB["SequenceNum"].ToString());
						this.CustomerID =int.Parse(readerTB["CustomerID"].ToString());
						this.CustomerName =readerTB["CustomerName"].ToString();
						this.AreaID=int.Parse(readerTB["AreaID"].ToString());
						this.LinkMan=readerTB["LinkMan"].ToString();
						this.Tel=readerTB["Tel"].ToString();
						this.Mobile=readerTB["Mobile"].ToString();
						this.Address=readerTB["Address"].ToString();
						this.AllMoney =double.Parse(readerTB["AllMoney"].ToString());
						this.UpfrontMoney =double.Parse(readerTB["UpfrontMoney"].ToString());
						this.Status =int.Parse(readerTB["Status"].ToString());
						// TryParse sets SellBackDate early, but the check below assigns it again,
						// so the later assignment wins.
						DateTime.TryParse(readerTB["SellBackDate"].ToString(), out this._SellBackDate);
						this.FactoryDeputy=readerTB["FactoryDeputy"].ToString();
						this.Memo=readerTB["memo"].ToString();
						this.WriteMan=readerTB["writeMan"].ToString();
						// Empty date columns map to DateTime with zero ticks instead of throwing
						// in DateTime.Parse.
						if (readerTB["SellBackDate"].ToString().Equals(""))
						{this.SellBackDate=new DateTime(0);}
						else
						{this.SellBackDate=DateTime.Parse(readerTB["SellBackDate"].ToString());}
						if (readerTB["CheckTime"].ToString().Equals(""))
						{this.CheckTime=new DateTime(0);}
						else
						{this.CheckTime=DateTime.Parse(readerTB["CheckTime"].ToString());}
						if (readerTB["WriteTime"].ToString().Equals(""))
						{this.WriteTime=new DateTime(0);}
						else
						{this.WriteTime=DateTime.Parse(readerTB["WriteTime"].ToString());}
						this.CheckMan=readerTB["CheckMan"].ToString();
						readerTB.Close();
						DBClass.CloseConnection();
						this.Validity=true;
						return 1;
				}
				else //没有明细
				{
					readerTB.Close();
					DBClass.CloseConnection();
					this.Validity=false;
					return 0;
				}
			}
			catch(Exception err)
			{
				this.Validity=false;
				new TEProcess(err.Message).SaveExceptionInfo();
				return 0;
			}
		}

		/// <summary>
		/// Clears the command and binds all eleven named string values. The insert and the update
		/// each use only some of them. Nulls become empty text, except CompID, which becomes a
		/// database NULL.
		/// </summary>
		private void AddMainParameters(SqlCommand comm)
		{
			comm.Parameters.Clear();
			comm.Parameters.AddWithValue("@SellBackNO", this.SellBackNO ?? "");
			comm.Parameters.AddWithValue("@CompID", (object)this.CompID ?? DBNull.Value);
			comm.Parameters.AddWithValue("@CustomerName", this.CustomerName ?? "");
			comm.Parameters.AddWithValue("@LinkMan", this.LinkMan ?? "");
			comm.Parameters.AddWithValue("@Tel", this.Tel ?? "");
			comm.Parameters.AddWithValue("@Mobile", this.Mobile ?? "");
			comm.Parameters.AddWithValue("@Address", this.Address ?? "");
			comm.Parameters.AddWithValue("@CheckMan", this.CheckMan ?? "");
			comm.Parameters.AddWithValue("@FactoryDeputy", this.FactoryDeputy ?? "");
			comm.Parameters.AddWithValue("@WriteMan", this.WriteMan ?? "");
			comm.Parameters.AddWithValue("@Memo", this.Memo ?? "");
		}

		public bool SaveSellBack(int getSellBackID, DataSet DS, string GatherType, int GoodsType)
		{
			// The SellBackID passed in decides the path: 0 inserts a new bill, any other value
			// updates that bill.
			SellBackID = getSellBackID;
			//取得Connection对象
			SqlConnection conn = new SqlConnection(DBClass.getConnStr());
			conn.Open();
			SqlCommand comm = new SqlCommand();
			comm.Connection = conn;
			comm.Transaction = conn.BeginTransaction();

			try
			{
				if (DS !=null)
				{

					// AllMoney is taken from column 11 of the last row of tmpProList, the same
					// totals cell that SaveCancelMoney reads.
					this.AllMoney =double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count-1][11].ToString());
				}

				#region 主表操作
				bool OK;
				bool IsNew;
				if(this.SellBackID ==0) //新单子  Inert into
				{

					string strCheckField;
					string strCheckValue;
					StringBuilder tmpSBField=new StringBuilder();
					StringBuilder tmpSBValue=new StringBuilder();
					string tmpBuildSQL;

					// The check columns are written only for Status 1. For other statuses they are
					// left out of the insert completely.
					if(this._Status==1)
					{
						strCheckField="CheckMan,CheckTime,";
						strCheckValue="@CheckMan,'"+CheckTime.ToShortDateString()+"',";
					}
					else
					{
						strCheckField="";
						strCheckValue="";
					}
   
					tmpSBField=new StringBuilder();
					tmpSBField.Append("SellBackNO,SequenceNum,CustomerID,CompID,AreaID,CustomerName,LinkMan,Tel,Mobile,Address");
					tmpSBField.Append(",");
					tmpSBField.Append(strCheckField);
					tmpSBField.Append("SellBackDate,AllMoney,UpfrontMoney,FactoryDeputy,Status,WriteTime,WriteMan,memo,GoodsType");
   
					tmpSBValue=new StringBuilder();
					tmpSBValue.Append("@SellBackNO,");
					// SequenceNum is filled inside the INSERT by calling fnGetNewBuyBackNo, so the
					// counter is read within the same transaction.
					tmpSBValue.Append(TGlobal.GetDBFuncFullName("fnGetNewBuyBackNo()"));
					tmpSBValue.Append(",");
					tmpSBValue.Append(this.CustomerID);
					tmpSBValue.Append(",@CompID,");
					tmpSBValue.Append(this.AreaID);
					tmpSBValue.Append(",@CustomerName,@LinkMan,@Tel,@Mobile,@Address,");
					tmpSBValue.Append(strCheckValue);
					tmpSBValue.Append("'");
					tmpSBValue.Append(this.SellBackDate.ToShortDateString());
					tmpSBValue.Append("',");
					tmpSBValue.Append(this.AllMoney);
					tmpSBValue.Append(",");
					tmpSBValue.Append(this.UpfrontMoney);
					tmpSBValue.Append(",@FactoryDeputy,");
					tmpSBValue.Append(this.Status);
					tmpSBValue.Append(",'");
					tmpSBValue.Append(this.WriteTime.ToShortDateString());
					tmpSBValue.Append("',@WriteMan,@Memo,");
					tmpSBValue.Append(GoodsType.ToString());

					// The trailing select returns the new identity, or 0 if there is none, which
					// ExecuteScalar reads as the new SellBackID.
					tmpBuildSQL="Insert into tBuyBack ("+tmpSBField.ToString()+") values("+ tmpSBValue.ToString() +");select isnull(@@identity,0) as newID;";
					comm.CommandText=tmpBuildSQL;
					AddMainParameters(comm);
					// A result of 0 sets OK to false, which skips the lines and the refund and
					// rolls back the insert.
					this.SellBackID=int.Parse(comm.ExecuteScalar().ToString());
					comm.Parameters.Clear();
					if (this.SellBackID>0)
					{
						OK=true;
					}
					else
					{
						OK=false;
					}

					IsNew=true;
				} //新单子结束
				else //老单子 Update
				{
					#region 主单子操作
					StringBuilder tmpSBCheck=new StringBuilder();
					tmpSBCheck=new StringBuilder();
					tmpSBCheck.Append("CustomerID=" );
					tmpSBCheck.Append( this.CustomerID ); tmpSBCheck.Append( ",AreaID=" );
					tmpSBCheck.Append( this.AreaID); tmpSBCheck.Append(  ",CustomerName=@CustomerName,LinkMan=@LinkMan,Tel=@Tel,Mobile=@Mobile,Address=@Address,");
					if ( this.Status ==1 )
					{
						tmpSBCheck.Append( "CheckMan=@CheckMan");
						tmpSBCheck.Append( ",CheckTime='");
						// On update, CheckTime is written with the DateTime's default ToString
						// text rather than ToShortDateString, and only when Status is 1.
						tmpSBCheck.Append( this.CheckTime ); tmpSBCheck.Append( "',");
					}

					tmpSBCheck.Append("SellBackDate='");
					tmpSBCheck.Append( this.SellBackDate.ToShortDateString() );
					tmpSBCheck.Append( "',AllMoney=");  tmpSBCheck.Append( this.AllMoney );
					tmpSBCheck.Append( ",UpfrontMoney="); 
					tmpSBCheck.Append( this.UpfrontMoney); tmpSBCheck.Append( ",FactoryDeputy=@FactoryDeputy");
					tmpSBCheck.Append( ",Status=");
					tmpSBCheck.Append( this.Status);tmpSBCheck.Append( ",WriteTime='");
					tmpSBCheck.Append( this.WriteTime.ToShortDateString() );
					tmpSBCheck.Append( "',memo=@Memo");
   
					string tmpWhere=" SellBackID=" + this.SellBackID;
   
					comm.CommandText="update tBuyBack set "+ tmpSBCheck.ToString() +" where "+ tmpWhere;
					AddMainParameters(comm);
					comm.ExecuteNonQuery();
					comm.Parameters.Clear();
     
					//执行成功退出
					OK=true;
					IsNew=false;
					#endregion	
				}
				#endregion
				#region 明细调用  
				// IsNew tells SaveProDetailList whether the bill was just inserted. The lines run
				// on the same command and transaction as the header.
				if (OK)
				{
					//操作明细单
					OK=new TDetailOfBuyBack().SaveProDetailList(SellBackID,DS,IsNew,comm,this.SellBackDate.ToShortDateString());
				}
				#endregion
				#region 退钱
				// The bill's own Status is passed as the flag, so a refund row is written only for
				// checked bills.
				if (OK)
				{
					//操作部分退货收支款
					OK=SaveCancelMoney(this.Status,DS,comm,this.WriteMan ,this.CustomerName,this.CustomerID,GatherType);
				}
				#endregion

				//全部执行成功退出 
				if (OK)
				{
					// Commit happens only when the header, the lines and the refund all succeeded;
					// any false result rolls back all three.
					comm.Transaction.Commit();
				}
				else
				{
					comm.Transaction.Rollback();
				}

				return OK;
			}
			catch( Exception e )
			{
				comm.Transaction.Rollback();
				new TEProcess(e.Message).SaveExceptionInfo();
				return false;
			}
			finally
			{
				comm.Dispose();
				conn.Close();
				conn.Dispose();
			}
		}

		#region 退单明细作废 DS作废
		/// <summary>
		/// Writes a refund row to tBuyPay when CancelStatus is 1 and the total in the last row's
		/// column 11 is positive. Otherwise it writes nothing and returns true. Errors are logged
		/// and return false, so the caller rolls back.
		/// </summary>
		protected bool SaveCancelMoney(int CancelStatus,DataSet DS ,SqlCommand CommObj,string WriteMan, string CustomerName,long CustomerID,string PayType)
		{
			try
			{
				if(CancelStatus.Equals(1))	//退钱
				{
					double AllMoney=double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count-1][11].ToString());
					//金额为零不操作
					if (AllMoney >0 )
					{
						// This insert records the writer as PayMan and the customer as RecvedMan,
						// embeds CustomerID and leaves out BillOfBuyID. For example, a total of 80
						// gives PayMoney=80 with Type 1 and today's short date.
						string strSql="Insert into tBuyPay ("+
							"PayMan,RecvedMan,PayMoney,Type,WriteMan,"+
							"WriteTime,PayTypeID,CustomerID) "+
							" values(@WriteMan,@CustomerName,"+ AllMoney +",1,@WriteMan,'"+
							DateTime.Now.ToShortDateString() +"',@PayTypeID,"+CustomerID.ToString()+")";
						CommObj.CommandText=strSql;
						CommObj.Parameters.Clear();
						CommObj.Parameters.AddWithValue("@WriteMan", WriteMan ?? "");
						CommObj.Parameters.AddWithValue("@CustomerName", CustomerName ?? "");
						CommObj.Parameters.AddWithValue("@PayTypeID", (object)PayType ?? DBNull.Value);
						CommObj.ExecuteNonQuery();
						CommObj.Parameters.Clear();
					}
				}
				return true;
			}
			catch(Exception e)
			{
				new TEProcess(e.Message).SaveExceptionInfo();
				return false;
			}
		}
		#endregion
	}
}
