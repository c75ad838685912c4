// Stands in for the ComponentOne chart engine (C1.Win.C1Chart):
// the layout of a chart at a size: where the titles, legend, axes, plot, bars, points, pies and labels go,
// and the conversions between pixels and data that ChartGroup offers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;

namespace C1.Win.C1Chart
{
    internal enum LayoutMode { Cartesian, Pie, Circular }

    internal sealed class AxisScale
    {
        public double Min, Max, Unit;
        public bool Reversed, Dates;
        public readonly List<KeyValuePair<double, string>> Ticks = new List<KeyValuePair<double, string>>();
    }

    internal sealed class Pie
    {
        public Point Center;
        public int Radius;
        public string Caption;
        public Rectangle CaptionRect;
        public double Total;
        public readonly List<Slice> Slices = new List<Slice>();
    }

    internal sealed class Slice
    {
        public int Series, Point, PieIndex;
        public float Start, Sweep; // degrees, clockwise from the x axis
        public Color Color;
    }

    internal sealed class LegendEntry
    {
        public int Group, Series;
        public string Text;
        public Color Color;
        public Chart2DTypeEnum Type;
        public Rectangle Rect;
    }

    /// <summary>The fonts a chart is drawn with: a family that has Chinese glyphs if one is installed.</summary>
    internal sealed class ChartFonts
    {
        static readonly string[] Candidates = {
            "WenQuanYi Micro Hei", "WenQuanYi Zen Hei", "Noto Sans CJK SC", "Noto Sans SC", "Source Han Sans SC",
            "Droid Sans Fallback", "AR PL UMing CN", "Microsoft YaHei", "SimSun", "SimHei", "DejaVu Sans" };
        static string family;
        static readonly object sync = new object();

        public readonly Font Header, Footer, Axis, Title, Legend, Label;

        public ChartFonts()
        {
            string f = Family;
            Header = new Font(f, 12f, FontStyle.Bold, GraphicsUnit.Point);
            Footer = new Font(f, 9f, FontStyle.Regular, GraphicsUnit.Point);
            Axis = new Font(f, 8f, FontStyle.Regular, GraphicsUnit.Point);
            Title = new Font(f, 9f, FontStyle.Regular, GraphicsUnit.Point);
            Legend = new Font(f, 9f, FontStyle.Regular, GraphicsUnit.Point);
            Label = new Font(f, 8f, FontStyle.Regular, GraphicsUnit.Point);
        }

        static string Family
        {
            get
            {
                lock (sync)
                {
                    if (family == null)
                    {
                        family = FontFamily.GenericSansSerif.Name;
                        try
                        {
                            using (InstalledFontCollection fc = new InstalledFontCollection())
                            {
                                HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                                foreach (FontFamily ff in fc.Families) names.Add(ff.Name);
                                foreach (string c in Candidates)
                                    if (names.Contains(c)) { family = c; break; }
                            }
                        }
                        catch { }
                    }
                    return family;
                }
            }
        }
    }

    internal sealed class ChartLayout
    {
        public static readonly Color[] Palette = {
            Color.FromArgb(0x33, 0x66, 0xCC), Color.FromArgb(0xDC, 0x39, 0x12), Color.FromArgb(0xFF, 0x99, 0x00),
            Color.FromArgb(0x10, 0x96, 0x18), Color.FromArgb(0x99, 0x00, 0x99), Color.FromArgb(0x00, 0x99, 0xC6),
            Color.FromArgb(0xDD, 0x44, 0x77), Color.FromArgb(0x66, 0xAA, 0x00), Color.FromArgb(0xB8, 0x2E, 0x2E),
            Color.FromArgb(0x31, 0x63, 0x95) };
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        const int SymbolHalf = 4;

        public readonly C1Chart Chart;
        public readonly int Version;
        public readonly Size Size;
        public readonly ChartFonts Fonts = new ChartFonts();
        public LayoutMode Mode = LayoutMode.Cartesian;
        public Rectangle Header, Footer, Legend, ChartArea, Plot;
        public readonly Dictionary<long, Rectangle> LegendItems = new Dictionary<long, Rectangle>();
        public readonly List<LegendEntry> LegendEntries = new List<LegendEntry>();
        public readonly Dictionary<Label, Rectangle> Labels = new Dictionary<Label, Rectangle>();
        public readonly AxisScale X = new AxisScale(), Y = new AxisScale(), Y2 = new AxisScale();
        public readonly bool[] Drawn = new bool[2];
        public readonly Rectangle[] AxisRects = new Rectangle[3], TitleRects = new Rectangle[3];
        public readonly List<Pie> Pies = new List<Pie>();
        public ChartGroup PieGroup;
        public readonly Dictionary<long, Slice> Slices = new Dictionary<long, Slice>(); // (series, point)
        public bool SinglePie; // a pie group with one drawn series: one pie, a slice per point
        public readonly Dictionary<long, RectangleF> Bars = new Dictionary<long, RectangleF>(); // (group, series, point)
        public Point Center;
        public int Radius;
        public Rectangle Circle; // polar and radar charts
        public double Spacing = 1;

        public static long Key(int a, int b) { return ((long)a << 32) | (uint)b; }
        public static long Key(int g, int s, int p) { return ((long)g << 48) | ((long)(s & 0xFFFF) << 32) | (uint)p; }

