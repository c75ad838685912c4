/*
 * Edits the member card record whose id arrives in the query string. On first load it binds the
 * type list with a placeholder, then loads the record and its type's cardway and discount into the
 * form. The member-number validator uses the same uniqueness rule as the add page but skips the
 * record being edited. Button2_Click writes every field back with Update, using the query-string
 * id as the target. It stays on the page and reports success or failure.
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
// 会员卡维护修改

namespace erp.M_membercard
{
    public class cardMaterial_update : PageBase
    {
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.TextBox txtcardway;
		protected System.Web.UI.WebControls.TextBox txtzekou;
		protected System.Web.UI.WebControls.TextBox txtMembernumber;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox txtAvailabilitydate;
		protected System.Web.UI.WebControls.TextBox txtClosingdate;
		protected System.Web.UI.WebControls.TextBox txtRunCondition;
		protected System.Web.UI.WebControls.TextBox txtMembername;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox txtBirthday;
		protected System.Web.UI.WebControls.TextBox txttel;
		protected System.Web.UI.WebControls.TextBox txtEMail;
		protected System.Web.UI.WebControls.TextBox txtaddress;
		protected System.Web.UI.WebControls.TextBox txtremark;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
	
        /// <summary>
        /// Holds the loaded record for display and the edited values for Update; its GetList also
        /// serves the uniqueness check.
        /// </summary>
        BusinessClass.Com.Beldador.Storage.M_cardMaterial objects = new BusinessClass.Com.Beldador.Storage.M_cardMaterial(); 
        /// <summary>
        /// Card type lookup that fills the drop-down and resolves cardway and discount for a
        /// cardid.
        /// </summary>
        BusinessClass.Com.Beldador.Storage.membercardType objectstype = new BusinessClass.Com.Beldador.Storage.membercardType(); 
        /// <summary>
        /// Runs on first load only. The boxes are filled only when both the record query and the
        /// type query return a DataSet. If the id is missing or not an integer, or a query returns
        /// null, the form stays blank with the placeholder selected.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                DropDownList1.DataSource = objectstype.GetList("");
                DropDownList1.DataTextField = "cardid";
                DropDownList1.DataValueField = "cardid";
                DropDownList1.DataBind();
                DropDownList1.Items.Add("选择编号");
                DropDownList1.SelectedIndex =  DropDownList1.Items.Count - 1;
                int id;
                // TryParse comes before the filter is built, so only an integer is placed into
                // "id=".
                if (Request.QueryString["id"] != null && int.TryParse(Request.QueryString["id"], out id)) 
                {
                    DataSet ds = objects.GetList("id="+id);
                    if (ds != null)
                    {
                        // Looks up the type columns for the record's stored cardid so the
                        // read-only boxes match its current type.
                        string sql = "select cardway,discount from M_membercardType where cardid=" + ds.Tables[0].Rows[0]["cardid"].ToString();
                        DataSet ds2 = ZDClass.Database.dataSetQuery(sql);
                        if (ds2 != null)
                        {
                            txtcardway.Text =ds2.Tables[0].Rows[0]["cardway"].ToString();
                            txtzekou.Text = ds2.Tables[0].Rows[0]["discount"].ToString();
                            // The stored cardid must be one of the bound list values. Otherwise
                            // setting SelectedValue throws ArgumentOutOfRangeException.
                            DropDownList1.SelectedValue =ds.Tables[0].Rows[0]["cardid"].ToString();
                            txttel.Text = ds.Tables[0].Rows[0]["tel"].ToString();
                            txtremark.Text = ds.Tables[0].Rows[0]["remark"].ToString();
                            txtMembernumber.Text = ds.Tables[0].Rows[0]["Membernumber"].ToString();
                            txtMembername.Text = ds.Tables[0].Rows[0]["Membername"].ToString();
                            txtEMail.Text = ds.Tables[0].Rows[0]["EMail"].ToString();
                            txtaddress.Text = ds.Tables[0].Rows[0]["address"].ToString();
                            txtRunCondition.Text = ds.Tables[0].Rows[0]["RunCondition"].ToString();
                            // The date columns are shown with the DataRow value's ToString, in the
                            // server culture's format. Button2_Click parses them back with
                            // DateTime.Parse under the same culture.
                            txtClosingdate.Text = ds.Tables[0].Rows[0]["Closingdate"].ToString();
                            txtBirthday.Text = ds.Tables[0].Rows[0]["Birthday"].ToString();
                            txtAvailabilitydate.Text = ds.Tables[0].Rows[0]["Availabilitydate"].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same behaviour as the add page: the chosen type's first row fills cardway and discount,
        /// the placeholder clears them, and a null lookup leaves them unchanged.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (DropDownList1.SelectedIndex != -1 && DropDownList1.SelectedValue.Trim() != "选择编号" && DropDownList1.SelectedValue != null)
            {
                string cardid = DropDownList1.SelectedValue;
                DataSet ds =objectstype.GetList("cardid="+cardid);
                if (ds != null) 
                {
                    txtcardway.Text =ds.Tables[0].Rows[0]["cardway"].ToString();
                    txtzekou.Text =ds.Tables[0].Rows[0]["discount"].ToString();
                    return;
                }
            }
            else
            {
               txtcardway.Text = txtzekou.Text = string.Empty; 
            }
        }

		/// <summary>
		/// Same rule as the add page, except that "id&lt;&gt;" leaves out the record being edited,
		/// so keeping its own member number passes. For example, editing id 7 with number 1005
		/// fails only if another row holds 1005. int.Parse throws if the query-string id is missing
		/// or not numeric.
		/// </summary>
		private void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			if(args.Value != null)
			{
				int membernumber;
				if (!Int32.TryParse(args.Value, out membernumber))
				{
					args.IsValid = false;
					return;
				}
				bool numberTaken = objects.GetList("Membernumber=" + membernumber + " and id<>" + int.Parse(Request.QueryString["id"])).Tables[0].Rows.Count > 0;
				if (numberTaken)
				{
					args.IsValid = false;
				}
				else
				{
					args.IsValid = true;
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
				this.CustomValidator1.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.CustomValidator1_ServerValidate);
			}

			#endregion

		/// <summary>
		/// Returns to the list page without saving.
		/// </summary>
		protected void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("cardMaterial.aspx");
		}

		/// <summary>
		/// Runs only when the page is valid. Setting id from the query string makes Update target
		/// that row. Any exception, such as a parse error on the member number, cardid or a date,
		/// or a missing id, shows the generic failure alert instead of the exception text.
		/// </summary>
		protected void Button2_Click(object sender, System.EventArgs e)
		{
			if(IsValid)
			{
				try
				{				
					objects.id=int.Parse(Request.QueryString["id"].ToString());							
					objects.cardid=int.Parse(DropDownList1.SelectedValue);
					objects.Membernumber= int.Parse(txtMembernumber.Text);					
					objects.Membername=txtMembername.Text;										
					objects.remark=txtremark.Text;					
					objects.tel=txttel.Text;
					objects.RunCondition=txtRunCondition.Text;
					objects.EMail=txtEMail.Text;
					// An empty birthday box is stored as the placeholder value, as on the add
					// page.
					if(txtBirthday.Text.Trim()!="" && txtBirthday.Text!=null)
					{
						objects.Birthday=DateTime.Parse(txtBirthday.Text);
					}
					else
					{
						objects.Birthday=DateTime.Parse("1900-01-01");
					}
					
					objects.Availabilitydate=DateTime.Parse(txtAvailabilitydate.Text);
					objects.address=txtaddress.Text;					
					objects.Closingdate=DateTime.Parse(txtClosingdate.Text);
					objects.Update();
					Response.Write("<script>alert('修改成功')</script>");
				}
				catch
				{
					Response.Write("<script>alert('修改失败')</script>");
				}
			}
		}
    }
}
