/*
 * Composes a new document, either keeping it as a draft or publishing it to chosen people and
 * departments. Page_Load prefills the head, the sender name from the session and the current time.
 * btnUpFile_Click saves files under DocFiles and collects their names in txAttach, and the select
 * handlers append names to txSendTo and txDep. btnSaveToDraft_Click inserts the document with
 * sType "0". btnSend_Click inserts it with sType "1" and then one receipt row per person and per
 * department. btnClose_Click deletes every file uploaded in this visit and closes the window.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public class AdminCenter_SendDoc : PageBase
{
    ZDClass.Database db = new ZDClass.Database();

    TDocMain dm = new TDocMain();

    /// <summary>
    /// Folder, relative to this page's directory, where uploads are saved.
    /// </summary>
    string path = "DocFiles";

    protected System.Web.UI.WebControls.ImageButton btnSend;

    protected System.Web.UI.WebControls.ImageButton btnSaveToDraft;

    /// <summary>
    /// Uploaded file names, each followed by a comma, e.g. "a.doc,b.pdf,".
    /// </summary>
    protected HtmlInputHidden txAttach;
    /// <summary>
    /// Static and shared by all requests. It is only ever set to true, so once any multi-id
    /// selection has happened, every later selection uses the Split branch; that branch also
    /// handles a single id.
    /// </summary>
    public static bool have = false;
    protected HtmlInputHidden txDepID;
    protected HtmlInputHidden txSendToHidden;
    protected System.Web.UI.WebControls.ImageButton btnClose;
    protected System.Web.UI.WebControls.Label labAttach;
    protected System.Web.UI.HtmlControls.HtmlInputFile file;
    protected System.Web.UI.WebControls.Button btnUpFile;
    protected System.Web.UI.WebControls.Label lbImg;
    protected System.Web.UI.WebControls.TextBox txDocHead;
    protected System.Web.UI.WebControls.Label lab;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectDocHead;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txDocHeadID;
    protected System.Web.UI.WebControls.TextBox txDocNO1;
    protected System.Web.UI.WebControls.TextBox txTitle;
    protected System.Web.UI.WebControls.TextBox txObject;
    protected System.Web.UI.WebControls.TextBox txObject2;
    protected System.Web.UI.WebControls.TextBox txObject1;
    protected System.Web.UI.WebControls.TextBox txSendTo;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectEmp;
    protected System.Web.UI.WebControls.TextBox txDep;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectDep;
    protected System.Web.UI.WebControls.TextBox txSendPerson;
    protected System.Web.UI.WebControls.TextBox txSendDate;
    protected System.Web.UI.WebControls.TextBox txContent;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;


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
        this.btnSaveToDraft.Click += new System.Web.UI.ImageClickEventHandler(this.btnSaveToDraft_Click);
        this.btnClose.Click += new System.Web.UI.ImageClickEventHandler(this.btnClose_Click);
        this.btnUpFile.Click += new System.EventHandler(this.btnUpFile_Click);
        this.btnSelectEmp.ServerClick += new System.EventHandler(this.btnSelectEmp_ServerClick);
        this.btnSelectDep.ServerClick += new System.EventHandler(this.btnSelectDep_ServerClick);

    }
    #endregion

    /// <summary>
    /// Fills defaults on the first request only, so postbacks keep the user's edits.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        // 在此处放置用于初始化页面的用户代码

        if (!IsPostBack)
        {
            // Needs Session["EmpName"]; if that entry is missing, ToString on null throws.
            txDocHead.Text = dm.GetDocHead(Session["EmpName"].ToString());
            txSendPerson.Text = Session["EmpName"].ToString();
            // This string later becomes both WriteTime and SendTime.
            txSendDate.Text = DateTime.Now.ToString();
            // The close postback happens only if the user confirms dropping the unpublished
            // document.
            btnClose.Attributes.Add("onclick", "return confirm('该公文未发布，放弃吗？');");
            btnSend.Attributes.Add("onclick", "return SelectED()");
        }
    }

    /// <summary>
    /// Splits txAttach after dropping its last comma, e.g. "a.doc,b.pdf," gives ["a.doc","b.pdf"],
    /// and deletes each file from DocFiles. GetFileName keeps only the final name part. The
    /// database is not touched.
    /// </summary>
    private void btnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string DocPath = "DocFiles";
        if (txAttach.Value != "")
        {
            string[] strfile;
            int n;
            strfile = txAttach.Value.Substring(0, txAttach.Value.Length - 1).Split(',');
            for (n = 0; n < strfile.Length; n++)
            {
                System.IO.File.Delete(Server.MapPath("") + "\\" + DocPath + "\\" + System.IO.Path.GetFileName(strfile[n]));
            }
        }
        Response.Write("<script language='javascript'>window.close();</script>");
    }
    /// <summary>
    /// Stores the form as a new document with sType "0", taking the sender's ids from the
    /// txSendPerson name. No receipt rows are written. A success script runs only when InsertNewDoc
    /// returns more than zero.
    /// </summary>
    private void btnSaveToDraft_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        dm.DocNo = txDocNO1.Text;
        dm.Title = txTitle.Text;
        dm.Object = txObject.Text;
        dm.ObjSend = txObject1.Text;
        dm.CSend = txObject2.Text;
        dm.Description = txContent.Text;
        dm.sType = "0";
        if (txAttach.Value == "")
        {
            dm.DocUrl = "";
        }
        else
        {
            // Drops the trailing comma left by btnUpFile_Click.
            dm.DocUrl = txAttach.Value.Substring(0, txAttach.Value.Length - 1);
        }
        dm.CompID = dm.GetCompanyIDByName(txSendPerson.Text);
        dm.DeptID = dm.GetDepIDByName(txSendPerson.Text);
        dm.EmpID = dm.GetEmpID(txSendPerson.Text);
        dm.SendNo = dm.GetEmpNo(txSendPerson.Text);
        dm.SendName = txSendPerson.Text;
        dm.WriteTime = txSendDate.Text;
        dm.SendTime = txSendDate.Text;
        if (dm.InsertNewDoc() > 0)
        {
            Response.Write("<script language='javascript'>alert('保存成功！');history.go(-1);window.close();window.returnValue=2;</script>");
        }
    }
    /// <summary>
    /// Turns the department ids in txDepID ("5", "5,9" or "undefined") into names appended to
    /// txDep, each followed by a comma. Convert.ToInt32 throws FormatException on an empty or
    /// non-numeric part.
    /// </summary>
    private void btnSelectDep_ServerClick(object sender, System.EventArgs e)
    {
        string str = "";
        str = txDepID.Value;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] == ',')
            {
                have = true;
                break;
            }
        }
        if (txDepID.Value != "undefined")
        {
            if (have == false)
            {
                txDep.Text = txDep.Text + dm.GetDepName(Convert.ToInt32(txDepID.Value));
                txDep.Text = txDep.Text + ",";
            }
            else
            {
                string[] sourceStr;
                int n;
                sourceStr = str.Split(',');
                for (n = 0; n < sourceStr.Length; n++)
                {
                    txDep.Text = txDep.Text + dm.GetDepName(Convert.ToInt32(sourceStr[n])) + ",";
                }
            }
        }
        else
        {
            txDepID.Value = "";
        }
    }
    /// <summary>
    /// Same process for employees: ids from txSendToHidden become names appended to txSendTo.
    /// </summary>
    private void btnSelectEmp_ServerClick(object sender, System.EventArgs e)
    {
        string str = "";
        str = txSendToHidden.Value;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] == ',')
            {
                have = true;
                break;
            }
        }
        if (txSendToHidden.Value != "undefined")
        {
            if (have == false)
            {
                txSendTo.Text = txSendTo.Text + dm.GetEmpName(Convert.ToInt32(txSendToHidden.Value));
                txSendTo.Text = txSendTo.Text + ",";
            }
            else
            {
                string[] sourceStr;
                int n;
                sourceStr = str.Split(',');
                for (n = 0; n < sourceStr.Length; n++)
                {
                    txSendTo.Text = txSendTo.Text + dm.GetEmpName(Convert.ToInt32(sourceStr[n])) + ",";
                }
            }
        }
        else
        {
            txSendToHidden.Value = "";
        }
    }
    /// <summary>
    /// Inserts a new published document, with sType "1", and sets DocID from its number. It then
    /// adds one receipt row per name in txSendTo (Status "0") and per department in txDep (Status
    /// "1", EmpID "0"). Res holds only the last InsertRevDoc result, so with no recipients the
    /// success script is not written.
    /// </summary>
    private void btnSend_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        int Res = 0;
        dm.DocNo = txDocNO1.Text;
        dm.Title = txTitle.Text;
        dm.Object = txObject.Text;
        dm.ObjSend = txObject1.Text;
        dm.CSend = txObject2.Text;
        dm.Description = txContent.Text;
        dm.sType = "1";
        if (txAttach.Value == "")
        {
            dm.DocUrl = "";
        }
        else
        {
            dm.DocUrl = txAttach.Value.Substring(0, txAttach.Value.Length - 1);
        }
        dm.CompID = dm.GetCompanyIDByName(txSendPerson.Text);
        dm.DeptID = dm.GetDepIDByName(txSendPerson.Text);
        dm.EmpID = dm.GetEmpID(txSendPerson.Text);
        dm.SendNo = dm.GetEmpNo(txSendPerson.Text);
        dm.SendName = txSendPerson.Text;
        dm.WriteTime = txSendDate.Text;
        dm.SendTime = txSendDate.Text;
        // DocID is assigned only when the insert reports more than zero rows.
        if (dm.InsertNewDoc() > 0)
        {
            dm.DocID = dm.GetSendDocID(txDocNO1.Text);
        }
        //添加接收人
        if (txSendTo.Text != "")
        {
            // Removes the trailing comma, e.g. "Li,Wang," becomes "Li,Wang".
            txSendTo.Text = txSendTo.Text.Substring(0, txSendTo.Text.Length - 1);
            string str = txSendTo.Text;
            int count = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == ',')
                {
                    count++;//相当于个数
                }
            }
            //如果不存在逗号，说明"接收人"一栏只有一个名字
            if (count == 0)
            {
                dm.CompID = dm.GetCompanyIDByName(txSendTo.Text);
                dm.DeptID = dm.GetDepIDByName(txSendTo.Text);
                dm.EmpID = dm.GetEmpID(txSendTo.Text);
                dm.RevName = txSendTo.Text;
                dm.RevDepName = "";
                dm.Status = "0";
                Res = dm.InsertRevDoc();
            }
            else
            {
                string[] sourceStr;
                int n;
                sourceStr = txSendTo.Text.Split(',');
                for (n = 0; n < sourceStr.Length; n++)
                {
                    // The ids for each recipient are looked up from that name alone, and dm's
                    // properties are overwritten on every pass.
                    dm.CompID = dm.GetCompanyIDByName(sourceStr[n]);
                    dm.DeptID = dm.GetDepIDByName(sourceStr[n]);
                    dm.EmpID = dm.GetEmpID(sourceStr[n]);
                    dm.RevName = sourceStr[n];
                    dm.RevDepName = "";
                    dm.Status = "0";
                    Res = dm.InsertRevDoc();
                }
            }
        }
        //添加接部门
        if (txDep.Text != "")
        {
            txDep.Text = txDep.Text.Substring(0, txDep.Text.Length - 1);
            string str = txDep.Text;
            int count = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == ',')
                {
                    count++;//相当于个数
                }
            }
            if (count == 0)
            {
                // The department's company is found by department name; EmpID "0" and an empty
                // RevName mark no single person.
                dm.CompID = dm.GetCompanyIDByDepName(txDep.Text);
                dm.DeptID = dm.GetDepID(txDep.Text);
                dm.EmpID = "0";
                dm.RevName = "";
                dm.RevDepName = txDep.Text;
                dm.Status = "1";
                Res = dm.InsertRevDoc();
            }
            else
            {
                string[] sourceStr;
                int n;
                sourceStr = txDep.Text.Split(',');
                for (n = 0; n < sourceStr.Length; n++)
                {
                    dm.CompID = dm.GetCompanyIDByDepName(sourceStr[n]);
                    dm.DeptID = dm.GetDepID(sourceStr[n]);
                    dm.EmpID = "0";
                    dm.RevName = "";
                    dm.RevDepName = sourceStr[n];
                    dm.Status = "1";
                    Res = dm.InsertRevDoc();
                }
            }
        }
        if (Res > 0)
        {
            // Returns 1 through window.returnValue and closes the window; this differs from 2 for
            // a saved draft.
            Response.Write("<script language='javascript'>alert('发送成功！');history.go(-1);window.returnValue=1;window.close();</script>");
        }
    }
    /// <summary>
    /// Keeps only the file name from the client path and trims trailing dots and spaces, e.g.
    /// "page.aspx. " becomes "page.aspx". It then lower-cases the extension. An empty name or a
    /// blocked extension returns without saving or writing any message. Otherwise the file is saved
    /// as DocFiles/&lt;name&gt;, and the name plus a comma is added to txAttach.
    /// </summary>
    private void btnUpFile_Click(object sender, System.EventArgs e)
    {
        string url = "";
        if (file.Value != "")
        {
            string picUrl = "";
            string iconUrl = "";
            string remoteFile = System.IO.Path.GetFileName(file.PostedFile.FileName).TrimEnd('.', ' ');//取得上传文件的文件名
            string exten = remoteFile.Substring(remoteFile.LastIndexOf(".") + 1).ToLower();
            if (remoteFile == "" || IsServerExecutable(exten))
            {
                return;
            }
            // After GetFileName there is normally no backslash left, so LastIndexOf returns -1 and
            // namePart is "/" plus the whole name.
            string namePart = "/" + remoteFile.Substring(remoteFile.LastIndexOf("\\") + 1);
            string fileUrl = path + namePart;
            file.PostedFile.SaveAs(MapPath(".") + "/" + fileUrl);
            if (exten == "doc")//判断文件类型，用来给上传文件的连接确定相应图片
            {
                iconUrl = "../Images/word.gif";
                picUrl = fileUrl;
            }
            else if (exten == "pdf")
            {
                iconUrl = "../Images/pdf.gif";
                picUrl = fileUrl;
            }
            else if (exten == "rar")
            {
                iconUrl = "../Images/rar.gif";
                picUrl = fileUrl;
            }
            else if (exten == "jpg")
            {
                iconUrl = "../Images/JPG.gif";
                picUrl = fileUrl;
            }
            else if (exten == "gif")
            {
                iconUrl = "../Images/gif.gif";
                picUrl = fileUrl;
            }
            else if (exten == "txt")
            {
                iconUrl = "../Images/txt.gif";
                picUrl = fileUrl;
            }
            else if (exten == "htm")
            {
                iconUrl = "../Images/html.gif";
                picUrl = fileUrl;
            }
            else if (exten == "xls")
            {
                iconUrl = "../Images/xls.gif";
                picUrl = fileUrl;
            }
            else if (exten == "ppt")
            {
                iconUrl = "../Images/ppt.gif";
                picUrl = fileUrl;
            }
            else
            {
                iconUrl = "../Images/other.gif";
                picUrl = fileUrl;
            }
            string filename = remoteFile.Substring(remoteFile.LastIndexOf("\\") + 1, remoteFile.Length - remoteFile.LastIndexOf("\\") - 1);
            // url is always empty, so this adds just the file name and a comma.
            txAttach.Value = txAttach.Value + url + filename + ",";
            lbImg.Text = lbImg.Text + "&nbsp;&nbsp;&nbsp;<a target=_blank href='" + Server.HtmlEncode(picUrl) + "'><img src='" + iconUrl + "' border=0></a>&nbsp;" + Server.HtmlEncode(filename);
        }
    }

    /// <summary>
    /// Exact, case-sensitive match against the list, so the caller must pass a lower-case extension
    /// without its dot, as btnUpFile_Click does.
    /// </summary>
    private static bool IsServerExecutable(string exten)
    {
        string[] blocked = { "aspx", "asp", "ashx", "asmx", "ascx", "asax", "axd", "config", "cshtml", "vbhtml", "svc", "shtml", "shtm", "stm", "cer", "asa", "cdx", "rem", "soap", "php", "cs", "vb" };
        return Array.IndexOf(blocked, exten) >= 0;
    }
}
