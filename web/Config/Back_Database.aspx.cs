/*
 * Backs up the database named myerp to a .bak file in the site's DBBAK folder, and lists the
 * backups already there. On the first request the name box gets a prefix plus today's date in
 * yyyyMMdd form, and StartMethod fills both the drop-down and an HTML table of .bak files with
 * download links. The back-up click keeps only the last path segment of the typed name and refuses
 * a name already on disk. It then runs the backup and, on success, rebuilds the list so the new
 * file appears.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;

public partial class Config_Back_Database : PageBase
{
    protected System.Web.UI.HtmlControls.HtmlTable tb1;

    private void btnBack_Click(object sender, System.EventArgs e)
    {
        // Used when the trimmed name is blank or ends in a separator, because GetFileName then
        // returns an empty string.
        string sFileName = "Storage"; 

        // GetFileName drops any directory part, so typed input such as ..\x keeps only x.
        if (System.IO.Path.GetFileName(tbFileName.Text.Trim()) != "")
        {
            sFileName = System.IO.Path.GetFileName(tbFileName.Text.Trim());
        }			 

        // The .bak extension is added here, so a typed name of "Jan" becomes DBBAK/Jan.bak, which
        // matches the *.bak pattern StartMethod lists.
        string DBFileName=this.Server.MapPath("DBBAK")+"/"+sFileName+".bak";

        // An existing backup is never overwritten: the alert sends the browser back one page, and
        // the handler stops before any backup runs.
        if(System.IO.File.Exists(DBFileName))
        {
            Response.Write("<script language=javascript>alert('对不起！该备份文件名已存在！');history.go(-1);</script>");
            return;
        }				
					

        Com.Beldador.Storage.BackDB oBackDB=new Com.Beldador.Storage.BackDB();

        if(oBackDB.BackDatabase("myerp",DBFileName))
        {
            // After a successful backup the folder holds at least one .bak file, so StartMethod
            // takes its non-empty branch, which clears the drop-down before refilling it.
            StartMethod();
            Response.Write("<script language=javascript>alert('备份成功！');</script>");				
        }
        else
        {
            Response.Write("<script language=javascript>alert('[错误信息！]备份失败！')</script>");				
        }			
    }

    private void btnRestore_Click(object sender, System.EventArgs e)
    {

    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
        this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
    }
    #endregion	

    #region 页面载入
    private void Page_Load(object sender, System.EventArgs e)
    {
        // Runs on the first request only; on later postbacks the list is rebuilt only after a
        // successful backup.
        if (!this.IsPostBack)
        {
            tbFileName.Text = "LXTXERP-"+System.DateTime.Now.ToString("yyyyMMdd");
            btnClose.Attributes.Add("onclick","window.close();");
            StartMethod();
        }
    }
    #endregion

    #region 方法

    // ****************
    // 备份
    // ---------------- 
    // ****************
    private void StartMethod()
    { 
        string FilePath =this.Server.MapPath("DBBAK")+"/";

        string FilePattern="*.bak";

        // GetFiles returns full paths that begin with FilePath as passed, and FilePath ends with
        // the separator added above, so Substring(FilePath.Length) leaves just the file name.
        string[] files=System.IO.Directory.GetFiles(FilePath,FilePattern);
        if(files.Length==0)
        {
            // With no backups, only a placeholder with an empty value is added, and lbDBList is
            // left as it was.
            ddlFileName.Items.Add(new System.Web.UI.WebControls.ListItem("无备份文件...",""));
        }
        else
        {
            System.Text.StringBuilder sb=new System.Text.StringBuilder();
            string FileName;
            string FileUrl;
            ddlFileName.Items.Clear();
				
            sb.Append("<table cellpadding=0 cellspacing=0 width=95% class=TBCSS border=1>");
            sb.Append("<tr><td class=tdTITLE colspan=2><b>备份文件列表</b></td></tr>");
			
            for(int i=0;i<files.Length;i++)
            {
                ddlFileName.Items.Add(new System.Web.UI.WebControls.ListItem(files[i].Substring(FilePath.Length),files[i].Substring(FilePath.Length)));

                FileName=files[i].Substring(FilePath.Length);
                FileUrl="DBBAK/"+FileName;

                sb.Append("<tr><td height=25 width=60%>");
                sb.Append(HttpUtility.HtmlEncode(FileName));
                // The link passes the relative path DBBAK/name to FileDown.aspx; attribute
                // encoding plus the apostrophe replacement keeps a name from closing the
                // single-quoted href early.
                sb.Append("</td><td width=40%><a href='FileDown.aspx?url="+HttpUtility.HtmlAttributeEncode(FileUrl).Replace("'","&#39;")+"' target=_blank>");
                sb.Append("下载</a></td></tr>");
            }
            sb.Append("<tr><td></table>");

            lbDBList.Text=sb.ToString();    
        }   
    }
    #endregion
}
