/*
 * Code-behind for an equipment list page that pages a grid of equipment records, filters it
 * through a search form and deletes the selected record. The search handler builds a SQL condition
 * string and keeps it in session as SelWhere, so paging and later rebinds reuse the same filter.
 * PageBind is the single path that reloads the grid from the TPdEquipments instance, and the
 * page-change, delete, search and load handlers all reach it. Client scripts attached to each grid
 * row put the clicked row's ID into the hidden txTemp field, which the delete handler reads on the
 * next postback.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;




    public partial class Produce_PdEquipments : PageBase
    {
        /// <summary>
        /// Stored per user session rather than in a static field, so each user keeps their own
        /// filter across postbacks; reads return an empty string until a search has run.
        /// </summary>
        public static string SelWhere
        {
            get { return HttpContext.Current.Session["PdEquipments_SelWhere"] as string ?? ""; }
            set { HttpContext.Current.Session["PdEquipments_SelWhere"] = value; }
        }
        Com.Beldador.Storage.TPdEquipments pe=new Com.Beldador.Storage.TPdEquipments();
     
        private void DelImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	    {
            // txTemp is filled only by the row onClick script added in KDataGrid1_ItemDataBound,
            // so an empty value means no row has been clicked yet.
            if (txTemp.Value == "" || txTemp.Value == null)
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 300, 240);
                PageBind();
                return;
            }

            // Checked again on the server because the client-side block added in IsPower can be
            // bypassed by posting directly.
            if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22011, "D", ""))
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 300, 240);
                PageBind();
                return;
            }

            try
            {
                // The grid is rebound only when DelSheet returns zero or more; if it throws, a
                // message is shown and the grid is left as it was.
                if (pe.DelSheet(txTemp.Value) >= 0)
                {
                    this.PageBind();
                }

            }
            catch (Exception ex)
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "删除数据出错，可能此设备已在使用！", 300, 240);
            }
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
            this.DelImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.DelImageButton_Click);
            this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
            this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
            this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

        }
        #endregion
        
        //是否有权限
        private void IsPower()
        {
            // Each missing right replaces the button's client onclick with an alert that returns
            // false, which stops the browser from posting back.
            if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22011, "Q", ""))
            {
                SearchImageButton.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            }
            if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22011, "A", ""))
            {
                NewImageButton.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            }
            if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22011, "M", ""))
            {
                btnEdit.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            }
            if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22011, "D", ""))
            {
                DelImageButton.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            }
        }

        #region 
        private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            #region
            string tHideText = e.Item.Cells[0].Text;
            string eqID = e.Item.Cells[1].Text;
            // An ItemIndex of -1 marks header and footer rows, and rows whose first cell equals
            // the grid's HideText are skipped, so only data rows get a label and scripts.
            if (e.Item.ItemIndex != -1 && tHideText != KDataGrid1.HideText)
            {        
                Label labStatus = (Label)e.Item.FindControl("labStatus");
                // Cell 13 holds the numeric status code, and codes 0 to 4 each get their own text
                // and colour; any other value leaves the label unchanged.
                switch (e.Item.Cells[13].Text)
                {
                    case "0":
                        labStatus.Text = "空闲";
                        labStatus.ForeColor = System.Drawing.Color.Black;
  	                    break;
                    case "1":
                        labStatus.Text = "使用";
                        labStatus.ForeColor = System.Drawing.Color.Blue;
  		                break;
                    case "2":
                        labStatus.Text = "故障";
                        labStatus.ForeColor = System.Drawing.Color.Red;
  		                break;
                    case "3":
                        labStatus.Text = "停用";
                        labStatus.ForeColor = System.Drawing.Color.Gray;
  		                break;
                    case "4":
                        labStatus.Text = "报废";
                        labStatus.ForeColor = System.Drawing.Color.Gray;
  		                break;
                }
                e.Item.Attributes.Add("onClick", "document.all.txTemp.value='" + eqID + "';OnGridFoucsClick(this);");
                // The double-click opens the edit page in a modal window for this ID and passes
                // the name txTemp2, the field that Page_Load checks to decide whether to rebind.
                e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdEquipmentsEdit.aspx?num=" + eqID + "',800,400,'txTemp2');");
            }
            #endregion
        }
        #endregion

        private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
        {
            // The new index must be stored before PageBind, which reads CurrentPageIndex to fetch
            // that page with the saved SelWhere filter.
            this.KProcPage1.CurrentPageIndex = e.NewPageIndex;
            this.PageBind();
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                this.labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdEquipments;
                this.KProcPage1.CurrentPageIndex = 1;
                this.txCompID.Value = Session["CompID"].ToString();
                pe.BindComBox(this.ddlDept);
                ListItem allItem = new ListItem("全部");
                // The same "全部" item is added to both lists, and SearchImageButton_Click compares
                // SelectedValue against this text to skip the department and type filters.
                this.ddlDept.Items.Add(allItem);
                pe.BindEComBox(this.ddlType);
                this.ddlType.Items.Add(allItem);
                this.PageBind();
                // This must run before IsPower, because AttributeCollection.Add replaces an
                // existing key, so a user without the delete right gets the alert instead of the
                // confirm.
                this.DelImageButton.Attributes.Add("onclick", "return confirm('你确定要删除该项记录吗？');");
                IsPower();
            }
            else
            {
                // A value of "1" makes the page rebind, and the field is then cleared so that
                // later postbacks don't rebind again.
                if (this.txTemp2.Value == "1")
                {
                    PageBind();
                    this.txTemp2.Value = "";
                }
            }
        }

        private void PageBind()
        {
            int pages=1;

            // GetPages returns only the rows for the current page and reports the total page count
            // through pages.
            this.KProcPage1.ConnDs=pe.GetPages(SelWhere, this.KProcPage1.CurrentPageIndex, out pages);
            this.KProcPage1.Pages=pages;
            this.KProcPage1.ControlToPaginate="KDataGrid1";	
            this.KDataGrid1.TotalField = "sValue,UseMonth,ProAbility";
            // Runs last so the pager already has the dataset, page count and target grid set
            // above.
            this.KProcPage1.BindPager();
        }
     

        private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
            string sWhere="";
            if (this.txENO.Text != "")
            {
                // Single quotes in user input are doubled before being placed inside the SQL
                // string literal.
                sWhere += "AND EqNo ='" + this.txENO.Text.Replace("'", "''") + "'";
            }
            if (this.txEName.Text != "")
            {
                sWhere += "AND EqName LIKE '" + this.txEName.Text.Replace("'", "''") + "%'";
            }
            if (this.ddlDept.SelectedValue != "全部")
            {
                sWhere += "AND DeptID ='" + this.ddlDept.SelectedValue.Replace("'", "''") + "'";
            }
            if (this.ddlType.SelectedValue != "全部")
            {
                sWhere += "AND EqType ='" + this.ddlType.SelectedValue.Replace("'", "''") + "'";
            }
            if (this.txManger.Text != "")
            {
                sWhere += "AND Manger ='" + this.txManger.Text.Replace("'", "''") + "'";
            }

            // Dropdown value 0 keeps every record with a status of 0 or more, and a value n from 1
            // to 5 filters on status n-1, so selecting 3 adds "AND Status = 2". Other numbers add
            // nothing, and int.Parse throws on text that is not a number.
            switch (int.Parse(this.ddCurStatus.SelectedValue))
            {
                case 0:
                    sWhere += "AND Status >=0";
                    break;
                case 1:
                    sWhere += "AND Status = 0";
                    break;
                case 2:
                    sWhere += "AND Status = 1";
                    break;
                case 3:
                    sWhere += "AND Status = 2";
                    break;
                case 4:
                    sWhere += "AND Status = 3";
                    break;
                case 5:
                    sWhere += "AND Status = 4";
                    break;
            }
            SelWhere = sWhere;
            // Goes back to page 1 because the new filter may return fewer pages than the current
            // index.
            this.KProcPage1.CurrentPageIndex = 1;
            PageBind();
        }

        
   
    }

