/*
 * Lists purchase application sheets in a paged grid and hands the chosen ones back to the window
 * that opened it through window.returnValue, then closes itself. The IsSingle query value, kept in
 * the hidden txTemp, picks the mode. With "0", each row gets a radio button whose onclick returns
 * that sheet's fields at once. With any other value, rows get checkboxes and btnOk returns the
 * ticked IDs. KProcPage1 fetches each page from BA and binds it to KDataGrid1, and a search keeps
 * its condition in ViewState so that later page changes use the same filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using ZDClass;
using IXRIRA.WebComponents;

public partial class Aspx_SelectBuyApply : PageBase
{
	protected kPopupWin KPopupWin1;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
	protected System.Web.UI.WebControls.ImageButton btnOk;
	protected System.Web.UI.WebControls.TextBox txSheetNo;
	protected System.Web.UI.WebControls.TextBox txDate;
	protected System.Web.UI.WebControls.DropDownList ddlStatus;
	protected System.Web.UI.WebControls.ImageButton tbSerch;
	protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
	protected IXRIRA.WebComponents.kProcPage KProcPage1;
	private Com.Beldador.Storage.TBuyApply BA = new Com.Beldador.Storage.TBuyApply();
	private Database db = new Database();
	protected System.Web.UI.WebControls.Panel SelectPanel;

	private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// A checkbox named chkID is posted only when it is ticked, so with nothing ticked the key
		// is absent. The current page is rebound before returning.
		if(Request.Form["chkID"]==null)
		{
			Tools.ShowMessage(KPopupWin1,"提示","请选择某些客户！",300,200);
			PageBind();
			return;
		}
		string pro;
		// With several boxes ticked, the form value holds their IDs joined by commas, e.g.
		// "12,15".
		pro=Request.Form["chkID"].ToString();

		//触发子窗体.
		Response.Write("<script language='javascript'>var proList='" + JsEncode(pro) + "';window.returnValue=proList;window.close();</script>");
	}

	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		base.OnInit(e);
	}
	private string GetCustomerID(string SheetID)
	{
		string rtn = "";
		DataView dv = new DataView();
		// Only row 0 of the result is read, so the SheetID must match a row.
		dv.Table = db.SelectDataBase("select SheetNo,SheetID,ApplyTime,BuyReason,(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName,ApplyPerson,TablePerson,WriteTime,CheckPerson,CheckTime,TotalMoney,Status,Memo from tBuyApply A where SheetID='" + SheetID + "'").Tables[0];
		// The fields are joined with "|" in a fixed order of eleven. TablePerson and Status are
		// selected but left out of the string.
		rtn = dv[0]["SheetID"] + "|" + dv[0]["SheetNo"] + "|" + dv[0]["ApplyTime"] + "|" + dv[0]["BuyReason"] + "|" +
			dv[0]["DeptName"] + "|" + dv[0]["ApplyPerson"] + "|" + dv[0]["WriteTime"] + "|" + dv[0]["CheckPerson"] + "|" +
			dv[0]["CheckTime"] + "|" + dv[0]["TotalMoney"] + "|" + dv[0]["Memo"];
		return "window.returnValue=\""+JsEncode(rtn)+"\";window.close();";
	}

	private static string JsEncode(string s)
	{
		if (s == null) return "";
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (char c in s)
		{
			if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < 0x20 || c == '\u2028' || c == '\u2029')
				sb.Append("\\u" + ((int)c).ToString("x4"));
			else
				sb.Append(c);
		}
		return sb.ToString();
	}

	/// <summary>
	/// 設計器支援所需的方法 - 不要使用程式碼編輯器修改
	/// 這個方法的內容。
	/// </summary>
	private void InitializeComponent()
	{    
		this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
		this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
		this.tbSerch.Click += new System.Web.UI.ImageClickEventHandler(this.tbSerch_Click);

	}
	#endregion

	private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{

		string n = e.Item.Cells[1].Text;
		// ItemIndex is -1 for header and footer items, and a cell rendered as "&nbsp;" carries no
		// ID, so neither gets a selector.
		if (e.Item.ItemIndex!=-1 && n!= "&nbsp;")
		{
			Label theChkbox = (Label)e.Item.FindControl("lblchoice");
			if(txTemp.Value=="0")
			{
				// Single mode runs one database query per row to build the onclick script.
				theChkbox.Text = "<input type='radio' name='radID' value='"+e.Item.Cells[1].Text+"' onclick='"+GetCustomerID(e.Item.Cells[1].Text)+"'>";
			}
			else
			{
				SelectPanel.Visible = true;
				theChkbox.Text = "<input type='checkbox' name='chkID' value='"+e.Item.Cells[1].Text+"'>";
			} 
		}
	}


	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		KProcPage1.CurrentPageIndex = e.NewPageIndex;
		// A non-null entry means tbSerch_Click ran on an earlier postback of this page.
		if (ViewState["serch"] != null)
		{
			int pages=1;
			KProcPage1.ConnDs = BA.GetSerchPages((string)ViewState["serch"],KProcPage1.CurrentPageIndex,out pages);
			KProcPage1.Pages=pages;
			KProcPage1.BindPager();
		}
		else
		{
			PageBind();
		}
	}
	private void Page_Load(object sender, System.EventArgs e)
	{
		if (!IsPostBack)
		{
			// This is copied only on the first request. The hidden field posts its value back, so
			// later postbacks still know the mode.
			txTemp.Value = Request.QueryString["IsSingle"] ;
			KProcPage1.CurrentPageIndex = 1;
			PageBind();
		}
	}

	private void PageBind()
	{
		int pages=1;
		// This is the unfiltered listing. Page indexes start at 1, as Page_Load and tbSerch_Click
		// set them.
		KProcPage1.ConnDs= BA.GetPages1(KProcPage1.CurrentPageIndex,out pages);
		KProcPage1.Pages=pages;
		KProcPage1.ControlToPaginate="KDataGrid1";
		KProcPage1.BindPager();
	}

	private void tbSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		KProcPage1.CurrentPageIndex = 1;
		string serch ="";
		if(txSheetNo.Text !="")    
		{
			// Each fragment starts with AND, and single quotes are doubled. SheetNo is matched as
			// a prefix. Example: "CG" with status 已审核 yields "AND SheetNo LIKE'CG%'AND  Status=
			// 1".
			serch = serch + "AND SheetNo LIKE'" +txSheetNo.Text.Replace("'","''") +"%'" ;
		}
		if(txDate.Text !="")
		{
			serch = serch + "AND ApplyTime = '" +txDate.Text.Replace("'","''") +"'" ;
		}
		// "所有的" adds no status filter, "已审核" keeps Status 1, and any other value keeps Status 0.
		if(ddlStatus.SelectedValue!="所有的")
		{
			if(ddlStatus.SelectedValue=="已审核")
			{
				serch += "AND  Status= 1";
			}
			else
			{
				serch += "AND Status = 0";
			}
		}

		int pages=1;		
		// The condition is saved before the query so that KProcPage1_PageIndexChanged pages
		// through the same results.
		ViewState["serch"] = serch;
		KProcPage1.ConnDs = BA.GetSerchPages(serch,KProcPage1.CurrentPageIndex,out pages);
		KProcPage1.Pages=pages;
		KProcPage1.BindPager();
	}
}
