/*
 * Code-behind for a page that lists the replies for one document, paged through KProcPage1 into
 * KDataGrid1. The query string value receiveAnswer picks the mode and is kept in the txTemp field.
 * A value of "1" loads the replies for a received record given by revid, and "0" loads those for a
 * sent document given by docid and hides btnAnswer. Paging checks txTemp to rebind the same list,
 * and each row's attachments become links under the DocFiles folder.
 */
using System; 
using System.Data; 
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using System.Data.SqlClient; 
using ZDClass;
using IXRIRA.WebComponents;
using Com.Beldador.Storage; 
 
    public partial class AdminCenter_ReInfo : PageBase 
    { 
        Database db = new Database(); 
        Com.Beldador.Storage.TDocMain dm = new Com.Beldador.Storage.TDocMain(); 
        /// <summary>
        /// Relative folder used to build attachment link URLs.
        /// </summary>
        string path="DocFiles";

        private void Page_Load(object sender, System.EventArgs e) 
        { 
            if (!IsPostBack) 
            { 
                // Any receiveAnswer value other than "1" or "0" leaves the grid unbound on first
                // load.
                txTemp.Value = Request.QueryString["receiveAnswer"];
                if(txTemp.Value=="1") 
                { 
                    txRevID.Value = Request.QueryString["revid"];
                    // The rev id is mapped to its document id and then to the document number, and
                    // the title is looked up by that number.
                    txNo.Text = dm.GetDocNo(dm.GetRevDocID(txRevID.Value));
                    txDocTitle.Text = dm.GetDocTitle(txNo.Text);
                    PageRevBind(); 
                } 
                else if(txTemp.Value=="0") 
                { 
                    txDocID.Value = Request.QueryString["docid"];
                    txNo.Text = dm.GetDocNo(txDocID.Value);
                    txDocTitle.Text = dm.GetDocTitle(txNo.Text);
                    btnAnswer.Visible=false; 
                    PageSendBind(); 
                } 
            } 
            // Checked on every request, postbacks included: when txReturn is "1" the
            // received-reply list is rebound.
            if(txReturn.Value=="1") 
            { 
                PageRevBind(); 
            } 
        }

        private void PageRevBind()
        {      
            int nCount=1;
            // Received-reply list for the current user, filtered by the document id behind
            // txRevID.
            KProcPage1.ConnDs =dm.GetRevAnswerPages( KProcPage1.CurrentPageIndex,out nCount, this.Session["EmpName"].ToString(),dm.GetRevDocID(txRevID.Value));
            KProcPage1.Pages= nCount; 
            KProcPage1.ControlToPaginate="KDataGrid1"; 
            KProcPage1.BindPager();
        }

        private void PageSendBind()
        {      
            int nCount=1;
            KProcPage1.ConnDs =dm.GetSendAnswerPages( KProcPage1.CurrentPageIndex,out nCount,txDocID.Value);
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
            this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
            this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
        }
        #endregion

        private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Skips header and footer rows, which have ItemIndex -1; cells 0, 2, 3 and 6 hold the
            // id, company, content and attachment list.
            if(e.Item.ItemIndex != -1)
            { 
                string id=e.Item.Cells[0].Text;
                string comp=e.Item.Cells[2].Text;
                string cont=e.Item.Cells[3].Text; 
                string attc=e.Item.Cells[6].Text;
                if(id != KDataGrid1.HideText)
                {
                    Label labAnswerCom= (Label)e.Item.FindControl("labAnswerCom");
                    // Shows the value returned by GetCompanyNameByName for the company cell.
                    labAnswerCom.Text=dm.GetCompanyNameByName(comp);
      
                    Label labContent= (Label)e.Item.FindControl("labContent");
                    // Content longer than 10 characters is cut to its first 10, e.g. a
                    // 25-character reply shows characters 0 through 9.
                    if(cont.Length>10)
                    {
                        labContent.Text=cont.Substring(0,10);
                    }
                    else
                    {
                        labContent.Text=cont;
                    }
      
                    Label labAttach=(Label)e.Item.FindControl("labAttach"); 
                    // DataGrid renders an empty bound cell as "&nbsp;", which here means no
                    // attachments.
                    if(attc=="&nbsp;") 
                    { 
                        labAttach.Text=""; 
                    } 
                    else 
                    { 
                        string[] arrPic;
                        string myPath="";
                        arrPic=(attc).Split(',');
                        for(int i=0;i<arrPic.Length;i++)
                        {
                            // Each comma-separated name is decoded from the cell's HTML form and
                            // encoded again, then used as link text and in the href, e.g.
                            // "a.doc,b.pdf" yields links to DocFiles/a.doc and DocFiles/b.pdf.
                            string picName=HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(arrPic[i]));
                            myPath= path+"/"+picName;
                            labAttach.Text=labAttach.Text+"&nbsp;&nbsp;<a target=_blank href=\""+myPath+"\">"+picName+"</a>"; 
                        } 
                    } 
                } 
            } 
        } 
 
        private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e) 
        { 
            KProcPage1.CurrentPageIndex = e.NewPageIndex; 
            // Any txTemp value other than "0" rebinds the received-reply list.
            if(txTemp.Value=="0") 
            { 
                PageSendBind(); 
            } 
            else 
            { 
                PageRevBind(); 
            } 
        } 
    } 