        public ChartLayout(C1Chart chart, Size size, int version)
        {
            Chart = chart; Size = size; Version = version;
            lock (ChartRenderer.Gdi)
                using (Bitmap bmp = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    Compute(g);
                }
        }

        // ---------------------------------------------------------------- helpers

        static int Category(Chart2DTypeEnum t)
        {
            return t == Chart2DTypeEnum.Pie ? 1 : (t == Chart2DTypeEnum.Polar || t == Chart2DTypeEnum.Radar) ? 2 : 0;
        }

        public static bool IsDrawn(ChartDataSeries s)
        {
            return s.Display == SeriesDisplayEnum.Show || s.Display == SeriesDisplayEnum.ExcludeHoles;
        }

        static bool HasData(ChartGroup g)
        {
            if (!g.Visible) return false;
            foreach (ChartDataSeries s in g.ChartData.SeriesList)
                if (s.Display != SeriesDisplayEnum.Exclude && s.Length > 0) return true;
            return false;
        }

        public Color SeriesColor(int group, int series)
        {
            int offset = group == 0 ? 0 : Chart.ChartGroups[0].ChartData.SeriesList.Count;
            return Palette[(offset + series) % Palette.Length];
        }

        /// <summary>The X value of a point: its X, or its position (1, 2, ...) when the series has no X values.</summary>
        public static double XOf(ChartDataSeries s, int p)
        {
            return s.X.Length == 0 ? p + 1 : s.X.Number(p);
        }

        static Size Measure(Graphics g, string text, Font f, int maxWidth)
        {
            SizeF s = maxWidth > 0 ? g.MeasureString(text, f, maxWidth) : g.MeasureString(text, f);
            return new Size((int)Math.Ceiling(s.Width), (int)Math.Ceiling(s.Height));
        }

        public AxisScale ScaleOf(int kind) { return kind == 0 ? X : kind == 1 ? Y : Y2; }
        public Rectangle AxisRect(int kind) { return AxisRects[kind]; }
        public Rectangle AxisTitleRect(int kind) { return TitleRects[kind]; }

        static double NiceStep(double raw)
        {
            if (!(raw > 0) || double.IsInfinity(raw)) return 1;
            double e = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double f = raw / e;
            double n = f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10;
            return n * e;
        }

        static void NiceRange(Axis axis, AxisScale sc, double lo, double hi)
        {
            if (double.IsNaN(lo) || double.IsNaN(hi) || lo > hi) { lo = 0; hi = 1; }
            if (!axis.AutoMin) lo = axis.FixedMin;
            if (!axis.AutoMax) hi = axis.FixedMax;
            if (hi <= lo)
            {
                double d = lo == 0 ? 1 : Math.Abs(lo) * 0.1;
                if (axis.AutoMin) lo -= d; else hi = lo + d;
                if (axis.AutoMax && hi <= lo) hi = lo + d;
            }
            double unit = axis.AutoMajor || !(axis.FixedUnit > 0) ? NiceStep((hi - lo) / 5) : axis.FixedUnit;
            sc.Unit = unit;
            sc.Min = axis.AutoMin ? Math.Floor(lo / unit + 1e-9) * unit : lo;
            sc.Max = axis.AutoMax ? Math.Ceiling(hi / unit - 1e-9) * unit : hi;
            if (sc.Max <= sc.Min) sc.Max = sc.Min + unit;
        }

        public static string FormatValue(double v, double unit, bool date)
        {
            if (date)
            {
                try
                {
                    DateTime d = DateTime.FromOADate(v);
                    return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", Inv) : d.ToString("yyyy-MM-dd HH:mm", Inv);
                }
                catch { }
            }
            int dec = unit > 0 ? Math.Max(0, Math.Min(6, (int)Math.Ceiling(-Math.Log10(unit) - 1e-9))) : 2;
            if (unit > 0 && Math.Abs(v) < unit * 1e-9) v = 0;
            return v.ToString("N" + dec.ToString(Inv), Inv);
        }

        static void BuildTicks(Axis axis, AxisScale sc)
        {
            sc.Ticks.Clear();
            if (axis.AnnoMethod == AnnotationMethodEnum.ValueLabels)
            {
                foreach (ValueLabel v in axis.ValueLabels)
                    if (v.NumericValue >= sc.Min - 1e-9 && v.NumericValue <= sc.Max + 1e-9)
                        sc.Ticks.Add(new KeyValuePair<double, string>(v.NumericValue, v.Text));
                return;
            }
            if (!(sc.Unit > 0)) return;
            double first = Math.Ceiling(sc.Min / sc.Unit - 1e-9) * sc.Unit;
            for (int i = 0; i < 1000; i++)
            {
                double v = first + i * sc.Unit;
                if (v > sc.Max + sc.Unit * 1e-9) break;
                sc.Ticks.Add(new KeyValuePair<double, string>(v, FormatValue(v, sc.Unit, sc.Dates)));
            }
        }

        // ---------------------------------------------------------------- layout

