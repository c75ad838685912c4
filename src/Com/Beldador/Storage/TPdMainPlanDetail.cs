/*
 * Reads and writes production plan detail lines in tProductMainPlanDetail through a Database
 * instance held by each object. Most methods build SQL text directly, passing text through SqlText
 * and numeric strings through SqlNumber or SqlIdList, so a malformed number raises FormatException
 * before any SQL runs. AddSheetDetail inserts a line built from the object's property values,
 * which must be set first. AddDetail passes an order number and sheet ID to the
 * sp_AddMainPlanDetail stored procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using ZDClass;

	namespace Com.Beldador.Storage
	{
		public class TPdMainPlanDetail
		{
			#region 属性
			private Database  db = new Database();
			private string _DetailID;
			public string DetailID 
			{
				get { return _DetailID; }
				set { _DetailID = value; }
			}
			private string _SheetID;
			public string SheetID
			{
				get { return _SheetID; }
				set { _SheetID = value; }
			}
			//引入生产工令单的属性
			private string _pNumber;
			public string pNumber
			{
				get { return _pNumber; }
				set { _pNumber = value; }
			}
			private string _fNumber;
			public string fNumber
			{
				get { return _fNumber; }
				set { _fNumber = value; }
			}
			private string _GoodsID;
			public string GoodsID
			{
				get { return _GoodsID; }
				set { _GoodsID = value; }
			}
			private string _GoodsCode;
			public string GoodsCode
			{
				get { return _GoodsCode; }
				set { _GoodsCode = value; }
			}
			private string _GoodsName;
			public string GoodsName
			{
				get { return _GoodsName; }
				set { _GoodsName = value; }
			}
			private string _Model;
			public string Model
			{
				get { return _Model; }
				set { _Model = value; }
			}
			private string _Spec;
			public string Spec
			{
				get { return _Spec; }
				set { _Spec = value; }
			}
			private string _Unit;
			public string Unit
			{
				get { return _Unit; }
				set { _Unit = value; }
			}
			private string _Price;
			public string Price
			{
				get { return _Price; }
				set { _Price = value; }
			}
			private string _Moneys;
			public string Moneys
			{
				get { return _Moneys; }
				set { _Moneys = value; }
			}
			private string _PNO;
			public string PNO
			{
				get { return _PNO; }
				set { _PNO = value; }
			}


			#endregion
			public TPdMainPlanDetail()
			{
			}

			/// <summary>
			/// Doubles single quotes so the value fits inside a quoted SQL literal; null becomes an
			/// empty string.
			/// </summary>
			private static string SqlText(string value)
			{
				return value == null ? "" : value.Replace("'", "''");
			}

			/// <summary>
			/// Accepts a sign, decimal point, exponent and surrounding spaces in the invariant
			/// culture, but not thousands separators, and rewrites the value in invariant form. For
			/// example, "1e3" becomes 1000, while "1,000", null and empty all throw
			/// FormatException.
			/// </summary>
			private static string SqlNumber(string value)
			{
				decimal number;
				if (value == null || !decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					throw new FormatException();
				return number.ToString(CultureInfo.InvariantCulture);
			}

			/// <summary>
			/// Checks each comma-separated item; for example, "3, 5" becomes 3,5. A null or empty
			/// list, or a trailing comma, produces an empty item and throws FormatException.
			/// </summary>
			private static string SqlIdList(string value)
			{
				string[] parts = (value ?? "").Split(',');
				for (int i = 0; i < parts.Length; i++)
					parts[i] = SqlNumber(parts[i]);
				return string.Join(",", parts);
			}
			/// <summary>
			/// 加载相应的预订货单详细的产品信息到生产计划单的产品明细上
			/// </summary>
			/// <param name="sID">预订单单号</param>
			/// <param name="SheetID">生产单单号</param>
			public void AddDetail(string sID,string SheetID)
			{
				// Parsed before the try, so a non-numeric SheetID throws FormatException as is.
				// Procedure errors are rethrown wrapped, with the original as the inner exception.
				int sheetID = Int32.Parse(SheetID);
				SqlParameter[] sqlParams = new SqlParameter[2];
				sqlParams[0]=db.MakeInParam("@sID",SqlDbType.VarChar,50,sID);
				sqlParams[1]=db.MakeInParam("@SheetID",SqlDbType.Int,4,sheetID);
				try
				{
					db.RunProc(Database.GetDBFuncFullName("sp_AddMainPlanDetail"),sqlParams);
				}
				catch(Exception	ee)
				{
					throw(new Exception("存储过程执行错误!",ee));
				}
			}

			/// <summary>
			/// 生产流程明细列表
			/// </summary>
			/// <param name="where">生产单ID</param>
			/// <returns>数据集</returns>
			public DataSet  GetDetailPages(string where)
			{
				// The argument is a sheet ID and must parse as a number.
				return db.SelectDataBase("select DetailID,GoodsCode,GoodsID,GoodsName,Model,Spec,Unit,Price,pNumber,fNumber,Moneys,PNO from tProductMainPlanDetail where SheetID = "+SqlNumber(where));
			}
			/// <summary>
			/// 得到产品信息集
			/// </summary>
			/// <param name="sID">产品ID</param>
			/// <returns>数据集</returns>
			public DataSet GetGoods(string sID)
			{
				return db.SelectDataBase("select * from tGoods where GoodsID in("+SqlIdList(sID)+")");
			}
			/// <summary>
			/// 得到订货单明细
			/// </summary>
			/// <param name="OrderNo">订货单号</param>
			/// <returns>数据集</returns>
			public DataSet GetOrderDetail(string OrderNo)
			{
				return db.SelectDataBase("select * from tDetailOfOrder where OrderID =(select OrderID from tOrder where OrderNo = '"+SqlText(OrderNo)+"')");
			}
			/// <summary>
			/// 添加
			/// </summary>
			/// <returns>返回是否插入成功</returns>
			public int AddSheetDetail()
			{
				// Every numeric property (SheetID, GoodsID, Price, pNumber, fNumber, Moneys) must
				// hold a number, or this throws before inserting. Returns whatever UpdateDataBase
				// returns.
				return db.UpdateDataBase("insert into tProductMainPlanDetail(SheetID,GoodsID,GoodsCode,GoodsName,Model,Spec,Unit,Price,pNumber,fNumber,PNO,Moneys) values("+SqlNumber(SheetID)+","+SqlNumber(GoodsID)+",'"+SqlText(GoodsCode)+"','"+SqlText(GoodsName)+"','"+SqlText(Model)+"','"+SqlText(Spec)+"','"+SqlText(Unit)+"',"+SqlNumber(Price)+","+SqlNumber(pNumber)+","+SqlNumber(fNumber)+",'"+SqlText(PNO)+"',"+SqlNumber(Moneys)+")");
			}
			/// <summary>
			/// 更新
			/// </summary>
			/// <param name="price">预订单价</param>
			/// <param name="pNo">工序号</param>
			/// <param name="Num">需求数量</param>
			/// <param name="fulfillNumber">完成数量</param>
			/// <param name="Money">总金额</param>
			/// <param name="DetailID">明细ID</param>
			/// <returns></returns>
			public int UpdateSheetDetail(decimal price ,string pNo,decimal Num,decimal fulfillNumber,string Money,string DetailID)
			{
				// price, Num and fulfillNumber are decimals concatenated with their default
				// ToString, while Money and DetailID go through SqlNumber.
				return db.UpdateDataBase("update tProductMainPlanDetail set PNO = '"+SqlText(pNo)+"',price="+price+",pNumber= "+Num+",fNumber = "+fulfillNumber+",Moneys = "+SqlNumber(Money)+" where DetailID = "+SqlNumber(DetailID));
			}
			/// <summary>
			/// 删除生产流程明细
			/// </summary>
			/// <param name="DetailID"></param>
			/// <returns></returns>
			public int DelSheetDetail(string DetailID)
			{
				return db.UpdateDataBase("delete from tProductMainPlanDetail where DetailID = "+SqlNumber(DetailID));
			}
		}
}
