namespace C1.Web.C1WebChart
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Drawing;
	using System.Drawing.Imaging;
	using C1.Web.C1WebChartBase;

	/// <summary>
	/// Represents a collection of areas in an image map.
	/// </summary>
	public class MapAreaCollection : baseMapAreaCollection
	{
		/// <summary>
		/// Adds a <see cref="MapArea"/> to the collection.
		/// </summary>
		/// <param name="area">The area to be added to the collection.</param>
		/// <returns>The index at which the area has been added.</returns>
		public int Add(MapArea area) 
		{
			CheckArea(area);
			return this.List.Add(area);
		}

		/// <summary>
		/// Indexer property. Gets or sets <see cref="MapArea"/> based on <paramref name="index"/> in the collection.
		/// </summary>
		public MapArea this[int index] 
		{
			get {
				return (MapArea)this.List[index];
			}
			set {
				this.List[index] = value;
			}
		}

	    static	 				string[]		areaNames = new string[] { "ChartArea", "AxisX", "AxisY", "AxisY2", "PlotArea", "ChartData", "ChartLabel", 
																	"Header", "Footer", "Legend", "LegendItem", "AxisScrollBar.Buttons", "AxisScrollBar.Track" };
		internal override string[] GetAreaNames()
		{
			return areaNames;
		}

		internal override void BringArrKeyBeginning()
		{
			C1.Win.C1Chart.C1Chart c1Chart = (C1.Win.C1Chart.C1Chart)_owner._chart;
			if (c1Chart.ChartGroups[0].ChartType != C1.Win.C1Chart.Chart2DTypeEnum.Polar && c1Chart.ChartGroups[1].ChartType != C1.Win.C1Chart.Chart2DTypeEnum.Polar)
			{
				return;
			}
			int index = 0;	
			baseChartMapArea a = getByString("ChartArea");
			if (a != null)
			{
				int resIndex = this.List.IndexOf(a);
				if (resIndex > index)
				{
					this.List.Remove(a);
					this.List.Insert(index, a);
				}
				index++;
			}

			a = getByString("PlotArea");
			if (a != null)
			{
				int resIndex = this.List.IndexOf(a);
				if (resIndex > index)
				{
					this.List.Remove(a);
					this.List.Insert(index, a);
				}
				index++;
			}
			a = getByString("ChartData");
			if (a != null)
			{
				int resIndex = this.List.IndexOf(a);
				if (resIndex > index)
				{
					this.List.Remove(a);
					this.List.Insert(index, a);
				}
				index++;
			}
		}
		/// <summary>
		/// Returns a <see cref="MapArea"/> from the collection.
		/// </summary>
		/// <param name="name">The <b>Name</b> of a <see cref="MapArea"/></param>
		/// <returns>Returned <see cref="MapArea"/> instance.</returns>
		public MapArea GetByName(string name) 
		{
			CheckMapArea();
			return (MapArea)getByString(name);
		}

		/// <summary>
		/// Generates the HTML for the image map used by nameless image map areas. 
		/// </summary>
		/// <returns>Returned HTML.</returns>
		public string GetHtmlMap() 
		{
			return GetHTMLMap(string.Empty);
		}

		/// <summary>
		/// Generates the HTML for the named image map.
		/// </summary>
		/// <param name="name">The name of the HTML map to be generated.</param>
		/// <returns>Returned HTML.</returns>
		public string GetHtmlMap(string name) 
		{
			return GetHTMLMap(name);
		}

		/// <summary>
		/// Inserts <see cref="MapArea"/> at the specified index.
		/// </summary>
		/// <param name="i">The index of new added area.</param>
		/// <param name="name">The name of new added area.</param>
		protected override void Insert(int i, string name)
		{
			this.List.Insert(i, new MapArea(name));
		}
		/// <summary>
		/// Redraws the chart (in case when datasource and data bindings explicitly specified)
		/// to properly set values for internal type map areas.
		/// </summary>
		protected override void RedrawChart()
		{
			C1.Win.C1Chart.C1Chart c1Chart = (C1.Win.C1Chart.C1Chart)_owner._chart;
			Image image = null;
			if (c1Chart != null) 
			{ // causes layout to be updated.
				image = c1Chart.GetImage(ImageFormat.Bmp, new Size((int)_owner.Width.Value, (int)_owner.Height.Value));
			}
			if (image != null) 
			{
				try{image.Dispose();}catch{};
			}
		}
		protected override baseChartMapArea AddCustomMapArea(string name)
		{
			MapArea ma = new MapArea();
			ma.Name = name;
			this.Add(ma);
			return ma;
		}
	} // class MapAreaCollection
} // namespace C1.Web.C1WebChart
