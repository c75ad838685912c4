/*
 * Design-time support for the web chart: a context menu of verbs for the wizard, property pages,
 * loading and saving files, resets and copying the handler string to the clipboard, plus preview
 * rendering. The preview saves the chart image to a temp file named with a per-designer prefix,
 * sets ImageUrl to it and lets the base class render; Dispose deletes those files by prefix. The
 * update flag suppresses change notifications while the designer itself alters the chart.
 * GetPersistInnerHtml wraps base persistence between the serializers' DesignerSave and RuntimeSave
 * calls.
 */
namespace C1.Web.C1WebChartBase
{
	using C1.Win.C1Chart.Imaging;
	using System;
	using System.IO;
	using System.Web.UI;
	using System.Windows.Forms;
	using System.Web.UI.Design;
	using System.ComponentModel.Design;

	public abstract class baseChartDesigner : System.Web.UI.Design.ControlDesigner
	{
		#region ** fields

		/// <summary>
		/// Set in Initialize only when the component is a baseWebChart. Reset, reset-to-default and
		/// preview saving do nothing while it is null.
		/// </summary>
		baseWebChart webchart;

		#endregion

		#region ** abstracts

		protected abstract void loadFromFile(string fn);

		protected abstract void saveToFile(string fn);

		protected abstract void showWizard();

		protected abstract void showProperties();

		/// <summary>
		/// Used as the filter of both the load and save dialogs; the empty default adds no file
		/// types.
		/// </summary>
		protected virtual string Filter
		{
			get{return string.Empty;}
		}

		#endregion

		#region ** constructors

		public baseChartDesigner()
		{

		}

		#endregion

		#region ** Inherited methods

		public override bool AllowResize
		{
			get{return true;}
		}

		public override bool DesignTimeHtmlRequiresLoadComplete
		{
			get{return true;}
		}

		public override bool ShouldCodeSerialize
		{
			get{return true;}
			// The setter ignores its value, so code serialization stays on.
			set{;}
		}


		/// <summary>
		/// Cleared while the designer itself changes the chart, so ChartChanged raises no change
		/// notifications then. Every place that clears it restores it in a finally block.
		/// </summary>
		bool update = true;
		string _id = String.Empty;
		int _imgid = 0;
		/// <summary>
		/// Image numbers run from 0 to 20: once _imgid passes 20 it resets, so 21 temp names are
		/// reused in turn.
		/// </summary>
		int _maximages = 20;

		/// <summary>
		/// Any failure while saving the preview image or building the HTML yields the empty
		/// placeholder instead of an exception.
		/// </summary>
		public override string GetDesignTimeHtml()
		{
			try
			{
				update = false;
				
				// save image
				saveFile();
				
				// grab the Html
				return base.GetDesignTimeHtml();
			}
			catch
			{
				return GetEmptyDesignTimeHtml();
			}
			finally
			{
				update = true;
			}
		}

		protected override string GetEmptyDesignTimeHtml()
		{
			return base.CreatePlaceHolderDesignTimeHtml("C1WebChart control");
		}

		protected override string GetErrorDesignTimeHtml(Exception e)
		{
			return base.CreatePlaceHolderDesignTimeHtml(C1.Util.Localization.Strings.Localize("There was an error rendering the control.<br>Check to make sure all properties are valid."));
		}


		protected void ChartChanged(object sender, EventArgs e)
		{
			if(update) TryRaiseComponentChanged();
		}

		private void doAbout (Object sender, EventArgs e)
		{
			VelteNor.Win.ProviderInfo.ShowAboutBox(this);
		}

		private void doLoad(Object sender, EventArgs e)
		{
			// check ok to change - disengage, if we would rather not
			TryRaiseComponentChanging();


			OpenFileDialog dlog = new OpenFileDialog();
			dlog.Filter = Filter;
			dlog.FilterIndex = 1;
			dlog.RestoreDirectory = true;
			dlog.Title = C1.Util.Localization.Strings.Localize("Load chart description from file");
			if (dlog.ShowDialog() == DialogResult.OK)
			{
				// load the file
				update = false;
				// update stays false during loading. The finally block restores it and raises
				// Changed even if loading throws.
				try
				{
					loadFromFile(dlog.FileName);
				}
				finally
				{
					update = true;
					TryRaiseComponentChanged();
				}
			}
		}

