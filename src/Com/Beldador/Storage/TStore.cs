/*
 * Runs paged stock and document queries for goods, all filtered by the GoodsType value (2 unless
 * changed). CollQuery hands the search to a TProduct with the same goods type. PutinQuery and
 * TakeoutQuery call stored procedures whose parameter list begins with two output parameters for
 * the record and page totals, and read them back after the call. StoreCount builds SQL that joins
 * matching goods to their type names and stock quantities, and pages it through getListProcPage
 * with TGlobal.PAGESIZE.
 */
using ZDClass;
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Com.Beldador.Storage
{
	
	
	public class TStore : TBaseObject
	{
		//本地类私有变量和属性
		private int _GoodsType=2;
		//属性
		public  int   GoodsType
		{
			// Every query in this class passes this value as its goods-type filter, so set it
			// before querying.
			get{return _GoodsType;}
			set{_GoodsType = value;}
		}
		//产品库存量查询存储(管理，产品)器
		public DataSet CollQuery(int pGoodsTypeID,string pGoodsNO,string pGoodsName,int pModelID,int pSpecID,string pType,int pCurPage,out int pRecNums,out int pRecPages)
		{
			// A new TProduct gets this object's goods type so its results use the same filter as
			// the other queries.
			TProduct tProduct=new TProduct();
			tProduct.GoodsType =	this._GoodsType;
			return tProduct.getList(pGoodsTypeID,pGoodsNO,pGoodsName,pModelID,pSpecID,pType,pCurPage,out pRecNums,out pRecPages);
		}
		//送货单查询存储器
		public DataSet PutinQuery(int pStoreHouseID,int pGoodsClassID,string pGoodsNO, string pGoodsName,int pPutinEmpID,
			int pStoreID,string pStartDate,string pEndDate,string pPutinType,int pCurPage,out int pRecNums,out int pRecPages)
		{
			// The two output parameters must stay at positions 0 and 1, because the totals are
			// read back by index after the call.
			ArrayList arrPara= new  ArrayList();
			arrPara.Add (new SqlParameter( "@pRecNums",SqlDbType.Int,0,ParameterDirection.Output,false,0,0,"",DataRowVersion.Default,0));
			arrPara.Add (new SqlParameter( "@pRecPages",SqlDbType.Int,0,ParameterDirection.Output,false,0,0,"",DataRowVersion.Default,0));
			arrPara.Add (new SqlParameter( "@pStoreHouseID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pStoreHouseID));
			arrPara.Add (new SqlParameter( "@pGoodsClassID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pGoodsClassID));
			arrPara.Add (new SqlParameter( "@pGoodsNO",SqlDbType.VarChar,20,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pGoodsNO));
			arrPara.Add (new SqlParameter( "@pGoodsName",SqlDbType.VarChar,100,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pGoodsName));
			arrPara.Add (new SqlParameter( "@pStartDate",SqlDbType.VarChar,20,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pStartDate));
			arrPara.Add (new SqlParameter( "@pEndDate",SqlDbType.VarChar,20,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pEndDate));
			arrPara.Add (new SqlParameter( "@pPutinEmpID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pPutinEmpID));
			arrPara.Add (new SqlParameter( "@pStorerID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pStoreID));
			// pPutinType is a string but is sent as SqlDbType.Int, so it is expected to hold a
			// whole number.
			arrPara.Add (new SqlParameter( "@pPutinType",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pPutinType));
			arrPara.Add (new SqlParameter( "@pGoodsType",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,this._GoodsType));
			arrPara.Add (new SqlParameter( "@pCurPage",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pCurPage));
			arrPara.Add (new SqlParameter( "@pPageSize",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,TGlobal.PAGESIZE));
			// The list is passed by ref so the output parameters carry the record and page counts
			// back from the procedure.
			DataSet ds=DBClass.ProcedureQueryDataSet(TGlobal.GetDBFuncFullName("sp_StoreQueryPutin"), ref arrPara);
			pRecNums = Convert.ToInt32(((SqlParameter)arrPara[0]).Value);
			pRecPages = Convert.ToInt32(((SqlParameter)arrPara[1]).Value);
			return ds;
		}
		//出库单查询存储器
		public DataSet TakeoutQuery(int pStoreHouseID,int pGoodsClassID,string pGoodsNO, string pGoodsName,int pTakeoutEmpID,
			int pStoreID,string pStartDate,string pEndDate,string pTakeoutType,int pCurPage,out int pRecNums,out int pRecPages)
		{
			// Same layout as PutinQuery, with the takeout employee and type parameters and
			// sp_StoreQueryTakeout instead.
			ArrayList arrPara= new  ArrayList();
			arrPara.Add (new SqlParameter( "@pRecNums",SqlDbType.Int,0,ParameterDirection.Output,false,0,0,"",DataRowVersion.Default,0));
			arrPara.Add (new SqlParameter( "@pRecPages",SqlDbType.Int,0,ParameterDirection.Output,false,0,0,"",DataRowVersion.Default,0));
			arrPara.Add (new SqlParameter( "@pStoreHouseID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pStoreHouseID));
			arrPara.Add (new SqlParameter( "@pGoodsClassID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pGoodsClassID));
			arrPara.Add (new SqlParameter( "@pGoodsNO",SqlDbType.VarChar,20,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pGoodsNO));
			arrPara.Add (new SqlParameter( "@pGoodsName",SqlDbType.VarChar,100,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pGoodsName));
			arrPara.Add (new SqlParameter( "@pStartDate",SqlDbType.VarChar,20,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pStartDate));
			arrPara.Add (new SqlParameter( "@pEndDate",SqlDbType.VarChar,20,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pEndDate));
			arrPara.Add (new SqlParameter( "@pTakeoutEmpID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pTakeoutEmpID));
			arrPara.Add (new SqlParameter( "@pStorerID",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pStoreID));
			arrPara.Add (new SqlParameter( "@pTakeoutType",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pTakeoutType));
			arrPara.Add (new SqlParameter( "@pGoodsType",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,this._GoodsType));
			arrPara.Add (new SqlParameter( "@pCurPage",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,pCurPage));
			arrPara.Add (new SqlParameter( "@pPageSize",SqlDbType.Int,0,ParameterDirection.Input,false,0,0,"",DataRowVersion.Default,TGlobal.PAGESIZE));
			DataSet ds=DBClass.ProcedureQueryDataSet(TGlobal.GetDBFuncFullName("sp_StoreQueryTakeout"), ref arrPara);
			// Index 0 holds the total record count and index 1 the page count, as they were added
			// above.
			pRecNums = Convert.ToInt32(((SqlParameter)arrPara[0]).Value);
			pRecPages = Convert.ToInt32(((SqlParameter)arrPara[1]).Value);
			return ds;
		}
		public override int Refurbish()
		{
			return 0;
		}
        /// <summary>
        /// 查询某一仓库中产品的存货情况
        /// </summary>
        /// <param name="pStoreHouseID">仓库ID</param>
        /// <param name="pGoodsTypeID">产品类型ID</param>
        /// <param name="pGoodsNO">代码</param>
        /// <param name="pGoodsName">名称</param>
        /// <param name="pModelID">型号ID</param>
        /// <param name="pSpecID">规格ID</param>
        /// <param name="pType">套件？</param>
        /// <param name="pCurPage">当前页码</param>
        /// <param name="pRecNums">总记录数</param>
        /// <param name="pRecPages">总页数</param>
        /// <returns>某一仓库中产品的存货情况</returns>
        public DataSet StoreCount(int pStoreHouseID, int pGoodsTypeID, string pGoodsNO, string pGoodsName, int pModelID, int pSpecID, string pType, int pCurPage, out int pRecNums, out int pRecPages)
        {
            // The query nests a filtered goods list (Goods), joins it to the type table to form
            // SG, then left-joins stock figures SN; isnull turns missing stock into 0.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select SG.*,isnull(SN.CurStoreNums,0) CurStoreNums,isnull(SN.AllMoney,0) AllMoney from (");

            sbSql.Append("select Goods.*,TypeIDS.DataValue GoodsTypeName from (select ");
            sbSql.Append(" p.GoodsID,p.GoodsCode,p.GoodsName,p.GoodsTypeID,p.Color,p.Model,p.Spec,p.UnitName ");
            sbSql.Append(" from tGoods p ");
            sbSql.Append(" where GoodsType="+_GoodsType.ToString());


            int procType;
            // "none" or a non-numeric pType skips the filter; "1" adds " and p.ProcType=1".
            if (!pType.Equals("none") && int.TryParse(pType, out procType))
            {
                sbSql.Append(" and p.ProcType="+procType.ToString());
            }
            // A zero model or spec ID means no filter on that column.
            if (pModelID!=0)
            {
                sbSql.Append(" and p.ModelID="+pModelID.ToString());
            }
            if (pSpecID!=0)
            {
                sbSql.Append(" and p.SpecID="+pSpecID.ToString());
            }
            if (!pGoodsNO.Trim().Equals(""))
            {
                // Single quotes are doubled before the text goes into the LIKE pattern, so A'B
                // becomes like '%A''B%'.
                sbSql.Append(" and p.GoodsCode like '%" + pGoodsNO.Replace("'", "''") + "%'");
            }
            if (!pGoodsName.Trim().Equals(""))
            {
                sbSql.Append(" and p.GoodsName like '%" + pGoodsName.Replace("'", "''") + "%'");
            }
            sbSql.Append(") as Goods,");

            // The comma join plus the WHERE on the next line acts as an inner join, so only goods
            // whose GoodsTypeID appears in the table returned by fnGetBaseDataTreeTable are kept,
            // and GoodsTypeName is taken from its DataValue.
            sbSql.Append(TGlobal.GetDBFuncFullName("fnGetBaseDataTreeTable(" + pGoodsTypeID.ToString() + "," + _GoodsType.ToString() + ") as TypeIDS"));
            sbSql.Append(" where Goods.GoodsTypeID=TypeIDS.DataID");

            sbSql.Append(") as SG");

            // With pStoreHouseID 0, stock is summed per GoodsID across all store houses so each
            // good appears once; otherwise raw tProductStoreNums rows are joined.
            if (pStoreHouseID == 0)
            {
                sbSql.Append(" left outer join (select GoodsID,sum(CurStoreNums) CurStoreNums,sum(AllMoney) AllMoney from tProductStoreNums group by GoodsID) as SN");
            }
            else 
            {
                sbSql.Append(" left outer join tProductStoreNums SN ");
            }
            sbSql.Append(" on SG.GoodsID = SN.GoodsID");
            // The store house condition sits in the ON clause, not WHERE, so goods with no stock
            // in that store house still appear with 0 quantities.
            if (pStoreHouseID != 0)
            {
                sbSql.Append(" and SN.StoreHouseID = " + pStoreHouseID.ToString());
            }


            string sql = sbSql.ToString();
            // Paging is keyed on GoodsID with the global page size.
            return this.getListProcPage(sql, "GoodsID", pCurPage, TGlobal.PAGESIZE, out pRecNums, out pRecPages);
        }
	}
}
