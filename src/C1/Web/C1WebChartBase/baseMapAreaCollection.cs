namespace C1.Web.C1WebChartBase
{
	using System;
	using System.Collections;
	using System.Text;

	/// <summary>
	/// The image map areas of a chart: the predefined ones (named by GetAreaNames: header, legend, data, ...)
	/// and the custom ones a page adds. Areas that have no link, tooltip or attributes are left out of the map.
	/// </summary>
	public abstract class baseMapAreaCollection : CollectionBase
	{
		internal baseWebChart _owner;

		protected baseMapAreaCollection()
		{
		}

		internal abstract string[] GetAreaNames();

		/// <summary>Moves areas that must lie under the others to the front of the list (the map is written from the back).</summary>
		internal virtual void BringArrKeyBeginning()
		{
		}

		/// <summary>Inserts the predefined area of that name at that index.</summary>
		protected abstract void Insert(int i, string name);

		/// <summary>Lays the chart out again so that the predefined areas have their current rectangles.</summary>
		protected abstract void RedrawChart();

		/// <summary>Adds a custom area of that name.</summary>
		protected abstract baseChartMapArea AddCustomMapArea(string name);

		/// <summary>Checks a custom area before it is added: a unique name, and this chart as its owner.</summary>
		internal void CheckArea(baseChartMapArea area)
		{
			if (area == null) throw new ArgumentNullException("area");
			CheckMapArea();
			string name = area.Name;
			if (name == null || name.Length == 0)
			{
				int i = 1;
				while (find("MapArea" + i) != null) i++;
				name = "MapArea" + i;
				area.Name = name;
			}
			if (find(name) != null)
				throw new ArgumentException(C1.Util.Localization.Strings.Localize("MapArea names must be unique."));
			if (_owner != null) _owner.serializers.AddName(name);
			area.OwnerChart = _owner;
		}

		/// <summary>Makes sure every predefined area is in the collection and belongs to this chart.</summary>
		internal void CheckMapArea()
		{
			string[] names = GetAreaNames();
			for (int i = 0; i < names.Length; i++)
			{
				if (find(names[i]) == null) Insert(Math.Min(i, List.Count), names[i]);
			}
			foreach (baseChartMapArea a in List)
			{
				if (a.OwnerChart == null && _owner != null) _owner.serializers.AddName(a.Name);
				a.OwnerChart = _owner;
			}
		}

		/// <summary>The area of that name, or a new custom area of that name if there is none.</summary>
		internal baseChartMapArea getByString(string name)
		{
			baseChartMapArea a = find(name);
			if (a == null && name != null && name.Length > 0 && Array.IndexOf(GetAreaNames(), name) < 0)
			{
				// a name that is not predefined: the page means a custom area
				a = AddCustomMapArea(name);
			}
			return a;
		}

		private baseChartMapArea find(string name)
		{
			foreach (baseChartMapArea a in List)
			{
				if (a.Name == name) return a;
			}
			return null;
		}

		/// <summary>
		/// The HTML of the image map: a MAP element holding an AREA per region of every area that has a link,
		/// a tooltip or attributes, the topmost first, then the client script the areas ask for. Empty if no area does.
		/// </summary>
		internal string GetHTMLMap(string name)
		{
			if (List.Count == 0) return string.Empty;
			CheckMapArea();
			bool any = false;
			foreach (baseChartMapArea a in List)
			{
				if (!a.IsEmpty) { any = true; break; }
			}
			if (!any) return string.Empty;

			RedrawChart();
			BringArrKeyBeginning();
			StringBuilder areas = new StringBuilder();
			StringBuilder scripts = new StringBuilder();
			for (int i = List.Count - 1; i >= 0; i--)
			{
				baseChartMapArea a = (baseChartMapArea)List[i];
				if (a.IsEmpty) continue;
				a.pendingScript = null;
				string[] html = a.GetHtmlAreas();
				if (html != null)
				{
					foreach (string h in html)
					{
						if (!AreaMath.IsEmpty(h)) areas.Append(h).Append('\n');
					}
				}
				if (a.pendingScript != null) scripts.Append(a.pendingScript);
			}
			if (areas.Length == 0 && scripts.Length == 0) return string.Empty;

			StringBuilder sb = new StringBuilder();
			sb.Append("<MAP NAME=\"").Append(MapName(name)).Append("\">\n").Append(areas).Append("</MAP>");
			if (scripts.Length > 0)
				sb.Append("\n<script type=\"text/javascript\">\n").Append(scripts).Append("</script>");
			return sb.ToString();
		}

		internal string MapName(string name)
		{
			if (name != null && name.Length > 0) return name;
			return (_owner != null ? _owner.ClientID : "chart") + "_Map";
		}
	}
}
