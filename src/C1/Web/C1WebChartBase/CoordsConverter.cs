/*
 * Converts map area coordinate arrays to and from comma-separated text for the property grid and
 * view state. FormatCoords joins the integers with commas, and ParseCoords splits the text and
 * parses each part back.
 */
namespace C1.Web.C1WebChartBase
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.ComponentModel;
	using C1.Win.C1Chart;

	public class CoordsConverter : ArrayConverter
	{
		// utilities
		internal static string FormatCoords(int[] v)
		{
			// A null array gives the empty string, and {10,20,30} becomes "10,20,30" with no
			// spaces.
			string s = string.Empty;
			if(v != null)
			{
				for(int i = 0; i < v.Length; i++)
				{
					// make sep
					if(i == 0)
					{
						s += v[i].ToString();
					}
					else
					{
						s += "," + v[i].ToString();
					}
				}
			}
			return s;
		}

		/// <summary>
		/// Null or empty text gives null. Any part that int.Parse rejects, such as the empty part
		/// in "1,,2", turns into one localized FormatException.
		/// </summary>
		internal static int[] ParseCoords(string s)
		{
			// null, empty
			if(s == null || s.Length == 0) return null;

			// split by comma
			try
			{
				string[] strs = s.Split(',');
				int[] v = new int[strs.Length];
				// convert each part to int
				for(int i = 0; i < v.Length; i++)
				{
					v[i] = int.Parse(strs[i]);
				}
				return v;
			}
			catch
			{
				throw new FormatException(C1.Util.Localization.Strings.Localize("Invalid string format."));
			}
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if(sourceType.Equals(typeof(string))) return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if(value is string)
			{
				return ParseCoords((string)value);
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Non-string targets and null values go to the base converter; any other value is cast
			// to int[].
			if(destinationType.Equals(typeof(string)) && value != null)
			{
				return FormatCoords((int[])value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
