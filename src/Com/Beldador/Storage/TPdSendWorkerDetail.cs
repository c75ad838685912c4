/*
 * Reads and writes rows of tSendWorkerDetail with quoting and number-checking helpers, so a
 * non-numeric ID or amount throws FormatException before any SQL runs. GetDetailPages lists a
 * sheet's lines with each customer's ShortName looked up per row. GetSendWorkerDetail and GetGoods
 * fetch rows for a comma-separated list of IDs. AddSheetDetail inserts a line from the object's
 * properties, which must all be set first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

using ZDClass;
namespace Com.Beldador.Storage
{
	public class TPdSendWorkerDetail
	{
		private Database db= new Database();
		public TPdSendWorkerDetail()
		{
		}

		/// <summary>
		/// Makes text usable between single quotes by doubling each quote; a null value is written
		/// as an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Parses with the invariant culture and returns the invariant form, so "12.50" stays 12.50
		/// and "2E2" becomes 200. Null, empty or non-numeric input throws FormatException.
		/// </summary>
		private static string SqlNumber(string value)
		{
			decimal number;
			if (value == null || !decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				throw new FormatException();
			return number.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Each item between commas must be a number on its own, so "7,,9" fails on the empty
		/// middle item.
		/// </summary>
		private static string SqlIdList(string value)
		{
			string[] parts = (value ?? "").Split(',');
			for (int i = 0; i < parts.Length; i++)
				parts[i] = SqlNumber(parts[i]);
			return string.Join(",", parts);
		}

		public DataSet  GetDetailPages(string where)
		{
			// The Customer column comes from a subquery on tCustomer by CustID and is NULL when no
			// customer matches.
			return db.SelectDataBase("select DetailID,ProductID,ProductNo,ProductName,PNO,Spec,Model,Unit,Price,Number,Moneys,(select ShortName from tCustomer where CustomerID=A.CustID)as Customer from tSendWorkerDetail A where SheetID = "+SqlNumber(where));
		}

		/// <summary>
		/// SheetID, ProductID, Price, Number and Moneys must parse as numbers; null text fields are
		/// written as empty strings.
		/// </summary>
		public int AddSheetDetail()
		{
                      return db.UpdateDataBase("insert into tSendWorkerDetail(SheetID,ProductID,ProductNo,ProductName,PNO,Model,Spec,Unit,Price,Number,Moneys) values("+SqlNumber(SheetID)+","+SqlNumber(ProductID)+",'"+SqlText(ProductNo)+"','"+SqlText(ProductName)+"','"+SqlText(PNO)+"','"+SqlText(Model)+"','"+SqlText(Spec)+"','"+SqlText(Unit)+"',"+SqlNumber(Price)+","+SqlNumber(Number)+","+SqlNumber(Moneys)+")");
		}

		public int UpdateSheetDetail(decimal price ,string pNo,decimal Num,string Money,string DetailID)
		{
            // price and Num are concatenated as decimals with their default ToString; Money and
            // DetailID are checked by SqlNumber.
            return db.UpdateDataBase("update tSendWorkerDetail set PNO = '"+SqlText(pNo)+"',price="+price+",Number = "+Num+",Moneys = "+SqlNumber(Money)+" where DetailID = "+SqlNumber(DetailID));
		}
		/// <summary>
		/// 删除产品明细
		/// </summary>
		/// <param name="DetailID"></param>
		/// <returns></returns>
		public int DelSheetDetail(string DetailID)
		{
			// Deletes one line by its numeric DetailID and returns whatever UpdateDataBase
			// returns.
			return db.UpdateDataBase("delete from tSendWorkerDetail where DetailID = "+SqlNumber(DetailID));
		}
		/// <summary>
		/// 得到产品信息
		/// </summary>
		/// <param name="sID"></param>
		/// <returns></returns>
		public DataSet GetGoods(string sID)
		{
			return db.SelectDataBase("select * from tGoods where GoodsID in("+SqlIdList(sID)+")");
		}
		public 	DataSet GetSendWorkerDetail(string DetailID)
		{
			// Accepts one ID or several separated by commas.
			return db.SelectDataBase("select * from tSendWorkerDetail where DetailID in ("+SqlIdList(DetailID)+")");
		}
                    #region 属性
                    /// <summary>
                    /// 图号
                    /// </summary>
                    private string _ProductNo;
                    public string ProductNo
                    {
                        get { return _ProductNo; }
                        set { _ProductNo = value; }
                    }

                    /// <summary>
                    /// 工序号
                    /// </summary>
                    private string _PNO;
                    public string PNO
                    {
                        get { return _PNO; }
                        set { _PNO = value; }
                    }
                    /// <summary>
                    /// 产品ID
                    /// </summary>
                    private string _ProductID;
                    public string ProductID
                    {
                        get { return _ProductID; }
                        set { _ProductID = value; }
                    }

                    /// <summary>
                    /// 品名
                    /// </summary>
                    private string _ProductName;
                    public string ProductName
                    {
                        get { return _ProductName; }
                        set { _ProductName = value; }
                    }/// <summary>
                    /// 型号
                    /// </summary>
                    ///
                    private string _Model;
                    public string Model
                    {
                        get { return _Model; }
                        set { _Model = value; }
                    }
                    /// <summary>
                    /// 规格
                    /// </summary>
                    ///
                    private string _Spec;
                    public string Spec
                    {
                        get { return _Spec; }
                        set { _Spec = value; }
                    }
                    /// <summary>
                    /// 单位
                    /// </summary>
                    ///
                    private string _Unit;
                    public string Unit
                    {
                        get { return _Unit; }
                        set { _Unit = value; }
                    }
                        /// <summary>
                        /// Price is kept as text like the other properties and is only checked as a
                        /// number when AddSheetDetail runs.
                        /// </summary>
                        private string _Price;
                        public string Price
                        {
                            get { return _Price; }
                            set { _Price = value; }
                        }
                    /// <summary>
                    /// 生产单ID
                    /// </summary>
                    private string _SheetID;
                    public string SheetID
                    {
                        get { return _SheetID; }
                        set { _SheetID = value; }
                    }
                    /// <summary>
                    /// 数量
                    /// </summary>
                    private string _Number;
                    public string Number
                    {
                        get { return _Number; }
                        set { _Number = value; }
                    }
                    /// <summary>
                    /// 金额
                    /// </summary>
                    private string _Moneys;
                    public string Moneys
                    {
                        get { return _Moneys; }
                        set { _Moneys = value; }
                    }
                    #endregion
	}
}
