/*
 * Inserts and reads rows of tProductInstallDetail, the items attached to one InsID, and looks up
 * goods by ID. All values are strings, escaped with SqlText and written as quoted literals. The
 * two detail queries differ only in the GoodsType filter.
 */
using System;
using System.Data;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// Summary description for TProductInstallDetail.
	/// </summary>
	public class TProductInstallDetail
	{
		Database db = new Database();
		public TProductInstallDetail()
		{
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string SqlText(string value)
		{
			// Null becomes an empty string and each quote is doubled, so a value such as 5' stays
			// inside its literal.
			return value == null ? "" : value.Replace("'", "''");
		}

		#region 属性
		private string _GoodsType;
		public string GoodsType
		{
			get{return _GoodsType;}
			set{_GoodsType = value;}
		}

		private string _InsID;
		public string InsID
		{
			get{return _InsID;}
			set{_InsID = value;}
		}

		private string _Model;
		public string Model
		{
			get{return _Model;}
			set{_Model = value;}
		}

		private string _Number;
		public string Number
		{
			get{return _Number;}
			set{_Number = value;}
		}

		private string _ProductID;
		public string ProductID
		{
			get{return _ProductID;}
			set{_ProductID = value;}
		}

		private string _SourceName;
		public string SourceName
		{
			get{return _SourceName;}
			set{_SourceName = value;}
		}

		private string _SourceNo;
		public string SourceNo
		{
			get{return _SourceNo;}
			set{_SourceNo = value;}
		}

		private string _Spec;
		public string Spec
		{
			get{return _Spec;}
			set{_Spec = value;}
		}

		private string _Unit;
		public string Unit
		{
			get{return _Unit;}
			set{_Unit = value;}
		}
		#endregion

		public int AddSheetDetail()
		{
			// Number and GoodsType are quoted like text, so SQL Server converts them implicitly if
			// their columns are numeric.
			return db.UpdateDataBase("insert into tProductInstallDetail(" +
				"InsID," +
				"ProductID," +
				"sourceNo," +
				"sourceName," +
				"Model," +
				"spec," +
				"unit," +
				"Number," +
				"GoodsType) values("
				+"'"+SqlText(InsID)+"','"
				+SqlText(ProductID)+"','"
				+SqlText(SourceNo)+"','"
				+SqlText(SourceName)+"','"
				+SqlText(Model)+"','"
				+SqlText(Spec)+"','"
				+SqlText(Unit)+"','"
				+SqlText(Number)+"','"
				+SqlText(GoodsType)+"')");
		}

		/// <summary>
		/// 分页
		/// </summary>
		/// <param name="where"></param>
		/// <returns></returns>
		public DataSet GetDetailPages(string where)
		{
			// The where argument is the InsID value itself, not a clause. This query keeps
			// GoodsType 0 and 1 while GetDetailPackPages keeps 3, so GoodsType 2 appears in
			// neither.
			return db.SelectDataBase("select DetailID,productID,sourceNo,sourceName,Model,spec,unit,Number,GoodsType from tProductInstallDetail where GoodsType<2 and InsID = '"+SqlText(@where)+"'");
		}

		public DataSet GetDetailPackPages(string where)
		{
			return db.SelectDataBase("select DetailID,productID,sourceNo,sourceName,Model,spec,unit,Number,GoodsType from tProductInstallDetail where GoodsType=3 and InsID = '"+SqlText(@where)+"'");
		}


		public DataSet GetGoods(string sID)
		{
			// Quotes are escaped before the commas are replaced, so "a,b" becomes IN('a','b');
			// spaces after commas stay inside the values.
			return db.SelectDataBase("select * from tGoods where GoodsID in('"+SqlText(sID).Replace(",", "','")+"')");
		}
	}
}