		private void doSave(Object sender, EventArgs e)
		{
			// Saving only reads the chart, so no change notifications are raised.
			SaveFileDialog dlog = new SaveFileDialog(); 
			dlog.Filter = Filter;
			dlog.FilterIndex = 1;
			dlog.RestoreDirectory = true;
			dlog.Title = C1.Util.Localization.Strings.Localize("Save chart description to file");
			if (dlog.ShowDialog() == DialogResult.OK)
			{
				saveToFile(dlog.FileName);
			}
		}

		private bool CheckWithUser()
		{
			// ask user
			return MessageBox.Show(C1.Util.Localization.Strings.Localize("Current data will be lost. Continue?"), 
				C1.Util.Localization.Strings.Localize("Warning"), 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Warning) == DialogResult.Yes;
		}

		private void doReset (Object sender, EventArgs e)
		{
			// check ok to change - disengage, if we would rather not
			TryRaiseComponentChanging();

			// ask
			if(webchart == null) return;
			// The user must confirm before the chart is reset; a No answer leaves it unchanged.
			if(CheckWithUser())
			{
				// reset it
				webchart.Reset();
				TryRaiseComponentChanged();
			}
		}

		private void doResetToDefault (Object sender, EventArgs e)
		{
			// check ok to change - disengage, if we would rather not
			TryRaiseComponentChanging();

			// ask
			if(webchart == null) return;
			if(CheckWithUser())
			{
				// reset it
				webchart.Reset();
				// Runs after Reset, so the default setup starts from a cleared chart.
				webchart.DefaultFactory();
				TryRaiseComponentChanged();
			}
		}

		private void doHandlerString(bool withTags)
		{
			baseWebChart webchart = null;
			// Copies the chart's handler string, with or without tags, to the clipboard. Nothing
			// happens when the component is not a baseWebChart.
			if(this.Component is baseWebChart) webchart = (baseWebChart)this.Component;
			if(webchart != null) Clipboard.SetDataObject(webchart.GetHandlerStringWithTags(withTags));
		}

		private void doHttpHandlerStringToClipboard (Object sender, EventArgs e)
		{
			doHandlerString(false);	
		}
		private void doHttpHandlerStringToClipboardWithTags (Object sender, EventArgs e)
		{
			doHandlerString(true);	
		}

		private void doWizard(Object sender, EventArgs e)
		{
			// check ok to change - disengage, if we would rather not
			TryRaiseComponentChanging();
			showWizard();
		}

		private void doPropPages(Object sender, EventArgs e)
		{
			// check ok to change - disengage, if we would rather not
			TryRaiseComponentChanging();
			showProperties();
		}

		private string getTempFile(baseWebChart chart)
		{
			string p = Path.GetTempPath();
			// Builds the temp path, a slash, the id and the chart's image extension, for example
			// <temp>/c1cd__<hex ticks>_0 followed by that extension.
			return String.Format("{0}/{1}{2}", p, getId(), chart.GetImageExtension());
		}

		private string getId()
		{
			if(_id == String.Empty)
			{
				// Created once per designer from the current tick count in hex. This prefix names
				// every preview file and lets cleanup find them.
				_id = String.Format("{0}_{1:x}", "c1cd_", DateTime.Now.Ticks);
			}
			if(_imgid > _maximages) _imgid = 0;
			return String.Format("{0}_{1}", _id, _imgid++);
		}

		private void saveFile()
		{
			if(webchart != null)
			{
				string f = getTempFile(webchart);
				webchart.SaveImage(f);
				// ImageUrl is set to the full local path of the file just saved.
				webchart.ImageUrl = f;
			}
		}

		//
		// Cleanup
		//

		protected void cleanup()
		{
			// cleanup
			if(_id != null && _id.Length > 0)
			{
				string p = Path.GetTempPath();
				DirectoryInfo di = new DirectoryInfo(p);
				// Matches every file whose name starts with this designer's prefix, including
				// names from earlier cycles of the image counter.
				FileInfo[] fis = di.GetFiles(_id + "*.*");
				foreach(FileInfo fi in fis)
				{
					fi.Delete();
				}
			}
		}

