namespace Com.Beldador.Control
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Com.Beldador.Storage;

	/// <summary>
	///		CommRakeList 的摘要说明。
	/// </summary>
	public partial class Customer_CommRakeList : PageBase
	{
		protected string WhereStr ;
		// 自定义属性
		protected System.Web.UI.WebControls.TextBox PG;
		protected xImageButton.MouseImage btnAdd;
		protected xImageButton.MouseImage IButDel;
		protected xImageButton.MouseImage btnClose;

		protected Customer_Ascx_BackInfo BackInfo1;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.DataGrid dgCust;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected Wuqi.Webdiyer.AspNetPager anpRake;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;


		override protected void OnInit(EventArgs e)
		{
			// 
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			// 
			InitializeComponent();
			base.OnInit(e);
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
                btnClose.Attributes.Add("onclick", "window.close();");
                this.btnAdd.Attributes.Add("onclick", "javascript:JumpDept2(0,0,0);return false;");

				BackInfo1.BgColor = "CR";
				this.IButDel.Attributes.Add("onclick","return confirm('确定要删除？')");	

				StartMethod();
				WhereMethod();
				TaskBind();
				ISPower();
			}
			if(PG.Text == "ok")
			{
				PG.Text ="";
			
				if(this.ViewState["Page"] != null)
				{
					anpRake.CurrentPageIndex =Convert.ToInt32(this.ViewState["Page"]);
					TaskBind();				
				}
				else
				{
					TaskBind();
				}
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
			this.ddlYear.SelectedIndexChanged += new System.EventHandler(this.ddlYear_SelectedIndexChanged);

		}
		#endregion

		//分页
		protected void Pager_PageChanged_1(Object src,Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			this.ViewState["Page"] =  e.NewPageIndex.ToString();
			anpRake.CurrentPageIndex =  e.NewPageIndex;
			TaskBind();
		}


		//删除 
		private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSelect = "";

			if (!TGlobal.HaveRight(this.Page,19002,"D",""))
			{
				Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
				return;
			}
			
			if (Request.Form["chkID"] == null)
			{
				Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>");
				return;
			}
			
			string strFormSelect = Request.Form["chkID"].ToString();
				
			strSelect = strFormSelect.TrimEnd(",".ToCharArray());

			if (strSelect.Length == 0)
				return;

			foreach (string id in strSelect.Split(','))
			{
				int n;
				if (!int.TryParse(id.Trim(), out n))
					return;
			}

			TCommRakeOff obj = new TCommRakeOff();
			if(obj.Delete(strSelect) == 0)
			{
				PG.Text = "ok";
				Page.ClientScript.RegisterStartupScript(this.GetType(), "aa", "<script language=javascript>document.forms[0].submit();</script>");
			}
		}

		//Where的条件，默认为 WhereStr = "1=1"
		private void WhereMethod()
		{
			WhereStr = "1=1";
			
			this.ViewState["WhereStr"] =WhereStr ;
		}

		private void TaskBind()
		{
			int RecordCount = 0;
			int PageCount = 1;
			TCommRakeOff obj = new TCommRakeOff() ;

			anpRake.PageSize = TGlobal.PAGESIZE; 

			WhereStr = this.ViewState["WhereStr"].ToString();

			DataSet ds1 = obj.GetCustList(WhereStr,anpRake.CurrentPageIndex,anpRake.PageSize,out RecordCount,out PageCount);
			dgCust.DataSource=ds1;
			dgCust.DataBind();
			// 改变当前页码应注意的事项
			anpRake.RecordCount = RecordCount ;

			anpRake.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条",anpRake .CurrentPageIndex,anpRake .PageCount,anpRake .RecordCount,anpRake .PageSize);  
		}
		private void ISPower()
		{
			////添加

			if (!TGlobal.HaveRight(this.Page,19002,"A",""))
			{
				this.btnAdd.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}
			////修改
			if (!TGlobal.HaveRight(this.Page,19002,"M",""))
			{
				foreach (System.Web.UI.WebControls.DataGridColumn col in this.dgCust.Columns)
				{
					if (col.HeaderText=="修改")
					{
						col.Visible=false;
						break;
					}
				}
			}
			////删除
			if (!TGlobal.HaveRight(this.Page,19002,"D",""))
			{
				this.IButDel.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
			}
		}


		private void StartMethod()
		{
			for(int j=0;j<61;j++)
			{
				ddlYear.Items.Add(new ListItem((1990+j).ToString(),(1990+j).ToString()));
			}
			ddlYear.Items.Insert(0,new ListItem("不限",""));
			ddlYear.SelectedValue = "";
		}

		private void ddlYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			WhereMethod();
			if(ddlYear.SelectedValue!="")
			{
				WhereStr = WhereStr + " and Year="+ddlYear.SelectedValue;
			}
			
			this.ViewState["WhereStr"] =WhereStr ;
			TaskBind();
		}
	}
}
