using System;

namespace KP.Calendars
{
	/// <summary>
	/// 农历日期（1900-2100）及二十四节气
	/// </summary>
	public class LunarDate
	{
		/// <summary>
		/// 1900-2100年农历年数据：低4位为闰月月份(0无闰月)，第4-15位为1-12月大小(1大30天,0小29天)，第16位为闰月大小
		/// </summary>
		private static readonly int[] LunarInfo = {
			0x04bd8,0x04ae0,0x0a570,0x054d5,0x0d260,0x0d950,0x16554,0x056a0,0x09ad0,0x055d2,//1900-1909
			0x04ae0,0x0a5b6,0x0a4d0,0x0d250,0x1d255,0x0b540,0x0d6a0,0x0ada2,0x095b0,0x14977,//1910-1919
			0x04970,0x0a4b0,0x0b4b5,0x06a50,0x06d40,0x1ab54,0x02b60,0x09570,0x052f2,0x04970,//1920-1929
			0x06566,0x0d4a0,0x0ea50,0x16a95,0x05ad0,0x02b60,0x186e3,0x092e0,0x1c8d7,0x0c950,//1930-1939
			0x0d4a0,0x1d8a6,0x0b550,0x056a0,0x1a5b4,0x025d0,0x092d0,0x0d2b2,0x0a950,0x0b557,//1940-1949
			0x06ca0,0x0b550,0x15355,0x04da0,0x0a5b0,0x14573,0x052b0,0x0a9a8,0x0e950,0x06aa0,//1950-1959
			0x0aea6,0x0ab50,0x04b60,0x0aae4,0x0a570,0x05260,0x0f263,0x0d950,0x05b57,0x056a0,//1960-1969
			0x096d0,0x04dd5,0x04ad0,0x0a4d0,0x0d4d4,0x0d250,0x0d558,0x0b540,0x0b6a0,0x195a6,//1970-1979
			0x095b0,0x049b0,0x0a974,0x0a4b0,0x0b27a,0x06a50,0x06d40,0x0af46,0x0ab60,0x09570,//1980-1989
			0x04af5,0x04970,0x064b0,0x074a3,0x0ea50,0x06b58,0x05ac0,0x0ab60,0x096d5,0x092e0,//1990-1999
			0x0c960,0x0d954,0x0d4a0,0x0da50,0x07552,0x056a0,0x0abb7,0x025d0,0x092d0,0x0cab5,//2000-2009
			0x0a950,0x0b4a0,0x0baa4,0x0ad50,0x055d9,0x04ba0,0x0a5b0,0x15176,0x052b0,0x0a930,//2010-2019
			0x07954,0x06aa0,0x0ad50,0x05b52,0x04b60,0x0a6e6,0x0a4e0,0x0d260,0x0ea65,0x0d530,//2020-2029
			0x05aa0,0x076a3,0x096d0,0x04afb,0x04ad0,0x0a4d0,0x1d0b6,0x0d250,0x0d520,0x0dd45,//2030-2039
			0x0b5a0,0x056d0,0x055b2,0x049b0,0x0a577,0x0a4b0,0x0aa50,0x1b255,0x06d20,0x0ada0,//2040-2049
			0x14b63,0x09370,0x049f8,0x04970,0x064b0,0x168a6,0x0ea50,0x06b20,0x1a6c4,0x0aae0,//2050-2059
			0x092e0,0x0d2e3,0x0c960,0x0d557,0x0d4a0,0x0da50,0x05d55,0x056a0,0x0a6d0,0x055d4,//2060-2069
			0x052d0,0x0a9b8,0x0a950,0x0b4a0,0x0b6a6,0x0ad50,0x055a0,0x0aba4,0x0a5b0,0x052b0,//2070-2079
			0x0b273,0x06930,0x07337,0x06aa0,0x0ad50,0x14b55,0x04b60,0x0a570,0x054e4,0x0d160,//2080-2089
			0x0e968,0x0d520,0x0daa0,0x16aa6,0x056d0,0x04ae0,0x0a9d4,0x0a2d0,0x0d150,0x0f252,//2090-2099
			0x0d520};//2100

		/// <summary>
		/// 农历1900年正月初一
		/// </summary>
		private static readonly DateTime BaseDate = new DateTime(1900, 1, 31);

		/// <summary>
		/// 二十四节气名称，从一月的小寒起
		/// </summary>
		public static readonly string[] SolarTermNames = {
			"小寒","大寒","立春","雨水","惊蛰","春分","清明","谷雨","立夏","小满","芒种","夏至",
			"小暑","大暑","立秋","处暑","白露","秋分","寒露","霜降","立冬","小雪","大雪","冬至"};

		private static readonly string[] MonthNames = {"正","二","三","四","五","六","七","八","九","十","冬","腊"};
		private static readonly string[] DayTens = {"初","十","廿","三"};
		private static readonly string[] DayUnits = {"十","一","二","三","四","五","六","七","八","九"};

		private int _Month;
		private int _Day;
		private bool _IsLeapMonth;

