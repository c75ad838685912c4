namespace C1.Web.C1WebChart
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Web.UI;
	using C1.Web.C1WebChartBase;
	using C1.Win.C1Chart;

	/// <summary>
	/// The web chart: an image button showing a chart drawn by the chart engine (C1.Win.C1Chart).
	/// A click on it posts back the clicked pixel and raises Click; ChartGroups[0].CoordToDataIndex then
	/// finds the data point there. The chart (titles, series, chart type) is kept in the view state, so a
	/// postback that changes only the chart type or the footer draws the same data again.
	/// The image is served by <see cref="C1WebChartImageHandler"/>, registered in Web.config as C1WebChartImage.axd.
	/// </summary>
	[ToolboxData("<{0}:C1WebChart runat=server></{0}:C1WebChart>")]
	public class C1WebChart : baseWebChart
	{
		private readonly C1Chart chart = new C1Chart();
		private readonly baseInnerChart inner;

		public C1WebChart()
		{
			_chart = chart;
			MapAreaCollection areas = new MapAreaCollection();
			areas._owner = this;
			mapAreas = areas;
			inner = new baseInnerChart(
				new baseChartRect(() => chart.Header.Visible && chart.Header.Text.Length > 0, () => chart.Header.Text, () => Sized.Header.Location, () => Sized.Header.Size),
				new baseChartRect(() => chart.Footer.Visible && chart.Footer.Text.Length > 0, () => chart.Footer.Text, () => Sized.Footer.Location, () => Sized.Footer.Size),
				new baseChartRect(() => chart.Legend.Visible, () => string.Empty, () => Sized.Legend.Location, () => Sized.Legend.Size),
				new baseChartRect(() => true, () => string.Empty, () => Sized.ChartArea.Location, () => Sized.ChartArea.Size));
		}

		/// <summary>The engine chart, laid out at the size of this control's image.</summary>
		private C1Chart Sized
		{
			get
			{
				chart.Size = ImageSize;
				return chart;
			}
		}

		internal override baseInnerChart InnerChart
		{
			get { return inner; }
		}

		public Title Header
		{
			get { return Sized.Header; }
		}

		public Title Footer
		{
			get { return Sized.Footer; }
		}

		public Legend Legend
		{
			get { return Sized.Legend; }
		}

		/// <summary>The axes (AxisX, AxisY and their titles) and the plot area.</summary>
		public Area ChartArea
		{
			get { return Sized.ChartArea; }
		}

		public ChartGroups ChartGroups
		{
			get { return Sized.ChartGroups; }
		}

		/// <summary>The image map areas (links and tooltips on parts of the chart).</summary>
		public MapAreaCollection MapAreas
		{
			get { return (MapAreaCollection)mapAreas; }
		}

		protected override byte[] RenderImage(Size size)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				chart.SaveImage(ms, ImageFormat.Png, size);
				return ms.ToArray();
			}
		}

		protected override object SaveViewState()
		{
			return new Pair(base.SaveViewState(), chart.SaveChartToString());
		}

		protected override void LoadViewState(object savedState)
		{
			Pair p = savedState as Pair;
			if (p == null)
			{
				base.LoadViewState(savedState);
				return;
			}
			base.LoadViewState(p.First);
			string state = p.Second as string;
			if (state != null) chart.LoadChartFromString(state);
		}
	}

	/// <summary>
	/// Serves the chart images C1WebChart stores in the Session or the Cache. Registered in Web.config:
	/// &lt;add verb="GET" path="C1WebChartImage.axd" type="C1.Web.C1WebChart.C1WebChartImageHandler, Erp" /&gt;
	/// </summary>
	public class C1WebChartImageHandler : baseImageHttpHandler
	{
	}
}
