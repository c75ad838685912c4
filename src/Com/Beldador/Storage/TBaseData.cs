/*
 * Reads rows of the tBaseData lookup table, where DataType picks a category and each row carries a
 * DataValue text and an Enabled flag. The list methods build SQL text and pass it to
 * DBClass.dataSetQuery. That text combines the category held in _DataType (or a passed-in type),
 * an optional GoodsID filter and the base class's SortString and SortType. The objID constructor
 * and Refurbish load one row by ID through the base class's getObjInfo into DataValue and Enabled.
 * TableName and IDColumnName must be set first, as both constructors and Init do.
 */
using System;
using System.Data;
using System.Text;
using ZDClass;
using System.Data.SqlClient;


namespace Com.Beldador.Storage
{
	/// <summary>
	/// 基础数据表（例如：文化程度，物料类别）
	/// </summary>
	public class TBaseData : TBaseObject
	{
		/// <summary>
		/// Category used by getList and the getListN variants; it can only be set, through
		/// DataType, and is 0 until then.
		/// </summary>
		private int _DataType=0;
		private string _DataValue="";
		private bool _Enabled=false;
		/// <summary>
		/// Extra SQL added verbatim after the DataType test in GetDataType; it is null until set,
		/// and appending null to a StringBuilder adds nothing.
		/// </summary>
		private string _WhereStr;
		/// 基础数据树的数据类别（tBaseDataTree.DataType）：0..4 为货品类别，5 为费用类别，6 为帐户类别
		public enum DataTypeName { ShopType = 0, HalfShopType = 1, Product = 2, Part = 3, Good = 4, AccountType = 6 }

		public TBaseData()
		{
			TableName="tBaseData";
			IDColumnName="DataID";
		}

		public TBaseData(int objID)
		{
			TableName="tBaseData";
			IDColumnName="DataID";
			ID=objID;
			Refurbish();
		}

		public int DataType
		{
			set{_DataType=value;}
		}
		
		public string DataValue
		{
			get{return _DataValue;}
			set{_DataValue=value;}
		}

		public bool Enabled
		{
			get{return _Enabled;}
			set{_Enabled=value;}
		}

		public string WhereStr
		{
			get{return this._WhereStr;}
			set{this._WhereStr = value;}
		}

        //get datatype
        public DataSet GetDataType(int DataType)
        {
            // Filters on the DataType argument, not the _DataType field, so another category can
            // be queried without changing this object.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select DataID ,DataValue ,Enabled  from ");
            strSql.Append(TableName);
            strSql.Append(" where ");
            strSql.Append("DataType");
            strSql.Append(" = ");
            strSql.Append(DataType);
            // The text follows the number with no separator, so it must bring its own, e.g. " and
            // Enabled=1" gives "... DataType = 3 and Enabled=1".
            if (this._WhereStr != "")
            {
                strSql.Append(_WhereStr);
            }
           
            return DBClass.dataSetQuery(strSql.ToString());
          
        }

        public override DataSet getList()
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select * from tBaseData where DataType=");
            strSql.Append(_DataType);
            // Sorting is added only when SortString is non-empty; SortType "D" makes it
            // descending, and any other value leaves the default ascending order.
            if (SortString!="")
            {
                strSql.Append(" order by ");
                strSql.Append(SortString);
                strSql.Append(SortType=="D"?" desc":"");
            }
            return DBClass.dataSetQuery(strSql.ToString());
        }

        /// <summary>
        /// Returns the row whose ID column equals this.ID rather than a category list; SortString
        /// is applied without the SortType direction.
        /// </summary>
        public DataSet getList1()
        {
            DataSet ObjDataSet=new DataSet();
            DataTable ObjTable=new DataTable();
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select DataValue,Enabled,DataID from ");
            strSql.Append(TableName);
            strSql.Append(" where ");
            strSql.Append(IDColumnName);
            strSql.Append(" = ");
            strSql.Append(this.ID);
            if (this.SortString!="")
            {
                strSql.Append(" order by ");
                strSql.Append(this.SortString);
            }
            return DBClass.dataSetQuery(strSql.ToString());
        }

        public DataSet getListN(int GoodsIDN)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from tBaseData where DataType=");
            strSql.Append(_DataType);
            // A GoodsIDN of 0 or less drops the goods filter and returns the whole category.
            if (GoodsIDN > 0)
            {
                strSql.Append(" and GoodsID=" + GoodsIDN + "");
            }
            if (SortString != "")
            {
                strSql.Append(" order by ");
                strSql.Append(SortString);
                strSql.Append(SortType == "D" ? " desc" : "");
            }

            return DBClass.dataSetQuery(strSql.ToString());
        }

        public DataSet getListNN(int GoodsID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from tBaseData where DataType=");
            strSql.Append(_DataType);
            if (GoodsID > 0)
            {
                strSql.Append(" and GoodsID=" + GoodsID + "");
            }
            else
            {
                // Unlike getListN, a non-positive GoodsID selects only rows that have no GoodsID.
                strSql.Append(" and GoodsID is null");
            }
            if (SortString != "")
            {
                strSql.Append(" order by ");
                strSql.Append(SortString);
                strSql.Append(SortType == "D" ? " desc" : "");
            }

            return DBClass.dataSetQuery(strSql.ToString());
        }

        public DataSet getListNNN(int GoodsID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from tBaseData where DataType=");
            strSql.Append(_DataType);
            if (GoodsID > 0)
            {
                // Example: GoodsID 5 yields the rows for goods 5 plus the shared rows whose
                // GoodsID is null.
                strSql.Append(" and (GoodsID is null or GoodsID=" + GoodsID + ")");
            }
            else
            {
                strSql.Append(" and GoodsID is null");
            }
            if (SortString != "")
            {
                strSql.Append(" order by ");
                strSql.Append(SortString);
                strSql.Append(SortType == "D" ? " desc" : "");
            }

            return DBClass.dataSetQuery(strSql.ToString());
        }

        public DataSet GetMax()
        {
            // One row with one column, MaxNum, taken across all categories; SQL max gives null
            // when the table is empty.
            return DBClass.dataSetQuery("select max(DataID) as MaxNum from tBaseData");
        }
        public SqlDataReader GetOne(int DType, int GoodsID)
        {
            // The reader is returned open, so the caller must close it and the connection, as
            // Refurbish does with dr.Close and DBClass.CloseConnection.
            return DBClass.Query("select * from tBaseData where DataType=" + DType + " and GoodsID=" + GoodsID + "");
        }

        /// <summary>
        /// Sets the ID and table names without querying, unlike the objID constructor; call
        /// Refurbish afterwards to load the row.
        /// </summary>
        public void Init(int opId)         
        {
            ID           = opId;
            TableName    = "tBaseData";
            IDColumnName = "DataID";
        }
		public override int Refurbish()
		{
			try
			{
				SqlDataReader dr=getObjInfo();
				// If several rows come back the last one wins; if none, DataValue and Enabled keep
				// their earlier values.
				while (dr.Read())
				{
					DataValue=dr["datavalue"].ToString();
					// Enabled is true only when the column's text is exactly "1".
					if (dr["Enabled"].ToString()=="1")Enabled=true;
					else
						Enabled=false;
					// Validity is set only for a record that reads as not enabled; an enabled
					// record leaves it unchanged.
					if (!Enabled)
						Validity=true;
				}
				dr.Close();
				DBClass.CloseConnection();
				return 0;
			}
			catch(Exception ex)
			{
				// Errors are logged through TEProcess and reported as -1 instead of being thrown;
				// success returns 0.
				new TEProcess(ex).SaveExceptionInfo();
				return -1;
			}
		}
	}
}
