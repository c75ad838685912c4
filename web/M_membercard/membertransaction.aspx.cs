/*
 * Shows member transactions. First load lists every row of M_membertransaction. After the
 * validators pass, btnupdate narrows the list by an optional date and an optional card id. add()
 * builds the extra conditions, which are appended after "where 1=1".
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
	/// membertransaction 的摘要说明。
	/// </summary>
    //会员交易情况
	public class membertransaction : PageBase
    {
		protected System.Web.UI.WebControls.Label lblGoodsType1;
		protected System.Web.UI.WebControls.Label lblOperation;
		protected System.Web.UI.WebControls.Label lblGoodsType2;
		protected System.Web.UI.WebControls.Label lbPower;
		protected System.Web.UI.WebControls.Label ST;
		protected System.Web.UI.WebControls.Label MT;
		protected System.Web.UI.WebControls.TextBox Type;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.TextBox txtmcard;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox txtdates;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected xImageButton.MouseImage btnupdate;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request queries the table. Postbacks keep the grid through view state
			// until btnupdate_Click rebinds it.
			if(!IsPostBack)
			{
				
				string sql="select * from M_membertransaction";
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
			this.btnupdate.Click += new System.Web.UI.ImageClickEventHandler(this.btnupdate_Click);
		}
		#endregion
		private void btnupdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(IsValid)
			{
                          
				// "where 1=1" lets add() begin every clause with " and" without tracking which one
				// comes first. With no filters, the query returns all rows.
				string sql="select * from M_membertransaction where 1=1 "+add();
				DataSet ds=ZDClass.Database.dataSetQuery(sql);
				if(ds!=null)
				{
					DataGrid1.DataSource=ds.Tables[0].DefaultView;
					DataGrid1.DataBind();
				}
			}
		}

		/// <summary>
		/// Returns an empty string when both boxes are empty. The date is compared as a quoted
		/// string with single quotes doubled. The card id is used only when it parses as an int, so
		/// other text is ignored without error. For example, an empty date and a card box of "12"
		/// give " and cardid=12".
		/// </summary>
		public string add()
		{
			string sql="";
			if(txtdates.Text.Trim()!=null && txtdates.Text.Trim()!="")
			{
				sql=sql+" and dates ='"+txtdates.Text.Replace("'","''")+"'";
			}
			int cardid;
			if(txtmcard.Text.Trim()!=null && txtmcard.Text.Trim()!="" && int.TryParse(txtmcard.Text.Trim(), out cardid))
			{
				sql=sql+" and cardid="+cardid;
			}
			return sql;
		}
}
}
