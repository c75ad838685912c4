/*
 * Form for creating a member card record. On first load it fills default values and lists the card
 * type ids, with a placeholder entry selected. Choosing a type copies its cardway and discount
 * into two read-only boxes. CustomValidator1 rejects a member number that is not an integer or is
 * already used. Button2_Click copies the form into an M_cardMaterial object and calls Add. It then
 * either resets the form for another entry when CheckBox1 is ticked or returns to the list page.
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
	/// M_membercard_cardMaterial_add 的摘要说明。
	/// </summary>
    //会员卡维护添加页面
	public class M_membercard_cardMaterial_add : PageBase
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
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
	
     /// <summary>
     /// Reused as the record to insert: Button2_Click fills its properties and calls Add, and the
     /// validator uses its GetList to find member numbers that are already taken.
     /// </summary>
     BusinessClass.Com.Beldador.Storage.M_cardMaterial objects = new BusinessClass.Com.Beldador.Storage.M_cardMaterial();
     /// <summary>
     /// Card type lookup that fills the drop-down and supplies cardway and discount for the chosen
     /// type.
     /// </summary>
     BusinessClass.Com.Beldador.Storage.membercardType objectstype = new BusinessClass.Com.Beldador.Storage.membercardType(); 
		private void Page_Load(object sender, System.EventArgs e)
        {
            if(!IsPostBack)
            {
                // The validity dates are generated and made read-only, so a new card runs from
                // today to AddYears(1) of today. Both boxes hold ToShortDateString text, which
                // Button2_Click reads back with DateTime.Parse under the same server culture.
                txtAvailabilitydate.Text=DateTime.Now.ToShortDateString();
                txtAvailabilitydate.ReadOnly=true;
                 txtClosingdate.Text=DateTime.Now.AddYears(1).ToShortDateString();
                 txtClosingdate.ReadOnly=true;
                 // This is the same placeholder birthday that Button2_Click stores when the box is
                 // left empty.
                 txtBirthday.Text="1900-01-01";
               
                 txtRunCondition.Text="正常";
                // The list uses cardid as both text and value. The placeholder item is added after
                // DataBind, because DataBind replaces the items. It is then selected so that no
                // type is chosen until the user picks one.
                DropDownList1.DataSource=objectstype.GetList("");
                DropDownList1.DataTextField="cardid";
                DropDownList1.DataValueField="cardid";
                DropDownList1.DataBind();
                DropDownList1.Items.Add("选择编号");
                DropDownList1.SelectedIndex =  DropDownList1.Items.Count - 1;
                // These two boxes only mirror the selected type's row, which
                // DropDownList1_SelectedIndexChanged fills in.
                txtzekou.ReadOnly=true;
                txtcardway.ReadOnly=true;              
               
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
			this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
			this.CustomValidator1.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.CustomValidator1_ServerValidate);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Saves only when every validator, including the member-number check, has passed. If the
		/// placeholder is still selected, int.Parse of its text throws, and the catch block writes
		/// the exception into the page.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			if(IsValid)
			{
				try
				{
					objects.cardid=int.Parse(DropDownList1.SelectedValue);
					objects.Membernumber= int.Parse(txtMembernumber.Text);					
					objects.Membername=txtMembername.Text;										
					objects.remark=txtremark.Text;					
					objects.tel=txttel.Text;
					objects.RunCondition=txtRunCondition.Text;
					objects.EMail=txtEMail.Text;
					// An empty birthday box falls back to the placeholder value rather than
					// failing DateTime.Parse.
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
					// Add persists the filled object. Everything after this line runs only if the
					// insert did not throw.
					objects.Add();
					
                    // When CheckBox1 is ticked, the form is cleared for the next entry: the type
                    // placeholder is selected again, the closing date is recomputed, and the
                    // valid-from date is kept. When it is not ticked, the page redirects to the
                    // list.
                    if(CheckBox1.Checked)
                    {
                        txtBirthday.Text="1900-01-01";
                        txtRunCondition.Text="正常";
                        DropDownList1.SelectedIndex =  DropDownList1.Items.Count - 1;
                        txtClosingdate.Text=DateTime.Now.AddYears(1).ToShortDateString();
                        txtzekou.Text=txtcardway.Text=txttel.Text=txtremark.Text=txtaddress.Text=txtEMail.Text=txtMembername.Text=txtMembernumber.Text=String.Empty;
                    }
                    else
                    {
                        Response.Redirect("cardMaterial.aspx");
                    }
					
					Response.Write("<script>alert('添加成功')</script>");
				}
				catch(Exception ee)
				{
					Response.Write(ee.ToString());
				}
			}
		}

		/// <summary>
		/// Copies cardway and discount from the first row that GetList returns for the chosen
		/// cardid. The placeholder clears both boxes. If the lookup returns null, the boxes keep
		/// their previous text.
		/// </summary>
		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		   if(DropDownList1.SelectedIndex != -1 && DropDownList1.SelectedValue.Trim() != "选择编号" && DropDownList1.SelectedValue != null)
            {
                string cardid = DropDownList1.SelectedValue;
                DataSet ds =objectstype.GetList("cardid="+cardid);
                if(ds != null)
                {
                    txtcardway.Text =ds.Tables[0].Rows[0]["cardway"].ToString();
                    txtzekou.Text =ds.Tables[0].Rows[0]["discount"].ToString();
                    return;
                }
            }
            else
            {
               txtcardway.Text = txtzekou.Text = String.Empty; 
            }
		}

		/// <summary>
		/// Fails when the value is not an integer, or when any M_cardMaterial row already has that
		/// member number, which keeps member numbers unique across records. For example, 1005 fails
		/// if GetList("Membernumber=1005") returns at least one row. A null value leaves IsValid at
		/// its default.
		/// </summary>
		private void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			if(args.Value != null)
			{
				int number;
				if (!Int32.TryParse(args.Value, out number))
				{
					args.IsValid = false;
					return;
				}
				// Because the value was parsed first, only an integer reaches the filter string
				// passed to GetList.
				bool numberTaken = objects.GetList("Membernumber=" + number).Tables[0].Rows.Count > 0;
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

		/// <summary>
		/// Returns to the list page without saving.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("cardMaterial.aspx");
		}
	}