        void Compute(Graphics g)
        {
            Rectangle r = new Rectangle(0, 0, Size.Width, Size.Height);
            r.Inflate(-5, -5);

            if (Chart.Header.Visible && Chart.Header.Text.Length > 0)
            {
                Size s = Measure(g, Chart.Header.Text, Fonts.Header, r.Width);
                Header = new Rectangle(r.X + (r.Width - s.Width) / 2, r.Y, s.Width, s.Height);
                r.Y += s.Height + 4; r.Height -= s.Height + 4;
            }
            if (Chart.Footer.Visible && Chart.Footer.Text.Length > 0)
            {
                Size s = Measure(g, Chart.Footer.Text, Fonts.Footer, r.Width);
                Footer = new Rectangle(r.X + (r.Width - s.Width) / 2, r.Bottom - s.Height, s.Width, s.Height);
                r.Height -= s.Height + 4;
            }

            ChartGroup g0 = Chart.ChartGroups[0], g1 = Chart.ChartGroups[1];
            bool d0 = HasData(g0), d1 = HasData(g1);
            int cat = d0 ? Category(g0.ChartType) : d1 ? Category(g1.ChartType) : 0;
            Mode = cat == 1 ? LayoutMode.Pie : cat == 2 ? LayoutMode.Circular : LayoutMode.Cartesian;
            Drawn[0] = d0 && Category(g0.ChartType) == cat;
            Drawn[1] = d1 && Category(g1.ChartType) == cat;
            if (Mode == LayoutMode.Pie && Drawn[0]) Drawn[1] = false; // one pie group is drawn

            // legend: one entry per series not excluded (for a single-series pie: one per point)
            if (Mode == LayoutMode.Pie)
            {
                PieGroup = Drawn[0] ? Chart.ChartGroups[0] : Chart.ChartGroups[1];
                int drawnCount = 0;
                foreach (ChartDataSeries s in PieGroup.ChartData.SeriesList) if (IsDrawn(s)) drawnCount++;
                SinglePie = drawnCount == 1;
            }
            for (int gi = 0; gi < 2; gi++)
            {
                ChartGroup grp = Chart.ChartGroups[gi];
                if (SinglePie && grp == PieGroup)
                {
                    for (int si = 0; si < grp.ChartData.SeriesList.Count; si++)
                    {
                        ChartDataSeries s = grp.ChartData.SeriesList[si];
                        if (!IsDrawn(s)) continue;
                        for (int p = 0; p < s.Length; p++)
                            LegendEntries.Add(new LegendEntry { Group = gi, Series = -1 - p, Text = PointCaption(s, p, true) ?? "", Color = Palette[p % Palette.Length], Type = grp.ChartType });
                    }
                    continue;
                }
                for (int si = 0; si < grp.ChartData.SeriesList.Count; si++)
                {
                    ChartDataSeries s = grp.ChartData.SeriesList[si];
                    if (s.Display == SeriesDisplayEnum.Exclude) continue;
                    LegendEntries.Add(new LegendEntry { Group = gi, Series = si, Text = s.Label, Color = SeriesColor(gi, si), Type = grp.ChartType });
                }
            }
            if (Chart.Legend.Visible && LegendEntries.Count > 0)
            {
                int textW = 0, textH = 0;
                foreach (LegendEntry e in LegendEntries)
                {
                    Size s = Measure(g, e.Text.Length > 0 ? e.Text : " ", Fonts.Legend, 0);
                    textW = Math.Max(textW, s.Width); textH = Math.Max(textH, s.Height);
                }
                textW = Math.Min(textW, Math.Max(40, r.Width / 3));
                int itemH = Math.Max(textH, 12);
                int w = 6 + 18 + 4 + textW + 6;
                int h = 6 + LegendEntries.Count * (itemH + 2) - 2 + 6;
                Legend = new Rectangle(r.Right - w, r.Y + Math.Max(0, (r.Height - h) / 2), w, h);
                for (int i = 0; i < LegendEntries.Count; i++)
                {
                    LegendEntry e = LegendEntries[i];
                    e.Rect = new Rectangle(Legend.X + 6, Legend.Y + 6 + i * (itemH + 2), w - 12, itemH);
                    LegendItems[Key(e.Group, e.Series)] = e.Rect;
                }
                r.Width -= w + 8;
            }
            ChartArea = r;

            if (Mode == LayoutMode.Pie) LayoutPies(g);
            else if (Mode == LayoutMode.Circular) LayoutCircular(g);
            else LayoutCartesian(g);
            LayoutLabels(g);
        }

        void CollectValues(int group, bool x, List<double> into, List<bool> dates)
        {
            ChartGroup grp = Chart.ChartGroups[group];
            foreach (ChartDataSeries s in grp.ChartData.SeriesList)
            {
                if (s.Display == SeriesDisplayEnum.Exclude) continue;
                for (int p = 0; p < s.Length; p++)
                {
                    double v = x ? XOf(s, p) : s.Y.Number(p);
                    if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                    into.Add(v);
                    if (dates != null) dates.Add(x ? s.X.IsDate(p) : s.Y.IsDate(p));
                }
            }
        }

