/*
 * Binds TBaseData to TGlobal.C_GathType; the id constructor sets the type and ID before Refurbish
 * loads.
 */
namespace Com.Beldador.Storage
{
    using ZDClass;

    public class TGathType : TBaseData
    {
        public TGathType()
        {
            base.DataType = TGlobal.C_GathType;
        }

        public TGathType(int opid)
        {
            base.DataType = TGlobal.C_GathType;
            base.ID = opid;
            base.Refurbish();
        }
    }
}
