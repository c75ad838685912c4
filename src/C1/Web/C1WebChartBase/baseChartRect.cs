namespace C1.Web.C1WebChartBase
{
	using System;
	using System.Drawing;

	/// <summary>
	/// A rectangular part of the inner chart (header, footer, legend, chart area) as the image map sees it:
	/// whether it is shown, its text, and where it lies in the image.
	/// </summary>
	public class baseChartRect
	{
		private readonly Func<bool> visible;
		private readonly Func<string> text;
		private readonly Func<Point> location;
		private readonly Func<Size> size;

		internal baseChartRect(Func<bool> visible, Func<string> text, Func<Point> location, Func<Size> size)
		{
			this.visible = visible;
			this.text = text;
			this.location = location;
			this.size = size;
		}

		public bool Visible { get { return visible(); } }
		public string Text { get { return text() ?? string.Empty; } }
		public Point Location { get { return location(); } }
		public Size Size { get { return size(); } }
	}

	/// <summary>
	/// The parts of the inner chart that have a rectangle of their own.
	/// </summary>
	public class baseInnerChart
	{
		internal baseInnerChart(baseChartRect header, baseChartRect footer, baseChartRect legend, baseChartRect chartArea)
		{
			Header = header;
			Footer = footer;
			Legend = legend;
			ChartArea = chartArea;
		}

		public baseChartRect Header { get; private set; }
		public baseChartRect Footer { get; private set; }
		public baseChartRect Legend { get; private set; }
		public baseChartRect ChartArea { get; private set; }
	}
}