        void ScaleY(int group, Axis axis, AxisScale sc)
        {
            List<double> ys = new List<double>();
            List<bool> dates = new List<bool>();
            if (Drawn[group]) CollectValues(group, false, ys, dates);
            double lo = double.NaN, hi = double.NaN;
            if (ys.Count > 0)
            {
                lo = double.MaxValue; hi = double.MinValue;
                foreach (double v in ys) { lo = Math.Min(lo, v); hi = Math.Max(hi, v); }
                Chart2DTypeEnum t = Chart.ChartGroups[group].ChartType;
                if (t == Chart2DTypeEnum.Bar || t == Chart2DTypeEnum.Area || Mode == LayoutMode.Circular)
                {
                    lo = Math.Min(lo, 0); hi = Math.Max(hi, 0);
                }
            }
            sc.Dates = dates.Count > 0 && dates.TrueForAll(b => b);
            sc.Reversed = axis.Reversed;
            NiceRange(axis, sc, lo, hi);
            BuildTicks(axis, sc);
        }

        void LayoutCartesian(Graphics g)
        {
            Axis ax = Chart.ChartArea.AxisX, ay = Chart.ChartArea.AxisY, ay2 = Chart.ChartArea.AxisY2;

            // X scale
            List<double> xs = new List<double>();
            List<bool> dates = new List<bool>();
            bool hasBar = false;
            for (int gi = 0; gi < 2; gi++)
                if (Drawn[gi])
                {
                    CollectValues(gi, true, xs, dates);
                    if (Chart.ChartGroups[gi].ChartType == Chart2DTypeEnum.Bar) hasBar = true;
                }
            X.Dates = dates.Count > 0 && dates.TrueForAll(b => b);
            X.Reversed = ax.Reversed;
            if (xs.Count > 0)
            {
                xs.Sort();
                double spacing = double.MaxValue;
                for (int i = 1; i < xs.Count; i++)
                    if (xs[i] - xs[i - 1] > 1e-12) spacing = Math.Min(spacing, xs[i] - xs[i - 1]);
                Spacing = spacing == double.MaxValue ? 1 : spacing;
                if (hasBar || ax.AnnoMethod == AnnotationMethodEnum.ValueLabels)
                {
                    X.Min = ax.AutoMin ? xs[0] - Spacing / 2 : ax.FixedMin;
                    X.Max = ax.AutoMax ? xs[xs.Count - 1] + Spacing / 2 : ax.FixedMax;
                    if (X.Max <= X.Min) X.Max = X.Min + Spacing;
                    X.Unit = ax.AutoMajor || !(ax.FixedUnit > 0) ? Math.Max(Spacing, NiceStep((X.Max - X.Min) / 10)) : ax.FixedUnit;
                    if (X.Dates && X.Unit < 1) X.Unit = 1;
                }
                else NiceRange(ax, X, xs[0], xs[xs.Count - 1]);
            }
            else NiceRange(ax, X, double.NaN, double.NaN);
            BuildTicks(ax, X);

            ScaleY(0, ay, Y);
            ScaleY(1, ay2, Y2);

            // margins from the annotations and titles
            int axisH = Measure(g, "0", Fonts.Axis, 0).Height;
            int titleH = Measure(g, "0", Fonts.Title, 0).Height;
            int left = 4, right = 14, top = axisH / 2 + 4, bottom = 4;
            if (ay.Visible)
            {
                int w = 0;
                foreach (KeyValuePair<double, string> t in Y.Ticks) w = Math.Max(w, Measure(g, t.Value, Fonts.Axis, 0).Width);
                left = w + 8 + (ay.Text.Length > 0 ? titleH + 4 : 0) + 2;
            }
            if (ay2.Visible)
            {
                int w = 0;
                foreach (KeyValuePair<double, string> t in Y2.Ticks) w = Math.Max(w, Measure(g, t.Value, Fonts.Axis, 0).Width);
                right = w + 8 + (ay2.Text.Length > 0 ? titleH + 4 : 0) + 2;
            }
            if (ax.Visible)
                bottom = axisH + 8 + (ax.Text.Length > 0 ? titleH + 4 : 0);
            Rectangle a = ChartArea;
            Plot = new Rectangle(a.X + left, a.Y + top, Math.Max(10, a.Width - left - right), Math.Max(10, a.Height - top - bottom));

            if (ax.Visible)
            {
                AxisRects[0] = new Rectangle(Plot.X, Plot.Bottom, Plot.Width, a.Bottom - Plot.Bottom);
                if (ax.Text.Length > 0)
                {
                    Size s = Measure(g, ax.Text, Fonts.Title, 0);
                    TitleRects[0] = new Rectangle(Plot.X + (Plot.Width - s.Width) / 2, a.Bottom - s.Height, s.Width, s.Height);
                }
            }
            if (ay.Visible)
            {
                AxisRects[1] = new Rectangle(a.X, Plot.Y, Plot.X - a.X, Plot.Height);
                if (ay.Text.Length > 0)
                {
                    Size s = Measure(g, ay.Text, Fonts.Title, 0);
                    TitleRects[1] = new Rectangle(a.X, Plot.Y + (Plot.Height - s.Width) / 2, s.Height, s.Width);
                }
            }
            if (ay2.Visible)
            {
                AxisRects[2] = new Rectangle(Plot.Right, Plot.Y, a.Right - Plot.Right, Plot.Height);
                if (ay2.Text.Length > 0)
                {
                    Size s = Measure(g, ay2.Text, Fonts.Title, 0);
                    TitleRects[2] = new Rectangle(a.Right - s.Height, Plot.Y + (Plot.Height - s.Width) / 2, s.Height, s.Width);
                }
            }

            // bars: the bars of one X value side by side, one per drawn series of the group
            for (int gi = 0; gi < 2; gi++)
            {
                ChartGroup grp = Chart.ChartGroups[gi];
                if (!Drawn[gi] || grp.ChartType != Chart2DTypeEnum.Bar) continue;
                AxisScale ys = gi == 0 ? Y : Y2;
                List<int> drawn = new List<int>();
                for (int si = 0; si < grp.ChartData.SeriesList.Count; si++)
                    if (IsDrawn(grp.ChartData.SeriesList[si])) drawn.Add(si);
                if (drawn.Count == 0) continue;
                double slot = Spacing * 0.8, bw = slot / drawn.Count;
                double baseline = Math.Max(ys.Min, Math.Min(ys.Max, 0));
                for (int k = 0; k < drawn.Count; k++)
                {
                    ChartDataSeries s = grp.ChartData.SeriesList[drawn[k]];
                    for (int p = 0; p < s.Length; p++)
                    {
                        double x = XOf(s, p), y = s.Y.Number(p);
                        if (double.IsNaN(x) || double.IsNaN(y)) continue;
                        double l = x - slot / 2 + k * bw;
                        float px1 = (float)XToPx(l), px2 = (float)XToPx(l + bw);
                        float py1 = (float)YToPx(ys, baseline), py2 = (float)YToPx(ys, y);
                        Bars[Key(gi, drawn[k], p)] = RectangleF.FromLTRB(Math.Min(px1, px2), Math.Min(py1, py2), Math.Max(px1, px2), Math.Max(py1, py2));
                    }
                }
            }
        }

