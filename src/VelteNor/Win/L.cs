/*
 * Holds the licensing plumbing for the VelteNor controls: assembly-level attributes that carry
 * product codes, GUIDs, keys and support links, plus a license object, a status record and an
 * event-log writer. ProviderInfo is the entry point, and its members pass work on to
 * LicenseValidator, always using the executing assembly and LicenseManager.CurrentContext.
 * LicenseChecker decides whether an assembly opts into design-license checks at run time by
 * searching its AssemblyConfigurationAttribute text. ChangeString encodes a string against a
 * control's size and position and returns Base64.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms; 
								
namespace VelteNor.Win
{
/// <summary>
/// Shared string constants: keywords, host config file names, studio GUIDs and page links, several
/// of which end in CodeOne.
/// </summary>
internal class ProductConstants
{
	internal const string  EvalKeyword = "eval" ;
			
	internal const string  InternalKeyword = "int" ;
					
	internal const string  CompanyName = "Example Vendor" ;
			
	internal const string  UnknownValue = "(unknown)";

	internal const string  VisualStudioConfigFile = "devenv.exe.config" ;
	
	internal const string  WebMatrixConfigFile = "webmatrix.exe.config" ;
	
	internal const string  BorlandStudioConfigFile = "bds.exe.config";

	internal const string  LicenseProductGuid = "724E8A91-AF12-4a3b-9AEB-EF89612E692E";

	internal const string  CodeOne = "1";
	
	internal const string  MailSubjectQuery = "?subject=";
	
	internal const string  LicensesFolderName = 
		"Licenses";
		
	internal const string  HomePageUrl = 
		"http://www.vendor.example/default.aspx";
	
	/// <summary>
	/// Const concatenation is folded at compile time, so this ends with "=1".
	/// </summary>
	internal const string  DownloadPageUrl = 
		"http://www.vendor.example/Download.aspx?DownloadCode=" + CodeOne;

	internal const string  ProductPageUrl = 
		"http://www.vendor.example/pages.aspx?pagesid=52";

	internal const string  StorePageUrl = 
		"http://www.vendor.example/store/";

	internal const string  ResellersPageUrl = 
		"http://www.vendor.example/resellers.aspx?ResellerCode=" + CodeOne;

	internal const string  PartnerPageUrl = 
		"http://www.vendor.example/pages.aspx?pagesID=31";
		
	internal const string  SupportPageUrl = 
		"http://www.vendor.example/Support.aspx?SupportCode=" + CodeOne;
										
	internal const string  AccountPageUrl = 
		"http://www.vendor.example/userpage/DesktopDefault.aspx?tabindex=0&tabsubindex=2&tabid=9";

	internal const string  TrialPageUrl = 
		"http://www.vendor.example/pages.aspx?pagesid=60";

	internal const string  SubscriptionPageUrl = 
		"http://www.vendor.example/userpage/DesktopDefault.aspx?tabindex=0&tabsubindex=3&tabid=9";

	internal const string  VisualStudioGuid = "21B11D57-9478-420e-A2B2-4C6AAEF98E46" ;
						
	internal const string  WebMatrixGuid = "08F7D405-7096-4b5f-A288-F749B8C83E6A" ;

	internal const string  BorlandStudioGuid = "5C114645-719C-4545-891F-1DE9152952A4" ;
						
	internal const string  DotNetName = ".NET";
		
	internal const string  AspNetName = "ASP.NET";
		
	internal const string  MobileDevicesName = "Mobile Devices";

}

	/// <summary>
	/// AllowMultiple is false, so the single GetCustomAttribute call in ParseLicenseKey below
	/// cannot hit more than one instance.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
	internal class ProductInfoAttribute : Attribute
	{
		#region fields

		private string productCode;

		private string productGuid;

		private bool alwaysDesignTime= false ;

		#endregion

		public ProductInfoAttribute(string productCode, string productGUID)
		{
			this.productCode  = productCode ;
			productGuid  = productGUID ;
		}

		/// <summary>
		/// Chains to the two-argument constructor and then sets the flag, which otherwise stays
		/// false.
		/// </summary>
		public ProductInfoAttribute(string productCode, string productGUID, bool alwaysDesignTime): this(productCode, productGUID)
		{
			this.alwaysDesignTime = alwaysDesignTime;
		}

		#region properties

		internal string ProductCode
		{
			get
			{
				return productCode ;
			}
		}

		internal string ProductGuid
		{
			get
			{
				return productGuid ;
			}
		}

		internal bool AlwaysDesignTime
		{
			get
			{
				return alwaysDesignTime;
			}
		}

		#endregion

	}

/// <summary>
/// Parses one separator-delimited GUID list and records which of the three known studio GUIDs
/// appear in it.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
	internal class StudioGuidsAttribute : Attribute
	{
		#region fields
		
		private string[] studioGuids = null;
		
		internal bool includesVisualStudio = false;

		internal bool includesWebMatrix = false;

		internal bool includesBorlandStudio = false;

		#endregion


		/// <summary>
		/// Matches are exact and case-sensitive, so a lowercase form of a known GUID returns false;
		/// null also returns false.
		/// </summary>
		internal static bool IsStudioGuid(string  guid)
		{
			return guid != null && (guid.Equals(ProductConstants.VisualStudioGuid) || guid.Equals(ProductConstants.WebMatrixGuid) || guid.Equals(ProductConstants.BorlandStudioGuid));
		}

		/// <summary>
		/// Requires that the constructor received a non-null list, because foreach over a null
		/// array throws.
		/// </summary>
		internal bool HasKnownStudio()
		{
			foreach (string s in studioGuids)
			{
				if (IsStudioGuid(s))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Empty entries come from Split on adjacent separators: "A, B" splits into "A", "" and
		/// "B", and the empty middle entry counts here.
		/// </summary>
		private bool IsEmptyOrStudioGuid(string  guid)
		{
			return guid.Length == 0 || IsStudioGuid(guid);
		}


		#region constructors

		
		public StudioGuidsAttribute (string studioGUIDs)
		{
			if (studioGUIDs != null)
			{
				// Splits on comma, space and semicolon, keeping empty entries, so each flag below
				// is set only by an exact token match.
				studioGuids = studioGUIDs.Split(',', ' ', ';');
				foreach (string i in studioGuids)
				{
					if (i.Equals(ProductConstants.VisualStudioGuid))
						includesVisualStudio = true;
					else if (i.Equals(ProductConstants.WebMatrixGuid))
						includesWebMatrix = true;
					else if (i.Equals(ProductConstants.BorlandStudioGuid))
						includesBorlandStudio = true;
				}
			}
		}
		#endregion

		#region properties

		/// <summary>
		/// Returns null when no list was given; otherwise returns the first token, which is "" if
		/// the list starts with a separator.
		/// </summary>
		internal string FirstStudioGuid
		{
			get
			{
				if (studioGuids == null)
					return null;
				return studioGuids[0];
			}
		}

		internal string[] StudioGuids
		{
			get
			{
				// Returns a copy so callers cannot change the stored array.
				return (String[])studioGuids.Clone(); 
			}
		}

		#endregion

	}

/// <summary>
/// Carries no data; only its presence on an assembly matters.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
	internal class AssemblyMarkerAttribute : Attribute
	{
		public AssemblyMarkerAttribute()
		{
		}
	}

	// Handle internal flags
	internal class LicenseChecker
	{
		public LicenseChecker()
		{
		}
	
		// check if a given assembly contains the special flag
		public static bool IsDesignLicenseEnabled(Assembly assembly)
		{
			// Stays false when the assembly is null, has no configuration attribute, or has empty
			// configuration text.
			bool i = false;
			if (assembly != null)
			{
				AssemblyConfigurationAttribute j = null;
				
				j = (AssemblyConfigurationAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyConfigurationAttribute));
				if (j != null)
				{
					if (j.Configuration != null && j.Configuration.Length > 0)
					{
						// flag is case insensitive
						System.Globalization.CompareInfo ci = System.Globalization.CultureInfo.InvariantCulture.CompareInfo;
						// Substring search, invariant culture, ignoring case, so the flag may sit
						// anywhere inside the configuration text, for example after "Release;".
						i = (ci.IndexOf(j.Configuration, "C1CheckForDesignLicenseAtRuntime", System.Globalization.CompareOptions.IgnoreCase) >= 0);
					}
				}
			}
			return i;
		}

		/// <summary>
		/// Short-circuits, so the second assembly is read only when the first lacks the flag.
		/// </summary>
		public static bool IsAnyDesignLicenseEnabled(Assembly first, Assembly second)
		{
			return IsDesignLicenseEnabled(first) || IsDesignLicenseEnabled(second);
		}

		/// <summary>
		/// Checks the given assembly first; if the context implements ICallingAssemblySource, its
		/// calling assembly is checked instead, otherwise the second check repeats the first and
		/// returns false.
		/// </summary>
		public static bool CheckCallerDesignLicense(Assembly assembly, object context)
		{
			if (IsDesignLicenseEnabled(assembly))
				return true;
			
			if (context is ICallingAssemblySource)
				assembly = ((ICallingAssemblySource)context).GetCallingAssembly();
			return IsDesignLicenseEnabled(assembly);
		}
	}

	/// <summary>
	/// AllowMultiple is true, so an assembly may carry several key/GUID pairs, and a single
	/// GetCustomAttribute lookup would throw AmbiguousMatchException when more than one is present.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)]	
	internal class ProductKeyAttribute : Attribute
	{
		#region fields

		private string productKey;

		private string productGuid;

		#endregion

		#region constructors

		public ProductKeyAttribute (string code, string guid)
		{
			productKey = code;
			productGuid = guid;
		}
		#endregion

		#region properties

		internal string ProductKey
		{
			get
			{
				return productKey;
			}
		}

		internal string ProductGuid
		{
			get
			{
				return productGuid;
			}
		}

		#endregion
	}

	[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]	
	internal class SupportInfoAttribute : Attribute
	{
		#region fields

		private string supportUrl;

		private string newsgroupUrl;

		private string updatesUrl;

		#endregion

		#region constructors

		
		/// <summary>
		/// Null arguments become empty strings, so the three properties never return null.
		/// </summary>
		public SupportInfoAttribute (string supportURL, string newsgroupURL, string updatesURL)
		{
			if (supportURL != null)
				supportUrl = supportURL;
			else
				supportUrl = "";
			if (newsgroupURL != null)
				newsgroupUrl = newsgroupURL;
			else
				newsgroupUrl = "";
			if (updatesURL != null)
				updatesUrl = updatesURL;
			else
				updatesUrl = "";
		}
		#endregion

		#region properties

		internal string SupportUrl
		{
			get
			{
				return supportUrl;
			}
		}

		internal string NewsgroupUrl
		{
			get
			{
				return newsgroupUrl;
			}
		}

		internal string UpdatesUrl
		{
			get
			{
				return updatesUrl;
			}
		}

		#endregion
	}

	#region class RuntimeLicense

	internal class RuntimeLicense : License
	{
		private string licenseKey;

		private int year;

		private int quarter;

		private bool isDated = false;

		/// <summary>
		/// Undated form: year and quarter stay 0 and IsDated stays false.
		/// </summary>
		internal RuntimeLicense(string licenseKey)
		{
			this.licenseKey = licenseKey;
		}

		/// <summary>
		/// Dated form: IsDated becomes true, the only way to tell a real year/quarter from the zero
		/// defaults.
		/// </summary>
		internal RuntimeLicense(string licenseKey, int year, int quarter)
		{
			this.licenseKey = licenseKey;
			this.year = year;
			this.quarter = quarter;
			isDated = true;
		}

		/// <summary>
		/// Holds no resources, so there is nothing to release.
		/// </summary>
		public override void Dispose()
		{ 
		}

		public override string LicenseKey
		{
			get
			{
				return licenseKey;
			}
		}

		#region properties
 
		public bool IsDated
		{
			get
			{
				return isDated;
			}
		}
		
		public int Year
		{
			get
			{
				return year;
			}
		}
		public int Quarter
		{
			get
			{
				return quarter;
			}
		}
		#endregion
	}
#endregion

	#region class LicenseStatus
 
	/// <summary>
	/// Mutable result record filled by LicenseValidator; ProviderInfo.ParseLicenseKey sets
	/// isEntryAssemblyMissing after parsing.
	/// </summary>
	internal sealed class LicenseStatus
	{
		public string licenseKeyText = null;

		public string licensee = null;

		public bool isExpired = false;

		public SlotKind license;

		public bool isValid = false;

		public int expiryYear = 0;

		public int expiryQuarter = 0;

		public bool isLicensedBuild = false;

		public bool isEntryAssemblyMissing= false;
	}

	#endregion

	#region class EventLogger

	internal class EventLogger
	{		
		private const string LogName = "VelteNor";
				
		private static string GetAssemblyDescription()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			string s = assembly.FullName;
			int j = s.IndexOf(',', s.IndexOf(',') + 1);
			string name = s.Substring(0, j) + "\r\nCodebase: " + assembly.CodeBase + "\r\n";
			return name;
		}

		public static bool WriteInformation(string  source, string  message)
		{
			return WriteEventLog(source, message, EventLogEntryType.Information, false);
		}

		public static bool WriteError(string  source, string  message)
		{
			return WriteEventLog(source, message, EventLogEntryType.Error, false);
		}

		public static bool WriteWarning(string  source, string  message)
		{
			return WriteEventLog(source, message, EventLogEntryType.Warning, false);
		}

		public static bool WriteEntry(string  source, string  message, EventLogEntryType type)
		{
			return WriteEventLog(source, message, type, false);
		}

		/// <summary>
		/// Returns true when the log or source is absent, because nothing is written; it returns
		/// false only when a check, the write or the setup throws.
		/// </summary>
		public static bool WriteEventLog(string  source, string  message, EventLogEntryType type, bool flag)
		{
			bool retVal = true;

			try
			{
				// Writes only when both the log and the source already exist; neither is created
				// here.
				if (EventLog.Exists("VelteNor") && EventLog.SourceExists(source))
				{
					EventLog log = new EventLog("VelteNor", ".", source);
					string s = GetAssemblyDescription();

					try
					{
						log.WriteEntry(s + message, type);
					}
					catch
					{
						retVal = false;
					}
															
					// Disposal sits in its own try so a failure there cannot change the result of
					// the write.
					try
					{
						log.Dispose();
					}
					catch {}
				}
			}
			catch 
			{
				retVal = false;
			}
			
			return retVal;
		}
	}
	#endregion

	// Entry class
	internal class ProviderInfo : LicenseProvider
	{

		#region license provider methods

		/// <summary>
		/// Ignores the passed context and allowExceptions and uses LicenseManager.CurrentContext
		/// with this assembly instead.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return LicenseValidator.GetLicense(Assembly.GetExecutingAssembly(), LicenseManager.CurrentContext, type, instance, null);
		}

		#endregion


		internal static LicenseStatus ParseLicenseKey(string licenseKey)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			ProductInfoAttribute productInfo = (ProductInfoAttribute)Attribute.GetCustomAttribute(assembly, typeof(ProductInfoAttribute));
			bool designTime = LicenseValidator.IsDesignTime(assembly, LicenseManager.CurrentContext, productInfo);
			LicenseStatus status = LicenseValidator.ParseLicenseKey(licenseKey, assembly, null, designTime);
			// Set only at run time: when no managed entry assembly exists, as when hosted from
			// unmanaged code, GetEntryAssembly returns null.
			status.isEntryAssemblyMissing = !designTime && Assembly.GetEntryAssembly() == null;
			return status;
		}

		internal static LicenseStatus Validate(Type type, object instance)
		{
			return LicenseValidator.Validate(type, instance, null);
		}

		internal static LicenseStatus Validate(Type type, object instance, string internalLicenseString)
		{
			return LicenseValidator.Validate(type, instance, internalLicenseString);
		}

		internal static void ShowAboutBox(object instance)
		{
			LicenseValidator.ShowAboutBox(instance);
		}

		/// <summary>
		/// Returns "" for a null string or control; an empty string also yields "", since no bytes
		/// are encoded.
		/// </summary>
		internal static string ChangeString(string s, Control c)
		{
			if (s == null || c == null)
				return "";

			// Packs height, Y, width and X 8 bits apart; a value above 255 spills into the next
			// field's bits, and only the low 32 bits are used below.
			long l = c.Size.Height;
			l = (l << 8) + c.Location.Y;
			l = (l << 8) + c.Size.Width;
			l = (l << 8) + c.Location.X;
			byte[] b = (byte [])Array.CreateInstance(typeof(byte), (8));
			int i;
			// Takes the low 8 nibbles, lowest first: Height 1, Y 0, Width 0 and X 2 give
			// 0x01000002, so the key is 2,0,0,0,0,0,1,0.
			for (i = 0; i < 8; i++)				
			{
				b[i] = (byte)(l & 0x0F);
				l /= 16;
			}

			byte[] sb = (byte [])Array.CreateInstance(typeof(byte), (s.Length * 2));
			int j = 0;
			// Each char becomes its low byte then its high byte, each XORed with the key nibble at
			// its byte position mod 8; with the key above, 'A' (0x41) gives 0x43 then 0x00.
			for (i = 0; i < s.Length; i++)				
			{
				sb[j] = (byte)((s[i] & 0xFF) ^ (b[j % 8]));
				j++;
				sb[j] = (byte)((s[i] >> 8) ^ (b[j % 8]));
				j++;
			}

			return Convert.ToBase64String(sb);
		}
	}
}
