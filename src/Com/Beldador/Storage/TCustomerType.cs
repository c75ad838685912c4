/*
 * Represents a customer type as a base-data record tagged with TGlobal.C_CustomerType; the ID
 * constructor sets the tag and ID before calling Refurbish, which loads the record.
 */
using System;
using System.Data.SqlClient;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 客户类型
    /// </summary>
    public class TCustomerType : TBaseData
    {
        /// <summary>
        /// 客户类型类
        /// </summary>
        public TCustomerType()
        {
            DataType = TGlobal.C_CustomerType;
        }

        /// <summary>
        /// 生成客户类型数据对象
        /// </summary>
        /// <param name="opid">客户类型ID</param>
        public TCustomerType(Int32 opid)
        {
            DataType = TGlobal.C_CustomerType;
            ID = opid;
            Refurbish();
        }
    }
}
