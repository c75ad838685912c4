// Stands in for the ComponentOne chart engine (C1.Win.C1Chart):
// draws a laid-out chart with System.Drawing (GDI+; libgdiplus on Mono).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace C1.Win.C1Chart
{
    internal static class ChartRenderer
    {
        /// <summary>libgdiplus (with pango) draws text from one thread at a time: every drawing holds this lock.</summary>
        internal static readonly object Gdi = new object();

        static readonly Color Grid = Color.FromArgb(0xE2, 0xE2, 0xE2);
        static readonly Color Frame = Color.FromArgb(0x90, 0x90, 0x90);

        static Color Dark(Color c) { return Color.FromArgb(c.R * 7 / 10, c.G * 7 / 10, c.B * 7 / 10); }

        static StringFormat Format(StringAlignment h, StringAlignment v)
        {
            return new StringFormat { Alignment = h, LineAlignment = v };
        }

        internal static void Draw(C1Chart c, ChartLayout l, Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.Clear(Color.White);
            using (Pen p = new Pen(Frame)) g.DrawRectangle(p, 0, 0, l.Size.Width - 1, l.Size.Height - 1);

            using (StringFormat center = Format(StringAlignment.Center, StringAlignment.Near))
            {
                if (!l.Header.IsEmpty) g.DrawString(c.Header.Text, l.Fonts.Header, Brushes.Black, l.Header, center);
                if (!l.Footer.IsEmpty) g.DrawString(c.Footer.Text, l.Fonts.Footer, Brushes.Black, l.Footer, center);
            }

            if (l.Mode == LayoutMode.Pie) DrawPies(c, l, g);
            else if (l.Mode == LayoutMode.Circular) DrawCircular(c, l, g);
            else DrawCartesian(c, l, g);

            DrawLegend(l, g);
            DrawLabels(c, l, g);
        }

        // ------------------------------------------------------------ line, bar, area

        static void DrawCartesian(C1Chart c, ChartLayout l, Graphics g)
        {
            Rectangle plot = l.Plot;
            Axis ax = c.ChartArea.AxisX, ay = c.ChartArea.AxisY, ay2 = c.ChartArea.AxisY2;
            g.FillRectangle(Brushes.White, plot);
            using (Pen grid = new Pen(Grid))
                foreach (KeyValuePair<double, string> t in l.Y.Ticks)
                {
                    float y = (float)l.YToPx(l.Y, t.Key);
                    g.DrawLine(grid, plot.Left, y, plot.Right, y);
                }

            // data, clipped to the plot (a little wider, so that symbols on its edges show whole)
            GraphicsState state = g.Save();
            Rectangle clip = plot;
            clip.Inflate(6, 6);
            g.SetClip(clip);
            for (int gi = 0; gi < 2; gi++)
            {
                if (!l.Drawn[gi]) continue;
                ChartGroup grp = c.ChartGroups[gi];
                AxisScale ys = gi == 0 ? l.Y : l.Y2;
                for (int si = 0; si < grp.ChartData.SeriesList.Count; si++)
                {
                    ChartDataSeries s = grp.ChartData.SeriesList[si];
                    if (!ChartLayout.IsDrawn(s)) continue;
                    Color color = l.SeriesColor(gi, si);
                    if (grp.ChartType == Chart2DTypeEnum.Bar)
                    {
                        using (Brush b = new SolidBrush(color))
                        using (Pen p = new Pen(Dark(color)))
                            for (int pt = 0; pt < s.Length; pt++)
                            {
                                RectangleF r;
                                if (!l.Bars.TryGetValue(ChartLayout.Key(gi, si, pt), out r)) continue;
                                g.FillRectangle(b, r);
                                g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
                            }
                        continue;
                    }
                    List<List<PointF>> parts = Segments(l, grp, s, ys);
                    if (grp.ChartType == Chart2DTypeEnum.Area)
                    {
                        float baseY = (float)l.YToPx(ys, Math.Max(ys.Min, Math.Min(ys.Max, 0)));
                        using (Brush b = new SolidBrush(Color.FromArgb(110, color)))
                            foreach (List<PointF> part in parts)
                            {
                                if (part.Count < 2) continue;
                                List<PointF> poly = new List<PointF>(part);
                                poly.Add(new PointF(part[part.Count - 1].X, baseY));
                                poly.Add(new PointF(part[0].X, baseY));
                                g.FillPolygon(b, poly.ToArray());
                            }
                    }
                    using (Pen p = new Pen(color, 2f) { LineJoin = LineJoin.Round })
                        foreach (List<PointF> part in parts)
                            if (part.Count > 1) g.DrawLines(p, part.ToArray());
                    if (grp.ChartType == Chart2DTypeEnum.XYPlot)
                        foreach (List<PointF> part in parts)
                            foreach (PointF pt in part) Symbol(g, pt, color);
                }
            }
            g.Restore(state);

            using (Pen frame = new Pen(Frame)) g.DrawRectangle(frame, plot);
            using (Pen black = new Pen(Color.Black))
            using (StringFormat right = Format(StringAlignment.Far, StringAlignment.Center))
            using (StringFormat left = Format(StringAlignment.Near, StringAlignment.Center))
            using (StringFormat below = Format(StringAlignment.Center, StringAlignment.Near))
            {
                if (ay.Visible)
                {
                    g.DrawLine(black, plot.Left, plot.Top, plot.Left, plot.Bottom);
                    foreach (KeyValuePair<double, string> t in l.Y.Ticks)
                    {
                        float y = (float)l.YToPx(l.Y, t.Key);
                        g.DrawLine(black, plot.Left - 4, y, plot.Left, y);
                        g.DrawString(t.Value, l.Fonts.Axis, Brushes.Black, new RectangleF(l.ChartArea.Left, y - 10, plot.Left - 6 - l.ChartArea.Left, 20), right);
                    }
                    VerticalTitle(g, ay.Text, l.Fonts.Title, l.TitleRects[1], -90);
                }
                if (ay2.Visible)
                {
                    g.DrawLine(black, plot.Right, plot.Top, plot.Right, plot.Bottom);
                    foreach (KeyValuePair<double, string> t in l.Y2.Ticks)
                    {
                        float y = (float)l.YToPx(l.Y2, t.Key);
                        g.DrawLine(black, plot.Right, y, plot.Right + 4, y);
                        g.DrawString(t.Value, l.Fonts.Axis, Brushes.Black, new RectangleF(plot.Right + 6, y - 10, l.ChartArea.Right - plot.Right - 6, 20), left);
                    }
                    VerticalTitle(g, ay2.Text, l.Fonts.Title, l.TitleRects[2], 90);
                }
                if (ax.Visible)
                {
                    float axisY = (float)Math.Max(plot.Top, Math.Min(plot.Bottom, l.YToPx(l.Y, Math.Max(l.Y.Min, Math.Min(l.Y.Max, 0)))));
                    if (l.Y.Min >= 0 || l.Y.Max <= 0) axisY = plot.Bottom;
                    g.DrawLine(black, plot.Left, axisY, plot.Right, axisY);
                    // annotate every k-th value so that the texts do not overlap
                    int count = l.X.Ticks.Count, widest = 0;
                    foreach (KeyValuePair<double, string> t in l.X.Ticks)
                        widest = Math.Max(widest, (int)Math.Ceiling(g.MeasureString(t.Value, l.Fonts.Axis).Width));
                    double step = count > 1 ? Math.Abs(l.XToPx(l.X.Ticks[1].Key) - l.XToPx(l.X.Ticks[0].Key)) : plot.Width;
                    int every = step > 0 ? Math.Max(1, (int)Math.Ceiling((widest + 6) / step)) : 1;
                    for (int i = 0; i < count; i++)
                    {
                        float x = (float)l.XToPx(l.X.Ticks[i].Key);
                        g.DrawLine(black, x, plot.Bottom, x, plot.Bottom + 4);
                        if (i % every != 0) continue;
                        float w = (float)Math.Max(step * every, widest + 4);
                        g.DrawString(l.X.Ticks[i].Value, l.Fonts.Axis, Brushes.Black, new RectangleF(x - w / 2, plot.Bottom + 6, w, l.Fonts.Axis.GetHeight(g) + 2), below);
                    }
                    if (!l.TitleRects[0].IsEmpty) g.DrawString(ax.Text, l.Fonts.Title, Brushes.Black, l.TitleRects[0], below);
                }
            }
        }

        static List<List<PointF>> Segments(ChartLayout l, ChartGroup grp, ChartDataSeries s, AxisScale ys)
        {
            List<List<PointF>> parts = new List<List<PointF>>();
            List<PointF> cur = new List<PointF>();
            for (int p = 0; p < s.Length; p++)
            {
                double x = ChartLayout.XOf(s, p), y = s.Y.Number(p);
                if (double.IsNaN(x) || double.IsNaN(y) || double.IsInfinity(y))
                {
                    if (s.Display != SeriesDisplayEnum.ExcludeHoles && cur.Count > 0) { parts.Add(cur); cur = new List<PointF>(); }
                    continue;
                }
                cur.Add(new PointF((float)l.XToPx(x), (float)l.YToPx(ys, y)));
            }
            if (cur.Count > 0) parts.Add(cur);
            return parts;
        }

        static void Symbol(Graphics g, PointF p, Color color)
        {
            using (Brush b = new SolidBrush(color))
                g.FillEllipse(b, p.X - 3.5f, p.Y - 3.5f, 7, 7);
            g.DrawEllipse(Pens.White, p.X - 3.5f, p.Y - 3.5f, 7, 7);
        }

        static void VerticalTitle(Graphics g, string text, Font f, Rectangle r, float angle)
        {
            if (r.IsEmpty || string.IsNullOrEmpty(text)) return;
            GraphicsState st = g.Save();
            g.TranslateTransform(r.X + r.Width / 2f, r.Y + r.Height / 2f);
            g.RotateTransform(angle);
            using (StringFormat sf = Format(StringAlignment.Center, StringAlignment.Center))
                g.DrawString(text, f, Brushes.Black, new RectangleF(-r.Height / 2f - 2, -r.Width / 2f - 2, r.Height + 4, r.Width + 4), sf);
            g.Restore(st);
        }

        // ------------------------------------------------------------ pie

        static void DrawPies(C1Chart c, ChartLayout l, Graphics g)
        {
            ChartGroup grp = l.PieGroup;
            if (grp == null) return;
            using (StringFormat below = Format(StringAlignment.Center, StringAlignment.Near))
                for (int p = 0; p < l.Pies.Count; p++)
                {
                    Pie pie = l.Pies[p];
                    RectangleF box = new RectangleF(pie.Center.X - pie.Radius, pie.Center.Y - pie.Radius, 2 * pie.Radius, 2 * pie.Radius);
                    if (pie.Total > 0)
                        foreach (Slice sl in pie.Slices)
                        {
                            if (sl.Sweep <= 0) continue;
                            using (Brush b = new SolidBrush(sl.Color))
                            {
                                if (sl.Sweep >= 359.99f) g.FillEllipse(b, box);
                                else g.FillPie(b, box.X, box.Y, box.Width, box.Height, sl.Start, sl.Sweep);
                            }
                            if (sl.Sweep < 359.99f)
                                using (Pen w = new Pen(Color.White, 1.5f)) g.DrawPie(w, box.X, box.Y, box.Width, box.Height, sl.Start, sl.Sweep);
                        }
                    using (Pen frame = new Pen(Frame)) g.DrawEllipse(frame, box);
                    if (!string.IsNullOrEmpty(pie.Caption))
                        g.DrawString(pie.Caption, l.Fonts.Axis, Brushes.Black, pie.CaptionRect, below);
                }
        }

        // ------------------------------------------------------------ polar, radar

        static void DrawCircular(C1Chart c, ChartLayout l, Graphics g)
        {
            int gi = l.Drawn[0] ? 0 : 1;
            ChartGroup grp = c.ChartGroups[gi];
            Point ctr = l.Center;
            using (Pen grid = new Pen(Grid))
            using (Pen frame = new Pen(Frame))
            using (StringFormat cf = Format(StringAlignment.Center, StringAlignment.Center))
            using (StringFormat lf = Format(StringAlignment.Near, StringAlignment.Center))
            {
                foreach (KeyValuePair<double, string> t in l.Y.Ticks)
                {
                    double f = (t.Key - l.Y.Min) / (l.Y.Max - l.Y.Min);
                    if (l.Y.Reversed) f = 1 - f;
                    float r = (float)(l.Radius * f);
                    if (r > 0) g.DrawEllipse(grid, ctr.X - r, ctr.Y - r, 2 * r, 2 * r);
                    if (c.ChartArea.AxisY.Visible)
                        g.DrawString(t.Value, l.Fonts.Axis, Brushes.Black, new RectangleF(ctr.X + 2, ctr.Y - r - 8, 80, 16), lf);
                }
                g.DrawEllipse(frame, l.Circle);
                foreach (KeyValuePair<double, string> t in l.X.Ticks)
                {
                    int x = 0, y = 0;
                    if (!grp.DataCoordToCoord(t.Key, l.Y.Reversed ? l.Y.Min : l.Y.Max, ref x, ref y)) continue;
                    g.DrawLine(grid, ctr.X, ctr.Y, x, y);
                    if (!c.ChartArea.AxisX.Visible) continue;
                    double dx = x - ctr.X, dy = y - ctr.Y, d = Math.Max(1, Math.Sqrt(dx * dx + dy * dy));
                    float lx = (float)(x + dx / d * 14), ly = (float)(y + dy / d * 12);
                    g.DrawString(t.Value, l.Fonts.Axis, Brushes.Black, new RectangleF(lx - 50, ly - 8, 100, 16), cf);
                }
            }
            if (!l.TitleRects[0].IsEmpty)
                using (StringFormat below = Format(StringAlignment.Center, StringAlignment.Near))
                    g.DrawString(c.ChartArea.AxisX.Text, l.Fonts.Title, Brushes.Black, l.TitleRects[0], below);
            for (int si = 0; si < grp.ChartData.SeriesList.Count; si++)
            {
                ChartDataSeries s = grp.ChartData.SeriesList[si];
                if (!ChartLayout.IsDrawn(s)) continue;
                Color color = l.SeriesColor(gi, si);
                List<PointF> pts = new List<PointF>();
                for (int p = 0; p < s.Length; p++)
                {
                    int x = 0, y = 0;
                    if (grp.DataIndexToCoord(si, p, ref x, ref y)) pts.Add(new PointF(x, y));
                }
                if (pts.Count == 0) continue;
                if (grp.ChartType == Chart2DTypeEnum.Radar && pts.Count > 2)
                {
                    if (grp.Radar.Filled)
                        using (Brush b = new SolidBrush(Color.FromArgb(90, color))) g.FillPolygon(b, pts.ToArray());
                    using (Pen p = new Pen(color, 2f)) g.DrawPolygon(p, pts.ToArray());
                }
                else if (pts.Count > 1)
                    using (Pen p = new Pen(color, 2f)) g.DrawLines(p, pts.ToArray());
                foreach (PointF pt in pts) Symbol(g, pt, color);
            }
        }

        // ------------------------------------------------------------ legend, labels

        static void DrawLegend(ChartLayout l, Graphics g)
        {
            if (l.Legend.IsEmpty) return;
            g.FillRectangle(Brushes.White, l.Legend);
            using (Pen frame = new Pen(Frame)) g.DrawRectangle(frame, l.Legend);
            using (StringFormat sf = Format(StringAlignment.Near, StringAlignment.Center))
            {
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                foreach (LegendEntry e in l.LegendEntries)
                {
                    Rectangle r = e.Rect;
                    int my = r.Y + r.Height / 2;
                    if (e.Type == Chart2DTypeEnum.XYPlot || e.Type == Chart2DTypeEnum.Polar || e.Type == Chart2DTypeEnum.Radar)
                    {
                        using (Pen p = new Pen(e.Color, 2f)) g.DrawLine(p, r.X, my, r.X + 18, my);
                        Symbol(g, new PointF(r.X + 9, my), e.Color);
                    }
                    else
                        using (Brush b = new SolidBrush(e.Color)) g.FillRectangle(b, r.X + 2, my - 5, 14, 10);
                    g.DrawString(e.Text, l.Fonts.Legend, Brushes.Black, new RectangleF(r.X + 22, r.Y, r.Width - 22, r.Height), sf);
                }
            }
        }

        static void DrawLabels(C1Chart c, ChartLayout l, Graphics g)
        {
            using (StringFormat sf = Format(StringAlignment.Center, StringAlignment.Center))
            using (Pen frame = new Pen(Frame))
                foreach (KeyValuePair<Label, Rectangle> e in l.Labels)
                {
                    g.FillRectangle(Brushes.White, e.Value);
                    g.DrawRectangle(frame, e.Value);
                    g.DrawString(e.Key.Text, l.Fonts.Label, Brushes.Black, e.Value, sf);
                }
        }
    }
}
