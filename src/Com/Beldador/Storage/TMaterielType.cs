/*
 * Material-type tree data class whose Refurbish override returns 0 without reading or changing any
 * state.
 */
using System.Data.SqlClient;

namespace Com.Beldador.Storage
{
    public class TMaterielType : TTreeBaseData
    {/// <summary>
     /// 物料类型
     /// 属性：ID,Name,Code
     /// 方法：Refurbish
     /// </summary>
        public override int Refurbish()
        {
            return 0;
        }

    }
}
