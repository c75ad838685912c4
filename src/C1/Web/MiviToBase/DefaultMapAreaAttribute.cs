namespace C1.Web.MiviToBase
{
	using System;

	public class DefaultMapAreaAttribute : Attribute
	{
		public DefaultMapAreaAttribute()
		{
		}
	}
}