        /// <summary>The text of a point on the X axis: its value label, else (if asked) its X value.</summary>
        string PointCaption(ChartDataSeries s, int p, bool orValue)
        {
            double x = XOf(s, p);
            string c = Chart.ChartArea.AxisX.ValueLabels.TextAt(x);
            if (c == null && orValue && !double.IsNaN(x)) c = FormatValue(x, x == Math.Floor(x) ? 1 : 0.01, s.X.IsDate(p));
            return c;
        }

        /// <summary>Pies: as ComponentOne draws them, one pie per point index whose slices are the series; a group with
        /// a single drawn series gives one pie whose slices are its points (coloured and listed in the legend by point).</summary>
        void LayoutPies(Graphics g)
        {
            ChartDataSeriesCollection list = PieGroup.ChartData.SeriesList;
            int n = 0;
            foreach (ChartDataSeries s in list) if (IsDrawn(s)) n = Math.Max(n, s.Length);
            if (n == 0) { Plot = ChartArea; return; }
            int pies = SinglePie ? 1 : n;

            string[] captions = new string[pies];
            bool anyCaption = false;
            for (int p = 0; p < pies; p++)
            {
                foreach (ChartDataSeries s in list)
                {
                    if (!IsDrawn(s) || (!SinglePie && p >= s.Length)) continue;
                    captions[p] = SinglePie ? s.Label : PointCaption(s, p, n > 1);
                    break;
                }
                if (!string.IsNullOrEmpty(captions[p])) anyCaption = true;
            }
            int capH = anyCaption ? Measure(g, "0", Fonts.Axis, 0).Height + 2 : 0;

            Rectangle a = ChartArea;
            a.Inflate(-4, -4);
            int cols = Math.Max(1, Math.Min(pies, (int)Math.Ceiling(Math.Sqrt(pies * (double)a.Width / Math.Max(1, a.Height)))));
            int rows = (pies + cols - 1) / cols;
            while (cols > 1 && (cols - 1) * rows >= pies) cols--;
            int cw = a.Width / cols, ch = a.Height / rows;
            int radius = Math.Max(5, (Math.Min(cw, ch - capH) - 12) / 2);
            Rectangle bounds = Rectangle.Empty;
            for (int p = 0; p < pies; p++)
            {
                int cx = a.X + (p % cols) * cw + cw / 2;
                int cy = a.Y + (p / cols) * ch + (ch - capH) / 2;
                Pie pie = new Pie { Center = new Point(cx, cy), Radius = radius, Caption = captions[p] };
                pie.CaptionRect = new Rectangle(a.X + (p % cols) * cw, cy + radius + 3, cw, capH);
                // the slices of this pie: (series, point) pairs
                List<int[]> parts = new List<int[]>();
                for (int si = 0; si < list.Count; si++)
                {
                    ChartDataSeries s = list[si];
                    if (!IsDrawn(s)) continue;
                    if (SinglePie) { for (int pt = 0; pt < s.Length; pt++) parts.Add(new int[] { si, pt }); }
                    else if (p < s.Length) parts.Add(new int[] { si, p });
                }
                double total = 0;
                foreach (int[] sp in parts) total += PieValue(list[sp[0]], sp[1]);
                pie.Total = total;
                float start = -90f;
                foreach (int[] sp in parts)
                {
                    float sweep = total > 0 ? (float)(360.0 * PieValue(list[sp[0]], sp[1]) / total) : 0f;
                    Slice sl = new Slice { Series = sp[0], Point = sp[1], PieIndex = p, Start = start, Sweep = sweep,
                        Color = SinglePie ? Palette[sp[1] % Palette.Length] : SeriesColor(PieGroup.index, sp[0]) };
                    pie.Slices.Add(sl);
                    Slices[Key(sp[0], sp[1])] = sl;
                    start += sweep;
                }
                Pies.Add(pie);
                Rectangle pr = new Rectangle(cx - radius, cy - radius, 2 * radius, 2 * radius);
                bounds = bounds.IsEmpty ? pr : Rectangle.Union(bounds, pr);
            }
            Plot = bounds;
        }

