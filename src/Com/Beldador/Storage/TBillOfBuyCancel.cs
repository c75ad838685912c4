/*
 * Records the cancellation and return of items on a purchase bill: it loads a single row of
 * tDetailOfBuy into properties, and it writes a cancel or return request back to the detail rows,
 * the bill header and the payment table. SaveCancelInfo is the entry point. It opens one
 * connection and one transaction and passes the same SqlCommand to SaveCancelDetail, then
 * SaveCancelMain, then SaveCancelMoney, in that order. Each helper catches its own exceptions and
 * returns false, so any failing step rolls back all three. All three helpers read the same DataSet
 * table "tmpProList", whose last row carries the total amount in column 11.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// TBillOfBuyCancel ,采购单作废退货实体类
	/// </summary>
	public class TBillOfBuyCancel:TBaseObject
	{
		/// <summary>
		/// Starts with ID 0, so Refurbish returns -1 until a positive ID is assigned.
		/// </summary>
		public TBillOfBuyCancel()
		{
			this.TableName="tDetailOfBuy";
			this.IDColumnName="DetailID";
			this.SortString="ProcID";
			this.ID=0;
		}
		/// <summary>
		/// Sets only the ID; nothing is loaded until Refurbish is called.
		/// </summary>
		public TBillOfBuyCancel(int DetailID)
		{
			this.TableName="tDetailOfBuy";
			this.IDColumnName="DetailID";
			this.SortString="ProcID";

			this.ID=DetailID;
		}
        
		#region 属性
		private long _BillOfBuyID;     //采购单ID
		private long _ProcID;          //加工组合ID，软件自动累加
		private long _DetailID;        //自增标识
		private string _GoodsName;     //物品名称
		private string _Model;         //物品型号
		private string _Spec;          //物品规格
		private string _Color;         //物品颜色
		private string _UnitName;      //物品单位名称
		private string _ProcType;      //组合类型 为0时组合 为1时组件
		private float _Nums;           //数量   
		private float _Price;          //价格
		private float _SubMoney;       //金额
		private float _Rate;           //税率
		private float _FactMoney;      //含税金额
		private string _Memo;          //备注说明
		/// <summary>
		/// Of these codes, SaveCancelDetail only ever writes 0, 1 and 2.
		/// </summary>
		private int _Status;           //明细状态 0有货正常 1作废申请 2完成退货 3取消作废
		private float _CancelNums;     //退货数量
		private DateTime _CancelDate;  //退货日期
		private string _CancelReason;  //退货原因
		private string _CancelMan;     //退货经办人
		private float _CancelMoney;    //退款金额
		/// <summary>
		/// Filled by Refurbish; none of the save methods here write this column.
		/// </summary>
		private int _IsPayCancelMoney; //未收款  1  已退款  2
		#endregion
        
		#region  设置属性值 采购单ID
		public long BillOfBuyID
		{
			get{ return _BillOfBuyID; }
			set{ _BillOfBuyID=value; }
		}
		public long ProcID
		{
			get{ return _ProcID; }
			set{ _ProcID=value; }
		}
		public long DetailID
		{
			get{ return _DetailID; }
			set{ _DetailID=value; }
		}
		public string GoodsName
		{
			get{ return _GoodsName; }
			set{ _GoodsName=value; }
		}
		public string Model
		{
			get{ return _Model; }
			set{ _Model=value; }
		}
		public string Spec
		{
			get{ return _Spec; }
			set{ _Spec=value; }
		}
		public string Color
		{
			get{ return _Color; }
			set{ _Color = value; }
		}
		public string UnitName
		{
			get{ return _UnitName; }
			set{ _UnitName = value; }
		}
		public string ProcType
		{
			get{ return _ProcType; }
			set{ _ProcType=value; }
		}
		public float Nums
		{
			get{ return _Nums; }
			set{ _Nums=value; }
		}
		public float Price
		{
			get{ return _Price; }
			set{ _Price=value; }
		}
		public float SubMoney
		{
			get{ return _SubMoney; }
			set{ _SubMoney=value; }
		}
		public float Rate
		{
			get{ return _Rate; }
			set{ _Rate=value; }
		}
		public float FactMoney
		{
			get{ return _FactMoney; }
			set{ _FactMoney=value; }
		}
		public string Memo
		{
			get{ return _Memo; }
			set{ _Memo=value; }
		}
		public int Status
		{
			get{ return _Status; }
			set{ _Status=value; }
		}
		public float CancelNums
		{
			get{ return _CancelNums; }
			set{ _CancelNums=value; }
		}
		public DateTime CancelDate
		{
			get{ return _CancelDate; }
			set{ _CancelDate=value; }
		}
		public string CancelReason
		{
			get{ return _CancelReason; }
			set{ _CancelReason=value; }
		}
		public string CancelMan
		{
			get{ return _CancelMan; }
			set{ _CancelMan=value; }
		}
		public float CancelMoney
		{
			get{ return _CancelMoney; }
			set{ _CancelMoney=value; }
		}
		public int IsPayCancelMoney
		{
			get{ return _IsPayCancelMoney; }
			set{ _IsPayCancelMoney=value; }
		}
		#endregion

       #region  刷新处理 
		//*************************************************************************
		//函数名：Refurbish
		//作  用：刷新采购单明细的数据
		//参  数：DetailID
		//返回值：0 数据正常     -1没有任何数据
		//*************************************************************************
		public override int Refurbish()
		{
			// A non-positive ID skips the query and falls through to the final return -1.
			if (this.ID > 0)
			{
				try
				{
					SqlDataReader UserReader;
					// The ID is matched against DetailID, which is also the IDColumnName set by
					// both constructors.
					UserReader=DBClass.ProcedureQuery("select * from " + this.TableName + " where DetailID=" + this.ID);
					if (UserReader.HasRows)
					{
						if (UserReader.Read())
						{
							this.BillOfBuyID=int.Parse(UserReader["BillOfBuyID"].ToString());
							this.ProcID = int.Parse(UserReader["ProcID"].ToString());
							this.DetailID = int.Parse(UserReader["DetailID"].ToString());
							this.GoodsName = UserReader["GoodsName"].ToString();
							this.Model = UserReader["Model"].ToString();
							this.Spec = UserReader["Spec"].ToString();
							this.Color = UserReader["Color"].ToString();
							this.UnitName = UserReader["UnitName"].ToString();
							// The stored code is turned into a display text, "0" to 套件 and "1" to
							// 组件; any other value leaves ProcType as it was before the call.
							if (UserReader["ProcType"].ToString().Equals("0"))
							{
								this.ProcType="套件";
							}
							if (UserReader["ProcType"].ToString().Equals("1"))
							{
								this.ProcType="组件";
							}
							this.Nums = float.Parse(UserReader["Nums"].ToString());
							this.Price = float.Parse(UserReader["Price"].ToString());
							this.SubMoney = float.Parse(UserReader["SubMoney"].ToString());
							this.Rate = float.Parse(UserReader["Rate"].ToString());
							this.FactMoney = float.Parse(UserReader["FactMoney"].ToString());
							this.Memo = UserReader["Memo"].ToString();
							this.Status = int.Parse(UserReader["Status"].ToString());
							this.CancelNums = float.Parse(UserReader["CancelNums"].ToString());
							// A NULL CancelDate becomes DateTime with zero ticks (0001-01-01), so
							// callers can test for "no date" without null handling.
							if (UserReader["CancelDate"]==null || UserReader["CancelDate"]==DBNull.Value)
							{
								this.CancelDate = new DateTime(0);
							}
							else
							{
								this.CancelDate = DateTime.Parse(UserReader["CancelDate"].ToString());
							}
							this.CancelReason = UserReader["CancelReason"].ToString();
							this.CancelMan = UserReader["CancelMan"].ToString();
							this.CancelMoney = float.Parse(UserReader["CancelMoney"].ToString());
							this.IsPayCancelMoney = int.Parse(UserReader["IsPayCancelMoney"].ToString());
						}
						// Returns 0 whenever the reader had rows, even though only the first row
						// is copied into the properties.
						UserReader.Close();
						DBClass.CloseConnection();
						return 0;
					}
					else
					{
						UserReader.Close();
						DBClass.CloseConnection();
						return -1;
					}
				}
				catch(Exception BillOfRefreshError)
				{
					// Errors are logged and reported as -1, the same code as "no data", so callers
					// cannot tell the two cases apart.
					new TEProcess(BillOfRefreshError.Message).SaveExceptionInfo();
					return -1;
				}
			}
			return -1;
		}
		#endregion
        
		#region 部分作废申请
		/// <summary>
		/// Writes the cancel fields of each detail row in the list, using the caller's command and
		/// transaction. It returns false on the first error and leaves the rollback to
		/// SaveCancelInfo.
		/// </summary>
		protected bool SaveCancelDetail(DataSet DS,bool CancelStatus,SqlCommand CommObj)
		{
			try
			{
				// The bound Count-1 leaves out the last row, which is the totals row;
				// SaveCancelMain and SaveCancelMoney read column 11 of that row.
				for (int i=0; i< DS.Tables["tmpProList"].Rows.Count-1;i++)
				{
					string strSql ;
					double tmpReturnNum=double.Parse(DS.Tables["tmpProList"].Rows[i][(int)BuyCancelTableCols.CancelNums].ToString());
					string DetailID=DS.Tables["tmpProList"].Rows[i][(int)BuyCancelTableCols.DetailID].ToString();
					// A positive return quantity marks the row as cancelled. Zero or a negative
					// value resets the row back to normal instead.
					if (tmpReturnNum > 0)
					{
						string tmpStatus;
						string tmpCancelDate;
						// CancelStatus false is only a request (Status 1, date left untouched).
						// True completes the return (Status 2, today's short date). For example,
						// CancelNums "3" with CancelStatus false gives Status=1, CancelNums=3, and
						// CancelDate is not changed.
						if (!CancelStatus)
						{ tmpStatus="1"; tmpCancelDate="null"; }
						else
						{ tmpStatus="2"; tmpCancelDate=System.DateTime.Now.ToShortDateString(); }
						string tmpCancelNums=DS.Tables["tmpProList"].Rows[i][(int)BuyCancelTableCols.CancelNums].ToString();
						string tmpCancelReason=DS.Tables["tmpProList"].Rows[i][(int)BuyCancelTableCols.CancelReason].ToString();
						string tmpCancelMan=DS.Tables["tmpProList"].Rows[i][(int)BuyCancelTableCols.CancelMan].ToString();
						string tmpCancelMoney=DS.Tables["tmpProList"].Rows[i][(int)BuyCancelTableCols.CancelMoney].ToString();

						// The literal "null" is only a marker chosen above. It picks the statement
						// that leaves out CancelDate; no NULL is written.
						if (tmpCancelDate.Equals("null"))
						{
							strSql="Update tDetailOfBuy SET Status=" + tmpStatus + ",CancelNums=@CancelNums,CancelReason=@CancelReason" 
								+ ",CancelMan=@CancelMan,CancelMoney=@CancelMoney WHERE DetailID=@DetailID";
						}
						else
						{
							strSql="Update tDetailOfBuy SET Status=" + tmpStatus + ",CancelNums=@CancelNums,CancelDate='" + tmpCancelDate + "'"
								+ ",CancelReason=@CancelReason,CancelMan=@CancelMan,CancelMoney=@CancelMoney" 
								+ " WHERE DetailID=@DetailID";
								
						}
						CommObj.Parameters.AddWithValue("@CancelNums", tmpCancelNums);
						CommObj.Parameters.AddWithValue("@CancelReason", tmpCancelReason);
						CommObj.Parameters.AddWithValue("@CancelMan", tmpCancelMan);
						CommObj.Parameters.AddWithValue("@CancelMoney", tmpCancelMoney);
						CommObj.Parameters.AddWithValue("@DetailID", DetailID);
					}
					else
					{
						// Clears every cancel field, so a row that had been requested earlier goes
						// back to Status 0 if its quantity is now 0.
						strSql="Update tDetailOfBuy SET Status=0,CancelNums=0,CancelDate=null,CancelReason='',CancelMan='',CancelMoney=0 WHERE DetailID=@DetailID";
						CommObj.Parameters.AddWithValue("@DetailID", DetailID);
					}

					CommObj.CommandText =strSql;
					CommObj.ExecuteNonQuery();
					// The parameters are cleared after each row so the next row adds @DetailID and
					// the others to an empty collection rather than a second time.
					CommObj.Parameters.Clear();
				}
				return true ; 				
			}
			catch( Exception e )
			{
				// Rows already updated in earlier loop passes stay in the open transaction until
				// the caller rolls it back.
				new TEProcess(e.Message).SaveExceptionInfo();
				return false;
			}
		}
		#endregion
		//*************************************************************************
		//函数名：SaveCancelInfo
		//作  用：部分作废，完成部分作废
		//返回值：true false
		//*************************************************************************
		public bool SaveCancelInfo(int BillID,bool CancelStatus,DataSet DS,string writerMan,string CustomerName,string PayType)
		{
			//取得Connection对象
			SqlConnection conn = new SqlConnection(DBClass.getConnStr());
			// Returns true only when all three steps succeed and the transaction commits. The
			// connection and command are disposed in the finally block whatever the outcome.
			conn.Open();

			SqlCommand comm = new SqlCommand();
			comm.Connection = conn;
			// Every helper runs on this command, so all three writes share the one transaction.
			comm.Transaction = conn.BeginTransaction();

			bool OK=true;
			try
			{
				// The chained OK checks stop at the first failing step; later steps are skipped
				// and the rollback below undoes the earlier ones.
				if (OK)
				{
					//采购明细修改
					OK=SaveCancelDetail(DS,CancelStatus,comm);
				}
				if (OK)
				{
					//采购单修改
					OK=SaveCancelMain(BillID,CancelStatus,DS,comm);
				}
				if (OK)
				{
					//保存收支款属性
					OK=SaveCancelMoney(BillID,CancelStatus,DS,comm,writerMan,CustomerName,PayType);
				}

				//执行成功退出
				if (OK)
				{
					comm.Transaction.Commit();
				}
				else
				{
					comm.Transaction.Rollback();
				}
				return OK;
			}
			catch(Exception e)
			{
				new TEProcess(e.Message).SaveExceptionInfo();
				// Reached only for exceptions thrown outside the helpers, such as a failing
				// Commit; the helpers catch their own errors.
				comm.Transaction.Rollback();
				return false;
			}
			finally
			{
				comm.Dispose();
				conn.Close();
				conn.Dispose();
			}
		}
		#region 修改主表采购单
		/// <summary>
		/// Updates the bill header in tBillOfBuy. A completed return subtracts the returned total,
		/// and a request only flags the bill.
		/// </summary>
		protected bool SaveCancelMain(int BillID,bool CancelStatus,DataSet DS ,SqlCommand CommObj)
		{
			try
			{
				double tmpAllMoney;
				string strSql;
				if (CancelStatus) //已完成 
				{
					// Column 11 of the last row of tmpProList holds the total to return, e.g.
					// 150.5 lowers CountAllMoney by 150.5 and sets CancelStatus=2.
					tmpAllMoney=double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count-1][11].ToString());
					
					// With a total of 0 nothing is written, so the header's CancelStatus is not
					// moved to 2 either.
					if (tmpAllMoney > 0)
					{
						//修改采购单金额
						strSql="Update tBillOfBuy SET CountAllMoney=CountAllMoney-" + tmpAllMoney + ",CancelStatus=2 where BillOfBuyID=" + BillID  ;
						CommObj.CommandText =strSql;
						CommObj.ExecuteNonQuery();
					}
					

				}
				else //部分作废
				{
					//修改采购单作废状态
					strSql="Update tBillOfBuy SET CancelStatus=1 where BillOfBuyID=" + BillID ;
					// A request always sets CancelStatus=1, whatever the amounts.
					CommObj.CommandText =strSql;
					CommObj.ExecuteNonQuery();
				}
				return true;
			}
			catch( Exception e )
			{
				new TEProcess(e.Message).SaveExceptionInfo();
				return false;
			}
		}
		#endregion
		#region 退钱
		/// <summary>
		/// Adds a refund record to tBuyPay for a completed return. A request, or a total of zero,
		/// writes nothing and still returns true.
		/// </summary>
		protected bool SaveCancelMoney(int BillID,bool CancelStatus,DataSet DS ,SqlCommand CommObj,string WriteMan, string CustomerName,string PayType)
		{
			try
			{
				if (CancelStatus)	//退钱
				{
					double AllMoney=double.Parse(DS.Tables["tmpProList"].Rows[DS.Tables["tmpProList"].Rows.Count-1][11].ToString());
					//金额为零不操作
					if (AllMoney >0 )
					{
						// Type 1 with PayMan set to the customer and RecvedMan set to the writer;
						// the same @WriteMan parameter fills both RecvedMan and WriteMan.
						string strSql="Insert into tBuyPay ("+
							"BillOfBuyID,PayMan,RecvedMan,PayMoney,Type,WriteMan,"+
							"WriteTime,PayTypeID) values("+ BillID +",@CustomerName,@WriteMan,"+ AllMoney +",1,@WriteMan,'"+
							DateTime.Now.ToShortDateString() +"',@PayTypeID)";
						CommObj.CommandText=strSql;
						// The parameters are cleared first because the command is shared with the
						// earlier steps.
						CommObj.Parameters.Clear();
						CommObj.Parameters.AddWithValue("@CustomerName", CustomerName ?? "");
						CommObj.Parameters.AddWithValue("@WriteMan", WriteMan ?? "");
						// Null strings are sent as empty text, but a null PayType becomes a
						// database NULL.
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
