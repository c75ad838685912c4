// Stands in for the ComponentOne chart engine (C1.Win.C1Chart):
// the chart itself. It draws its groups (line, bar, pie; area, polar and radar plainly) with System.Drawing
// and saves / loads its whole state as a string (SaveChartToString / LoadChartFromString).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace C1.Win.C1Chart
{
    public class C1Chart : IDisposable
    {
        Title header, footer;
        Legend legend;
        Area area;
        ChartGroups groups;
        ChartLabels labels;
        Size size = new Size(600, 400);
        int version;
        ChartLayout layout;
        internal int suspend;

        public C1Chart() { Init(); }

        void Init()
        {
            suspend++;
            header = new Title(this);
            footer = new Title(this);
            legend = new Legend(this);
            area = new Area(this);
            groups = new ChartGroups(this);
            labels = new ChartLabels(this);
            suspend--;
            layout = null;
        }

        /// <summary>Raised whenever a part of the chart changes.</summary>
        public event EventHandler ChartChanged;

        public Title Header { get { return header; } }
        public Title Footer { get { return footer; } }
        public Legend Legend { get { return legend; } }
        public Area ChartArea { get { return area; } }
        public ChartGroups ChartGroups { get { return groups; } }
        public ChartLabels ChartLabels { get { return labels; } }

        /// <summary>The size, in pixels, the chart is laid out and drawn at.</summary>
        public Size Size
        {
            get { return size; }
            set
            {
                Size s = new Size(Math.Max(50, value.Width), Math.Max(50, value.Height));
                if (s != size) { size = s; OnChanged(); }
            }
        }
        public int Width { get { return size.Width; } set { Size = new Size(value, size.Height); } }
        public int Height { get { return size.Height; } set { Size = new Size(size.Width, value); } }

        /// <summary>Empties the chart: no titles, series, labels; axes and groups back to their defaults.</summary>
        public void Reset()
        {
            Init();
            OnChanged();
        }

        internal void OnChanged()
        {
            if (suspend > 0) return;
            version++;
            layout = null;
            EventHandler h = ChartChanged;
            if (h != null) h(this, EventArgs.Empty);
        }

        internal ChartLayout GetLayout()
        {
            ChartLayout l = layout;
            if (l == null || l.Version != version || l.Size != size)
            {
                l = new ChartLayout(this, size, version);
                layout = l;
            }
            return l;
        }

        /// <summary>Draws the chart into a new bitmap of the given size (the format is the caller's to save it in).</summary>
        public Image GetImage(ImageFormat format, Size imageSize)
        {
            lock (ChartRenderer.Gdi)
            {
                Size = imageSize;
                ChartLayout l = GetLayout();
                Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(bmp))
                    ChartRenderer.Draw(this, l, g);
                return bmp;
            }
        }

        public Image GetImage(ImageFormat format) { return GetImage(format, size); }
        public Image GetImage() { return GetImage(ImageFormat.Png, size); }

        /// <summary>Draws the chart and writes it to a stream in the given format.</summary>
        public void SaveImage(Stream stream, ImageFormat format, Size imageSize)
        {
            using (Image img = GetImage(format, imageSize))
                img.Save(stream, format);
        }

        public void SaveImage(string fileName, ImageFormat format, Size imageSize)
        {
            using (FileStream fs = File.Create(fileName))
                SaveImage(fs, format, imageSize);
        }

        /// <summary>The whole state of the chart (titles, axes, groups, series data, labels) as XML.</summary>
        public string SaveChartToString() { return ChartState.Save(this); }

        /// <summary>Restores a state written by SaveChartToString.</summary>
        public void LoadChartFromString(string state)
        {
            int saved = suspend;
            suspend++;
            try
            {
                Init();
                ChartState.Load(this, state);
            }
            finally { suspend = saved; }
            OnChanged();
        }

        public void Dispose() { }
    }
}