        static double PieValue(ChartDataSeries s, int p)
        {
            double v = Math.Abs(s.Y.Number(p));
            return double.IsNaN(v) || double.IsInfinity(v) ? 0 : v;
        }

        void LayoutCircular(Graphics g)
        {
            ChartGroup grp = Drawn[0] ? Chart.ChartGroups[0] : Chart.ChartGroups[1];
            Axis ax = Chart.ChartArea.AxisX, ay = Chart.ChartArea.AxisY;
            int axisH = Measure(g, "0", Fonts.Axis, 0).Height;
            int margin = axisH * 2 + 8;
            Rectangle a = ChartArea;
            if (ax.Text.Length > 0)
            {
                Size ts = Measure(g, ax.Text, Fonts.Title, 0);
                TitleRects[0] = new Rectangle(a.X + (a.Width - ts.Width) / 2, a.Bottom - ts.Height, ts.Width, ts.Height);
                a.Height -= ts.Height + 4;
            }
            int side = Math.Max(20, Math.Min(a.Width, a.Height) - 2 * margin);
            Radius = side / 2;
            Center = new Point(a.X + a.Width / 2, a.Y + a.Height / 2);
            Circle = new Rectangle(Center.X - Radius, Center.Y - Radius, 2 * Radius, 2 * Radius);
            // the plot area holds the circle and the annotations around it
            Plot = Rectangle.Intersect(a, new Rectangle(Circle.X - margin, Circle.Y - margin, Circle.Width + 2 * margin, Circle.Height + 2 * margin));
            ScaleY(Drawn[0] ? 0 : 1, ay, Y);

            bool degrees = grp.ChartType == Chart2DTypeEnum.Radar ? grp.Radar.Degrees : grp.Polar.Degrees;
            double full = degrees ? 360.0 : 2 * Math.PI;
            int n = 0;
            foreach (ChartDataSeries s in grp.ChartData.SeriesList) if (s.Display != SeriesDisplayEnum.Exclude) n = Math.Max(n, s.Length);
            X.Min = 0; X.Max = full; X.Reversed = ax.Reversed;
            X.Unit = grp.ChartType == Chart2DTypeEnum.Radar ? full / Math.Max(1, n) : full / 8;
            X.Ticks.Clear();
            int spokes = (int)Math.Round(full / X.Unit);
            for (int i = 0; i < spokes; i++)
            {
                double v = i * X.Unit;
                string text = null;
                if (grp.ChartType == Chart2DTypeEnum.Radar)
                {
                    foreach (ChartDataSeries s in grp.ChartData.SeriesList)
                        if (s.Display != SeriesDisplayEnum.Exclude && i < s.Length)
                        {
                            double x = XOf(s, i);
                            text = ax.ValueLabels.TextAt(x) ?? FormatValue(x, 1, s.X.IsDate(i));
                            break;
                        }
                }
                X.Ticks.Add(new KeyValuePair<double, string>(v, text ?? FormatValue(v, degrees ? 1 : 0.01, false)));
            }
            AxisRects[0] = Circle;
            if (ay.Visible) AxisRects[1] = new Rectangle(Center.X, Circle.Y, Math.Max(20, axisH * 3), Radius);
        }

        void LayoutLabels(Graphics g)
        {
            foreach (Label l in Chart.ChartLabels.LabelsCollection)
            {
                if (!l.Visible || l.Text.Length == 0) continue;
                AttachMethodData d = l.AttachMethodData;
                int x = 0, y = 0;
                bool ok;
                if (l.AttachMethod == AttachMethodEnum.Coordinate) { x = (int)d.X; y = (int)d.Y; ok = true; }
                else
                {
                    ChartGroup grp = Chart.ChartGroups[Math.Max(0, Math.Min(1, d.GroupIndex))];
                    ok = l.AttachMethod == AttachMethodEnum.DataCoordinate
                        ? DataCoordToCoord(grp, d.X, d.Y, ref x, ref y)
                        : DataIndexToCoord(grp, d.SeriesIndex, d.PointIndex, ref x, ref y);
                }
                if (!ok) continue;
                Size s = Measure(g, l.Text, Fonts.Label, 0);
                s.Width += 6; s.Height += 4;
                Labels[l] = new Rectangle(x - s.Width / 2, y - l.Offset - s.Height, s.Width, s.Height);
            }
        }

        // ---------------------------------------------------------------- conversions

        public double XToPx(double x)
        {
            double f = (x - X.Min) / (X.Max - X.Min);
            if (X.Reversed) f = 1 - f;
            return Plot.Left + f * Plot.Width;
        }

        public double YToPx(AxisScale s, double y)
        {
            double f = (y - s.Min) / (s.Max - s.Min);
            if (s.Reversed) f = 1 - f;
            return Plot.Bottom - f * Plot.Height;
        }

        double PxToX(double px)
        {
            double f = (px - Plot.Left) / Math.Max(1, Plot.Width);
            if (X.Reversed) f = 1 - f;
            return X.Min + f * (X.Max - X.Min);
        }

