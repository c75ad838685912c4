namespace C1.Web.C1WebChartBase
{
	using C1.Win.C1ChartBase;
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.ComponentModel;

	public abstract class baseChartMapArea : baseMapArea, IStateManager
	{
		#region ** fields

		private baseWebChart chart = null;
		internal Rectangle cachedRect = Rectangle.Empty;
		internal int[] coordValues = null;
		internal bool customFlag = true;
		internal string pendingScript = null;
		private bool trackViewState = false;
		
		#endregion

		#region ** constructors

		internal baseChartMapArea(string name) : base(name)
		{
			customFlag = false;
		}

		public baseChartMapArea()
		{
			// - for the chart name display mode, there's no reference to chart
			//		so no check for unique names is made.

		}

		#endregion

		#region ** custom options

		[Browsable(false),
		DefaultValue(true)]
		public bool IsCustom
		{
			get{return customFlag;}
			set
			{
				// - if there's no chart reference, as for the chart name display mode,
				// allow the change. Otherwise, don't.  The chart menu, for example, 
				// sets values for all.
				if(chart == null) customFlag = value;
			}
		}

		#endregion

		#region ** viewstate

		public virtual void LoadViewState(object savedState)
		{
			if(savedState != null)
			{
				object[] a = (object[])savedState;

				// don't mess with the name
				if(a[0] != null && (string)a[0] == areaName)
				{
					// do everything
					this.hrefText = (string)a[1];
					this.tooltipText = (string)a[2];
					this.attributeText = (string)a[3];
					if(a.Length >= 5 && this.IsCustom)
					{
						this.Coords = CoordsConverter.ParseCoords((string)a[4]);
					}
					if(a.Length >= 6 && this.IsCustom)
					{
						this.shapeKind = (ChartAreaKind)a[5];
					}
				}
			}
		}

		public virtual object SaveViewState()
		{
			// don't save the name
			if(this.IsCustom)
			{
				object[] r = new object[6];
				r[0] = areaName;
				r[1] = hrefText;
				r[2] = tooltipText;
				r[3] = attributeText;
				r[4] = CoordsConverter.FormatCoords(this.Coords);
				r[5] = (int)this.shapeKind;
				return r;
			}
			else
			{
				object[] r = new object[4];
				r[0] = areaName;
				r[1] = hrefText;
				r[2] = tooltipText;
				r[3] = attributeText;
				return r;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsTrackingViewState
		{
			get{return trackViewState;}
		}

		public virtual void TrackViewState()
		{
			trackViewState = true;
		}

		#endregion
		
		#region ** render

		internal ChartAreaKind ShapeKind
		{
			get{return shapeKind;}
			set
			{
				if(IsCustom || chart == null) shapeKind = value;
			}
		}
		#endregion
	
		#region ** object model

		public string Name
		{	
			get{return this.areaName;}
			set
			{
				if(IsCustom || chart == null)
				{
					if(chart != null && !chart.serializers.AddName(value))
					{
						throw new ArgumentException(C1.Util.Localization.Strings.Localize("MapArea names must be unique."));
					}
					this.areaName = value;
				}
			}
		}

		internal baseWebChart OwnerChart
		{
			get {return chart;}
			set {chart = value;}
		}

		internal override int[] _Coords
		{
			get
			{
				// no chart available, blow out
				if(chart == null) return null;

				// see if we're custom or
				if(IsCustom) return coordValues;

				// otherwise, we're a predefined area...
				// find the area
				int[] newcoords = null;
				Rectangle r;
				if(shapeKind.Equals(ChartAreaKind.Poly))
				{
					r = Rectangle.Empty;
				}
				else
				{
					r = this.ChartRect;
				}

				switch(this.shapeKind)
				{
					case ChartAreaKind.Rect:
						if(!r.IsEmpty)
						{
							newcoords = new int[4];
							newcoords[0] = r.Location.X;
							newcoords[1] = r.Location.Y;
							newcoords[2] = r.Location.X + r.Size.Width;
							newcoords[3] = r.Location.Y + r.Size.Height;
						}
						break;
					case ChartAreaKind.Poly:
						newcoords = this.coordValues;
						break;
					case ChartAreaKind.Circle:
						// Centered Circle (x, y, r) within chart area
						// width/2, height/2, x+r
						if(!r.IsEmpty)
						{
							r.Width = r.Width / 2;
							r.Height = r.Height / 2;
							r.X = r.X + r.Width;
							r.Y = r.Y + r.Height;
							if(r.Height < r.Width) r.Width = r.Height;
							newcoords = new int[3] {r.X, r.Y, r.Width};
						}
						break;
				}
				return newcoords;
			}
		}

		[EditorAttribute(typeof(CoordsEditor), typeof(UITypeEditor)),
		TypeConverter(typeof(CoordsConverter))]
		public int[] Coords
		{
			get
			{
				// return the user's set coords if custom
				if(customFlag) return this.coordValues;
				return null;
			}
		
			set
			{
				// only allow if custom
				if(customFlag) this.coordValues = value;
			}
		}

		public override bool IsEmpty
		{
			get
			{
				// ifs custom, nothing to say about it.
				if(IsCustom) return false;
				// otherwise, see if user has set anything else.
				return base.IsEmpty;
			}
		}

		#endregion

		#region ** internal object model

		protected virtual Rectangle ChartRect
		{
			get
			{
				// set rectangle default based area
				switch(this.areaName)
				{
					case "Header":
						return _GetRect(chart.InnerChart.Header);
					case "Footer":
						return _GetRect(chart.InnerChart.Footer);
					case "Legend":
						return _GetRect(chart.InnerChart.Legend);
					case "ChartArea":
						return _GetRect(chart.InnerChart.ChartArea);
					// the rest should be set via the name in DataRender().
					case "ChartLabel":	
					case "ChartData":	
					case "LegendItem":	
						return this.cachedRect;
				}
				return Rectangle.Empty;
			}
		}

		private Rectangle _GetRect(baseChartRect cr)
		{
			if(cr.Visible) 
			{
				Keywords["#TEXT"] = cr.Text;
				return new Rectangle(cr.Location, cr.Size);
			}
			else
			{
				return Rectangle.Empty;
			}
		}

		internal virtual string[] GetHtmlAreas()
		{
			string[] html = null;
			// assume rectangular areas that span the entire chart (for now)
			switch(this.Name)
			{
				case "ChartLabel":
					html = getLabelHtmlAreas();
				break;
				case "ChartData":
					html = getDataHtmlAreas();
				break;
				case "LegendItem":
					html = getLegendItemHtmlAreas();
				break;
				default:
					html = new string[1];
					if(!IsCustom)
					{
						shapeKind = ChartAreaKind.Rect;
					}
					html[0] = getHtmlArea();
				break;
			}
			return html;
		}

		#endregion
	
		#region ** abstracts

		protected abstract string[] getLabelHtmlAreas();
		protected abstract string[] getDataHtmlAreas();
		protected abstract string[] getLegendItemHtmlAreas();

		#endregion
	}
}
