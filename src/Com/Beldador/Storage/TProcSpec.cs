/*
 * Represents a process specification item stored through TBaseData and tagged with
 * TGlobal.C_ProcSpe. The id constructor also loads that item through Refurbish.
 */
using System.Data.SqlClient;
using ZDClass;
using Sentinel;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 工序规格类
    /// </summary>
    public class TProcSpec : TBaseData
    {
        public TProcSpec() { this.DataType = TGlobal.C_ProcSpe; }

        public TProcSpec(int opid)
        {
            this.DataType = TGlobal.C_ProcSpe;
            this.ID = opid;
            this.Refurbish();
        }
    }
}
