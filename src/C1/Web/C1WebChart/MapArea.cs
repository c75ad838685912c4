/*
 * Builds the HTML image-map areas and client-side script for a chart drawn by a C1Chart control.
 * ChartRect picks a bounding rectangle by area name. For the plot area it also emits JavaScript
 * functions that turn image pixel positions into data coordinates, using a linear, polar or radar
 * mapping. getDataHtmlAreas first counts the areas each chart group needs and sizes an array, then
 * fills it with frame strips, point rectangles, pie slices, 3D polygons and filled polygons; the
 * legend and scroll bar lists are built in a similar way. Every producer sets the shared
 * shapeKind, cachedRect, coordValues and Keywords immediately before each getHtmlArea call, so
 * these values are read per call and must be set in that order.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Globalization;
using System.Collections.Specialized;

namespace C1.Web.C1WebChart
{
    /// <summary>
    /// The MapArea class.
    /// </summary>
	public partial class MapArea : C1.Web.C1WebChartBase.baseChartMapArea
	{
		/// <summary>
		/// One entry per series index, each a list of DataPoint[] polygons whose XValue/YValue
		/// pairs AddFilledRadarAreas uses directly as image coordinates; a null array or a null
		/// entry yields no areas for that series.
		/// </summary>
		ArrayList[] filledPolygons = null;
		
        /// <summary>
        /// A plain pair of doubles; GetCoordTransform uses it for axis corners in data units, and
        /// the filled polygon lists use it for image points.
        /// </summary>
        internal struct DataPoint
        {
			public double XValue;
			public double YValue;
			
			public DataPoint(double xd, double yd)
			{
				XValue = xd;
				YValue = yd;
			}
		}
		
		/// <summary>
		/// Maps an image pixel to a data value as data = pixel * Scale + Offset, separately for X
		/// and Y.
		/// </summary>
		struct CoordTransform
		{
			public double ScaleX;
			public double ScaleY;
			public double OffsetY;
			public double OffsetX;
			
			public CoordTransform(double xd, double yd, double wd, double hd)
			{
				ScaleX = xd;
				ScaleY = yd;
				OffsetX = wd;
				OffsetY = hd;
			}
			
			/// <summary>
			/// An all-zero transform makes the generated script return 0 for any pixel;
			/// GetCoordTransform returns it unchanged when the mapping can't be built.
			/// </summary>
			public static CoordTransform Zero
			{
				get
				{
					return new CoordTransform(0, 0, 0, 0);
				}
			}
		}

		/// <summary>
		///  Creates a new map area.
		/// </summary>
		public MapArea()
		{
		}

        /// <summary>
        /// Passes the area name to the base class, which keeps it as the key that ChartRect and
        /// GetHtmlAreas switch on.
        /// </summary>
        internal MapArea(string name): base(name)
        {
        }
 
        /// <summary>
        /// Gets or sets the shape of the map area.
        /// </summary>
        [
        DefaultValue(AreaShapeEnum.Rectangle),
        ]
        public AreaShapeEnum Shape
        {
            // The cast keeps the underlying numeric value, so AreaShapeEnum and ChartAreaKind
            // members must share their numbers for the round trip to hold.
            get { return (AreaShapeEnum)ShapeKind; }
            set { ShapeKind = (C1.Web.C1WebChartBase.ChartAreaKind)value; }
        }
        
		/// <summary>
		/// Copies a chart label's text and attach-point data into the keyword table, so the next
		/// generated area can refer to them.
		/// </summary>
		private void SetLabelKeywords(C1.Win.C1Chart.Label label)
		{
			Keywords["#TEXT"] = label.Text;
			Keywords["#XVAL"] = label.AttachMethodData.X;
			Keywords["#YVAL"] = label.AttachMethodData.Y;
			Keywords["#ISERIES"] = label.AttachMethodData.SeriesIndex;
			Keywords["#IPOINT"] = label.AttachMethodData.PointIndex;
		}

        /// <summary>
        /// Only Group0's chart type decides this, so a Polar or Radar Group1 on its own does not
        /// make the chart circular; a null chart counts as not circular.
        /// </summary>
        bool IsCircular
        {
            get
            {
                C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
                if (chart != null)
                {
                    C1.Win.C1Chart.Chart2DTypeEnum type = chart.ChartGroups.Group0.ChartType;
                    return type.Equals(C1.Win.C1Chart.Chart2DTypeEnum.Polar) || type.Equals(C1.Win.C1Chart.Chart2DTypeEnum.Radar);
                }
                return false;
            }
        }

        /// <summary>
        /// Derives a linear pixel-to-data mapping from three axis corners (origin, right end of X,
        /// top of Y) converted to pixels by the group. Example: X axis 0..100 with originX=50 and
        /// rightX=450 gives ScaleX=100/400=0.25 and OffsetX=100-0.25*450=-12.5, so pixel 250 maps
        /// to 50. Y axis 0..10 with originY=300 and topY=100 gives ScaleY=10/(100-300)=-0.05 and
        /// OffsetY=10+5=15, so pixel 200 maps to 5.
        /// </summary>
        private CoordTransform GetCoordTransform(C1.Win.C1Chart.Axis axisX, C1.Win.C1Chart.Axis axisY, C1.Win.C1Chart.ChartGroup group)
        {
            CoordTransform transform = CoordTransform.Zero;
            DataPoint right = new DataPoint(axisX.Max, axisY.Min);
            DataPoint origin = new DataPoint(axisX.Min, axisY.Min);
            DataPoint top = new DataPoint(axisX.Min, axisY.Max);
            // A zero-width or zero-height axis range would give a zero numerator and no usable
            // scale, so the Zero transform is kept instead.
            if (right.XValue != origin.XValue && right.YValue != top.YValue)
            {
                int rightX = 0;
                int rightY = 0;
                int originX = 0;
                int originY = 0;
                int topX = 0;
                int topY = 0;
                // All three conversions must succeed; if any one fails, the transform stays Zero
                // rather than mixing valid and invalid corners.
                if (group.DataCoordToCoord(right.XValue, right.YValue, ref rightX, ref rightY) &&
                    group.DataCoordToCoord(origin.XValue, origin.YValue, ref originX, ref originY) &&
                    group.DataCoordToCoord(top.XValue, top.YValue, ref topX, ref topY))
                {
                    // Data span over pixel span; if the two X pixels coincide, the division by
                    // zero yields an infinite or NaN scale.
                    transform.ScaleX = (right.XValue - origin.XValue) / (rightX - originX);
                    transform.OffsetX = right.XValue - transform.ScaleX * rightX;
                    // Pixel Y grows downward while data Y grows upward, so this scale is normally
                    // negative.
                    transform.ScaleY = (top.YValue - origin.YValue) / (topY - originY);
                    transform.OffsetY = top.YValue - transform.ScaleY * topY;
                }
            }
            return transform;
        }

		/// <summary>
		/// Adds one JavaScript function to pendingScript, named with the owner control's ID, an
		/// underscore and the given signature. Repeated calls add more functions, until
		/// GetPlotAreaRect resets the text to null.
		/// </summary>
		internal void AppendScript(string signature, string body)
		{
			if (pendingScript == null)
				pendingScript = "";
            // Example: control ID "Chart1" and signature "Group0_CoordToDataCoord(x,y)" produce
            // "function Chart1_Group0_CoordToDataCoord(x,y)" followed by the body in braces.
            pendingScript = pendingScript + "function " + ((System.Web.UI.Control)OwnerChart).ID + "_" + signature + "\n{\n" + body + "}\n";
		}

		/// <summary>
		/// Writes the pixel-to-data function for a polar group. The script takes the offset from
		/// the plot center, normalizes it to a unit direction, and finds the angle with atan2. It
		/// subtracts the start angle, wraps the result into [0, 2π) and converts it to degrees if
		/// the group uses them. The pixel distance is then turned into an axis value.
		/// </summary>
		private void AppendPolarScript(C1.Win.C1Chart.Axis axisX, C1.Win.C1Chart.Axis axisY, C1.Win.C1Chart.ChartGroup group)
		{
			Rectangle rect = Rectangle.Empty;
			string script = String.Empty;
			// Braces needed in the JavaScript are written as '#' and '$' so string.Format treats
			// only {0}..{6} as placeholders; they are swapped back after formatting.
			string template = "  // Converts coordinates relative to the image to data coordinates\n" +
				"  // of the group name specified in the function name\n" +
				"  var dp=new Object();\n" +
				"  var cosx = x-{0};\n" +
				"  var sinx = y-{1};\n" +
				"  var rad = Math.sqrt(cosx*cosx+sinx*sinx);\n" +
				"  if(rad != 0) #\n" +
				"    cosx /= rad;\n" +
				"    sinx /= {2}rad;\n" +
				"  $ else #\n" +
				"    cosx = 0;\n" +
				"    sinx = 0;\n" +
				"  $\n" +
				"  var theta = Math.atan2(sinx,cosx);\n" +
				"  var pi2 = 2.0*Math.PI;\n" +
				"  theta -= {3};\n" +
				"  theta %= pi2;\n" +
				"  if(theta < 0) theta += pi2;\n" +
				"{4}" +
				"  rad /= {5};\n" +
				"  rad = {6};\n" +
				"  dp.x = theta;\n" +
				"  dp.y = rad;\n" +
				"  return dp;\n";
			string sign = string.Empty;
			string degrees = string.Empty;
			string radius = string.Empty;
			double start = 0;
			double scale = 0;
			rect = axisX.GetAxisRect();
			rect.X += rect.Width / 2;
			rect.Y += rect.Height / 2;
			// With a normal X axis the Y offset is divided by -rad, flipping the downward pixel
			// axis so angles run counterclockwise; a reversed axis leaves it unflipped.
			if (!axisX.Reversed)
				sign = "-";
			// Substituted as {3}, so the script measures theta from the group's start angle.
			start = group.Polar.GetStartRadians();
			// Left empty for radians, so placeholder {4} then adds no line to the script.
			if (group.Polar.Degrees)
				degrees = "  theta *= 360.0/pi2;\n";
			// Pixels per data unit along the radius, taking half the axis rectangle width as the
			// full Y range. Example: width 400 and Y axis 0..10 give 400/(2*10)=20, so a point 100
			// px from the center becomes 5 units.
			scale = rect.Width / (2 * (axisY.Max - axisY.Min));
			// The radius expression becomes "Max-rad" for a reversed Y axis (the outer rim is Min)
			// or "Min+rad" otherwise; InvariantCulture keeps '.' as the decimal mark in the
			// JavaScript.
			if (axisY.Reversed)
				radius = axisY.Max.ToString(CultureInfo.InvariantCulture) + "-rad";
			else
				radius = axisY.Min.ToString(CultureInfo.InvariantCulture) + "+rad";
			// InvariantCulture formatting keeps numbers valid in JavaScript whatever the server
			// culture.
			script = string.Format(CultureInfo.InvariantCulture, template, rect.X, rect.Y, sign, start, degrees, scale, radius);
			// Runs after Format, so it also changes any '#' or '$' in the substituted values;
			// those values are only numbers and signs here.
			script = script.Replace('#', '{');
			script = script.Replace('$', '}');
			AppendScript(group.Name + "_CoordToDataCoord(x,y)", script);
		}

		/// <summary>
		/// Emits one conversion function for each of Group0 and Group1 that has at least one
		/// series. Both share the X axis; Group0 uses AxisY and Group1 uses AxisY2.
		/// </summary>
		private void AppendCircularScripts()
		{
			C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
			C1.Win.C1Chart.ChartGroup group = chart.ChartGroups.Group0;
			C1.Win.C1Chart.Area area = null;
			C1.Win.C1Chart.Axis axisX = null;
			C1.Win.C1Chart.Axis axisY = null;
			if (group.ChartData.SeriesList.Count > 0)
			{
				area = chart.ChartArea;
				axisX = area.AxisX;
				axisY = area.AxisY;
                // Radar groups need the spoke snapping in AppendRadarScript; every other circular
                // type is treated as polar.
                if (group.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.Radar)
                    AppendRadarScript(axisX, axisY, group);
                else
					AppendPolarScript(axisX, axisY, group);
			}
			// Group1 may run even if Group0 had no series, so the area and X axis are fetched here
			// when Group0 left them null.
			group = chart.ChartGroups.Group1;
			if (group.ChartData.SeriesList.Count > 0)
			{
				if (area == null)
					area = chart.ChartArea;
				if (axisX == null)
					axisX = area.AxisX;
				// The secondary group always reads its radius from AxisY2, even if Group0 was
				// skipped.
				axisY = area.AxisY2;
                if (group.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.Radar)
                    AppendRadarScript(axisX, axisY, group);
                else
					AppendPolarScript(axisX, axisY, group);
			}
		}

		/// <summary>
		/// Writes the pixel-to-data function for a radar group. The angle is found as in the polar
		/// script, but the client then snaps it to the nearest spoke and returns that spoke's X
		/// value. The list of spoke values is computed here and embedded as a JavaScript array
		/// literal.
		/// </summary>
		private void AppendRadarScript(C1.Win.C1Chart.Axis axisX, C1.Win.C1Chart.Axis axisY, C1.Win.C1Chart.ChartGroup group)
		{
			Rectangle rect = Rectangle.Empty;
			string script = string.Empty;
			string template = "  // Converts coordinates relative to the image to data coordinates\n" +
				"  // of the group name specified in the function name\n" +
				"  var dp=new Object();\n" +
				"  var cosx = x - {0};\n" +
				"  var sinx = y - {1};\n" +
				"  var rad = Math.sqrt(cosx*cosx+sinx*sinx);\n" +
				"  if(rad != 0) #\n" +
				"    cosx /= {2}rad;\n" +
				"    sinx /= -rad;\n" +
				"  $ else #\n" +
				"    cosx = 0;\n" +
				"    sinx = 0;\n" +
				"  $\n" +
				"  var pi2 = 2.0*Math.PI;\n" +
				"  var theta = Math.atan2(sinx,cosx);\n" +
				"  theta -= {3};\n" +
				"  theta %= pi2;\n" +
				"  if(theta < 0) theta += pi2;\n" +
				"  var xv = new Array({4});\n" +
				"  var xval = pi2/xv.length;\n" +
				"  x = Math.floor(theta/xval);\n" +
				"  if(x < xv.length-1) #\n" +
				"    if(Math.abs(theta-x*xval) > Math.abs((x+1)*xval-theta)) x++;\n" +
				"  $ else #\n" +
				"    if(Math.abs(theta-x*xval) > Math.abs(pi2-theta)) x=0;\n" +
				"  $\n" +
				"  rad /= {5};\n" +
				"  rad = {6};\n" +
				"  dp.x = xv[x];\n" +
				"  dp.y = rad;\n" +
				"  return dp;\n";
			string sign = string.Empty;
			string values = string.Empty;
			string radius = string.Empty;
			double start = 0;
			double scale = 0;
			rect = axisX.GetAxisRect();
			rect.X += rect.Width / 2;
			rect.Y += rect.Height / 2;
			if (axisX.Reversed)
				sign = "-";
			// The start angle is shifted by π/2, the same shift used for firstAngle, so spoke 0 is
			// measured from the top of the chart.
			start = group.Radar.GetStartRadians() + Math.PI / 2;
			// Number of spokes: for example Max 360 and UnitMajor 60 give 6. The client divides 2π
			// by this count, so the spacing is 2π/6≈1.047.
			int count = (int)Math.Round(axisX.Max / axisX.UnitMajor);
			double pointX = 0;
			double pointY = 0;
			// The middle of the Y range is used as the distance along each spoke when sampling its
			// data X value.
			double midRadius = (axisY.Max + axisY.Min) / 2;
			double step = axisX.UnitMajor;
			double toRadians = 1;
			if (group.Radar.Degrees)
				toRadians = (Math.PI * 2) / 360d;
			double direction = 1;
			if (axisX.Reversed)
				direction = -1;
			// The first spoke angle converted to radians; each later spoke adds UnitMajor, also
			// converted.
			double firstAngle = group.Radar.Start * toRadians + Math.PI / 2;
			int index;
			// The client snaps theta to the nearest spoke. With 6 spokes and theta 1.0,
			// floor(1.0/1.047)=0, and |1.0-0|=1.0 exceeds |1.047-1.0|=0.047, so x becomes 1. A
			// theta beyond the last spoke and nearer 2π wraps to spoke 0.
			for (index = 0; index < count; index++)
			{
				double angle = firstAngle + index * step * toRadians;
				pointX = rect.X + direction * midRadius * Math.Cos(angle);
				pointY = rect.Y - midRadius * Math.Sin(angle);
				// Truncates the sampled point to whole pixels and asks the group for its data
				// coordinates; only the resulting X value is kept for the list.
				group.CoordToDataCoord((int)pointX, (int)pointY, ref pointX, ref pointY);
				if (index != 0)
					values = values + ",";
				values = values + pointX.ToString(CultureInfo.InvariantCulture);
			}
			// The same radius scaling and direction rules as the polar script.
			scale = rect.Width / (2 * (axisY.Max - axisY.Min));
			if (axisY.Reversed)
				radius = axisY.Max.ToString(CultureInfo.InvariantCulture) + "-rad";
			else
				radius = axisY.Min.ToString(CultureInfo.InvariantCulture) + "+rad";
			script = string.Format(CultureInfo.InvariantCulture, template, rect.X, rect.Y, sign, start, values, scale, radius);
			script = script.Replace('#', '{');
			script = script.Replace('$', '}');
			AppendScript(group.Name + "_CoordToDataCoord(x,y)", script);
		}

		/// <summary>
		/// Emits a linear pixel-to-data function, x*ScaleX+OffsetX and y*ScaleY+OffsetY, for Group0
		/// (AxisX, AxisY) and Group1 (AxisX, AxisY2). Pie groups and groups with no series get no
		/// function.
		/// </summary>
		private void AppendLinearScripts()
		{
			C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
			C1.Win.C1Chart.ChartGroup group = chart.ChartGroups.Group0;
			C1.Win.C1Chart.Area area = null;
			C1.Win.C1Chart.Axis axisX = null;
			C1.Win.C1Chart.Axis axisY = null;
			CoordTransform transform = CoordTransform.Zero;
			string script = string.Empty;
			string template = "  // Converts coordinates relative to the image to data coordinates\n" +
				"  // of the group name specified in the function name\n" +
				"  var dp=new Object();\n" +
				"  dp.x=x*{0}+{1};\n" +
				"  dp.y=y*{2}+{3};\n" +
				"  return dp;\n";
			// Pie groups have no axis mapping, so they are skipped along with empty groups.
			if (group.ChartData.SeriesList.Count > 0 && group.ChartType != C1.Win.C1Chart.Chart2DTypeEnum.Pie)
			{
				area = chart.ChartArea;
				axisX = area.AxisX;
				axisY = area.AxisY;
				transform = GetCoordTransform(axisX, axisY, group);
				script = string.Format(CultureInfo.InvariantCulture, template, transform.ScaleX, transform.OffsetX, transform.ScaleY, transform.OffsetY);
				AppendScript(group.Name + "_CoordToDataCoord(x,y)", script);
			}
			// Group1 may run even if Group0 was skipped, so the area and X axis are fetched here
			// when still null.
			group = chart.ChartGroups.Group1;
			if (group.ChartData.SeriesList.Count > 0 && group.ChartType != C1.Win.C1Chart.Chart2DTypeEnum.Pie)
			{
				if (area == null)
					area = chart.ChartArea;
				if (axisX == null)
					axisX = area.AxisX;
				axisY = area.AxisY2;
				transform = GetCoordTransform(axisX, axisY, group);
				script = string.Format(CultureInfo.InvariantCulture, template, transform.ScaleX, transform.OffsetX, transform.ScaleY, transform.OffsetY);
				AppendScript(group.Name + "_CoordToDataCoord(x, y)", script);
			}
		}

        /// <summary>
        /// Bounds of the plot area, or Rectangle.Empty when there is no chart or the plot area is
        /// hidden. As a side effect it clears #TEXT, sets shapeKind, and rebuilds pendingScript
        /// with the conversion functions.
        /// </summary>
        private Rectangle GetPlotAreaRect()
        {
            C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
            if (chart != null)
            {
                C1.Win.C1Chart.PlotArea plotArea = chart.ChartArea.PlotArea;
                // Cleared so the plot area does not carry over text left by an earlier area.
                Keywords["#TEXT"] = "";
                if (plotArea != null && plotArea.Visible)
                {
                    Rectangle rect = new Rectangle(plotArea.Location, plotArea.Size);
                    // Starting from null drops functions left by an earlier call, so each call
                    // emits only the current set.
                    pendingScript = null;
                    // Circular charts use a circle shaped by the X axis rectangle instead of the
                    // plot rectangle.
                    if (IsCircular)
                    {
                        shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseCircle;
                        rect = chart.ChartArea.AxisX.GetAxisRect();
                        AppendCircularScripts();
                    }
                    else
                    {
                        shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRectangle;
                        AppendLinearScripts();
                    }
                    return rect;
                }
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// Bounds and #TEXT for the AxisX, AxisY or AxisY2 area. Any other name, or a missing
        /// chart, gives Rectangle.Empty.
        /// </summary>
        private Rectangle GetAxisAreaRect()
        {
            C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
            if (chart != null)
            {
                Rectangle rect = Rectangle.Empty;
                switch (areaName)
                {
                    case "AxisX":
                        // On polar and radar charts the X axis runs around the plot, so its area
                        // is a circle covering the plot area.
                        if (IsCircular)
                        {
                            shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseCircle;
                            C1.Win.C1Chart.PlotArea plotArea = chart.ChartArea.PlotArea;
                            rect = new Rectangle(plotArea.Location, plotArea.Size);
                        }
                        else
                        {
                            shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRectangle;
                            rect = chart.ChartArea.AxisX.GetAxisRect();
                        }
                        Keywords["#TEXT"] = chart.ChartArea.AxisX.Text;
                        break;
                    // Y axes on circular charts keep an empty rectangle, but their #TEXT is still
                    // set.
                    case "AxisY":
                        if (!IsCircular)
                            rect = chart.ChartArea.AxisY.GetAxisRect();
                        Keywords["#TEXT"] = chart.ChartArea.AxisY.Text;
                        break;
                    case "AxisY2":
                        if (!IsCircular)
                            rect = chart.ChartArea.AxisY2.GetAxisRect();
                        Keywords["#TEXT"] = chart.ChartArea.AxisY2.Text;
                        break;
                }
                return rect;
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// Gets the rectangle that describes general bounds of the map area
        /// </summary>
        protected override Rectangle ChartRect
        {
            // Chooses the bounds by area name: the plot area and axes are computed, scroll bar
            // names reuse cachedRect, and all other names go to the base class.
            get
            {
                switch (areaName)
                {
                    case "PlotArea":
                        return GetPlotAreaRect();
                    case "AxisX":
                    case "AxisY":
                    case "AxisY2":
                        return GetAxisAreaRect();
                    // cachedRect is set by GetAxisScrollBarAreas just before each getHtmlArea
                    // call, so these names return that button or track rectangle.
                    case "AxisScrollBar.Buttons":
                    case "AxisScrollBar.Track":
                        return cachedRect;
                }
                return base.ChartRect;
            }
        }

        /// <summary>
        /// True only when the plot has depth and is turned by rotation or elevation; a chart with
        /// depth but no rotation and no elevation counts as not rotated.
        /// </summary>
        private bool Is3DRotated(C1.Win.C1Chart.C1Chart chart)
        {
            C1.Win.C1Chart.View3D view = chart.ChartArea.PlotArea.View3D;
            return view.Depth != 0 && (view.Rotation != 0 || view.Elevation != 0);
        }

		/// <summary>
		/// Get all of the HTML AREA tags including the art, titles, etc. for the 
		/// complete Composite chart
		/// </summary>
		/// <returns>Each string value of the array contains all of the HTML AREA tags
		/// for each map region(array item)</returns>
		protected override string[] getDataHtmlAreas()
		{
			// Returns null when no chart is attached. Otherwise the array holds frame strips
			// first, then each visible group's areas in group order. A slot whose html turns out
			// empty holds an empty string or null.
			string[] areas = null;
			string[] frameAreas = null;
			int i;
			C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
            if (chart != null)
            {
                int count = 0;
                int index = 0;
                bool hasFrame = false;
                // Counting pass: the array is sized from these counts, so each slot an Add method
                // advances into must have been counted here.
                for (i = 0; i < chart.ChartGroups.Count; i++)
                {
                    count += CountGroupAreas(chart.ChartGroups[i]);
                    if (NeedsFrameAreas(chart.ChartGroups[i]))
                        hasFrame = true;
                }
                // Any visible Area group adds the four frame strips around the plot area once,
                // whatever the number of Area groups.
                if (hasFrame)
                {
                    frameAreas = GetFrameAreas();
                    count += frameAreas.Length;
                }
                // Array.CreateInstance fills the slots with null; the Add methods overwrite only
                // the slots they reach.
                areas = (string[])Array.CreateInstance(typeof(string), count);
                if (hasFrame)
                {
                    for (i = 0; i < frameAreas.Length; i++)
                    {
                        areas[i] = frameAreas[i];
                        index++;
                    }
                }
                // Fill pass: each Add method takes the next free index and returns the index after
                // its last slot.
                for (i = 0; i < chart.ChartGroups.Count; i++)
                {
                    C1.Win.C1Chart.ChartGroup group = chart.ChartGroups[i];
                    if (group.Visible)
                    {
                        // Pie and Bar groups add their flat areas and then their 3D polygons.
                        // Filled radars use polygons and other radars use point rectangles.
                        switch (group.ChartType)
                        {
                            case C1.Win.C1Chart.Chart2DTypeEnum.Radar:
                                if (group.Radar.Filled)
                                    index = AddFilledRadarAreas(areas, index, group);
                                else
                                    index = AddRectangleAreas(areas, index, group);
                                break;
                            case C1.Win.C1Chart.Chart2DTypeEnum.Pie:
                                index = AddPieAreas(areas, index, group);
                                index = Add3DAreas(areas, index, group);
                                break;
                            case C1.Win.C1Chart.Chart2DTypeEnum.Area:
                                index = AddAreaChartAreas(areas, index, group);
                                break;
                            case C1.Win.C1Chart.Chart2DTypeEnum.Bar:
                                index = AddRectangleAreas(areas, index, group);
                                index = Add3DAreas(areas, index, group);
                                break;
                            // XY plots switch to 3D polygons only when drawn in 3D and actually
                            // rotated; otherwise flat point rectangles are used.
                            case C1.Win.C1Chart.Chart2DTypeEnum.XYPlot:
                                if (group.Use3D && Is3DRotated(chart))
                                    index = Add3DAreas(areas, index, group);
                                else
                                    index = AddRectangleAreas(areas, index, group);
                                break;
                            default:
                                index = AddRectangleAreas(areas, index, group);
                                break;
                        }
                    }
                }
            }
			return areas;
		}

		/// <summary>
		/// Get all of the HTML AREA tags including the Legend Items for the 
		/// Chart
		/// </summary>
		/// <returns>Each string value of the array contains all of the HTML AREA tags
		/// for each legend item </returns>
		protected override string[] getLegendItemHtmlAreas()
        {
			// Returns null when there is no chart or the legend is hidden. Otherwise there is one
			// slot per series not set to Exclude, across all groups, in group then series order.
			string[] areas = null;
			C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
			// Legend entries count every series except Exclude, a wider rule than IsPlotted, which
			// also drops other display modes.
			if (chart != null && chart.Legend.Visible)
			{
				int count = 0;
				int index = 0;
				int groupIndex = 0;
				int seriesIndex = 0;
				C1.Win.C1Chart.ChartDataSeriesCollection seriesList = null;
				// Counting pass; the second loop must use the same filter so index never passes
				// count.
				for (groupIndex = 0; groupIndex < chart.ChartGroups.Count; groupIndex++)
				{
					seriesList = chart.ChartGroups[groupIndex].ChartData.SeriesList;
					for (seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
						if (seriesList[seriesIndex].Display != C1.Win.C1Chart.SeriesDisplayEnum.Exclude)
							count++;
				}
				areas = (string[])Array.CreateInstance(typeof(string), count);
				for (groupIndex = 0; groupIndex < chart.ChartGroups.Count; groupIndex++)
				{
					seriesList = chart.ChartGroups[groupIndex].ChartData.SeriesList;
					for (seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
					{
						if (seriesList[seriesIndex].Display != C1.Win.C1Chart.SeriesDisplayEnum.Exclude)
						{
							areas[index] = string.Empty;
							Keywords["#TEXT"] = seriesList[seriesIndex].Label;
							Keywords["#ISERIES"] = seriesIndex;
							// cachedRect holds the legend entry's rectangle for the getHtmlArea
							// call below; #ISERIES is the index within the group, not across the
							// chart.
							cachedRect = chart.Legend.RectFromSeries(groupIndex, seriesIndex);
							string html = getHtmlArea();
							if (!C1.Web.C1WebChartBase.AreaMath.IsEmpty(html))
								areas[index] = html;
							index++;
						}
					}
				}
			}
			return areas;
		}

		/// <summary>
		/// Only Show and ExcludeHoles series count as plotted; every other display mode gets no
		/// data areas.
		/// </summary>
		private bool IsPlotted(C1.Win.C1Chart.ChartDataSeries series)
		{
            return series.Display == C1.Win.C1Chart.SeriesDisplayEnum.Show ||
                series.Display == C1.Win.C1Chart.SeriesDisplayEnum.ExcludeHoles;
		}

		/// <summary>
		/// Number of slots this group will take in the array built by getDataHtmlAreas. It is 0 for
		/// a hidden group. Bar, Pie and Area groups add the 3D polygon count from the plot cache.
		/// Filled radars and Area charts add the polygon count for each plotted series, and other
		/// types add one per point.
		/// </summary>
		private int CountGroupAreas(C1.Win.C1Chart.ChartGroup group)
		{
			if (!group.Visible)
				return 0;
			C1.Win.C1Chart.ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;
            int count = 0;
            if (group.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.Bar ||
                group.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.Pie ||
                group.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.Area)
            {
                // The plot cache is a non-public property reached by reflection. If the property,
                // its value or the count method is missing, the 3D part adds 0.
                PropertyInfo cacheProperty = group.GetType().GetProperty("_plotCache", BindingFlags.NonPublic | BindingFlags.Instance);
                if (cacheProperty != null)
                {
                    object cache = cacheProperty.GetValue(group, null);
                    if (cache != null)
                    {
                        MethodInfo countMethod = cache.GetType().GetMethod("get3DPolyCount");
                        if (countMethod != null)
                            count += (int)countMethod.Invoke(cache, null);
                    }
                }
            }
            // Polar falls through to default, which counts one area per point of each plotted
            // series.
            switch (group.ChartType) {
                case C1.Win.C1Chart.Chart2DTypeEnum.Radar:
                    for (int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
                    {
						if (IsPlotted(seriesList[seriesIndex]))
						{
							// Filled radars are counted by polygons from ComputeFilledPolygons;
							// unfilled ones are counted by points.
							if (group.Radar.Filled)
								count += ComputeFilledPolygons(group, seriesIndex);
							else
								count += seriesList[seriesIndex].Length;
						}
					}
					break;
                case C1.Win.C1Chart.Chart2DTypeEnum.Area:
                    for (int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
                    {
						if (IsPlotted(seriesList[seriesIndex]))
							count += ComputeFilledPolygons(group, seriesIndex);
					}
					break;
                case C1.Win.C1Chart.Chart2DTypeEnum.Polar:
                default:
                    for (int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
                    {
						if (IsPlotted(seriesList[seriesIndex]))
							count += seriesList[seriesIndex].Length;
					}
					break;
			}
			return count;
		}

		/// <summary>
		/// Puts the point index and that point's X, Y, Y1, Y2 and Y3 values in the keyword table;
		/// pointIndex must be within each of those arrays.
		/// </summary>
		private void SetPointKeywords(C1.Win.C1Chart.ChartDataSeries series, int pointIndex)
		{
			Keywords["#IPOINT"] = pointIndex;
			Keywords["#XVAL"] = series.X[pointIndex];
			Keywords["#YVAL"] = series.Y[pointIndex];
			Keywords["#Y1VAL"] = series.Y1[pointIndex];
			Keywords["#Y2VAL"] = series.Y2[pointIndex];
			Keywords["#Y3VAL"] = series.Y3[pointIndex];
		}

		/// <summary>
		/// Blanks the point keywords so areas not tied to a single point don't show values left
		/// from the previous point.
		/// </summary>
		private void ClearPointKeywords()
		{
			Keywords["#IPOINT"] = string.Empty;
			Keywords["#XVAL"] = string.Empty;
			Keywords["#YVAL"] = string.Empty;
			Keywords["#Y1VAL"] = string.Empty;
			Keywords["#Y2VAL"] = string.Empty;
			Keywords["#Y3VAL"] = string.Empty;
		}

		/// <summary>
		/// One slot per point of each plotted series, walking series from last to first. Each slot
		/// is first set to empty. A point whose rectangle is empty keeps that empty slot but still
		/// uses up its index, matching the per-point count.
		/// </summary>
		private int AddRectangleAreas(string[] areas, int index, C1.Win.C1Chart.ChartGroup group)
		{
			C1.Win.C1Chart.ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;
			// Series are walked in reverse, so the last series' areas come first in the array.
			for (int seriesIndex = seriesList.Count - 1; seriesIndex >= 0; seriesIndex--)
			{
				if (IsPlotted(seriesList[seriesIndex]))
				{
					Keywords["#TEXT"] = seriesList[seriesIndex].Label;
					Keywords["#ISERIES"] = seriesIndex;
					for (int pointIndex = 0; pointIndex < seriesList[seriesIndex].Length; pointIndex++)
					{
						// Ensures the slot is an empty string rather than null when the point has
						// no rectangle or the html is empty.
						areas[index] = string.Empty;
						Rectangle rect = group.DataIndexToRect(seriesIndex, pointIndex);
						if (!rect.IsEmpty)
						{
							cachedRect = rect;
							shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRectangle;
							SetPointKeywords(seriesList[seriesIndex], pointIndex);
							string html = getHtmlArea();
							if (!C1.Web.C1WebChartBase.AreaMath.IsEmpty(html))
                                areas[index] = html;
						}
						// Advances for every point, drawn or not, so the slots stay in step with
						// CountGroupAreas.
						index++;
					}
				}
			}
			return index;
		}

		/// <summary>
		/// -1 means polygons of all series are added.
		/// </summary>
		private int Add3DAreas(string[] areas, int index, C1.Win.C1Chart.ChartGroup group)
		{
			return Add3DAreas(areas, index, group, -1);
		}

		/// <summary>
		/// Adds one region per 3D polygon in the group's plot cache, reached by reflection. It
		/// returns index unchanged when 3D is off or the cache, or any of its three methods, is
		/// missing. A non-null onlySeries keeps just that series' polygons.
		/// </summary>
		private int Add3DAreas(string[] areas, int index, C1.Win.C1Chart.ChartGroup group, int onlySeries)
		{
			if (!group.Use3D)
				return index;
			C1.Win.C1Chart.ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;
            // The same non-public cache property that CountGroupAreas reads, so the count and the
            // polygons come from one source.
            PropertyInfo cacheProperty = group.GetType().GetProperty("_plotCache", BindingFlags.NonPublic | BindingFlags.Instance);
			if (cacheProperty == null)
				return index;
			object cache = cacheProperty.GetValue(group, null);
			if (cache == null)
				return index;
			MethodInfo countMethod = cache.GetType().GetMethod("get3DPolyCount");
			MethodInfo dataIndexMethod = cache.GetType().GetMethod("get3DPolyDataIndex");
			MethodInfo polyMethod = cache.GetType().GetMethod("get3DPoly");
			if (countMethod == null || dataIndexMethod == null || polyMethod == null)
				return index;
			PointF[] poly;
			int polyCount = (int)countMethod.Invoke(cache, null);
			for (int polyIndex = 0; polyIndex < polyCount; polyIndex++)
			{
                // The returned Point carries the series index in X and the point index in Y.
                Point dataIndex = (Point)dataIndexMethod.Invoke(cache, new object[] { polyIndex });
                poly = (PointF[])polyMethod.Invoke(cache, new object[] { polyIndex });
				if (poly != null)
				{
					int seriesIndex = dataIndex.X;
					int pointIndex = dataIndex.Y;
					if (onlySeries == -1 || seriesIndex == onlySeries)
					{
						Keywords["#TEXT"] = seriesList[seriesIndex].Label;
						Keywords["#ISERIES"] = seriesIndex;
						// A point index of -1 marks a polygon with no single point, so the point
						// keywords from the previous polygon are left unchanged.
						if (pointIndex != -1)
							SetPointKeywords(seriesList[seriesIndex], pointIndex);
						shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRegion;
						// Polygon vertices are flattened to x0,y0,x1,y1,...; for example three
						// vertices give six numbers, each rounded to whole pixels.
						int[] coords = (int[])Array.CreateInstance(typeof(int), poly.Length * 2);
						for (int k = 0; k < poly.Length; k++)
						{
							coords[2 * k] = C1.Web.C1WebChartBase.AreaMath.Round(poly[k].X);
							coords[2 * k + 1] = C1.Web.C1WebChartBase.AreaMath.Round(poly[k].Y);
						}
						// No slot is cleared first, so when the html is empty the slot keeps its
						// earlier value, null after creation.
						coordValues = coords;
						string html = getHtmlArea();
						if (!C1.Web.C1WebChartBase.AreaMath.IsEmpty(html))
                            areas[index] = html;
						index++;
					}
				}
			}
			return index;
		}

		/// <summary>
		/// Only a visible Area group calls for the frame strips.
		/// </summary>
		private bool NeedsFrameAreas(C1.Win.C1Chart.ChartGroup group)
		{
			return group.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.Area && group.Visible;
		}

		/// <summary>
		/// Builds four rectangle areas that cover the chart area outside the plot area: top, left,
		/// right and bottom. It uses the collection's "ChartArea" map area, or a new one if there
		/// is none. One coordinate array is assigned once and then changed between calls, so each
		/// getHtmlArea call reads the values set just before it.
		/// </summary>
		private string[] GetFrameAreas()
		{
			MapAreaCollection mapAreas = (MapAreaCollection)OwnerChart.mapAreas;
			C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
			C1.Win.C1Chart.PlotArea plotArea = chart.ChartArea.PlotArea;
			// The "ChartArea" entry's settings apply to the frame strips when that entry exists.
			MapArea chartAreaMap = (MapArea)mapAreas.getByString("ChartArea");
			if (chartAreaMap == null)
				chartAreaMap = new MapArea();
			// customFlag is on only while the four strips are produced and is reset before
			// returning.
			chartAreaMap.customFlag = true;
			string[] areas = (string[])Array.CreateInstance(typeof(string), 4);
			int[] coords = (int[])Array.CreateInstance(typeof(int), 4);
			// Assigned before the array is filled; the field holds the same array, so later writes
			// to coords are seen by every getHtmlArea call below.
			chartAreaMap.coordValues = coords;
			coords[0] = chart.ChartArea.Location.X;
			coords[1] = chart.ChartArea.Location.Y;
			coords[2] = chart.ChartArea.Size.Width;
			coords[3] = plotArea.Location.Y;
			// Top strip, from the chart area's top down to the plot area's top.
			areas[0] = chartAreaMap.getHtmlArea();
			coords[0] = chart.ChartArea.Location.X;
			coords[1] = chart.ChartArea.Location.Y;
			coords[2] = plotArea.Location.X;
			coords[3] = chart.ChartArea.Size.Height;
			areas[1] = chartAreaMap.getHtmlArea();
			coords[0] = plotArea.Location.X + plotArea.Size.Width;
			coords[1] = chart.ChartArea.Location.Y;
			coords[2] = chart.ChartArea.Location.X + chart.ChartArea.Size.Width;
			coords[3] = chart.ChartArea.Location.Y + chart.ChartArea.Size.Height;
			areas[2] = chartAreaMap.getHtmlArea();
			coords[0] = chart.ChartArea.Location.X;
			coords[1] = plotArea.Location.Y + plotArea.Size.Height;
			coords[2] = chart.ChartArea.Location.X + chart.ChartArea.Size.Width;
			coords[3] = chart.ChartArea.Location.Y + chart.ChartArea.Size.Height;
			areas[3] = chartAreaMap.getHtmlArea();
			// Restored so the shared ChartArea map area behaves as usual in later calls.
			chartAreaMap.customFlag = false;
			return areas;
		}

		/// <summary>
		/// Limits a value to [axis.Min, axis.Max]; for example, with 0..10, 12 becomes 10 and -3
		/// becomes 0.
		/// </summary>
		private double ClampToAxis(double value, C1.Win.C1Chart.Axis axis)
		{
			if (value < axis.Min)
				return axis.Min;
			if (value > axis.Max)
				return axis.Max;
			return value;
		}

		/// <summary>
		/// Adds one region per stored polygon of each plotted series in filledPolygons, walking
		/// series from first to last.
		/// </summary>
		private int AddFilledRadarAreas(string[] areas, int index, C1.Win.C1Chart.ChartGroup group)
		{
			C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
			C1.Win.C1Chart.ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;
			// Filled polygons span many points, so the point keywords are blanked once and stay
			// blank for every polygon here.
			ClearPointKeywords();
			for (int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
			{
				if (IsPlotted(seriesList[seriesIndex]))
				{
					Keywords["#TEXT"] = seriesList[seriesIndex].Label;
					Keywords["#ISERIES"] = seriesIndex;
					// A series with no stored polygons adds nothing and leaves index unchanged.
					if (filledPolygons != null && filledPolygons[seriesIndex] != null)
                    {
                        foreach (DataPoint[] polygon in filledPolygons[seriesIndex])
						{
							areas[index] = string.Empty;
							// Any exception while building one polygon's area is swallowed; its
							// slot stays empty and index still advances.
							try
							{
								int pointCount = polygon.Length;
								int[] coords = (int[])Array.CreateInstance(typeof(int), pointCount * 2);
								for (int k = 0; k < pointCount; k++)
								{
									// The cast truncates toward zero; for example 12.9 becomes 12,
									// unlike the rounding used for 3D polygons.
									coords[k * 2] = (int)polygon[k].XValue;
									coords[k * 2 + 1] = (int)polygon[k].YValue;
								}
								shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRegion;
								coordValues = coords;
								string html = getHtmlArea();
								if (!C1.Web.C1WebChartBase.AreaMath.IsEmpty(html))
									areas[index] = html;
							}
							catch { }
							index++;
						}
					}
				}
			}
			return index;
		}

		/// <summary>
		/// One region per point of each plotted series, walking series from last to first. The
		/// slice outline comes from AreaMath.PieSlice, built from the point's rectangle and a
		/// radius. A point with no rectangle or no center keeps an empty slot but still uses up its
		/// index.
		/// </summary>
		private int AddPieAreas(string[] areas, int index, C1.Win.C1Chart.ChartGroup group)
		{
			C1.Win.C1Chart.ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;
			C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
			C1.Win.C1Chart.View3D view = chart.ChartArea.PlotArea.View3D;
			// Reverse series order, as in AddRectangleAreas.
			for (int seriesIndex = seriesList.Count - 1; seriesIndex >= 0; seriesIndex--)
			{
				if (IsPlotted(seriesList[seriesIndex]))
				{
					Keywords["#TEXT"] = seriesList[seriesIndex].Label;
					Keywords["#ISERIES"] = seriesIndex;
					for (int pointIndex = 0; pointIndex < seriesList[seriesIndex].Length; pointIndex++)
					{
						areas[index] = string.Empty;
						Rectangle rect = group.DataIndexToRect(seriesIndex, pointIndex);
						int centerX = -1;
						int centerY = -1;
						if (!rect.IsEmpty && group.DataIndexToCoord(seriesIndex, pointIndex, ref centerX, ref centerY))
						{
							SetPointKeywords(seriesList[seriesIndex], pointIndex);
							// The radius is the distance from the rectangle's top-left corner to
							// the slice center, rounded; for example an offset of (30, 40) gives
							// 50.
							int radius = C1.Web.C1WebChartBase.AreaMath.Round(Math.Sqrt((rect.X - centerX) * (rect.X - centerX) + (rect.Y - centerY) * (rect.Y - centerY)));
							int flatRadius = radius;
							// With 3D depth the pie is drawn squashed vertically by the elevation,
							// so two radii are derived: the unsquashed length and the flat one.
							if (view.Depth != 0 && group.Use3D)
							{
								// Elevation is in degrees and converted to radians. For example,
								// 30° gives sin=0.5 and stretch=2; with dx=30 and dy=20 the length
								// is √(900+4·400)=50, so radius=50 and flatRadius=25.
								double stretch = Math.Abs(1d / Math.Sin(view.Elevation * C1.Web.C1WebChartBase.AreaMath.DegreesToRadians));
								double dx = rect.X - centerX;
								double dy = rect.Y - centerY;
								double length = Math.Sqrt(dx * dx + stretch * stretch * dy * dy);
								flatRadius = C1.Web.C1WebChartBase.AreaMath.Round(length / stretch);
								radius = C1.Web.C1WebChartBase.AreaMath.Round(length);
							}
							// PieSlice returns the outline as points, which are flattened below
							// into x,y pairs.
							Point[] points = C1.Web.C1WebChartBase.AreaMath.PieSlice(rect.Location, rect.Width, rect.Height, radius, flatRadius);
							int pointCount = points.Length;
							int[] coords = (int[])Array.CreateInstance(typeof(int), pointCount * 2);
							for (int k = 0; k < pointCount; k++)
							{
								coords[k * 2] = points[k].X;
								coords[k * 2 + 1] = points[k].Y;
							}
							shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRegion;
							coordValues = coords;
							string html = getHtmlArea();
							if (!C1.Web.C1WebChartBase.AreaMath.IsEmpty(html))
                                areas[index] = html;
						}
						index++;
					}
				}
			}
			return index;
		}

		/// <summary>
		/// Handles the circular X axis and the scroll bar names here; every other case is left to
		/// the base implementation.
		/// </summary>
		internal override string[] GetHtmlAreas()
		{
			C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
            switch (Name)
            {
                case "AxisX":
                    // A circular X axis gets 8 ring sectors, plus a title rectangle when the axis
                    // text is non-empty.
                    if (IsCircular)
                    {
                        int count = 8;
                        if (chart.ChartArea.AxisX.Text.Length > 0)
                            count = 9;
                        string[] areas = (string[])Array.CreateInstance(typeof(string), count);
                        Rectangle rect = GetAxisAreaRect();
                        int plotRadius;
                        // plotRadius is half the smaller side of the plot area, the circle that
                        // GetAxisAreaRect returns for AxisX.
                        if (rect.Width < rect.Height)
                            plotRadius = rect.Width / 2;
                        else
                            plotRadius = rect.Height / 2;
                        Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                        C1.Win.C1Chart.PlotArea axisPlotArea = chart.ChartArea.PlotArea;
                        if (axisPlotArea != null && axisPlotArea.Visible)
                            rect = chart.ChartArea.AxisX.GetAxisRect();
                        else
                            rect = Rectangle.Empty;
                        int axisRadius;
                        if (rect.Width < rect.Height)
                            axisRadius = rect.Width / 2;
                        else
                            axisRadius = rect.Height / 2;
                        shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRegion;
                        customFlag = true;
                        // Each sector is a ring segment between plotRadius and axisRadius around
                        // the plot center, flattened to x,y pairs. The sectors fill slots 0 to 7.
                        for (int sector = 0; sector < 8; sector++)
                        {
                            Point[] points = C1.Web.C1WebChartBase.AreaMath.RingSector(center, plotRadius, axisRadius, 15, sector);
                            int[] coords = (int[])Array.CreateInstance(typeof(int), points.Length * 2);
                            for (int k = 0; k < points.Length; k++)
                            {
                                coords[2 * k] = points[k].X;
                                coords[2 * k + 1] = points[k].Y;
                            }
                            Coords = coords;
                            areas[sector] = getHtmlArea();
                        }
                        // The title rectangle is written as left, top, right, bottom corners in
                        // slot 8.
                        if (count == 9)
                        {
                            shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRectangle;
                            Rectangle title = chart.ChartArea.AxisX.GetTitleRectangle();
                            Coords = new int[] { title.Left, title.Top, title.Right, title.Bottom };
                            areas[8] = getHtmlArea();
                        }
                        customFlag = false;
                        return areas;
                    }
                    break;
                case "AxisScrollBar.Buttons":
                    return GetScrollBarAreas(chart, true);
                case "AxisScrollBar.Track":
                    return GetScrollBarAreas(chart, false);
            }
            return base.GetHtmlAreas();
        }

		/// <summary>
		/// Collects button or track areas from every axis, in axis order. Returns null rather than
		/// an empty array when no axis has a visible scroll bar.
		/// </summary>
		private string[] GetScrollBarAreas(C1.Win.C1Chart.C1Chart chart, bool buttons)
		{
			StringCollection collected = new StringCollection();
			foreach (C1.Win.C1Chart.Axis axis in chart.ChartArea.Axes)
			{
				string[] axisAreas = GetAxisScrollBarAreas(axis, buttons);
				if (axisAreas != null)
					collected.AddRange(axisAreas);
			}
            string[] result;
			if (collected.Count > 0)
			{
                result = new string[collected.Count];
                collected.CopyTo(result, 0);
                return result;
			}
            return null;
		}

		/// <summary>
		/// Returns the decrease and increase areas for one axis, or null when the axis or its
		/// scroll bar is hidden. #TEXT is set to the axis name plus "Dec" or "Inc" before each
		/// area.
		/// </summary>
		private string[] GetAxisScrollBarAreas(C1.Win.C1Chart.Axis axis, bool buttons)
		{
            if (!axis.Visible || !axis.ScrollBar.Visible)
                return null;

			C1.Win.C1ChartBase.IRectangleMapProvider provider = axis.ScrollBar;
			// The provider's rectangles 0 and 1 are the buttons and 2 and 3 the track halves. Each
			// is put in cachedRect, which ChartRect returns for the scroll bar names.
			int rectIndex = buttons ? 0 : 2;
			string[] areas = new string[2];
			shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRectangle;
			Keywords["#TEXT"] = axis.Name + "Dec";
			cachedRect = provider.GetRect(rectIndex);
			areas[0] = getHtmlArea();
			Keywords["#TEXT"] = axis.Name + "Inc";
			cachedRect = provider.GetRect(rectIndex + 1);
			areas[1] = getHtmlArea();
			return areas;
		}
	}
}
