namespace C1.Web.C1WebChartBase
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;

	/// <summary>
	/// Small helpers of the image map code: empty tests, rounding, and the polygons of pie slices and ring sectors.
	/// </summary>
	internal static class AreaMath
	{
		/// <summary>Degrees to radians.</summary>
		internal const double DegreesToRadians = Math.PI / 180.0;

		internal static bool IsEmpty(string s)
		{
			return s == null || s.Length == 0;
		}

		internal static int Round(float v)
		{
			return (int)Math.Round(v);
		}

		internal static int Round(double v)
		{
			return (int)Math.Round(v);
		}

		/// <summary>
		/// The polygon of a pie slice. <paramref name="start"/> is the point of the circle where the slice begins,
		/// <paramref name="startAngle"/> and <paramref name="sweep"/> its angles in degrees (clockwise from the x axis),
		/// as ChartGroup.DataIndexToRect gives them; <paramref name="flatRadius"/> is the vertical radius (a tilted pie).
		/// </summary>
		internal static Point[] PieSlice(Point start, int startAngle, int sweep, int radius, int flatRadius)
		{
			double a0 = startAngle * DegreesToRadians;
			double cx = start.X - radius * Math.Cos(a0);
			double cy = start.Y - flatRadius * Math.Sin(a0);
			List<Point> pts = new List<Point>();
			bool full = sweep >= 360;
			if (!full) pts.Add(new Point(Round(cx), Round(cy)));
			int steps = Math.Max(1, (int)Math.Ceiling(Math.Min(sweep, 360) / 10.0));
			for (int i = 0; i <= steps; i++)
			{
				if (full && i == steps) break;
				double a = (startAngle + Math.Min(sweep, 360) * (double)i / steps) * DegreesToRadians;
				pts.Add(new Point(Round(cx + radius * Math.Cos(a)), Round(cy + flatRadius * Math.Sin(a))));
			}
			return pts.ToArray();
		}

		/// <summary>
		/// The polygon of one of the eight 45-degree sectors of the ring between two radii around a centre,
		/// with a point every <paramref name="step"/> degrees along each arc.
		/// </summary>
		internal static Point[] RingSector(Point center, int outerRadius, int innerRadius, int step, int sector)
		{
			double a0 = sector * 45.0, a1 = a0 + 45.0;
			int n = Math.Max(1, (int)Math.Ceiling(45.0 / Math.Max(1, step)));
			List<Point> pts = new List<Point>();
			for (int i = 0; i <= n; i++)
			{
				double a = (a0 + (a1 - a0) * i / n) * DegreesToRadians;
				pts.Add(new Point(Round(center.X + outerRadius * Math.Cos(a)), Round(center.Y - outerRadius * Math.Sin(a))));
			}
			for (int i = n; i >= 0; i--)
			{
				double a = (a0 + (a1 - a0) * i / n) * DegreesToRadians;
				pts.Add(new Point(Round(center.X + innerRadius * Math.Cos(a)), Round(center.Y - innerRadius * Math.Sin(a))));
			}
			return pts.ToArray();
		}
	}
}
