/*
 * Turns an ImageButton into a rollover image. During prerender it registers a client script block
 * that defines the image-swap functions. It then wires the rendered element's mouse events so its
 * source switches to ChangeImgUrl on hover and back on mouse-out. The URLs are read at prerender
 * time, so they must be set before then.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace xImageButton
{
	/// <summary>Web 服务器控件属性。</summary>
	[

        ToolboxData("<{0}:MouseImage runat=server></{0}:MouseImage>"),

        ToolboxBitmap(typeof(MouseImage),"MouseImage.ico"),

        DefaultProperty("Text")
	]

	public class MouseImage:ImageButton
	{
        
		/// <summary>
		/// Kept only in a plain field, not in ViewState.
		/// </summary>
		private string text;
		[Bindable(true),DefaultValue(""),Category("Appearance")]
		public string Text
		{
			get{return this.text;}
			set{this.text=value;}
		}
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			// The key includes UniqueID, so the registration check is made separately for each
			// control instance.
			string strScript="intoPopupMessage:"+UniqueID;
			// A disabled button gets neither the script nor the event attributes, so it shows a
			// static image.
			if (!Page.IsStartupScriptRegistered(strScript)&&this.Enabled)
			{
				StringBuilder sb=new StringBuilder();
				sb.Append("<script language=javascript>");
				sb.Append("function MM_Over(objID,ImgURL)");
				sb.Append("{");
				sb.Append("var objIMG=eval('document.all.'+objID);objIMG.src=ImgURL");
				sb.Append("}");
				sb.Append("function MM_Out(objID,ImgURL)");
				sb.Append("{");
				sb.Append("var objIMG=eval('document.all.'+objID);objIMG.src=ImgURL");
				sb.Append("}");
				sb.Append("function MM_Style(objID)");
				sb.Append("{");
				sb.Append("var objIMG=eval('document.all.'+objID);objIMG.style.border=0;");
				sb.Append("}");
				sb.Append("</script>");
				string strScriptText=sb.ToString();
				Page.RegisterClientScriptBlock(strScript,strScriptText);
				Attributes.Add("onload","MM_Style('"+this.ClientID+"');return false;");
				Attributes.Add("onmouseover","MM_Over('"+this.ClientID+"','"+this.ChangeImgUrl+"');return false;");
				// A null returnImgUrl falls back to ImageUrl; an empty string is not null and is
				// used as the restore URL as it stands.
				if (this.returnImgUrl!=null)
				{
					Attributes.Add("onmouseout","MM_Out('"+this.ClientID+"','"+this.returnImgUrl+"');return false;");
				}
				else
				{
					Attributes.Add("onmouseout","MM_Out('"+this.ClientID+"','"+this.ImageUrl+"');return false;");
				}
			}
		}
		private string _ChangeImgUrl;
		[Category("外观"),Description("当前页码")]
		public string ChangeImgUrl
		{
			get{return this._ChangeImgUrl;}
			set{this._ChangeImgUrl=value;}
		}
		/// <summary>鼠标离开时显示的图片</summary>
		private string _returnImgUrl;
		[Category("外观"),Description("当前页码"),DefaultValue("")]
		public string returnImgUrl
		{
			get{return this._returnImgUrl;}
			set{this._returnImgUrl=value;}
		}
	}
}
