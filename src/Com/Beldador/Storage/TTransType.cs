/*
 * Binds TBaseData to TGlobal.C_TransType; the int constructor also sets ID and calls Refurbish.
 */
namespace Com.Beldador.Storage
{
    /// <summary>
    /// Summary description for TTransType.
    /// </summary>
    public class TTransType: TBaseData
    {
        public TTransType()
        {
			DataType=TGlobal.C_TransType;
        }
        public TTransType(int opid)
        {
			DataType=TGlobal.C_TransType;
            ID=opid;
            Refurbish();
        }
    }
}
