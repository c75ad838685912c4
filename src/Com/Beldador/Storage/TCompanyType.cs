/*
 * Company-type lookup: a TBaseData whose category is fixed to TGlobal.C_CompType, so its list
 * queries return only that category.
 */
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 公司类型
	/// </summary>
	public class TCompanyType : TBaseData
	{
		public TCompanyType()
		{
			DataType=TGlobal.C_CompType;
		}

		public TCompanyType(int objID)
		{
			DataType=TGlobal.C_CompType;
			ID=objID;
			Refurbish();
		}
	}
}
