/*
 * Edits one member card type row. On first load it reads the row selected by the cardid query
 * value into the form. The radio buttons choose the card way and reset the discount field. The
 * save button writes the card way, discount and remark back, and a script alert reports the
 * result. The back button returns to the list page.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZDClass;
using BusinessClass.Com.Beldador.Storage;
namespace erp.M_membercard
{
    public partial class membercardType_update : PageBase
    {
        BusinessClass.Com.Beldador.Storage.membercardType objects = new BusinessClass.Com.Beldador.Storage.membercardType();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields fill only on a first request that carries cardid, so postbacks keep the
            // user's edits.
            if (!Page.IsPostBack && Request.QueryString["cardid"] != null)
            {
                this.txtcardway.ReadOnly=true;
                string SQL = "select * from M_membercardType where cardid=" + Request.QueryString["cardid"].ToString() + "";
                DataSet ds = null;
                // The query runs only when cardid parses as a number. Otherwise ds stays null and
                // the form stays empty: "12" loads a row, "12abc" does not.
                if (IsNumber(Request.QueryString["cardid"].ToString()))
                    ds = Database.dataSetQuery(SQL);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    this.txtcardway.Text = Request.QueryString["cardid"].ToString();
                    this.txtciaml.Text = ds.Tables[0].Rows[0]["discount"].ToString();
                    this.txtremark.Text = ds.Tables[0].Rows[0]["remark"].ToString();
                    // Any stored card way other than this literal checks RadioButton2.
                    if (ds.Tables[0].Rows[0]["cardway"].ToString().Trim() == "折扣")
                        this.RadioButton1.Checked = true;
                    else
                        this.RadioButton2.Checked = true;
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Accepts an optional sign, a decimal point and surrounding spaces in invariant culture.
        /// For example, " -0.5 " passes, while "1,000" and "1e3" fail.
        /// </summary>
        private static bool IsNumber(string value)
        {
            decimal number;
            return decimal.TryParse(value,
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out number);
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("membercardType.aspx");
        }

        protected void RadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // Choosing the second option sets the discount to 1.00, and the first option's handler
            // sets it to 0.01.
            if (this.RadioButton2.Checked)
                this.txtciaml.Text = "1.00";
            else
                this.txtciaml.Text = "0.01";
        }

        protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.RadioButton1.Checked)
                this.txtciaml.Text = "0.01";
            else
                this.txtciaml.Text = "1.00";
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            try
            {
                string cardway = "";
                if (this.RadioButton1.Checked)
                {
                    cardway = this.RadioButton1.Text;
                }
                else
                {
                    cardway = this.RadioButton2.Text;
                }
                // Both values go unquoted into the SQL, so each must parse. A missing cardid
                // throws on ToString, and the catch reports that as a failure too.
                if (!IsNumber(this.txtciaml.Text) || !IsNumber(Request.QueryString["cardid"].ToString()))
                    throw new FormatException();
                // Doubling single quotes keeps text inside its SQL literal, so O'Neil is sent as
                // O''Neil.
                string SQL = "update [M_membercardType] set cardway='" + cardway.Replace("'", "''") + "',discount=" + this.txtciaml.Text + ",remark='" + this.txtremark.Text.Replace("'", "''") + "' where cardid=" + Request.QueryString["cardid"].ToString() + "";
                Database.SQLOperation(SQL);
                Response.Write("<script>alert('修改成功')</script>");
            }
            catch
            { Response.Write("<script>alert('修改失败')</script>"); }
        }
}
}
