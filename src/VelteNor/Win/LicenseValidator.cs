using System;
using System.ComponentModel;
using System.Reflection;

namespace VelteNor.Win
{
	/// <summary>
	/// The licence checks that ProviderInfo (L.cs) calls. This project holds no licence keys and makes none:
	/// no key is ever found valid, no licence is ever granted.
	/// </summary>
	internal static class LicenseValidator
	{
		/// <summary>No licence is granted: always null.</summary>
		internal static License GetLicense(Assembly assembly, LicenseContext context, Type type, object instance, string internalLicenseString)
		{
			return null;
		}

		internal static bool IsDesignTime(Assembly assembly, LicenseContext context, ProductInfoAttribute productInfo)
		{
			return (context != null && context.UsageMode == LicenseUsageMode.Designtime)
				|| (productInfo != null && productInfo.AlwaysDesignTime);
		}

		/// <summary>Reads nothing from the key: the status says it is not valid.</summary>
		internal static LicenseStatus ParseLicenseKey(string licenseKey, Assembly assembly, string productGuid, bool designTime)
		{
			LicenseStatus status = new LicenseStatus();
			status.licenseKeyText = licenseKey;
			status.isValid = false;
			status.isLicensedBuild = false;
			return status;
		}

		/// <summary>The status of an unlicensed component: not valid.</summary>
		internal static LicenseStatus Validate(Type type, object instance, string internalLicenseString)
		{
			LicenseStatus status = new LicenseStatus();
			status.isValid = false;
			return status;
		}

		/// <summary>Shows the product's name and version, and that it is not licensed.</summary>
		internal static void ShowAboutBox(object instance)
		{
			AssemblyName name = Assembly.GetExecutingAssembly().GetName();
			System.Windows.Forms.MessageBox.Show(name.Name + " " + name.Version + "\n" + ProductConstants.CompanyName + "\nNot licensed.", "About");
		}
	}
}
