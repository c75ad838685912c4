/*
 * Reads and writes work-dispatch sheets in tSendWorker and tSendWorkerDetail through the
 * instance's own ZDClass.Database object, and keeps one sheet's header fields as string
 * properties. DataList fills those properties from a stored row, and AddSheet and UpdateSheet
 * write them back, so values must be set or loaded before either write. Status codes drive the
 * sheet's progress: UpdateSheet resets Status to 0, CheckSheet sets 1, the CreateGetMaterial
 * methods set 2 and CreatePutIn sets 6, and IsCheck, IsMaterial and IsPutIn test those codes. The
 * remaining methods look up names and numbers in related tables, return lists and pages, and push
 * quantities back to the production plan or mark it.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using ZDClass;
namespace Com.Beldador.Storage
{
	/// <summary>
	/// ProduceTodosDocument 派工单
	/// </summary>
	public class TPdSendWorker: TBaseProduce
	{
		/// <summary>
		/// Static, so one value is shared by all instances.
		/// </summary>
		public static DataSet Dsprint = null;
		/// <summary>
		/// Each instance creates its own Database object, which most queries below use;
		/// CreateGetMaterial's pNo lookup and its transaction use the static ZDClass.Database
		/// members instead.
		/// </summary>
		ZDClass.Database db=new ZDClass.Database();
		private string _SheetNo;
		private string _PlanID;
		private string _SuperPerson;
		private string _StartTime;
		private string _FinishTime;
		private string _PNO;
		private string _TotalMoney;
		private string _Memo;
		private string _ClassID;
		private string _DeptID;
		private string _CheckPerson;
		private string _TablePerson;
		private string _CheckDate;
		private string _RecordTime;
		private string _status;
		private string _QcID;

		public TPdSendWorker()
		{
		}

		//转义SQL字符串中的单引号
		private static string EscapeSql(string value)
		{
			// Doubles single quotes in values that go inside '...' literals, and passes null
			// through unchanged.
			return value == null ? null : value.Replace("'", "''");
		}

		public string status
		{
			set
			{
				this._status = value;
			}
			get
			{
				return this._status;
			}
		}
		
		public string TotalMoney
		{
			set
			{
				this._TotalMoney = value;
			}
			get
			{
				return this._TotalMoney;
			}
		}
		public string Memo
		{
			set
			{
				this._Memo = value;
			}
			get
			{
				return this._Memo;
			}
		}
		public string PNO
		{
			set
			{
				this._PNO = value;
			}
			get
			{
				return this._PNO;
			}
		}
		public string FinishTime
		{
			set
			{
				this._FinishTime = value;
			}
			get
			{
				return this._FinishTime;
			}
		}
		public string StartTime
		{
			set
			{
				this._StartTime = value;
			}
			get
			{
				return this._StartTime;
			}
		}
		public string PlanID
		{
			set
			{
				this._PlanID = value;
			}
			get
			{
				return this._PlanID;
			}
		}
		public string SheetNo
		{
			set
			{
				this._SheetNo = value;
			}
			get
			{
				return this._SheetNo;
			}
		}
		public string QcID
		{
			set
			{
				this._QcID = value;
			}
			get
			{
				return this._QcID;
			}
		}
		public string RecordTime
		{
			set
			{
				this._RecordTime = value;
			}
			get
			{
				return this._RecordTime;
			}
		}
		public string CheckDate
		{
			set
			{
				this._CheckDate = value;
			}
			get
			{
				return this._CheckDate;
			}
		}
		public string TablePerson
		{
			set
			{
				this._TablePerson = value;
			}
			get
			{
				return this._TablePerson;
			}
		}
		public string CheckPerson
		{
			set
			{
				this._CheckPerson = value;
			}
			get
			{
				return this._CheckPerson;
			}
		}
		public string DeptID
		{
			set
			{
				this._DeptID = value;
			}
			get
			{
				return this._DeptID;
			}
		}
		public string ClassID
		{
			set
			{
				this._ClassID = value;
			}
			get
			{
				return this._ClassID;
			}
		}
		public string SuperPerson
		{
			set
			{
				this._SuperPerson = value;
			}
			get
			{
				return this._SuperPerson;
			}
		}
		//删除派工单及其明细
		public int DelSheet(string SheetID)
		{
			// Detail rows are deleted first, and the header delete runs only when that call
			// returns zero or more; its own result is then returned. A negative result from the
			// detail delete skips the header and returns -1.
			if(this.db.UpdateDataBase("delete from tSendWorkerDetail where SheetID = '"+EscapeSql(SheetID)+"'")>=0)
			{
				return this.db.UpdateDataBase("delete from tSendWorker where SheetID = '"+EscapeSql(SheetID)+"'");
			}
			else
			{
				return -1;
			}
		}

		public int AddSheet()
		{
			// PlanID, RecordTime, StartTime, FinishTime, DeptID, ClassID, status and TotalMoney go
			// in without quotes, so each must already be a SQL expression, such as a number or a
			// date wrapped in its own quotes; only the text fields are quoted and escaped here.
			return this.db.UpdateDataBase("insert into tSendWorker(SheetNo,PlanID,RecordTime,StartTime,FinishTime,TablePerson,SuperPerson,DeptID,ClassID,PNO,Status,TotalMoney,Memo) values('"+EscapeSql(this.SheetNo)+"',"+this.PlanID+","+this.RecordTime+","+this.StartTime+","+this.FinishTime+",'"+EscapeSql(this.TablePerson)+"','"+EscapeSql(this.SuperPerson)+"',"+this.DeptID+","+this.ClassID+",'"+EscapeSql(this.PNO)+"',"+this.status+","+this.TotalMoney+",'"+EscapeSql(this.Memo)+"')");
		}

		public int UpdateSheet(string SheetID)
		{
			// Each optional date fragment starts with "' ," to close the value before it and
			// leaves its own value open; the fragments go right after CheckPerson's value, and the
			// text that follows supplies the last closing quote. With only StartTime "S" set, the
			// statement reads CheckPerson = 'C' ,StartTime = 'S' ,TablePerson = ...
			string strTimes = "";

			// An empty string leaves the column out, so the stored date is kept.
			if(this.StartTime != "")
			{
				strTimes = strTimes + "' ,StartTime  = '"+EscapeSql(this.StartTime);
			}
			if(this.FinishTime != "")
			{
				strTimes = strTimes + "' ,FinishTime = '"+EscapeSql(this.FinishTime);
			}
			if(this.CheckDate != "")
			{
				strTimes = strTimes + "' ,CheckDate  = '"+EscapeSql(this.CheckDate);
			}
			if(this.RecordTime != "")
			{
				strTimes = strTimes + "' ,RecordTime = '"+EscapeSql(this.RecordTime);
			}

			// Every update also sets Status back to 0, so an edited sheet must go through
			// CheckSheet again before IsCheck returns true.
			return this.db.UpdateDataBase("update tSendWorker set PlanID = '"+EscapeSql(PlanID)+"' ,SuperPerson  = '"+EscapeSql(SuperPerson)+"' ,PNO          = '"+EscapeSql(PNO)+"' ,TotalMoney   = '"+EscapeSql(TotalMoney)+"' ,CheckPerson   = '"+EscapeSql(CheckPerson)+strTimes+"' ,TablePerson  = '"+EscapeSql(TablePerson)+"' ,DeptID       = '"+EscapeSql(DeptID)+"'  ,ClassID      = '"+EscapeSql(ClassID)+"' ,Status = 0,Memo = '"+EscapeSql(Memo)+"' where SheetID = '"+EscapeSql(SheetID)+"'");
		}
		//审核派工单
		public int CheckSheet(string SheetID,string CheckPerson,string CheckTime)
		{
			// Marks the sheet as checked (Status 1) and stores the checker and the check date
			// exactly as given.
			return this.db.UpdateDataBase("update tSendWorker set Status = 1,CheckPerson='"+EscapeSql(CheckPerson)+"',CheckDate = '"+EscapeSql(CheckTime)+"' where SheetID = '"+EscapeSql(SheetID)+"'");
		}
		public void DataList(string SheetID)
		{
			// The sheet must exist, because dv[0] on an empty view throws; only the first row is
			// used.
			System.Data.DataView dv = new System.Data.DataView(this.db.SelectDataBase("select * from tSendWorker where SheetID = '"+EscapeSql(SheetID)+"'").Tables[0]);
			this.SheetNo = dv[0]["SheetNo"].ToString();
			this.PlanID = dv[0]["PlanID"].ToString();
			this.SuperPerson = dv[0]["SuperPerson"].ToString();
			this.StartTime = dv[0]["StartTime"].ToString();
			this.FinishTime = dv[0]["FinishTime"].ToString();
			this.PNO = dv[0]["PNO"].ToString();
			this.TotalMoney = dv[0]["TotalMoney"].ToString();
			this.Memo = dv[0]["Memo"].ToString();
			this.ClassID = dv[0]["ClassID"].ToString();
			this.DeptID = dv[0]["DeptID"].ToString();
			this.SuperPerson = dv[0]["SuperPerson"].ToString();
			this.CheckPerson = dv[0]["CheckPerson"].ToString();
			this.TablePerson = dv[0]["TablePerson"].ToString();
			this.CheckDate  = dv[0]["CheckDate"].ToString();	
			this.RecordTime = dv[0]["RecordTime"].ToString();	
			// Values are kept as text, and database nulls become empty strings, which the empty
			// checks in UpdateSheet and the lookup methods treat as absent.
			this.status = dv[0]["status"].ToString();
			this.QcID = dv[0]["QcID"].ToString();
		}


		public string GetCompID(string EmpID)
		{
			string sql;
			if(EmpID != "")
			{
			    // EmpID is spliced in without quotes, so it must be numeric text; if no employee
			    // row matches, dv[0] throws.
			    sql = "select CompID from tCompanyEmployee where EmpID ="+EmpID;
			    System.Data.DataView dv = new System.Data.DataView(this.db.SelectDataBase(sql).Tables[0]);
				return dv[0]["CompID"].ToString();
			}
			else
				return "";
		}


		//返回当前选中的生产计划单编号
		public string GetPlanSheetNo()
		{
			string sql;
			if(PlanID != "")
			{
			    // Uses the loaded PlanID; an empty PlanID returns "" without running a query.
			    sql = "select SheetNo from tProductPlan where SheetID = "+PlanID;
			    System.Data.DataView dv = new System.Data.DataView(this.db.SelectDataBase(sql).Tables[0]);
				return dv[0]["SheetNo"].ToString();
			}
			else
				return "";
		}
		public string GetClassName()
		{
			string sql;
			if(ClassID != "")
			{
			    // ClassID must be numeric text; a missing class row makes dv[0] throw.
			    sql = "select ClassName from tClassDoc where ClassID = "+ClassID;
			    System.Data.DataView dv = new System.Data.DataView(this.db.SelectDataBase(sql).Tables[0]);
				return dv[0]["ClassName"].ToString();
			}
			else
				return "";
		}

		public string GetDeptName()
		{
			string sql;
			// If no department row matches, this returns "" instead of throwing.
			sql = "select DeptName from tDepartment where DeptID = "+DeptID;
			System.Data.DataView dv = new System.Data.DataView(db.SelectDataBase(sql).Tables[0]);
			if(dv.Count>0)
			    return dv[0]["DeptName"].ToString();
			else
				return "";
		}

		public bool IsCheck(string SheetID)
        {
			// A sheet whose materials were issued (2) still counts as checked; a missing sheet
			// makes dv[0] throw.
			string sqlcmd = "select status from tSendWorker where SheetID = '"+EscapeSql(SheetID)+"'";
			System.Data.DataView dv=new System.Data.DataView(this.db.SelectDataBase(sqlcmd).Tables[0]);
			//status = 0 新建，status = 1 已审核，status = 2 已领料，status = 6已生成入库单
			if(dv[0]["status"].ToString()=="1" || dv[0]["status"].ToString()=="2")
				return true;
			else
			    return false;
			
		}

		public bool IsMaterial(string SheetID)
        {
			string sqlcmd = "select status from tSendWorker where SheetID = '"+EscapeSql(SheetID)+"'";
			System.Data.DataView dv=new System.Data.DataView(this.db.SelectDataBase(sqlcmd).Tables[0]);
			// True only for status 2, which the CreateGetMaterial methods set.
			if(dv[0]["status"].ToString()=="2")
				return true;
			else
			    return false;
		}

		public bool IsPutIn(string SheetID)
        {
			string sqlcmd = "select status from tSendWorker where SheetID = '"+EscapeSql(SheetID)+"'";
			System.Data.DataView dv=new System.Data.DataView(this.db.SelectDataBase(sqlcmd).Tables[0]);
			// True only for status 6, which CreatePutIn sets.
			if(dv[0]["status"].ToString()=="6")
				return true;
			else
			    return false;
		}

		/// <summary>
		/// 生成入库单
		/// </summary>
		/// <param name="SheetNo"> 入库单号</param>
		/// <param name="SheetID">派工单ID</param>
		/// <returns></returns>
		public bool CreatePutIn(string SheetNo,string SheetID)
        {
			// SheetID is parsed before the try, so non-numeric text throws FormatException to the
			// caller instead of returning false.
			int id = int.Parse(SheetID);
			SqlParameter[] parameter = new SqlParameter[2];
			parameter[0] = db.MakeInParam("@SheetNo",SqlDbType.VarChar,50,SheetNo);
			parameter[1] = db.MakeInParam("@SheetID",SqlDbType.Int,8,id);
			try
			{
				db.RunProc(ZDClass.Database.GetDBFuncFullName("sp_CreatePutIn"),parameter);
				// This runs after the procedure, so if it throws the method returns false even
				// though sp_CreatePutIn has already run.
				db.UpdateDataBase("update tSendWorker set status = 6 where SheetID = "+SheetID);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 生成领料单
		/// </summary>
		/// <param name="SheetNo">领料单号</param>
		/// <param name="MakeBillMan">领料单制单人</param>
		/// <param name="SheetID">派工单单号</param>
		/// <returns></returns>
		public bool CreateGetMaterial(string SheetNo,string MakeBillMan,string SheetID)
		{
			int id = int.Parse(SheetID);
			SqlParameter[] parameter = new SqlParameter[3];
			parameter[0] = this.db.MakeInParam("@SheetNo",SqlDbType.VarChar,50,SheetNo);
			parameter[1] = db.MakeInParam("@MakeBillMan",SqlDbType.VarChar,50,MakeBillMan);
			parameter[2] = db.MakeInParam("@SheetID",SqlDbType.Int,8,id);
                       

			try
			{
				db.RunProc(ZDClass.Database.GetDBFuncFullName("sp_CreateGetMaterial"),parameter);
				// As in CreatePutIn, status 2 is written only after the procedure returns, and a
				// failure at either step returns false.
				db.UpdateDataBase("update tSendWorker set status = 2 where SheetID = "+SheetID);
				return true;
			}
			catch
			{
				return false;
			}
		}
	
		/// <summary>
		/// 生成领料单(原料单和散货单)
		/// </summary>
		/// <param name="SheetNo2">领料单号</param>
		/// <param name="MakeBillMan">领料单制单人</param>
		/// <param name="SheetID">派工单单号</param>
		/// <returns></returns>
		public bool CreateGetMaterial(string SheetNo2,string MakeBillMan,string SheetID,string temp)
		{
			int id = int.Parse(SheetID);
			// Two bill numbers come from one base: the Y bill holds goods of type below 2 with
			// quantities from the GS formula, and the B bill holds type-3 goods with quantities
			// from the number column.
			string SheetNoY=SheetNo2 + "Y";
			string SheetNoB=SheetNo2 + "B";
			SqlParameter[] parameter = new SqlParameter[1];
			parameter[0] = db.MakeInParam("@SheetID",SqlDbType.Int,8,id);
			
			try
			{
				// sp_getGS returns the rows both loops read, with height, width, GS, tsnumber,
				// number and productid columns; an empty result returns false without writing
				// anything.
				DataSet ds=db.dsRunProc(ZDClass.Database.GetDBFuncFullName("sp_getGS"),parameter);
                // This assigns the SheetNo property, not a local variable: it replaces the loaded
                // sheet number with the sheet's pNo, which is then written as each bill's pNo.
                SheetNo=ZDClass.Database.QueryScalar("select pNo from tSendWorker where SheetID="+SheetID);
				if(ds.Tables[0].Rows.Count!=0)
				{
					// A separate connection and transaction cover both bill headers, all detail
					// rows and the status change, so they are committed together or rolled back
					// together.
					SqlConnection myconn=new SqlConnection(ZDClass.Database.connString);
					myconn.Open();//创建了新的查询连接
					SqlTransaction  mytran=myconn.BeginTransaction();
					SqlCommand mycm=myconn.CreateCommand();
					mycm.Transaction=mytran;

				
					string sql,newBillID;
					DataRow dr;
					string height,width,GS,tsnumber,height1,width1,number;
					try
					{
						// A Y bill header is created only when some component of the sheet's
						// products has GoodsType below 2.
						mycm.CommandText="select count(*) from tSendWorkerDetail tsd,tProductInstall tpi,tProductInstallDetail tpid where tsd.sheetid="+id+" and tsd.ProductID=tpi.ProductID and tpid.InsID=tpi.InsID and tpid.GoodsType< 2";
						if(mycm.ExecuteScalar().ToString()!="0")
						{
							// The trailing select @@IDENTITY returns the new tGetMaterial key,
							// which becomes BillOfTakeoutID for the detail rows.
							sql="insert into tGetMaterial(BillNO,MakeBillMan,MakeBillDate,pNo,ClassID,TakeoutType,SendWorkID) select '"+EscapeSql(SheetNoY)+"','"+EscapeSql(MakeBillMan)+"',getdate(),'"+EscapeSql(SheetNo)+"',ClassID,0,SheetID from tSendWorker where SheetID="+SheetID+" select @@IDENTITY";
							mycm.CommandText=sql;
							newBillID=mycm.ExecuteScalar().ToString();//新建后返回的领料单ID
										
							foreach(DataRow dr1 in ds.Tables[0].Rows)//遍历构件下产品清单
							{
								dr=dr1;
								height=dr["height"].ToString();
								width=dr["width"].ToString();
								GS=dr["GS"].ToString();
								// Rows with an empty formula add nothing to the Y bill.
								if(GS!="")
								{
									// The two placeholder characters are replaced by this row's
									// height and width. With height 3 and width 2, 长+宽 becomes
									// 3+2, and with tsnumber 5 the inserted Number is (3+2)*5 =
									// 25.
									GS=GS.Replace("长",height);
									GS=GS.Replace("宽",width);
											
									tsnumber=dr["tsnumber"].ToString();//构件下此产品数量
								
									// The inner select keeps the first matching row for this
									// product, and the outer where drops it unless its goods type
									// is below 2, so a call can insert nothing. pNo is read again
									// from tSendWorker inside the same batch.
									sql="declare @pNo varchar(20) select @pNo=pNo from tSendWorker where SheetID="+id+" insert into tGetMaterialDetail(BillOfTakeoutID,GoodsID,GoodsCode,GoodsName,Model,Spec,Price,pNo,OutNums,UnitName,CurStoreNums,GoodsType,CustID) select "+newBillID+", ProductID,SourceNo,SourceName,Model,Spec,Price,@pNo,Number,Unit,CurStoreNums,GoodsType,CustID from (select top 1 D.ProductID,D.SourceNo,D.SourceName,D.Model,D.Spec,D.Unit,G.Price,(("+GS+")*"+tsnumber+") as Number,G.CurStoreNums,G.GoodsType,B.CustID  from tSendWorker as A inner join tSendWorkerDetail as B on A.sheetid = B.sheetid inner join tproductinstall as C on B.ProductID = C.productid inner join tproductinstalldetail as D on C.insid=D.insid inner join tgoods as G on G.GoodsID  = D.productid inner join tunit as E on B.unit = E.unitname left join tunitconversion F on F.unitid = E.unitid\twhere E.GoodsType=2 and A.sheetid="+id+" and D.productid="+dr["productid"].ToString()+") a where GoodsType<2";
									mycm.CommandText=sql;
									mycm.ExecuteNonQuery();
								}
							}
						}
						// The B header is created only when a type-3 component exists; it uses the
						// same MakeBillMan and pNo as the Y header.
						mycm.CommandText="select count(*) from tSendWorkerDetail tsd,tProductInstall tpi,tProductInstallDetail tpid where tsd.sheetid="+id+" and tsd.ProductID=tpi.ProductID and tpid.InsID=tpi.InsID and tpid.GoodsType=3";
						if(mycm.ExecuteScalar().ToString()!="0")
						{
							sql="insert into tGetMaterial(BillNO,MakeBillMan,MakeBillDate,pNo,ClassID,TakeoutType,SendWorkID) select '"+EscapeSql(SheetNoB)+"','"+EscapeSql(MakeBillMan)+"',getdate(),'"+EscapeSql(SheetNo)+"',ClassID,0,SheetID from tSendWorker where SheetID="+SheetID+" select @@IDENTITY";
							mycm.CommandText=sql;
							newBillID=mycm.ExecuteScalar().ToString();
								
							foreach(DataRow dr2 in ds.Tables[0].Rows)//遍历构件下产品清单
							{
								dr=dr2;
								height1=dr["height"].ToString();
								width1=dr["width"].ToString();
								number=dr["number"].ToString();
								tsnumber=dr["tsnumber"].ToString();
								// Number is number times tsnumber, e.g. 4 * 5 = 20, and the outer
								// where keeps only a goods type of 3.
								if(number!="" && number!="0")//为散货
								{
									sql="declare @pNo varchar(20) select @pNo=pNo from tSendWorker where SheetID="+id+" insert into tGetMaterialDetail(BillOfTakeoutID,GoodsID,GoodsCode,GoodsName,Model,Spec,Price,pNo,OutNums,UnitName,CurStoreNums,GoodsType,CustID) select "+newBillID+", ProductID,SourceNo,SourceName,Model,Spec,Price,@pNo,Number,Unit,CurStoreNums,GoodsType,CustID from (select top 1 D.ProductID,D.SourceNo,D.SourceName,D.Model,D.Spec,D.Unit,G.Price,("+number+"*"+tsnumber+") as Number,G.CurStoreNums,G.GoodsType,B.CustID  from tSendWorker as A inner join tSendWorkerDetail as B on A.sheetid = B.sheetid inner join tproductinstall as C on B.ProductID = C.productid inner join tproductinstalldetail as D on C.insid=D.insid inner join tgoods as G on G.GoodsID  = D.productid inner join tunit as E on B.unit = E.unitname left join tunitconversion F on F.unitid = E.unitid\twhere E.GoodsType=2 and A.sheetid="+id+" and D.productid="+dr["productid"].ToString()+") a where GoodsType=3";
									mycm.CommandText=sql;
									mycm.ExecuteNonQuery();
								}
							}
						}
						// Status 2 is written inside the transaction, so it is set only when every
						// insert before it succeeded.
						sql="update tSendWorker set status = 2 where SheetID = "+SheetID;
						mycm.CommandText=sql;
						mycm.ExecuteNonQuery();
						mytran.Commit();
						myconn.Close();
						return true;
					}
					catch
					{
						// Any failure after the transaction began undoes the headers and detail
						// rows already inserted.
						mytran.Rollback();
						myconn.Close();
						return false;
					
					}
				}
				else
					return false;
                
			}
			catch
			{
				// Reached when sp_getGS or the pNo query throws, before any transaction exists.
				return false;
			}
			
		}

		//派工单不生成新单号
		public override string GetNewNO()
		{
			
			// Callers receive null rather than a number.
			return null;
		}

		//生成批次的库存跟踪记录
		public void CreateWork(string sID,string SheetID)
		{
			int id = int.Parse(SheetID);
			SqlParameter[] parameter = new SqlParameter[2];
			parameter[0] = db.MakeInParam("@sID",SqlDbType.VarChar,50,sID);
			parameter[1] = db.MakeInParam("@SheetID",SqlDbType.Int,8,id);
			try
			{
				db.RunProc(ZDClass.Database.GetDBFuncFullName("sp_AddSendWorker"),parameter);
			}
			catch(Exception ex)
			{
				// Rethrows under a fixed message and keeps the original exception as
				// InnerException.
				throw new Exception("存储过程执行错误!", ex);
			}
		}

		//返回当前入库单号
		public string GetPutInNo()
		{
			TBillOfPutin clsPutIn=new TBillOfPutin();
			// Creates a TBillOfPutin and returns the result of its GetNewNO.
			return clsPutIn.GetNewNO();
		}

		//刷新列表
		public DataSet GetCurSheet(DateTime sToDay)
		{
			// sToDay is embedded using DateTime's default text form, time part included, and
			// compared for equality with RecordTime.
			string sqlcmd = "select SheetID,SheetNo,(select SheetNo from tProductPlan where SheetID=A.PlanID)as PlanNo,RecordTime,StartTime,FinishTime,TablePerson,SuperPerson,(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName,(select ClassName from tClassDoc where ClassID=A.ClassID)as ClassName,PNO,Status,CheckPerson,CheckDate,TotalMoney,Memo from tSendWorker A  where RecordTime='"+sToDay+"'";
			return db.SelectDataBase(sqlcmd);
		}

		public DataSet GetPages(string where,int CurrentPageIndex ,out int pag)
		{
			// where is appended after "SheetID<>0 ", so it must start with and, e.g. "and
			// Status=1"; each page holds 15 rows, newest SheetID first, and ProcPages fills pag.
			string sqlcmd="select SheetID,SheetNo,(select SheetNo from tProductPlan where SheetID=A.PlanID)as PlanNo,RecordTime,StartTime,FinishTime,TablePerson,SuperPerson,(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName,(select ClassName from tClassDoc where ClassID=A.ClassID)as ClassName,PNO,Status,CheckPerson,CheckDate,TotalMoney,Memo from tSendWorker A where SheetID<>0 "+where;
			return db.ProcPages(sqlcmd,"SheetID","SheetID desc",CurrentPageIndex,15,out  pag);
		}
		//返回质检单号
		public string GetQcSheetNo()
		{
			string sql;
			if(this.QcID != "")
			{
			    // QcID must be numeric text; a missing record makes dv[0] throw.
			    sql = "select SheetNo from tProductQCRecord where RecordID = "+this.QcID;
			    System.Data.DataView dv = new System.Data.DataView(this.db.SelectDataBase(sql).Tables[0]);
				return dv[0]["SheetNo"].ToString();
				
			}
			else
			{
				return "";
			}
		}

		//根据单号获取单据ID
		public string GetSheetID(string SheetNo)
		{
			string sql = "select SheetID from tSendWorker where SheetNo = '"+EscapeSql(SheetNo)+"'";
			DataView dv = new DataView(this.db.SelectDataBase(sql).Tables[0]);
			// Returns the first match's ID, or "" when no sheet has that number.
			if(dv.Count>0)  return dv[0]["SheetID"].ToString();
			return "";
		}
		//获取新的派工编码
		public string GetSheetNo(string EmpID)
		{
			// Passes the table, key column and number column, together with the code
			// TGlobal.GetSheetCode returns for EmpID and the dispatch-sheet constant;
			// ZDClass.Tools.RowCounts produces the number.
			return ZDClass.Tools.RowCounts("tSendWorker","SheetID","SheetNo",TGlobal.GetSheetCode(EmpID,TGlobal.SheetNo_PdSendWorker,false));
			
		}
		public override int Refurbish()
		{
			// Nothing is reloaded here; DataList does the loading.
			return 0;
		}
		//回退对应生产计划明细的派工数量
		public int SendToPlan(string ID)
		{
			// For each detail row of the sheet, the plan detail with the same product in the
			// sheet's plan gets Number added back to NoNums and taken from IsNums, and its Status
			// reset to 0: NoNums 10, IsNums 5 and Number 3 become 13 and 2. Because it reads
			// tSendWorkerDetail and tSendWorker, it must run before DelSheet removes those rows.
			return this.db.UpdateDataBase("update tProductPlanDetail set tProductPlanDetail.NoNums=tProductPlanDetail.NoNums+A.Number,tProductPlanDetail.IsNums=tProductPlanDetail.IsNums-A.Number,tProductPlanDetail.Status=0 from tSendWorkerDetail A where ProID=A.ProductID and A.SheetID = '"+EscapeSql(ID)+"' and tProductPlanDetail.SheetID = (select PlanID from tSendWorker where SheetID = '"+EscapeSql(ID)+"')");
		}
		//设置生产计划的状态为“已派工”
		public int SetPlanSend(string PlanNo)
		{
			// The plan is matched by its sheet number, not by its ID.
			return this.db.UpdateDataBase("update tProductPlan set Status = 4 where SheetNo = '"+EscapeSql(PlanNo)+"'");//【已派工】
		}
	}
}
