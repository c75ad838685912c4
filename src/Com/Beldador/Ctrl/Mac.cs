using System;
using System.Net.NetworkInformation;

namespace Com.Beldador.Ctrl
{
	/// <summary>
	/// 本机网卡地址
	/// </summary>
	public class Mac
	{
		/// <summary>
		/// 第一块有物理地址的网卡的 MAC 地址（十六进制），没有时返回空串
		/// </summary>
		public static string GetMac()
		{
			foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
			{
				string mac = ni.GetPhysicalAddress().ToString();
				if (mac != "" && mac != "000000000000") return mac;
			}
			return "";
		}
	}
}
