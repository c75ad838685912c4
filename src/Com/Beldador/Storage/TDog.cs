using System;
using Sentinel;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 加密狗：检查是否插有本产品的 Sentinel 加密锁
	/// </summary>
	public class TDog
	{
		public bool CheckDog()
		{
			int unit;
			return SuperPro.FindFirstUnit(MedicineLicence.DESIGNID, out unit) == SuperPro.SP_SUCCESS;
		}
	}
}
