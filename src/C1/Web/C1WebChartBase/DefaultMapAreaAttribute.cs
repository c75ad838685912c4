/*
 * Marker attribute with no data, placed on map area properties.
 */
namespace C1.Web.C1WebChartBase
{
	using System;

	public class DefaultMapAreaAttribute : Attribute
	{
		public DefaultMapAreaAttribute()
		{
		}
	}
}
