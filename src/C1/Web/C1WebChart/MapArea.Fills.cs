using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Web.C1WebChart
{
	/// <summary>
	/// The MapArea parts that MapArea.cs calls but does not hold: the areas of the chart labels and
	/// the polygons of filled series (area charts, filled radar charts).
	/// </summary>
	public partial class MapArea
	{
		/// <summary>One rectangle per visible chart label.</summary>
		protected override string[] getLabelHtmlAreas()
		{
			C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
			if (chart == null) return null;
			List<string> areas = new List<string>();
			foreach (C1.Win.C1Chart.Label label in chart.ChartLabels.LabelsCollection)
			{
				if (!label.Visible) continue;
				Rectangle rect = label.Bounds;
				if (rect.IsEmpty) continue;
				SetLabelKeywords(label);
				cachedRect = rect;
				shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRectangle;
				string html = getHtmlArea();
				if (!C1.Web.C1WebChartBase.AreaMath.IsEmpty(html))
					areas.Add(html);
			}
			return areas.ToArray();
		}

		/// <summary>
		/// Computes the filled polygons (in image pixels) of a series and keeps them in filledPolygons:
		/// a radar series is one polygon through its points; an area series is one polygon per run of points
		/// between holes, closed along the base line. Returns how many there are.
		/// </summary>
		private int ComputeFilledPolygons(C1.Win.C1Chart.ChartGroup group, int seriesIndex)
		{
			C1.Win.C1Chart.ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;
			if (filledPolygons == null || filledPolygons.Length != seriesList.Count)
				filledPolygons = new ArrayList[seriesList.Count];
			ArrayList polygons = new ArrayList();
			filledPolygons[seriesIndex] = polygons;
			C1.Win.C1Chart.ChartDataSeries series = seriesList[seriesIndex];

			List<DataPoint> run = new List<DataPoint>();
			for (int pointIndex = 0; pointIndex <= series.Length; pointIndex++)
			{
				int x = 0;
				int y = 0;
				if (pointIndex < series.Length && group.DataIndexToCoord(seriesIndex, pointIndex, ref x, ref y))
				{
					run.Add(new DataPoint(x, y));
					continue;
				}
				if (group.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.Radar)
				{
					if (pointIndex < series.Length) continue; // a radar polygon skips its holes
					if (run.Count > 2) polygons.Add(run.ToArray());
				}
				else if (run.Count > 1)
				{
					int baseY = BaseLine(group, run[0]);
					run.Add(new DataPoint(run[run.Count - 1].XValue, baseY));
					run.Add(new DataPoint(run[0].XValue, baseY));
					polygons.Add(run.ToArray());
				}
				run = new List<DataPoint>();
			}
			return polygons.Count;
		}

		/// <summary>The pixel row of the value 0 (or of the nearest end of the axis).</summary>
		private int BaseLine(C1.Win.C1Chart.ChartGroup group, DataPoint near)
		{
			C1.Win.C1Chart.C1Chart chart = (C1.Win.C1Chart.C1Chart)OwnerChart.Chart;
			C1.Win.C1Chart.Axis axisY = group == chart.ChartGroups.Group1 ? chart.ChartArea.AxisY2 : chart.ChartArea.AxisY;
			double dataX = 0;
			double dataY = 0;
			group.CoordToDataCoord((int)near.XValue, (int)near.YValue, ref dataX, ref dataY);
			int x = 0;
			int y = (int)near.YValue;
			group.DataCoordToCoord(dataX, ClampToAxis(0, axisY), ref x, ref y);
			return y;
		}

		/// <summary>Adds the polygons of the filled series of an area chart, from index on; returns the next index.</summary>
		private int AddAreaChartAreas(string[] areas, int index, C1.Win.C1Chart.ChartGroup group)
		{
			C1.Win.C1Chart.ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;
			ClearPointKeywords();
			for (int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
			{
				if (!IsPlotted(seriesList[seriesIndex])) continue;
				Keywords["#TEXT"] = seriesList[seriesIndex].Label;
				Keywords["#ISERIES"] = seriesIndex;
				ComputeFilledPolygons(group, seriesIndex);
				foreach (DataPoint[] polygon in filledPolygons[seriesIndex])
				{
					if (index >= areas.Length) return index;
					areas[index] = string.Empty;
					int[] coords = new int[polygon.Length * 2];
					for (int k = 0; k < polygon.Length; k++)
					{
						coords[k * 2] = (int)polygon[k].XValue;
						coords[k * 2 + 1] = (int)polygon[k].YValue;
					}
					shapeKind = C1.Web.C1WebChartBase.ChartAreaKind.baseRegion;
					coordValues = coords;
					string html = getHtmlArea();
					if (!C1.Web.C1WebChartBase.AreaMath.IsEmpty(html))
						areas[index] = html;
					index++;
				}
			}
			return index;
		}
	}
}
