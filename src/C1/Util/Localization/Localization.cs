namespace C1.Util.Localization
{
	/// <summary>
	/// Text lookup of the chart control's messages. The project ships no translated resources,
	/// so a message is shown as it is written.
	/// </summary>
	internal static class T
	{
		internal static string ld(string text)
		{
			return text;
		}
	}
}
