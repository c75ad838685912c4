/*
 * Loads and queries rate bands stored in tCommRakeOff, each a Year, a LowValue to UpperValue range
 * and an integer Rate, keyed by RakeOffID. The ID constructor fills the properties through
 * Refurbish, NextAndPrev counts same-year bands that overlap a proposed range, and GetCustList
 * returns a filtered page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// Summary description for TCommRakeOff.
	/// </summary>
	public class TCommRakeOff:TCustomerAbout
	{

		private SqlDataReader dr = null;


		public TCommRakeOff()
		{
			TableName = "tCommRakeOff";
			IDColumnName = "RakeOffID";
		}

		public TCommRakeOff(int piID)
		{
			TableName = "tCommRakeOff";
			IDColumnName = "RakeOffID";

			ID = piID;
			Refurbish();
		}

		public override int Refurbish()
		{
			SqlDataReader dr = getObjInfo();

			// Only the first row is read; with no row the properties keep their previous values,
			// and the reader and connection are closed either way.
			if (dr.Read())
			{
				Year = Convert.ToInt32(dr["Year"]);
				LowValue = Convert.ToDouble(dr["LowValue"]);
				UpperValue = Convert.ToDouble(dr["UpperValue"]);
				Rate = Convert.ToInt32(dr["Rate"]);
			}

			dr.Close();
			DBClass.CloseConnection(); 

			return 0;
		}

		public DataSet NextAndPrev(int Year,string Next,string Prev)
		{
			// A band counts when either proposed end lies inside it or either of its ends lies
			// between Next and Prev, so Next must not exceed Prev. Example: stored 100 to 200 and
			// proposed 50 to 250 match through LowValue 100 BETWEEN 50 AND 250.
			string sSQL = "SELECT count(*) as num FROM tCommRakeOff WHERE Year=" + Year + " AND ((" + Next + " BETWEEN LowValue AND UpperValue) OR (" + Prev + " BETWEEN LowValue AND UpperValue) OR (LowValue BETWEEN " + Next + " AND " + Prev + ") OR (UpperValue BETWEEN " + Next + " AND " + Prev + "))";
			if (ID > 0)
			{
				// Leaving out the current row stops an edited band from matching itself.
				sSQL += " and RakeOffID!=" + ID;
			}
			return DBClass.dataSetQuery(sSQL);
		}

		public DataSet GetCustList(string sWhere, int iCurPage, int PageSize, out int iRecNums, out int iRecPages)
		{
			// sWhere must be a complete condition because it follows "where" directly; rows are
			// paged by RakeOffID, newest Year first.
			return DBClass.procedurePageQuery("SELECT * FROM tCommRakeOff where " + sWhere, "RakeOffID", "Year desc", iCurPage, PageSize, out iRecNums, out iRecPages);
		}

		public override int Add()
		{
			return 0;
		}

		public override int Update()
		{
			return 0;
		}

		public override SqlDataReader GetList(long pCustomerID)
		{
			return dr;
		}

		public SqlDataReader GetList(int pYear)
		{
			return dr;
		}

		#region "属性"

		private int _Year;
		public int Year 
		{
			get{return _Year;}
			set{_Year = value;}
		}

		private int _Rate;
		public int Rate 
		{
			get{return _Rate;}
			set{_Rate = value;}
		}

		private double _LowValue;
		public double LowValue 
		{
			get{return _LowValue;}
			set{_LowValue = value;}
		}

		private double _UpperValue;
		public double UpperValue 
		{
			get{return _UpperValue;}
			set{_UpperValue = value;}
		}
		#endregion
	}
}