		/// <summary>
		/// 由公历日期求农历日期
		/// </summary>
		public LunarDate(DateTime date)
		{
			int offset = (date.Date - BaseDate).Days;
			if (offset < 0 || date.Year > 2100)
				throw new ArgumentOutOfRangeException("date", "农历只支持1900年1月31日至2100年底");

			int year = 1900;
			while (offset >= YearDays(year))
			{
				offset -= YearDays(year);
				year++;
			}
			int leap = LeapMonth(year);
			int month = 1;
			bool isLeap = false;
			while (true)
			{
				int days = isLeap ? LeapDays(year) : MonthDays(year, month);
				if (offset < days)
					break;
				offset -= days;
				if (!isLeap && month == leap)
				{
					isLeap = true;
				}
				else
				{
					isLeap = false;
					month++;
				}
			}
			_Month = month;
			_Day = offset + 1;
			_IsLeapMonth = isLeap;
		}

		/// <summary>
		/// 农历日
		/// </summary>
		public int Day
		{
			get { return _Day; }
		}

		/// <summary>
		/// 农历月名称，如“正月”、“闰四月”、“腊月”
		/// </summary>
		public string MonthName
		{
			get { return (_IsLeapMonth ? "闰" : "") + MonthNames[_Month - 1] + "月"; }
		}

		/// <summary>
		/// 农历日名称，如“初一”、“十五”、“廿三”、“三十”
		/// </summary>
		public string DayName
		{
			get
			{
				if (_Day == 10) return "初十";
				if (_Day == 20) return "二十";
				if (_Day == 30) return "三十";
				return DayTens[_Day / 10] + DayUnits[_Day % 10];
			}
		}

		#region 农历年数据
		/// <summary>
		/// 农历年的闰月月份，无闰月返回0
		/// </summary>
		private static int LeapMonth(int year)
		{
			return LunarInfo[year - 1900] & 0xf;
		}

		/// <summary>
		/// 农历年闰月的天数
		/// </summary>
		private static int LeapDays(int year)
		{
			if (LeapMonth(year) == 0) return 0;
			return (LunarInfo[year - 1900] & 0x10000) != 0 ? 30 : 29;
		}

		/// <summary>
		/// 农历年某月(非闰月)的天数
		/// </summary>
		private static int MonthDays(int year, int month)
		{
			return (LunarInfo[year - 1900] & (0x10000 >> month)) != 0 ? 30 : 29;
		}

		/// <summary>
		/// 农历年的总天数
		/// </summary>
		private static int YearDays(int year)
		{
			int sum = LeapDays(year);
			for (int month = 1; month <= 12; month++)
				sum += MonthDays(year, month);
			return sum;
		}
		#endregion

		#region 节气
		/// <summary>
		/// 公历某年某月的两个节气各在哪一天（北京时间），对应SolarTeamNames[(month-1)*2]和SolarTeamNames[(month-1)*2+1]
		/// </summary>
		public static int[] SolarTermDays(int year, int month)
		{
			int[] days = new int[2];
			for (int i = 0; i < 2; i++)
			{
				//小寒为太阳视黄经285度，之后每个节气加15度
				double longitude = (285 + 15 * ((month - 1) * 2 + i)) % 360;
				//从该节气的近似日期起迭代求太阳到达该黄经的时刻
				double jd = JulianDay(new DateTime(year, month, 6 + 15 * i, 12, 0, 0));
				for (int n = 0; n < 10; n++)
				{
					double diff = longitude - SunLongitude(jd);
					diff -= 360 * Math.Floor((diff + 180) / 360);
					jd += diff * 365.2422 / 360;
					if (Math.Abs(diff) < 0.00001) break;
				}
				//儒略日转为北京时间(UTC+8)的日期
				days[i] = new DateTime(2000, 1, 1, 12, 0, 0).AddDays(jd - 2451545.0 + 8.0 / 24).Day;
			}
			return days;
		}

		/// <summary>
		/// 公历时间(世界时)的儒略日
		/// </summary>
		private static double JulianDay(DateTime time)
		{
			return 2451545.0 + (time - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays;
		}

		/// <summary>
		/// 太阳视黄经（度），Meeus《天文算法》第25章低精度算法，误差约0.01度
		/// </summary>
		private static double SunLongitude(double jd)
		{
			double t = (jd - 2451545.0) / 36525;
			double l0 = 280.46646 + 36000.76983 * t + 0.0003032 * t * t;
			double m = (357.52911 + 35999.05029 * t - 0.0001537 * t * t) * Math.PI / 180;
			double c = (1.914602 - 0.004817 * t - 0.000014 * t * t) * Math.Sin(m)
				+ (0.019993 - 0.000101 * t) * Math.Sin(2 * m)
				+ 0.000289 * Math.Sin(3 * m);
			double omega = (125.04 - 1934.136 * t) * Math.PI / 180;
			double lambda = l0 + c - 0.00569 - 0.00478 * Math.Sin(omega);
			return lambda - 360 * Math.Floor(lambda / 360);
		}
		#endregion
	}
}
