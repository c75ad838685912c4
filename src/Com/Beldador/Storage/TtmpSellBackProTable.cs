using System.Data;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 销售退货单临时表 tmpProList 的生成类，列序与 TDetailOfSellBack.TableCols 一致，
    /// 列名与 TDetailOfSellBack.GetProDetailList 的查询列相同
    /// </summary>
    public class TtmpSellBackProTable
    {
        public void NewColumns(DataColumnCollection tblColumns)
        {
            tblColumns.Add("ProcID", typeof(int));
            tblColumns.Add("GoodsCode", typeof(string));
            tblColumns.Add("GoodsName", typeof(string));
            tblColumns.Add("Model", typeof(string));
            tblColumns.Add("Spec", typeof(string));
            tblColumns.Add("Color", typeof(string));
            tblColumns.Add("Price", typeof(double));
            tblColumns.Add("ProcType", typeof(string));
            tblColumns.Add("CurStoreNums", typeof(double));
            tblColumns.Add("UnitName", typeof(string));
            tblColumns.Add("UnitID", typeof(int));
            tblColumns.Add("Nums", typeof(double));
            tblColumns.Add("Rate", typeof(double));
            tblColumns.Add("Memo", typeof(string));
            tblColumns.Add("FactMoney", typeof(double));
        }
    }
}
