// Stand-in for Webdiyer's AspNetPager (Wuqi.Webdiyer.AspNetPager, a third-party paging control
// no package registry serves). Only the members the Beldador pages use: page index/size/count,
// record count, the custom info text, and the PageChanged postback event.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);

    public class PageChangedEventArgs : EventArgs
    {
        private readonly int newPageIndex;
        public PageChangedEventArgs(int newPageIndex) { this.newPageIndex = newPageIndex; }
        public int NewPageIndex { get { return newPageIndex; } }
    }

    public enum ShowCustomInfoSection { Never, Left, Right }

    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event PageChangedEventHandler PageChanged;

        private object Get(string key, object dflt) { return ViewState[key] ?? dflt; }

        /// <summary>1-based index of the page shown.</summary>
        public int CurrentPageIndex
        {
            get { return (int)Get("CurrentPageIndex", 1); }
            set { ViewState["CurrentPageIndex"] = value < 1 ? 1 : value; }
        }

        public int PageSize
        {
            get { return (int)Get("PageSize", 10); }
            set { ViewState["PageSize"] = value < 1 ? 1 : value; }
        }

        public int RecordCount
        {
            get { return (int)Get("RecordCount", 0); }
            set { ViewState["RecordCount"] = value < 0 ? 0 : value; }
        }

        public int PageCount
        {
            get { int n = (RecordCount + PageSize - 1) / PageSize; return n < 1 ? 1 : n; }
        }

        /// <summary>Text (HTML) shown beside the page links; callers set it already formatted.</summary>
        public string CustomInfoText
        {
            get { return (string)Get("CustomInfoText", ""); }
            set { ViewState["CustomInfoText"] = value; }
        }

        /// <summary>Later AspNetPager versions' name for CustomInfoText.</summary>
        public string CustomInfoHTML
        {
            get { return CustomInfoText; }
            set { CustomInfoText = value; }
        }

        public ShowCustomInfoSection ShowCustomInfoSection
        {
            get { return (ShowCustomInfoSection)Get("ShowCustomInfoSection", ShowCustomInfoSection.Left); }
            set { ViewState["ShowCustomInfoSection"] = value; }
        }

        /// <summary>When false (the default) the pager is not rendered if there is only one page.</summary>
        public bool AlwaysShow
        {
            get { return (bool)Get("AlwaysShow", false); }
            set { ViewState["AlwaysShow"] = value; }
        }

        /// <summary>How many numbered page links are shown at once.</summary>
        public int NumericButtonCount
        {
            get { return (int)Get("NumericButtonCount", 10); }
            set { ViewState["NumericButtonCount"] = value < 1 ? 1 : value; }
        }

        public string FirstPageText { get { return (string)Get("FirstPageText", "首页"); } set { ViewState["FirstPageText"] = value; } }
        public string PrevPageText { get { return (string)Get("PrevPageText", "上一页"); } set { ViewState["PrevPageText"] = value; } }
        public string NextPageText { get { return (string)Get("NextPageText", "下一页"); } set { ViewState["NextPageText"] = value; } }
        public string LastPageText { get { return (string)Get("LastPageText", "尾页"); } set { ViewState["LastPageText"] = value; } }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        protected virtual void OnPageChanged(PageChangedEventArgs e)
        {
            PageChangedEventHandler h = PageChanged;
            if (h != null) h(this, e);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int page;
            if (!int.TryParse(eventArgument, out page)) return;
            if (page < 1) page = 1;
            if (page > PageCount) page = PageCount;
            OnPageChanged(new PageChangedEventArgs(page));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!AlwaysShow && PageCount <= 1) return;
            base.Render(writer);
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            int cur = Math.Min(CurrentPageIndex, PageCount), count = PageCount, n = NumericButtonCount;
            bool info = CustomInfoText.Length > 0 && ShowCustomInfoSection != ShowCustomInfoSection.Never;
            if (info && ShowCustomInfoSection == ShowCustomInfoSection.Left)
            {
                w.Write("<span class=\"custominfo\">" + CustomInfoText + "</span> ");
            }

            Link(w, FirstPageText, 1, cur > 1);
            Link(w, PrevPageText, cur - 1, cur > 1);
            int first = (cur - 1) / n * n + 1, last = Math.Min(first + n - 1, count);
            if (first > 1) Link(w, "...", first - 1, true);
            for (int i = first; i <= last; i++)
            {
                if (i == cur) w.Write("<span class=\"current\" style=\"font-weight:bold;color:red\">" + i + "</span> ");
                else Link(w, i.ToString(), i, true);
            }
            if (last < count) Link(w, "...", last + 1, true);
            Link(w, NextPageText, cur + 1, cur < count);
            Link(w, LastPageText, count, cur < count);

            if (info && ShowCustomInfoSection == ShowCustomInfoSection.Right)
            {
                w.Write(" <span class=\"custominfo\">" + CustomInfoText + "</span>");
            }
        }

        private void Link(HtmlTextWriter w, string text, int page, bool enabled)
        {
            if (!enabled || !Enabled)
            {
                w.Write("<span class=\"disabled\" style=\"color:gray\">" + HttpUtility.HtmlEncode(text) + "</span> ");
                return;
            }
            string js = Page.ClientScript.GetPostBackEventReference(this, page.ToString());
            w.Write("<a href=\"javascript:void(0)\" onclick=\"" + HttpUtility.HtmlAttributeEncode(js) + ";return false;\">"
                + HttpUtility.HtmlEncode(text) + "</a> ");
        }
    }
}
