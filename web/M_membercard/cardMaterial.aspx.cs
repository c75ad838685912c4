/*
 * Lists member card records joined with their card type and lets the user add, edit or delete one.
 * Clicking a grid row's Select command stores that row's key in Session["id"]. The delete and edit
 * buttons read that session value, so a row must be selected on an earlier postback before either
 * button acts. Page_Load rebinds the grid on every request. Delete clears the session key, while
 * edit leaves it set.
 */
using System; 
using System.Data; 
using System.Data.SqlClient; 
using System.Web; 
using System.Web.Security; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.WebControls.WebParts; 
using System.Web.UI.HtmlControls;

	/// <summary>
	/// M_membercard_cardMaterial 的摘要说明。
	/// </summary>
    //会员卡档案维护
	public class M_membercard_cardMaterial : PageBase
	{
		protected System.Web.UI.WebControls.Label lblGoodsType1;
		protected System.Web.UI.WebControls.Label lblOperation;
		protected System.Web.UI.WebControls.Label lblGoodsType2;
		protected System.Web.UI.WebControls.Label lbPower;
		protected System.Web.UI.WebControls.Label ST;
		protected System.Web.UI.WebControls.Label MT;
		protected System.Web.UI.WebControls.TextBox Type;
		protected xImageButton.MouseImage btnSave;
		protected xImageButton.MouseImage btnDel;
		protected xImageButton.MouseImage btnupdate;
		protected xImageButton.MouseImage btnClose;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
	
        BusinessClass.Com.Beldador.Storage.M_cardMaterial objects = new BusinessClass.Com.Beldador.Storage.M_cardMaterial();

		/// <summary>
		/// Both branches run the same query, so the grid is bound on first load and rebound on
		/// every postback. A null DataSet leaves the grid unbound.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
			  // The inner join returns one row per card record that has a matching type and drops
			  // records whose cardid has no row in M_membercardType.
			  string sql="select c.* ,m.* from M_cardMaterial as c join M_membercardType as m on m.cardid=c.cardid";
                DataSet ds=ZDClass.Database.dataSetQuery(sql);
                if(ds!=null)
                {
                DataGrid1.DataSource=ds.Tables[0].DefaultView;
                DataGrid1.DataBind();
                }
              
			}
			else
			{
			 	string sql="select c.* ,m.* from M_cardMaterial as c join M_membercardType as m on m.cardid=c.cardid";
                DataSet ds=ZDClass.Database.dataSetQuery(sql);
                if(ds!=null)
                {
                DataGrid1.DataSource=ds.Tables[0].DefaultView;
                DataGrid1.DataBind();
                }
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
			this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
			this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
			this.btnupdate.Click += new System.Web.UI.ImageClickEventHandler(this.btnupdate_Click);
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Goes to the add page without reading or clearing Session["id"].
		/// </summary>
		private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Redirect("cardMaterial_add.aspx");            
		}

		/// <summary>
		/// Deletes the record whose key DataGrid1_ItemCommand stored, removes the key so a second
		/// click asks for a new selection, rebinds the grid and shows an alert. Any exception,
		/// including one from the rebind after the delete has run, writes the exception text into
		/// the response.
		/// </summary>
		private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Session["id"]!=null)
			{
				try
				{
					
					// The session value is placed in the statement as a bare number, so it must be
					// the numeric key taken from DataKeys.
					string sql="delete M_cardMaterial where id ="+Session["id"].ToString();
					ZDClass.Database.SQLOperation(sql);
					Session.Remove("id");
                    string sqls="select c.* ,m.* from M_cardMaterial as c join M_membercardType as m on m.cardid=c.cardid";
					DataSet ds=ZDClass.Database.dataSetQuery(sqls);
					if(ds!=null)
					{
                    DataGrid1.DataSource=ds.Tables[0].DefaultView;
                    DataGrid1.DataBind();
					}
					Response.Write("<script>alert('删除成功')</script>");
				}
				catch(Exception ee)
				{
					Response.Write(ee.ToString());
				}
			}
			else
			{
				Response.Write("<script>alert('选择删除项')</script>");
			}
		}
         
        private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes["onClick"] = "this.bgColor='blue';";
            }
        }
        
        /// <summary>
        /// Only the "Select" command is handled. It copies the clicked row's DataKeys entry into
        /// Session["id"], which btnDel_Click and btnupdate_Click read on later postbacks.
        /// </summary>
        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName.ToString().Trim() == "Select")
            {
                Session["id"] = DataGrid1.DataKeys[e.Item.ItemIndex].ToString();
            }
        }

		/// <summary>
		/// Passes the selected id to the edit page in the query string. The session key stays set,
		/// so that record remains the selection for later clicks.
		/// </summary>
		private void btnupdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Session["id"]!=null)
			{
				Response.Redirect("cardMaterial_update.aspx?id="+Session["id"].ToString());
			}
			else
			{
				Response.Write("<script>alert('选择修改项')</script>");
			}
		}
}
