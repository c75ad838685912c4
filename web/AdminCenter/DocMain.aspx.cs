/*
 * Code-behind for a page that lists the current user's documents in KDataGrid1, paged through
 * KProcPage1, in one of four views: sent (flag 1), all (flag 2), drafts (flag 3) and a filtered
 * search (flag 4). Every list call goes through the TDocMain instance and is keyed by the Session
 * "EmpName" value. The chosen view is kept in ViewState through the flag property. Page changes,
 * deletes and the txSend hidden-field postback each rebind the list for that view. Deleting
 * removes a document's files under the DocFiles folder before removing its record.
 */
using System; 
using System.Data; 
using System.Drawing; 
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI;
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using System.IO ; 
using System.Data.SqlClient; 
using ZDClass; 
using Com.Beldador.Storage; 
 
    public partial class AdminCenter_DocMain : PageBase 
    { 
        Database db = new Database(); 
        Com.Beldador.Storage.TDocMain dm = new Com.Beldador.Storage.TDocMain(); 
        DataSet ds = new DataSet(); 
        DataView dv = new DataView(); 
        /// <summary>
        /// View selector kept in ViewState so it survives postbacks; it reads as 0 before it is
        /// first set, and 0 matches no branch in the rebinding code, so nothing would be rebound.
        /// </summary>
        int flag { get { return ViewState["flag"]==null?0:(int)ViewState["flag"]; } set { ViewState["flag"]=value; } }

        private void Page_Load(object sender, System.EventArgs e) 
        { 
            if (!IsPostBack) 
            { 
                // First load opens the draft view, which is why the draft button gets its selected
                // image and column 8 is hidden, the same state btnDraft_Click sets up.
                flag = 3;
                this.btnDraft.ImageUrl = "../Images/52.gif";
                this.btnAllDoc.ImageUrl = "../Images/11.gif";
                this.btnSendDoc.ImageUrl = "../Images/21.gif"; 
                this.KDataGrid1.Columns[8].Visible = false; 
                KProcPage1.CurrentPageIndex=1; 
                DraftPageBind();

                string strPersonNo = this.Session["EmpName"].ToString();
                // When GetDocHead gives an empty string for this user, txDocHead is set to "0";
                // otherwise it keeps its markup value.
                if (dm.GetDocHead(strPersonNo) == "")
                {
                    txDocHead.Value = "0";
                }
                // Adds a client confirm prompt; returning false from the onclick script cancels
                // the image button's postback.
                btnDel.Attributes.Add("onclick","return confirm('确定要删除？');");
            } 
            else
            { 
                // txSend is the field name passed to OnSeeDbClick for the double-click window;
                // values 1 or 2 rebind the draft, all or sent list, but never the search list.
                if(txSend.Value=="1"||txSend.Value=="2") 
                {
                    if (flag == 3)
                    {
                        DraftPageBind();
                    }
                    else if (flag == 2)
                        PageBind();
                    else if (flag == 1)
                        SendPageBind();
                    
                    // Cleared so that later postbacks from other controls do not trigger the
                    // rebind again.
                    txSend.Value="";
                }
                else if(txSend.Value == "3")
                {
                    // Value 3 rebinds drafts, or the unfiltered all-documents list for both the
                    // all and search views; the sent view is not rebound here.
                    if (flag == 3)
                        DraftPageBind();
                    else if (flag == 2 || flag == 4)
                        PageBind();
                    txSend.Value = "";
                }
            } 
        } 


        /// <summary>
        /// Binds the all-documents page for the current index; GetAllPages returns the rows and
        /// passes the page count back through nCount, whose initial 1 is always overwritten by the
        /// out call.
        /// </summary>
        private void PageBind()
        {      
            int nCount=1;
            KProcPage1.ConnDs =dm.GetAllPages( KProcPage1.CurrentPageIndex,out nCount, this.Session["EmpName"].ToString());
            KProcPage1.Pages= nCount; 
            KProcPage1.ControlToPaginate="KDataGrid1"; 
            KProcPage1.BindPager();
        }

        /// <summary>
        /// Same pattern as PageBind, for the sent-documents list.
        /// </summary>
        private void SendPageBind()
        {      
            int nCount=1;
            KProcPage1.ConnDs =dm.GetSendPages( KProcPage1.CurrentPageIndex,out nCount,this.Session["EmpName"].ToString());
            KProcPage1.Pages= nCount; 
            KProcPage1.ControlToPaginate="KDataGrid1"; 
            KProcPage1.BindPager(); 
        }
        
        /// <summary>
        /// Same pattern as PageBind, for the drafts list.
        /// </summary>
        private void DraftPageBind()
        {      
            int nCount=1;
            KProcPage1.ConnDs =dm.GetDraftPages( KProcPage1.CurrentPageIndex,out nCount,this.Session["EmpName"].ToString());
            KProcPage1.Pages= nCount; 
            KProcPage1.ControlToPaginate="KDataGrid1"; 
            KProcPage1.BindPager(); 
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
            this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
            this.btnAllDoc.Click += new System.Web.UI.ImageClickEventHandler(this.btnAllDoc_Click);
            this.btnSendDoc.Click += new System.Web.UI.ImageClickEventHandler(this.btnSendDoc_Click);
            this.btnDraft.Click += new System.Web.UI.ImageClickEventHandler(this.btnDraft_Click);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
            this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
        }
        #endregion 
        
        /// <summary>
        /// Deletes each checked document. Type "0" documents lose their main file and are removed
        /// with DelRDoc. Other documents are removed only when QuStatus holds no "0", after their
        /// reply and main file lists are deleted. An alert is written for each blocked document,
        /// and the current view is rebound afterward.
        /// </summary>
        private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e) 
        {
            bool bflag = false;
            string docFolder="DocFiles";
            // Nothing checked: writes a script that alerts and goes back one history step, then
            // stops without rebinding.
            if (Request.Form["chkID"] == null)
            {
                Response.Write("<script language=javascript>alert('请选择要删除的公文！');history.go(-1);</script>");
                return;
            }
            else
            {
                // Checkboxes share the name chkID, so Request.Form joins the checked values with
                // commas, e.g. "12,15".
                string rid=Request.Form["chkID"].ToString();
                // The comma scan only decides between the single-id path and the split path below;
                // a single id such as "12" is used as it stands.
                for(int i=0;i<rid.Length;i++)
                {
                    if(rid[i]==',')
                    {
                        bflag=true;
                        break;
                    }
                }

                string picurl_main,picurl_re;
                picurl_main = "";
                picurl_re = "";

                if (!bflag)
                {
                    if (dm.GetDocType(rid) == "0")
                    {
                        // Type "0" entries use the whole GetMainUrl value as one file name under
                        // DocFiles.
                        System.IO.File.Delete(Server.MapPath("") + "\\" + docFolder + "\\" + dm.GetMainUrl(rid));
                        dm.DelRDoc(rid);
                    }
                    else
                    {
                        // Any "0" in the QuStatus text blocks deletion of this document; its files
                        // and record are left as they are.
                        if (dm.QuStatus(rid).IndexOf("0") != -1)
                        {
                            Response.Write("<script language='javascript'>alert('该公文还有人员未签收，不能删除！')</script>");
                        }
                        else
                        {
                            picurl_main = dm.GetMainUrl(rid);
                            picurl_re = dm.GetReUrl(rid);
                            // A reply list of "0" is skipped; any other value is split on commas,
                            // e.g. "a.doc,b.jpg" deletes DocFiles\a.doc and DocFiles\b.jpg.
                            if (picurl_re != "0")
                            {
                                string[] arrayPic;
                                // Substring(0, Length) yields the whole string, so this is a split
                                // of the full value.
                                arrayPic = (picurl_re.Substring(0, picurl_re.Length)).Split(',');
                                for (int j = 0; j < arrayPic.Length; j++)
                                {
                                    System.IO.File.Delete(Server.MapPath("") + "\\" + docFolder + "\\" + arrayPic[j]);
                                }
                            }
                            // An empty main list is skipped; the record is removed with DelDoc
                            // only after both file lists are processed.
                            if (picurl_main != "")
                            {
                                string[] arrayPic;
                                arrayPic = (picurl_main.Substring(0, picurl_main.Length)).Split(',');
                                for (int j = 0; j < arrayPic.Length; j++)
                                {
                                    System.IO.File.Delete(Server.MapPath("") + "\\" + docFolder + "\\" + arrayPic[j]);
                                }
                            }
                            dm.DelDoc(rid);
                        }
                    }
                }
                else
                { 
                    // Each id goes through the same type check, sign-off check and file removal as
                    // the single-id branch, one at a time, so a blocked id does not stop the rest.
                    string[] arrayFrom;
                    arrayFrom = (rid).Split(',');
                    for(int i=0;i<arrayFrom.Length;i++)
                    {
                        if (dm.GetDocType(arrayFrom[i]) == "0")
                        {
                            System.IO.File.Delete(Server.MapPath("") + "\\" + docFolder + "\\" + dm.GetMainUrl(arrayFrom[i]));
                            dm.DelRDoc(arrayFrom[i]);
                        }
                        else
                        {
                            if (dm.QuStatus(arrayFrom[i]).IndexOf("0") != -1)
                            {
                                Response.Write("<script language='javascript'>alert('该公文还有人员未签收，不能删除！')</script>");
                            }
                            else
                            {
                                picurl_re = dm.GetReUrl(arrayFrom[i]);
                                picurl_main = dm.GetMainUrl(arrayFrom[i]);
                                if (picurl_re != "0")
                                {
                                    string[] arrayPic;
                                    arrayPic = (picurl_re.Substring(0, picurl_re.Length)).Split(',');
                                    for (int j = 0; j < arrayPic.Length; j++)
                                    {
                                        System.IO.File.Delete(Server.MapPath("") + "\\" + docFolder + "\\" + arrayPic[j]);
                                    }
                                }
                                if (picurl_main != "")
                                {
                                    string[] arrayPic;
                                    arrayPic = (picurl_main.Substring(0, picurl_main.Length)).Split(',');
                                    for (int j = 0; j < arrayPic.Length; j++)
                                    {
                                        System.IO.File.Delete(Server.MapPath("") + "\\" + docFolder + "\\" + arrayPic[j]);
                                    }
                                }
                                dm.DelDoc(arrayFrom[i]);
                            }
                        }
                    }
                }
                
                // Rebinds the list for the current view; in the search view (4) this shows the
                // unfiltered all-documents list rather than rerunning the saved filter.
                if (flag == 1)
                {
                    SendPageBind();
                }
                else if (flag == 3)
                    DraftPageBind();
                else if (flag == 2 || flag == 4)
                {
                    PageBind();
                }
            }
        }

        /// <summary>
        /// Switches to the sent view: sets flag 1, hides column 8, resets to page 1 and binds
        /// GetSendPages, the same call SendPageBind makes.
        /// </summary>
        private void btnSendDoc_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Each view switch gives its own button the alternate image and resets the other two.
            this.btnSendDoc.ImageUrl = "../Images/22.gif"; 
            this.btnAllDoc.ImageUrl = "../Images/11.gif";
            this.btnDraft.ImageUrl = "../Images/51.gif";
            this.KDataGrid1.Columns[8].Visible = false; 
            flag=1;
            int nCount=1;
            KProcPage1.CurrentPageIndex=1; 
            KProcPage1.ConnDs = dm.GetSendPages(KProcPage1.CurrentPageIndex,out nCount,this.Session["EmpName"].ToString());
            KProcPage1.Pages= nCount; 
            KProcPage1.ControlToPaginate="KDataGrid1"; 
            KProcPage1.BindPager(); 
        }

        /// <summary>
        /// All-documents view (flag 2), which shows column 8 as the search view does.
        /// </summary>
        private void btnAllDoc_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.btnAllDoc.ImageUrl = "../Images/12.gif"; 
            this.btnSendDoc.ImageUrl = "../Images/21.gif";
            this.btnDraft.ImageUrl = "../Images/51.gif";
            this.KDataGrid1.Columns[8].Visible = true; 
            int nCount=1;
            flag=2;
            KProcPage1.CurrentPageIndex=1; 
            KProcPage1.ConnDs = dm.GetAllPages(KProcPage1.CurrentPageIndex,out nCount, this.Session["EmpName"].ToString());
            KProcPage1.Pages= nCount; 
            KProcPage1.ControlToPaginate="KDataGrid1"; 
            KProcPage1.BindPager(); 
        }

        /// <summary>
        /// Draft view (flag 3), the same state the first page load sets up.
        /// </summary>
        private void btnDraft_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.btnDraft.ImageUrl = "../Images/52.gif"; 
            this.btnAllDoc.ImageUrl = "../Images/11.gif";
            this.btnSendDoc.ImageUrl = "../Images/21.gif";
            this.KDataGrid1.Columns[8].Visible = false; 
            int nCount=1;
            flag=3;
            KProcPage1.CurrentPageIndex=1; 
            KProcPage1.ConnDs = dm.GetDraftPages(KProcPage1.CurrentPageIndex,out nCount,this.Session["EmpName"].ToString());
            KProcPage1.Pages= nCount; 
            KProcPage1.ControlToPaginate="KDataGrid1"; 
            KProcPage1.BindPager(); 
        }

        //点击行更改颜色
        private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Cells are read by position, so reordering grid columns changes these values: cell 1
            // is stored on click, cell 7 is the type code and cell 9 is the document id for the
            // detail window.
            string firstCell=e.Item.Cells[0].Text;
            string accid = e.Item.Cells[1].Text;
            string fileType = e.Item.Cells[7].Text;
            string id=e.Item.Cells[9].Text;
                // ItemIndex is -1 for header and footer rows; rows whose first cell equals the
                // grid's HideText are also skipped.
                if (e.Item.ItemIndex != -1 && firstCell != KDataGrid1.HideText)
                {
                    Label labType = (Label)e.Item.FindControl("labType");

                    // Type codes "1" and "0" get their own text and color; any other code leaves
                    // labType as bound.
                    switch (fileType)
                    {
                        case "1": labType.Text = "已发公文";
                            labType.ForeColor = Color.Blue;
                            break;
                        case "0": labType.Text = "草稿箱";
                            labType.ForeColor = Color.Gray;
                            break;

                    }  
                    // A single click copies cell 1 into the txTemp field before calling
                    // OnGridFoucsClick on the row.
                    e.Item.Attributes.Add("onClick", "document.all.txTemp.value='" + accid + "';OnGridFoucsClick( this );");

                    // Double-click opens SeeSendRev.aspx for the row's docid inside modalWin.htm,
                    // 700 high for drafts and 650 otherwise, passing 'txSend', the field Page_Load
                    // checks on postback; with flag 0 no handler is added.
                    if (flag == 3)
                        e.Item.Attributes.Add("onDblClick", "OnSeeDbClick( this,'../Css/modalWin.htm?page=../AdminCenter/SeeSendRev.aspx?docid=" + id + "',1000,700,'txSend' )");
                    else if (flag == 2 || flag == 4)
                        e.Item.Attributes.Add("onDblClick", "OnSeeDbClick( this,'../Css/modalWin.htm?page=../AdminCenter/SeeSendRev.aspx?docid=" + id + "',1000,650,'txSend');");
                    else if (flag == 1)
                        e.Item.Attributes.Add("onDblClick", "OnSeeDbClick( this,'../Css/modalWin.htm?page=../AdminCenter/SeeSendRev.aspx?docid=" + id + "',1000,650,'txSend');");
                }
        }

        //默认分页
        private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
        { 
            // Stores the requested page before rebinding, since every bind call reads
            // CurrentPageIndex.
            KProcPage1.CurrentPageIndex=e.NewPageIndex; 
            if(flag==1)
            {
                SendPageBind();
            }
            else if (flag == 3)
            {
                DraftPageBind();
            }
            else if (flag == 2)
            {
                PageBind(); 
            }
            else if (flag == 4)
            {
                // Search paging reruns the filter saved in ViewState["sel"] by btnSearch_Click, so
                // the text boxes are not read again.
                int nCount=1;
                KProcPage1.ConnDs = dm.GetSearchPages((string)ViewState["sel"],KProcPage1.CurrentPageIndex,out nCount);
                KProcPage1.Pages= nCount; 
                KProcPage1.BindPager(); 
            }
        }

        //任务搜索
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Builds a filter from the three text boxes and always restricts it to rows whose
            // SendName is the current user; each clause begins with " AND" and single quotes are
            // doubled, e.g. a number of A'1 gives " AND DocNo LIKE '%A''1%'".
            flag = 4;
            this.btnDraft.ImageUrl = "../Images/51.gif";
            this.btnAllDoc.ImageUrl = "../Images/11.gif";
            this.btnSendDoc.ImageUrl = "../Images/21.gif";
            this.KDataGrid1.Columns[8].Visible = true; 
            int nCount=1;
            string strSql="";
            // Empty boxes add no clause, so with all three blank only the SendName clause remains.
            if(txNO.Text!="")
            {
                strSql = strSql + " AND DocNo LIKE '%"+txNO.Text.Replace("'","''")+"%'";
            }
            if(txTitle.Text!="")
            {
                strSql = strSql + " AND Title LIKE '%"+txTitle.Text.Replace("'","''")+"%'";
            }
            if(txObject.Text!="")
            {
                strSql = strSql + " AND Object LIKE '%" + txObject.Text.Replace("'", "''") + "%'"; 
            }
            strSql = strSql + " AND SendName ='" + this.Session["EmpName"].ToString().Replace("'", "''") + "'"; 

            KProcPage1.CurrentPageIndex=1;
            // Saved so that page changes in the search view reuse the same filter.
            ViewState["sel"]=strSql;
            KProcPage1.ConnDs = dm.GetSearchPages(strSql,KProcPage1.CurrentPageIndex,out nCount);
            KProcPage1.Pages= nCount; 
            KProcPage1.ControlToPaginate="KDataGrid1"; 
            KProcPage1.BindPager(); 
        }
    } 
