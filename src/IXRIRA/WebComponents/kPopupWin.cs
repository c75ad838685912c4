using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IXRIRA.WebComponents
{
	/// <summary>
	/// 弹出提示窗口：只在设置了消息的那次请求中显示
	/// </summary>
	public class kPopupWin : WebControl
	{
		private string _Title = "";
		private string _Message = "";
		private PopupDocking _DockMode = PopupDocking.BottomRight;

		public string Title
		{
			get { return _Title; }
			set { _Title = value; }
		}

		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}

		public PopupDocking DockMode
		{
			get { return _DockMode; }
			set { _DockMode = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (_Message == "") return;
			string side = _DockMode == PopupDocking.BottomLeft ? "left" : "right";
			writer.Write("<div id=\"" + ClientID + "\" class=\"popupwin\" style=\"position:fixed;bottom:0;" + side + ":0;width:" + Width + ";height:" + Height + ";border:1px solid #6b8dc6;background:#eef3fb;z-index:99\">");
			writer.Write("<div style=\"background:#6b8dc6;color:#fff;padding:2px\"><b>" + HttpUtility.HtmlEncode(_Title) + "</b>");
			writer.Write("<a href=\"#\" style=\"float:right;color:#fff\" onclick=\"this.parentNode.parentNode.style.display='none';return false;\">×</a></div>");
			writer.Write("<div class=\"popupmsg\" style=\"padding:8px\">" + HttpUtility.HtmlEncode(_Message) + "</div></div>");
		}
	}
}
