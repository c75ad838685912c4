using System;
using System.Data;
using System.Globalization;
using C1.Win.C1Chart;

namespace ZDClass
{
	/// <summary>
	/// 图表工具：初始化图表、把数据视图的一列绑定为一条数据系列
	/// </summary>
	public partial class Tools
	{
		/// <summary>
		/// 初始化图表：标题、X/Y 轴标题，显示图例，清空原有的数据系列与 X 轴标签
		/// </summary>
		public void C1WebChartInit(C1.Web.C1WebChart.C1WebChart chart, string header, string xTitle, string yTitle)
		{
			chart.Header.Text = header;
			chart.Header.Visible = true;
			chart.Footer.Visible = true;
			chart.Legend.Visible = true;
			chart.ChartArea.AxisX.Text = xTitle;
			chart.ChartArea.AxisY.Text = yTitle;
			chart.ChartArea.AxisX.ValueLabels.Clear();
			chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;
			foreach (ChartGroup group in chart.ChartGroups)
				group.ChartData.SeriesList.Clear();
		}

		/// <summary>
		/// 把 dv 的 valueCol 列绑定为第 series 条数据系列（名称 label，显示在图例中），
		/// X 值为行号 1, 2, ...（空值画为断点）
		/// </summary>
		public void BindSeries(C1.Web.C1WebChart.C1WebChart chart, int series, DataView dv, string valueCol, string label)
		{
			BindSeries(chart, series, dv, valueCol, label, null);
		}

		/// <summary>
		/// 同上，并以 dv 的 xCol 列作为 X 轴标签（日期显示为 yyyy-MM-dd）
		/// </summary>
		public void BindSeries(C1.Web.C1WebChart.C1WebChart chart, int series, DataView dv, string valueCol, string label, string xCol)
		{
			ChartDataSeriesCollection list = chart.ChartGroups[0].ChartData.SeriesList;
			while (list.Count <= series)
				list.AddNewSeries();
			ChartDataSeries s = list[series];

			int n = dv == null ? 0 : dv.Count;
			object[] x = new object[n];
			object[] y = new object[n];
			for (int i = 0; i < n; i++)
			{
				x[i] = i + 1;
				object v = dv[i][valueCol];
				y[i] = v == null || v is DBNull ? double.NaN : Convert.ToDouble(v, CultureInfo.InvariantCulture);
			}
			s.Label = label ?? string.Empty;
			s.X.CopyDataIn(x);
			s.Y.CopyDataIn(y);

			if (!string.IsNullOrEmpty(xCol))
			{
				Axis axis = chart.ChartArea.AxisX;
				axis.ValueLabels.Clear();
				for (int i = 0; i < n; i++)
					axis.ValueLabels.Add(i + 1, XText(dv[i][xCol]));
				axis.AnnoMethod = AnnotationMethodEnum.ValueLabels;
			}
		}

		private static string XText(object v)
		{
			if (v == null || v is DBNull) return string.Empty;
			if (v is DateTime)
			{
				DateTime d = (DateTime)v;
				return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd") : d.ToString("yyyy-MM-dd HH:mm");
			}
			return Convert.ToString(v).Trim();
		}
	}
}