        double PxToY(AxisScale s, double py)
        {
            double f = (Plot.Bottom - py) / Math.Max(1, Plot.Height);
            if (s.Reversed) f = 1 - f;
            return s.Min + f * (s.Max - s.Min);
        }

        double ToRad(ChartGroup grp, double v)
        {
            bool deg = grp.ChartType == Chart2DTypeEnum.Radar ? grp.Radar.Degrees : grp.Polar.Degrees;
            return deg ? v * Math.PI / 180.0 : v;
        }

        double RadiusFraction(double v)
        {
            double f = (v - Y.Min) / (Y.Max - Y.Min);
            return Y.Reversed ? 1 - f : f;
        }

        /// <summary>Polar: angle X (from Start, counter-clockwise); radar: X along the spokes, the first at the top.</summary>
        bool CircularToPx(ChartGroup grp, double dataX, double dataY, out double px, out double py)
        {
            px = py = 0;
            if (double.IsNaN(dataX) || double.IsNaN(dataY)) return false;
            double r = Radius * RadiusFraction(dataY);
            if (grp.ChartType == Chart2DTypeEnum.Radar)
            {
                double angle = grp.Radar.GetStartRadians() + Math.PI / 2 + ToRad(grp, dataX);
                double dir = X.Reversed ? -1 : 1;
                px = Center.X + dir * r * Math.Cos(angle);
                py = Center.Y - r * Math.Sin(angle);
            }
            else
            {
                double angle = grp.Polar.GetStartRadians() + ToRad(grp, dataX);
                px = Center.X + r * Math.Cos(angle);
                py = X.Reversed ? Center.Y + r * Math.Sin(angle) : Center.Y - r * Math.Sin(angle);
            }
            return true;
        }

        bool PxToCircular(ChartGroup grp, int x, int y, out double dataX, out double dataY)
        {
            double dx = x - Center.X, dy = y - Center.Y;
            double r = Math.Sqrt(dx * dx + dy * dy);
            double theta;
            if (grp.ChartType == Chart2DTypeEnum.Radar)
                theta = Math.Atan2(-dy, X.Reversed ? -dx : dx) - grp.Radar.GetStartRadians() - Math.PI / 2;
            else
                theta = Math.Atan2(X.Reversed ? dy : -dy, dx) - grp.Polar.GetStartRadians();
            theta %= 2 * Math.PI;
            if (theta < 0) theta += 2 * Math.PI;
            bool deg = grp.ChartType == Chart2DTypeEnum.Radar ? grp.Radar.Degrees : grp.Polar.Degrees;
            dataX = deg ? theta * 180.0 / Math.PI : theta;
            double f = r / Math.Max(1, Radius);
            if (Y.Reversed) f = 1 - f;
            dataY = Y.Min + f * (Y.Max - Y.Min);
            return true;
        }

        /// <summary>The data X of a point as the group plots it (radar: the spoke's angle).</summary>
        double PlotX(ChartGroup grp, ChartDataSeries s, int p)
        {
            if (Mode == LayoutMode.Circular && grp.ChartType == Chart2DTypeEnum.Radar) return p * X.Unit;
            return XOf(s, p);
        }

        public bool DataCoordToCoord(ChartGroup grp, double dataX, double dataY, ref int x, ref int y)
        {
            if (!Drawn[grp.index] || Mode == LayoutMode.Pie) return false;
            double px, py;
            if (Mode == LayoutMode.Circular)
            {
                if (!CircularToPx(grp, dataX, dataY, out px, out py)) return false;
            }
            else
            {
                px = XToPx(dataX); py = YToPx(grp.index == 0 ? Y : Y2, dataY);
            }
            if (double.IsNaN(px) || double.IsNaN(py) || double.IsInfinity(px) || double.IsInfinity(py)) return false;
            x = (int)Math.Round(px); y = (int)Math.Round(py);
            return true;
        }

        public bool CoordToDataCoord(ChartGroup grp, int x, int y, ref double dataX, ref double dataY)
        {
            if (!Drawn[grp.index] || Mode == LayoutMode.Pie) return false;
            if (Mode == LayoutMode.Circular) return PxToCircular(grp, x, y, out dataX, out dataY);
            dataX = PxToX(x);
            dataY = PxToY(grp.index == 0 ? Y : Y2, y);
            return true;
        }

        bool ValidPoint(ChartGroup grp, int series, int point)
        {
            if (!Drawn[grp.index]) return false;
            if (series < 0 || series >= grp.ChartData.SeriesList.Count) return false;
            ChartDataSeries s = grp.ChartData.SeriesList[series];
            return IsDrawn(s) && point >= 0 && point < s.Length;
        }

