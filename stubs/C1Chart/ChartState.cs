// Stands in for the ComponentOne chart engine (C1.Win.C1Chart):
// the chart's state as XML, for C1Chart.SaveChartToString / LoadChartFromString (a web page keeps it in its view state).
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace C1.Win.C1Chart
{
    internal static class ChartState
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        internal static string Save(C1Chart c)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings ws = new XmlWriterSettings { OmitXmlDeclaration = true };
            using (XmlWriter w = XmlWriter.Create(sb, ws))
            {
                w.WriteStartElement("Chart");
                w.WriteAttributeString("w", c.Size.Width.ToString(Inv));
                w.WriteAttributeString("h", c.Size.Height.ToString(Inv));
                WriteTitle(w, "Header", c.Header);
                WriteTitle(w, "Footer", c.Footer);
                w.WriteStartElement("Legend");
                w.WriteAttributeString("visible", B(c.Legend.Visible));
                w.WriteEndElement();
                foreach (Axis a in c.ChartArea.Axes)
                {
                    w.WriteStartElement("Axis");
                    w.WriteAttributeString("kind", a.kind.ToString(Inv));
                    w.WriteAttributeString("text", a.Text);
                    w.WriteAttributeString("visible", B(a.Visible));
                    w.WriteAttributeString("reversed", B(a.Reversed));
                    w.WriteAttributeString("autoMin", B(a.AutoMin));
                    w.WriteAttributeString("autoMax", B(a.AutoMax));
                    w.WriteAttributeString("autoMajor", B(a.AutoMajor));
                    w.WriteAttributeString("min", D(a.FixedMin));
                    w.WriteAttributeString("max", D(a.FixedMax));
                    w.WriteAttributeString("unit", D(a.FixedUnit));
                    w.WriteAttributeString("anno", ((int)a.AnnoMethod).ToString(Inv));
                    foreach (ValueLabel v in a.ValueLabels)
                    {
                        w.WriteStartElement("VL");
                        w.WriteAttributeString("v", D(v.NumericValue));
                        w.WriteAttributeString("t", v.Text);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                foreach (ChartGroup g in c.ChartGroups)
                {
                    w.WriteStartElement("Group");
                    w.WriteAttributeString("type", ((int)g.ChartType).ToString(Inv));
                    w.WriteAttributeString("visible", B(g.Visible));
                    w.WriteAttributeString("pDeg", B(g.Polar.Degrees));
                    w.WriteAttributeString("pStart", D(g.Polar.Start));
                    w.WriteAttributeString("rDeg", B(g.Radar.Degrees));
                    w.WriteAttributeString("rStart", D(g.Radar.Start));
                    w.WriteAttributeString("rFilled", B(g.Radar.Filled));
                    foreach (ChartDataSeries s in g.ChartData.SeriesList)
                    {
                        w.WriteStartElement("Series");
                        w.WriteAttributeString("label", s.Label);
                        w.WriteAttributeString("display", ((int)s.Display).ToString(Inv));
                        WriteArray(w, "X", s.X);
                        WriteArray(w, "Y", s.Y);
                        WriteArray(w, "Y1", s.Y1);
                        WriteArray(w, "Y2", s.Y2);
                        WriteArray(w, "Y3", s.Y3);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                foreach (Label l in c.ChartLabels.LabelsCollection)
                {
                    w.WriteStartElement("Label");
                    w.WriteAttributeString("name", l.Name);
                    w.WriteAttributeString("text", l.Text);
                    w.WriteAttributeString("visible", B(l.Visible));
                    w.WriteAttributeString("offset", l.Offset.ToString(Inv));
                    w.WriteAttributeString("attach", ((int)l.AttachMethod).ToString(Inv));
                    w.WriteAttributeString("g", l.AttachMethodData.GroupIndex.ToString(Inv));
                    w.WriteAttributeString("s", l.AttachMethodData.SeriesIndex.ToString(Inv));
                    w.WriteAttributeString("p", l.AttachMethodData.PointIndex.ToString(Inv));
                    w.WriteAttributeString("x", D(l.AttachMethodData.X));
                    w.WriteAttributeString("y", D(l.AttachMethodData.Y));
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            return sb.ToString();
        }

        internal static void Load(C1Chart c, string state)
        {
            if (string.IsNullOrEmpty(state)) return;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(state);
            XmlElement root = doc.DocumentElement;
            c.Size = new Size(I(root, "w"), I(root, "h"));
            int gi = 0;
            foreach (XmlNode n in root.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e == null) continue;
                switch (e.Name)
                {
                    case "Header": ReadTitle(e, c.Header); break;
                    case "Footer": ReadTitle(e, c.Footer); break;
                    case "Legend": c.Legend.Visible = Bool(e, "visible"); break;
                    case "Axis":
                        {
                            Axis a = c.ChartArea.Axes[I(e, "kind")];
                            a.Text = e.GetAttribute("text");
                            a.Visible = Bool(e, "visible");
                            a.Reversed = Bool(e, "reversed");
                            a.Min = Dbl(e, "min");
                            a.Max = Dbl(e, "max");
                            a.UnitMajor = Dbl(e, "unit");
                            a.AutoMin = Bool(e, "autoMin");
                            a.AutoMax = Bool(e, "autoMax");
                            a.AutoMajor = Bool(e, "autoMajor");
                            a.AnnoMethod = (AnnotationMethodEnum)I(e, "anno");
                            foreach (XmlNode vn in e.ChildNodes)
                            {
                                XmlElement v = vn as XmlElement;
                                if (v != null) a.ValueLabels.Add(Dbl(v, "v"), v.GetAttribute("t"));
                            }
                            break;
                        }
                    case "Group":
                        {
                            if (gi >= c.ChartGroups.Count) break;
                            ChartGroup g = c.ChartGroups[gi++];
                            g.ChartType = (Chart2DTypeEnum)I(e, "type");
                            g.Visible = Bool(e, "visible");
                            g.Polar.Degrees = Bool(e, "pDeg");
                            g.Polar.Start = Dbl(e, "pStart");
                            g.Radar.Degrees = Bool(e, "rDeg");
                            g.Radar.Start = Dbl(e, "rStart");
                            g.Radar.Filled = Bool(e, "rFilled");
                            foreach (XmlNode sn in e.ChildNodes)
                            {
                                XmlElement se = sn as XmlElement;
                                if (se == null) continue;
                                ChartDataSeries s = g.ChartData.SeriesList.AddNewSeries();
                                s.Label = se.GetAttribute("label");
                                s.Display = (SeriesDisplayEnum)I(se, "display");
                                foreach (XmlNode an in se.ChildNodes)
                                {
                                    XmlElement ae = an as XmlElement;
                                    if (ae == null) continue;
                                    ChartDataArray arr = ae.Name == "X" ? s.X : ae.Name == "Y" ? s.Y : ae.Name == "Y1" ? s.Y1 : ae.Name == "Y2" ? s.Y2 : s.Y3;
                                    ReadArray(ae, arr);
                                }
                            }
                            break;
                        }
                    case "Label":
                        {
                            Label l = c.ChartLabels.LabelsCollection.AddNewLabel();
                            l.Name = e.GetAttribute("name");
                            l.Text = e.GetAttribute("text");
                            l.Visible = Bool(e, "visible");
                            l.Offset = I(e, "offset");
                            l.AttachMethod = (AttachMethodEnum)I(e, "attach");
                            l.AttachMethodData.GroupIndex = I(e, "g");
                            l.AttachMethodData.SeriesIndex = I(e, "s");
                            l.AttachMethodData.PointIndex = I(e, "p");
                            l.AttachMethodData.X = Dbl(e, "x");
                            l.AttachMethodData.Y = Dbl(e, "y");
                            break;
                        }
                }
            }
        }

        static void WriteTitle(XmlWriter w, string name, Title t)
        {
            w.WriteStartElement(name);
            w.WriteAttributeString("text", t.Text);
            w.WriteAttributeString("visible", B(t.Visible));
            w.WriteEndElement();
        }

        static void ReadTitle(XmlElement e, Title t)
        {
            t.Text = e.GetAttribute("text");
            t.Visible = Bool(e, "visible");
        }

        // each value keeps its type: n null, d double, f float, i int, l long, m decimal, t DateTime, b bool, s string
        static void WriteArray(XmlWriter w, string name, ChartDataArray a)
        {
            if (a.Length == 0) return;
            w.WriteStartElement(name);
            foreach (object o in a)
            {
                w.WriteStartElement("v");
                string k, v;
                if (o == null || o is DBNull) { k = "n"; v = ""; }
                else if (o is double) { k = "d"; v = D((double)o); }
                else if (o is float) { k = "f"; v = ((float)o).ToString("R", Inv); }
                else if (o is int || o is short || o is byte) { k = "i"; v = Convert.ToInt32(o).ToString(Inv); }
                else if (o is long) { k = "l"; v = ((long)o).ToString(Inv); }
                else if (o is decimal) { k = "m"; v = ((decimal)o).ToString(Inv); }
                else if (o is DateTime) { k = "t"; v = ((DateTime)o).Ticks.ToString(Inv); }
                else if (o is bool) { k = "b"; v = B((bool)o); }
                else { k = "s"; v = Convert.ToString(o, Inv); }
                w.WriteAttributeString("k", k);
                w.WriteString(v);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        static void ReadArray(XmlElement e, ChartDataArray a)
        {
            int i = 0;
            foreach (XmlNode n in e.ChildNodes)
            {
                XmlElement v = n as XmlElement;
                if (v == null) continue;
                string s = v.InnerText;
                object o;
                switch (v.GetAttribute("k"))
                {
                    case "n": o = null; break;
                    case "d": o = double.Parse(s, Inv); break;
                    case "f": o = float.Parse(s, Inv); break;
                    case "i": o = int.Parse(s, Inv); break;
                    case "l": o = long.Parse(s, Inv); break;
                    case "m": o = decimal.Parse(s, Inv); break;
                    case "t": o = new DateTime(long.Parse(s, Inv)); break;
                    case "b": o = s == "1"; break;
                    default: o = s; break;
                }
                a[i++] = o;
            }
        }

        static string B(bool b) { return b ? "1" : "0"; }
        static string D(double d) { return d.ToString("R", Inv); }
        static bool Bool(XmlElement e, string a) { return e.GetAttribute(a) == "1"; }
        static int I(XmlElement e, string a)
        {
            int i;
            return int.TryParse(e.GetAttribute(a), NumberStyles.Integer, Inv, out i) ? i : 0;
        }
        static double Dbl(XmlElement e, string a)
        {
            double d;
            return double.TryParse(e.GetAttribute(a), NumberStyles.Float, Inv, out d) ? d : 0;
        }
    }
}
