/*
 * Loads an existing document named by the docid query value, shows its fields and stored
 * attachments, and lets the user add recipients, upload more files, publish the document or delete
 * it. Page_Load fills the controls from dm on the first request and uses GetDocType to choose a
 * layout: "1" locks the page as already published, "0" opens it for editing. The two select
 * handlers turn comma-separated ids from hidden fields into names appended to txRevPerson and
 * txDep, and btnUpFile_Click saves files under DocFiles and adds their names to txAttach.
 * btnSend_Click reads these controls, updates the document with sType "1" and inserts one receipt
 * row per person name and per department name, each time through the shared dm object.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public class AdminCenter_SeeSendRev : PageBase
{
    /// <summary>
    /// One TDocMain per page instance serves all handlers; its properties act as the input for the
    /// next Update or Insert call, so every property must be set before the call that uses it.
    /// </summary>
    TDocMain dm = new TDocMain();

    /// <summary>
    /// Folder, relative to this page's directory, where uploads are saved and from which attachment
    /// links and physical paths are built.
    /// </summary>
    string path = "DocFiles";
    /// <summary>
    /// Lower-case extensions checked in btnUpFile_Click; a file whose extension is in this list is
    /// refused before anything is saved.
    /// </summary>
    private static readonly string[] ScriptExtensions = { "asp", "aspx", "asa", "asax", "ascx", "ashx", "asmx", "axd", "cer", "cdx", "config", "cshtml", "vbhtml", "svc", "soap", "rem", "shtm", "shtml", "stm", "xamlx", "php", "jsp" };
    protected HtmlInputHidden txDocID;
    /// <summary>
    /// Holds uploaded file names, each followed by a comma, e.g. "a.doc,b.pdf,"; btnSend_Click
    /// drops the last comma before storing the list.
    /// </summary>
    protected HtmlInputHidden txAttach;

    protected System.Web.UI.WebControls.ImageButton btnSend;

    protected System.Web.UI.WebControls.ImageButton btnDel;
    protected HtmlInputHidden txSendToHidden;
    /// <summary>
    /// Static, so one value is shared by every request in the process. Either select handler sets
    /// it to true when the hidden id list holds a comma, and nothing shown sets it back. After
    /// that, every later selection takes the Split branch, which gives the same names for a single
    /// id because "5".Split(',') is ["5"].
    /// </summary>
    public static bool have = false;
    protected HtmlInputHidden txdepid;
    protected System.Web.UI.WebControls.TextBox txRevPerson;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectEmp;
    protected System.Web.UI.HtmlControls.HtmlTableCell TDRev;
    protected System.Web.UI.WebControls.TextBox txDep;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectDep;
    protected System.Web.UI.HtmlControls.HtmlTableCell TDDep;
    protected System.Web.UI.WebControls.TextBox txObject;
    protected System.Web.UI.HtmlControls.HtmlTableCell TDObject;
    protected System.Web.UI.WebControls.TextBox txObject1;
    protected System.Web.UI.HtmlControls.HtmlTableCell TDObject1;
    protected System.Web.UI.WebControls.TextBox txObject2;
    protected System.Web.UI.HtmlControls.HtmlTableCell TDObject2;
    protected System.Web.UI.HtmlControls.HtmlInputFile file;
    protected System.Web.UI.WebControls.Button btnUpFile;
    protected System.Web.UI.HtmlControls.HtmlTableCell TDUpFile;
    protected System.Web.UI.WebControls.Label lbImg;
    protected System.Web.UI.WebControls.TextBox txWritePerson;
    protected System.Web.UI.WebControls.TextBox txWriteTime;
    protected System.Web.UI.HtmlControls.HtmlImage SeeAnswer;
    protected System.Web.UI.HtmlControls.HtmlTableCell TDSend;
    protected System.Web.UI.WebControls.TextBox txDocHead;
    protected System.Web.UI.WebControls.TextBox txDocNO;
    protected System.Web.UI.WebControls.TextBox txDocTitle;
    protected System.Web.UI.WebControls.TextBox txContent;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;


    #region Web 窗体设计器生成的代码
    /// <summary>
    /// Handlers are attached in InitializeComponent before base.OnInit runs, so they are in place
    /// before the control events of the request are raised.
    /// </summary>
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
        this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
        this.btnUpFile.Click += new System.EventHandler(this.btnUpFile_Click);
        this.btnSelectEmp.ServerClick += new System.EventHandler(this.btnSelectEmp_ServerClick);
        this.btnSelectDep.ServerClick += new System.EventHandler(this.btnSelectDep_ServerClick);

    }
    #endregion

    /// <summary>
    /// Removes the document's main attachment file from DocFiles under the page folder, then calls
    /// DelRDoc with the same id, then closes the dialog. File.Delete does not throw when the file
    /// is already gone.
    /// </summary>
    private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string DocPath = "DocFiles";
        //删除附件
        System.IO.File.Delete(Server.MapPath("") + "\\" + DocPath + "\\" + dm.GetMainUrl(txDocID.Value));

        dm.DelRDoc(txDocID.Value);
        // Passes 3 back through window.returnValue and closes the window.
        Response.Write("<script language='javascript'>window.returnValue=3;window.close();</script>");
    }
    /// <summary>
    /// txdepid holds a single department id, a comma-separated list, or the literal "undefined".
    /// Each id is parsed with Convert.ToInt32, which throws FormatException on an empty or
    /// non-numeric part. Its name is looked up and appended with a trailing comma. Example: txDep
    /// "Sales," and txdepid "3,7" give "Sales,Name3,Name7,".
    /// </summary>
    private void btnSelectDep_ServerClick(object sender, System.EventArgs e)
    {
        string str = "";
        str = txdepid.Value;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] == ',')
            {
                have = true;
                break;
            }
        }
        // On "undefined" the hidden field is cleared and txDep stays as it was.
        if (txdepid.Value != "undefined")
        {
            if (have == false)
            {
                txDep.Text = txDep.Text + dm.GetDepName(Convert.ToInt32(txdepid.Value));
                txDep.Text = txDep.Text + ",";
            }
            else
            {
                string[] sourceStr;
                int n;
                // Example: "3,7" splits into ["3","7"], and each part becomes one name in txDep.
                sourceStr = str.Split(',');
                for (n = 0; n < sourceStr.Length; n++)
                {
                    txDep.Text = txDep.Text + dm.GetDepName(Convert.ToInt32(sourceStr[n])) + ",";
                }
            }
        }
        else
        {
            txdepid.Value = "";
        }
    }
    /// <summary>
    /// Works the same way as btnSelectDep_ServerClick, but for employees: ids from txSendToHidden
    /// become names appended to txRevPerson, each followed by a comma.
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
                txRevPerson.Text = txRevPerson.Text + dm.GetEmpName(Convert.ToInt32(txSendToHidden.Value));
                txRevPerson.Text = txRevPerson.Text + ",";
            }
            else
            {
                string[] sourceStr;
                int n;
                sourceStr = str.Split(',');
                for (n = 0; n < sourceStr.Length; n++)
                {
                    txRevPerson.Text = txRevPerson.Text + dm.GetEmpName(Convert.ToInt32(sourceStr[n])) + ",";
                }
            }
        }
        else
        {
            txSendToHidden.Value = "";
        }
    }
    /// <summary>
    /// Publishes the document. dm is filled from the form and UpdateNewDoc(docid) is called. Then
    /// receipt rows are inserted for each name in txRevPerson and txDep. Res keeps only the result
    /// of the last InsertRevDoc, so the success script depends on that call alone. With no person
    /// and no department, Res stays 0 and nothing is written back.
    /// </summary>
    private void btnSend_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        //审批发布，生成正式文档
        int Res = 0;
        dm.DocNo = txDocNO.Text;
        dm.Title = txDocTitle.Text;
        dm.Object = txObject.Text;
        dm.ObjSend = txObject1.Text;
        dm.CSend = txObject2.Text;
        dm.Description = txContent.Text;
        dm.sType = "1";
        // Attachment list already stored under this document number, merged below with the names
        // uploaded during this visit.
        string oldDocUrl = dm.GetDocUrl(txDocNO.Text);
        // Four cases for old versus new attachments. Example: old "a.doc" and txAttach "b.pdf,"
        // give "a.doc,b.pdf". If there are no new uploads, the old list is kept unchanged.
        if (oldDocUrl == "" && txAttach.Value == "")
        {
            dm.DocUrl = "";
        }
        else if (oldDocUrl == "" && txAttach.Value != "")
        {
            // Drops the trailing comma that btnUpFile_Click leaves after the last name.
            dm.DocUrl = txAttach.Value.Substring(0, txAttach.Value.Length - 1);
        }
        else if (oldDocUrl != "" && txAttach.Value == "")
        {
            dm.DocUrl = oldDocUrl;
        }
        else
        {
            dm.DocUrl = oldDocUrl + "," + txAttach.Value.Substring(0, txAttach.Value.Length - 1);
        }

        // Company, department, employee id and employee number are all looked up from the single
        // name typed in txWritePerson.
        dm.CompID = dm.GetCompanyIDByName(txWritePerson.Text);
        dm.DeptID = dm.GetDepIDByName(txWritePerson.Text);
        dm.EmpID = dm.GetEmpID(txWritePerson.Text);
        dm.SendNo = dm.GetEmpNo(txWritePerson.Text);
        dm.SendName = txWritePerson.Text;
        // The write time loaded in Page_Load is replaced by the current server time, and that same
        // string is used for both WriteTime and SendTime.
        txWriteTime.Text = DateTime.Now.ToString();
        dm.WriteTime = txWriteTime.Text;
        dm.SendTime = txWriteTime.Text;
        // DocID is assigned only when the update reports more than zero rows; otherwise it is not
        // set here before the receipt inserts.
        if (dm.UpdateNewDoc(txDocID.Value) > 0)
        {
            dm.DocID = dm.GetSendDocID(txDocNO.Text);
        }
        //添加接收人
        if (txRevPerson.Text != "")
        {
            // Removes the trailing comma added by the select handler, e.g. "Li,Wang," becomes
            // "Li,Wang". This also changes the text shown in the box.
            txRevPerson.Text = txRevPerson.Text.Substring(0, txRevPerson.Text.Length - 1);
            string str = txRevPerson.Text;
            // Counting commas only chooses between the two branches; the Split branch would give
            // the same single row for one name.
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
                // One person receipt: ids are looked up by name, RevDepName is empty and Status is
                // "0".
                dm.CompID = dm.GetCompanyIDByName(txRevPerson.Text);
                dm.DeptID = dm.GetDepIDByName(txRevPerson.Text);
                dm.EmpID = dm.GetEmpID(txRevPerson.Text);
                dm.RevName = txRevPerson.Text;
                dm.RevDepName = "";
                dm.Status = "0";
                Res = dm.InsertRevDoc();
            }
            else
            {
                string[] sourceStr;
                int n;
                // Each name gets its own lookups and insert. dm's properties are overwritten on
                // every pass, so only the last insert's result stays in Res.
                sourceStr = txRevPerson.Text.Split(',');
                for (n = 0; n < sourceStr.Length; n++)
                {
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
            // Same trailing-comma removal for the department list.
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
                // One department receipt: the company is found by department name, EmpID is "0",
                // RevName is empty and Status is "1". Person rows above use Status "0".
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
        // Checks only the last InsertRevDoc result.
        if (Res > 0)
        {
            // Shows a message, goes back in history, returns 3 through window.returnValue and
            // closes the window.
            Response.Write("<script language='javascript'>alert('发送成功！');history.go(-1);window.returnValue=3;window.close();</script>");
        }
    }
    /// <summary>
    /// Saves one uploaded file as DocFiles/&lt;name&gt; under the page folder and records it. The
    /// name is the part of the client-supplied file name after its last '\' or '/'. The extension
    /// is compared in lower case against ScriptExtensions. The name plus a comma is added to
    /// txAttach, and an icon link is added to lbImg.
    /// </summary>
    private void btnUpFile_Click(object sender, System.EventArgs e)
    {
        string url = "";
        if (file.Value != "")
        {
            string picUrl = "";
            string iconUrl = "";
            string remoteFile = file.PostedFile.FileName;//取得上传文件的绝对路径
            // Example: "C:\docs\plan.doc" gives "/plan.doc"; a bare "plan.doc" gives the same
            // result.
            string namePart = "/" + remoteFile.Substring(remoteFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            // With no dot, LastIndexOf returns -1 and exten becomes the whole namePart, e.g.
            // "/readme". That value matches no entry, so the generic icon is used.
            string exten = namePart.Substring(namePart.LastIndexOf(".") + 1);
            // Lower-casing first means "PAGE.ASPX" is refused just like "page.aspx". The alert is
            // written and nothing is saved.
            if (Array.IndexOf(ScriptExtensions, exten.ToLower()) >= 0)
            {
                Response.Write("<script language='javascript'>alert('不允许上传此类型的文件！');</script>");
                return;
            }
            string fileUrl = path + namePart;
            // MapPath(".") resolves the page's own folder, so the file ends up in its DocFiles
            // subfolder.
            file.PostedFile.SaveAs(MapPath(".") + "/" + fileUrl);
            string ext = exten.ToLower();
            // The extension only selects the icon image; every branch sets picUrl to the same
            // relative fileUrl.
            if (ext == "doc")
            {
                iconUrl = "../Images/word.gif";
                picUrl = fileUrl;

            }
            else if (ext == "pdf")
            {
                iconUrl = "../Images/pdf.gif";
                picUrl = fileUrl;

            }
            else if (ext == "rar")
            {
                iconUrl = "../Images/rar.gif";
                picUrl = fileUrl;

            }
            else if (ext == "jpg")
            {
                iconUrl = "../Images/JPG.gif";
                picUrl = fileUrl;

            }
            else if (ext == "gif")
            {
                iconUrl = "../Images/gif.gif";
                picUrl = fileUrl;

            }
            else if (ext == "txt")
            {
                iconUrl = "../Images/txt.gif";
                picUrl = fileUrl;


            }
            else if (ext == "htm")
            {
                iconUrl = "../Images/html.gif";
                picUrl = fileUrl;

            }
            else if (ext == "xls")
            {
                iconUrl = "../Images/xls.gif";
                picUrl = fileUrl;

            }
            else if (ext == "ppt")
            {
                iconUrl = "../Images/ppt.gif";
                picUrl = fileUrl;

            }
            else
            {
                iconUrl = "../Images/other.gif";
                picUrl = fileUrl;

            }

            // The text after the last backslash of the client name, e.g. "C:\docs\plan.doc" gives
            // "plan.doc". It is used only as link text.
            string filename = remoteFile.Substring(remoteFile.LastIndexOf("\\") + 1, remoteFile.Length - remoteFile.LastIndexOf("\\") - 1);
            // url is always empty here, so this adds namePart without its leading "/" plus a
            // comma, e.g. "plan.doc,".
            txAttach.Value = txAttach.Value + url + namePart.Substring(1) + ",";
            // Each upload adds to lbImg instead of replacing it. The href and the visible name are
            // HTML-encoded.
            lbImg.Text = lbImg.Text + "&nbsp;&nbsp;&nbsp;<a target=_blank href='" + Server.HtmlEncode(picUrl) + "'><img src='" + iconUrl + "' border=0></a>&nbsp;" + Server.HtmlEncode(filename);
        }
    }

    /// <summary>
    /// Runs only on the first request; postbacks keep the values the controls already hold.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        // 在此处放置用于初始化页面的用户代码
        if (!IsPostBack)
        {
            txDocID.Value = Request.QueryString["docid"];
            // For a non-empty docid, DataList loads the record into dm and the fields below are
            // copied from it.
            if (txDocID.Value != "")//说明此时是修改
            {
                dm.DataList(txDocID.Value);
                // Needs Session["EmpName"]; if that entry is missing, ToString on null throws.
                txDocHead.Text = dm.GetDocHead(Session["EmpName"].ToString());
                txDocNO.Text = dm.DocNo;
                txDocTitle.Text = dm.Title;
                txContent.Text = dm.Description;
                txWritePerson.Text = dm.SendName;
                txWriteTime.Text = dm.WriteTime;
                // Recipients start empty and are filled below only for a document of type "1".
                txRevPerson.Text = "";

                txObject.Text = dm.Object;
                txObject1.Text = dm.ObjSend;
                txObject2.Text = dm.CSend;

                //显示以前上传的附件
                if (dm.DocUrl == "")
                {
                    lbImg.Text = "";

                }
                else
                {
                    string physicalUrl = "";
                    string iconUrl = "";
                    string[] sourceStr;
                    int n;
                    string exten = "";
                    // The stored list is comma-separated. Each entry's lower-cased extension picks
                    // an icon, as in btnUpFile_Click.
                    sourceStr = dm.DocUrl.Split(',');
                    for (n = 0; n < sourceStr.Length; n++)
                    {
                        exten = sourceStr[n].Substring(sourceStr[n].LastIndexOf(".") + 1).ToLower();
                        if (exten == "doc")
                        {
                            iconUrl = "../Images/word.gif";
                            physicalUrl = Server.MapPath("") + "\\" + path + "\\" + sourceStr[n];
                        }
                        else if (exten == "pdf")
                        {
                            iconUrl = "../Images/pdf.gif";
                            physicalUrl = Server.MapPath("") + "\\" + path + "\\" + sourceStr[n];
                        }
                        else if (exten == "rar")
                        {
                            iconUrl = "../Images/rar.gif";
                            physicalUrl = Server.MapPath("") + "\\" + path + "\\" + sourceStr[n];
                        }
                        else if (exten == "jpg")
                        {
                            iconUrl = "../Images/jpg.gif";
                            physicalUrl = Server.MapPath("") + "\\" + path + "\\" + sourceStr[n];
                        }
                        else if (exten == "gif")
                        {
                            iconUrl = "../Images/gif.gif";
                            physicalUrl = Server.MapPath("") + "\\" + path + "\\" + sourceStr[n];
                        }
                        else if (exten == "txt")
                        {
                            iconUrl = "../Images/txt.gif";
                            physicalUrl = Server.MapPath("") + "\\" + path + "\\" + sourceStr[n];
                        }
                        else if (exten == "htm")
                        {
                            iconUrl = "../Images/html.gif";
                            physicalUrl = Server.MapPath("") + "\\" + path + "\\" + sourceStr[n];
                        }
                        else if (exten == "xls")
                        {
                            iconUrl = "../Images/xls.gif";
                            physicalUrl = Server.MapPath("") + "\\" + path + "\\" + sourceStr[n];
                        }
                        else if (exten == "ppt")
                        {
                            iconUrl = "../Images/ppt.gif";
                            physicalUrl = Server.MapPath("") + "\\" + path + "\\" + sourceStr[n];
                        }
                        else
                        {
                            iconUrl = "../Images/other.gif";
                            physicalUrl = Server.MapPath("") + "\\" + path + "\\" + sourceStr[n];
                        }
                        // The link is relative to the page, DocFiles/<name>, with the name
                        // HTML-encoded in both the href and the text.
                        lbImg.Text = lbImg.Text + "&nbsp;&nbsp;&nbsp;<a target=_blank href='" + path + "/" + Server.HtmlEncode(sourceStr[n]) + "'><img src='" + iconUrl + "' border=0></a>&nbsp;" + Server.HtmlEncode(sourceStr[n]);
                    }
                }
                // "1" shows the stored recipients and departments, hides pickers, upload, send and
                // delete, and makes the head read-only. A value of "0" from GetSendToEmpName or
                // GetSendToDepName hides the matching cell. "0" opens the fields for editing and
                // hides SeeAnswer. Any other value leaves the controls as they were.
                switch (dm.GetDocType(txDocID.Value))
                {
                    case "1"://已经发布过的正式公告
                        //显示接收人
                        string sendpersons = dm.GetSendToEmpName(txDocID.Value);
                        btnSelectEmp.Visible = false;
                        if (sendpersons == "0")
                        {
                            TDRev.Visible = false;
                        }
                        else
                        {
                            txRevPerson.Text = sendpersons;
                        }
                        //显示接收部门
                        string senddeps = dm.GetSendToDepName(txDocID.Value);
                        btnSelectDep.Visible = false;
                        if (senddeps == "0")
                        {
                            TDDep.Visible = false;
                        }
                        else
                        {
                            txDep.Text = senddeps;
                        }
                        TDUpFile.Visible = false;
                        TDObject.Visible = false;
                        TDObject1.Visible = false;
                        TDObject2.Visible = false;
                        btnSend.Visible = false;
                        btnDel.Visible = false;
                        txDocHead.ReadOnly = true;
                        break;
                    case "0":
                        txDocTitle.ReadOnly = false;
                        TDRev.Visible = true;
                        TDObject.Visible = true;
                        TDObject1.Visible = true;
                        TDObject2.Visible = true;
                        SeeAnswer.Visible = false;
                        txContent.ReadOnly = false;
                        txWritePerson.ReadOnly = false;
                        txWriteTime.ReadOnly = false;
                        txDocNO.ReadOnly = false;
                        break;
                }
            }
            // The browser posts back only when the user confirms the prompt.
            btnDel.Attributes.Add("onclick", "return confirm('确定要删除？');");
            // The postback goes ahead only if the page's SelectED script function returns true.
            btnSend.Attributes.Add("onclick", "return SelectED()");
        }
    }
}
