namespace C1.Web.C1WebChartBase
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Web;
	using System.Web.Caching;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Names of the map areas of one chart (they must be unique).
	/// </summary>
	internal class baseSerializers
	{
		private readonly Hashtable names = new Hashtable();

		/// <summary>Records a map area name; false if the chart already has an area of that name.</summary>
		internal bool AddName(string name)
		{
			if (name == null) return false;
			if (names.ContainsKey(name)) return false;
			names[name] = name;
			return true;
		}
	}

	/// <summary>
	/// A chart shown as an image button: a click posts back its coordinates and raises Click.
	/// The image is drawn at PreRender and served by the image handler (see <see cref="baseImageHttpHandler"/>)
	/// from the Session (or, without a session, from the Cache) under a key carried by the image URL.
	/// </summary>
	public abstract class baseWebChart : ImageButton
	{
		/// <summary>The URL the image handler is registered at in Web.config (system.web/httpHandlers).</summary>
		internal const string HandlerUrl = "~/C1WebChartImage.axd";

		/// <summary>The size an image is drawn at when Width or Height is not given in pixels.</summary>
		internal static readonly Size DefaultSize = new Size(600, 400);

		internal object _chart;
		internal baseMapAreaCollection mapAreas;
		internal readonly baseSerializers serializers = new baseSerializers();
		private string mapHtml = string.Empty;

		protected baseWebChart()
		{
		}

		/// <summary>The inner chart (the engine's chart object).</summary>
		internal object Chart
		{
			get { return _chart; }
		}

		/// <summary>The inner chart's parts that have a rectangle of their own.</summary>
		internal abstract baseInnerChart InnerChart { get; }

		/// <summary>Draws the chart at that size and returns the image file's bytes (in the format GetImageExtension names).</summary>
		protected abstract byte[] RenderImage(Size size);

		/// <summary>The extension of the image files the chart is drawn to.</summary>
		public virtual string GetImageExtension()
		{
			return ".png";
		}

		/// <summary>The size, in pixels, of the image: Width and Height when given in pixels.</summary>
		internal Size ImageSize
		{
			get
			{
				int w = Width.Type == UnitType.Pixel && Width.Value > 0 ? (int)Width.Value : DefaultSize.Width;
				int h = Height.Type == UnitType.Pixel && Height.Value > 0 ? (int)Height.Value : DefaultSize.Height;
				return new Size(w, h);
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			HttpContext context = Context;
			if (context == null) return;

			byte[] bits = RenderImage(ImageSize);
			string extension = GetImageExtension();
			if (context.Session != null)
			{
				// one image per chart and page in a session: the next drawing replaces it
				string key = "C1WebChart" + ((uint)(Page.AppRelativeVirtualPath + "|" + UniqueID).GetHashCode()).ToString("x8");
				context.Session[key + "_ImageBytes"] = bits;
				context.Session[key + "_Hash"] = key + extension;
				ImageUrl = HandlerUrl + SessionParam.SessionQueryParam(key) + "&t=" + DateTime.UtcNow.Ticks.ToString();
			}
			else
			{
				string key = "C1WebChart" + Guid.NewGuid().ToString("N");
				DateTime until = DateTime.UtcNow.AddMinutes(20);
				context.Cache.Insert(key + "_ImageBytes", bits, null, until, Cache.NoSlidingExpiration);
				context.Cache.Insert(key + "_Hash", key + extension, null, until, Cache.NoSlidingExpiration);
				ImageUrl = HandlerUrl + CacheParam.CacheQueryParam(key);
			}

			mapHtml = mapAreas != null ? mapAreas.GetHTMLMap(string.Empty) : string.Empty;
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			if (mapHtml.Length > 0) writer.AddAttribute("usemap", "#" + mapAreas.MapName(string.Empty));
		}

		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(writer);
			if (mapHtml.Length > 0) writer.Write(mapHtml);
		}
	}
}
