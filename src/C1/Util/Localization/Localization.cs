namespace C1.Util.Localization
{
	/// <summary>
	/// Text lookup of the chart control's messages. The project ships no translated resources,
	/// so a message is shown as it is written.
	/// </summary>
	internal static class Strings
	{
		internal static string Localize(string text)
		{
			return text;
		}
	}
}
