/*
 * Lists equipment rows page by page and returns the chosen row to the opening dialog window
 * through window.returnValue. The hidden txTemp field holds the IsSingle query value: "0" returns
 * one row looked up by the posted radID, and anything else returns the posted chkID values
 * unchanged. PageBind loads the unfiltered list and BtnSerch_Click loads the filtered one.
 * KProcPage1_PageIndexChanged picks between them by checking whether any filter box is set.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BusinessClass;

public partial class Aspx_SelectEquipmentsDoc : PageBase
{
	private ZDClass.Database db = new ZDClass.Database();
		
	private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		string strAdd;
        System.Data.DataView dv = new System.Data.DataView();

		// "0" means single choice; the radio buttons written in KDataGrid1_ItemDataBound post
		// their value as radID.
		if(txTemp.Value=="0")
		{
			if(Request.Form["radID"] == null)
			{
				ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择某个设备！", 300, 200);
				// The grid is bound again before returning so the list still shows alongside the
				// message.
				PageBind();
				return;
			}
            
			strAdd = Request.Form["radID"].ToString();
            dv.Table = db.SelectDataBase("select * from tEquipmentsDoc where EqID='" + strAdd.Replace("'", "''") + "'").Tables[0];
            strAdd = dv[0]["EqID"] + "|" + dv[0]["EqNo"] + "|" + dv[0]["EqName"] + "|" + dv[0]["EqType"] + "|" + dv[0]["tType"] + "|" + dv[0]["DeptID"] +
                "|" + dv[0]["AddWay"] + "|" + dv[0]["sValue"] + "|" + dv[0]["Status"] + "|" + dv[0]["Memo"];
			// JsEncode keeps the pipe-joined fields inside the single-quoted script string.
			Response.Write("<script language='javascript'>var proList='"+ JsEncode(strAdd)+"';window.returnValue=proList;window.close();</script>");
		}
		else
		{
			if(Request.Form["chkID"] == null)
			{
				ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择某些设备！", 300, 200);
				PageBind();
				return;
			}

			strAdd = Request.Form["chkID"].ToString();
			Response.Write("<script language='javascript'>var proList='"+ JsEncode(strAdd)+"';window.returnValue=proList;window.close();</script>");
		}
	}

	private void BtnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// A null e means the pager made the call, so the page it chose is kept; a real button
		// click starts again at page 1.
		if (e != null) KProcPage1.CurrentPageIndex = 1;
		string strWhere = "";

		if(txEqNo.Text!="")
		{
			strWhere += @"AND EqNo = '" + txEqNo.Text.Replace("'", "''") + "'"; 
		}
		if(txEqName.Text!="")
		{
			strWhere += @" AND EqName LIKE  '" + txEqName.Text.Replace("'", "''") + "%'"; 
		}
		if(ddlStatus.SelectedValue!="")
		{
			// The status code is the dropdown position minus one, so index 2 filters Status = 1.
			strWhere += @"AND Status =" + (ddlStatus.SelectedIndex-1); 
		}

		int pagecount = 1;
		KProcPage1.ConnDs = db.ProcPages("select EqID,EqNo,EqName,EqType,tType,(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName,AddWay,sValue,Status,Memo from tEquipmentsDoc A where EqID<>0 "+strWhere,"EqID","",KProcPage1.CurrentPageIndex,KProcPage1.ShowNum,ref pagecount);
		KProcPage1.Pages = pagecount;
		KProcPage1.BindPager();
	}

	/// <summary>
	/// Escapes a value for a single-quoted string inside a script block; &lt; and &gt; become hex
	/// escapes so the text cannot end the block, and O'Neil becomes O\'Neil.
	/// </summary>
	private static string JsEncode(string s)
	{
		return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("\r", "\\r").Replace("\n", "\\n");
	}

	private string GetEqID(string EqID)
	{
		string strResult="";
        System.Data.DataView dv = new System.Data.DataView();
        dv.Table = db.SelectDataBase("select * from tEquipmentsDoc where EqID=" + EqID).Tables[0];
        strResult = dv[0]["EqID"] + "|" + dv[0]["EqNo"] + "|" + dv[0]["EqName"] + "|" + dv[0]["EqType"] + "|" + dv[0]["tType"] + "|" + dv[0]["DeptID"] +
            "|" + dv[0]["AddWay"] + "|" + dv[0]["sValue"] + "|" + dv[0]["Status"] + "|" + dv[0]["Memo"];
		// The script goes into a single-quoted onclick attribute inside a double-quoted string, so
		// quotes and & become hex escapes instead of backslash forms.
		return "window.returnValue=\"" + strResult.Replace("\\", "\\\\").Replace("'", "\\x27").Replace("\"", "\\x22").Replace("&", "\\x26").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n") + "\";window.close();";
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
	
	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{
		this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
		this.BtnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSerch_Click);
		this.KDataGrid1.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

	}
	#endregion

	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		KProcPage1.CurrentPageIndex = e.NewPageIndex;
		// Any filter still filled in means the filtered query is run again for the new page.
		if(txEqNo.Text!="" || txEqName.Text!="" || ddlStatus.SelectedValue!="")
			BtnSerch_Click(sender, null);
		else
			PageBind();
	}

	private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		string Str_Code=e.Item.Cells[1].Text ;

		//得到设备状态
		string EqStatus=e.Item.Cells[8].Text;

		Label labEqStatus=(Label)(e.Item.FindControl("labEqStatus"));
		Label lblchoice=(Label)(e.Item.FindControl("lblchoice"));

		// ItemIndex -1 marks header and footer rows, and "&nbsp;" marks an empty ID cell; neither
		// gets a label or radio.
		if (e.Item.ItemIndex!=-1 && Str_Code!="&nbsp;")
		{
			// Status values other than 0 to 3 leave the label as it was.
			switch (EqStatus)
			{
				case ("0"):
					labEqStatus.Text="空闲";
					labEqStatus.ForeColor=System.Drawing.Color.Black;
					break;
				case ("1"):
					labEqStatus.Text="运行";
					labEqStatus.ForeColor=System.Drawing.Color.Blue;
					break;
				case ("2"):
					labEqStatus.Text="故障";
					labEqStatus.ForeColor=System.Drawing.Color.Red;
					break;
				case ("3"):
					labEqStatus.Text="停用";
					labEqStatus.ForeColor=System.Drawing.Color.Gray;
					break;
				default:
					break;

			}
		
			// Clicking the radio runs the GetEqID script right away, which returns that row and
			// closes the window without pressing OK.
			lblchoice.Text= "<input type='radio' name='radID' value='"+e.Item.Cells[1].Text+"' onclick='"+GetEqID(e.Item.Cells[1].Text)+"'>";
		}
	}

	private void Page_Load(object sender, System.EventArgs e)
	{
		if (!IsPostBack)
		{
			txTemp.Value=Request.QueryString["IsSingle"];
			
			KProcPage1.CurrentPageIndex =1;
			PageBind();
		}
	}
	private void PageBind()
	{
		int pagecount = 1;
		KProcPage1.ConnDs = db.ProcPages("select EqID,EqNo,EqName,EqType,tType,(select DeptName from tDepartment where DeptID=A.DeptID)as DeptName,AddWay,sValue,Status,Memo from tEquipmentsDoc A","EqID","",KProcPage1.CurrentPageIndex,KProcPage1.ShowNum,ref pagecount);
		KProcPage1.Pages = pagecount;
		KProcPage1.ControlToPaginate = "KDataGrid1";
		KProcPage1.BindPager();
	}

}
