/*
 * Runs a pop-up page where the signed-in employee writes a reply to a document and attaches files
 * to it. On first load, the page looks up the document from the revid query value and fills
 * read-only fields. Each upload saves a file under DocFiles and appends its name, plus a comma, to
 * txAttach. Sending strips the trailing comma and stores the reply with that list. Closing deletes
 * the files named in txAttach.
 */
using System; 
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using System.Data.SqlClient ; 
using System.IO ; 
using ZDClass; 
using IXRIRA.WebComponents; 
using Com.Beldador.Storage; 
 
    public partial class AdminCenter_Answer : PageBase 
    { 
        /// <summary>
        /// A new instance is made for each request, so values set on it during the first load are
        /// gone on postback; btnSend_Click refills it from the page controls.
        /// </summary>
        Com.Beldador.Storage.TDocMain dm = new Com.Beldador.Storage.TDocMain(); 
        string path="DocFiles";

        private void Page_Load(object sender, System.EventArgs e) 
        { 
            if (!IsPostBack)
            { 
                // txTemp keeps the document id across postbacks for btnSend_Click.
                txTemp.Value=dm.GetRevDocID(Request.QueryString["revid"]);
                // Requires a session entry named EmpName; a missing entry throws
                // NullReferenceException here.
                txName.Text=this.Session["EmpName"].ToString();
                dm.EmpAnswerDataList(txTemp.Value,txName.Text);
                // Title, SendCompany and ReTime are read from dm only after these lookups have run
                // on it.
                txDocNO.Text=dm.GetDocNo(txTemp.Value); 
                txTitle.Text=dm.Title;
                txUnit.Text=dm.SendCompany;
                txReTime.Text = dm.ReTime;
                // The department cells stay hidden, matching the empty department values that
                // btnSend_Click sends.
                TDDep1.Visible = false;
                TDDep2.Visible = false; 
            } 
        }

        //点击退回
        private void btcolse_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if(txAttach.Value!="")
            {   
                string[] arrFile;
                // Drops the trailing comma before splitting, e.g. "a.doc,b.pdf," gives
                // ["a.doc","b.pdf"].
                arrFile=(txAttach.Value.Substring(0,txAttach.Value.Length-1)).Split(',');
                for(int i=0;i<arrFile.Length;i++)
                {
                    // Uses only the file name part, so each delete targets the DocFiles folder
                    // that uploads save into.
                    System.IO.File.Delete(Server.MapPath("")+"\\"+path+"\\"+Path.GetFileName(arrFile[i]));
                }
            }
            Response.Write("<script language='javascript'>window.close();</script>");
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
            this.btnSend.Click += new System.Web.UI.ImageClickEventHandler(this.btnSend_Click);
            this.btcolse.Click += new System.Web.UI.ImageClickEventHandler(this.btcolse_Click);
            this.btnUpfile.Click += new System.EventHandler(this.btnUpfile_Click);
        }
        #endregion 
 
        private void btnSend_Click(object sender, System.Web.UI.ImageClickEventArgs e) 
        {
            dm.DocID = txTemp.Value;
            dm.EmpNo=dm.GetEmpNo(txName.Text);
            dm.RePersonName = txName.Text;
            dm.DepNo = "";
            dm.ReDepName = "";
            dm.Content=txAnswerContent.Text;
            dm.ReTime=txReTime.Text;
            if(txAttach.Value=="")
            {
                dm.Attach="";
            }
            else
            {
                // Removes the comma left by the last upload, e.g. "a.doc,b.pdf," is stored as
                // "a.doc,b.pdf".
                dm.Attach=(txAttach.Value.Substring(0,txAttach.Value.Length-1));
            }

            // The success script runs only when InsertReInfo returns a positive value; otherwise
            // no response is written.
            if(dm.InsertReInfo()>0) 
            { 
                Response.Write("<script language='javascript'>alert('发送成功!');history.go(-1);window.close();window.returnValue=1;</script>"); 
            } 
        }

        private static bool IsServerExecutable(string name)
        {
            // Trailing dots and spaces are trimmed first, so "x.aspx. " is checked as ".aspx".
            string ext=Path.GetExtension(name.TrimEnd('.',' ')).ToLower();
            string[] blocked={".aspx",".asp",".ashx",".asmx",".ascx",".asax",".config",".cs",".vb",".cshtml",".vbhtml",".master",".svc",".axd",".asa",".cer",".cdx",".shtml",".shtm",".stm",".rem",".soap",".php",".jsp"};
            return Array.IndexOf(blocked,ext)>=0;
        }

        //点击附加文档按钮
        private void btnUpfile_Click(object sender, System.EventArgs e)
        {
            string iic="";
            if(file.Value != "")
            {
                string filepath="";
                string show="";
                string Fname=Path.GetFileName(file.PostedFile.FileName);
                // A name with a listed extension ends the handler with no save and no message.
                if(IsServerExecutable(Fname)) return;
                // Takes the text after the last dot, e.g. "report.v2.PDF" gives "PDF", which
                // matches "pdf" below; a name with no dot yields the whole name and gets the other
                // icon.
                string extension=Fname.Substring(Fname.LastIndexOf(".")+1);
                string picurl="/"+Fname.Substring(Fname.LastIndexOf("\\")+1);
                string url_sc=path+picurl;
                file.PostedFile.SaveAs(MapPath(".")+"/"+url_sc);  
                string ftype=extension.ToLower();
                if(ftype=="doc")
                { 
                    show="../Images/word.gif";
                    filepath=url_sc; 
                }
                else if(ftype=="pdf")
                { 
                    show="../Images/pdf.gif";
                    filepath=url_sc; 
                } 
                else if(ftype=="rar")
                { 
                    show="../Images/rar.gif";
                    filepath=url_sc; 
                } 
                else if(ftype=="jpg")
                { 
                    show="../Images/JPG.gif";
                    filepath=url_sc; 
                }
                else if(ftype=="gif")
                { 
                    show="../Images/gif.gif";
                    filepath=url_sc; 
                }
                else if(ftype=="txt")
                { 
                    show="../Images/txt.gif";
                    filepath=url_sc; 
                }
                else if(ftype=="htm")
                { 
                    show="../Images/html.gif";
                    filepath=url_sc; 
                }
                else if(ftype=="xls")
                { 
                    show="../Images/xls.gif";
                    filepath=url_sc; 
                }
                else if(ftype=="ppt")
                { 
                    show="../Images/ppt.gif";
                    filepath=url_sc; 
                }
                else
                {
                    show="../Images/other.gif";
                    filepath=url_sc;
                } 
                string flname=Fname.Substring(Fname.LastIndexOf("\\")+1,Fname.Length-Fname.LastIndexOf("\\")-1);
                // iic stays empty, so each name is followed only by a comma, which the send and
                // close handlers strip before use.
                txAttach.Value=txAttach.Value+iic+flname+",";
                // Appends a linked icon for this file to the earlier ones, HTML-encoding the path
                // and name.
                lbImg.Text=lbImg.Text+"&nbsp;&nbsp;&nbsp;<a target=_blank href='"+Server.HtmlEncode(filepath)+"'><img src='"+show+"' border=0></a>&nbsp;"+Server.HtmlEncode(flname);
            }
        }
    } 
