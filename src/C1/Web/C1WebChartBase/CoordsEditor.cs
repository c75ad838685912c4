/*
 * Collection editor for coordinate arrays. When the edited value is null, SetItems builds a new
 * array of the item type from the edited items instead of deferring to the base editor.
 */
namespace C1.Web.C1WebChartBase
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using C1.Win.C1Chart;
	using System.ComponentModel.Design;

	public class CoordsEditor : ArrayEditor
	{
		public CoordsEditor(Type t) : base(t)
		{
		}

		protected override object SetItems(object editValue, object[] value)
		{
			if(editValue != null) return base.SetItems(editValue, value);
			Array items = Array.CreateInstance(CollectionItemType, value.Length);
			Array.Copy(value, items, value.Length);
			return items;
		}
	}
}
