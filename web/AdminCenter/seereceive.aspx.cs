/*
 * Shows one receipt record, chosen by the revid in the query string, in read-only fields, with a
 * link for each attached file. dm.RevDataList loads the record and fills the dm properties that
 * the fields are copied from. Attachments come from the comma-separated DocUrl, and each gets an
 * icon chosen by its extension. When GetRevDocType returns "0", SeeAnswer is hidden and the page
 * sets the dialog's return value to 2, which NewDoc's txReturn check looks for.
 */
using System;
using ZDClass;



public partial class AdminCenter_seereceive : PageBase,
System.Web.SessionState.IRequiresSessionState
{
	protected System.Web.UI.HtmlControls.HtmlInputHidden txDocID;
	protected System.Web.UI.HtmlControls.HtmlImage SeeAnswer;
	protected System.Web.UI.WebControls.Label lbImg;
	protected System.Web.UI.WebControls.TextBox txSendPerson;
	protected System.Web.UI.WebControls.TextBox txSendCom;
	protected System.Web.UI.WebControls.TextBox txSendTime;
	protected System.Web.UI.WebControls.TextBox txRevTime;
	protected System.Web.UI.HtmlControls.HtmlTableCell TDReceive;
	protected System.Web.UI.WebControls.TextBox txDocHead;
	protected System.Web.UI.WebControls.TextBox txDocumentNO;
	protected System.Web.UI.WebControls.TextBox txTitle;
	protected System.Web.UI.WebControls.TextBox txContent;
	protected System.Web.UI.HtmlControls.HtmlForm Form1;

	#region Web 窗体设计人员生成的代码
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
	}
	#endregion
	/// <summary>
	/// RevDataList must run before any of the dm properties below are read.
	/// </summary>
	private Com.Beldador.Storage.TDocMain dm=new Com.Beldador.Storage.TDocMain();
	
	
	
	/// <summary>
	/// Folder under AdminCenter that the attachment links point into.
	/// </summary>
	private string path="DocFiles";
	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if (!IsPostBack)
		{
			// If revid is empty, the page shows blank fields and sets no return value.
			txDocID.Value=Request.QueryString["revid"];
			if(txDocID.Value!="")
			{
				dm.RevDataList(txDocID.Value);
				txDocHead.Text=dm.SendCompany;
				txDocumentNO.Text=dm.DocNo;
				txTitle.Text=dm.Title;
				txContent.Text=dm.Description;
				txSendPerson.Text=dm.SendName;
				txSendCom.Text=dm.SendCompany;
				txSendTime.Text=dm.SendTime;
				// The check compares strings, the same way as in NewDoc's grid: a RevTime whose
				// text equals the fixed date's ToString form is shown blank.
				if(dm.RevTime==new DateTime(1900,1,1).ToString())
				{
					txRevTime.Text="";
				}
				else
				{
					txRevTime.Text=dm.RevTime;
				}
				string strSrc="";
				string[] strUrl;
				char[] c={','};
				// An empty DocUrl still splits into one empty entry, so the loop runs once and
				// then hides lbImg.
				strUrl=dm.DocUrl.Split(c);
				string fname,extension;
				for(int m=0;m<strUrl.Length;m++)
				{
                    // The extension is the text after the last dot, in lower case. A name with no
                    // dot gives the whole name, which falls through to the generic icon. For
                    // example, "a.DOC" gives "doc".
                    extension = strUrl[m].Substring(strUrl[m].LastIndexOf(".") + 1).ToLower();
					if(extension=="doc")
					{
						strSrc="../Images/word.gif";				  				   
						fname=MapPath("")+"\\"+this.path+"\\"+strUrl[m];  
					}
					else if(extension=="pdf")
					{
						strSrc="../Images/pdf.gif";
						fname=MapPath("")+"\\"+this.path+"\\"+strUrl[m];  
					} 
					else if(extension=="rar")
					{
						strSrc="../Images/rar.gif";
						fname=MapPath("")+"\\"+this.path+"\\"+strUrl[m];  
					}
					else if(extension=="jpg")
					{
						strSrc="../Images/JPG.gif";
						fname=MapPath("")+"\\"+this.path+"\\"+strUrl[m];  
					}
					else if(extension=="gif")
					{
						strSrc="../Images/gif.gif";
						fname=MapPath("")+"\\"+this.path+"\\"+strUrl[m];  
					}
					else if(extension=="txt")
					{
						strSrc="../Images/txt.gif";
						fname=MapPath("")+"\\"+this.path+"\\"+strUrl[m];  
					}
					else if(extension=="htm")
					{
						strSrc="../Images/html.gif";
						fname=MapPath("")+"\\"+this.path+"\\"+strUrl[m];  
					}
					else if(extension=="xls")
					{
						strSrc="../Images/xls.gif";
						fname=MapPath("")+"\\"+this.path+"\\"+strUrl[m];  
					}
                    else if (extension == "ppt")
                    {
                        strSrc = "../Images/ppt.gif";
                        fname = MapPath("") + "\\" + this.path + "\\" + strUrl[m];
                    }  
					else
					{
						strSrc="../Images/other.gif";
						fname=MapPath("")+"\\"+this.path+"\\"+strUrl[m];  
					}
					if(dm.DocUrl!="")
					{
						// Each link is appended, so "a.doc,b.pdf" gives two icon links in order.
						// The file name is HTML-encoded both in the href and in the visible text.
						lbImg.Text=lbImg.Text+"&nbsp;&nbsp;&nbsp;<a target=_blank href='../AdminCenter/"+this.path+"/"+Server.HtmlEncode(strUrl[m])+"'><img src='"+strSrc+"' border=0></a>&nbsp;"+Server.HtmlEncode(strUrl[m])+"";  
					}
					else
					{
						lbImg.Visible=false;
					}
				}
				
				// The record type is checked only after the fields are filled. The script sets
				// window.returnValue to 2 for the dialog that opened this page.
				if(dm.GetRevDocType(txDocID.Value)=="0")			
				{
					SeeAnswer.Visible=false;	
                    Response.Write("<script language=javascript>window.returnValue=2;</script>");
				}
			}
		}
	}
} 
