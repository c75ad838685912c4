/*
 * Holds a map area's name, link, tooltip, extra attributes and shape kind, and renders them as one
 * HTML AREA tag. getHtmlArea reads coordinates from _Coords, which returns null here, so only a
 * type that overrides it produces output. The link, tooltip and attributes each pass through the
 * keyword map before they are written.
 */
namespace C1.Web.C1WebChartBase
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.ComponentModel;

	[TypeConverter(typeof(ExpandableObjectConverter))]
 	public abstract class baseMapArea
	{
		#region ** fields

		internal string hrefText = String.Empty;
		internal string tooltipText = String.Empty;
		internal string attributeText = String.Empty;
		internal string areaName = String.Empty;
		internal ChartAreaKind shapeKind = ChartAreaKind.Rect;

		/// <summary>
		/// Holds values such as #TEXT, which the chart map area sets before rendering;
		/// ReplaceKeywords substitutes them into HRef, Tooltip and Attributes.
		/// </summary>
		internal KeywordMap keywordStore = new KeywordMap();

		internal KeywordMap Keywords
		{
			get{return keywordStore;}
		}

		#endregion

		#region ** constructors

		public baseMapArea()
		{
		}

		internal baseMapArea(string name)
		{
			this.areaName = name;
		}

		#endregion

		#region ** object model

		[RefreshProperties(RefreshProperties.All), DefaultValue(""), 
		 DefaultMapArea()]
		public string HRef
		{
			get{return hrefText;}
			set{hrefText = value;}
		}

		[RefreshProperties(RefreshProperties.All), DefaultValue(""),
		 DefaultMapArea()]
		public string Tooltip
		{
			get{return tooltipText;}
			set{tooltipText = value;}
		}

		[RefreshProperties(RefreshProperties.All), DefaultValue(""),
		 DefaultMapArea()]
		public string Attributes
		{
			get{return attributeText;}
			set{attributeText = value;}
		}

		// so we don't get duplicates in the rendering, although we do probably
		// get them in the serialization.
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DefaultMapArea()]
		public virtual bool IsEmpty
		{
			// Name and coordinates are ignored; only the three text properties decide emptiness.
			get{return this.HRef.Length == 0 && this.Tooltip.Length == 0 && this.Attributes.Length == 0;}
		}

 		public override string ToString()
		{
			return areaName;
		}

		#endregion

		#region ** internals


		internal virtual int[] _Coords
		{
			get{return null;}
		}

		string Shape
		{
			get
			{
				switch(shapeKind)
				{
					case ChartAreaKind.Circle:
						return "circle";
					case ChartAreaKind.Poly:
						return "poly";
					case ChartAreaKind.Rect:
					default:
						return "rect";
				}
			}
		}

		/// <summary>
		/// Null coordinates give the empty string, which makes getHtmlArea return nothing.
		/// {0,0,100,50} gives the quoted text "0,0,100,50".
		/// </summary>
		string Coords
		{
			get
			{
				string s = String.Empty;
				int[] coords = _Coords;
				if (coords != null)
				{
					for (int i = 0; i < coords.Length; i++)
					{
						if (i != 0)
						{
							s += ",";
						}                    
						s += coords[i].ToString();
					}
					return "\"" + s + "\"";
				}
				return s;
			}
		}

		string _HRef
		{
			get
			{
				if(!AreaMath.IsEmpty(HRef))
				{
					string h = Keywords.ReplaceKeywords(this.HRef);
					// Link text containing javascript: is written without HTML encoding; all other
					// links are encoded.
					if(h.IndexOf("javascript:") < 0) h = HttpUtility.HtmlEncode(h);
					return " HREF=\"" + h + "\"";
				}
				return String.Empty;
			}
		}

		string _Tooltip
		{
			get
			{
				if(!AreaMath.IsEmpty(Tooltip))
				{
					string h = Keywords.ReplaceKeywords(this.Tooltip);
					h = HttpUtility.HtmlEncode(h);
					return " TITLE=\"" + h + "\"";
				}
				return String.Empty;
			}
		}

		string _Attributes
		{
			get
			{
				if(!AreaMath.IsEmpty(Attributes))
				{
					// Attributes are inserted as raw markup after keyword replacement, with no
					// encoding.
					return " " + Keywords.ReplaceKeywords(this.Attributes);
				}
				return String.Empty;
			}
		}

		protected string getHtmlArea()
		{
			string coords = Coords;

			if(!AreaMath.IsEmpty(coords))
			{
				// For a rect area with coordinates 0,0,100,50 and link x, this yields <AREA
				// SHAPE=rect COORDS="0,0,100,50" HREF="x">.
				string sformat = "<AREA SHAPE={0} COORDS={1}{2}{3}{4}>";
				return String.Format(sformat, Shape, coords, _HRef, _Tooltip, _Attributes);
			}
			return String.Empty;
		}

		#endregion
	}
}
