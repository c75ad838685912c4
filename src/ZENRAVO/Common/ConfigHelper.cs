using System;
using System.Configuration;

namespace ZENRAVO.Common
{
	/// <summary>
	/// 读取 Web.config 的 appSettings
	/// </summary>
	public class ConfigHelper
	{
		public static string GetConfigString(string key)
		{
			return ConfigurationManager.AppSettings[key] ?? "";
		}
	}
}
