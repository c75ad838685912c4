/*
 * Shows one sales bill's payments, chosen by the billofsellid request value, with the bill number
 * and its total, paid and unpaid amounts. On first load the id is converted to an integer and kept
 * in a hidden field. A join of tSellPay and tbillofsell then fills the labels from the first row.
 * On every request the grid is rebound from tsellpay for that id, and the add button points at
 * CheckSellPay.aspx for it. OnInit attaches the close button's script.
 */
using System;
using System.Drawing.Design;
using System.Web;
using System.Web.Caching;
using System.Web.Compilation;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using ZDClass;

namespace erp.Finance {
    public class SelectSellPay : PageBase, System.Web.SessionState.IRequiresSessionState {
        
        protected System.Web.UI.WebControls.TextBox R;
        
        protected System.Web.UI.WebControls.TextBox SellID;
        
        protected xImageButton.MouseImage btnAdd;
        
        protected xImageButton.MouseImage btnClose;
        
        protected System.Web.UI.WebControls.Label lbSellNO;
        
        protected System.Web.UI.WebControls.Label lbCountMoney;
        
        protected System.Web.UI.WebControls.Label lbPay;
        
        protected System.Web.UI.WebControls.Label lbNoPay;
        
        protected System.Web.UI.WebControls.DataGrid dgSell;
        
        protected System.Web.UI.WebControls.TextBox PG;
        
        protected Wuqi.Webdiyer.AspNetPager anpSellPay;
        
        /// <summary>
        /// The hidden input's value posts back with the form, so later requests rebind the same
        /// bill.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden billofsellid;
        
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        
        /// <summary>
        ///[model 属性声明]
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Convert.ToInt32 returns 0 for a missing value, so an absent id becomes "0".
                // Non-numeric text throws.
                billofsellid.Value = Convert.ToInt32(Request["billofsellid"]).ToString();
                // The join goes through tSellPay, so the labels are filled only when the bill has
                // at least one payment row. Otherwise they keep their markup text.
                System.Data.SqlClient.SqlDataReader dr = Database.Query("select ts.*,tb.billno,tb.CountallMoney,tb.paymoney,tb.nopaymoney from tSellPay ts,tbillofsell tb where ts.billofsellid=tb.billofsellid and ts.BillOfSellID=" + billofsellid.Value);
                if (dr.Read())
                {
                    lbSellNO.Text = dr["billno"].ToString();
                    lbCountMoney.Text = dr["CountallMoney"].ToString();
                    lbPay.Text = dr["paymoney"].ToString();
                    // Unpaid is the total minus the paid amount. For example, 500 and 120 give
                    // 380.
                    lbNoPay.Text = (Convert.ToDouble(dr["CountallMoney"].ToString()) - Convert.ToDouble(dr["paymoney"].ToString())).ToString();
                }
                // The reader is closed before the grid's own query runs below.
                dr.Close();

            }
            // This runs outside the IsPostBack check, so every request shows the current rows.
            dgSell.DataSource = Database.dataSetQuery("select * from tsellpay where billofsellid=" + Convert.ToInt32(billofsellid.Value));
            dgSell.DataBind();
            // Opens CheckSellPay.aspx in a modal window with the bill id as sellid.
            btnAdd.Attributes.Add("onclick", "window.fnOpenModWin('CheckSellPay.aspx?sellid=" + billofsellid.Value + "')");
        }
        
        //<summary>
        //Web Form Designer generated code
        //</summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
            base.OnInit(e);
            // This is set after base.OnInit. Closing returns no value to the opener.
            btnClose.Attributes.Add("onclick", "self.close();");
        }
        
        /// <summary>
        /// Designer支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
        }
    }
}