		protected override void Dispose(bool Disposing)
		{
			// Temp preview files are removed before base disposal.
			cleanup();
			base.Dispose(Disposing);
		}

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);

			// Create the list of verbs (right-click menu)
			string pname = ((System.Reflection.AssemblyProductAttribute)System.Attribute.GetCustomAttribute(System.Reflection.Assembly.GetAssembly(typeof(baseWebChart)), typeof(System.Reflection.AssemblyProductAttribute))).Product;
			Verbs.Add(new DesignerVerb(String.Format(C1.Util.Localization.Strings.Localize("About {0}..."), pname), new EventHandler(doAbout)));
			Verbs.Add(new DesignerVerb(C1.Util.Localization.Strings.Localize("Chart Wizard... "), new EventHandler(doWizard)));
			Verbs.Add(new DesignerVerb(C1.Util.Localization.Strings.Localize("Load Chart... "), new EventHandler(doLoad)));
			Verbs.Add(new DesignerVerb(C1.Util.Localization.Strings.Localize("Save Chart... "), new EventHandler(doSave)));
			Verbs.Add(new DesignerVerb(C1.Util.Localization.Strings.Localize("Chart Properties... "), new EventHandler(doPropPages)));
			Verbs.Add(new DesignerVerb(C1.Util.Localization.Strings.Localize("HttpHandler string to clipboard"), new EventHandler(doHttpHandlerStringToClipboard)));
			Verbs.Add(new DesignerVerb(C1.Util.Localization.Strings.Localize("HttpHandler string to clipboard (tagged)"), new EventHandler(doHttpHandlerStringToClipboardWithTags)));
			Verbs.Add(new DesignerVerb(C1.Util.Localization.Strings.Localize("Reset Chart..."), new EventHandler(doReset)));
			Verbs.Add(new DesignerVerb(C1.Util.Localization.Strings.Localize("Reset To Default Chart..."), new EventHandler(doResetToDefault)));

			// get a reference to the control
			webchart = null;
			if(this.Component is baseWebChart) webchart = (baseWebChart)this.Component;
		}

		/// <summary>
		/// Responsible for setting the inner HTML that will be persisted.
		/// </summary>
		/// <returns></returns>
		public override string GetPersistInnerHtml()
		{
			// save values into serializers
			if(webchart != null)
			{
				// DesignerSave runs before base.GetPersistInnerHtml and RuntimeSave runs after it,
				// so the serializers are in designer mode only while the inner HTML is produced.
				webchart.serializers.DesignerSave();
				webchart.FixHtml();
			}

			// get whatever the baseclass does
			string r = base.GetPersistInnerHtml();

			Object[] pf = webchart.GetType().Assembly.GetCustomAttributes(typeof(TagPrefixAttribute), true);
			if(pf != null && pf.Length > 0) 
			{
				TagPrefixAttribute a = (TagPrefixAttribute)pf[0];
				// Rewrites fully qualified map area names into tag form: with namespace N and
				// prefix p, N.MapArea becomes p:MapArea.
				if(r.IndexOf(a.NamespaceName + ".MapArea") >= 0) r = r.Replace(a.NamespaceName + ".MapArea", a.TagPrefix + ":MapArea");
			}

			// turn off serialization any more
			if(webchart != null) webchart.serializers.RuntimeSave();

			// return the html
			return r;
		}

		private void TryRaiseComponentChanged()
		{
			try
			{
				// Changing is raised before Changed. Any exception from either is swallowed so a
				// failed notification does not stop the action.
				RaiseComponentChanging(null);
				RaiseComponentChanged(null, null, null);
			}
			catch(Exception)
			{}
		}

		private void TryRaiseComponentChanging()
		{
			// Bug: Visual Studio throws error when updating the SMapArea on the
			// toolbox selected mapareas attribute.  This has been corrected in
			// the latest version of Visual Studio (Whidbey, .NET 2.0),  but we
			// still need to support all versions.
			if(webchart.GetCallingAssembly().CodeBase.IndexOf("1.1.4322") < 0)
				RaiseComponentChanging(null);
		}
		#endregion
	}
}
