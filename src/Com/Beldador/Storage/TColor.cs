/*
 * Stores a TBaseData record whose DataType is always TGlobal.C_Color; the id constructor also sets
 * ID and then calls Refurbish.
 */
using System.Web;
using System.Web.UI.WebControls;
using ZDClass;
using System.Data.SqlClient;
using Sentinel;


namespace Com.Beldador.Storage
{
	public class TColor:TBaseData
	{
		public TColor()
		{
			DataType = TGlobal.C_Color;
		}
		public TColor(int opid)
		{
			DataType = TGlobal.C_Color;
			ID = opid;
			Refurbish();
		}
	}
}
