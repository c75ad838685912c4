using System;
using System.Data;
using System.Data.SqlClient;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 销售订单明细（tDetailOfOrder），临时表 tmpProList 的列序见 OrderTableCols（TtmpOrderProTable）
    /// </summary>
    public class TDetailOfOrder : TBaseDetail
    {
        public TDetailOfOrder()
        {
            TableName = "tDetailOfOrder";
            IDColumnName = "DetailID";
            SortString = "ProcID";
        }

        /// <summary>
        /// 读取一条明细（ID 为 DetailID）
        /// </summary>
        public override int Refurbish()
        {
            SqlDataReader dr = getObjInfo();
            Validity = dr.Read();
            if (Validity)
            {
                BillID = int.Parse(dr["OrderID"].ToString());
                GoodsID = int.Parse(dr["ProcID"].ToString());
                Nums = dr["Nums"].ToString().Equals("") ? 0 : double.Parse(dr["Nums"].ToString());
            }
            dr.Close();
            ZDClass.DBClass.CloseConnection();
            return Validity ? 1 : 0;
        }

        /// <summary>
        /// 在订单保存的事务中重写订单明细：先清除，再逐行插入（最后一行为合计行，不保存）
        /// </summary>
        /// <param name="OrderID">订单ID</param>
        /// <param name="DS">订单临时表 tmpProList</param>
        /// <param name="InsertSign">是否新订单</param>
        /// <param name="CommObj">事务中的命令对象</param>
        /// <param name="BuyDate">订购日期（明细表无日期列，仅与其它单据明细保持同一签名）</param>
        public bool SaveProDetailList(int OrderID, DataSet DS, bool InsertSign, SqlCommand CommObj, string BuyDate)
        {
            try
            {
                if (DS == null || DS.Tables["tmpProList"] == null)
                    return false;
                CommObj.Parameters.Clear();
                CommObj.CommandText = "delete from tDetailOfOrder where OrderID=" + OrderID;
                CommObj.ExecuteNonQuery();
                DataTable tbl = DS.Tables["tmpProList"];
                for (int i = 0; i < tbl.Rows.Count - 1; i++)
                {
                    DataRow row = tbl.Rows[i];
                    if (row.RowState == DataRowState.Deleted)
                        continue;
                    CommObj.CommandText = "Insert into tDetailOfOrder (OrderID,ProcID,GoodsCode,GoodsName,Model,Spec,Color,BuyPrice,UnitID,UnitName,procType,Nums,Price,FactMoney,Memo,Status) values("
                        + OrderID + ",@ProcID,@GoodsCode,@GoodsName,@Model,@Spec,@Color,@BuyPrice,@UnitID,@UnitName,@procType,@Nums,@Price,@FactMoney,@Memo,0)";
                    CommObj.Parameters.Clear();
                    CommObj.Parameters.AddWithValue("@ProcID", row[(int)OrderTableCols.ProcID]);
                    CommObj.Parameters.AddWithValue("@GoodsCode", row[(int)OrderTableCols.GoodsCode].ToString());
                    CommObj.Parameters.AddWithValue("@GoodsName", row[(int)OrderTableCols.GoodsName].ToString());
                    CommObj.Parameters.AddWithValue("@Model", row[(int)OrderTableCols.Model].ToString());
                    CommObj.Parameters.AddWithValue("@Spec", row[(int)OrderTableCols.Spec].ToString());
                    CommObj.Parameters.AddWithValue("@Color", row[(int)OrderTableCols.Color].ToString());
                    CommObj.Parameters.AddWithValue("@BuyPrice", row[(int)OrderTableCols.BuyPrice]);
                    CommObj.Parameters.AddWithValue("@UnitID", row[(int)OrderTableCols.UnitID]);
                    CommObj.Parameters.AddWithValue("@UnitName", row[(int)OrderTableCols.UnitName].ToString());
                    CommObj.Parameters.AddWithValue("@procType", row[(int)OrderTableCols.ProcType].ToString().Equals("组件") ? 1 : 0);
                    CommObj.Parameters.AddWithValue("@Nums", row[(int)OrderTableCols.Nums]);
                    CommObj.Parameters.AddWithValue("@Price", row[(int)OrderTableCols.Price]);
                    CommObj.Parameters.AddWithValue("@FactMoney", row[(int)OrderTableCols.AllMoney]);
                    CommObj.Parameters.AddWithValue("@Memo", row[(int)OrderTableCols.Memo].ToString());
                    CommObj.ExecuteNonQuery();
                }
                CommObj.Parameters.Clear();
                return true;
            }
            catch (Exception e)
            {
                new TEProcess(e).SaveExceptionInfo();
                return false;
            }
        }
    }
}