        public bool DataIndexToCoord(ChartGroup grp, int series, int point, ref int x, ref int y)
        {
            if (!ValidPoint(grp, series, point)) return false;
            ChartDataSeries s = grp.ChartData.SeriesList[series];
            if (Mode == LayoutMode.Pie)
            {
                Slice sl;
                if (!Slices.TryGetValue(Key(series, point), out sl)) return false;
                x = Pies[sl.PieIndex].Center.X; y = Pies[sl.PieIndex].Center.Y;
                return true;
            }
            if (grp.ChartType == Chart2DTypeEnum.Bar && Mode == LayoutMode.Cartesian)
            {
                RectangleF b;
                if (!Bars.TryGetValue(Key(grp.index, series, point), out b)) return false;
                x = (int)Math.Round(b.X + b.Width / 2);
                y = (int)Math.Round((s.Y.Number(point) >= 0) ^ (grp.index == 0 ? Y : Y2).Reversed ? b.Top : b.Bottom);
                return true;
            }
            return DataCoordToCoord(grp, PlotX(grp, s, point), s.Y.Number(point), ref x, ref y);
        }

        public Rectangle DataIndexToRect(ChartGroup grp, int series, int point)
        {
            if (!ValidPoint(grp, series, point)) return Rectangle.Empty;
            if (Mode == LayoutMode.Pie)
            {
                Slice sl;
                if (!Slices.TryGetValue(Key(series, point), out sl) || sl.Sweep <= 0) return Rectangle.Empty;
                Pie pie = Pies[sl.PieIndex];
                double a = sl.Start * Math.PI / 180.0;
                int sx = (int)Math.Round(pie.Center.X + pie.Radius * Math.Cos(a));
                int sy = (int)Math.Round(pie.Center.Y + pie.Radius * Math.Sin(a));
                int start = (int)Math.Round(((sl.Start % 360) + 360) % 360);
                return new Rectangle(sx, sy, start, Math.Max(1, (int)Math.Round(sl.Sweep)));
            }
            if (grp.ChartType == Chart2DTypeEnum.Bar && Mode == LayoutMode.Cartesian)
            {
                RectangleF b;
                if (!Bars.TryGetValue(Key(grp.index, series, point), out b)) return Rectangle.Empty;
                return Rectangle.Round(b);
            }
            int x = 0, y = 0;
            if (!DataIndexToCoord(grp, series, point, ref x, ref y)) return Rectangle.Empty;
            return new Rectangle(x - SymbolHalf, y - SymbolHalf, 2 * SymbolHalf + 1, 2 * SymbolHalf + 1);
        }

        static double FocusDistance(double dx, double dy, CoordinateFocusEnum focus)
        {
            return focus == CoordinateFocusEnum.XCoord ? Math.Abs(dx) : focus == CoordinateFocusEnum.YCoord ? Math.Abs(dy) : Math.Sqrt(dx * dx + dy * dy);
        }

        public bool CoordToDataIndex(ChartGroup grp, int x, int y, CoordinateFocusEnum focus, ref int series, ref int point, ref int distance)
        {
            if (!Drawn[grp.index]) return false;
            ChartDataSeriesCollection list = grp.ChartData.SeriesList;

            if (Mode == LayoutMode.Pie)
            {
                // the pie nearest to the pixel, then the slice at the pixel's angle
                int best = -1;
                double bestD = double.MaxValue;
                for (int p = 0; p < Pies.Count; p++)
                {
                    if (!(Pies[p].Total > 0)) continue;
                    double dx = x - Pies[p].Center.X, dy = y - Pies[p].Center.Y;
                    double d = Math.Sqrt(dx * dx + dy * dy);
                    if (d < bestD) { bestD = d; best = p; }
                }
                if (best < 0) return false;
                Pie pie = Pies[best];
                double angle = Math.Atan2(y - pie.Center.Y, x - pie.Center.X) * 180.0 / Math.PI;
                Slice found = null, last = null;
                foreach (Slice sl in pie.Slices)
                {
                    if (sl.Sweep <= 0) continue;
                    last = sl;
                    double rel = ((angle - sl.Start) % 360 + 360) % 360;
                    if (rel < sl.Sweep) { found = sl; break; }
                }
                if (found == null) found = last;
                if (found == null) return false;
                series = found.Series; point = found.Point;
                distance = (int)Math.Round(Math.Max(0, bestD - pie.Radius));
                return true;
            }

            bool any = false;
            double bestFocus = double.MaxValue, bestOther = double.MaxValue;
            for (int si = 0; si < list.Count; si++)
            {
                ChartDataSeries s = list[si];
                if (!IsDrawn(s)) continue;
                for (int p = 0; p < s.Length; p++)
                {
                    double dx, dy;
                    if (grp.ChartType == Chart2DTypeEnum.Bar && Mode == LayoutMode.Cartesian)
                    {
                        RectangleF b;
                        if (!Bars.TryGetValue(Key(grp.index, si, p), out b)) continue;
                        dx = x < b.Left ? b.Left - x : x > b.Right ? x - b.Right : 0;
                        dy = y < b.Top ? b.Top - y : y > b.Bottom ? y - b.Bottom : 0;
                    }
                    else
                    {
                        int px = 0, py = 0;
                        if (!DataIndexToCoord(grp, si, p, ref px, ref py)) continue;
                        dx = x - px; dy = y - py;
                    }
                    double f = FocusDistance(dx, dy, focus);
                    double o = Math.Sqrt(dx * dx + dy * dy);
                    if (f < bestFocus - 1e-9 || (Math.Abs(f - bestFocus) <= 1e-9 && o < bestOther))
                    {
                        bestFocus = f; bestOther = o;
                        series = si; point = p; distance = (int)Math.Round(f);
                        any = true;
                    }
                }
            }
            return any;
        }
    }
}
