/*
 * Declares shared storage types with no behavior: a struct of stock counts, enums that fix the
 * column positions of several grid and bill tables, and a struct that groups a field name, a value
 * and an error text for a uniqueness check.
 */
using System.Data.Sql;
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{
    ///库存量结构
    public struct struProductStoreNums
    {
        /// <summary>
        /// Five independent doubles; nothing here checks that a lower count is below its upper
        /// count.
        /// </summary>
        public double CurStoreNums;
        public double LowStoreCount;
        public double UpperStoreCount;
        public double LowSellCount;
        public double UpperSellCount;
    }
    /// <summary>
    /// 表的列
    /// </summary>
    public enum TableCols
    {
        /// <summary>
        /// The order differs from OrderTableCols (UnitName is at 5 and UnitID at 14), so an index
        /// from one enum must not be used on a table laid out by the other.
        /// </summary>
        ProcID,
        GoodsName,
        Model,
        Spec,
        Color,
        UnitName,
        ProcType,
        CurStoreNums,
        Nums,
        Price,
        Rate,
        SubMoney,
        FactMoney,
        Memo,
        UnitID,
        GoodsCode,
        BuyPrice,
        PutInStatus
    }
    /// <summary>
    /// 采购退货单表列名
    /// </summary>
    public enum BuyCancelTableCols
    {
        /// <summary>
        /// Same first fifteen members as SellCancelTableCols, plus UnitName at position 15.
        /// </summary>
        DetailID,
        GoodsCode,
        GoodsName,
        Model,
        Spec,
        Price,
        Rate,
        Nums,
        SubMoney,
        FactMoney,
        CancelNums,
        CancelMoney,
        CancelMan,
        CancelReason,
        CancelStatus,
        UnitName
    }
    /// <summary>
    /// 销售退货单表列名
    /// </summary>
    public enum SellCancelTableCols
    {
        /// <summary>
        /// Matches BuyCancelTableCols up to CancelStatus, with no UnitName column.
        /// </summary>
        DetailID,
        GoodsCode,
        GoodsName,
        Model,
        Spec,
        Price,
        Rate,
        Nums,
        SubMoney,
        FactMoney,
        CancelNums,
        CancelMoney,
        CancelMan,
        CancelReason,
        CancelStatus
    }
    //功能描述类型
    public struct struUniqueDescribe
    {
        public string pstrID;
        /// <summary>
        /// 功能描述字段名
        /// </summary>
        public string pstrField;
        /// <summary>
        /// 功能描述字段值
        /// </summary>
        public string pstrValue;
        /// <summary>
        /// 唯一性错误描述
        /// </summary>
        public string pstrErrorDescribe;
    }
}
