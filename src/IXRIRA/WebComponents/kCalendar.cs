/*
 * A text box for dates that keeps a DateTime in Date, set to the construction time, and at render
 * time wires browser focus events to client-side calendar and date-check scripts unless the box is
 * read-only. Date is held in a plain field rather than view state, and this class does not tie it
 * to Text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;

namespace IXRIRA.WebComponents
{
    [DefaultProperty("Text"),
    ToolboxData("<{0}:kCalendar runat=server></{0}:kCalendar>"),
    ToolboxBitmap(typeof(kCalendar), "kCalendar.gif")]
    public class kCalendar : TextBox
    {

        private DateTime _Date;
        [Category("数据")]
        [DefaultValue("")]
        [Description("日期类型值")]
        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
            }
        }
        //初始化
        public kCalendar()
        {
            _Date = DateTime.Now;           
        }


        /// <summary>
        /// Runs after the base pre-render so the attributes are in place for rendering; a read-only
        /// box gets empty focus and focus-out handlers instead of the script calls.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            //如果设成了只读
            if (this.ReadOnly)
            {
                //取消日历程序
                this.Attributes.Add("onfocus", "");
                //取消判断日期的有效性程序
                this.Attributes.Add("onfocusout", ""); 
            }
            else
            {
                this.Attributes.Add("onfocus", "javascript:Cal_dropdown(this)");
                //判断日期的有效性程序
                this.Attributes.Add("onfocusout", "javascript:ChkCZDate(this)");        
            
            }
        }

    }


 
}
