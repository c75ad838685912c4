/*
 * Stores keyword-to-value pairs in a Hashtable and replaces every stored keyword found in a text
 * with its value through string.Format.
 */
namespace C1.Web.C1WebChartBase
{
	using System;
	using System.Collections;

	internal class KeywordMap
	{
		private Hashtable keywords = new Hashtable();

		public KeywordMap()
		{
		}

		internal object this[string key]
		{
			get{return keywords[key];}
			set{keywords[key] = value;}
		}

		// replaces each keyword found in the text by the value stored for it
		internal string ReplaceKeywords(string text)
		{
			string s = text;

			// count the keywords used
			int count = 0;
			// This first pass only sizes the values array.
			foreach(string key in keywords.Keys)
			{
				if(s.IndexOf(key) != -1) count++;
			}

			if(count > 0)
			{
				object[] values = new object[count];
				count = 0;
				// Braces are doubled first so literal braces survive string.Format. With #TEXT
				// mapped to Sales, "{#TEXT}" becomes "{{{0}}}" and formats to "{Sales}".
				s = s.Replace("{", "{{").Replace("}", "}}");
				foreach(string key in keywords.Keys)
				{
					if(s.IndexOf(key) != -1)
					{
						values[count] = keywords[key];
						s = s.Replace(key, "{" + count.ToString() + "}");
						count++;
					}
				}

				try
				{
					s = string.Format(s, values);
				}
				catch
				{
					throw new FormatException(C1.Util.Localization.Strings.Localize("Bad format of keyword(s)") + ": " + text);
				}
			}
			return s;
		}
	}
}
