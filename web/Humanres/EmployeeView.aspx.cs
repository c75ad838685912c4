/*
 * Lists employees in a paged grid with search, delete and status changes. Page_Load binds page 1
 * of the unfiltered list through BindPage, applies permission checks and fills the department
 * filter. Searching and paging go through bindata, which builds a filter string from the search
 * controls. Both binding paths store their dataset in the static TEmployeeDoc.Dsprint, which
 * EmployeeViewPrint reads. Grid rows get scripts that put the row key in txTemp on click and open
 * EmployeeEdit in a modal window on double-click.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using BusinessClass;

	/// <summary>
	/// EmployeeView 的摘要说明。
	/// </summary>
	public partial class Humanres_EmployeeView : PageBase
	{
		Com.Beldador.Storage.TEmployeeDoc employeeDoc=new Com.Beldador.Storage.TEmployeeDoc();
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
            this.btnFZ.Click += new System.Web.UI.ImageClickEventHandler(this.btnFZ_Click);
            this.btnLZ.Click += new System.Web.UI.ImageClickEventHandler(this.btnLZ_Click);
			this.tbSerch.Click += new System.Web.UI.ImageClickEventHandler(this.tbSerch_Click);
            this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
            this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
		}
		#endregion

		private void BinDept()
		{
			// The departments always come from company "1", and a leading "0" item ("all") is
			// added, which bindata treats as no department filter.
			ddDeptID.DataSource=employeeDoc.CompList("1");
			ddDeptID.DataTextField="DeptName";
			ddDeptID.DataValueField="DeptID";
			ddDeptID.DataBind();
			ddDeptID.Items.Insert(0,new ListItem("全部","0"));
		}

		/// <summary>
		/// Binds the current page with no search filter, so deleting or changing status after a
		/// search shows the unfiltered list again.
		/// </summary>
		private void BindPage()
		{
			int PageCOunt=1;
			KProcPage1.ConnDs=employeeDoc.GetPages(KProcPage1.CurrentPageIndex,out PageCOunt);
			// Dsprint is static, so it is shared across requests and holds whatever dataset was
			// bound last.
			Com.Beldador.Storage.TEmployeeDoc.Dsprint=KProcPage1.ConnDs;
			KProcPage1.Pages=PageCOunt;
			KProcPage1.PageSize=15;
			KProcPage1.ControlToPaginate="KDataGrid1";
			KProcPage1.BindPager();
		}

		private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (Request.Form["chkID"]==null)
			{
				Checks() ;
			}
			else
			{
				// When several chkID boxes are ticked, the form value joins them with commas, for
				// example "3,7,12", and the whole string goes to Del. UpdateType below receives
				// the same kind of string.
				string ItemID= Request.Form["chkID"].ToString();
				employeeDoc.Del(ItemID);
				BindPage();
			}
		}

        private void btnFZ_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Request.Form["chkID"] == null)
            {
                Checks();
            }
            else
            {
                string ItemID= Request.Form["chkID"].ToString();
				// Setting eType to "0" marks the employee as active, matching the "0" case in
				// KDataGrid1_ItemDataBound. btnLZ_Click uses "1", which shows as left.
				employeeDoc.eType = "0";
				employeeDoc.UpdateType(ItemID);
				BindPage();
            }
        }

        private void btnLZ_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Request.Form["chkID"] == null)
            {
                Checks();
            }
            else
            {
                string ItemID = Request.Form["chkID"].ToString();
				employeeDoc.eType = "1";
				employeeDoc.UpdateType(ItemID);
				BindPage();
            }
        }

        private void Checks()
        {
            // The same message, which mentions deleting, is shown for all three buttons when no
            // row is ticked.
            Tools.ShowMessage(KPopupWin1, "提示", "要选择要删除的人员！", 300, 200);
            BindPage();
        }

		private void IsPower()
		{
			if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,23002,"Q",""))
			{
				tbSerch.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}
			if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,23002,"A",""))
			{
				btnAdd.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}
			// Without right "M", editing is blocked on the client and both status buttons are
			// hidden.
			if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,23002,"M",""))
			{
				btnEdit.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
                btnLZ.Visible = false;
                btnFZ.Visible = false;
			}
			if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,23002,"D",""))
			{
				// Because IsPower runs after Page_Load adds the confirm script, this Add replaces
				// the onclick value, so the denial alert is shown instead of the confirm.
				btnDel.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}
		}

		private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Columns are read by position: cell 0 is compared with HideText, cell 2 is the row
			// key and cell 14 is the status code. Reordering the grid columns breaks this.
			string empNo=e.Item.Cells[0].Text;
			string keyval=e.Item.Cells[2].Text; 
			string eType = e.Item.Cells[14].Text;
			// ItemIndex is -1 for header and footer rows; rows whose first cell equals HideText
			// are skipped as well.
			if (e.Item.ItemIndex != -1 && empNo != KDataGrid1.HideText) 
			{
				Label lbl = (Label)e.Item.FindControl("lbleType");

				switch (eType)
				{
					case "0":
						lbl.Text = "在职";
						break;
					case "1":
						lbl.Text = "离职";
                        lbl.ForeColor = Color.DarkRed;
						break;
					case "2":
						lbl.Text = "停用";
						lbl.ForeColor = Color.LightGreen;
						break;

				}

                e.Item.Attributes.Add("onClick","document.all.txTemp.value="+keyval+";OnGridFoucsClick(this);");
                // The double-click opens EmployeeEdit with this row's key as SheetID, passes
                // txDbClick's id, and uses an 800×570 window.
                e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Humanres/EmployeeEdit.aspx?SheetID=" + keyval + "',800,570,'txDbClick');");
			}
		}
		
		private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
		{
			KProcPage1.CurrentPageIndex=e.NewPageIndex;
			// Paging goes through bindata, so the current search filter is kept when moving
			// between pages.
			bindata();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (! IsPostBack)
			{
				labSheetName.Text=Com.Beldador.Storage.TGlobal.Name_Employee;
				KProcPage1.CurrentPageIndex=1;
				BindPage();
				btnDel.Attributes.Add("onclick","return confirm('你确定要删除吗？');");
				IsPower();
				BinDept();
			}
			else
			{
				// A postback with txDbClick set to "1" rebinds the list and clears the flag so it
				// fires only once. EmployeeEdit sets window.returnValue to 1 after a successful
				// save.
				if (txDbClick.Value=="1")
				{
					BindPage();
					txDbClick.Value="";
				}
			}
		}

		private void tbSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			bindata();
		}

		protected void bindata()
		{
			// Every clause starts with " AND" and single quotes are doubled. For example, name
			// O'Neil with type 1 gives " AND EmpName ='O''Neil' AND eType =0".
			string Filter = "";
			if (txEmpNO.Text != "")
			{
				Filter = Filter + " AND EmpNO ='" + txEmpNO.Text.Replace("'", "''") + "'";
			}
			if (txEmpName.Text != "")
			{
				Filter = Filter + " AND EmpName ='" + txEmpName.Text.Replace("'", "''") + "'";
			}
			if (ddlSex.SelectedValue != "全部")
			{
				Filter = Filter + " AND Sex ='" + ddlSex.SelectedValue.Replace("'", "''") + "'";
			}
			if (drpBirthMonth.SelectedValue != "0")
			{
				Filter = Filter + " AND DATEPART(MM,Birthday)='" + drpBirthMonth.SelectedValue.Replace("'", "''") + "'";
			}
			// Both dates must be filled before the range applies; a single date is ignored.
			if (KC1.Text != "" & KC2.Text != "")
			{
				Filter = Filter + " AND Birthday between '"+KC1.Text.Replace("'", "''")+"' and '"+KC2.Text.Replace("'", "''")+"'";
			}
			if (ddDeptID.SelectedValue != "0")
			{
				Filter = Filter + " AND DeptID =" + int.Parse(ddDeptID.SelectedValue) + "";
			}
			// Type 0 (all) keeps any eType of 0 or more, and 1, 2 and 3 select status 0, 1 and 2.
			// Any other value adds no clause.
			switch (int.Parse(ddType.SelectedValue))
			{
				case 0:
					Filter = Filter + " AND eType >=0" ;
					break;
				case 1:
					Filter = Filter + " AND eType =0" ;
					break;
				case 2:
					Filter = Filter + " AND eType =1" ;
					break;
				case 3:
					Filter = Filter + " AND eType =2" ;
					break;

			}
			int PageCount=1;
			KProcPage1.ConnDs=employeeDoc.GetSerchPages(Filter,KProcPage1.CurrentPageIndex,out PageCount);
			Com.Beldador.Storage.TEmployeeDoc.Dsprint=KProcPage1.ConnDs;
			KProcPage1.Pages=PageCount;
			KProcPage1.BindPager();
		}

	}
