/*
 * Represents a process model item stored through TBaseData and tagged with TGlobal.C_ProcModel.
 * The id constructor also loads that item through Refurbish.
 */
using System.Data.SqlClient;
using ZDClass;
using Sentinel;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 工序型号类
    /// </summary>
    public class TProcModel : TBaseData
    {
        public TProcModel() { this.DataType = TGlobal.C_ProcModel; }

        public TProcModel(int opid)
        {
            this.DataType = TGlobal.C_ProcModel;
            this.ID = opid;
            this.Refurbish();
        }
    }
}
