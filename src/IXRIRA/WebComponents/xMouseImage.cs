/*
 * Image button that swaps its picture on mouse hover. During OnPreRender, if enabled, it registers
 * a script block under a key built from its UniqueID. The block defines MM_Over, MM_Out and
 * MM_Style. It then wires onload, onmouseover and onmouseout to those functions using its
 * ClientID. Hovering shows ChangeImgUrl; leaving shows returnImgUrl, or ImageUrl when returnImgUrl
 * is null.
 */
using System; 
using System.Web; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.ComponentModel; 
using System.Drawing; 
using System.Drawing.Design; 

namespace IXRIRA.WebComponents { 
	/// <summary> 
	/// 基于ImageButton的自定义控件 
	/// </summary> 

	[DefaultProperty("Text"),ToolboxData("<{0}:xMouseImage runat=server></{0}:xMouseImage>")] 

	[ToolboxBitmapAttribute(typeof(xMouseImage),"xMouseImage.gif")]
	public class xMouseImage : ImageButton 
	{ 
		private string text; 
		[Bindable(true), 
		Category("Appearance"), 
		DefaultValue("")] 
		public string Text 
		{ 
			get 
			{ 
				return text; 
			} 

			set 
			{ 
				text = value; 
			} 
		} 
		/// <summary> 
		/// 重写OnPreRender方法 
		/// </summary> 
		/// <param name="e"></param> 
		protected override void OnPreRender(EventArgs e) 
		{ 
			base.OnPreRender(e); 
			// Including UniqueID gives each instance its own script key.
			string key = "intoPopupMessage:"+this.UniqueID; 
			if(!Page.IsStartupScriptRegistered(key)&&this.Enabled) 
			{ 
				System.Text.StringBuilder sb=new System.Text.StringBuilder(); 
				sb.Append("<script language=javascript>"); 
				sb.Append("function MM_Over(objID,ImgURL)"); 
				sb.Append("{"); 
				// Finds the element by id through document.all and sets its src; MM_Out has the
				// same body and differs only in the URL its caller passes.
				sb.Append("var objIMG=eval('document.all.'+objID);objIMG.src=ImgURL"); 
				sb.Append("}"); 

				sb.Append("function MM_Out(objID,ImgURL)"); 
				sb.Append("{"); 
				sb.Append("var objIMG=eval('document.all.'+objID);objIMG.src=ImgURL"); 
				sb.Append("}"); 

				sb.Append("function MM_Style(objID)"); 
				sb.Append("{"); 
				// Clears the image border once the element has loaded.
				sb.Append("var objIMG=eval('document.all.'+objID);objIMG.style.border=0;"); 
				sb.Append("}"); 

				sb.Append("</script>"); 

				string outStr=sb.ToString(); 
				Page.RegisterClientScriptBlock(key,outStr); 
				// ClientID is the id this button renders with, so the script functions can find
				// it.
				this.Attributes.Add("onload","MM_Style('"+this.ClientID+"');return false;"); 
				this.Attributes.Add("onmouseover","MM_Over('"+this.ClientID+"','"+ChangeImgUrl+"');return false;"); 
				// Only null falls back to ImageUrl; an empty string is written out as the
				// mouse-out URL.
				if(returnImgUrl!=null) 
				{ 
					this.Attributes.Add("onmouseout","MM_Out('"+this.ClientID+"','"+returnImgUrl+"');return false;"); 
				} 
				else 
				{ 
					this.Attributes.Add("onmouseout","MM_Out('"+this.ClientID+"','"+this.ImageUrl+"');return false;"); 
				} 
			} 
		} 

		/// <summary>
		/// Image shown while the pointer is over the button; it is passed to MM_Over.
		/// </summary>
		private string _ChangeImgUrl; 
		[Category("外观"), 
		Description("当前页码")] 
		public string ChangeImgUrl 
		{ 
			get{return _ChangeImgUrl;} 
			set{_ChangeImgUrl=value;} 
		} 
		private string _returnImgUrl; 
		[Category("外观"), 
		DefaultValue(""), 
		Description("当前页码")] 
		public string returnImgUrl 
		{ 
			get{return _returnImgUrl;} 
			set{_returnImgUrl=value;} 
		} 
	} 
} 
