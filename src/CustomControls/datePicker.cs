/*
 * Renders a date text box with a calendar image and an inline script that checks the typed text
 * when focus leaves the box. CreateChildControls keeps a generated input name in view state, so on
 * postback Date and isEmpty read the posted form value under that same name. A date assigned in
 * code takes precedence over the posted text, and Clear blanks the box on the next render. A
 * designer class supplies fixed markup for design view.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomControls
{
	[ToolboxData("<{0}:DatePicker runat=server></{0}:DatePicker>"),System.ComponentModel.DesignerAttribute("CustomControls.czDatePickerDesigner") ]
	public class DatePicker : WebControl
	{
		public DatePicker():base(){
			_date=DateTime.Now;
			_clear=false;
			_set=false;
			_txtwidth=90;
			_tab=0;
			_focusout=string.Empty;
		}
		public bool isEmpty{
			get{
				EnsureChildControls();
				// A missing Page, or posted text that is blank after trimming, counts as empty.
				if(Page!=null&&Page.Request.Form[txtID]!=null&&Page.Request.Form[txtID].ToString().Trim()!="")
					return false;
				else
					return true;
			}
		}
		public string onFocusOut{
			set{
				_focusout=value;
			}
		}
		public int txtWidth{
			set{
				_txtwidth=value;
			}
		}
		public int tab{
			set{
				_tab=value;
			}
		}
		private string txtID;
		private DateTime _date;
		public DateTime Date
		{
			get{
				EnsureChildControls();
				// The posted text is parsed only while nothing has been assigned through the
				// setter, and unparseable text becomes DateTime.MinValue, which renders as an
				// empty box.
				if(Page.Request.Form[txtID] !=null&&!_set){
				try{ 
					_date=DateTime.Parse(Page.Request.Form[txtID].ToString());} 
				catch(Exception){ 
					_date=DateTime.MinValue;}
				}
				return _date;
			}
			set{
				_date=value;
				_clear=false;
				// After this, reads return the assigned value instead of the posted text, and any
				// pending Clear is cancelled.
				this._set=true;
			}
		}
		private bool _clear;

		public void Clear(){
			_clear=true;
		}
		private bool _set;
		private int _txtwidth;
		private int _tab;
		private string _focusout;
		protected override void CreateChildControls(){
			if(ViewState["id"]==null){
				// Dashes become "y" because the id is passed unquoted to the script calls, as in
				// ChkCZDate(cz...).
				txtID="cz"+Guid.NewGuid().ToString();
				txtID=txtID.Replace("-","y");
				// Keeping the name across postbacks lets Date and isEmpty find the posted value.
				ViewState["id"]=txtID;
			}
			else
				txtID=ViewState["id"].ToString();
		} 
		protected override void RenderContents(HtmlTextWriter writer){    
			EnsureChildControls();
			// Reading through Date picks up the posted value before the markup is built.
			_date=this.Date;
			string date;
			if(_clear||_date==DateTime.MinValue)
				date="";
			else
				date=_date.ToShortDateString();
			
			Controls.Add(
				new LiteralControl("<input name='"+txtID+"' type=\"text\" id='"+txtID+"' value='"+date+"' style=\"width:"+_txtwidth.ToString()+"px;\" tabIndex=\""+_tab.ToString()+
				"\" class='txt' onfocusout='ChkCZDate("+txtID+");")
				);
			if(_focusout!=string.Empty)
				Controls.Add(new LiteralControl(_focusout+"("+txtID+");"));
			Controls.Add(
				
				new LiteralControl("'/>"));
			Controls.Add(new LiteralControl(
				"\n<IMG SRC=\"../images/Calendar1.gif\" style='cursor:hand' align=\"AbsMiddle\" " +
				"onclick='javascript:Cal_dropdown("+txtID+")'>\n"));
			Controls.Add(new LiteralControl("<script language='javascript'>\n"));
			Controls.Add(new LiteralControl("function ChkCZDate(edit)\n{"));
			Controls.Add(new LiteralControl("edit.value=Trim(edit.value);if(edit.value=='') return true;"));
			Controls.Add(new LiteralControl("if(!Cal_datevalid(edit,'1910-1-1','3000-1-1')) \n" +
				"{alert('日期格式不正确,日期有效范围为1910年到3000年');\n"));
			Controls.Add(new LiteralControl("edit.focus();}\n }"));
			Controls.Add(new LiteralControl("</script>"));
			
			foreach (Control c in Controls)
				c.RenderControl(writer);
		}
	}





	public class czDatePickerDesigner:System.Web.UI.Design.ControlDesigner{
		public override string GetDesignTimeHtml(){
			System.IO.StringWriter strw=new System.IO.StringWriter();
			System.Web.UI.HtmlTextWriter htw=new System.Web.UI.HtmlTextWriter(strw);
			// Uses a fixed width and today's date, whatever the control's settings are.
			htw.Write("<input name='dp' type=\"text\" value='"+System.DateTime.Now.ToShortDateString()+"' style=\"width:70px;\"/>");
			htw.Write("<IMG SRC=\"../images/Calendar1.gif\" style='cursor:hand' align=\"AbsMiddle\">");
			return strw.ToString();
		}
	}
}
