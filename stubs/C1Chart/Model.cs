// Stands in for the ComponentOne chart engine (C1.Win.C1Chart):
// the chart's object model. Only the members the project's pages, ZDClass.Tools and the chart control (src/C1) use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace C1.Win.C1Chart
{
    public enum Chart2DTypeEnum { XYPlot = 0, Pie = 1, Bar = 2, Area = 3, Polar = 4, Radar = 5 }

    /// <summary>Along which coordinate CoordToDataIndex measures the distance to a point.</summary>
    public enum CoordinateFocusEnum { XandYCoord = 0, XCoord = 1, YCoord = 2 }

    /// <summary>Show: drawn; Hide: not drawn, still scales the axes; Exclude: ignored (not in the legend);
    /// ExcludeHoles: drawn, the line is joined over holes (NaN values).</summary>
    public enum SeriesDisplayEnum { Show = 0, Hide = 1, Exclude = 2, ExcludeHoles = 3 }

    /// <summary>Values: numbers at regular steps; ValueLabels: the axis' ValueLabels texts at their values.</summary>
    public enum AnnotationMethodEnum { Values = 0, ValueLabels = 1 }

    public enum AttachMethodEnum { Coordinate = 0, DataCoordinate = 1, DataIndex = 2 }

    /// <summary>Base of every part of a chart: a change of any part marks the chart changed.</summary>
    public abstract class ChartObject
    {
        internal readonly C1Chart chart;
        internal ChartObject(C1Chart chart) { this.chart = chart; }
        internal void Changed() { if (chart != null) chart.OnChanged(); }
    }

    /// <summary>The header or the footer: one line (or a few) of text centred above or below the chart.</summary>
    public class Title : ChartObject
    {
        string text = "";
        bool visible = true;
        internal Title(C1Chart chart) : base(chart) { }

        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public Point Location { get { return Rect.Location; } }
        public Size Size { get { return Rect.Size; } }
        Rectangle Rect { get { ChartLayout l = chart.GetLayout(); return this == chart.Header ? l.Header : l.Footer; } }
    }

    /// <summary>The legend: one entry (colour and label) per series that is not excluded.</summary>
    public class Legend : ChartObject
    {
        bool visible;
        internal Legend(C1Chart chart) : base(chart) { }

        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public Point Location { get { return chart.GetLayout().Legend.Location; } }
        public Size Size { get { return chart.GetLayout().Legend.Size; } }

        /// <summary>The rectangle of the legend entry of a series (empty if the series has none).</summary>
        public Rectangle RectFromSeries(int group, int series)
        {
            Rectangle r;
            return chart.GetLayout().LegendItems.TryGetValue(ChartLayout.Key(group, series), out r) ? r : Rectangle.Empty;
        }
    }

    /// <summary>The chart area: the axes and the plot area, between the titles and beside the legend.</summary>
    public class Area : ChartObject
    {
        readonly Axis x, y, y2;
        readonly PlotArea plot;
        internal Area(C1Chart chart) : base(chart)
        {
            x = new Axis(chart, 0); y = new Axis(chart, 1); y2 = new Axis(chart, 2);
            plot = new PlotArea(chart);
        }

        public Axis AxisX { get { return x; } }
        public Axis AxisY { get { return y; } }
        public Axis AxisY2 { get { return y2; } }
        public Axis[] Axes { get { return new Axis[] { x, y, y2 }; } }
        public PlotArea PlotArea { get { return plot; } }
        public bool Visible { get { return true; } }
        public Point Location { get { return chart.GetLayout().ChartArea.Location; } }
        public Size Size { get { return chart.GetLayout().ChartArea.Size; } }
    }

    /// <summary>The rectangle inside the axes where the data are drawn.</summary>
    public class PlotArea : ChartObject
    {
        readonly View3D view = new View3D();
        internal PlotArea(C1Chart chart) : base(chart) { }

        public bool Visible { get { return true; } }
        public Point Location { get { return chart.GetLayout().Plot.Location; } }
        public Size Size { get { return chart.GetLayout().Plot.Size; } }
        public View3D View3D { get { return view; } }
    }

    /// <summary>The 3D view. This stand-in draws flat charts only: no depth, no rotation.</summary>
    public class View3D
    {
        public int Depth { get { return 0; } }
        public int Elevation { get { return 0; } }
        public int Rotation { get { return 0; } }
    }

    /// <summary>An axis: X (below), Y (left) or Y2 (right, for ChartGroups.Group1).</summary>
    public class Axis : ChartObject
    {
        internal readonly int kind; // 0 X, 1 Y, 2 Y2
        string text = "";
        bool visible, reversed, autoMin = true, autoMax = true, autoMajor = true;
        double min, max, unitMajor;
        AnnotationMethodEnum annoMethod = AnnotationMethodEnum.Values;
        readonly ValueLabelsCollection valueLabels;
        readonly AxisScrollBar scrollBar;

        internal Axis(C1Chart chart, int kind) : base(chart)
        {
            this.kind = kind;
            visible = kind != 2;
            valueLabels = new ValueLabelsCollection(chart);
            scrollBar = new AxisScrollBar(chart);
        }

        public string Name { get { return kind == 0 ? "AxisX" : kind == 1 ? "AxisY" : "AxisY2"; } }
        /// <summary>The axis title.</summary>
        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public bool Reversed { get { return reversed; } set { reversed = value; Changed(); } }
        public bool AutoMin { get { return autoMin; } set { autoMin = value; Changed(); } }
        public bool AutoMax { get { return autoMax; } set { autoMax = value; Changed(); } }
        public bool AutoMajor { get { return autoMajor; } set { autoMajor = value; Changed(); } }
        /// <summary>The lowest value shown; setting it turns AutoMin off.</summary>
        public double Min { get { return autoMin ? Scale.Min : min; } set { min = value; autoMin = false; Changed(); } }
        public double Max { get { return autoMax ? Scale.Max : max; } set { max = value; autoMax = false; Changed(); } }
        /// <summary>The step between annotated values; setting it turns AutoMajor off.</summary>
        public double UnitMajor { get { return autoMajor ? Scale.Unit : unitMajor; } set { unitMajor = value; autoMajor = false; Changed(); } }
        public AnnotationMethodEnum AnnoMethod { get { return annoMethod; } set { annoMethod = value; Changed(); } }
        public ValueLabelsCollection ValueLabels { get { return valueLabels; } }
        public AxisScrollBar ScrollBar { get { return scrollBar; } }

        internal double FixedMin { get { return min; } }
        internal double FixedMax { get { return max; } }
        internal double FixedUnit { get { return unitMajor; } }
        AxisScale Scale { get { return chart.GetLayout().ScaleOf(kind); } }

        /// <summary>The rectangle of the axis: its line, annotations and title (for a polar or radar chart, the circle's square).</summary>
        public Rectangle GetAxisRect() { return chart.GetLayout().AxisRect(kind); }
        public Rectangle GetTitleRectangle() { return chart.GetLayout().AxisTitleRect(kind); }
    }

    /// <summary>A text shown on an axis at a value (used when AnnoMethod is ValueLabels).</summary>
    public class ValueLabel
    {
        public double NumericValue { get; set; }
        public string Text { get; set; }
    }

    public class ValueLabelsCollection : ChartObject, IEnumerable
    {
        readonly List<ValueLabel> items = new List<ValueLabel>();
        internal ValueLabelsCollection(C1Chart chart) : base(chart) { }

        public int Count { get { return items.Count; } }
        public ValueLabel this[int index] { get { return items[index]; } }
        public ValueLabel Add(double value, string text)
        {
            ValueLabel v = new ValueLabel { NumericValue = value, Text = text ?? "" };
            items.Add(v); Changed();
            return v;
        }
        public void RemoveAt(int index) { items.RemoveAt(index); Changed(); }
        public void Clear() { items.Clear(); Changed(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        internal string TextAt(double value)
        {
            foreach (ValueLabel v in items)
                if (Math.Abs(v.NumericValue - value) < 1e-9) return v.Text;
            return null;
        }
    }

    /// <summary>The axis scroll bar. This stand-in draws none: it is never visible and has no rectangles.</summary>
    public class AxisScrollBar : ChartObject, C1.Win.C1ChartBase.IRectangleMapProvider
    {
        internal AxisScrollBar(C1Chart chart) : base(chart) { }
        public bool Visible { get { return false; } }
        public Rectangle GetRect(int index) { return Rectangle.Empty; }
    }

    /// <summary>The two chart groups: Group0 is plotted against AxisY, Group1 against AxisY2.</summary>
    public class ChartGroups : ChartObject, IEnumerable
    {
        readonly ChartGroup[] groups;
        internal ChartGroups(C1Chart chart) : base(chart)
        {
            groups = new ChartGroup[] { new ChartGroup(chart, 0), new ChartGroup(chart, 1) };
        }
        public ChartGroup Group0 { get { return groups[0]; } }
        public ChartGroup Group1 { get { return groups[1]; } }
        public int Count { get { return groups.Length; } }
        public ChartGroup this[int index] { get { return groups[index]; } }
        public IEnumerator GetEnumerator() { return groups.GetEnumerator(); }
    }

    /// <summary>A group of series drawn the same way (line, bar, pie, ...), with the coordinate conversions of its plot.</summary>
    public class ChartGroup : ChartObject
    {
        internal readonly int index;
        Chart2DTypeEnum chartType = Chart2DTypeEnum.XYPlot;
        bool visible = true;
        readonly ChartData data;
        readonly Polar polar;
        readonly Radar radar;

        internal ChartGroup(C1Chart chart, int index) : base(chart)
        {
            this.index = index;
            data = new ChartData(chart);
            polar = new Polar(chart);
            radar = new Radar(chart);
        }

        public string Name { get { return "Group" + index.ToString(CultureInfo.InvariantCulture); } }
        public Chart2DTypeEnum ChartType { get { return chartType; } set { chartType = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        /// <summary>This stand-in draws flat charts only.</summary>
        public bool Use3D { get { return false; } }
        public ChartData ChartData { get { return data; } }
        public Polar Polar { get { return polar; } }
        public Radar Radar { get { return radar; } }

        /// <summary>Finds the data point nearest to a pixel of the chart image: its series, its index, and its distance
        /// in pixels, measured along X, Y or both as focus says (inside a bar or a pie slice the distance is 0).
        /// Returns false if the group has no point drawn.</summary>
        public bool CoordToDataIndex(int x, int y, CoordinateFocusEnum focus, ref int series, ref int point, ref int distance)
        {
            return chart.GetLayout().CoordToDataIndex(this, x, y, focus, ref series, ref point, ref distance);
        }

        /// <summary>Converts a pixel of the chart image to data coordinates of this group.</summary>
        public bool CoordToDataCoord(int x, int y, ref double dataX, ref double dataY)
        {
            return chart.GetLayout().CoordToDataCoord(this, x, y, ref dataX, ref dataY);
        }

        /// <summary>Converts data coordinates of this group to a pixel of the chart image.</summary>
        public bool DataCoordToCoord(double dataX, double dataY, ref int x, ref int y)
        {
            return chart.GetLayout().DataCoordToCoord(this, dataX, dataY, ref x, ref y);
        }

        /// <summary>The pixel of a data point (for a pie: the centre of the pie the point's slice is in).</summary>
        public bool DataIndexToCoord(int series, int point, ref int x, ref int y)
        {
            return chart.GetLayout().DataIndexToCoord(this, series, point, ref x, ref y);
        }

        /// <summary>The rectangle drawn for a data point: its bar, or the square of its symbol. For a pie slice:
        /// Location is the point of the circle where the slice begins, Width and Height its start and sweep angles
        /// in degrees (clockwise from the x axis).</summary>
        public Rectangle DataIndexToRect(int series, int point)
        {
            return chart.GetLayout().DataIndexToRect(this, series, point);
        }
    }

    public class ChartData : ChartObject
    {
        readonly ChartDataSeriesCollection list;
        internal ChartData(C1Chart chart) : base(chart) { list = new ChartDataSeriesCollection(chart); }
        public ChartDataSeriesCollection SeriesList { get { return list; } }
    }

    public class ChartDataSeriesCollection : ChartObject, IEnumerable
    {
        readonly List<ChartDataSeries> items = new List<ChartDataSeries>();
        internal ChartDataSeriesCollection(C1Chart chart) : base(chart) { }

        public int Count { get { return items.Count; } }
        public ChartDataSeries this[int index] { get { return items[index]; } }
        public ChartDataSeries AddNewSeries()
        {
            ChartDataSeries s = new ChartDataSeries(chart);
            items.Add(s); Changed();
            return s;
        }
        public void RemoveAt(int index) { items.RemoveAt(index); Changed(); }
        public void Clear() { items.Clear(); Changed(); }
        public int IndexOf(ChartDataSeries series) { return items.IndexOf(series); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>A series: its label (shown in the legend) and its X and Y values (Y1..Y3 are kept, not drawn).</summary>
    public class ChartDataSeries : ChartObject
    {
        string label = "";
        SeriesDisplayEnum display = SeriesDisplayEnum.Show;
        readonly ChartDataArray x, y, y1, y2, y3;

        internal ChartDataSeries(C1Chart chart) : base(chart)
        {
            x = new ChartDataArray(chart); y = new ChartDataArray(chart);
            y1 = new ChartDataArray(chart); y2 = new ChartDataArray(chart); y3 = new ChartDataArray(chart);
        }

        public string Label { get { return label; } set { label = value ?? ""; Changed(); } }
        public SeriesDisplayEnum Display { get { return display; } set { display = value; Changed(); } }
        /// <summary>The number of points: the longer of X and Y.</summary>
        public int Length { get { return Math.Max(x.Length, y.Length); } }
        public ChartDataArray X { get { return x; } }
        public ChartDataArray Y { get { return y; } }
        public ChartDataArray Y1 { get { return y1; } }
        public ChartDataArray Y2 { get { return y2; } }
        public ChartDataArray Y3 { get { return y3; } }
    }

    /// <summary>The values of one coordinate of a series (numbers, dates or numeric strings; null, DBNull or NaN is a hole).</summary>
    public class ChartDataArray : ChartObject, IEnumerable
    {
        readonly List<object> values = new List<object>();
        internal ChartDataArray(C1Chart chart) : base(chart) { }

        public int Length { get { return values.Count; } }

        /// <summary>The value at an index; null past the end.</summary>
        public object this[int index]
        {
            get { return index >= 0 && index < values.Count ? values[index] : null; }
            set
            {
                while (values.Count <= index) values.Add(null);
                values[index] = value; Changed();
            }
        }

        /// <summary>Replaces the values with those of an array (or any enumerable).</summary>
        public void CopyDataIn(object data)
        {
            values.Clear();
            IEnumerable e = data as IEnumerable;
            if (e != null && !(data is string))
                foreach (object o in e) values.Add(o);
            else if (data != null)
                values.Add(data);
            Changed();
        }

        public void Clear() { values.Clear(); Changed(); }
        public IEnumerator GetEnumerator() { return values.GetEnumerator(); }

        internal double Number(int index) { return ToDouble(this[index]); }
        internal bool IsDate(int index) { return this[index] is DateTime; }

        internal static double ToDouble(object o)
        {
            if (o == null || o is DBNull) return double.NaN;
            if (o is DateTime) return ((DateTime)o).ToOADate();
            if (o is string)
            {
                double d;
                return double.TryParse((string)o, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : double.NaN;
            }
            try { return Convert.ToDouble(o, CultureInfo.InvariantCulture); }
            catch { return double.NaN; }
        }
    }

    /// <summary>Polar chart settings: X values are angles (degrees or radians) counted from Start.</summary>
    public class Polar : ChartObject
    {
        bool degrees = true;
        double start;
        internal Polar(C1Chart chart) : base(chart) { }
        public bool Degrees { get { return degrees; } set { degrees = value; Changed(); } }
        public double Start { get { return start; } set { start = value; Changed(); } }
        public double GetStartRadians() { return degrees ? start * Math.PI / 180.0 : start; }
    }

    /// <summary>Radar chart settings: one spoke per point, the first one Start away from the top.</summary>
    public class Radar : Polar
    {
        bool filled;
        internal Radar(C1Chart chart) : base(chart) { }
        public bool Filled { get { return filled; } set { filled = value; Changed(); } }
    }

    public class ChartLabels : ChartObject
    {
        readonly LabelsCollection labels;
        internal ChartLabels(C1Chart chart) : base(chart) { labels = new LabelsCollection(chart); }
        public LabelsCollection LabelsCollection { get { return labels; } }
    }

    public class LabelsCollection : ChartObject, IEnumerable
    {
        readonly List<Label> items = new List<Label>();
        internal LabelsCollection(C1Chart chart) : base(chart) { }
        public int Count { get { return items.Count; } }
        public Label this[int index] { get { return items[index]; } }
        public Label AddNewLabel()
        {
            Label l = new Label(chart);
            items.Add(l); Changed();
            return l;
        }
        public void RemoveAt(int index) { items.RemoveAt(index); Changed(); }
        public void Clear() { items.Clear(); Changed(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>A text box drawn at a pixel, at data coordinates, or at a data point (AttachMethod), Offset pixels above it.</summary>
    public class Label : ChartObject
    {
        string name = "", text = "";
        bool visible = true;
        int offset;
        AttachMethodEnum attachMethod = AttachMethodEnum.Coordinate;
        readonly AttachMethodData data;

        internal Label(C1Chart chart) : base(chart) { data = new AttachMethodData(chart); }

        public string Name { get { return name; } set { name = value ?? ""; Changed(); } }
        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public int Offset { get { return offset; } set { offset = value; Changed(); } }
        public AttachMethodEnum AttachMethod { get { return attachMethod; } set { attachMethod = value; Changed(); } }
        public AttachMethodData AttachMethodData { get { return data; } }

        /// <summary>The rectangle the label is drawn in (empty if it is not drawn).</summary>
        public Rectangle Bounds
        {
            get
            {
                Rectangle r;
                return chart.GetLayout().Labels.TryGetValue(this, out r) ? r : Rectangle.Empty;
            }
        }
    }

    public class AttachMethodData : ChartObject
    {
        int groupIndex, seriesIndex, pointIndex;
        double x, y;
        internal AttachMethodData(C1Chart chart) : base(chart) { }
        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; Changed(); } }
        public int SeriesIndex { get { return seriesIndex; } set { seriesIndex = value; Changed(); } }
        public int PointIndex { get { return pointIndex; } set { pointIndex = value; Changed(); } }
        public double X { get { return x; } set { x = value; Changed(); } }
        public double Y { get { return y; } set { y = value; Changed(); } }
    }
}

namespace C1.Win.C1ChartBase
{
    /// <summary>A chart part made of rectangles that an image map can point at.</summary>
    public interface IRectangleMapProvider
    {
        System.Drawing.Rectangle GetRect(int index);
    }
}
