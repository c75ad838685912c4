/*
 * Design-time support for the web chart control. Initialize attaches to the chart, hooks its
 * ChartChanged event and refreshes it, and the load, save, wizard and properties commands are
 * passed to the chart's BE object. A designer-side DataSource string is backed by the DataBindings
 * collection, and both its setter and GetDesignTimeHtml turn that expression into design-time data
 * for the chart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace C1.Web.C1WebChart.Designer
{
	public class C1WebChartDesigner : C1.Web.C1WebChartBase.baseChartDesigner
	{
		protected override string Filter {
  			get { return C1.Util.Localization.Strings.Localize("Chart2D xml files(*.chart2dxml)|*.chart2dxml|All files (*.*)|*.*"); }
		}

        /// <summary>
        /// Stays null until Initialize receives a component, and each command method below does
        /// nothing while it is null.
        /// </summary>
        private C1WebChart chart = null;
		public C1WebChartDesigner() : base()
		{
		}

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            chart = (C1WebChart)component;
            if (chart != null)
            {
                // The chart is wired up before the first UpdateChart call, so the initial refresh
                // happens with the designer already attached.
                chart.AssignUpdateChartDelegate();
                chart.Chart.ChartChanged += new System.EventHandler(this.ChartChanged);
                chart.UpdateChart();
            }
        }

        protected override void loadFromFile(string fn)
        {
            if (chart != null) chart.BE.LoadChartFromFile(fn);
        }

        protected override void saveToFile(string fn)
        {
            if (chart != null) chart.BE.SaveChartToFile(fn);
        }

        protected override void showWizard()
        {
            if (chart != null) chart.BE.ShowWizard();
        }

        protected override void showProperties()
        {
            if (chart != null) chart.BE.ShowProperties();
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);

            // Change TypeConverter on DataSource
            PropertyDescriptor pd = (PropertyDescriptor)properties["DataSource"];
            System.ComponentModel.AttributeCollection attrs = pd.Attributes;
            // The array is one slot longer so that all existing attributes are kept and the
            // converter is appended; for example, 3 attributes give 4 slots with the converter at
            // index 3.
            Attribute[] newAttrs = new Attribute[attrs.Count + 1];
            attrs.CopyTo(newAttrs, 0);
            newAttrs[attrs.Count] = new
                TypeConverterAttribute(typeof(System.Web.UI.Design.DataSourceConverter));
            // The descriptor is created on this designer type with type string, so the property
            // grid edits the DataSource property below instead of the control's own.
            pd = TypeDescriptor.CreateProperty(
            this.GetType(), "DataSource", typeof(string), newAttrs);
            properties["DataSource"] = pd;
        }

        public string DataSource
        {
            get
            {
                DataBinding binding = DataBindings["DataSource"];
                if (null == binding)
                {
                    // With no binding present, the grid shows an empty expression.
                    return string.Empty;
                }
                return binding.Expression;
            }
            set
            {
                System.Web.UI.DataBinding binding = DataBindings["DataSource"];
                // A null or empty value removes the binding entirely. Otherwise an existing
                // binding gets the new expression, or a new binding typed as IEnumerable is
                // created.
                if ((null == value) || (0 == value.Length))
                {
                    DataBindings.Remove("DataSource");
                }
                else
                {
                    if (null == binding)
                    {
                        binding = new DataBinding(
                            "DataSource",
                            typeof(System.Collections.IEnumerable),
                            value);
                    }
                    else
                    {
                        binding.Expression = value;
                    }
                    DataBindings.Add(binding);
                }
                OnBindingsCollectionChanged("DataSource");
                // The expression is resolved right away, so the chart shows the newly selected
                // data source.
                if (chart != null) chart.BE.DataSource = DesignTimeData.GetSelectedDataSource(chart, this.DataSource);
            }
        }
        
		public override string GetDesignTimeHtml()
		{
            // The data source is resolved again on every render, so the design view follows the
            // current binding.
            if (chart != null) chart.BE.DataSource = DesignTimeData.GetSelectedDataSource(chart, this.DataSource);
            return base.GetDesignTimeHtml();
		}

    }
}
