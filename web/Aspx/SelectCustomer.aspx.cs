/*
 * Lets the user pick one or more tCustomer rows from a paged grid and passes them back to the
 * opening window through window.returnValue. The hidden txTemp holds the IsSingle query value.
 * With "0", radio buttons appear, and either a radio button's onclick or the OK button returns one
 * customer's fields. With any other value, checkboxes appear and the OK button returns the ticked
 * IDs. Listing starts with PageBind's fixed query. After a search, ViewState["Searched"] makes
 * page changes rerun BtnSerch_Click, which rebuilds its filter from the text boxes on every
 * postback.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using IXRIRA.WebComponents;
public partial class Aspx_SelectCustomer : PageBase
{

	private Database db = new Database();
	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		base.OnInit(e);
	}

	/// <summary>
	/// 设计器支援所需的方法 - 不要使用代码编辑器修改
	/// 这个方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
		this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
		this.BtnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSerch_Click);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

	}
	#endregion
	protected kPopupWin KPopupWin1;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
	protected System.Web.UI.WebControls.ImageButton btnOk;
	protected System.Web.UI.WebControls.TextBox txCustNo;
	protected System.Web.UI.WebControls.TextBox txCustName;
	protected System.Web.UI.WebControls.DropDownList ddlCustType;
	protected System.Web.UI.WebControls.ImageButton BtnSerch;

	private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		if(txTemp.Value=="0")
		{
			// Radio buttons named radID post only the checked one, so with none checked the key is
			// absent.
			if(Request.Form["radID"]==null)
			{
				Tools.ShowMessage(KPopupWin1,"提示","请选择某个客户！",300,200);
				PageBind();
				return;
			}
			string pro;
			pro=Request.Form["radID"].ToString();
			DataView dv = new DataView();
			// Only row 0 is read, so the posted ID must match a customer row.
			dv.Table = db.SelectDataBase("select * from tCustomer where CustomerID='"+pro.Replace("'","''")+"'").Tables[0];
			pro = dv[0]["CustomerID"] +"|"+ dv[0]["CustNO"] +"|"+ dv[0]["ShortName"] +"|"+ dv[0]["Corporation"] +"|"+ dv[0]["LinkMan"];
			// Backslashes are doubled first so that the backslashes added by later replacements
			// are not doubled again. The result sits in a single-quoted literal, with < and > as
			// \x3c and \x3e so the text cannot end the script block.
			pro=pro.Replace("\\","\\\\").Replace("'","\\'").Replace("\"","\\\"").Replace("<","\\x3c").Replace(">","\\x3e").Replace("\r","\\r").Replace("\n","\\n");
			//触发子窗体.
			Response.Write("<script language='javascript'>var proList='" + pro + "';window.returnValue=proList;window.close();</script>");
		}
		else
		{
			if(Request.Form["chkID"]==null)
			{
				Tools.ShowMessage(KPopupWin1,"提示","请选择某些客户！",300,200);
				PageBind();
				return;
			}
			string pro;
			pro=Request.Form["chkID"].ToString();
			// The value is the ticked IDs joined by commas. It gets the same escaping as the
			// single-customer branch, plus U+2028 and U+2029, which end a line inside a JavaScript
			// string literal.
			pro=pro.Replace("\\","\\\\").Replace("'","\\'").Replace("\"","\\\"").Replace("<","\\x3c").Replace(">","\\x3e").Replace("\r","\\r").Replace("\n","\\n").Replace("\u2028","\\u2028").Replace("\u2029","\\u2029");
			//触发子窗体.
			Response.Write("<script language='javascript'>var proList='" + pro + "';window.returnValue=proList;window.close();</script>");
		}
	}

	private void BtnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// Paging calls this method with a null e, which keeps the page index just chosen. A real
		// click starts again at page 1.
		if (e != null) KProcPage1.CurrentPageIndex = 1;
		string wherein="";
		if(txCustNo.Text !="")
		{
			// CustNO must match exactly, while ShortName is matched as a prefix, and single quotes
			// are doubled in both. Example: the name "Li" adds " and ShortName LIKE  'Li%'".
			wherein +="and CustNO = '" + txCustNo.Text.Replace("'","''") +"'" ;
		}
		if(txCustName.Text !="")
		{
			wherein +=" and ShortName LIKE  '" + txCustName.Text.Replace("'","''") +"%'" ;
		}
		// "全部" adds no type filter, "客户" keeps Type 1, and any other value keeps Type 0.
		if (ddlCustType.SelectedValue!="全部")
		{
			if (ddlCustType.SelectedValue=="客户")
			{
				wherein +=" and Type = 1";
			}
			else
			{
				wherein +=" and Type = 0";
			}
		}

		// Only the flag is stored. The conditions are rebuilt from whatever the text boxes post
		// with each page change.
		ViewState["Searched"]=true;
		int pages=1;
		// Because the base query always has the condition CustomerID<>0, every fragment can begin
		// with "and".
		KProcPage1.ConnDs=db.ProcPages("select * from tCustomer where CustomerID<>0 "+wherein,"CustomerID","",KProcPage1.CurrentPageIndex,15,out pages);
		KProcPage1.Pages=pages;
		KProcPage1.BindPager();
	}
	private string GetCustomerID(string CustomerID)
	{
		string rtn = "";
		DataView dv = new DataView();
		dv.Table = db.SelectDataBase("select * from tCustomer where CustomerID='"+CustomerID+"'").Tables[0];

		rtn = dv[0]["CustomerID"] +"|"+ dv[0]["CustNO"] +"|"+ dv[0]["ShortName"] +"|"+ dv[0]["Corporation"] +"|"+ dv[0]["LinkMan"];

		// The script sits in a single-quoted onclick attribute, inside a double-quoted literal. So
		// both quote kinds, & and < become \x escapes rather than backslash-quote pairs.
		return "window.returnValue=\""+rtn.Replace("\\", "\\\\").Replace("'", "\\x27").Replace("\"", "\\x22").Replace("&", "\\x26").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n")+"\";window.close();";
	}

	private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		string n = e.Item.Cells[1].Text;
		// Cell 8 carries the type code that the label renders.
		string custType=e.Item.Cells[8].Text;
		if (e.Item.ItemIndex!=-1 && n!="&nbsp;")
		{
			Label lblCustType = (Label)e.Item.FindControl("lblCustType");

			// "0" shows 供应商 in blue and "1" shows 客户 in pink. Any other code leaves the label as
			// the template set it.
			switch(custType)
			{

				case "0":
					lblCustType.Text = "供应商";
					lblCustType.ForeColor= System.Drawing.Color.Blue;
					break;
				case "1":
					lblCustType.Text = "客户";
					lblCustType.ForeColor= System.Drawing.Color.Pink;
					break;
				default:
					break;
			}

			Label theChkbox = (Label)e.Item.FindControl("lblchoice");
			if (txTemp.Value=="0")
			{
				theChkbox.Text = "<input type='radio' name='radID' value='"+e.Item.Cells[1].Text+"' onclick='"+GetCustomerID(e.Item.Cells[1].Text)+"'>";
			}
			else
			{
				SelectPanel.Visible = true;
				theChkbox.Text = "<input type='checkbox' name='chkID' value='"+e.Item.Cells[1].Text+"'>";
			}	
		}
	}

	protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
	protected IXRIRA.WebComponents.kProcPage KProcPage1;
	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		KProcPage1.CurrentPageIndex = e.NewPageIndex;
		if (ViewState["Searched"]!=null)
			BtnSerch_Click(sender,null);
		else
			PageBind();
	}
	private void Page_Load(object sender, System.EventArgs e)
	{
		if (!IsPostBack)
		{
			txTemp.Value = Request.QueryString["IsSingle"] ;

			KProcPage1.CurrentPageIndex = 1;
			PageBind();
		}
	}

	private void PageBind()
	{
		int pages=1;
		// Before any search, only Type 0 rows are listed, whereas a search with "全部" lists both
		// types.
		KProcPage1.ConnDs=db.ProcPages("select * from tCustomer where Type=0","CustomerID","",KProcPage1.CurrentPageIndex,15,out pages);
		KProcPage1.Pages=pages;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KProcPage1.BindPager();
	}
	protected System.Web.UI.WebControls.Panel SelectPanel;
}
