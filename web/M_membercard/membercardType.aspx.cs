/*
 * Lists card types and lets the user add, edit or delete one. Page_Load rebinds the grid from
 * membercardType.GetList on every request. Selecting a grid row stores its key in
 * Session["cardid"], which the edit and delete buttons read on later postbacks. This key is
 * separate from the "id" key used by the card record list, so selections on the two pages do not
 * mix. Adding opens the add page in a modal dialog instead of navigating away.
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
namespace erp.M_membercard
{
    /// <summary>
	/// membercardType 的摘要说明。
	/// </summary>
    //会员卡类别
	public class membercardType : PageBase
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
	
          /// <summary>
          /// Card type data source used to bind and rebind the grid.
          /// </summary>
          BusinessClass.Com.Beldador.Storage.membercardType objects =new BusinessClass.Com.Beldador.Storage.membercardType();

		/// <summary>
		/// The first-load branch binds the DataSet itself, and the grid shows its first table. The
		/// postback branch rebinds without a null check.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
       
			if (!IsPostBack)
			{
                 DataSet ds =objects.GetList("");
                 if(ds!=null)
                 {
                     DataGrid1.DataSource=ds;
                     DataGrid1.DataBind();
                     
                 }
                 
			}
			else
			{
                  DataGrid1.DataSource=objects.GetList("");
                 DataGrid1.DataBind();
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
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			

		}
		#endregion
		private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Writes a startup script that opens the add page with showModalDialog once this
            // response loads. The grid is not refreshed when the dialog closes, so new types
            // appear on the next postback, when Page_Load rebinds.
            ClientScript.RegisterStartupScript(GetType(), "dialog", "<script>window.showModalDialog('membercardType_add.aspx','新增会员卡类别','height=200,width=300,left=0,top=100,menubar=no,scrollbars=auto,location=no,resizable=no,status=no,target=_self');</script>");
		}

		/// <summary>
		/// Passes the selected cardid to the edit page. The session key stays set.
		/// </summary>
		private void btnupdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Session["cardid"]!=null)
			{
				Response.Redirect("membercardType_update.aspx?cardid="+Session["cardid"].ToString());
			}
			else
			{
				Response.Write("<script>alert('请选择要操作的项')</script>");
			}
		}

		/// <summary>
		/// Deletes the selected type, removes the session key and rebinds the grid using a filter
		/// of a single space. Any exception shows the generic failure alert, even one raised by the
		/// rebind after the delete has already run.
		/// </summary>
		private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Session["cardid"]!=null)
			{
				try
				{
					
					// Only the type row is deleted. Card records that still carry this cardid
					// disappear from the card record list, because that list uses an inner join on
					// cardid.
					string sql="delete M_membercardType where cardid ="+Session["cardid"].ToString();
					ZDClass.Database.SQLOperation(sql);
					Session.Remove("cardid");
                    DataGrid1.DataSource=objects.GetList(" ").Tables[0].DefaultView;
                   DataGrid1.DataBind();
					
					Response.Write("<script>alert('删除成功')</script>");
				}
				catch
				{
					Response.Write("<script>alert('删除失败')</script>");
				}
			}
			else
			{
				Response.Write("<script>alert('选择删除项')</script>");
			}
		}
        
        private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
        }
        
        /// <summary>
        /// Only "Select" is handled. It stores the clicked row's DataKeys entry for btnupdate_Click
        /// and btnDel_Click.
        /// </summary>
        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName.ToString().Trim() == "Select")
            {
                Session["cardid"] = DataGrid1.DataKeys[e.Item.ItemIndex].ToString();
            }
        }
}
}
