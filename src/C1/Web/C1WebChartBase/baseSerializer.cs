/*
 * Holds a string Value, and valueSet records whether it was ever assigned, which tells an
 * explicitly set empty value apart from none.
 */
namespace C1.Web.C1WebChartBase
{
	using System.ComponentModel;

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public abstract class baseSerializer
	{
		public baseSerializer()
		{

		}

		private string str = string.Empty;
		internal bool valueSet = false;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue("")]
		public string Value
		{
			get
			{
				return str;
			}

			set
			{
				str = value;
				valueSet = true;
			}
		}
	}
}
