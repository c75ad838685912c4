/*
 * Form for adding a card type. On first load it shows the proposed next type number, computed as
 * the largest cardid plus one. Two radio buttons choose the cardway, and each comes with a fixed
 * discount of 0.01 or 1.00. Button2_Click saves through membercardType.Add. It then either resets
 * the form for another entry or closes the window, which matches the list page opening this form
 * as a modal dialog.
 */
using System; 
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
	/// membercardType_add 的摘要说明。
	/// </summary>
	public class membercardType_add : PageBase{
		protected System.Web.UI.WebControls.TextBox txtcardway;
		protected System.Web.UI.WebControls.RadioButton RadioButton1;
		protected System.Web.UI.WebControls.RadioButton RadioButton2;
		protected System.Web.UI.WebControls.TextBox txtciaml;
		protected System.Web.UI.WebControls.TextBox txtremark;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
	
       /// <summary>
       /// New type object that Button2_Click fills and inserts with Add.
       /// </summary>
       BusinessClass.Com.Beldador.Storage.membercardType objects=new BusinessClass.Com.Beldador.Storage.membercardType() ;

		/// <summary>
		/// On first load, isnull turns an empty table into 0, so the first type shows 1, and a
		/// table whose largest cardid is 4 shows 5. The number is only displayed in txtcardway and
		/// is not passed to Add.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
        {
            if(!IsPostBack)
            {
                if(RadioButton1.Checked)
                {
                    txtciaml.Text="0.01";
                }
                string sql = "select isnull(max(cardid),0) from [M_membercardType]";
                string maxid = ZDClass.Database.QueryScalar(sql);
                int cardid = int.Parse(maxid) + 1;
                txtcardway.Text = cardid.ToString();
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
				

			}
			#endregion

		/// <summary>
		/// The checked radio button decides both the stored cardway, taken from its Text, and the
		/// discount, which is overwritten with 0.01 or 1.00. If neither is checked, cardway is not
		/// set and whatever is in the discount box is parsed.
		/// </summary>
		protected void Button2_Click(object sender, System.EventArgs e)
		{
			try
			{
                    if(RadioButton1.Checked)
				    {
            				txtciaml.Text="0.01";
				            objects.cardway=RadioButton1.Text;
				    }
                   else if(RadioButton2.Checked)
                   {
                       objects.cardway=RadioButton2.Text;
                       txtciaml.Text="1.00";
                   }
                   // Decimal.Parse uses the server culture. Text that is not numeric lands in the
                   // catch block and shows the failure alert.
                   objects.discount=Decimal.Parse(txtciaml.Text);
					objects.remark=txtremark.Text;
					objects.Add();
					if(CheckBox1.Checked)
					{
				            txtciaml.Text="0.01";
				            txtremark.Text= string.Empty ;
				            RadioButton1.Checked= true;
				            // Increments the displayed number so it again equals the largest
				            // cardid plus one, assuming no other insert happened in the meantime.
				            txtcardway.Text = (int.Parse(txtcardway.Text)+1).ToString();

					}
					else
					{
						Response.Write("<script>window.close()</script>");
					
					}
                }
				catch
				{
					Response.Write("<script>alert('添加失败')</script>");
				}

		
		}

		protected void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("membercardType.aspx");
		
		}

		/// <summary>
		/// Neither radio handler is attached in InitializeComponent, so they run only if the markup
		/// wires them to a postback.
		/// </summary>
		protected void RadioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RadioButton2.Checked)
			{
				txtciaml.Text="1.00";
			}
		
		}

		protected void RadioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RadioButton1.Checked)
			{
				txtciaml.Text="0.01";
			}
		}
}
}
